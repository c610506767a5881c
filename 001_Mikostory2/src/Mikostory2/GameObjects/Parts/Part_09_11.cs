/*
 * Runs a night part that starts in the dormitory, where the player walks between areas, and
 * whichever of Yuu, Sanae or Kiki they talk to decides the branch. Each stage-entry override shows
 * Kaede's glasses, clears and re-adds the mark points and re-hooks that area's handlers, so all of
 * these are rebuilt on every visit. Starting a conversation records talkType and runs its script,
 * and OnNextPart turns talkType into Flag7 (A, B or C) before moving to Part_09_12.
 */
using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Stages;
using Mikostory2.GameObjects.Characters;
using Mikostory2.Data;

namespace Mikostory2.GameObjects.Parts
{
	// 09-11 - そうだ、訪ねてみよう。
	public class Part_09_11 : ScriptedPart
	{
		public Part_09_11(GameTask task) : base(task, StageType.Dormitory, StageTime.Night)
		{
			// Defaults to the Yuu branch until a conversation sets it.
			talkType = 0;
		}

		protected override void ConfigurePart()
		{
			UseDefaultBGM = true;

			ConfigureCharacter(Sanae, SchoolArea, -12.66f, 1.17f, Mirai.Common.Util.UtilMath.DegToRad(180.0f));
			ConfigureCharacter(Kiki, ForestB, 3.97f, -1.26f, Mirai.Common.Util.UtilMath.DegToRad(76.87f));
			ConfigureCharacter(Yuu, Dormitory, -3.23f, -1.61f, Mirai.Common.Util.UtilMath.DegToRad(-85.0f));

			LoadResource(CharacterAction.GetActionMotion(NeruAction.NeruLoop));
			LoadResource("voice/09-11-001-K.voc");
			LoadResource("voice/05-06-003-K.voc");

			ConfigureInoriForestB();
			ConfigureInoriSchool();
		}

		protected override void BeginPart()
		{
			Kaede.PlaceAt(-3.23f, 1.83f, Mirai.Common.Util.UtilMath.DegToRad(130.0f));

			GameMode = GameMode.Manual;

			Kaede.PlayVoice("voice/09-11-001-K.voc", null, null, 0.3f);

			// Called directly because the part already begins on the dormitory stage; this is what
			// hooks Yuu and places the mark point.
			OnEnterDormitory();
		}

		protected override void OnEnterDormitory()
		{
			Kaede.SetNodeVisibility("megane", true);

			ClearMarkPoints();

			Yuu.OnInteraction = OnTalkToYuu;
			// Yuu is posed in the sleeping loop with closed eyes, and talking to her starts the
			// branch that gives Flag7 value A.
			Yuu.SetAction(NeruAction.NeruLoop, 0.0f);
			Yuu.PositionY = 0.14f;
			Yuu.EyesBehavior = EyesBehaviorType.Closed;

			AddMarkPoint(+2.28f, +4.10f, 1.5f);
		}

		protected override void OnEnterDormitoryArea()
		{
			Kaede.SetNodeVisibility("megane", true);

			ClearMarkPoints();

			AddMarkPoint(-26.00f, +12.00f, 1.5f);
			AddMarkPoint(-06.57f, -05.11f, 1.0f);
		}

		protected override void OnEnterForestA()
		{
			Kaede.SetNodeVisibility("megane", true);

			ClearMarkPoints();

			AddMarkPoint(-16.50f, -01.50f, 1.5f);
			AddMarkPoint(+02.83f, -15.00f, 1.5f);
			AddMarkPoint(+19.29f, +02.57f, 1.5f);

			ForestA.OnMoveToVillage = OnForestAMoveToVillage;
		}

		protected override void OnEnterForestB()
		{
			Kaede.SetNodeVisibility("megane", true);

			ClearMarkPoints();

			AddMarkPoint(+05.71f, +11.83f, 1.5f);
			AddMarkPoint(-11.23f, -01.63f, 1.5f);
			
			Kiki.OnInteraction = OnTalkToKiki;
		}

		protected override void OnEnterSchoolArea()
		{
			Kaede.SetNodeVisibility("megane", true);

			// All six sliding doors are disabled, so none of them can be opened in this part.
			SchoolArea.SchoolGenkanL.SlideType = Syouji.SyoujiSlideType.Disabled;
			SchoolArea.SchoolGenkanR.SlideType = Syouji.SyoujiSlideType.Disabled;
			SchoolArea.SchoolCafeteriaDoorL.SlideType = Syouji.SyoujiSlideType.Disabled;
			SchoolArea.SchoolCafeteriaDoorR.SlideType = Syouji.SyoujiSlideType.Disabled;
			SchoolArea.SchoolSideDoorL.SlideType = Syouji.SyoujiSlideType.Disabled;
			SchoolArea.SchoolSideDoorR.SlideType = Syouji.SyoujiSlideType.Disabled;

			ClearMarkPoints();

			AddMarkPoint(-08.57f, -27.14f, 1.5f);
			AddMarkPoint(+21.23f, +01.17f, 1.5f);

			Sanae.OnInteraction = OnTalkToSanae;
			Sanae.AutoHeadEnabled = false;
		}

		/// <summary>
		/// Leaving ForestA toward the village is refused. The handler unhooks itself, locks
		/// movement and walks Kaede 3.5 units back along z. The voice callback then rehooks it and
		/// unlocks movement, so further attempts during the line are ignored.
		/// </summary>
		private void OnForestAMoveToVillage()
		{
			ForestA.OnMoveToVillage = null;

			Kaede.MovementLocked = true;
			Kaede.WalkTo(Kaede.PositionX, Kaede.PositionZ - 3.5f, 0.8f);

			Kaede.PlayVoice("voice/05-06-003-K.voc", "voice/05-06-003-K.voc", () =>
			{
				ForestA.OnMoveToVillage = OnForestAMoveToVillage;
				Kaede.MovementLocked = false;
			}, 0.3f);
		}

		private void OnTalkToYuu()
		{
			GameMode = GameMode.Automatic;
			Yuu.OnInteraction = null;
			// talkType 0, 1 and 2 mark Yuu, Sanae and Kiki. Each handler unhooks itself so its
			// script starts only once until the area is entered again.
			talkType = 0;
			RunScript("script/09-11.s");
		}

		private void OnTalkToSanae()
		{
			GameMode = GameMode.Automatic;
			Sanae.OnInteraction = null;
			talkType = 1;
			RunScript("script/09-11-01.s");
		}

		private void OnTalkToKiki()
		{
			GameMode = GameMode.Automatic;
			Kiki.OnInteraction = null;
			talkType = 2;
			RunScript("script/09-11-02.s");
		}

		protected override void OnNextPart()
		{
			// Any value other than 0 or 1, including Kiki's 2, gives FlagValue.C.
			switch (talkType)
			{
				case 0:
					SaveDataLibrary.CurrentData.Flag7 = SaveData.FlagValue.A;
					break;

				case 1:
					SaveDataLibrary.CurrentData.Flag7 = SaveData.FlagValue.B;
					break;

				default:
					SaveDataLibrary.CurrentData.Flag7 = SaveData.FlagValue.C;
					break;
			}

			ChangePart(typeof(Part_09_12));
		}

		private int talkType;
	}
}
