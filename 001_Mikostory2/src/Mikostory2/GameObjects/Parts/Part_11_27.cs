using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 11-27: scene in the school area in the afternoon; plays script/11-27.s and moves on to
	/// Part_11_27_01.
	/// </summary>
	public class Part_11_27 : ScriptedPart
	{
		public Part_11_27(GameTask task) : base(task, StageType.SchoolArea, StageTime.Afternoon)
		{
		}

		protected override void ConfigurePart()
		{
			// empty
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/11-27.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_11_27_01));
		}
	}
}
