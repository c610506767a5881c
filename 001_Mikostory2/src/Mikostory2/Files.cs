/*
 * Holds the relative asset paths the program loads, as string constants grouped into nested static
 * classes named after each top-level folder. GetAtlasList turns some of them into one ordered
 * sequence of .ta paths. Callers read a constant such as Files.Bgm.BGM_BgmTitle or
 * Files.Gui.Flaglist.GUI_1A instead of spelling out the path, so a moved or renamed asset is
 * changed in one place. The constants hold no mutable state and need no initialisation, and the
 * iterator is the only code that runs. Each constant's prefix matches its file extension, for
 * example KA_ for .ka, KM_ for .km and TEX_ for .tex.
 */
using System;
using System.Collections.Generic;

namespace Mikostory2
{
    public static partial class Files
    {
        /// <summary>
        /// Because of yield return, calling this method only builds an enumerator, and each path is
        /// produced on the next MoveNext in the order written. Every new foreach starts again from
        /// the first entry, so a caller that needs the paths more than once either enumerates again
        /// or copies them with ToList. It yields exactly ten paths: the seven TA_ constants
        /// declared directly in Gui, then the Amiyukalist and Flaglist atlases, then the partlist
        /// atlas. No .tex path is yielded, although each TA_ constant has a TEX_ partner with the
        /// same base name.
        /// </summary>
        public static IEnumerable<String> GetAtlasList()
        {
            // These seven entries appear in the same order as the TA_ declarations at the end of
            // Gui. A new pair added there does not reach this sequence unless a yield is also
            // added here.
            yield return Gui.TA_Achievements;
            yield return Gui.TA_Gui;
            yield return Gui.TA_GuiLoading;
            yield return Gui.TA_GuiTitleBackground;
            yield return Gui.TA_GuiTitleBackgroundAll;
            yield return Gui.TA_GuiTitleBackgroundGirls;
            yield return Gui.TA_Xinoro;
            // The nested atlases are reached through Gui, because Amiyukalist and Flaglist are
            // declared inside it.
            yield return Gui.Amiyukalist.TA_Amiyukalist;
            yield return Gui.Flaglist.TA_Flaglist;
            // This is the only entry written as a literal rather than through a constant. A change
            // to the partlist folder or file name has to be made in this string, because no member
            // here refers to it.
            yield return "gui/partlist/partlist.ta";
        }

        /// <summary>
        /// Five .bfx paths in the bgfx folder. Two have inside in the name and three have outside,
        /// and each is numbered with two digits.
        /// </summary>
        public static class Bgfx
        {
            /// <summary>
            /// A const value is embedded as a literal wherever it is used, which also lets it
            /// appear in switch case labels and attribute arguments. Code compiled into another
            /// assembly keeps the old text until that assembly is rebuilt.
            /// </summary>
            public const String BFX_BgfxInside01 = "bgfx/bgfx_inside_01.bfx";
            public const String BFX_BgfxInside02 = "bgfx/bgfx_inside_02.bfx";
            public const String BFX_BgfxOutside01 = "bgfx/bgfx_outside_01.bfx";
            public const String BFX_BgfxOutside02 = "bgfx/bgfx_outside_02.bfx";
            public const String BFX_BgfxOutside03 = "bgfx/bgfx_outside_03.bfx";
        }

        /// <summary>
        /// Thirteen .bgm paths, all in the bgm folder and each starting with bgm_. The constant
        /// name is the file name in PascalCase after the type prefix, so bgm_end_nolead.bgm becomes
        /// BGM_BgmEndNolead.
        /// </summary>
        public static class Bgm
        {
            public const String BGM_BgmBattle = "bgm/bgm_battle.bgm";
            public const String BGM_BgmDorm = "bgm/bgm_dorm.bgm";
            /// <summary>
            /// The end_lead and end_nolead files differ only by that part of the name. Renaming one
            /// of them needs care so that the two constants do not end up pointing at the same
            /// file.
            /// </summary>
            public const String BGM_BgmEndLead = "bgm/bgm_end_lead.bgm";
            public const String BGM_BgmEndNolead = "bgm/bgm_end_nolead.bgm";
            public const String BGM_BgmForesta = "bgm/bgm_foresta.bgm";
            public const String BGM_BgmForestb = "bgm/bgm_forestb.bgm";
            public const String BGM_BgmFriends = "bgm/bgm_friends.bgm";
            public const String BGM_BgmFushigi = "bgm/bgm_fushigi.bgm";
            public const String BGM_BgmGuitar = "bgm/bgm_guitar.bgm";
            public const String BGM_BgmLove = "bgm/bgm_love.bgm";
            public const String BGM_BgmMura = "bgm/bgm_mura.bgm";
            public const String BGM_BgmSad = "bgm/bgm_sad.bgm";
            public const String BGM_BgmTitle = "bgm/bgm_title.bgm";
        }

