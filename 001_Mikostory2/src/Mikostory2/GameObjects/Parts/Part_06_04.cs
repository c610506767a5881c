using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 06-04: scene in the school area in the afternoon; plays script/06-04.s and moves on to
	/// Part_06_05.
	/// </summary>
	public class Part_06_04 : ScriptedPart
	{
		public Part_06_04(GameTask task) : base(task, StageType.SchoolArea, StageTime.Afternoon)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(SchoolArea, Sanae, Yuu, Tama);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/06-04.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_06_05));
		}
	}
}
