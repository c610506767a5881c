using Mikostory2.Tasks;
using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;
using Mikostory2.GameObjects.Characters;
using Mirai.Common.Resources;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// Dormitory scene at night.
	/// </summary>
	public class Part_02_07 : ScriptedPart
	{
		//! Builds a new part.
		//! @param task The game task instance.
		public Part_02_07(GameTask task)
			: base(task, StageType.Dormitory, StageTime.Night)
		{

		}

		protected override void ConfigurePart()
		{
			// The dormitory scene needs Yuu and Sanae loaded.
			RequireCharacters(Dormitory, characters: new Character[] { Yuu, Sanae });
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			// The true argument differs from the village part's false; the script sets its own
			// flow, and the part moves on to Part_02_08 when it ends.
			RunScript("script/02-07.s", true);
		}

		protected override void OnNextPart()
		{
			ChangePart(typeof(Part_02_08));
		}
	}
}
