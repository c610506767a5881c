using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 01-02: a walk with no script in Files.Script. The player takes Kaede through the dormitory
	/// area by day, and the way to forest A leads on to Part_01_03.
	/// </summary>
	public class Part_01_02 : ManualPart
	{
		public Part_01_02(GameTask task) : base(task, StageType.DormitoryArea, StageTime.Day)
		{
		}

		protected override void ConfigurePart()
		{
			// empty
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Manual;
			DormitoryArea.DormitoryGenkanR.ForceOpen();
			Kaede.PlaceAt(-6.652f, -4.604f, 0);
			Kaede.WalkTo(-6.504f, -3.513f, 0.5f);
		}

		protected override void OnEnterDormitoryArea()
		{
			DormitoryArea.OnMoveToForestA = () =>
				{
					DormitoryArea.OnMoveToForestA = null;
					Kaede.MovementLocked = true;
					BGMFadeOut(1.0f);
					Fader.FadeOut(() => ChangePart(typeof(Part_01_03)));
				};
		}
	}
}
