/*
 * Plays a night dormitory scene with Tama and Yuu, running script 11-11 in automatic mode and
 * switching to Part_11_12 when the next part is requested.
 */
namespace Mikostory2.GameObjects.Parts
{
	using Mikostory2.Data;
	using Mikostory2.GameObjects.Stages;
	using Mikostory2.Tasks.Game;

	public class Part_11_11 : ScriptedPart
	{
		public Part_11_11(GameTask task)
			: base(task, StageType.Dormitory, StageTime.Night)
		{
		}

		protected override void ConfigurePart()
		{
			this.RequireCharacters(this.Dormitory, this.Tama, this.Yuu);
		}

		protected override void BeginPart()
		{
			this.GameMode = GameObjects.GameMode.Automatic;
			this.RunScript(@"script/11-11.s", true);
		}

		protected override void OnNextPart()
		{
			this.ChangePart(typeof(Part_11_12));
		}
	}
}
