using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 09-09: scene in the school area by day; plays script/09-09.s and moves on to Part_09_10.
	/// </summary>
	public class Part_09_09 : ScriptedPart
	{
		public Part_09_09(GameTask task) : base(task, StageType.SchoolArea, StageTime.Day)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(SchoolArea, Sanae, Yuu);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/09-09.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_09_10));
		}
	}
}
