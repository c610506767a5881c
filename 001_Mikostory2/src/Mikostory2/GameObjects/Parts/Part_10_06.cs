using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 10-06: scene in the school by day; plays script/10-06-b.s and moves on to Part_10_07.
	/// </summary>
	public class Part_10_06 : ScriptedPart
	{
		public Part_10_06(GameTask task) : base(task, StageType.School, StageTime.Day)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(School, Sanae, Yuu, Kiki, Tama);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/10-06-b.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_10_07));
		}
	}
}
