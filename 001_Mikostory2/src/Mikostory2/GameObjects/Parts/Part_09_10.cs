/*
 * Plays an afternoon dormitory scene with Yuu and Sanae, running script 09-10 in automatic mode
 * and switching to Part_09_11 when the next part is requested.
 */
namespace Mikostory2.GameObjects.Parts
{
	using Mikostory2.Data;
	using Mikostory2.GameObjects.Stages;
	using Mikostory2.Tasks.Game;

	public class Part_09_10 : ScriptedPart
	{
		public Part_09_10(GameTask task)
			: base(task, StageType.Dormitory, StageTime.Afternoon)
		{
		}

		protected override void ConfigurePart()
		{
			this.RequireCharacters(this.Dormitory, this.Yuu, this.Sanae);
		}

		protected override void BeginPart()
		{
			this.GameMode = GameObjects.GameMode.Automatic;
			this.RunScript(@"script/09-10.s", true);
		}

		protected override void OnNextPart()
		{
			this.ChangePart(typeof(Part_09_11));
		}
	}
}
