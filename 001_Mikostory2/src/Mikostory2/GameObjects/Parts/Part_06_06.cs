using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 06-06: scene in the dormitory area at night; plays script/06-06.s and moves on to
	/// Part_07_01.
	/// </summary>
	public class Part_06_06 : ScriptedPart
	{
		public Part_06_06(GameTask task) : base(task, StageType.DormitoryArea, StageTime.Night)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(DormitoryArea, Sanae, Yuu);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/06-06.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_07_01));
		}
	}
}
