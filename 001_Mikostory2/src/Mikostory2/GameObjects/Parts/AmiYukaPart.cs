/*
 * Drives a nine-stage side story between Ami and Yuka, whose progress is saved as an integer in
 * SaveDataLibrary.CurrentData.AmiYukaState. The constructor fills two parallel tables. One holds
 * prepare functions that place and pose the two characters for a stage; the other holds configure
 * functions that arm an interaction which starts that stage's script. PrepareAmiYuka reads the
 * saved stage and runs the matching entries, and an interaction in the right room switches to
 * automatic mode and runs the script. When that script ends, OnNextPart invokes the stored
 * callback, which saves the next stage and returns control to the player; every other script end
 * goes to OnScriptNextPart.
 */
using System;
using Mikostory2.GameObjects.Characters;
using Mikostory2.GameObjects.Stages;
using Mikostory2.Tasks.Game;
using static Mikostory2.GameObjects.Stages.StageSchool;
using Mirai.Common.Util;
using Mikostory2.Data;

namespace Mikostory2.GameObjects.Parts
{
	/// <summary>
	/// Subclasses must call ConfigureAmiYuka during setup. Because OnNextPart is sealed here, they
	/// must also override OnScriptNextPart for any script they start themselves.
	/// </summary>
	public abstract class AmiYukaPart : ScriptedPart
	{
		/// <summary>
		/// True from the moment an interaction starts one of this class's scripts until OnNextPart
		/// consumes it, and it decides which way OnNextPart routes.
		/// </summary>
		private bool OnAmiYukaScript { get; set; }
		private bool StartAsManual { get; set; }

		/// <summary>
		/// Completion action for the running stage script, chosen by ConfigureAmiYukaScript and
		/// invoked by OnNextPart.
		/// </summary>
		private Action OnAmiYukaCallback
		{
			get;
			set;
		}

		public AmiYukaPart(GameTask task, StageType initialStage, StageTime time, bool startAsManual) : base(task, initialStage, time)
		{
			StartAsManual = startAsManual;
			BlockGlassesEnable = false;

			OnAmiYukaScript = false;
			OnAmiYukaCallback = null;

			// Both tables are indexed by the saved stage number, so they must stay the same length
			// and in the same order; PrepareAmiYuka calls entry i of each together.
			prepareFunctions = new Action[]
			{
				PrepareAmiYuka0,
				PrepareAmiYuka1,
				PrepareAmiYuka2,
				PrepareAmiYuka3,
				PrepareAmiYuka4,
				PrepareAmiYuka5,
				PrepareAmiYuka6,
				PrepareAmiYuka7,
				PrepareAmiYuka8
			};

			configureFunctions = new Action[]
			{
				ConfigureAmiYuka0,
				ConfigureAmiYuka1,
				ConfigureAmiYuka2,
				ConfigureAmiYuka3,
				ConfigureAmiYuka4,
				ConfigureAmiYuka5,
				ConfigureAmiYuka6,
				ConfigureAmiYuka7,
				ConfigureAmiYuka8
			};
		}

		private void PrepareYukaSuburi(float x, float z, float angle)
		{
			Yuka.PositionX = x;
			Yuka.PositionZ = z;
			Yuka.Rotation = angle;
			Yuka.SetNodeVisibility("bokuto", true);

			IsAmiYukaRunning = true;
			// Re-evaluated each time the task runs. In the Zazen room Yuka stands idle while Kaede
			// is inside her interaction collider and swings otherwise, and in any other room she
			// always swings. The delegate returns false once an interaction has cleared
			// IsAmiYukaRunning.
			AddTask(delegate()
			{
				if (!IsAmiYukaRunning)
				{
					return false;
				}

				if (School.CurrentRoom == RoomType.Zazen)
				{
					Yuka.AutoHeadEnabled = true;

					if (Yuka.InteractionCollider.Collision[(int)Kaede.Type])
					{
						Yuka.SetAction(IdleAction.IdleLoop, 0.6f);
					}
					else
					{
						Yuka.SetAction(IdleAction.SuburiLoop, 0.6f);
					}
				}
				else
				{
					Yuka.AutoHeadEnabled = true;
					Yuka.SetAction(IdleAction.SuburiLoop, 0.6f);
				}

				return true;
			});
		}

