namespace Mirai.Common.Util
{
    /// <summary>
    /// Plain X and Y pair of floats, for screen and ground-plane points.
    /// </summary>
    public struct PointF
    {
        public float X;
        public float Y;

        public PointF(float x, float y)
        {
            this.X = x;
            this.Y = y;
        }

        public override string ToString()
        {
            return string.Format("X: {0:0.000}, Y: {1:0.000}", X, Y);
        }
    }

    /// <summary>
    /// Point transformed by Transform2.
    /// </summary>
    public struct Point2
    {
        public float X;
        public float Y;
    }
}
