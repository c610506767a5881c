using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 11-26: scene in the dormitory area by day; plays script/11-26.s and moves on to Part_11_27.
	/// </summary>
	public class Part_11_26 : ScriptedPart
	{
		public Part_11_26(GameTask task) : base(task, StageType.DormitoryArea, StageTime.Day)
		{
		}

		protected override void ConfigurePart()
		{
			// empty
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/11-26.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_11_27));
		}
	}
}
