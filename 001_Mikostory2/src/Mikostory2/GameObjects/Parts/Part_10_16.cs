using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;
using Mikostory2.Data;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 10-16: scene in the school area by day; plays script/10-16.s and ends the game with Ending
	/// 6.
	/// </summary>
	public class Part_10_16 : ScriptedPart
	{
		public Part_10_16(GameTask task) : base(task, StageType.SchoolArea, StageTime.Day)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(SchoolArea, Sanae, Yuu, Tama);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/10-16.s", true);
		}

		protected override void OnNextPart()
		{
			// The autosave points at Part_10_15, the part before this ending, as in Part_10_10 and
			// Part_11_21.
			SaveDataLibrary.CurrentData.CurrentPartID = PartTranslator.GetPartID(typeof(Part_10_15));
			SaveDataLibrary.AutoSave();

			SaveDataLibrary.CurrentSystemData.ClearedEndings.Add(6);
			SaveDataLibrary.SaveSystem();

			Task.EndType = GameTask.EndTypeEnum.Ending6;
			Task.End();
		}
	}
}
