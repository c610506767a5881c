using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 10-04: a walk with no script in Files.Script. The player takes Kaede through the forest A by
	/// day, and the way to the school area leads on to Part_10_06.
	/// </summary>
	public class Part_10_04 : ManualPart
	{
		public Part_10_04(GameTask task) : base(task, StageType.ForestA, StageTime.Day)
		{
		}

		protected override void ConfigurePart()
		{
			// empty
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Manual;
			Kaede.PlaceAt(-15, -1.5f, 0);
			Kaede.WalkTo(-14, -1.5f, 0.5f);
		}

		protected override void OnEnterForestA()
		{
			ForestA.OnMoveToSchoolArea = () =>
				{
					ForestA.OnMoveToSchoolArea = null;
					Kaede.MovementLocked = true;
					BGMFadeOut(1.0f);
					Fader.FadeOut(() => ChangePart(typeof(Part_10_06)));
				};
		}
	}
}
