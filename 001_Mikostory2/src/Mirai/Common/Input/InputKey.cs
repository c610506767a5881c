namespace Mirai.Common.Input
{
    /// <summary>
    /// Names the game uses for the keys it reads from KeyboardState.Keys.
    /// </summary>
    public static class InputKey
    {
        public const int Escape = Key.Escape;
        public const int LeftArrow = Key.Left;
        public const int RightArrow = Key.Right;
        public const int Space = Key.Space;
        public const int Return = Key.Return;
    }
}
