/*
 * Plays script 04-11-01 in automatic mode at night in ForestA with Sanae and Yuu, then hands over
 * to Part_04_11_02 when the script ends.
 */
using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;
using Mikostory2.GameObjects.Characters;

namespace Mikostory2.GameObjects.Parts
{
	// 04-11-01 - どれほど練習しても
	public class Part_04_11_01 : ScriptedPart
	{
		public Part_04_11_01(GameTask task) : base(task, StageType.ForestA, StageTime.Night)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(
				ForestA, Sanae, Yuu
			);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/04-11-01.s");
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_04_11_02));
		}
	}
}
