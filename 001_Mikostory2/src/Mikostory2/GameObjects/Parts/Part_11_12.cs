/*
 * Runs script 11-12 in automatic mode in the school area in the afternoon with Sanae, Yuu and
 * Tama, and continues with Part_11_12_01 once it finishes.
 */
using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;
using Mikostory2.GameObjects.Characters;

namespace Mikostory2.GameObjects.Parts
{
	// 11-12 - 東風谷早苗に関するお話1
	public class Part_11_12 : ScriptedPart
	{
		public Part_11_12(GameTask task) : base(task, StageType.SchoolArea, StageTime.Afternoon)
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
			RunScript("script/11-12.s");
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_11_12_01));
		}
	}
}
