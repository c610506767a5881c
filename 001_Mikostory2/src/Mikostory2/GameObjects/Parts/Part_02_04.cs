using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 02-04: a walk with no script in Files.Script. The player takes Kaede through the school area
	/// by day, and the school entrance leads on to Part_02_05.
	/// </summary>
	public class Part_02_04 : ManualPart
	{
		public Part_02_04(GameTask task) : base(task, StageType.SchoolArea, StageTime.Day)
		{
		}

		protected override void ConfigurePart()
		{
			// empty
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Manual;
			Kaede.PlaceAt(19.5f, 1, 0);
			Kaede.WalkTo(18.5f, 1, 0.5f);
		}

		protected override void OnEnterSchoolArea()
		{
			SchoolArea.OnMoveToSchoolEntranceLeft = SchoolArea.OnMoveToSchoolEntranceRight = () =>
				{
					SchoolArea.OnMoveToSchoolEntranceLeft = SchoolArea.OnMoveToSchoolEntranceRight = null;
					Kaede.MovementLocked = true;
					BGMFadeOut(1.0f);
					Fader.FadeOut(() => ChangePart(typeof(Part_02_05)));
				};
		}
	}
}
