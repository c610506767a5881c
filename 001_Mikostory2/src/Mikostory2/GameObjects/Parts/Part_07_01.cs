/*
 * Plays a fixed daytime dormitory cutscene. It requires the Dormitory stage with Sanae and Yuu,
 * runs script 07-01 in automatic mode, and hands over to Part_07_02 when the script asks for the
 * next part.
 */
using Mikostory2.GameObjects.Stages;
using Mikostory2.Data;
using Mikostory2.Tasks.Game;

namespace Mikostory2.GameObjects.Parts
{
    public class Part_07_01 : ScriptedPart
    {
        public Part_07_01(GameTask task)
            : base(task, StageType.Dormitory, StageTime.Day)
        {
        }

        protected override void ConfigurePart()
        {
            RequireCharacters(Dormitory, Sanae, Yuu);
        }

        protected override void BeginPart()
        {
            GameMode = GameMode.Automatic;
            RunScript("script/07-01.s", true);
        }

        protected override void OnNextPart()
        {
            ChangePart(typeof(Part_07_02));
        }
    }
}
