using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;
using Mikostory2.Data;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 09-17: scene in the school area in the afternoon; plays script/09-17-02.s and ends the game
	/// with Ending 5.
	/// </summary>
	public class Part_09_17_02 : ScriptedPart
	{
		public Part_09_17_02(GameTask task) : base(task, StageType.SchoolArea, StageTime.Afternoon)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(SchoolArea, TsukasaF, TsukasaM, Tama);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/09-17-02.s", true);
		}

		protected override void OnNextPart()
		{
			// The autosave points at Part_09_17_01, the part before this ending, as in Part_10_10 and
			// Part_11_21.
			SaveDataLibrary.CurrentData.CurrentPartID = PartTranslator.GetPartID(typeof(Part_09_17_01));
			SaveDataLibrary.AutoSave();

			SaveDataLibrary.CurrentSystemData.ClearedEndings.Add(5);
			SaveDataLibrary.SaveSystem();

			Task.EndType = GameTask.EndTypeEnum.Ending5;
			Task.End();
		}
	}
}
