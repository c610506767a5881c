namespace Mirai.Common.Util
{
    /// <summary>
    /// Plain width and height pair, printed with three decimals.
    /// </summary>
    public struct SizeF
    {
        public float Width;
        public float Height;

        public SizeF(
            float width, float height)
        {
            this.Width = width;
            this.Height = height;
        }

        public override string ToString()
        {
            return string.Format("Width: {0:0.000}, Height: {1:0.000}", Width, Height);
        }
    }

    /// <summary>
    /// Axis-aligned rectangle given by its corner X and Y plus its size.
    /// </summary>
    public struct RectangleF
    {
        public float X;
        public float Y;
        public float Width;
        public float Height;

        public RectangleF(
            float x, float y,
            float width, float height)
        {
            this.X = x;
            this.Y = y;
            this.Width = width;
            this.Height = height;
        }

        public override string ToString()
        {
            return string.Format("X: {0:0.000}, Y: {1:0.000}, Width: {2:0.000}, Height: {3:0.000}", X, Y, Width, Height);
        }
    }

    /// <summary>
    /// Small math helpers shared by the engine and the game.
    /// </summary>
    public static class UtilMath
    {
        /// <summary>
        /// Packs 0-255 components as R in the low byte up to A in the high byte.
        /// </summary>
        public static uint GetColor256(int r, int g, int b, int a)
        {
            return (uint)(r & 0xFF) | (uint)(g & 0xFF) << 8 | (uint)(b & 0xFF) << 16 | (uint)(a & 0xFF) << 24;
        }

        /// <summary>
        /// Maps x from the range [x0, x1] onto [y0, y1], without clamping.
        /// </summary>
        public static float Lerp(float x0, float x1, float y0, float y1, float x)
        {
            return y0 + (y1 - y0) * (x - x0) / (x1 - x0);
        }

        /// <summary>
        /// Atan2 that gives 0 for the origin instead of an undefined angle.
        /// </summary>
        public static float Atan2Safe(float y, float x)
        {
            if (x == 0 && y == 0)
            {
                return 0;
            }

            return (float)global::System.Math.Atan2(y, x);
        }

        public static float Clamp(float min, float max, float value)
        {
            return value < min ? min : (value > max ? max : value);
        }

        public static float DegToRad(float degrees)
        {
            return degrees * (float)global::System.Math.PI / 180.0f;
        }

        public static float RadToDeg(float radians)
        {
            return radians * 180.0f / (float)global::System.Math.PI;
        }

        /// <summary>
        /// Whether the segment from a to b comes within radius of center.
        /// </summary>
        public static bool LineSegmentIntersectsCircle(PointF a, PointF b, PointF center, float radius)
        {
            float dx = b.X - a.X;
            float dy = b.Y - a.Y;
            float lengthSquared = dx * dx + dy * dy;
            float t = lengthSquared == 0 ? 0 : Clamp(0, 1, ((center.X - a.X) * dx + (center.Y - a.Y) * dy) / lengthSquared);
            float px = a.X + t * dx - center.X;
            float py = a.Y + t * dy - center.Y;
            return px * px + py * py <= radius * radius;
        }
    }
}
