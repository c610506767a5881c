/*
 * Plays a night-time school cutscene. ConfigurePart requires the School stage and Tama, BeginPart
 * switches to automatic mode and runs script 08-13, and OnNextPart hands over to Part_09_01.
 */
using Mikostory2.GameObjects.Stages;
using Mikostory2.Data;
using Mikostory2.Tasks.Game;

namespace Mikostory2.GameObjects.Parts
{
    public class Part_08_13 : ScriptedPart
    {
        public Part_08_13(GameTask task)
            : base(task, StageType.School, StageTime.Night)
        {
        }

        protected override void ConfigurePart()
        {
            RequireCharacters(School, Tama);
        }

        protected override void BeginPart()
        {
            GameMode = GameMode.Automatic;
            RunScript("script/08-13.s", true);
        }

        protected override void OnNextPart()
        {
            ChangePart(typeof(Part_09_01));
        }
    }
}
