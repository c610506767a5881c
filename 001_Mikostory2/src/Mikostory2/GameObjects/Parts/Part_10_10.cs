/*
 * Plays an afternoon school-area scene by running script 10-10 automatically. When the next part
 * is requested, it does not change part; instead it ends the game task with the first ending.
 */
namespace Mikostory2.GameObjects.Parts
{
	using Mikostory2.Data;
	using Mikostory2.GameObjects.Stages;
	using Mikostory2.Tasks.Game;

	public class Part_10_10 : ScriptedPart
	{
		public Part_10_10(GameTask task)
			: base(task, StageType.SchoolArea, StageTime.Afternoon)
		{
		}

		protected override void ConfigurePart()
		{
			this.RequireCharacters(this.SchoolArea, this.TsukasaF, this.Kiki, this.Tama, this.Yuu, this.Sanae, this.Honoka);
		}

		protected override void BeginPart()
		{
			this.GameMode = GameObjects.GameMode.Automatic;
			this.RunScript(@"script/10-10.s", true);
		}

		protected override void OnNextPart()
		{
			// The autosave records Part_10_09 rather than this part, and it is written before
			// ending 1 is added to the system data.
			SaveDataLibrary.CurrentData.CurrentPartID = PartTranslator.GetPartID(typeof(Part_10_09));
			SaveDataLibrary.AutoSave();

			SaveDataLibrary.CurrentSystemData.ClearedEndings.Add(1);
			SaveDataLibrary.SaveSystem();

			this.Task.EndType = GameTask.EndTypeEnum.Ending1;
			this.Task.End();
		}
	}
}
