using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 01-04: scene in the school by day; plays script/01-04.s and moves on to Part_01_05.
	/// </summary>
	public class Part_01_04 : ScriptedPart
	{
		public Part_01_04(GameTask task) : base(task, StageType.School, StageTime.Day)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(School, Sanae, Yuu, Tama);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/01-04.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_01_05));
		}
	}
}