        /// <summary>
        /// Holds four kinds of path under the character folder: one .tex per character with its .km
        /// parts, .ka files grouped into families by a shared name prefix, komono .km items, and
        /// the single .ks file. Entries are ordered by file name rather than by kind. A character's
        /// TEX_ and KM_ constants therefore sit together, while the KA_ families fall in between
        /// them.
        /// </summary>
        public static class Character
        {
            /// <summary>
            /// The agura family has a base file and suffixed variants. The isusuwari and onnasuwari
            /// families below use the same pattern, and all three have suwari and tachi variants.
            /// </summary>
            public const String KA_Agura = "character/agura.ka";
            public const String KA_AguraAsobi = "character/agura_asobi.ka";
            public const String KA_AguraLoopAsobi = "character/agura_loop_asobi.ka";
            public const String KA_AguraMorau = "character/agura_morau.ka";
            public const String KA_AguraSuwari = "character/agura_suwari.ka";
            public const String KA_AguraTachi = "character/agura_tachi.ka";
            public const String TEX_Ami = "character/ami.tex";
            public const String KM_AmiEyebrows = "character/ami_eyebrows.km";
            public const String KM_AmiEyes = "character/ami_eyes.km";
            public const String KM_AmiEyesClosed = "character/ami_eyes_closed.km";
            public const String KM_AmiHand = "character/ami_hand.km";
            public const String KM_AmiLower = "character/ami_lower.km";
            public const String KM_AmiMegane = "character/ami_megane.km";
            public const String KM_AmiMouth = "character/ami_mouth.km";
            public const String KM_AmiMouthA = "character/ami_mouth_a.km";
            public const String KM_AmiMouthI = "character/ami_mouth_i.km";
            public const String KM_AmiUpper = "character/ami_upper.km";
            /// <summary>
            /// This is the only .ks path here. Like KM_CharacterEyesXx and TEX_CharacterKomono, its
            /// file name starts with character_ instead of a character's name.
            /// </summary>
            public const String KS_Character = "character/character.ks";
            public const String KM_CharacterEyesXx = "character/character_eyes_xx.km";
            public const String TEX_CharacterKomono = "character/character_komono.tex";
            public const String TEX_Honoka = "character/honoka.tex";
            public const String KM_HonokaEyebrows = "character/honoka_eyebrows.km";
            public const String KM_HonokaEyes = "character/honoka_eyes.km";
            public const String KM_HonokaEyesClosed = "character/honoka_eyes_closed.km";
            public const String KM_HonokaHand = "character/honoka_hand.km";
            public const String KM_HonokaLower = "character/honoka_lower.km";
            public const String KM_HonokaMouth = "character/honoka_mouth.km";
            public const String KM_HonokaMouthA = "character/honoka_mouth_a.km";
            public const String KM_HonokaMouthI = "character/honoka_mouth_i.km";
            public const String KM_HonokaUpper = "character/honoka_upper.km";
            /// <summary>
            /// The idle family is the largest. It has a base idle.ka, one-off idle_ variants and
            /// idle_loop_ variants. Several actions exist in both forms, such as IdleNaki and
            /// IdleLoopNaki, so a rename may have to touch two constants.
            /// </summary>
            public const String KA_Idle = "character/idle.ka";
            /// <summary>
            /// Idlehakobi and Idlehakobibig are spelled with no underscore after idle, so their
            /// constant names keep a lower-case h rather than following the IdleXxx pattern.
            /// </summary>
            public const String KA_Idlehakobi = "character/idlehakobi.ka";
            public const String KA_Idlehakobibig = "character/idlehakobibig.ka";
            public const String KA_IdleAisatsu = "character/idle_aisatsu.ka";
            public const String KA_IdleBaibai = "character/idle_baibai.ka";
            public const String KA_IdleBikkuri = "character/idle_bikkuri.ka";
            public const String KA_IdleChottoBikkuri = "character/idle_chotto_bikkuri.ka";
            public const String KA_IdleCounterOku = "character/idle_counter_oku.ka";
            public const String KA_IdleDame = "character/idle_dame.ka";
            public const String KA_IdleDenwa = "character/idle_denwa.ka";
            public const String KA_IdleGanbaru = "character/idle_ganbaru.ka";
            public const String KA_IdleHimitsu = "character/idle_himitsu.ka";
            public const String KA_IdleIdea = "character/idle_idea.ka";
            public const String KA_IdleInori = "character/idle_inori.ka";
            public const String KA_IdleKamae = "character/idle_kamae.ka";
            public const String KA_IdleKangae = "character/idle_kangae.ka";
            public const String KA_IdleKeirei = "character/idle_keirei.ka";
            public const String KA_IdleKougeki = "character/idle_kougeki.ka";
            public const String KA_IdleKushami = "character/idle_kushami.ka";
            public const String KA_IdleLoopDenwa = "character/idle_loop_denwa.ka";
            public const String KA_IdleLoopHazukasii = "character/idle_loop_hazukasii.ka";
            public const String KA_IdleLoopHimitsu = "character/idle_loop_himitsu.ka";
            public const String KA_IdleLoopKangae = "character/idle_loop_kangae.ka";
            public const String KA_IdleLoopMomare = "character/idle_loop_momare.ka";
            public const String KA_IdleLoopMomi = "character/idle_loop_momi.ka";
            public const String KA_IdleLoopNaki = "character/idle_loop_naki.ka";
            public const String KA_IdleLoopOkori = "character/idle_loop_okori.ka";
            public const String KA_IdleLoopOogoe = "character/idle_loop_oogoe.ka";
            public const String KA_IdleLoopOonaki = "character/idle_loop_oonaki.ka";
            public const String KA_IdleLoopSakebi = "character/idle_loop_sakebi.ka";
            public const String KA_IdleLoopShagami = "character/idle_loop_shagami.ka";
            public const String KA_IdleLoopSuburi = "character/idle_loop_suburi.ka";
            public const String KA_IdleLoopTekakunin = "character/idle_loop_tekakunin.ka";
            public const String KA_IdleLoopUdekumi = "character/idle_loop_udekumi.ka";
            public const String KA_IdleLoopWarai = "character/idle_loop_warai.ka";
            public const String KA_IdleMeganekake = "character/idle_meganekake.ka";
            public const String KA_IdleMorau = "character/idle_morau.ka";
            /// <summary>
            /// Big variants sit beside a base constant: IdleMorauBig with IdleMorau and
            /// IdleWatasuBig with IdleWatasu. The walk family and the komono present item follow
            /// the same pairing.
            /// </summary>
            public const String KA_IdleMorauBig = "character/idle_morau_big.ka";
            public const String KA_IdleMunekakushi = "character/idle_munekakushi.ka";
            public const String KA_IdleMurimuri = "character/idle_murimuri.ka";
            public const String KA_IdleNaki = "character/idle_naki.ka";
            public const String KA_IdleOogoe = "character/idle_oogoe.ka";
            public const String KA_IdleOonaki = "character/idle_oonaki.ka";
            public const String KA_IdleSappari = "character/idle_sappari.ka";
            public const String KA_IdleShagami = "character/idle_shagami.ka";
            public const String KA_IdleSodetori = "character/idle_sodetori.ka";
            public const String KA_IdleSuburi = "character/idle_suburi.ka";
            public const String KA_IdleSyasin = "character/idle_syasin.ka";
            public const String KA_IdleSyoubu = "character/idle_syoubu.ka";
            public const String KA_IdleTameiki = "character/idle_tameiki.ka";
            public const String KA_IdleTehehe = "character/idle_tehehe.ka";
            public const String KA_IdleTori = "character/idle_tori.ka";
            public const String KA_IdleTsukareta = "character/idle_tsukareta.ka";
            public const String KA_IdleUdekumi = "character/idle_udekumi.ka";
            public const String KA_IdleWatasu = "character/idle_watasu.ka";
            public const String KA_IdleWatasuBig = "character/idle_watasu_big.ka";
            public const String KA_IdleYatta = "character/idle_yatta.ka";
            /// <summary>
            /// The isusuwari family has a base file and one-off variants only; none of its names
            /// contain loop.
            /// </summary>
            public const String KA_Isusuwari = "character/isusuwari.ka";
            public const String KA_IsusuwariGohanHasi = "character/isusuwari_gohan_hasi.ka";
            public const String KA_IsusuwariGohanTe = "character/isusuwari_gohan_te.ka";
            public const String KA_IsusuwariNomi = "character/isusuwari_nomi.ka";
            public const String KA_IsusuwariSeki = "character/isusuwari_seki.ka";
            public const String KA_IsusuwariSuwari = "character/isusuwari_suwari.ka";
            public const String KA_IsusuwariTachi = "character/isusuwari_tachi.ka";
            public const String KA_IsusuwariYomi = "character/isusuwari_yomi.ka";
            /// <summary>
            /// Besides the megane part, this set has megane_floor and megane_hand parts. These
            /// match the names of KM_KomonoMeganeFloor and KM_KomonoMeganeHand in the komono list.
            /// </summary>
            public const String TEX_Kaede = "character/kaede.tex";
            public const String KM_KaedeEyebrows = "character/kaede_eyebrows.km";
            public const String KM_KaedeEyes = "character/kaede_eyes.km";
            public const String KM_KaedeEyesClosed = "character/kaede_eyes_closed.km";
            public const String KM_KaedeHand = "character/kaede_hand.km";
            public const String KM_KaedeLower = "character/kaede_lower.km";
            public const String KM_KaedeMegane = "character/kaede_megane.km";
            public const String KM_KaedeMeganeFloor = "character/kaede_megane_floor.km";
            public const String KM_KaedeMeganeHand = "character/kaede_megane_hand.km";
            public const String KM_KaedeMouth = "character/kaede_mouth.km";
            public const String KM_KaedeMouthA = "character/kaede_mouth_a.km";
            public const String KM_KaedeMouthI = "character/kaede_mouth_i.km";
            public const String KM_KaedeUpper = "character/kaede_upper.km";
            public const String TEX_Kiki = "character/kiki.tex";
            public const String KM_KikiEyebrows = "character/kiki_eyebrows.km";
            public const String KM_KikiEyes = "character/kiki_eyes.km";
            public const String KM_KikiEyesClosed = "character/kiki_eyes_closed.km";
            public const String KM_KikiHand = "character/kiki_hand.km";
            public const String KM_KikiLower = "character/kiki_lower.km";
            public const String KM_KikiMouth = "character/kiki_mouth.km";
            public const String KM_KikiMouthA = "character/kiki_mouth_a.km";
            public const String KM_KikiMouthI = "character/kiki_mouth_i.km";
            public const String KM_KikiUpper = "character/kiki_upper.km";
            /// <summary>
            /// The komono entries are .km files with no character name. TEX_CharacterKomono is the
            /// one .tex under character whose name also contains komono.
            /// </summary>
            public const String KM_KomonoBokuto = "character/komono_bokuto.km";
            public const String KM_KomonoBox = "character/komono_box.km";
            public const String KM_KomonoCake = "character/komono_cake.km";
            public const String KM_KomonoCakePiece = "character/komono_cake_piece.km";
            public const String KM_KomonoCamera = "character/komono_camera.km";
            public const String KM_KomonoCup = "character/komono_cup.km";
            public const String KM_KomonoDenwa = "character/komono_denwa.km";
            public const String KM_KomonoEnpitu = "character/komono_enpitu.km";
            public const String KM_KomonoFukuro = "character/komono_fukuro.km";
            public const String KM_KomonoGame = "character/komono_game.km";
            public const String KM_KomonoHon = "character/komono_hon.km";
            public const String KM_KomonoKyoukasyo = "character/komono_kyoukasyo.km";
            public const String KM_KomonoMeganeFloor = "character/komono_megane_floor.km";
            public const String KM_KomonoMeganeHand = "character/komono_megane_hand.km";
            public const String KM_KomonoOhasi = "character/komono_ohasi.km";
            public const String KM_KomonoOmamori = "character/komono_omamori.km";
            public const String KM_KomonoOnigiri = "character/komono_onigiri.km";
            public const String KM_KomonoOtyawan = "character/komono_otyawan.km";
            public const String KM_KomonoPresent = "character/komono_present.km";
            public const String KM_KomonoPresentBig = "character/komono_present_big.km";
            public const String KM_KomonoSpoon = "character/komono_spoon.km";
            public const String KM_KomonoTorizara = "character/komono_torizara.km";
            public const String KA_Neru = "character/neru.ka";
            public const String KA_NeruOki = "character/neru_oki.ka";
            /// <summary>
            /// The onnasuwari family mixes one-off variants with three loop variants. Hagesiiasobi
            /// and asobi each exist both with and without loop.
            /// </summary>
            public const String KA_Onnasuwari = "character/onnasuwari.ka";
            public const String KA_OnnasuwariAkubi = "character/onnasuwari_akubi.ka";
            public const String KA_OnnasuwariAsobi = "character/onnasuwari_asobi.ka";
            public const String KA_OnnasuwariHagesiiasobi = "character/onnasuwari_hagesiiasobi.ka";
            public const String KA_OnnasuwariLoopAsobi = "character/onnasuwari_loop_asobi.ka";
            public const String KA_OnnasuwariLoopBenkyou = "character/onnasuwari_loop_benkyou.ka";
            public const String KA_OnnasuwariLoopHagesiiasobi = "character/onnasuwari_loop_hagesiiasobi.ka";
            public const String KA_OnnasuwariSokusuwari = "character/onnasuwari_sokusuwari.ka";
            public const String KA_OnnasuwariSuwari = "character/onnasuwari_suwari.ka";
            public const String KA_OnnasuwariSyouri = "character/onnasuwari_syouri.ka";
            public const String KA_OnnasuwariTachi = "character/onnasuwari_tachi.ka";
            public const String KA_OnnasuwariWatasu = "character/onnasuwari_watasu.ka";
            /// <summary>
            /// Run has a single loop variant, which uses the same _loop_ infix as the idle, walk
            /// and onnasuwari families.
            /// </summary>
            public const String KA_Run = "character/run.ka";
            public const String KA_RunLoopNaki = "character/run_loop_naki.ka";
            public const String TEX_Sanae = "character/sanae.tex";
            public const String KM_SanaeEyebrows = "character/sanae_eyebrows.km";
            public const String KM_SanaeEyes = "character/sanae_eyes.km";
            public const String KM_SanaeEyesClosed = "character/sanae_eyes_closed.km";
            public const String KM_SanaeHand = "character/sanae_hand.km";
            public const String KM_SanaeLower = "character/sanae_lower.km";
            public const String KM_SanaeMegane = "character/sanae_megane.km";
            public const String KM_SanaeMouth = "character/sanae_mouth.km";
            public const String KM_SanaeMouthA = "character/sanae_mouth_a.km";
            public const String KM_SanaeMouthI = "character/sanae_mouth_i.km";
            public const String KM_SanaeUpper = "character/sanae_upper.km";
            public const String KA_Seiza = "character/seiza.ka";
            public const String KA_SippoCopter = "character/sippo_copter.ka";
            public const String KA_SippoCopterChakuritsu = "character/sippo_copter_chakuritsu.ka";
            public const String KA_Syagami = "character/syagami.ka";
            public const String TEX_Tama = "character/tama.tex";
            public const String KM_TamaEyebrows = "character/tama_eyebrows.km";
            public const String KM_TamaEyes = "character/tama_eyes.km";
            public const String KM_TamaEyesClosed = "character/tama_eyes_closed.km";
            public const String KM_TamaHand = "character/tama_hand.km";
            public const String KM_TamaLower = "character/tama_lower.km";
            public const String KM_TamaMegane = "character/tama_megane.km";
            public const String KM_TamaMouth = "character/tama_mouth.km";
            public const String KM_TamaMouthA = "character/tama_mouth_a.km";
            public const String KM_TamaMouthI = "character/tama_mouth_i.km";
            public const String KM_TamaUpper = "character/tama_upper.km";
            /// <summary>
            /// Two sets share the tsukasa base name and differ by an f or m suffix, which is
            /// carried into every constant name, as in KM_TsukasaFEyes and KM_TsukasaMEyes.
            /// </summary>
            public const String TEX_TsukasaF = "character/tsukasa_f.tex";
            public const String KM_TsukasaFEyebrows = "character/tsukasa_f_eyebrows.km";
            public const String KM_TsukasaFEyes = "character/tsukasa_f_eyes.km";
            public const String KM_TsukasaFEyesClosed = "character/tsukasa_f_eyes_closed.km";
            public const String KM_TsukasaFHand = "character/tsukasa_f_hand.km";
            public const String KM_TsukasaFLower = "character/tsukasa_f_lower.km";
            public const String KM_TsukasaFMegane = "character/tsukasa_f_megane.km";
            public const String KM_TsukasaFMouth = "character/tsukasa_f_mouth.km";
            public const String KM_TsukasaFMouthA = "character/tsukasa_f_mouth_a.km";
            public const String KM_TsukasaFMouthI = "character/tsukasa_f_mouth_i.km";
            public const String KM_TsukasaFUpper = "character/tsukasa_f_upper.km";
            public const String TEX_TsukasaM = "character/tsukasa_m.tex";
            public const String KM_TsukasaMEyebrows = "character/tsukasa_m_eyebrows.km";
            public const String KM_TsukasaMEyes = "character/tsukasa_m_eyes.km";
            public const String KM_TsukasaMEyesClosed = "character/tsukasa_m_eyes_closed.km";
            public const String KM_TsukasaMHand = "character/tsukasa_m_hand.km";
            public const String KM_TsukasaMLower = "character/tsukasa_m_lower.km";
            public const String KM_TsukasaMMegane = "character/tsukasa_m_megane.km";
            public const String KM_TsukasaMMouth = "character/tsukasa_m_mouth.km";
            public const String KM_TsukasaMMouthA = "character/tsukasa_m_mouth_a.km";
            public const String KM_TsukasaMMouthI = "character/tsukasa_m_mouth_i.km";
            public const String KM_TsukasaMUpper = "character/tsukasa_m_upper.km";
            /// <summary>
            /// The walk family mixes one-off and loop variants. Hakobi and hakobi_big each exist in
            /// both forms, teawase exists only as a loop with separate left and right files,
            /// kossori exists only as a loop, and taore only as a one-off.
            /// </summary>
            public const String KA_Walk = "character/walk.ka";
            public const String KA_WalkHakobi = "character/walk_hakobi.ka";
            public const String KA_WalkHakobiBig = "character/walk_hakobi_big.ka";
            public const String KA_WalkLoopHakobi = "character/walk_loop_hakobi.ka";
            public const String KA_WalkLoopHakobiBig = "character/walk_loop_hakobi_big.ka";
            public const String KA_WalkLoopKossori = "character/walk_loop_kossori.ka";
            public const String KA_WalkLoopNayami = "character/walk_loop_nayami.ka";
            public const String KA_WalkLoopTeawaseLeft = "character/walk_loop_teawase_left.ka";
            public const String KA_WalkLoopTeawaseRight = "character/walk_loop_teawase_right.ka";
            public const String KA_WalkLoopUdekumi = "character/walk_loop_udekumi.ka";
            public const String KA_WalkNayami = "character/walk_nayami.ka";
            public const String KA_WalkTaore = "character/walk_taore.ka";
            public const String KA_WalkUdekumi = "character/walk_udekumi.ka";
            public const String TEX_Yuka = "character/yuka.tex";
            public const String KM_YukaEyebrows = "character/yuka_eyebrows.km";
            public const String KM_YukaEyes = "character/yuka_eyes.km";
            public const String KM_YukaEyesClosed = "character/yuka_eyes_closed.km";
            public const String KM_YukaHand = "character/yuka_hand.km";
            public const String KM_YukaLower = "character/yuka_lower.km";
            public const String KM_YukaMouth = "character/yuka_mouth.km";
            public const String KM_YukaMouthA = "character/yuka_mouth_a.km";
            public const String KM_YukaMouthI = "character/yuka_mouth_i.km";
            public const String KM_YukaUpper = "character/yuka_upper.km";
            public const String TEX_Yuu = "character/yuu.tex";
            public const String KM_YuuEyebrows = "character/yuu_eyebrows.km";
            public const String KM_YuuEyes = "character/yuu_eyes.km";
            public const String KM_YuuEyesClosed = "character/yuu_eyes_closed.km";
            public const String KM_YuuHand = "character/yuu_hand.km";
            public const String KM_YuuLower = "character/yuu_lower.km";
            public const String KM_YuuMegane = "character/yuu_megane.km";
            public const String KM_YuuMouth = "character/yuu_mouth.km";
            public const String KM_YuuMouthA = "character/yuu_mouth_a.km";
            public const String KM_YuuMouthI = "character/yuu_mouth_i.km";
            public const String KM_YuuUpper = "character/yuu_upper.km";
        }

