/*
 * Defines one scripted scene set in the dormitory area during the day. Configuration asks for the
 * stage and three characters, the start switches the game to automatic mode and runs this scene's
 * script file, and the advance hook moves on to Part_10_03.
 */
using Mikostory2.Data;
using Mikostory2.GameObjects.Characters;
using Mikostory2.GameObjects.Stages;
using Mikostory2.Tasks.Game;

namespace Mikostory2.GameObjects.Parts
{
    /// <summary>
    /// パート１０－０２。
    /// </summary>
    public class Part_10_02 : ScriptedPart
    {
        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="task">パートが属するゲームタスク。</param>
        public Part_10_02(GameTask task)
            : base(task, StageType.DormitoryArea, StageTime.Day)
        {
        }

        /// <summary>
        /// このパートに出現する登場人物を指定します。
        /// </summary>
        protected override void ConfigurePart()
        {
            // The stage object is passed in the same list as the characters, so it is required in
            // the same way.
            RequireCharacters( DormitoryArea, Kiki, Yuu, Sanae );
        }

        /// <summary>
        /// スクリプトの実行を開始します。
        /// </summary>
        protected override void BeginPart()
        {
            GameMode = GameMode.Automatic;
            // The game mode is set before the script starts, so the script begins in automatic
            // mode.
            RunScript("script/10-02.s", true);
        }

        /// <summary>
        /// 次のパートへ移動する準備をします。
        /// </summary>
        protected override void OnNextPart()
        {
            // Only the type of the next part is passed; ChangePart receives no instance.
            ChangePart(typeof(Part_10_03));
        }
    }
}
