/*
 * Sets up a test scene. It switches to the dormitory stage in the morning and requests a cast of
 * characters. Once their resources have loaded, it places the characters idle in a row, all turned
 * the same way. Last, it sets the fader colour to all zeros and switches the game to manual mode.
 */
using Mikostory2.Tasks;
using Mikostory2.GameObjects.Characters;
using Mikostory2.GameObjects.Stages;
using Mirai.Common.Util;

namespace Mikostory2.GameObjects.Parts
{
	public class Part_Test : Part
	{
		public Part_Test(GameTask task) : base(task)
		{

		}

		protected override void InitializePart()
		{
			ChangeStage(StageType.DormitoryArea, StageTime.Morning);
			ChangeCharacters
			(
				default(CharacterType),
				CharacterType.Sanae, CharacterType.Yuu, CharacterType.Honoka, CharacterType.TsukasaF, CharacterType.Kiki, 
				CharacterType.Tama,
				CharacterType.Ami, CharacterType.Yuka
			);

			// Placement runs in this callback, so the characters are positioned only after the
			// requested resources are ready.
			WaitForResources(() => 
				{
					InitializeManual();
				}
			);
		}

		protected override void DestroyPart()
		{
		}

		/// <summary>
		/// Each character gets the same four steps: made visible, set to idle, placed, and turned
		/// 90 degrees. The x positions step by 0.7, from -5.2 to -10.8, so the characters stand
		/// side by side. DegToRad converts the angle because Rotation takes radians.
		/// </summary>
		private void InitializeManual()
		{
			Honoka.Visible = true;
			Honoka.SetMotion(CharacterMotionType.Idle);
			Honoka.PlaceAt(-5.2f, 6.0f);
			Honoka.Rotation = UtilMath.DegToRad(90);

			Tama.Visible = true;
			Tama.SetMotion(CharacterMotionType.Idle);
			Tama.PlaceAt(-5.9f, 6.0f);
			Tama.Rotation = UtilMath.DegToRad(90);

			Sanae.Visible = true;
			Sanae.SetMotion(CharacterMotionType.Idle);
			Sanae.PlaceAt(-6.6f, 6.0f);
			Sanae.Rotation = UtilMath.DegToRad(90);

			Yuu.Visible = true;
			Yuu.SetMotion(CharacterMotionType.Idle);
			Yuu.PlaceAt(-7.3f, 6.0f);
			Yuu.Rotation = UtilMath.DegToRad(90);

			Kaede.Visible = true;
			Kaede.SetMotion(CharacterMotionType.Idle);
			Kaede.PlaceAt(-8.0f, 0.0f);
			Kaede.Rotation = UtilMath.DegToRad(90);

			Ami.Visible = true;
			Ami.SetMotion(CharacterMotionType.Idle);
			Ami.PlaceAt(-8.7f, 6.0f);
			Ami.Rotation = UtilMath.DegToRad(90);

			Yuka.Visible = true;
			Yuka.SetMotion(CharacterMotionType.Idle);
			Yuka.PlaceAt(-9.4f, 6.0f);
			Yuka.Rotation = UtilMath.DegToRad(90);

			TsukasaF.Visible = true;
			TsukasaF.SetMotion(CharacterMotionType.Idle);
			TsukasaF.PlaceAt(-10.1f, 6.0f);
			TsukasaF.Rotation = UtilMath.DegToRad(90);

			Kiki.Visible = true;
			Kiki.SetMotion(CharacterMotionType.Idle);
			Kiki.PlaceAt(-10.8f, 6.0f);
			Kiki.Rotation = UtilMath.DegToRad(90);

			// This comes after every character is placed, and manual mode is the last step of
			// setup.
			SetFaderColor(0.0f, 0.0f, 0.0f, 0.0f);
			SetGameMode(GameMode.Manual);
		}
	}
}
