/*
 * Holds one gamepad snapshot as public float axes and button flags. A static helper strips the
 * stick dead zone from an axis value.
 */
using Mirai.Common.Util;

using System.Diagnostics.CodeAnalysis;
using SharpDX.DirectInput;

namespace Mirai.Common.Input
{
    /// <summary>
    /// ゲームパッドが保持しているボタン、スティックの状態を表わします。
    /// </summary>
    public class GamepadState
    {
        public float X;
        public float Y;
        public float Z;
        
        public float X1;
        public float Y1;
        public float Z1;

        public float XD;
        public float YD;

        public bool Button1;
        public bool Button2;
        public bool Button3;
        public bool Button4;
        public bool ButtonStart;
        public bool ButtonSelect;
        public bool ButtonX1;
        public bool ButtonX2;
        public bool ShoulderLeft;
        public bool ShoulderRight;

        /// <summary>
        /// Values whose size is at most deadZone, boundary included, return 0. Larger values go to
        /// UtilMath.Lerp with the ranges deadZone..1 and 0..1, mirrored for negatives. With a
        /// linear map and deadZone 0.2, an input of 0.6 gives 0.5 and -0.6 gives -0.5.
        /// </summary>
        public static float ApplyDeadZone(float value, float deadZone)
        {
            if (value >= 0)
            {
                if (value <= deadZone)
                {
                    return 0.0f;
                }
                else
                {
                    return UtilMath.Lerp(deadZone, 1.0f, 0.0f, 1.0f, value);
                }
            }
            else
            {
                if (value >= -deadZone)
                {
                    return 0.0f;
                }
                else
                {
                    return UtilMath.Lerp(-deadZone, -1.0f, 0.0f, -1.0f, value);
                }
            }
        }
    }
}
