using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 06-01: scene in the dormitory by day; plays script/06-01.s and moves on to Part_06_02.
	/// </summary>
	public class Part_06_01 : ScriptedPart
	{
		public Part_06_01(GameTask task) : base(task, StageType.Dormitory, StageTime.Day)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(Dormitory, Yuu);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/06-01.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_06_02));
		}
	}
}
