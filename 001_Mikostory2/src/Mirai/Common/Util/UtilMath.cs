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
}
