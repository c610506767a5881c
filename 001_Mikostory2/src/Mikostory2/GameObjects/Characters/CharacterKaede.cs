using System.Collections.Generic;

using Mikostory2.Tasks.Game;

namespace Mikostory2.GameObjects.Characters
{
    /// <summary>
    /// The player character. Her glasses are the shared kaede_megane prop that every character
    /// attaches, so only her body parts are added here.
    /// </summary>
    public class CharacterKaede : Character
    {
        public CharacterKaede(GameTask task)
            : base(task, CharacterType.Kaede)
        {
        }

        /// <summary>
        /// While true the manual input task leaves the player where she is; the parts and stages
        /// set it around area changes and scripted moments.
        /// </summary>
        public bool MovementLocked { get; set; }

        public override float BreatheSpeed
        {
            get
            {
                return 1.0f;
            }
        }

        public override float StandPositionY
        {
            get
            {
                return 0.0f;
            }
        }

        public override List<string> GetRequiredResources()
        {
            // The common resources come first and the character's own parts are added after them.
            List<string> result = GetCommonResources();
            result.Add("character/kaede_eyebrows.km");
            result.Add("character/kaede_eyes.km");
            result.Add("character/kaede_eyes_closed.km");
            result.Add("character/kaede_mouth.km");
            result.Add("character/kaede_mouth_a.km");
            result.Add("character/kaede_mouth_i.km");
            result.Add("character/kaede_hand.km");
            result.Add("character/kaede_lower.km");
            result.Add("character/kaede_upper.km");
            result.Add("character/kaede.tex");

            return result;
        }

        public override void ResetObjects()
        {
            base.ResetObjects();

            // Clearing the models first keeps repeated resets from stacking duplicates.
            Renderer.ClearModels();

            // Kept as entries so blinking and mouth shapes can be switched later.
            EyesOpenEntry = Renderer.AttachModel(Resources["character/kaede_eyes.km"]);
            EyesClosedEntry = Renderer.AttachModel(Resources["character/kaede_eyes_closed.km"]);
            MouthUEntry = Renderer.AttachModel(Resources["character/kaede_mouth.km"]);
            MouthAEntry = Renderer.AttachModel(Resources["character/kaede_mouth_a.km"]);
            MouthIEntry = Renderer.AttachModel(Resources["character/kaede_mouth_i.km"]);

            Renderer.AttachModel(Resources["character/kaede_eyebrows.km"]);
            Renderer.AttachModel(Resources["character/kaede_hand.km"]);
            Renderer.AttachModel(Resources["character/kaede_lower.km"]);
            Renderer.AttachModel(Resources["character/kaede_upper.km"]);

            // Runs after every model is attached; it also binds the "kaede" texture.
            ProcessObjectsCommon();

            Renderer.PositionY = StandPositionY;
            Renderer.Scaling = 0.75f;
            Renderer.Time = 0;

            // Reset is called last so it applies to the rebuilt models.
            Reset();
        }
    }
}
