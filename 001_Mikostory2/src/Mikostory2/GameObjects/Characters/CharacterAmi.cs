/*
 * Declares the model parts and texture this character needs, then rebuilds its renderer from those
 * loaded resources on each reset. ResetObjects reads Resources by the same paths that
 * GetRequiredResources lists, so the two lists must stay in step. The reset runs in this order:
 * clear the old models, attach each part, run the common setup, register the texture, narrow the
 * leg bones, then set the starting position, scale and time. The handles for the eye and mouth
 * variants are kept so those parts can be reached on their own later.
 */
using System.Collections.Generic;
using Mikostory2.Tasks.Game;
using Mirai.Common.Graphics;
using Mirai.Common.Mathematics;
using Mirai.Common.Util;
using Mirai.Win32.Input;

namespace Mikostory2.GameObjects.Characters
{
    public class CharacterAmi : Character
    {
        public CharacterAmi(GameTask task) : base(task, CharacterType.Ami) { }
        public override float BreatheSpeed => 1.05f;
        /// <summary>
        /// Also used by ResetObjects as the renderer's starting vertical position.
        /// </summary>
        public override float StandPositionY => -0.025f;

        /// <summary>
        /// Starts from the shared list and appends this character's parts and texture; a path
        /// missing here means the matching Resources lookup in ResetObjects has nothing to find.
        /// </summary>
        public override List<string> GetRequiredResources()
        {
            // Base assets.
            List<string> assets = GetCommonResources();

            // Model.
            assets.Add("character/ami_eyebrows.km");
            assets.Add("character/ami_eyes.km");
            assets.Add("character/ami_eyes_closed.km");
            assets.Add("character/ami_mouth.km");
            assets.Add("character/ami_mouth_a.km");
            assets.Add("character/ami_mouth_i.km");
            assets.Add("character/ami_hand.km");
            assets.Add("character/ami_lower.km");
            assets.Add("character/ami_megane.km");
            assets.Add("character/ami_upper.km");

            // Texture.
            assets.Add("character/ami.tex");

            // Return the result.
            return assets;
        }

        public override void ResetObjects()
        {
            // Base.
            base.ResetObjects();
            // AttachModel appends on every call, so without this clear a second reset would stack
            // a second copy of every part.
            Renderer.ClearModels();

            // Set models.
            EyesOpenEntry = Renderer.AttachModel(Resources["character/ami_eyes.km"]);
            // The returned entries go into fields inherited from Character, so the open and closed
            // eyes and the three mouth shapes can be addressed separately.
            EyesClosedEntry = Renderer.AttachModel(Resources["character/ami_eyes_closed.km"]);
            MouthUEntry = Renderer.AttachModel(Resources["character/ami_mouth.km"]);
            MouthAEntry = Renderer.AttachModel(Resources["character/ami_mouth_a.km"]);
            MouthIEntry = Renderer.AttachModel(Resources["character/ami_mouth_i.km"]);

            // These parts never change, so their entries are not kept.
            Renderer.AttachModel(Resources["character/ami_eyebrows.km"]);
            Renderer.AttachModel(Resources["character/ami_hand.km"]);
            Renderer.AttachModel(Resources["character/ami_lower.km"]);
            Renderer.AttachModel(Resources["character/ami_megane.km"]);
            Renderer.AttachModel(Resources["character/ami_upper.km"]);

            // Initialize the common objects.
            ProcessObjectsCommon();

            // Set the textures.
            Renderer.TextureDictionary["ami"] = Resources["character/ami.tex"];

            // Set several bone transformations.
            Renderer.SkeletonNodes["calf_left"].UseLocalTransform = true;
            // Only the x axis is scaled: calves go to 0.97 and thighs to 0.95, with y and z left
            // at 1, and the left and right legs get identical values.
            Renderer.SkeletonNodes["calf_left"].LocalTransform = Matrix.Scaling(0.97f, 1.0f, 1.0f);
            Renderer.SkeletonNodes["thigh_left"].UseLocalTransform = true;
            Renderer.SkeletonNodes["thigh_left"].LocalTransform = Matrix.Scaling(0.95f, 1.0f, 1.0f);
            Renderer.SkeletonNodes["calf_right"].UseLocalTransform = true;
            Renderer.SkeletonNodes["calf_right"].LocalTransform = Matrix.Scaling(0.97f, 1.0f, 1.0f);
            Renderer.SkeletonNodes["thigh_right"].UseLocalTransform = true;
            Renderer.SkeletonNodes["thigh_right"].LocalTransform = Matrix.Scaling(0.95f, 1.0f, 1.0f);

            // Initial transformations.
            Renderer.PositionY = StandPositionY;
            // The model is drawn at three quarters of its size, and its animation time restarts at
            // zero.
            Renderer.Scaling = 0.75f;
            Renderer.Time = 0.0f;

            // Specific.
            Reset();
        }

        public override void Reset()
        {
            // Adds no state of its own beyond the base reset.
            base.Reset();
        }
    }
}
