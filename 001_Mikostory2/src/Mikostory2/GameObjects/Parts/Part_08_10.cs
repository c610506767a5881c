/*
 * Plays a school daytime scene: it requires the school stage and six characters, runs script 08-10
 * in automatic mode, and switches to Part_08_06 when the next part is requested.
 */
namespace Mikostory2.GameObjects.Parts
{
	using Mikostory2.Data;
	using Mikostory2.GameObjects.Stages;
	using Mikostory2.Tasks.Game;

	public class Part_08_10 : ScriptedPart
	{
		public Part_08_10(GameTask task)
			: base(task, StageType.School, StageTime.Day)
		{
		}

		protected override void ConfigurePart()
		{
			this.RequireCharacters(this.School, this.Yuu, this.Kiki, this.Sanae, this.Honoka, this.TsukasaM, this.Tama);
		}

		protected override void BeginPart()
		{
			this.GameMode = GameObjects.GameMode.Automatic;
			this.RunScript(@"script/08-10.s", true);
		}

		protected override void OnNextPart()
		{
			this.ChangePart(typeof(Part_08_06));
		}
	}
}
