using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 09-08: scene in the school by day; plays script/09-08.s and moves on to Part_09_09.
	/// </summary>
	public class Part_09_08 : ScriptedPart
	{
		public Part_09_08(GameTask task) : base(task, StageType.School, StageTime.Day)
		{
		}

		protected override void ConfigurePart()
		{
			// empty
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/09-08.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_09_09));
		}
	}
}