        /// <summary>
        /// Five .tex paths in the effect folder. Unlike the character folder, there are no .km or
        /// .ka files alongside them.
        /// </summary>
        public static class Effect
        {
            public const String TEX_Footstep = "effect/footstep.tex";
            public const String TEX_Light = "effect/light.tex";
            public const String TEX_Shadow = "effect/shadow.tex";
            public const String TEX_Snow = "effect/snow.tex";
            public const String TEX_Steam = "effect/steam.tex";
        }

        /// <summary>
        /// One .fnm path plus four .tex paths that share its gothic_m base name with the numeric
        /// suffixes 0 to 3, so a rename of the base has to update all five.
        /// </summary>
        public static class Font
        {
            public const String FNM_GothicM = "font/gothic_m.fnm";
            public const String TEX_GothicM0 = "font/gothic_m_0.tex";
            public const String TEX_GothicM1 = "font/gothic_m_1.tex";
            public const String TEX_GothicM2 = "font/gothic_m_2.tex";
            public const String TEX_GothicM3 = "font/gothic_m_3.tex";
        }

        public static partial class Gui
        {
            /// <summary>
            /// Eighteen .gui paths directly in the gui folder. Their file names carry no gui_
            /// prefix except gui_confirm, unlike the atlas pairs at the end of this class, whose
            /// names do start with gui_ where they have one, as in gui_title_background.
            /// </summary>
            public const String GUI_Achievement = "gui/achievement.gui";
            public const String GUI_GuiConfirm = "gui/gui_confirm.gui";
            public const String GUI_Loading = "gui/loading.gui";
            public const String GUI_Menu = "gui/menu.gui";
            public const String GUI_MenuAchievements = "gui/menu_achievements.gui";
            public const String GUI_MenuExtras = "gui/menu_extras.gui";
            public const String GUI_MenuGuiCenter = "gui/menu_gui_center.gui";
            public const String GUI_MenuSave = "gui/menu_save.gui";
            public const String GUI_MenuXinoro = "gui/menu_xinoro.gui";
            public const String GUI_Talk = "gui/talk.gui";
            /// <summary>
            /// The three title_background layouts have atlas pairs named gui_title_background,
            /// gui_title_background_all and gui_title_background_girls. The names differ by the
            /// gui_ prefix, so a search for one spelling will not find the other.
            /// </summary>
            public const String GUI_TitleBackground = "gui/title_background.gui";
            public const String GUI_TitleBackgroundAll = "gui/title_background_all.gui";
            public const String GUI_TitleBackgroundGirls = "gui/title_background_girls.gui";
            public const String GUI_TitleGuiBottom = "gui/title_gui_bottom.gui";
            public const String GUI_TitleGuiCenter = "gui/title_gui_center.gui";
            public const String GUI_TitleGuiTop = "gui/title_gui_top.gui";
            public const String GUI_TitleSnow = "gui/title_snow.gui";
            public const String GUI_Watermark = "gui/watermark.gui";

