/*
 * Builds Kiki's figure in two steps. GetRequiredResources names the shared resources plus Kiki's
 * face, hand and body models and texture. ResetObjects later looks up each of those same paths in
 * Resources and attaches the models to the renderer. The path strings in the two methods must
 * match, so a new part is added in both. BreatheSpeed and StandPositionY give the base class a
 * breathing rate of 1.0 and a standing height of 0.
 */
using System.Collections.Generic;

using Mikostory2.Tasks.Game;

namespace Mikostory2.GameObjects.Characters
{
    /// <summary>
    /// Kiki's model setup; she has no glasses model.
    /// </summary>
    public class CharacterKiki : Character
    {
        public CharacterKiki(GameTask task)
            : base(task, CharacterType.Kiki)
        {
        }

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
            result.Add("character/kiki_eyebrows.km");
            result.Add("character/kiki_eyes.km");
            result.Add("character/kiki_eyes_closed.km");
            result.Add("character/kiki_mouth.km");
            result.Add("character/kiki_mouth_a.km");
            result.Add("character/kiki_mouth_i.km");
            result.Add("character/kiki_hand.km");
            result.Add("character/kiki_lower.km");
            result.Add("character/kiki_upper.km");
            result.Add("character/kiki.tex");

            return result;
        }

        /// <summary>
        /// Rebuilds the figure from scratch. It resets the base, then clears all models so a
        /// repeated call does not stack copies, then attaches the models, binds the texture and
        /// sets placement. It calls Reset last, once the renderer is ready.
        /// </summary>
        public override void ResetObjects()
        {
            base.ResetObjects();

            Renderer.ClearModels();

            // The five eye and mouth variants keep their returned entries in the base class
            // properties. The other parts are attached without keeping one.
            EyesOpenEntry = Renderer.AttachModel(Resources["character/kiki_eyes.km"]);
            EyesClosedEntry = Renderer.AttachModel(Resources["character/kiki_eyes_closed.km"]);
            MouthUEntry = Renderer.AttachModel(Resources["character/kiki_mouth.km"]);
            MouthAEntry = Renderer.AttachModel(Resources["character/kiki_mouth_a.km"]);
            MouthIEntry = Renderer.AttachModel(Resources["character/kiki_mouth_i.km"]);

            Renderer.AttachModel(Resources["character/kiki_eyebrows.km"]);
            Renderer.AttachModel(Resources["character/kiki_hand.km"]);
            Renderer.AttachModel(Resources["character/kiki_lower.km"]);
            Renderer.AttachModel(Resources["character/kiki_upper.km"]);

            ProcessObjectsCommon();

            Renderer.TextureDictionary["kiki"] = Resources["character/kiki.tex"];

            Renderer.PositionY = StandPositionY;
            Renderer.Scaling = 0.75f;
            Renderer.Time = 0;

            Reset();
        }
    }
}
