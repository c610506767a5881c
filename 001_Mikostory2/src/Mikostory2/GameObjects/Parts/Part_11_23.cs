/*
 * Runs script 11-23 in automatic mode in the school area at night with Sanae, Yuu and Tama, then
 * moves on to Part_11_24.
 */
using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;
using Mikostory2.GameObjects.Characters;

namespace Mikostory2.GameObjects.Parts
{
	// 11-23 - 東風谷早苗に関するお話3
	public class Part_11_23 : ScriptedPart
	{
		public Part_11_23(GameTask task) : base(task, StageType.SchoolArea, StageTime.Night)
		{
		}

		protected override void ConfigurePart()
		{
			RequireCharacters(
				SchoolArea, Sanae, Yuu, Tama
			);
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/11-23.s");
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_11_24));
		}
	}
}
