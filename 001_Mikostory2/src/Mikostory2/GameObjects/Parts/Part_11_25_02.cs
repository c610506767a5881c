/*
 * Sets up one scripted story part on the ForestB stage at night, runs its script in automatic
 * mode, and then moves on to Part_11_26.
 */
using Mikostory2.GameObjects.Stages;
using Mikostory2.GameObjects.Characters;

using Mikostory2.Tasks.Game;

namespace Mikostory2.GameObjects.Parts {
    public class Part_11_25_02 : ScriptedPart {
        public Part_11_25_02(GameTask task)
            : base(task, StageType.ForestB, StageTime.Night) {
        }
        
        protected override void ConfigurePart() {
            // ForestB heads the list, matching the StageType given to the base constructor,
            // followed by Yuka and TsukasaF.
            RequireCharacters(
                ForestB,
                Yuka, TsukasaF
                );
        }
        
        protected override void BeginPart() {
            GameMode = GameMode.Automatic;
            RunScript("script/11-25-02.s", true);
        }

        protected override void OnNextPart() {
            // This part carries a third number, but its successor Part_11_26 has only two.
            ChangePart(typeof(Part_11_26));
        }
    }
}
