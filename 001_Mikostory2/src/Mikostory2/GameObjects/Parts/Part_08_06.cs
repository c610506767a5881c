using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;
using Mikostory2.Data;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 08-06: scene in the school area in the afternoon; plays script/08-06.s, or script/08-06-b.s
	/// when Flag5 (set in Part_07_09) is not A, and moves on to Part_08_12.
	/// </summary>
	public class Part_08_06 : ScriptedPart
	{
		public Part_08_06(GameTask task) : base(task, StageType.SchoolArea, StageTime.Afternoon)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(SchoolArea, Sanae, Yuu, Tama);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			if (SaveDataLibrary.CurrentData.Flag5 == SaveData.FlagValue.A)
			{
				RunScript("script/08-06.s", true);
			}
			else
			{
				RunScript("script/08-06-b.s", true);
			}
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_08_12));
		}
	}
}