		private void PrepareYukaZazen(float x, float z, float angle)
		{
			Yuka.PositionX = x;
			Yuka.PositionZ = z;
			Yuka.Rotation = angle;
			Yuka.SetAction(SeizaAction.SeizaLoop);
			Yuka.PositionY = 0.10f;
			Yuka.EyesBehavior = EyesBehaviorType.Closed;
			Yuka.AutoHeadEnabled = false;
		}

		private void PrepareYukaNull()
		{
			// Parks the character at x=100, z=100, far from every stage position used in this
			// class.
			Yuka.PositionX = 100.0f;
			Yuka.PositionZ = 100.0f;
			Yuka.Rotation = 0.0f;
		}

		private void PrepareAmiHon(float x, float z, float angle)
		{
			Ami.PositionX = x;
			Ami.PositionZ = z;
			Ami.Rotation = angle;
			Ami.SetNodeVisibility("hon", true);
			Ami.SetAction(IsusuwariAction.YomiLoop);
			Ami.PositionY = 0.35f;
			Ami.AutoHeadEnabled = false;
		}

		private void PrepareAmiSuwari(float x, float z, float angle)
		{
			Ami.PositionX = x;
			Ami.PositionZ = z;
			Ami.Rotation = angle;
			Ami.SetNodeVisibility("hon", true);
			Ami.SetAction(IsusuwariAction.IsusuwariLoop);
			Ami.PositionY = 0.25f;
			Ami.AutoHeadEnabled = false;
		}

		private void PrepareAmiNull()
		{
			Ami.PositionX = 100.0f;
			Ami.PositionZ = 100.0f;
			Ami.Rotation = 0.0f;
		}

		private void ConfigureAmiYukaScript(Character character, RoomType room, string scriptPath, int thisState, Action callback = null)
		{
			// The handler stays armed when triggered outside the given room. Inside that room it
			// unhooks itself first, so the script cannot start twice.
			character.OnInteraction = delegate()
			{
				if (School.CurrentRoom != room)
				{
					return;
				}

				character.OnInteraction = null;
				Kaede.Stop();

				// Setting this before RunScript makes the script's end go to OnAmiYukaCallback
				// instead of OnScriptNextPart, and clearing IsAmiYukaRunning makes the swing
				// task's delegate return false.
				OnAmiYukaScript = true;
				IsAmiYukaRunning = false;

				GameMode = GameMode.Automatic;

				// Default completion: store the next stage (stage 2 saves 3), re-apply this
				// stage's layout without arming any interaction, and give control back to the
				// player.
				if (callback == null)
				{
					callback = () =>
					{
						SaveAmiYukaState(thisState + 1);

						prepareFunctions[thisState]();
						GameMode = GameMode.Manual;
					};
				}

				OnAmiYukaCallback = callback;

				RunScript(scriptPath, false);
			};
		}

		private void PrepareAmiYuka0()
		{
			PrepareAmiNull();
			PrepareYukaSuburi(-4.27f, -7.11f, UtilMath.DegToRad(0.0f));
		}

		private void ConfigureAmiYuka0()
		{
			ConfigureAmiYukaScript(Yuka, RoomType.Zazen, "script/12-01-01.s", 0);
		}

		private void PrepareAmiYuka1()
		{
			PrepareAmiHon(2.57f, -2.91f, 0.0f);
			PrepareYukaNull();
		}

		private void ConfigureAmiYuka1()
		{
			ConfigureAmiYukaScript(Ami, RoomType.Library, "script/12-01-02.s", 1);
		}

