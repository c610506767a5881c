/*
 * Scripted story part on the night forest stage: it requires two characters on that stage, runs
 * its script in automatic mode, then moves on to Part_03_01 when the part advances.
 */
using Mirai.Common.Graphics;

using Mikostory2.GameObjects.Characters;
using Mikostory2.GameObjects.Stages;
using Mikostory2.Tasks.Game;

namespace Mikostory2.GameObjects.Parts
{
    public class Part_02_08 : ScriptedPart
    {
        public Part_02_08(GameTask task)
            : base(task, StageType.ForestA, StageTime.Night)
        {

        }

        protected override void ConfigurePart()
        {
            RequireCharacters(ForestA, new Character[] { TsukasaF, Kiki });
        }

        protected override void BeginPart()
        {
            // Automatic mode is set before the script starts, so the script's first step already
            // runs in it.
            GameMode = GameMode.Automatic;
            RunScript("script/02-08.s", true);
        }

        protected override void OnNextPart()
        {
            ChangePart(typeof(Part_03_01));
        }
    }
}
