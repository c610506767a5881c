/*
 * Runs a scripted village scene, then switches to manual mode for a roaming segment in which Kaede
 * can visit shop doors and try to leave toward the forest. OnNextPart stages the other characters,
 * disables sliding on the four shop doors and registers one handler per village trigger. Each
 * handler clears its own hook, locks Kaede's movement, plays a walk and voice, and restores the
 * hook and movement after timed Waits, so the trigger cannot start again mid-sequence. Two
 * first-visit flags decide which voice lines play and whether leaving is allowed.
 */
using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Characters;
using Mirai.Common.Util;

namespace Mikostory2.GameObjects.Parts
{
	public class Part_04_08 : ScriptedPart
	{
		/// <summary>
		/// Both start true and are cleared by the first shoten and yorozuya visits; leaving for the
		/// forest stays blocked while either is still true.
		/// </summary>
		bool yorozuyaFirst, shotenFirst;
		public Part_04_08(Tasks.Game.GameTask task)
			: base(task, GameObjects.Stages.StageType.Village, GameObjects.Stages.StageTime.Afternoon)
		{
			yorozuyaFirst = shotenFirst = true;
		}

		protected override void ConfigurePart()
		{
			UseDefaultBGM = true;
			RequireCharacters(Village, characters: new Character[] { Yuu, Sanae });
			LoadResource("voice/04-09-001-K.voc");
			LoadResource("voice/04-09-002-K.voc");
			LoadResource("voice/04-09-003-K.voc");
			LoadResource("voice/04-09-004-K.voc");
			LoadResource("voice/04-09-006-K.voc");
		}

		protected override void BeginPart()
		{
			GameMode = GameMode.Automatic;
			RunScript("script/04-08.s", false);
		}

		protected override void OnNextPart()
		{
			GameMode = GameMode.Manual;
			Kaede.PlaceAt(-0.48f, -12.47f, UtilMath.DegToRad(-91.19f));
			Sanae.PlaceAt(0.2f, -14f, UtilMath.DegToRad(90f));
			Yuu.PlaceAt(-1.2f, -14f, UtilMath.DegToRad(90f));
			Yuu.WalkToMultiple(new[] { 0.43f, 2.54f, 1.26f, 3.14f, 4.26f, 2.69f, 4.26f, 2.69f }, 0.82f);
			Wait(1.5f, delegate
			{
				Sanae.WalkToMultiple(new[] { 1.03f, 2.91f, 4.06f, 2.83f }, 0.8f);
			});
			// Fires 22 s after OnNextPart starts. The door is opened with sliding disabled,
			// sliding is re-enabled 2.8 s later, and after a further 0.5 s (25.3 s in all) Sanae
			// and Yuu are moved to (100, 100).
			Wait(22f, delegate
			{
				Village.SyokuhinDoorL.SlideType = GameObjects.Stages.Syouji.SyoujiSlideType.Disabled;
				Village.SyokuhinDoorL.Open();
				Wait(2.8f, delegate
				{
					Village.SyokuhinDoorL.SlideType = GameObjects.Stages.Syouji.SyoujiSlideType.Enabled;
					Wait(0.5f, delegate
					{
						Sanae.PlaceAt(100f, 100f, 0f);
						Yuu.PlaceAt(100f, 100f, 0f);
					});
				});
			});
			Village.FukuyaDoorL.SlideType = GameObjects.Stages.Syouji.SyoujiSlideType.Disabled;
			Village.ShotenDoorL.SlideType = GameObjects.Stages.Syouji.SyoujiSlideType.Disabled;
			Village.SyokuhinDoorL.SlideType = GameObjects.Stages.Syouji.SyoujiSlideType.Disabled;
			Village.YorozuyaDoorL.SlideType = GameObjects.Stages.Syouji.SyoujiSlideType.Disabled;
			Village.OnFukuya = OnFukuya;
			Village.OnShoten = OnShoten;
			Village.OnSyokuhin = OnSyokuhin;
			Village.OnYorozuya = OnYorozuya;
			Village.OnMoveToForestA = OnMoveToForestA;
		}

