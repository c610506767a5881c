/*
 * Runs the night dormitory script in automatic mode. When the script finishes, this part records a
 * resume point and marks ending 3 as cleared. It then ends the game task with that ending.
 */
using Mirai.Common.Mathematics;
using Mikostory2.GameObjects.Characters;
using Mikostory2.GameObjects.Stages;
using Mikostory2.Data;

namespace Mikostory2.GameObjects.Parts
{
    public class Part_11_21 : ScriptedPart
    {
        public Part_11_21(Tasks.Game.GameTask task)
            : base(task, StageType.Dormitory, StageTime.Night)
        {
        }

        protected override void ConfigurePart()
        {
            this.RequireCharacters(Dormitory, Tama, Sanae, Yuu, TsukasaM);
        }

        protected override void BeginPart()
        {
            this.GameMode = GameMode.Automatic;
            this.RunScript("script/11-21.s", true);
        }

        protected override void OnNextPart()
        {
            // The autosave stores Part_11_20, not this part, as the current part, so loading that
            // save resumes at Part_11_20.
            SaveDataLibrary.CurrentData.CurrentPartID = PartTranslator.GetPartID(typeof(Part_11_20));
            SaveDataLibrary.AutoSave();

            // Ending 3 is kept in the system data, apart from the per-slot save data, and is
            // written out right away.
            SaveDataLibrary.CurrentSystemData.ClearedEndings.Add(3);
            SaveDataLibrary.SaveSystem();

            // EndType is assigned first, so it already holds Ending3 when End runs.
            this.Task.EndType = Tasks.Game.GameTask.EndTypeEnum.Ending3;
            this.Task.End();
        }
    }
}
