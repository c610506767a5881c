/*
 * Sets up one scripted story part on the dormitory area stage at night, runs its script in
 * automatic mode, and then moves on to Part_02_01.
 */
using Mikostory2.GameObjects.Stages;
using Mikostory2.GameObjects.Characters;

using Mikostory2.Tasks.Game;

namespace Mikostory2.GameObjects.Parts {
    public class Part_01_08 : ScriptedPart {
        public Part_01_08(GameTask task)
            : base(task, StageType.DormitoryArea, StageTime.Night) {
        }
        
        protected override void ConfigurePart() {
            // The stage object is listed first, and it names the same area as the StageType passed
            // to the base constructor.
            RequireCharacters(
                DormitoryArea,
                Sanae, Yuu
                );
        }
        
        protected override void BeginPart() {
            GameMode = GameMode.Automatic;
            RunScript("script/01-08.s", true);
        }

        protected override void OnNextPart() {
            // The next part is given as a Type, not an instance.
            ChangePart(typeof(Part_02_01));
        }
    }
}
