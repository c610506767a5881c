namespace Mikostory2.GameObjects.Characters
{
    /// <summary>
    /// キャラクターのモーションタイプ
    /// </summary>
    public enum CharacterMotionType
    {
        /// <summary>
        /// モーションなし
        /// </summary>
        None,

        /// <summary>
        /// アイドル
        /// </summary>
        Idle,
        /// <summary>
        /// 歩く
        /// </summary>
        Walk,
        /// <summary>
        /// クリック(触る)
        /// </summary>
        Bust,
        /// <summary>
        /// がっかり
        /// </summary>
        Disappoint,
        /// <summary>
        /// 止まる
        /// </summary>
        Stop,
        /// <summary>
        /// びっくり
        /// </summary>
        Surprise,
        /// <summary>
        /// 通常会話
        /// </summary>
        Talk
    }
}