            /// <summary>
            /// Ten .gui paths from AY0 to AY9 plus one .ta and .tex pair, all in the amiyukalist
            /// subfolder. The upper case in the AY names is part of each path string, unlike the
            /// lower-case names elsewhere.
            /// </summary>
            public static class Amiyukalist
            {
                /// <summary>
                /// This constant is yielded by GetAtlasList, so renaming it means updating that
                /// iterator as well. TEX_Amiyukalist is not referenced there.
                /// </summary>
                public const String TA_Amiyukalist = "gui/amiyukalist/amiyukalist.ta";
                /// <summary>
                /// This is declared with the string keyword while its neighbours use String. Both
                /// name System.String, so the constants have the same type.
                /// </summary>
                public const string TEX_Amiyukalist = "gui/amiyukalist/amiyukalist.tex";
                public const String GUI_AY0 = "gui/amiyukalist/AY0.gui";
                public const String GUI_AY1 = "gui/amiyukalist/AY1.gui";
                public const String GUI_AY2 = "gui/amiyukalist/AY2.gui";
                public const String GUI_AY3 = "gui/amiyukalist/AY3.gui";
                public const String GUI_AY4 = "gui/amiyukalist/AY4.gui";
                public const String GUI_AY5 = "gui/amiyukalist/AY5.gui";
                public const String GUI_AY6 = "gui/amiyukalist/AY6.gui";
                public const String GUI_AY7 = "gui/amiyukalist/AY7.gui";
                public const String GUI_AY8 = "gui/amiyukalist/AY8.gui";
                public const String GUI_AY9 = "gui/amiyukalist/AY9.gui";
            }

