using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 07-04: scene in the school area at night; plays script/07-04-01.s and moves on to
	/// Part_07_05.
	/// </summary>
	public class Part_07_04_01 : ScriptedPart
	{
		public Part_07_04_01(GameTask task) : base(task, StageType.SchoolArea, StageTime.Night)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(SchoolArea, Sanae, Tama);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/07-04-01.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_07_05));
		}
	}
}