		/// <summary>
		/// If either shop visit is still pending, Kaede is stepped 3 units along +Z with a voice
		/// line, and the hook is re-armed after 2.5 s. Otherwise the BGM fades over 1 s and the
		/// fade-out's completion changes to Part_04_10. The hook stays null in that branch, so the
		/// exit cannot start twice.
		/// </summary>
		void OnMoveToForestA()
		{
			Village.OnMoveToForestA = null;
			Kaede.MovementLocked = true;
			Kaede.Stop();
			if (shotenFirst || yorozuyaFirst)
			{
				Kaede.WalkTo(Kaede.PositionX, Kaede.PositionZ + 3f, 0.8f);
				Kaede.PlayVoice("voice/04-09-001-K.voc", "voice/04-09-001-K.voc");
				Wait(2.5f, delegate
				{
					Kaede.MovementLocked = false;
					Village.OnMoveToForestA = OnMoveToForestA;
				});
			}
			else
			{
				BGMFadeOut(1f);
				Fader.FadeOut(delegate { ChangePart(typeof(Part_04_10)); });
			}
		}

		/// <summary>
		/// Fukuya and Syokuhin visits set no flag, so they never affect whether the forest exit is
		/// allowed.
		/// </summary>
		void OnFukuya()
		{
			Village.OnFukuya = null;
			Kaede.MovementLocked = true;
			Kaede.WalkTo(-5.11f, -2.2f, 0.6f);
			Wait(1.5f, delegate
			{
				Kaede.WalkTo(Kaede.PositionX + 2f, Kaede.PositionZ, 0.8f);
				Kaede.PlayVoice("voice/04-09-003-K.voc", "voice/04-09-003-K.voc");
				Wait(2f, delegate
				{
					Kaede.MovementLocked = false;
					Village.OnFukuya = OnFukuya;
				});
			});
		}

		/// <summary>
		/// On the first visit the voice call gets 006 and 007 and the wait is 4.5 s; later visits
		/// wait 1.5 s and play only 007. The flag is cleared inside the delayed callback, so a
		/// forest exit attempted during that window still counts the shop as unvisited.
		/// </summary>
		void OnShoten()
		{
			Village.OnShoten = null;
			Kaede.MovementLocked = true;
			Kaede.WalkTo(-4.89f, 6.31f, 0.6f);
			if (shotenFirst)
			{
				Kaede.PlayVoice("voice/04-09-006-K.voc", "voice/04-09-007-K.voc");
			}
			Wait(shotenFirst ? 4.5f : 1.5f, delegate
			{
				Kaede.WalkTo(Kaede.PositionX + 2f, Kaede.PositionZ, 0.8f);
				if (!shotenFirst)
					Kaede.PlayVoice("voice/04-09-007-K.voc", "voice/04-09-007-K.voc");
				shotenFirst = false;
				Wait(2f, delegate
				{
					Kaede.MovementLocked = false;
					Village.OnShoten = OnShoten;
				});
			});
		}

		void OnSyokuhin()
		{
			Village.OnSyokuhin = null;
			Kaede.MovementLocked = true;
			Kaede.WalkTo(3.69f, 3.89f, 0.6f);
			Wait(1.5f, delegate
			{
				Kaede.WalkTo(Kaede.PositionX - 2f, Kaede.PositionZ, 0.8f);
				Kaede.PlayVoice("voice/04-09-002-K.voc", "voice/04-09-002-K.voc");
				Wait(2f, delegate
				{
					Kaede.MovementLocked = false;
					Village.OnSyokuhin = OnSyokuhin;
				});
			});
		}

		/// <summary>
		/// Mirrors OnShoten using yorozuyaFirst and voices 004 and 005, but steps Kaede 2 units
		/// toward -X instead of +X.
		/// </summary>
		void OnYorozuya()
		{
			Village.OnYorozuya = null;
			Kaede.MovementLocked = true;
			Kaede.WalkTo(3.69f, -2f, 0.6f);
			if (yorozuyaFirst)
			{
				Kaede.PlayVoice("voice/04-09-004-K.voc", "voice/04-09-005-K.voc");
			}
			Wait(yorozuyaFirst ? 4.5f : 1.5f, delegate
			{
				Kaede.WalkTo(Kaede.PositionX - 2f, Kaede.PositionZ, 0.8f);
				if (!yorozuyaFirst)
					Kaede.PlayVoice("voice/04-09-005-K.voc", "voice/04-09-005-K.voc");
				yorozuyaFirst = false;
				Wait(2f, delegate
				{
					Kaede.MovementLocked = false;
					Village.OnYorozuya = OnYorozuya;
				});
			});
		}
	}
}
