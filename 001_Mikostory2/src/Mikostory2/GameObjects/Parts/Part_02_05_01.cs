/*
 * Sets up one scripted story part on the school area stage in the afternoon, runs its script in
 * automatic mode, and then moves on to Part_02_06.
 */
using Mikostory2.GameObjects.Stages;
using Mikostory2.GameObjects.Characters;

using Mikostory2.Tasks.Game;

namespace Mikostory2.GameObjects.Parts {
    public class Part_02_05_01 : ScriptedPart {
        public Part_02_05_01(GameTask task)
            : base(task, StageType.SchoolArea, StageTime.Afternoon) {
        }
        
        protected override void ConfigurePart() {
            // Besides Sanae and Tama, the list starts with SchoolArea, matching the StageType
            // given to the base constructor.
            RequireCharacters(
                SchoolArea,
                Sanae, Tama
                );
        }
        
        protected override void BeginPart() {
            GameMode = GameMode.Automatic;
            // The script path follows the class name's numbering, 02_05_01 becoming 02-05-01.
            RunScript("script/02-05-01.s", true);
        }

        protected override void OnNextPart() {
            ChangePart(typeof(Part_02_06));
        }
    }
}
