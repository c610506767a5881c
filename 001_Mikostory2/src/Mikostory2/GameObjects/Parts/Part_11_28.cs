using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;
using Mikostory2.Data;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 11-28: scene in forest A by day; plays script/11-28.s and ends the game with Ending 2.
	/// </summary>
	public class Part_11_28 : ScriptedPart
	{
		public Part_11_28(GameTask task) : base(task, StageType.ForestA, StageTime.Day)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(ForestA, TsukasaF, TsukasaM, Kiki);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/11-28.s", true);
		}

		protected override void OnNextPart()
		{
			// The autosave points at Part_11_27_01, the part before this ending, as in Part_10_10 and
			// Part_11_21.
			SaveDataLibrary.CurrentData.CurrentPartID = PartTranslator.GetPartID(typeof(Part_11_27_01));
			SaveDataLibrary.AutoSave();

			SaveDataLibrary.CurrentSystemData.ClearedEndings.Add(2);
			SaveDataLibrary.SaveSystem();

			Task.EndType = GameTask.EndTypeEnum.Ending2;
			Task.End();
		}
	}
}
