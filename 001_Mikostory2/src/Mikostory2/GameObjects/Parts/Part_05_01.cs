/*
 * Scripted daytime dormitory part that runs in two phases. BeginPart places Sanae in SeizaLoop and
 * Yuu in AsobiLoop with the "game" node shown, sets GenkanL's slide type to Disabled and runs
 * script/05-01.s. The first OnNextPart switches to manual play, hooks a talk handler on each
 * character, shows the three inner shoji and starts the looping game audio. Talking to one
 * character clears both handlers, records the choice in Flag3 and runs that character's script.
 * The next OnNextPart then changes to Part_05_02.
 */
using System.Windows.Forms;

using Mirai.Common.Graphics;
using Mirai.Common.Input;
using Mirai.Common.Mathematics;
using Mirai.Common.Util;

using Mikostory2.Data;
using Mikostory2.GameObjects.Characters;
using Mikostory2.GameObjects.Stages;
using static Mikostory2.GameObjects.Stages.Syouji;
using Mikostory2.Tasks.Game;

namespace Mikostory2.GameObjects.Parts
{
    public class Part_05_01 : ScriptedPart
    {
        /// <summary>
        /// True until the first OnNextPart call. It makes OnNextPart hand control to the player
        /// once before leaving the part.
        /// </summary>
        private bool first;

        public Part_05_01(GameTask task)
            : base(task, StageType.Dormitory, StageTime.Day)
        {
            first = true;
        }

        protected override void ConfigurePart()
        {
            RequireCharacters(Dormitory, Sanae, Yuu);

            // Each motion is requested by the path that CharacterAction.GetActionMotion returns
            // for that action. The BGM file is requested after the motions.
            LoadResource(CharacterAction.GetActionMotion(IdleAction.SakebiLoop));
            LoadResource(CharacterAction.GetActionMotion(IdleAction.KangaeLoop));
            LoadResource(CharacterAction.GetActionMotion(IdleAction.MomiLoop));
            LoadResource(CharacterAction.GetActionMotion(IdleAction.MomareLoop));
            LoadResource(CharacterAction.GetActionMotion(IdleAction.Watasu));
            LoadResource(CharacterAction.GetActionMotion(IdleAction.Morau));
            LoadResource(CharacterAction.GetActionMotion(IdleAction.UdekumiLoop));
            LoadResource(CharacterAction.GetActionMotion(IdleAction.Tehehe));
            LoadResource(CharacterAction.GetActionMotion(IdleAction.Inori));
            LoadResource(CharacterAction.GetActionMotion(IdleAction.OkoriLoop));
            LoadResource(CharacterAction.GetActionMotion(IdleAction.Munekakushi));
            LoadResource(CharacterAction.GetActionMotion(IdleAction.Hiroi));
            LoadResource(CharacterAction.GetActionMotion(IdleAction.Meganekake));
            LoadResource(CharacterAction.GetActionMotion(IdleAction.TekakuninLoop));
            LoadResource(CharacterAction.GetActionMotion(IdleAction.ChottoBikkuri));
            LoadResource(CharacterAction.GetActionMotion(IdleAction.Keirei));
            LoadResource(CharacterAction.GetActionMotion(SeizaAction.SeizaLoop));
            LoadResource(CharacterAction.GetActionMotion(AguraAction.AsobiLoop));
            LoadResource(CharacterAction.GetActionMotion(AguraAction.AguraLoop));
            LoadResource(CharacterAction.GetActionMotion(AguraAction.Tachi));
            LoadResource(CharacterAction.GetActionMotion(NeruAction.NeruLoop));
            LoadResource(CharacterAction.GetActionMotion(NeruAction.Oki));
            LoadResource(CharacterAction.GetActionMotion(OnnasuwariAction.Tachi));

            LoadResource("sfx/game_bgm_01.sfx");
        
            UseDefaultBGM = true;
            SupressResetWorld = true;
        }

        protected override void BeginPart()
        {
            // Headings are written in degrees and converted to radians. PositionY is set after
            // SetAction for both characters.
            Sanae.PlaceAt(1.318f, 2.69f, UtilMath.DegToRad(-90.0f));
            Yuu.PlaceAt(-2.339f, 0.973f, UtilMath.DegToRad(134.05f));

            Yuu.AutoHeadEnabled = false;

            Sanae.SetAction(SeizaAction.SeizaLoop);
            Sanae.PositionY = 0.120f;

            Yuu.SetNodeVisibility("game", true);
            Yuu.SetAction(AguraAction.AsobiLoop);
            Yuu.PositionY = 0.120f;

            Dormitory.GenkanL.SlideType = SyoujiSlideType.Disabled;

            GameMode = GameMode.Automatic;
            RunScript("script/05-01.s", false);
        }

        private void OnTalkSanae()
        {
            // Reacts only when the player is in the Doma room. Elsewhere the call returns and both
            // handlers stay attached.
            if (Dormitory.CurrentRoom != StageDormitory.RoomType.Doma)
            {
                return;
            }

            Kaede.Stop();
            // Both handlers are cleared, so only one of the two talks can start. Flag3 A marks the
            // Sanae choice and B marks the Yuu choice.
            Sanae.OnInteraction = null;
            Yuu.OnInteraction = null;
            SaveDataLibrary.CurrentData.Flag3 = SaveData.FlagValue.A;
            GameMode = GameMode.Automatic;
            RunScript("script/05-01-a.s", true);
        }

        private void OnTalkYuu()
        {
            // Talking only starts when the player is in the Ima, where Yuu sits.
            if (Dormitory.CurrentRoom != StageDormitory.RoomType.Ima)
            {
                return;
            }

            Kaede.Stop();
            Sanae.OnInteraction = null;
            Yuu.OnInteraction = null;
            SaveDataLibrary.CurrentData.Flag3 = SaveData.FlagValue.B;
            GameMode = GameMode.Automatic;
            RunScript("script/05-01-b.s", true);
        }

        protected override void OnNextPart()
        {
            // On the first call the part does not end. It hands control to the player, and
            // clearing the flag makes the following call change part.
            if (first)
            {
                GameMode = GameMode.Manual;
                Kaede.ResetRotations();

                Sanae.OnInteraction = OnTalkSanae;
                Yuu.OnInteraction = OnTalkYuu;

                Dormitory.InnerSyoujiL.Visible = true;
                Dormitory.InnerSyoujiC.Visible = true;
                Dormitory.InnerSyoujiR.Visible = true;

                // The looping entry is turned down to 0.02 and kept under the name "game" in
                // CurrentNamedSFXEntries.
                object entry = LoopAudio("sfx/game_bgm_01.sfx", -4.21f, -2.75f, 0.1f);
                SetAudioVolume(entry, 0.02f);
                CurrentNamedSFXEntries["game"] = entry;

                first = false;
                return;
            }

            ChangePart(typeof(Part_05_02));
        }
    }
}
