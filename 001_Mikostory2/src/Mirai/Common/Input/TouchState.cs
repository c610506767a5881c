namespace Mirai.Common.Input
{
    public class TouchState
    {
        /// <summary>
        /// Identifies one touch across frames.
        /// </summary>
        public object ID;
        public TouchTarget Target;
        public float X;
        public float Y;
    }

    /// <summary>
    /// Says which panel the touch came from, front or back.
    /// </summary>
    public enum TouchTarget
    {
        FrontPanel,
        BackPanel,

        // The game's tasks name the main panel by these names.
        Left = FrontPanel,
        Primary = FrontPanel,
        Overlay01 = FrontPanel,
        Pointer0 = FrontPanel,
        ID0 = FrontPanel
    }
}