		private void PrepareAmiYuka2()
		{
			PrepareAmiNull();
			PrepareYukaZazen(-2.86f, -8.71f, UtilMath.DegToRad(90.0f));
		}

		private void ConfigureAmiYuka2()
		{
			ConfigureAmiYukaScript(Yuka, RoomType.Zazen, "script/12-01-03.s", 2);
		}

		private void PrepareAmiYuka3()
		{
			PrepareAmiSuwari(-3.96f, -1.22f, UtilMath.DegToRad(-87.0f));
			Ami.SpineTilt = UtilMath.DegToRad(-15.0f);
			Ami.HeadTilt = UtilMath.DegToRad(-15.0f);
			PrepareYukaNull();
		}

		private void ConfigureAmiYuka3()
		{
			ConfigureAmiYukaScript(Ami, RoomType.Hoken, "script/12-02-01.s", 3);
		}

		private void PrepareAmiYuka4()
		{
			PrepareAmiNull();
			PrepareYukaZazen(-2.86f, -8.71f, UtilMath.DegToRad(90.0f));
		}

		private void ConfigureAmiYuka4()
		{
			ConfigureAmiYukaScript(Yuka, RoomType.Zazen, "script/12-02-02.s", 4);
		}

		private void PrepareAmiYuka5()
		{
			PrepareAmiHon(4.44f, -2.91f, UtilMath.DegToRad(180.0f));
			PrepareYukaSuburi(-4.27f, -7.11f, UtilMath.DegToRad(0.0f));
		}

		private void ConfigureAmiYuka5()
		{
			ConfigureAmiYukaScript(Ami, RoomType.Library, "script/12-02-03.s", 5);
		}

		private void PrepareAmiYuka6()
		{
			PrepareAmiHon(2.57f, -2.91f, 0.0f);
			PrepareYukaZazen(-2.86f, -8.71f, UtilMath.DegToRad(90.0f));
		}

		private void ConfigureAmiYuka6()
		{
			ConfigureAmiYukaScript(Ami, RoomType.Library, "script/12-03.s", 6);
		}

		private void PrepareAmiYuka7()
		{
			PrepareAmiNull();
			PrepareYukaSuburi(-3.10f, -8.10f, UtilMath.DegToRad(90.0f));
		}

		private void ConfigureAmiYuka7()
		{
			ConfigureAmiYukaScript(Yuka, RoomType.Zazen, "script/12-04.s", 7);
		}

		private void PrepareAmiYuka8()
		{
			PrepareAmiHon(2.57f, -2.91f, 0.0f);
			PrepareYukaSuburi(-3.10f, -8.10f, UtilMath.DegToRad(90.0f));
		}

		private void ConfigureAmiYuka8()
		{
			// Preloaded so the repeatable line below can play when Ami is touched.
			LoadResource("voice/12-05-001-K.voc");

			Action amiInteraction = null;
			// Ami's handler removes itself while the voice plays and reinstalls itself from the
			// completion callback, so the line can be replayed but never overlaps itself.
			amiInteraction = delegate()
			{
				Ami.OnInteraction = null;
				Kaede.PlayVoice("voice/12-05-001-K.voc", "voice/12-05-001-K.voc", () =>
				{
					Ami.OnInteraction = amiInteraction;
				}, 0.3f);
			};
			Ami.OnInteraction = amiInteraction;

			ConfigureAmiYukaScript(Yuka, RoomType.Zazen, "script/12-05.s", 8, () =>
				{
					// Saves 9, one past the last index, so a later PrepareAmiYuka takes the
					// restore branch. Both characters are parked and unhooked here instead of
					// being re-prepared.
					SaveAmiYukaState(9);

					Kaede.PlaceAt(0.02f, -1.30f, UtilMath.DegToRad(90.0f));
					PrepareAmiNull();
					PrepareYukaNull();
					Ami.OnInteraction = null;
					Yuka.OnInteraction = null;
					Fader.FadeIn();
					GameMode = GameMode.Manual;
				});
		}

