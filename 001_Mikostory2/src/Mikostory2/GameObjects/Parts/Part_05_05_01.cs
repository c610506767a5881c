/*
 * Sets up an afternoon school-area scene that runs in automatic mode. It plays one of two scripts
 * depending on a save flag. When the scene is done, it moves on to Part_05_06.
 */
using Mirai.Common.Mathematics;
using Mikostory2.GameObjects.Characters;
using Mikostory2.GameObjects.Stages;
using Mikostory2.Data;

namespace Mikostory2.GameObjects.Parts
{
    public class Part_05_05_01 : ScriptedPart
    {
        public Part_05_05_01(Tasks.Game.GameTask task)
            : base(task, StageType.SchoolArea, StageTime.Afternoon)
        {
        }

        protected override void ConfigurePart()
        {
            // Registers the stage object and the three characters that this part's scripts need.
            this.RequireCharacters(SchoolArea, TsukasaM, Sanae, Yuu);
        }

        protected override void BeginPart()
        {
            this.GameMode = GameMode.Automatic;


            // Flag3 picks the scene variant: A plays the base script, any other value plays the
            // -b script.
            if(SaveDataLibrary.CurrentData.Flag3 == SaveData.FlagValue.A)
            {
                this.RunScript("script/05-05-01.s", true);
            }
            else
            {
                this.RunScript("script/05-05-01-b.s", true);
            }
        }

        protected override void OnNextPart()
        {
            // Both script variants continue to the same next part.
            this.ChangePart(typeof(Part_05_06));
        }
    }
}
