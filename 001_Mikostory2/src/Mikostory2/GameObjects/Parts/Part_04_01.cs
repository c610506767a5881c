using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 04-01: scene in the dormitory area by day; plays script/04-01.s and moves on to
	/// Part_04_01_01.
	/// </summary>
	public class Part_04_01 : ScriptedPart
	{
		public Part_04_01(GameTask task) : base(task, StageType.DormitoryArea, StageTime.Day)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(DormitoryArea, Sanae, Yuu, Honoka);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/04-01.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_04_01_01));
		}
	}
}
