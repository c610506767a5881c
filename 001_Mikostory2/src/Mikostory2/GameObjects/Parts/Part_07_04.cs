using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 07-04: scene in the school area in the afternoon; plays script/07-04.s and moves on to
	/// Part_07_04_01.
	/// </summary>
	public class Part_07_04 : ScriptedPart
	{
		public Part_07_04(GameTask task) : base(task, StageType.SchoolArea, StageTime.Afternoon)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(SchoolArea, Sanae, Tama);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/07-04.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_07_04_01));
		}
	}
}
