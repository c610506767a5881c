/*
 * Defines the Sanae character. GetRequiredResources lists the files she needs on top of the shared
 * ones. ResetObjects rebuilds her renderer from those loaded files, reading Resources by the same
 * path strings, so the two lists must stay in step. After attaching the models, ResetObjects
 * widens both leg bones and sets position, scale and time. It calls Reset last.
 */
using System.Collections.Generic;

using Mirai.Common.Mathematics;
using Mirai.Common.Util;

using Mikostory2.Data;
using Mikostory2.Tasks.Game;

namespace Mikostory2.GameObjects.Characters
{
    public class CharacterSanae : Character
    {
        public CharacterSanae(GameTask task)
            : base(task, CharacterType.Sanae)
        {
        }
        
        public override float BreatheSpeed
        {
            get
            {
                return 0.95f;
            }
        }

        public override float StandPositionY
        {
            get
            {
                return 0.082f;
            }
        }

        /// <summary>
        /// Starts from the shared list and adds eleven Sanae paths: ten models and one texture. The
        /// megane model is one that Yuka's list does not have.
        /// </summary>
        public override List<string> GetRequiredResources()
        {
            List<string> result = GetCommonResources();
            result.Add("character/sanae_eyebrows.km");
            result.Add("character/sanae_eyes.km");
            result.Add("character/sanae_eyes_closed.km");
            result.Add("character/sanae_mouth.km");
            result.Add("character/sanae_mouth_a.km");
            result.Add("character/sanae_mouth_i.km");
            result.Add("character/sanae_hand.km");
            result.Add("character/sanae_lower.km");
            result.Add("character/sanae_megane.km");
            result.Add("character/sanae_upper.km");
            result.Add("character/sanae.tex");

			return result;
        }

        public override void ResetObjects()
        {
            base.ResetObjects();

            // The renderer is emptied before attaching, so a repeated ResetObjects does not keep
            // models from an earlier call.
            Renderer.ClearModels();

            // Only the eye and mouth variants keep their returned entries, in the inherited
            // properties. The other parts are attached without keeping one.
            EyesOpenEntry = Renderer.AttachModel(Resources["character/sanae_eyes.km"]);
            EyesClosedEntry = Renderer.AttachModel(Resources["character/sanae_eyes_closed.km"]);
            MouthUEntry = Renderer.AttachModel(Resources["character/sanae_mouth.km"]);
            MouthAEntry = Renderer.AttachModel(Resources["character/sanae_mouth_a.km"]);
            MouthIEntry = Renderer.AttachModel(Resources["character/sanae_mouth_i.km"]);

            Renderer.AttachModel(Resources["character/sanae_eyebrows.km"]);
            Renderer.AttachModel(Resources["character/sanae_hand.km"]);
            Renderer.AttachModel(Resources["character/sanae_lower.km"]);
            Renderer.AttachModel(Resources["character/sanae_megane.km"]);
            Renderer.AttachModel(Resources["character/sanae_upper.km"]);

            ProcessObjectsCommon();

			// The texture is registered under the key "sanae" after ProcessObjectsCommon has run
			// on the attached models.
			Renderer.TextureDictionary["sanae"] = Resources["character/sanae.tex"];

            // Each leg node gets UseLocalTransform before its LocalTransform. All four leg bones
            // are scaled by 1.1 on X only.
            Renderer.SkeletonNodes["calf_left"].UseLocalTransform = true;
            Renderer.SkeletonNodes["calf_left"].LocalTransform = Matrix.Scaling(1.1f, 1.0f, 1.0f);

            Renderer.SkeletonNodes["thigh_left"].UseLocalTransform = true;
            Renderer.SkeletonNodes["thigh_left"].LocalTransform = Matrix.Scaling(1.1f, 1.0f, 1.0f);

            Renderer.SkeletonNodes["calf_right"].UseLocalTransform = true;
            Renderer.SkeletonNodes["calf_right"].LocalTransform = Matrix.Scaling(1.1f, 1.0f, 1.0f);

            Renderer.SkeletonNodes["thigh_right"].UseLocalTransform = true;
            Renderer.SkeletonNodes["thigh_right"].LocalTransform = Matrix.Scaling(1.1f, 1.0f, 1.0f);

            // StandPositionY (0.082) becomes the renderer height, and the animation time restarts
            // at 0.
            Renderer.PositionY = StandPositionY;
            Renderer.Scaling = 0.75f;
            Renderer.Time = 0;

            // Runs after the renderer is fully rebuilt. The override below only forwards to the
            // base.
            Reset();
        }

        public override void Reset()
        {
            base.Reset();
        }
    }
}
