/*
 * Builds the _f variant of Tsukasa. GetRequiredResources names the shared resources plus the
 * tsukasa_f face, hand and body models and texture. ResetObjects attaches each of those paths from
 * Resources to the renderer. Both methods use the same path strings, so a part added to one must
 * be added to the other. Unlike Kiki, Tama and Yuu, this variant breathes at 1.1 and is drawn at
 * 0.72 scale.
 */
using System.Collections.Generic;

using Mikostory2.Tasks.Game;

namespace Mikostory2.GameObjects.Characters
{
    /// <summary>
    /// Tsukasa's _f model set. Breathing, height and scale are those of CharacterTsukasaM, and like
    /// it the glasses model is not attached.
    /// </summary>
    public class CharacterTsukasaF : Character
    {
        public CharacterTsukasaF(GameTask task)
            : base(task, CharacterType.TsukasaF)
        {
        }

        public override float BreatheSpeed
        {
            get
            {
                // This is a faster rate than the 1.0 that Kiki, Tama and Yuu return.
                return 1.1f;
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
            result.Add("character/tsukasa_f_eyebrows.km");
            result.Add("character/tsukasa_f_eyes.km");
            result.Add("character/tsukasa_f_eyes_closed.km");
            result.Add("character/tsukasa_f_mouth.km");
            result.Add("character/tsukasa_f_mouth_a.km");
            result.Add("character/tsukasa_f_mouth_i.km");
            result.Add("character/tsukasa_f_hand.km");
            result.Add("character/tsukasa_f_lower.km");
            result.Add("character/tsukasa_f_upper.km");
            result.Add("character/tsukasa_f.tex");

            return result;
        }

        /// <summary>
        /// The order matters. The base is reset first, then old models are cleared so repeated
        /// calls do not stack them, then the models are attached. ProcessObjectsCommon runs once
        /// every model is on, followed by the texture binding and placement. Reset comes last.
        /// </summary>
        public override void ResetObjects()
        {
            base.ResetObjects();

            Renderer.ClearModels();

            EyesOpenEntry = Renderer.AttachModel(Resources["character/tsukasa_f_eyes.km"]);
            EyesClosedEntry = Renderer.AttachModel(Resources["character/tsukasa_f_eyes_closed.km"]);
            MouthUEntry = Renderer.AttachModel(Resources["character/tsukasa_f_mouth.km"]);
            MouthAEntry = Renderer.AttachModel(Resources["character/tsukasa_f_mouth_a.km"]);
            MouthIEntry = Renderer.AttachModel(Resources["character/tsukasa_f_mouth_i.km"]);

            Renderer.AttachModel(Resources["character/tsukasa_f_eyebrows.km"]);
            Renderer.AttachModel(Resources["character/tsukasa_f_hand.km"]);
            Renderer.AttachModel(Resources["character/tsukasa_f_lower.km"]);
            Renderer.AttachModel(Resources["character/tsukasa_f_upper.km"]);

            ProcessObjectsCommon();

            Renderer.TextureDictionary["tsukasa_f"] = Resources["character/tsukasa_f.tex"];

            Renderer.PositionY = StandPositionY;
            // This is slightly smaller than the 0.75 used for Kiki, Tama and Yuu.
            Renderer.Scaling = 0.72f;
            Renderer.Time = 0;

            Reset();
        }
    }
}