            /// <summary>
            /// Twenty-one .gui paths, most named by a number and a letter, plus C and NC, with
            /// their own .ta and .tex pair. Entries run in alphabetical order that ignores case,
            /// which is why 10A and 10B come before 1A and why NC follows the lower-case flaglist
            /// files.
            /// </summary>
            public static class Flaglist
            {
                public const String GUI_10A = "gui/flaglist/10A.gui";
                public const String GUI_10B = "gui/flaglist/10B.gui";
                public const String GUI_1A = "gui/flaglist/1A.gui";
                public const String GUI_1B = "gui/flaglist/1B.gui";
                public const String GUI_2A = "gui/flaglist/2A.gui";
                public const String GUI_2B = "gui/flaglist/2B.gui";
                public const String GUI_3A = "gui/flaglist/3A.gui";
                public const String GUI_3B = "gui/flaglist/3B.gui";
                public const String GUI_4A = "gui/flaglist/4A.gui";
                public const String GUI_4B = "gui/flaglist/4B.gui";
                public const String GUI_5A = "gui/flaglist/5A.gui";
                public const String GUI_5B = "gui/flaglist/5B.gui";
                public const String GUI_6A = "gui/flaglist/6A.gui";
                public const String GUI_6B = "gui/flaglist/6B.gui";
                public const String GUI_7A = "gui/flaglist/7A.gui";
                public const String GUI_7B = "gui/flaglist/7B.gui";
                public const String GUI_7C = "gui/flaglist/7C.gui";
                public const String GUI_8A = "gui/flaglist/8A.gui";
                public const String GUI_8B = "gui/flaglist/8B.gui";
                public const String GUI_C = "gui/flaglist/C.gui";
                /// <summary>
                /// Like TA_Amiyukalist, this constant is read by GetAtlasList, while its TEX_
                /// partner on the next line is not.
                /// </summary>
                public const String TA_Flaglist = "gui/flaglist/flaglist.ta";
                public const string TEX_Flaglist = "gui/flaglist/flaglist.tex";
                public const String GUI_NC = "gui/flaglist/NC.gui";
            }

