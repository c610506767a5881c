using System.Windows.Forms;
using SharpDX;
using SharpDX.DirectInput;
using Mirai.Common.Input;
using KeyboardState = SharpDX.DirectInput.KeyboardState;
using Key = SharpDX.DirectInput.Key;

namespace Mirai.Win32.Input
{
    /// <summary>Represents a DirectInput keyboard.</summary>
    public class DirectInputKeyboard : DirectInputDevice
    {
        /// <summary>Gets an array of boolean values containing the state of the keyboard.</summary>
        public bool[] KeyState { get; private set; }

        private DirectInputKeyboard(Control parentWindow, DirectInput directInput)
            : base(parentWindow, directInput)
        {
            device = new Keyboard(directInput);
            // 256 slots so any DirectInput key code cast to int can be used as an index.
            KeyState = new bool[256];
            // The mode flag is passed to the base class before any state is read.
            SetMode(true);
        }

        /// <summary>Initializes a new instance of the <see cref="DirectInputKeyboard" /> class.</summary>
        /// <param name="parentWindow">The parent window.</param>
        /// <param name="directInput">The direct input object.</param>
        /// <returns>A new instance of <see cref="DirectInputKeyboard" /> class.</returns>
        public static DirectInputKeyboard GetDevice(Control parentWindow, DirectInput directInput)
        {
            return new DirectInputKeyboard(parentWindow, directInput);
        }

        /// <summary>Updates the state of the device.</summary>
        public override void GetDeviceState()
        {
            // Returns a fresh snapshot; keys not in PressedKeys are treated as released.
            KeyboardState state = (device as Keyboard).GetCurrentState();
            
            // Clear keys
            for (int i = 0; i < 255; i++)
                KeyState[i] = false;

            // Set pressed keys
            foreach (Key k in state.PressedKeys)
                KeyState[(int)k] = true;
        }
    }
}
