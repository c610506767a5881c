using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;
using Mikostory2.Data;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 05-05: scene in the school area by day; plays script/05-05.s, or script/05-05-b.s when Flag3
	/// (set in Part_05_01) is not A, and moves on to Part_05_05_01.
	/// </summary>
	public class Part_05_05 : ScriptedPart
	{
		public Part_05_05(GameTask task) : base(task, StageType.SchoolArea, StageTime.Day)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(SchoolArea, TsukasaM);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			if (SaveDataLibrary.CurrentData.Flag3 == SaveData.FlagValue.A)
			{
				RunScript("script/05-05.s", true);
			}
			else
			{
				RunScript("script/05-05-b.s", true);
			}
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_05_05_01));
		}
	}
}
