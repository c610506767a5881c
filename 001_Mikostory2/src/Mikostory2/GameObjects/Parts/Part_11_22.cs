/*
 * Plays a night school scene with TsukasaF, running script 11-22 in automatic mode and continuing
 * with Part_11_23 when the next part is requested.
 */
namespace Mikostory2.GameObjects.Parts
{
	using Mikostory2.Data;
	using Mikostory2.GameObjects.Stages;
	using Mikostory2.Tasks.Game;

	public class Part_11_22 : ScriptedPart
	{
		public Part_11_22(GameTask task)
			: base(task, StageType.School, StageTime.Night)
		{
		}

		protected override void ConfigurePart()
		{
			this.RequireCharacters(this.School, this.TsukasaF);
		}

		protected override void BeginPart()
		{
			this.GameMode = GameObjects.GameMode.Automatic;
			this.RunScript(@"script/11-22.s", true);
		}

		protected override void OnNextPart()
		{
			this.ChangePart(typeof(Part_11_23));
		}
	}
}
