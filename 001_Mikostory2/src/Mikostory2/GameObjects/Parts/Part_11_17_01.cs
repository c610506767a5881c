/*
 * Plays a night school-area scene with TsukasaM alone, running script 11-17-01 automatically and
 * switching to Part_11_17_02 when the next part is requested.
 */
namespace Mikostory2.GameObjects.Parts
{
	using Mikostory2.Data;
	using Mikostory2.GameObjects.Stages;
	using Mikostory2.Tasks.Game;

	public class Part_11_17_01 : ScriptedPart
	{
		public Part_11_17_01(GameTask task)
			: base(task, StageType.SchoolArea, StageTime.Night)
		{
		}

		protected override void ConfigurePart()
		{
			this.RequireCharacters(this.SchoolArea, this.TsukasaM);
		}

		protected override void BeginPart()
		{
			this.GameMode = GameObjects.GameMode.Automatic;
			this.RunScript(@"script/11-17-01.s", true);
		}

		protected override void OnNextPart()
		{
			this.ChangePart(typeof(Part_11_17_02));
		}
	}
}
