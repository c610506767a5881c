/*
 * Defines the Yuka character. It follows the same steps as Sanae with her own files and numbers.
 * GetRequiredResources extends the shared list with Yuka's models and texture. ResetObjects looks
 * each one up in Resources by that exact path, attaches the models and keeps entries for the eye
 * and mouth variants. It then stretches the leg bones and sets height, scale and time before
 * calling Reset.
 */
using System.Collections.Generic;

using Mirai.Common.Mathematics;
using Mirai.Common.Util;

using Mikostory2.Data;
using Mikostory2.Tasks.Game;

namespace Mikostory2.GameObjects.Characters
{
    public class CharacterYuka : Character
    {
        public CharacterYuka(GameTask task)
            : base(task, CharacterType.Yuka)
        {
        }

        public override float BreatheSpeed
        {
            get
            {
                return 0.92f;
            }
        }

        public override float StandPositionY
        {
            get
            {
                return 0.098f;
            }
        }

        public override List<string> GetRequiredResources()
        {
            // Adds ten Yuka paths: nine models and one texture. Unlike Sanae's list, there is no
            // megane model.
            List<string> result = GetCommonResources();
            result.Add("character/yuka_eyebrows.km");
            result.Add("character/yuka_eyes.km");
            result.Add("character/yuka_eyes_closed.km");
            result.Add("character/yuka_mouth.km");
            result.Add("character/yuka_mouth_a.km");
            result.Add("character/yuka_mouth_i.km");
            result.Add("character/yuka_hand.km");
            result.Add("character/yuka_lower.km");
            result.Add("character/yuka_upper.km");
            result.Add("character/yuka.tex");

            return result;
        }

        public override void ResetObjects()
        {
            base.ResetObjects();

            // The renderer is cleared first, so calling ResetObjects again does not stack models
            // from the last call.
            Renderer.ClearModels();

            // The returned entries for the open and closed eyes and the three mouth shapes go into
            // the inherited properties. The other parts below are attached without keeping one.
            EyesOpenEntry = Renderer.AttachModel(Resources["character/yuka_eyes.km"]);
            EyesClosedEntry = Renderer.AttachModel(Resources["character/yuka_eyes_closed.km"]);
            MouthUEntry = Renderer.AttachModel(Resources["character/yuka_mouth.km"]);
            MouthAEntry = Renderer.AttachModel(Resources["character/yuka_mouth_a.km"]);
            MouthIEntry = Renderer.AttachModel(Resources["character/yuka_mouth_i.km"]);

            Renderer.AttachModel(Resources["character/yuka_eyebrows.km"]);
            Renderer.AttachModel(Resources["character/yuka_hand.km"]);
            Renderer.AttachModel(Resources["character/yuka_lower.km"]);
            Renderer.AttachModel(Resources["character/yuka_upper.km"]);

            ProcessObjectsCommon();

			Renderer.TextureDictionary["yuka"] = Resources["character/yuka.tex"];

            // Calves are scaled 1.11 and thighs 1.12 on X, each only after UseLocalTransform is
            // switched on for that node.
            Renderer.SkeletonNodes["calf_left"].UseLocalTransform = true;
            Renderer.SkeletonNodes["calf_left"].LocalTransform = Matrix.Scaling(1.11f, 1.0f, 1.0f);

            Renderer.SkeletonNodes["thigh_left"].UseLocalTransform = true;
            Renderer.SkeletonNodes["thigh_left"].LocalTransform = Matrix.Scaling(1.12f, 1.0f, 1.0f);

            Renderer.SkeletonNodes["calf_right"].UseLocalTransform = true;
            Renderer.SkeletonNodes["calf_right"].LocalTransform = Matrix.Scaling(1.11f, 1.0f, 1.0f);

            Renderer.SkeletonNodes["thigh_right"].UseLocalTransform = true;
            Renderer.SkeletonNodes["thigh_right"].LocalTransform = Matrix.Scaling(1.12f, 1.0f, 1.0f);

            // Height comes from StandPositionY (0.098), with renderer scale 0.75 and time reset to
            // 0.
            Renderer.PositionY = StandPositionY;
            Renderer.Scaling = 0.75f;
            Renderer.Time = 0;

            // Reset is called only after the renderer is rebuilt. The override just forwards to
            // the base.
            Reset();
        }

        public override void Reset()
        {
            base.Reset();
        }
    }
}
