/*
 * Defines the Honoka character: it adds its own models and texture to the shared resource list,
 * and once those are loaded ResetObjects rebuilds the renderer from them, sets her leg
 * proportions, height and scale, then calls Reset. Every name read in ResetObjects is one added in
 * GetRequiredResources, so the two lists must change together.
 */
namespace Mikostory2.GameObjects.Characters
{
    using System.Collections.Generic;
    using Mirai.Common.Mathematics;
    using Mirai.Common.Resources;
    using Mikostory2.GameObjects.Parts;
    using Mikostory2.Tasks.Game;

    public class CharacterHonoka : Character
    {
        public CharacterHonoka(GameTask task)
            : base(task, CharacterType.Honoka)
        {
        }

        public override float BreatheSpeed
        {
            get
            {
                return 1.2f;
            }
        }

        /// <summary>
        /// Vertical offset that ResetObjects applies to the renderer, alongside the 0.62 scaling
        /// set there.
        /// </summary>
        public override float StandPositionY
        {
            get
            {
                return 0.034f;
            }
        }
        public override List<string> GetRequiredResources()
        {
            // Starts from the shared resource list, so common assets load along with the ten
            // Honoka-specific names added below.
            var result = this.GetCommonResources();
            // Specific models
            result.Add("character/honoka_eyebrows.km");
            result.Add("character/honoka_eyes.km");
            result.Add("character/honoka_eyes_closed.km");
            result.Add("character/honoka_mouth.km");
            result.Add("character/honoka_mouth_a.km");
            result.Add("character/honoka_mouth_i.km");
            result.Add("character/honoka_hand.km");
            result.Add("character/honoka_lower.km");
            result.Add("character/honoka_upper.km");

            // Textures
            result.Add("character/honoka.tex");
            return result;
        }

        public override void ResetObjects()
        {
            base.ResetObjects();
            // Removes the models a previous reset attached, so calling ResetObjects again does not
            // stack duplicates.
            this.Renderer.ClearModels();
            // Eye and mouth models keep their returned entries on the character; the eyebrows,
            // hand and body parts are attached without keeping one.
            this.EyesOpenEntry = this.Renderer.AttachModel((this.Resources["character/honoka_eyes.km"]));
            this.EyesClosedEntry = this.Renderer.AttachModel((this.Resources["character/honoka_eyes_closed.km"]));
            this.MouthUEntry = this.Renderer.AttachModel((this.Resources["character/honoka_mouth.km"]));
            this.MouthAEntry = this.Renderer.AttachModel((this.Resources["character/honoka_mouth_a.km"]));
            this.MouthIEntry = this.Renderer.AttachModel((this.Resources["character/honoka_mouth_i.km"]));
            this.Renderer.AttachModel((this.Resources["character/honoka_eyebrows.km"]));
            this.Renderer.AttachModel((this.Resources["character/honoka_hand.km"]));
            this.Renderer.AttachModel((this.Resources["character/honoka_lower.km"]));
            this.Renderer.AttachModel((this.Resources["character/honoka_upper.km"]));
            // Runs after every model is attached, so the common processing sees the full set.
            ProcessObjectsCommon();


            this.Renderer.TextureDictionary["honoka"] = this.Resources["character/honoka.tex"];

            // Each calf and thigh bone is switched to its local transform and widened by 5% along
            // X (scale 1.05, 1, 1), leaving Y and Z unchanged.
            this.Renderer.SkeletonNodes["calf_left"].UseLocalTransform = true;
            this.Renderer.SkeletonNodes["calf_left"].LocalTransform = Matrix.Scaling(1.05f, 1.0f, 1.0f);
            this.Renderer.SkeletonNodes["thigh_left"].UseLocalTransform = true;
            this.Renderer.SkeletonNodes["thigh_left"].LocalTransform = Matrix.Scaling(1.05f, 1.0f, 1.0f);
            this.Renderer.SkeletonNodes["calf_right"].UseLocalTransform = true;
            this.Renderer.SkeletonNodes["calf_right"].LocalTransform = Matrix.Scaling(1.05f, 1.0f, 1.0f);
            this.Renderer.SkeletonNodes["thigh_right"].UseLocalTransform = true;
            this.Renderer.SkeletonNodes["thigh_right"].LocalTransform = Matrix.Scaling(1.05f, 1.0f, 1.0f);

            // Height comes from StandPositionY, size shrinks to 0.62 and animation time restarts
            // at zero before Reset runs.
            this.Renderer.PositionY = StandPositionY;
            this.Renderer.Scaling = 0.62f;
            this.Renderer.Time = 0.0f;
            this.Reset();
        }

        public override void Reset()
        {
            base.Reset();
        }
    }
}
