using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 05-06: scene in the school area in the afternoon; plays script/05-06.s and moves on to
	/// Part_05_10.
	/// </summary>
	public class Part_05_06 : ScriptedPart
	{
		public Part_05_06(GameTask task) : base(task, StageType.SchoolArea, StageTime.Afternoon)
		{
		}

		protected override void ConfigurePart()
		{
			// empty
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/05-06.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_05_10));
		}
	}
}
