using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 02-05: scene in the school area by day; plays script/02-05.s and moves on to Part_02_05_01.
	/// </summary>
	public class Part_02_05 : ScriptedPart
	{
		public Part_02_05(GameTask task) : base(task, StageType.SchoolArea, StageTime.Day)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(SchoolArea, Sanae, Tama);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/02-05.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_02_05_01));
		}
	}
}
