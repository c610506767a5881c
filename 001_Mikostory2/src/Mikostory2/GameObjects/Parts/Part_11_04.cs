using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 11-04: scene in the school area by day; plays script/11-04.s and moves on to Part_11_05.
	/// </summary>
	public class Part_11_04 : ScriptedPart
	{
		public Part_11_04(GameTask task) : base(task, StageType.SchoolArea, StageTime.Day)
		{
		}

		protected override void ConfigurePart()
		{
			// empty
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/11-04.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_11_05));
		}
	}
}
