/*
 * Scripted story part on the night dormitory stage: it requires one character there, runs its
 * script in automatic mode, and then changes to Part_11_25_02 when the part advances.
 */
using Mirai.Common.Graphics;

using Mikostory2.GameObjects.Characters;
using Mikostory2.GameObjects.Stages;
using Mikostory2.Tasks.Game;

namespace Mikostory2.GameObjects.Parts
{
    public class Part_11_25_01 : ScriptedPart
    {
        public Part_11_25_01(GameTask task)
            : base(task, StageType.Dormitory, StageTime.Night)
        {

        }

        protected override void ConfigurePart()
        {
            RequireCharacters(Dormitory, new Character[] { Sanae });
        }

        protected override void BeginPart()
        {
            // The mode is set before RunScript, so the script's first step already sees automatic
            // mode.
            GameMode = GameMode.Automatic;
            RunScript("script/11-25-01.s", true);
        }

        protected override void OnNextPart()
        {
            ChangePart(typeof(Part_11_25_02));
        }
    }
}
