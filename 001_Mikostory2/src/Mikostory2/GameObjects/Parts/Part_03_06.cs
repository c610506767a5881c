/*
 * Night scene in the dormitory area: it requires DormitoryArea, Sanae and Yuu, runs script 03-06
 * with the game in automatic mode, and then changes to Part_04_01.
 */
using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	public class Part_03_06 : ScriptedPart
	{
		public Part_03_06(GameTask task) : base(task, StageType.DormitoryArea, StageTime.Night)
		{
			// empty
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(DormitoryArea, Sanae, Yuu);
		}

		protected override void BeginPart()
		{
			GameMode = GameObjects.GameMode.Automatic;

			RunScript("script/03-06.s", true);
		}

		protected override void OnNextPart ()
		{
			ChangePart(typeof(Part_04_01));
		}
	}
}
