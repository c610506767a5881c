/*
 * Holds a mouse snapshot: three float axes, X, Y and Z, and five button flags.
 */
namespace Mirai.Common.Input
{
    public class MouseState
    {
        public float X;
        public float Y;
        public float Z;

        public bool ButtonLeft;
        public bool ButtonRight;
        public bool ButtonMiddle;
        public bool ButtonX1;
        public bool ButtonX2;
    }
}
