/*
 * Afternoon scene in ForestA whose ConfigurePart requires nothing. It runs script 11-27-01 in
 * automatic mode and then changes to Part_11_28.
 */
using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	public class Part_11_27_01 : ScriptedPart
	{
		public Part_11_27_01(GameTask task) : base(task, StageType.ForestA, StageTime.Afternoon)
		{
			// empty
		}

		protected override void ConfigurePart()
		{
			// empty
		}

		protected override void BeginPart()
		{
			GameMode = GameObjects.GameMode.Automatic;

			RunScript("script/11-27-01.s", true);
		}

		protected override void OnNextPart ()
		{
			ChangePart(typeof(Part_11_28));
		}
	}
}
