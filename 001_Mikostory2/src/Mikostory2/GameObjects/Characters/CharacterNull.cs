using System.Collections.Generic;

using Mikostory2.Tasks.Game;

namespace Mikostory2.GameObjects.Characters
{
    /// <summary>
    /// A character with no body of its own: only the shared props are attached. Character gives
    /// this type no shadow, no eyes and no mouth, and no voice letter names it.
    /// </summary>
    public class CharacterNull : Character
    {
        public CharacterNull(GameTask task)
            : base(task, CharacterType.Null)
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
            // Only the common resources; the "kaede" texture they bind comes with Kaede, who is
            // present in every scene.
            return GetCommonResources();
        }

        public override void ResetObjects()
        {
            base.ResetObjects();

            // Clearing the models first keeps repeated resets from stacking duplicates.
            Renderer.ClearModels();

            ProcessObjectsCommon();

            Renderer.PositionY = StandPositionY;
            Renderer.Scaling = 0.75f;
            Renderer.Time = 0;

            // Reset is called last so it applies to the rebuilt models.
            Reset();
        }
    }
}
