/*
 * Afternoon scene in ForestA: it requires ForestA and Sanae, runs script 02-06 with the game in
 * automatic mode, and then changes to Part_02_07.
 */
using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	public class Part_02_06 : ScriptedPart
	{
		public Part_02_06(GameTask task) : base(task, StageType.ForestA, StageTime.Afternoon)
		{
			// empty
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(ForestA, Sanae);
		}

		protected override void BeginPart()
		{
			GameMode = GameObjects.GameMode.Automatic;

			RunScript("script/02-06.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_02_07));
		}
	}
}
