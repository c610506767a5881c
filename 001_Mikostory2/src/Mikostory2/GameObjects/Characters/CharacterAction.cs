/*
 * Maps a character's current action to the path of its motion file, reports whether that motion
 * loops, and gives a numeric height per ActionType. Each posture has its own action enum, and each
 * enum has its own IsActionLoop and GetActionMotion pair. A caller holding the action as a plain
 * object goes through the object overload, which picks the typed overload by runtime type. Every
 * motion lookup that meets a value it does not list throws InvalidOperationException rather than
 * returning a fallback path.
 */
using System;
using SharpDX;

namespace Mikostory2.GameObjects.Characters
{
	public static class CharacterAction
	{
		/// <summary>
		/// Tests the runtime type against each of the ten action enums in turn and casts to the
		/// matching typed overload, so a boxed enum value reaches the same switch as a typed call.
		/// A null argument, or a boxed value of any other type, fails every test and reaches the
		/// throw. A new action enum therefore needs both a typed overload and a test here.
		/// </summary>
		public static string GetActionMotion(object action)
		{
			if (action is IdleAction)
				return GetActionMotion((IdleAction)action);
			if (action is WalkAction)
				return GetActionMotion((WalkAction)action);
			if (action is RunAction)
				return GetActionMotion((RunAction)action);
			if (action is OnnasuwariAction)
				return GetActionMotion((OnnasuwariAction)action);
			if (action is AguraAction)
				return GetActionMotion((AguraAction)action);
			if (action is SeizaAction)
				return GetActionMotion((SeizaAction)action);
			if (action is IsusuwariAction)
				return GetActionMotion((IsusuwariAction)action);
			if (action is NeruAction)
				return GetActionMotion((NeruAction)action);
			if (action is SyagamiAction)
				return GetActionMotion((SyagamiAction)action);
			if (action is SippoCopterAction)
				return GetActionMotion((SippoCopterAction)action);
			throw new InvalidOperationException();
		}

		/// <summary>
		/// Returns 1 for None and the standing or moving types, 0 for the seated, lying and
		/// crouching types, and 10 for SippoCopter. A value outside the listed cases takes the
		/// default of 1, so a newly added ActionType gets the standing value until it is listed.
		/// </summary>
		public static float GetActionTypeHeight(ActionType actionType)
		{
			switch (actionType)
			{
				case ActionType.None:
				case ActionType.Idle:
				case ActionType.Walk:
				case ActionType.Run:
					return 1f;
				case ActionType.Onnasuwari:
				case ActionType.Agura:
				case ActionType.Seiza:
				case ActionType.Isusuwari:
				case ActionType.Neru:
				case ActionType.Syagami:
					return 0f;
				case ActionType.SippoCopter:
					return 10f;
				default: return 1f;
			}
		}

		/// <summary>
		/// Every value below IdleLoop + 19 counts as looping and everything from there on as
		/// one-shot, so this depends on the enum declaring all looping idle values in one run
		/// starting at IdleLoop. For example, with IdleLoop at 0, values 0 to 18 loop and 19 onward
		/// play once. Inserting any value inside that run pushes the last looping value past the
		/// boundary unless the 19 is raised too.
		/// </summary>
		public static bool IsActionLoop(IdleAction action)
		{
			if ((int)action >= (int)IdleAction.IdleLoop + 19)
				return false;
			return true;
		}

