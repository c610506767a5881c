using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;
using Mirai.Common.Util;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// 10-09: a walk with no script in Files.Script. The player takes Kaede through the dormitory
	/// in the afternoon, and the dormitory entrance leads on to Part_10_10.
	/// </summary>
	public class Part_10_09 : ManualPart
	{
		public Part_10_09(GameTask task) : base(task, StageType.Dormitory, StageTime.Afternoon)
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
					Fader.FadeOut(() => ChangePart(typeof(Part_10_10)));
				};
		}
	}
}
