/*
 * Sets up one scripted story segment. The constructor fixes its stage and time of day, and
 * ConfigurePart names the characters it needs on that stage. BeginPart switches to automatic mode
 * and runs the segment's script file, and OnNextPart hands control to Part_01_08.
 */
using Mikostory2.GameObjects.Stages;
using Mikostory2.GameObjects.Characters;
using Microsoft.Win32;
using Mirai.Common;
using Mikostory2.Tasks.Game;

namespace Mikostory2.GameObjects.Parts
{
    public class Part_01_07 : ScriptedPart
    {
        public Part_01_07(GameTask task)
            : base(task, StageType.ForestA, StageTime.Afternoon)
        {
        }

        protected override void ConfigurePart()
        {
            this.RequireCharacters(this.ForestA,
                this.Yuu,
                this.Sanae,
                this.Honoka);
        }

        protected override void BeginPart()
        {
            this.GameMode = GameMode.Automatic;
            

            this.RunScript("script/01-07.s", true);
        }

        protected override void OnNextPart()
        {
            this.ChangePart(typeof(Part_01_08));
        }
    }
}