		/// <summary>
		/// Each case returns a path under character/ ending in .ka. The Onnasuwari, Agura and
		/// Isusuwari cases return files from those postures' own sets rather than idle_ files. Any
		/// value not listed, including an integer cast to the enum that matches no member, throws.
		/// </summary>
		public static string GetActionMotion(IdleAction action)
		{
			switch (action)
			{
				case IdleAction.IdleLoop:
					return "character/idle.ka";
				case IdleAction.UdekumiLoop:
					return "character/idle_loop_udekumi.ka";
				case IdleAction.NakiLoop:
					return "character/idle_loop_naki.ka";
				case IdleAction.OonakiLoop:
					return "character/idle_loop_oonaki.ka";
				case IdleAction.SuburiLoop:
					return "character/idle_loop_suburi.ka";
				case IdleAction.OogoeLoop:
					return "character/idle_loop_oogoe.ka";
				case IdleAction.HimitsuLoop:
					return "character/idle_loop_himitsu.ka";
				case IdleAction.DenwaLoop:
					return "character/idle_loop_denwa.ka";
				case IdleAction.KangaeLoop:
					return "character/idle_loop_kangae.ka";
				case IdleAction.ShagamiLoop:
					return "character/idle_loop_shagami.ka";
				case IdleAction.SakebiLoop:
					return "character/idle_loop_sakebi.ka";
				case IdleAction.HazukashiiLoop:
					return "character/idle_loop_hazukasii.ka";
				case IdleAction.OkoriLoop:
					return "character/idle_loop_okori.ka";
				case IdleAction.WaraiLoop:
					return "character/idle_loop_warai.ka";
				case IdleAction.MomiLoop:
					return "character/idle_loop_momi.ka";
				case IdleAction.MomareLoop:
					return "character/idle_loop_momare.ka";
				case IdleAction.TekakuninLoop:
					return "character/idle_loop_tekakunin.ka";
				case IdleAction.HakobiLoop:
					return "character/idlehakobi.ka";
				case IdleAction.HakobiBigLoop:
					return "character/idlehakobibig.ka";
				case IdleAction.Tehehe:
					return "character/idle_tehehe.ka";
				case IdleAction.Kushami:
					return "character/idle_kushami.ka";
				case IdleAction.Baibai:
					return "character/idle_baibai.ka";
				case IdleAction.Inori:
					return "character/idle_inori.ka";
				case IdleAction.Kamae:
					return "character/idle_kamae.ka";
				case IdleAction.Hiroi:
					return "character/idle_tori.ka";
				case IdleAction.Idea:
					return "character/idle_idea.ka";
				case IdleAction.Sappari:
					return "character/idle_sappari.ka";
				case IdleAction.Dame:
					return "character/idle_dame.ka";
				case IdleAction.Yatta:
					return "character/idle_yatta.ka";
				case IdleAction.Munekakushi:
					return "character/idle_munekakushi.ka";
				case IdleAction.Tsukareta:
					return "character/idle_tsukareta.ka";
				case IdleAction.CounterOku:
					return "character/idle_counter_oku.ka";
				case IdleAction.Watasu:
					return "character/idle_watasu.ka";
				case IdleAction.Morau:
					return "character/idle_morau.ka";
				case IdleAction.WatasuBig:
					return "character/idle_watasu_big.ka";
				case IdleAction.MorauBig:
					return "character/idle_morau_big.ka";
				case IdleAction.Murimuri:
					return "character/idle_murimuri.ka";
				case IdleAction.Meganekake:
					return "character/idle_meganekake.ka";
				case IdleAction.Syasin:
					return "character/idle_syasin.ka";
				case IdleAction.Sodetori:
					return "character/idle_sodetori.ka";
				case IdleAction.ChottoBikkuri:
					return "character/idle_chotto_bikkuri.ka";
				case IdleAction.Bikkuri:
					return "character/idle_bikkuri.ka";
				case IdleAction.Ganbaru:
					return "character/idle_ganbaru.ka";
				case IdleAction.Syoubu:
					return "character/idle_syoubu.ka";
				case IdleAction.Kougeki:
					return "character/idle_kougeki.ka";
				case IdleAction.Aisatsu:
					return "character/idle_aisatsu.ka";
				case IdleAction.Keirei:
					return "character/idle_keirei.ka";
				case IdleAction.Tameiki:
					return "character/idle_tameiki.ka";
				case IdleAction.Onnasuwari:
					return "character/onnasuwari_suwari.ka";
				case IdleAction.Agura:
					return "character/agura_suwari.ka";
				case IdleAction.Isusuwari:
					return "character/isusuwari_suwari.ka";
				case IdleAction.Kangae:
					return "character/idle_kangae.ka";
				default:
					throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Uses the same boundary scheme as the idle version: the first six values from WalkLoop
		/// loop. The motion switch below lists six Loop cases ahead of Taore, and Taore counts as
		/// one-shot only if the enum declares it at or past WalkLoop + 6.
		/// </summary>
		public static bool IsActionLoop(WalkAction action)
		{
			if ((int)action >= (int)WalkAction.WalkLoop + 6)
				return false;
			return true;
		}

		public static string GetActionMotion(WalkAction action)
		{
			switch (action)
			{
				case WalkAction.WalkLoop:
					return "character/walk.ka";
				case WalkAction.UdekumiLoop:
					return "character/walk_loop_udekumi.ka";
				case WalkAction.HakobiLoop:
					return "character/walk_loop_hakobi.ka";
				case WalkAction.HakobiBigLoop:
					return "character/walk_loop_hakobi_big.ka";
				case WalkAction.TeawaseLeftLoop:
					return "character/walk_loop_teawase_left.ka";
				case WalkAction.TeawaseRightLoop:
					return "character/walk_loop_teawase_right.ka";
				case WalkAction.Taore:
					return "character/walk_taore.ka";
				default:
					throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Returns true for every value, so both run motions loop, as would any run value added
		/// later.
		/// </summary>
		public static bool IsActionLoop(RunAction action)
		{
			return true;
		}

		public static string GetActionMotion(RunAction action)
		{
			switch (action)
			{
				case RunAction.RunLoop:
					return "character/run.ka";
				case RunAction.NakiLoop:
					return "character/run_loop_naki.ka";
				default:
					throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Values from OnnasuwariLoop up to three past it loop, matching the four Loop cases in the
		/// switch below. Syouri, Akubi, Watasu, Tachi and Sokutachi count as one-shot only if the
		/// enum places them at or after OnnasuwariLoop + 4.
		/// </summary>
		public static bool IsActionLoop(OnnasuwariAction action)
		{
			if ((int)action >= (int)OnnasuwariAction.OnnasuwariLoop + 4)
				return false;
			return true;
		}

		public static string GetActionMotion(OnnasuwariAction action)
		{
			switch (action)
			{
				case OnnasuwariAction.OnnasuwariLoop:
					return "character/onnasuwari.ka";
				case OnnasuwariAction.AsobiLoop:
					return "character/onnasuwari_loop_asobi.ka";
				case OnnasuwariAction.HagesiiAsobiLoop:
					return "character/onnasuwari_loop_hagesiiasobi.ka";
				case OnnasuwariAction.BenkyouLoop:
					return "character/onnasuwari_loop_benkyou.ka";
				case OnnasuwariAction.Syouri:
					return "character/onnasuwari_syouri.ka";
				case OnnasuwariAction.Akubi:
					return "character/onnasuwari_akubi.ka";
				case OnnasuwariAction.Watasu:
					return "character/onnasuwari_watasu.ka";
				case OnnasuwariAction.Tachi:
					return "character/onnasuwari_tachi.ka";
				case OnnasuwariAction.Sokutachi:
					return "character/onnasuwari_sokusuwari.ka";
				default:
					throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Only AguraLoop and the next value loop, which are the two Loop cases below. Morau and
		/// Tachi play once if declared after them.
		/// </summary>
		public static bool IsActionLoop(AguraAction action)
		{
			if ((int)action >= (int)AguraAction.AguraLoop + 2)
				return false;
			return true;
		}

		public static string GetActionMotion(AguraAction action)
		{
			switch (action)
			{
				case AguraAction.AguraLoop:
					return "character/agura.ka";
				case AguraAction.AsobiLoop:
					return "character/agura_loop_asobi.ka";
				case AguraAction.Morau:
					return "character/agura_morau.ka";
				case AguraAction.Tachi:
					return "character/agura_tachi.ka";
				default:
					throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Always true; SeizaLoop is the only value with a motion, so any other value fails in
		/// GetActionMotion rather than here.
		/// </summary>
		public static bool IsActionLoop(SeizaAction action)
		{
			return true;
		}

		public static string GetActionMotion(SeizaAction action)
		{
			switch (action)
			{
				case SeizaAction.SeizaLoop:
					return "character/seiza.ka";
				default:
					throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// The four Loop cases (sitting, reading and the two meal loops) fall within IsusuwariLoop
		/// + 4 when declared first. Nomi, Seki and Tachi play once if declared after them.
		/// </summary>
		public static bool IsActionLoop(IsusuwariAction action)
		{
			if ((int)action >= (int)IsusuwariAction.IsusuwariLoop + 4)
				return false;
			return true;
		}

		public static string GetActionMotion(IsusuwariAction action)
		{
			switch (action)
			{
				case IsusuwariAction.IsusuwariLoop:
					return "character/isusuwari.ka";
				case IsusuwariAction.YomiLoop:
					return "character/isusuwari_yomi.ka";
				case IsusuwariAction.GohanHasiLoop:
					return "character/isusuwari_gohan_hasi.ka";
				case IsusuwariAction.GohanTeLoop:
					return "character/isusuwari_gohan_te.ka";
				case IsusuwariAction.Nomi:
					return "character/isusuwari_nomi.ka";
				case IsusuwariAction.Seki:
					return "character/isusuwari_seki.ka";
				case IsusuwariAction.Tachi:
					return "character/isusuwari_tachi.ka";
				default:
					throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// With a boundary of NeruLoop + 1, only NeruLoop itself, and any value declared below it,
		/// loops; Oki plays once.
		/// </summary>
		public static bool IsActionLoop(NeruAction action)
		{
			if ((int)action >= (int)NeruAction.NeruLoop + 1)
				return false;
			return true;
		}

		public static string GetActionMotion(NeruAction action)
		{
			switch (action)
			{
				case NeruAction.NeruLoop:
					return "character/neru.ka";
				case NeruAction.Oki:
					return "character/neru_oki.ka";
				default:
					throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Always true; SyagamiLoop is the only value with a motion.
		/// </summary>
		public static bool IsActionLoop(SyagamiAction action)
		{
			return true;
		}

		public static string GetActionMotion(SyagamiAction action)
		{
			switch (action)
			{
				case SyagamiAction.SyagamiLoop:
					return "character/syagami.ka";
				default:
					throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Only SippoCopterLoop loops; Chakuriku, if declared after it, plays once.
		/// </summary>
		public static bool IsActionLoop(SippoCopterAction action)
		{
			if ((int)action >= (int)SippoCopterAction.SippoCopterLoop + 1)
				return false;
			return true;
		}

		public static string GetActionMotion(SippoCopterAction action)
		{
			switch (action)
			{
				case SippoCopterAction.SippoCopterLoop:
					return "character/sippo_copter.ka";
				case SippoCopterAction.Chakuriku:
					return "character/sippo_copter_chakuritsu.ka";
				default:
					throw new InvalidOperationException();
			}
		}
	}
}