		private Action[] prepareFunctions;
		private Action[] configureFunctions;

		/// <summary>
		/// Records the stage and the concrete subclass's part ID, then autosaves. The system-wide
		/// maximum only grows: with a maximum of 4, saving 3 leaves it alone and skips SaveSystem,
		/// while saving 5 raises it and saves.
		/// </summary>
		private void SaveAmiYukaState(int newState)
		{
			SaveDataLibrary.CurrentData.AmiYukaState = newState;
			SaveDataLibrary.CurrentData.LastAmiYukaPartID = PartTranslator.GetPartID(this.GetType());
			SaveDataLibrary.AutoSave();

			if (newState > SaveDataLibrary.CurrentSystemData.MaximumAmiYuka)
			{
				SaveDataLibrary.CurrentSystemData.MaximumAmiYuka = newState;
				SaveDataLibrary.SaveSystem();
			}
		}

		protected void ConfigureAmiYuka()
		{
			if (StartAsManual)
			{
				UseDefaultBGM = true;
			}

			// Both characters start at the School origin, and the prepare functions later move
			// them to their stage spots; the four loop motions loaded next are the ones those
			// functions play.
			ConfigureCharacter(Ami, School, 0.0f, 0.0f, 0.0f);
			ConfigureCharacter(Yuka, School, 0.0f, 0.0f, 0.0f);

			LoadResource(CharacterAction.GetActionMotion(IdleAction.SuburiLoop));
			LoadResource(CharacterAction.GetActionMotion(SeizaAction.SeizaLoop));
			LoadResource(CharacterAction.GetActionMotion(IsusuwariAction.YomiLoop));
			LoadResource(CharacterAction.GetActionMotion(IsusuwariAction.IsusuwariLoop));

			IsAmiYukaScene = true;
		}

		/// <summary>
		/// If this same part type recorded the stage, or the stage is past the last entry, only the
		/// previous stage's layout is shown and nothing is armed: saved 3 shows stage 2, saved 9
		/// shows stage 8, and saved 0 clamps to 0. Otherwise the clamped stage is both prepared and
		/// configured, so saved 3 from another part prepares and arms stage 3.
		/// </summary>
		protected override void PrepareAmiYuka()
		{
			int AmiYukaState = SaveDataLibrary.CurrentData.AmiYukaState;
			bool isInOriginalPart = SaveDataLibrary.CurrentData.LastAmiYukaPartID == PartTranslator.GetPartID(this.GetType());

			if (isInOriginalPart || AmiYukaState >= prepareFunctions.Length)
			{
				AmiYukaState--;
				if (AmiYukaState < 0)
				{
					AmiYukaState = 0;
				}
				else if (AmiYukaState >= prepareFunctions.Length)
				{
					AmiYukaState = prepareFunctions.Length - 1;
				}
				prepareFunctions[AmiYukaState]();
				return;
			}

			if (AmiYukaState < 0)
			{
				AmiYukaState = 0;
			}
			else if (AmiYukaState >= prepareFunctions.Length)
			{
				AmiYukaState = prepareFunctions.Length - 1;
			}

			prepareFunctions[AmiYukaState]();
			configureFunctions[AmiYukaState]();
		}

		protected sealed override void OnNextPart()
		{
			// The flag is cleared before the callback runs, so a later script end in the same part
			// falls through to OnScriptNextPart.
			if (OnAmiYukaScript)
			{
				OnAmiYukaScript = false;
				OnAmiYukaCallback();
			}
			else
			{
				OnScriptNextPart();
			}
		}

		/// <summary>
		/// The default throws InvalidOperationException, so a subclass that runs its own scripts
		/// must override this.
		/// </summary>
		protected virtual void OnScriptNextPart()
		{
			throw new InvalidOperationException();
		}
	}
}