            /// <summary>
            /// Seven TA_ and TEX_ pairs, each pair sharing one base name in the gui folder. Every
            /// TA_ constant here is yielded by GetAtlasList in this declaration order.
            /// </summary>
            public const string TA_Achievements = "gui/achievements.ta";
            public const string TEX_Achievements = "gui/achievements.tex";
            public const string TA_Gui = "gui/gui.ta";
            public const string TEX_Gui = "gui/gui.tex";
            public const string TA_GuiLoading = "gui/gui_loading.ta";
            public const string TEX_GuiLoading = "gui/gui_loading.tex";
            public const string TA_GuiTitleBackground = "gui/gui_title_background.ta";
            public const string TEX_GuiTitleBackground = "gui/gui_title_background.tex";
            public const string TA_GuiTitleBackgroundAll = "gui/gui_title_background_all.ta";
            public const string TEX_GuiTitleBackgroundAll = "gui/gui_title_background_all.tex";
            public const string TA_GuiTitleBackgroundGirls = "gui/gui_title_background_girls.ta";
            public const string TEX_GuiTitleBackgroundGirls = "gui/gui_title_background_girls.tex";
            public const string TA_Xinoro = "gui/xinoro.ta";
            public const string TEX_Xinoro = "gui/xinoro.tex";
        }
    }
}
