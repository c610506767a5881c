// Stand-in for SharpDX.DirectInput's Joystick (the package is not served here): a controller
// with no axes, buttons or hats, since the stand-in never lists one.
using System;

namespace SharpDX.DirectInput
{
    /// <summary>
    /// A snapshot of a game controller: axes, buttons and hats (-1 = centred).
    /// </summary>
    public class JoystickState
    {
        public int X { get; set; }
        public int Y { get; set; }
        public int Z { get; set; }
        public int RotationX { get; set; }
        public int RotationY { get; set; }
        public int RotationZ { get; set; }
        public bool[] Buttons { get; } = new bool[128];
        public int[] PointOfViewControllers { get; } = new int[] { -1, -1, -1, -1 };
    }

    /// <summary>
    /// A game controller; it reports a resting state.
    /// </summary>
    public class Joystick : Device
    {
        public Joystick(DirectInput directInput, Guid deviceGuid)
        {
        }

        public JoystickState GetCurrentState()
        {
            return new JoystickState();
        }
    }
}
