using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;
using Mikostory2.Data;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 10-01: scene in the dormitory by day; plays script/10-01.s and moves on by Flag7 to
	/// Part_10_02, Part_11_04 or Part_10_12.
	/// </summary>
	public class Part_10_01 : ScriptedPart
	{
		public Part_10_01(GameTask task) : base(task, StageType.Dormitory, StageTime.Day)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(Dormitory, Sanae, Yuu, Tama);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/10-01.s", true);
		}

		protected override void OnNextPart()
		{
			// Flag7, set in Part_09_11 by whom Kaede visited (A Yuu, B Sanae, C Kiki), picks the
			// route of day 10: each route's first part follows this one in the day's hours.
			switch (SaveDataLibrary.CurrentData.Flag7)
			{
				case SaveData.FlagValue.B:
					ChangePart(typeof(Part_11_04));
					break;
				case SaveData.FlagValue.C:
					ChangePart(typeof(Part_10_12));
					break;
				default:
					ChangePart(typeof(Part_10_02));
					break;
			}
		}
	}
}
