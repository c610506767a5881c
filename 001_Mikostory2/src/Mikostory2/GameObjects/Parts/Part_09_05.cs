using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 09-05: scene in the school by day; plays script/09-05.s and moves on to Part_09_06.
	/// </summary>
	public class Part_09_05 : ScriptedPart
	{
		public Part_09_05(GameTask task) : base(task, StageType.School, StageTime.Day)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(School, Tama);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/09-05.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_09_06));
		}
	}
}
