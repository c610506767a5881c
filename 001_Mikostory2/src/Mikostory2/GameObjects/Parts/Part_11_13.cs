using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;
using Mirai.Common.Util;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 11-13: a walk with no script in Files.Script. The player takes Kaede through the dormitory
	/// at night, and the dormitory entrance leads on to Part_11_15.
	/// </summary>
	public class Part_11_13 : ManualPart
	{
		public Part_11_13(GameTask task) : base(task, StageType.Dormitory, StageTime.Night)
		{
		}

		protected override void ConfigurePart()
		{
			// empty
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Manual;
			Kaede.PlaceAt(-3.23f, 1.83f, UtilMath.DegToRad(130.0f));
		}

		protected override void OnEnterDormitory()
		{
			Dormitory.OnMoveToDormitoryArea = () =>
				{
					Dormitory.OnMoveToDormitoryArea = null;
					Kaede.MovementLocked = true;
					BGMFadeOut(1.0f);
					Fader.FadeOut(() => ChangePart(typeof(Part_11_15)));
				};
		}
	}
}
