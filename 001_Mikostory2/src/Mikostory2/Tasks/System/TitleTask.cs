/*
 * Drives both the title screen and the in-game pause menu as one task. Initialize loads the GUI,
 * sound and font resources. StandbyCallback installs a dispatcher that waits for Start to choose
 * Title or Menu, and BeginTitle or BeginMenu then build a stack of renderers. After that, small
 * per-call tasks do the work: a snow loop, an input handler and a highlight fader for each screen,
 * swapped in and out as the player moves between the main list, the save/load grid, the
 * achievements grid and the extras list. They share keyPressed, the running flags and the
 * selection fields. Leaving for gameplay sets SelectedPart, fades out and finally sets Result.
 */
using System;
using System.Linq;
using Mirai.Common.Graphics;
using Mirai.Common.System;

namespace Mikostory2.Tasks.System
{
    /// <summary>
    /// タイトル画面システムタスクです。
    /// </summary>
    public class TitleTask : BaseTask
    {
        /// <summary>
        /// 実行種別。
        /// </summary>
        private enum RunType
        {
            /// <summary>
            /// なし。
            /// </summary>
            None,
            /// <summary>
            /// タイトル表示。
            /// </summary>
            Title,
            /// <summary>
            /// メニュー表示。
            /// </summary>
            Menu
        }

        /// <summary>
        /// タイトル画面の実行結果。
        /// </summary>
        public enum TitleResult
        {
            /// <summary>
            /// Held from construction and again after every StandbyCallback, until a fade-out
            /// completion callback replaces it.
            /// </summary>
            Waiting,
            /// <summary>
            /// Set only in the Fader.FadeOut callbacks of NewGame, ContinueGame and DoLoad, after
            /// DestroyRenderers has run. SelectedPart is therefore already assigned whenever this
            /// value is observed.
            /// </summary>
            Start,
            Exit
        }

        /// <summary>
        /// タイトル項目。
        /// </summary>
        private enum SelectedTitleItem
        {
            /// <summary>
            /// なし。
            /// </summary>
            None,
            /// <summary>
            /// はじめから。
            /// </summary>
            Start,
            /// <summary>
            /// つづきから。
            /// </summary>
            Continue,
            /// <summary>
            /// ロード。
            /// </summary>
            Load,
            /// <summary>
            /// 追加要素。
            /// </summary>
            Extras,
            /// <summary>
            /// 字幕。
            /// </summary>
            Subtitles
        }

        /// <summary>
        /// メニュー項目。
        /// </summary>
        private enum SelectedMenuItem
        {
            /// <summary>
            /// なし。
            /// </summary>
            None,
            /// <summary>
            /// つづきから。
            /// </summary>
            Continue,
            /// <summary>
            /// セーブ。
            /// </summary>
            Save,
            /// <summary>
            /// ロード。
            /// </summary>
            Load,
            /// <summary>
            /// 実績。
            /// </summary>
            Achievements,
            /// <summary>
            /// 字幕。
            /// </summary>
            Subtitles
        }

        /// <summary>
        /// セーブ項目。
        /// </summary>
        private enum SelectedSaveItem
        {
            /// <summary>
            /// セーブ要素。
            /// </summary>
            Item,
            /// <summary>
            /// セーブ/ロード。
            /// </summary>
            SaveLoad,
            /// <summary>
            /// 戻る。
            /// </summary>
            Back
        }

        /// <summary>
        /// 字幕項目。
        /// </summary>
        private enum SelectedSubtitles
        {
            /// <summary>
            /// 日本語。
            /// </summary>
            SubtitlesJA,
            /// <summary>
            /// 字幕なし。
            /// </summary>
            SubtitlesXX,
            /// <summary>
            /// 英語。
            /// </summary>
            SubtitlesEN
        }

        /// <summary>
        /// 追加要素項目。
        /// </summary>
        private enum SelectedExtrasItem
        {
            /// <summary>
            /// なし。
            /// </summary>
            None,
            /// <summary>
            /// 実績。
            /// </summary>
            Achievements,
            /// <summary>
            /// VR。
            /// </summary>
            VR,
            /// <summary>
            /// 戻る。
            /// </summary>
            Back
        }

        /// <summary>
        /// 実績項目。
        /// </summary>
        private enum SelectedAchievementsItem
        {
            /// <summary>
            /// 実績要素。
            /// </summary>
            Achievement,
            /// <summary>
            /// 戻る。
            /// </summary>
            Back
        }

        /// <summary>
        /// フェーダータスク。
        /// </summary>
        public FaderTask Fader { get; set; }

        /// <summary>
        /// 実績システムタスクです。
        /// </summary>
        public AchievementsTask AchievementsTask { get; set; }

        /// <summary>
        /// 実行結果。
        /// </summary>
        public TitleResult Result { get; set; }

        /// <summary>
        /// 目標アルファをなめらかに変化させる差分。
        /// </summary>
        private const float alphaChangeRate = 0.05f;

        /// <summary>
        /// 選択された場合のアルファ。
        /// </summary>
        private const float selectedAlpha = 0.9f;

        /// <summary>
        /// カーテンレンダラー。
        /// </summary>
        private Mirai.Common.Graphics.CurtainRenderer curtainRenderer = null;

        /// <summary>
        /// カーテンレンダラー(暗)。
        /// </summary>
        private Mirai.Common.Graphics.CurtainRenderer darkCurtainRenderer = null;

        /// <summary>
        /// GUI背景レンダラー。
        /// </summary>
        private Mirai.Common.Graphics.GUIRenderer backgroundRenderer = null;

        /// <summary>
        /// GUI雪レンダラー。
        /// </summary>
        private Mirai.Common.Graphics.GUIRenderer snowRenderer = null;

        /// <summary>
        /// GUI上レンダラー。
        /// </summary>
        private Mirai.Common.Graphics.GUIRenderer guiTopRenderer = null;

        /// <summary>
        /// GUI中央レンダラー。
        /// </summary>
        private Mirai.Common.Graphics.GUIRenderer guiCenterRenderer = null;

        /// <summary>
        /// GUIセーブレンダラー。
        /// </summary>
        private Mirai.Common.Graphics.GUIRenderer guiSaveRenderer = null;

        /// <summary>
        /// GUI追加要素レンダラー。
        /// </summary>
        private Mirai.Common.Graphics.GUIRenderer guiExtrasRenderer = null;

        /// <summary>
        /// GUI実績レンダラー。
        /// </summary>
        private Mirai.Common.Graphics.GUIRenderer guiAchievementsRenderer = null;

        /// <summary>
        /// GUI下レンダラー。
        /// </summary>
        private Mirai.Common.Graphics.GUIRenderer guiBottomRenderer = null;

        /// <summary>
        /// テキストレンダラー。
        /// </summary>
        private Mirai.Common.Graphics.GUIRenderer textRenderer = null;

        /// <summary>
        /// テキスト(アップデート)レンダラー。
        /// </summary>
        private Mirai.Common.Graphics.GUIRenderer textUpdatesRenderer = null;

        /// <summary>
        /// タイトル表示ランナー実行中。
        /// </summary>
        private bool runningGUITitle = false;

        /// <summary>
        /// メニュー表示ランナー実行中。
        /// </summary>
        private bool runningGUIMenu = false;

        /// <summary>
        /// 追加要素表示ランナー実行中。
        /// </summary>
        private bool runningGUIExtras = false;

        /// <summary>
        /// 実績表示ランナー実行中。
        /// </summary>
        private bool runningGUIAchievements = false;

        /// <summary>
        /// セーブ表示ランナー実行中。
        /// </summary>
        private bool runningGUISave = false;

        /// <summary>
        /// GUI雪ランナー実行中。
        /// </summary>
        private bool runningSnow = false;

        /// <summary>
        /// キーが押下されているか。
        /// </summary>
        private bool keyPressed = false;

        /// <summary>
        /// GUI字幕日本語背景です。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiSubtitlesJABackground;

        /// <summary>
        /// GUI字幕なし背景です。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiSubtitlesXXBackground;

        /// <summary>
        /// GUI字幕英語背景です。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiSubtitlesENBackground;

        /// <summary>
        /// GUIタイトル英語ロゴです。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiLogoEN;

        /// <summary>
        /// GUIタイトル日本語ロゴです。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiLogoJA;

        /// <summary>
        /// GUIタイトル英語 はじめから を取得します。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiTitleStartEN;

        /// <summary>
        /// GUIタイトル日本語 はじめから を取得します。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiTitleStartJA;

        /// <summary>
        /// GUIタイトル はじめから 要素の背景です。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiTitleStartBackground;

        /// <summary>
        /// GUIタイトルロード英語 つづきから を取得します。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiTitleContinueEN;

        /// <summary>
        /// GUIタイトルロード日本語 つづきから を取得します。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiTitleContinueJA;

        /// <summary>
        /// GUIタイトルロード つづきから 要素の背景です。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiTitleContinueBackground;

        /// <summary>
        /// GUIタイトル英語 ロード を取得します。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiTitleLoadEN;

        /// <summary>
        /// GUIタイトル日本語 ロード を取得します。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiTitleLoadJA;

        /// <summary>
        /// GUIタイトル ロード 要素の背景です。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiTitleLoadBackground;

        /// <summary>
        /// GUIタイトル英語 追加要素 を取得します。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiTitleExtrasEN;

        /// <summary>
        /// GUIタイトル日本語 追加要素 を取得します。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiTitleExtrasJA;

        /// <summary>
        /// GUIタイトル 追加要素 要素の背景です。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiTitleExtrasBackground;

        /// <summary>
        /// GUIタイトル英語 つづきから です。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiMenuContinueEN;

        /// <summary>
        /// GUIタイトル日本語 つづきから です。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiMenuContinueJA;

        /// <summary>
        /// GUIタイトル つづきから 要素の背景です。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiMenuContinueBackground;

        /// <summary>
        /// GUIタイトル英語 セーブ です。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiMenuSaveEN;

        /// <summary>
        /// GUIタイトル日本語 セーブ です。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiMenuSaveJA;

        /// <summary>
        /// GUIタイトル セーブ 要素の背景です。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiMenuSaveBackground;

        /// <summary>
        /// GUIタイトル英語 ロード です。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiMenuLoadEN;

        /// <summary>
        /// GUIタイトル日本語 ロード です。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiMenuLoadJA;

        /// <summary>
        /// GUIタイトル ロード 要素の背景です。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiMenuLoadBackground;

        /// <summary>
        /// GUIタイトル英語 追加要素 です。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiMenuExtrasEN;

        /// <summary>
        /// GUIタイトル日本語 追加要素 です。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiMenuExtrasJA;

        /// <summary>
        /// GUIタイトル 追加要素 要素の背景です。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiMenuExtrasBackground;

        /// <summary>
        /// GUIセーブ要素背景です。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite[] guiSaveItemBackgrounds;

        /// <summary>
        /// GUIセーブ要素背景です。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiSaveSaveBackground;

        /// <summary>
        /// GUIセーブ英語 セーブ です。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiSaveSaveEN;

        /// <summary>
        /// GUIセーブ日本語 セーブ です。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiSaveSaveJA;

        /// <summary>
        /// GUIセーブ要素背景です。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiSaveLoadBackground;

        /// <summary>
        /// GUIセーブ英語 ロード です。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiSaveLoadEN;

        /// <summary>
        /// GUIセーブ日本語 ロード です。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiSaveLoadJA;

        /// <summary>
        /// GUIセーブ要素背景です。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiSaveBackBackground;

        /// <summary>
        /// GUIセーブ英語 戻る です。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiSaveBackEN;

        /// <summary>
        /// GUIセーブ日本語 戻る です。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiSaveBackJA;

        /// <summary>
        /// GUI追加要素 実績 背景です。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiExtrasAchievementsBackground;

        /// <summary>
        /// GUI追加要素 実績 です。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiExtrasAchievementsEN;

        /// <summary>
        /// GUI追加要素 実績 です。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiExtrasAchievementsJA;

        /// <summary>
        /// GUI追加要素 VR 有効 ルートです。
        /// </summary>
        private Mirai.Common.GUI.GUIItem guiExtrasVREnableRoot;

        /// <summary>
        /// GUI追加要素 VR 有効 背景です。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiExtrasVREnableBackground;

        /// <summary>
        /// GUI追加要素 VR 有効 です。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiExtrasVREnableEN;

        /// <summary>
        /// GUI追加要素 VR 有効 です。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiExtrasVREnableJA;

        /// <summary>
        /// GUI追加要素 VR 無効 ルートです。
        /// </summary>
        private Mirai.Common.GUI.GUIItem guiExtrasVRDisableRoot;

        /// <summary>
        /// GUI追加要素 VR 無効 背景です。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiExtrasVRDisableBackground;

        /// <summary>
        /// GUI追加要素 VR 無効 です。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiExtrasVRDisableEN;

        /// <summary>
        /// GUI追加要素 VR 無効 です。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiExtrasVRDisableJA;

        /// <summary>
        /// GUI追加要素 戻る 背景です。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiExtrasBackBackground;

        /// <summary>
        /// GUI追加要素英語 戻る です。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiExtrasBackEN;

        /// <summary>
        /// GUI追加要素日本語 戻る です。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiExtrasBackJA;

        /// <summary>
        /// GUI実績要素背景です。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite[] guiAchievementsItemBackgrounds;

        /// <summary>
        /// GUI実績要素パーツです。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite[] guiAchievementsItems;

        /// <summary>
        /// GUI実績 戻る 背景です。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiAchievementsBackBackground;

        /// <summary>
        /// GUI実績英語 戻る です。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiAchievementsBackEN;

        /// <summary>
        /// GUI実績日本語 戻る です。
        /// </summary>
        private Mirai.Common.GUI.GUIItemSprite guiAchievementsBackJA;

        /// <summary>
        /// 目標字幕日本語アルファです。
        /// </summary>
        private float targetAlphaSubtitlesJA;

        /// <summary>
        /// 目標字幕なしアルファです。
        /// </summary>
        private float targetAlphaSubtitlesXX;

        /// <summary>
        /// 目標字幕英語アルファです。
        /// </summary>
        private float targetAlphaSubtitlesEN;

        /// <summary>
        /// 目標タイトルロゴ上アルファです。
        /// </summary>
        private float targetAlphaTop;

        /// <summary>
        /// 目標タイトルロゴ中央上アルファです。
        /// </summary>
        private float targetAlphaMiddleTop;

        /// <summary>
        /// 目標タイトルロゴ中央下アルファです。
        /// </summary>
        private float targetAlphaMiddleBottom;

        /// <summary>
        /// 目標タイトルロゴ下アルファです。
        /// </summary>
        private float targetAlphaBottom;

        /// <summary>
        /// 目標タイトル英語アルファです。
        /// </summary>
        private float targetAlphaEN;

        /// <summary>
        /// 目標タイトル日本語アルファです。
        /// </summary>
        private float targetAlphaJA;

        /// <summary>
        /// 目標追加要素 実績 背景アルファです。
        /// </summary>
        private float targetAlphaExtrasAchievements;

        /// <summary>
        /// 目標追加要素 VR 有効 背景アルファです。
        /// </summary>
        private float targetAlphaExtrasEnableVR;

        /// <summary>
        /// 目標追加要素 VR 無効 背景アルファです。
        /// </summary>
        private float targetAlphaExtrasDisableVR;

        /// <summary>
        /// 目標追加要素 戻る 背景アルファです。
        /// </summary>
        private float targetAlphaExtrasBack;

        /// <summary>
        /// 実行種別。
        /// </summary>
        private RunType runType = RunType.None;

        /// <summary>
        /// つづきからを表示するかどうか。
        /// </summary>
        private bool showContinue;

        /// <summary>
        /// 変更パーツ。
        /// </summary>
        public Type SelectedPart { get; set; }

        /// <summary>
        /// セーブ読込種別。
        /// </summary>
        private enum SaveLoadType
        {
            /// <summary>
            /// セーブ。
            /// </summary>
            Save,
            /// <summary>
            /// ロード。
            /// </summary>
            Load
        }

        /// <summary>
        /// セーブ/読込種別です。
        /// </summary>
        private SaveLoadType saveLoadType = SaveLoadType.Save;
        
        /// <summary>
        /// 選択されているセーブインデックスです。
        /// </summary>
        private int saveSelectedIndex = 0;

        /// <summary>
        /// 選択された実績項目です。
        /// </summary>
        private int achievementsSelectedIndex = 0;

        /// <summary>
        /// 選択されているタイトル項目です。
        /// </summary>
        private SelectedTitleItem selectedTitleItem = SelectedTitleItem.None;

        /// <summary>
        /// 選択されているメニュー項目です。
        /// </summary>
        private SelectedMenuItem selectedMenuItem = SelectedMenuItem.None;

        /// <summary>
        /// 選択されているセーブ項目です。
        /// </summary>
        private SelectedSaveItem selectedSaveItem = SelectedSaveItem.Item;

        /// <summary>
        /// 選択されている字幕項目です。
        /// </summary>
        private SelectedSubtitles selectedSubtitles;

        /// <summary>
        /// 選択されている追加要素項目です。
        /// </summary>
        private SelectedExtrasItem selectedExtrasItem = SelectedExtrasItem.None;

        /// <summary>
        /// 選択されている実績項目です。
        /// </summary>
        private SelectedAchievementsItem selectedAchievementsItem = SelectedAchievementsItem.Achievement;

        /// <summary>
        /// 背景のファイル名。
        /// </summary>
        private string BackgroundFileName { get; set; }

        /// <summary>
        /// このタスクがVRで利用可能かどうか。
        /// </summary>
        private bool isVRAvailable = false;

        /// <summary>
        /// インスタンスを初期化します。
        /// </summary>
        public TitleTask()
            : base(null)
        {
            // Each display task returns its running flag to decide whether it stays scheduled, so
            // a flag must be true before its task is added. All of them start false here, and
            // nothing runs until a Begin method sets one.
            runningGUITitle = false;
            runningGUIMenu = false;
            runningGUISave = false;
            runningGUIExtras = false;
            runningGUIAchievements = false;
            runningSnow = false;
            runType = RunType.None;
            // Stays null until NewGame, ContinueGame or DoLoad picks the part to play.
            SelectedPart = null;
            // Waiting is the value a caller sees during the whole title or menu session, including
            // every sub-screen.
            Result = TitleResult.Waiting;

            // The first update runs Initialize, which requests the resources. The update chain
            // then moves on through StandbyCallback to BeginTitle or BeginMenu.
            this.UpdateFunction = Initialize;
            // Default background. Initialize may replace it, based on the endings recorded in the
            // system data, before the resource list is built.
            this.BackgroundFileName = "gui/title_background.gui";
        }

        /// <summary>
        /// 実行を開始します。
        /// </summary>
        /// <param name="title">タイトル画面として開始するかどうか。</param>
        public void Start(bool title)
        {
            // Start may be called again on a later visit, so every screen flag is reset first.
            // Snow is switched on now because RunSnow returns runningSnow and is scheduled later
            // by StartTitle or StartMenu; with the flag false it would drop out after its first
            // call.
            runningGUITitle = false;
            runningGUIMenu = false;
            runningGUISave = false;
            runningGUIExtras = false;
            runningGUIAchievements = false;
            runningSnow = true;
            // Save is the default grid mode. The title Load item and the menu Save and Load items
            // set the mode explicitly right before opening the grid, so this only matters if the
            // grid were opened some other way.
            saveLoadType = SaveLoadType.Save;

            // アップデート情報確認開始
            Net.UpdateCheck.StartCheck();

            // VR 設定
            isVRAvailable = false;

            // Setting runType is what releases the dispatcher installed by StandbyCallback. On its
            // next update it switches to BeginTitle for true and to BeginMenu for false. Until
            // then the dispatcher idles, so Start can be called before or after loading completes.
            if (title)
            {
                runType = RunType.Title;
                // With no save yet, showContinue is false. BeginTitle then disables Continue, Load
                // and Extras and shifts Start, and the title input skips those items. Menu mode
                // leaves showContinue unchanged because the menu path never reads it.
                if (Data.SaveDataLibrary.IsFirstSave())
                {
                    showContinue = false;
                }
                else
                {
                    showContinue = true;
                }
            }
            else
            {
                // Menu mode reuses the same renderers and resources but builds its center list
                // from menu_gui_center.gui in BeginMenu.
                runType = RunType.Menu;
            }
        }

        /// <summary>
        /// 初期化します。
        /// </summary>
        protected void Initialize()
        {
            // Cleared so that the first input update after loading treats any key already held as
            // a new press.
            keyPressed = false;

            // Ending 2 is tested before ending 1, so a record containing both picks the _all
            // background. With neither, the constructor's default file stays.
            if (Data.SaveDataLibrary.CurrentSystemData.ClearedEndings.Contains(2))
            {
                // 全てのエンディングをクリアしている
                BackgroundFileName = "gui/title_background_all.gui";
            }
            else if (Data.SaveDataLibrary.CurrentSystemData.ClearedEndings.Contains(1))
            {
                // 三人でのエンディングをクリアしている
                BackgroundFileName = "gui/title_background_girls.gui";
            }

            // BackgroundFileName must be final before this list is built, because BeginTitle and
            // BeginMenu look up the same key in Resources. StandbyCallback is handed over as the
            // completion callback.
            LoadResources(
                new string[] {
                    this.BackgroundFileName, 
                    "gui/title_snow.gui",
                    "gui/title_gui_top.gui",
                    "gui/title_gui_center.gui",
                    "gui/title_gui_bottom.gui",
                    "gui/menu.gui",
                    "gui/menu_gui_center.gui",
                    "gui/menu_save.gui",
                    "gui/menu_extras.gui",
                    "gui/menu_achievements.gui",
                    "gui/gui_confirm.gui",
                    "sfx/menu_ok.sfx",
                    "sfx/menu_sel.sfx",
                    "sfx/menu_cancel.sfx",
                    "bgm/bgm_title.bgm",
                    "font/gothic_m.fnm",
                    "font/gothic_m_0.tex",
                    "font/gothic_m_1.tex",
                    "font/gothic_m_2.tex",
                    "font/gothic_m_3.tex",
                },
                StandbyCallback);
            
            // Initialize replaces itself with a no-op so the load is requested only once. The
            // chain moves on when StandbyCallback installs its dispatcher.
            this.UpdateFunction = () => { };
        }

        /// <summary>
        /// スタンバイヘ遷移します。
        /// </summary>
        public void Standby()
        {            
            // Clearing runType parks the dispatcher. It keeps running every update but does
            // nothing until Start sets Title or Menu.
            this.runType = RunType.None;
            // Going through StandbyCallback also resets Result to Waiting and SelectedPart to
            // null. A caller polling Result after Standby therefore does not see the outcome of
            // the previous visit.
            StandbyCallback();
        }

        /// <summary>
        /// レンダラーを破棄します。
        /// </summary>
        protected void DestroyRenderers()
        {
            // Every renderer is null-checked because a renderer may not have been created yet.
            if (curtainRenderer != null)
            {
                // Called from the fade-out callbacks when leaving for gameplay. RemoveRenderer is
                // called on every renderer field, including those only added by sub-screens, such
                // as guiSaveRenderer, guiExtrasRenderer and textRenderer.
                Graphics.RemoveRenderer(curtainRenderer);
            }
            if (darkCurtainRenderer != null)
            {
                Graphics.RemoveRenderer(darkCurtainRenderer);
            }
            if (backgroundRenderer != null)
            {
                Graphics.RemoveRenderer(backgroundRenderer);
            }
            if (snowRenderer != null)
            {
                Graphics.RemoveRenderer(snowRenderer);
            }
            if (guiTopRenderer != null)
            {
                Graphics.RemoveRenderer(guiTopRenderer);
            }
            if (guiCenterRenderer != null)
            {
                Graphics.RemoveRenderer(guiCenterRenderer);
            }
            if (guiSaveRenderer != null)
            {
                Graphics.RemoveRenderer(guiSaveRenderer);
            }
            if (guiExtrasRenderer != null)
            {
                Graphics.RemoveRenderer(guiExtrasRenderer);
            }
            if (guiAchievementsRenderer != null)
            {
                Graphics.RemoveRenderer(guiAchievementsRenderer);
            }
            if (guiBottomRenderer != null)
            {
                Graphics.RemoveRenderer(guiBottomRenderer);
            }
            if (textRenderer != null)
            {
                Graphics.RemoveRenderer(textRenderer);
            }
            if (textUpdatesRenderer != null)
            {
                Graphics.RemoveRenderer(textUpdatesRenderer);
            }
        }

        /// <summary>
        /// スタンバイ時に実行されます。
        /// </summary>
        private void StandbyCallback()
        {
            // Both fields are reset each time the task reaches standby, whether after the initial
            // load or through Standby().
            Result = TitleResult.Waiting;
            SelectedPart = null;
            // Dispatcher that runs on every update. While runType is None it does nothing, so the
            // screen is only built after Start. Otherwise it replaces itself with BeginTitle or
            // BeginMenu, which runs on the following update.
            this.UpdateFunction = () =>
            {
                if (runType == RunType.Title)
                {
                    this.UpdateFunction = BeginTitle;
                }
                else if (runType == RunType.Menu)
                {
                    this.UpdateFunction = BeginMenu;
                }
            };
        }

        /// <summary>
        /// セーブ画面を初期化します。
        /// </summary>
        private void InitializeSaveControls()
        {
            // Slots form a 4x4 grid stored row-major, index = row * 4 + column, so row 2, column 3
            // is index 11. The node paths must exist in menu_save.gui; a node that is not a
            // GUIItemSprite becomes null through the as cast.
            guiSaveItemBackgrounds = new Mirai.Common.GUI.GUIItemSprite[16];
            for (int j = 0; j < 4; j++)
            {
                for (int i = 0; i < 4; i++)
                {
                    // The same row-major formula is used by the input code and InitializeSaveLabel
                    // to turn an index back into row and column with / 4 and % 4.
                    int index = j * 4 + i;
                    guiSaveItemBackgrounds[index] = guiSaveRenderer.Hierarchy[string.Format("root/row_{0}/col_{1}/background", j, i)] as Mirai.Common.GUI.GUIItemSprite;
                }
            }

            // The controls row holds three buttons. Each has a background, used for highlighting,
            // and an English and a Japanese label whose alphas pick the visible language.
            guiSaveSaveBackground = guiSaveRenderer.Hierarchy["root/row_controls/save/background"] as Mirai.Common.GUI.GUIItemSprite;
            guiSaveSaveEN = guiSaveRenderer.Hierarchy["root/row_controls/save/node_en"] as Mirai.Common.GUI.GUIItemSprite;
            guiSaveSaveJA = guiSaveRenderer.Hierarchy["root/row_controls/save/node_ja"] as Mirai.Common.GUI.GUIItemSprite;
            guiSaveLoadBackground = guiSaveRenderer.Hierarchy["root/row_controls/load/background"] as Mirai.Common.GUI.GUIItemSprite;
            guiSaveLoadEN = guiSaveRenderer.Hierarchy["root/row_controls/load/node_en"] as Mirai.Common.GUI.GUIItemSprite;
            guiSaveLoadJA = guiSaveRenderer.Hierarchy["root/row_controls/load/node_ja"] as Mirai.Common.GUI.GUIItemSprite;
            guiSaveBackBackground = guiSaveRenderer.Hierarchy["root/row_controls/back/background"] as Mirai.Common.GUI.GUIItemSprite;
            guiSaveBackEN = guiSaveRenderer.Hierarchy["root/row_controls/back/node_en"] as Mirai.Common.GUI.GUIItemSprite;
            guiSaveBackJA = guiSaveRenderer.Hierarchy["root/row_controls/back/node_ja"] as Mirai.Common.GUI.GUIItemSprite;
        }

        /// <summary>
        /// 追加要素画面を初期化します。
        /// </summary>
        private void InitializeExtrasControls()
        {
            // Reads guiExtrasRenderer's hierarchy, so it only works after that renderer has been
            // created in BeginTitle or BeginMenu.
            this.guiExtrasAchievementsBackground = guiExtrasRenderer.Hierarchy["root/controls/achievements/background"] as Mirai.Common.GUI.GUIItemSprite;
            this.guiExtrasAchievementsEN = guiExtrasRenderer.Hierarchy["root/controls/achievements/node_en"] as Mirai.Common.GUI.GUIItemSprite;
            this.guiExtrasAchievementsJA = guiExtrasRenderer.Hierarchy["root/controls/achievements/node_ja"] as Mirai.Common.GUI.GUIItemSprite;

            // The VR roots are kept as plain GUIItem so RunExtras can disable the whole enable and
            // disable groups at once when VR is not available.
            this.guiExtrasVREnableRoot = guiExtrasRenderer.Hierarchy["root/controls/vr_enable/"];
            this.guiExtrasVREnableBackground = guiExtrasRenderer.Hierarchy["root/controls/vr_enable/background"] as Mirai.Common.GUI.GUIItemSprite;
            this.guiExtrasVREnableEN = guiExtrasRenderer.Hierarchy["root/controls/vr_enable/node_en"] as Mirai.Common.GUI.GUIItemSprite;
            this.guiExtrasVREnableJA = guiExtrasRenderer.Hierarchy["root/controls/vr_enable/node_ja"] as Mirai.Common.GUI.GUIItemSprite;

            this.guiExtrasVRDisableRoot = guiExtrasRenderer.Hierarchy["root/controls/vr_disable"];
            this.guiExtrasVRDisableBackground = guiExtrasRenderer.Hierarchy["root/controls/vr_disable/background"] as Mirai.Common.GUI.GUIItemSprite;
            this.guiExtrasVRDisableEN = guiExtrasRenderer.Hierarchy["root/controls/vr_disable/node_en"] as Mirai.Common.GUI.GUIItemSprite;
            this.guiExtrasVRDisableJA = guiExtrasRenderer.Hierarchy["root/controls/vr_disable/node_ja"] as Mirai.Common.GUI.GUIItemSprite;

            this.guiExtrasBackBackground = guiExtrasRenderer.Hierarchy["root/controls/back/background"] as Mirai.Common.GUI.GUIItemSprite;
            this.guiExtrasBackEN = guiExtrasRenderer.Hierarchy["root/controls/back/node_en"] as Mirai.Common.GUI.GUIItemSprite;
            this.guiExtrasBackJA = guiExtrasRenderer.Hierarchy["root/controls/back/node_ja"] as Mirai.Common.GUI.GUIItemSprite;
        }

        /// <summary>
        /// 実績画面を初期化します。
        /// </summary>
        private void InitializeAchievementsControls()
        {
            // Same row-major 4x4 layout as the save grid. The same index is passed to
            // AchievementsTask for unlock state and description text.
            guiAchievementsItemBackgrounds = new Mirai.Common.GUI.GUIItemSprite[16];
            for (int j = 0; j < 4; j++)
            {
                for (int i = 0; i < 4; i++)
                {
                    int index = j * 4 + i;
                    guiAchievementsItemBackgrounds[index] = guiAchievementsRenderer.Hierarchy[string.Format("root/row_{0}/col_{1}/background", j, i)] as Mirai.Common.GUI.GUIItemSprite;
                }
            }

            // The achievement icons sit in the same cells as the backgrounds. RunAchievements
            // enables each icon only when AchievementsTask reports it unlocked.
            this.guiAchievementsItems = new Mirai.Common.GUI.GUIItemSprite[16];
            for (int j = 0; j < 4; j++)
            {
                for (int i = 0; i < 4; i++)
                {
                    int index = j * 4 + i;
                    guiAchievementsItems[index] = guiAchievementsRenderer.Hierarchy[string.Format("root/row_{0}/col_{1}/achievement", j, i)] as Mirai.Common.GUI.GUIItemSprite;
                }
            }

            // The achievements screen has a single control, Back, so only one background and one
            // pair of language labels are needed.
            this.guiAchievementsBackBackground = guiAchievementsRenderer.Hierarchy["root/row_controls/back/background"] as Mirai.Common.GUI.GUIItemSprite;
            this.guiAchievementsBackEN = guiAchievementsRenderer.Hierarchy["root/row_controls/back/node_en"] as Mirai.Common.GUI.GUIItemSprite;
            this.guiAchievementsBackJA = guiAchievementsRenderer.Hierarchy["root/row_controls/back/node_ja"] as Mirai.Common.GUI.GUIItemSprite;
        }

        /// <summary>
        /// タイトル画面を開始します。
        /// </summary>
        private void BeginTitle()
        {
            // Renderers are created in layer order with priorities rising from 300 to 311. This
            // light curtain has the lowest value.
            curtainRenderer = Graphics.CreateCurtainRenderer();
            curtainRenderer.Priority = 300;
            curtainRenderer.SetColor255(254, 255, 248);
            Graphics.AddRenderer(curtainRenderer);

            // The key is the background file chosen in Initialize, so this reads the same resource
            // entry that was loaded.
            backgroundRenderer = Graphics.CreateGUIRenderer(Resources[this.BackgroundFileName]);
            backgroundRenderer.Priority = 301;
            Graphics.AddRenderer(backgroundRenderer);

            // The snow layer is looped by RunSnow for as long as runningSnow stays true.
            snowRenderer = Graphics.CreateGUIRenderer(Resources["gui/title_snow.gui"]);
            snowRenderer.Priority = 302;
            Graphics.AddRenderer(snowRenderer);

            // The dark curtain starts fully transparent (alpha 0). FadeInDarkCurtain raises it to
            // 0.6 behind the save and achievements screens, and FadeOutDarkCurtain lowers it
            // again.
            darkCurtainRenderer = Graphics.CreateCurtainRenderer();
            darkCurtainRenderer.Priority = 303;
            darkCurtainRenderer.SetColor255(0, 0, 0, 0);
            Graphics.AddRenderer(darkCurtainRenderer);

            // The top layer holds the logo. StartTitle plays its animation separately from the
            // other layers.
            guiTopRenderer = Graphics.CreateGUIRenderer(Resources["gui/title_gui_top.gui"]);
            guiTopRenderer.Priority = 304;
            Graphics.AddRenderer(guiTopRenderer);

            guiCenterRenderer = Graphics.CreateGUIRenderer(Resources["gui/title_gui_center.gui"]);
            guiCenterRenderer.Priority = 305;
            Graphics.AddRenderer(guiCenterRenderer);

            // The save, extras and achievements renderers are created now but not added. Each
            // screen adds its renderer on entry, and the Back methods remove it again.
            guiSaveRenderer = Graphics.CreateGUIRenderer(Resources["gui/menu_save.gui"]);
            guiSaveRenderer.Priority = 306;

            guiExtrasRenderer = Graphics.CreateGUIRenderer(Resources["gui/menu_extras.gui"]);
            guiExtrasRenderer.Priority = 307;

            guiAchievementsRenderer = Graphics.CreateGUIRenderer(Resources["gui/menu_achievements.gui"]);
            guiAchievementsRenderer.Priority = 308;

            // The bottom layer holds the subtitle selector, and its animation decides when the
            // intro is finished.
            guiBottomRenderer = Graphics.CreateGUIRenderer(Resources["gui/title_gui_bottom.gui"]);
            guiBottomRenderer.Priority = 309;
            Graphics.AddRenderer(guiBottomRenderer);

            // Kept off screen until the save/load or achievements screen adds it to show slot
            // labels or the achievement description.
            textRenderer = Graphics.CreateTextRenderer(Resources["font/gothic_m.fnm"],
                                                       Resources["font/gothic_m_0.tex"],
                                                       Resources["font/gothic_m_1.tex"],
                                                       Resources["font/gothic_m_2.tex"],
                                                       Resources["font/gothic_m_3.tex"]);
            textRenderer.Priority = 310;

            // A second text renderer with the same font holds only the update notice written by
            // RunSnow. On the title it is added once the intro animation ends.
            textUpdatesRenderer = Graphics.CreateTextRenderer(Resources["font/gothic_m.fnm"],
                                                       Resources["font/gothic_m_0.tex"],
                                                       Resources["font/gothic_m_1.tex"],
                                                       Resources["font/gothic_m_2.tex"],
                                                       Resources["font/gothic_m_3.tex"]);
            textUpdatesRenderer.Priority = 311;

            // These lookups read the hierarchies of the renderers created above, so they must come
            // after them.
            InitializeSaveControls();
            InitializeExtrasControls();
            InitializeAchievementsControls();

            // The three subtitle boxes are highlighted by alpha. The highlighted one marks the
            // current language choice.
            guiSubtitlesJABackground = guiBottomRenderer.Hierarchy["root/subtitles/ja/background"] as Mirai.Common.GUI.GUIItemSprite;
            guiSubtitlesXXBackground = guiBottomRenderer.Hierarchy["root/subtitles/xx/background"] as Mirai.Common.GUI.GUIItemSprite;
            guiSubtitlesENBackground = guiBottomRenderer.Hierarchy["root/subtitles/en/background"] as Mirai.Common.GUI.GUIItemSprite;

            guiLogoEN = guiTopRenderer.Hierarchy["root/title/node_en"] as Mirai.Common.GUI.GUIItemSprite;
            guiLogoJA = guiTopRenderer.Hierarchy["root/title/node_ja"] as Mirai.Common.GUI.GUIItemSprite;

            // Each list entry has an English label, a Japanese label and a background. Only the
            // background alpha changes with the selection.
            guiTitleStartEN = guiCenterRenderer.Hierarchy["root/controls/start/node_en"] as Mirai.Common.GUI.GUIItemSprite;
            guiTitleStartJA = guiCenterRenderer.Hierarchy["root/controls/start/node_ja"] as Mirai.Common.GUI.GUIItemSprite;
            guiTitleStartBackground = guiCenterRenderer.Hierarchy["root/controls/start/background"] as Mirai.Common.GUI.GUIItemSprite;

            guiTitleContinueEN = guiCenterRenderer.Hierarchy["root/controls/continue/node_en"] as Mirai.Common.GUI.GUIItemSprite;
            guiTitleContinueJA = guiCenterRenderer.Hierarchy["root/controls/continue/node_ja"] as Mirai.Common.GUI.GUIItemSprite;
            guiTitleContinueBackground = guiCenterRenderer.Hierarchy["root/controls/continue/background"] as Mirai.Common.GUI.GUIItemSprite;

            guiTitleLoadEN = guiCenterRenderer.Hierarchy["root/controls/load/node_en"] as Mirai.Common.GUI.GUIItemSprite;
            guiTitleLoadJA = guiCenterRenderer.Hierarchy["root/controls/load/node_ja"] as Mirai.Common.GUI.GUIItemSprite;
            guiTitleLoadBackground = guiCenterRenderer.Hierarchy["root/controls/load/background"] as Mirai.Common.GUI.GUIItemSprite;

            guiTitleExtrasEN = guiCenterRenderer.Hierarchy["root/controls/extras/node_en"] as Mirai.Common.GUI.GUIItemSprite;
            guiTitleExtrasJA = guiCenterRenderer.Hierarchy["root/controls/extras/node_ja"] as Mirai.Common.GUI.GUIItemSprite;
            guiTitleExtrasBackground = guiCenterRenderer.Hierarchy["root/controls/extras/background"] as Mirai.Common.GUI.GUIItemSprite;

            // Without saves only Start is offered. It is shifted by (0, -100) and the other three
            // entries are disabled, and the input code also checks showContinue before hit-testing
            // them.
            if (!showContinue)
            {
                guiCenterRenderer.Hierarchy["root/controls/start"].LocalTransformEnabled = true;
                guiCenterRenderer.Hierarchy["root/controls/start"].LocalTransform = Matrix3x2.Translation(0, -100);
                guiCenterRenderer.Hierarchy["root/controls/continue"].Enabled = false;
                guiCenterRenderer.Hierarchy["root/controls/load"].Enabled = false;
                guiCenterRenderer.Hierarchy["root/controls/extras"].Enabled = false;
            }

            // The stored language decides which label set is opaque and which subtitle box is
            // highlighted. LanguageType.None shows the Japanese labels too and only differs in
            // highlighting the no-subtitles box.
            if (Data.SaveDataLibrary.CurrentSystemData.Language == Data.LanguageType.English)
            {
                guiSubtitlesJABackground.LocalA = 0;
                guiSubtitlesXXBackground.LocalA = 0;
                guiSubtitlesENBackground.LocalA = selectedAlpha;
                guiLogoEN.LocalA = 1;
                guiLogoJA.LocalA = 0;
                guiTitleStartEN.LocalA = 1;
                guiTitleStartJA.LocalA = 0;
                guiTitleContinueEN.LocalA = 1;
                guiTitleContinueJA.LocalA = 0;
                guiTitleLoadEN.LocalA = 1;
                guiTitleLoadJA.LocalA = 0;
                guiTitleExtrasEN.LocalA = 1;
                guiTitleExtrasJA.LocalA = 0;
                this.targetAlphaEN = 1;
                this.targetAlphaJA = 0;
                // selectedSubtitles mirrors the stored language, so the first RunGUITitle call
                // computes targets equal to the alphas set here.
                selectedSubtitles = SelectedSubtitles.SubtitlesEN;
            }
            else if (Data.SaveDataLibrary.CurrentSystemData.Language == Data.LanguageType.None)
            {
                guiSubtitlesJABackground.LocalA = 0;
                guiSubtitlesXXBackground.LocalA = selectedAlpha;
                guiSubtitlesENBackground.LocalA = 0;
                guiLogoEN.LocalA = 0;
                guiLogoJA.LocalA = 1;
                guiTitleStartEN.LocalA = 0;
                guiTitleStartJA.LocalA = 1;
                guiTitleContinueEN.LocalA = 0;
                guiTitleContinueJA.LocalA = 1;
                guiTitleLoadEN.LocalA = 0;
                guiTitleLoadJA.LocalA = 1;
                guiTitleExtrasEN.LocalA = 0;
                guiTitleExtrasJA.LocalA = 1;
                this.targetAlphaEN = 0;
                this.targetAlphaJA = 1;
                selectedSubtitles = SelectedSubtitles.SubtitlesXX;
            }
            else
            {
                guiSubtitlesJABackground.LocalA = selectedAlpha;
                guiSubtitlesXXBackground.LocalA = 0;
                guiSubtitlesENBackground.LocalA = 0;
                guiLogoEN.LocalA = 0;
                guiLogoJA.LocalA = 1;
                guiTitleStartEN.LocalA = 0;
                guiTitleStartJA.LocalA = 1;
                guiTitleContinueEN.LocalA = 0;
                guiTitleContinueJA.LocalA = 1;
                guiTitleLoadEN.LocalA = 0;
                guiTitleLoadJA.LocalA = 1;
                guiTitleExtrasEN.LocalA = 0;
                guiTitleExtrasJA.LocalA = 1;
                this.targetAlphaEN = 0;
                this.targetAlphaJA = 1;
                selectedSubtitles = SelectedSubtitles.SubtitlesJA;
            }

            // Nothing is selected at first, so every item background starts transparent.
            selectedTitleItem = SelectedTitleItem.None;
            guiTitleStartBackground.LocalA = 0;
            guiTitleContinueBackground.LocalA = 0;
            guiTitleLoadBackground.LocalA = 0;
            guiTitleExtrasBackground.LocalA = 0;
            // Targets are copied from the alphas just set, so nothing animates at first.
            // RunGUITitle recomputes all of them from the selection on every call in any case.
            this.targetAlphaSubtitlesJA = guiSubtitlesJABackground.LocalA;
            this.targetAlphaSubtitlesXX = guiSubtitlesXXBackground.LocalA;
            this.targetAlphaSubtitlesEN = guiSubtitlesENBackground.LocalA;
            this.targetAlphaTop = guiTitleStartBackground.LocalA;
            this.targetAlphaMiddleTop = guiTitleContinueBackground.LocalA;
            this.targetAlphaMiddleBottom = guiTitleLoadBackground.LocalA;
            this.targetAlphaBottom = guiTitleExtrasBackground.LocalA;            

            // StartTitle schedules the intro, snow and display tasks and idles UpdateFunction.
            StartTitle();
        }

        /// <summary>
        /// メニュー画面を開始します。
        /// </summary>
        private void BeginMenu()
        {
            // Same layer stack and priorities as BeginTitle, so the shared code paths, such as
            // DestroyRenderers and the Back methods, work for either mode.
            curtainRenderer = Graphics.CreateCurtainRenderer();
            curtainRenderer.Priority = 300;
            curtainRenderer.SetColor255(254, 255, 248);
            Graphics.AddRenderer(curtainRenderer);

            backgroundRenderer = Graphics.CreateGUIRenderer(Resources[this.BackgroundFileName]);
            backgroundRenderer.Priority = 301;
            Graphics.AddRenderer(backgroundRenderer);

            snowRenderer = Graphics.CreateGUIRenderer(Resources["gui/title_snow.gui"]);
            snowRenderer.Priority = 302;
            Graphics.AddRenderer(snowRenderer);

            darkCurtainRenderer = Graphics.CreateCurtainRenderer();
            darkCurtainRenderer.Priority = 303;
            darkCurtainRenderer.SetColor255(0, 0, 0, 0);
            Graphics.AddRenderer(darkCurtainRenderer);

            guiTopRenderer = Graphics.CreateGUIRenderer(Resources["gui/title_gui_top.gui"]);
            guiTopRenderer.Priority = 304;
            Graphics.AddRenderer(guiTopRenderer);

            // The menu layout lists Continue, Save, Load and Extras. The title's four target alpha
            // fields are reused for these entries, top to bottom.
            guiCenterRenderer = Graphics.CreateGUIRenderer(Resources["gui/menu_gui_center.gui"]);
            guiCenterRenderer.Priority = 305;
            Graphics.AddRenderer(guiCenterRenderer);

            guiSaveRenderer = Graphics.CreateGUIRenderer(Resources["gui/menu_save.gui"]);
            guiSaveRenderer.Priority = 306;

            guiExtrasRenderer = Graphics.CreateGUIRenderer(Resources["gui/menu_extras.gui"]);
            guiExtrasRenderer.Priority = 307;

            guiAchievementsRenderer = Graphics.CreateGUIRenderer(Resources["gui/menu_achievements.gui"]);
            guiAchievementsRenderer.Priority = 308;

            guiBottomRenderer = Graphics.CreateGUIRenderer(Resources["gui/title_gui_bottom.gui"]);
            guiBottomRenderer.Priority = 309;
            Graphics.AddRenderer(guiBottomRenderer);

            textRenderer = Graphics.CreateTextRenderer(Resources["font/gothic_m.fnm"],
                                                       Resources["font/gothic_m_0.tex"],
                                                       Resources["font/gothic_m_1.tex"],
                                                       Resources["font/gothic_m_2.tex"],
                                                       Resources["font/gothic_m_3.tex"]);
            textRenderer.Priority = 310;

            textUpdatesRenderer = Graphics.CreateTextRenderer(Resources["font/gothic_m.fnm"],
                                                       Resources["font/gothic_m_0.tex"],
                                                       Resources["font/gothic_m_1.tex"],
                                                       Resources["font/gothic_m_2.tex"],
                                                       Resources["font/gothic_m_3.tex"]);
            textUpdatesRenderer.Priority = 311;
            // Added immediately here, unlike the title path, because the menu has no intro to wait
            // for.
            Graphics.AddRenderer(textUpdatesRenderer);

            InitializeSaveControls();
            InitializeExtrasControls();
            InitializeAchievementsControls();

            guiSubtitlesJABackground = guiBottomRenderer.Hierarchy["root/subtitles/ja/background"] as Mirai.Common.GUI.GUIItemSprite;
            guiSubtitlesXXBackground = guiBottomRenderer.Hierarchy["root/subtitles/xx/background"] as Mirai.Common.GUI.GUIItemSprite;
            guiSubtitlesENBackground = guiBottomRenderer.Hierarchy["root/subtitles/en/background"] as Mirai.Common.GUI.GUIItemSprite;

            guiLogoEN = guiTopRenderer.Hierarchy["root/title/node_en"] as Mirai.Common.GUI.GUIItemSprite;
            guiLogoJA = guiTopRenderer.Hierarchy["root/title/node_ja"] as Mirai.Common.GUI.GUIItemSprite;

            guiMenuContinueEN = guiCenterRenderer.Hierarchy["root/controls/continue/node_en"] as Mirai.Common.GUI.GUIItemSprite;
            guiMenuContinueJA = guiCenterRenderer.Hierarchy["root/controls/continue/node_ja"] as Mirai.Common.GUI.GUIItemSprite;
            guiMenuContinueBackground = guiCenterRenderer.Hierarchy["root/controls/continue/background"] as Mirai.Common.GUI.GUIItemSprite;

            guiMenuSaveEN = guiCenterRenderer.Hierarchy["root/controls/save/node_en"] as Mirai.Common.GUI.GUIItemSprite;
            guiMenuSaveJA = guiCenterRenderer.Hierarchy["root/controls/save/node_ja"] as Mirai.Common.GUI.GUIItemSprite;
            guiMenuSaveBackground = guiCenterRenderer.Hierarchy["root/controls/save/background"] as Mirai.Common.GUI.GUIItemSprite;

            guiMenuLoadEN = guiCenterRenderer.Hierarchy["root/controls/load/node_en"] as Mirai.Common.GUI.GUIItemSprite;
            guiMenuLoadJA = guiCenterRenderer.Hierarchy["root/controls/load/node_ja"] as Mirai.Common.GUI.GUIItemSprite;
            guiMenuLoadBackground = guiCenterRenderer.Hierarchy["root/controls/load/background"] as Mirai.Common.GUI.GUIItemSprite;

            guiMenuExtrasEN = guiCenterRenderer.Hierarchy["root/controls/extras/node_en"] as Mirai.Common.GUI.GUIItemSprite;
            guiMenuExtrasJA = guiCenterRenderer.Hierarchy["root/controls/extras/node_ja"] as Mirai.Common.GUI.GUIItemSprite;
            guiMenuExtrasBackground = guiCenterRenderer.Hierarchy["root/controls/extras/background"] as Mirai.Common.GUI.GUIItemSprite;

            // Language handling matches BeginTitle. English shows English labels, while None and
            // Japanese both show Japanese labels and differ only in which subtitle box is
            // highlighted.
            if (Data.SaveDataLibrary.CurrentSystemData.Language == Data.LanguageType.English)
            {
                guiSubtitlesJABackground.LocalA = 0;
                guiSubtitlesXXBackground.LocalA = 0;
                guiSubtitlesENBackground.LocalA = selectedAlpha;
                guiLogoEN.LocalA = 1;
                guiLogoJA.LocalA = 0;
                guiMenuContinueEN.LocalA = 1;
                guiMenuContinueJA.LocalA = 0;
                guiMenuSaveEN.LocalA = 1;
                guiMenuSaveJA.LocalA = 0;
                guiMenuLoadEN.LocalA = 1;
                guiMenuLoadJA.LocalA = 0;
                guiMenuExtrasEN.LocalA = 1;
                guiMenuExtrasJA.LocalA = 0;
                this.targetAlphaEN = 1;
                this.targetAlphaJA = 0;
                selectedSubtitles = SelectedSubtitles.SubtitlesEN;
            }
            else if (Data.SaveDataLibrary.CurrentSystemData.Language == Data.LanguageType.None)
            {
                guiSubtitlesJABackground.LocalA = 0;
                guiSubtitlesXXBackground.LocalA = selectedAlpha;
                guiSubtitlesENBackground.LocalA = 0;
                guiLogoEN.LocalA = 0;
                guiLogoJA.LocalA = 1;
                guiMenuContinueEN.LocalA = 0;
                guiMenuContinueJA.LocalA = 1;
                guiMenuSaveEN.LocalA = 0;
                guiMenuSaveJA.LocalA = 1;
                guiMenuLoadEN.LocalA = 0;
                guiMenuLoadJA.LocalA = 1;
                guiMenuExtrasEN.LocalA = 0;
                guiMenuExtrasJA.LocalA = 1;
                this.targetAlphaEN = 0;
                this.targetAlphaJA = 1;
                selectedSubtitles = SelectedSubtitles.SubtitlesXX;
            }
            else
            {
                guiSubtitlesJABackground.LocalA = selectedAlpha;
                guiSubtitlesXXBackground.LocalA = 0;
                guiSubtitlesENBackground.LocalA = 0;
                guiLogoEN.LocalA = 0;
                guiLogoJA.LocalA = 1;
                guiMenuContinueEN.LocalA = 0;
                guiMenuContinueJA.LocalA = 1;
                guiMenuSaveEN.LocalA = 0;
                guiMenuSaveJA.LocalA = 1;
                guiMenuLoadEN.LocalA = 0;
                guiMenuLoadJA.LocalA = 1;
                guiMenuExtrasEN.LocalA = 0;
                guiMenuExtrasJA.LocalA = 1;
                this.targetAlphaEN = 0;
                this.targetAlphaJA = 1;
                selectedSubtitles = SelectedSubtitles.SubtitlesJA;
            }

            // Menu selection starts empty with all entry backgrounds transparent, and the targets
            // are copied from those alphas just as on the title.
            selectedMenuItem = SelectedMenuItem.None;
            guiMenuContinueBackground.LocalA = 0;
            guiMenuSaveBackground.LocalA = 0;
            guiMenuLoadBackground.LocalA = 0;
            guiMenuExtrasBackground.LocalA = 0;
            this.targetAlphaSubtitlesJA = guiSubtitlesJABackground.LocalA;
            this.targetAlphaSubtitlesXX = guiSubtitlesXXBackground.LocalA;
            this.targetAlphaSubtitlesEN = guiSubtitlesENBackground.LocalA;
            this.targetAlphaTop = guiMenuContinueBackground.LocalA;
            this.targetAlphaMiddleTop = guiMenuSaveBackground.LocalA;
            this.targetAlphaMiddleBottom = guiMenuLoadBackground.LocalA;
            this.targetAlphaBottom = guiMenuExtrasBackground.LocalA;
            
            StartMenu();
        }

        /// <summary>
        /// タイトルタスクを開始します。
        /// </summary>
        private void StartTitle()
        {
            // Set before RunGUITitle is added, because that task returns this flag and would drop
            // out on its first call if it were false.
            runningGUITitle = true;

            // Music plays at a global BGM volume of 0.3. FadeOutBGM calls ResetGlobalVolumes when
            // it finishes.
            Audio.GlobalBGMVolume = 0.3f;
            Audio.SetBGM(Resources["bgm/bgm_title.bgm"]);
            // The fade-in runs in parallel with the timed steps below. Input is not accepted until
            // the second Wait chain has finished.
            Fader.FadeIn(3.5f, null);

            // After Wait(5.5), the logo layer advances by 1/60 per call until its frame reaches
            // TotalFrames, and then that task ends.
            Wait(5.5f, () =>
            {
                AddTask(() =>
                {
                    guiTopRenderer.Time += 0.016666668f;
                    if (guiTopRenderer.Frame >= guiTopRenderer.TotalFrames)
                    {
                        return false;
                    }
                    return true;
                });
            });

            // After Wait(8), the bottom, background and center layers advance together by 1/75 per
            // call. Only the bottom layer's frame count decides when this step ends.
            Wait(8f, () =>
            {

                AddTask(() =>
                {
                    guiBottomRenderer.Time += 0.013333334f;
                    backgroundRenderer.Time += 0.013333334f;
                    guiCenterRenderer.Time += 0.013333334f;

                    if (guiBottomRenderer.Frame >= guiBottomRenderer.TotalFrames)
                    {
                        
                        // The update notice and title input both start only here, so nothing can
                        // be selected during the intro.
                        Graphics.AddRenderer(textUpdatesRenderer);

                        AddTask(RunInputTitle);
                        return false;
                    }
                    return true;
                });
            });

            // Snow and the highlight fader start at once, alongside the intro.
            AddTask(RunSnow);
            AddTask(RunGUITitle);

            // UpdateFunction goes idle; from here the added tasks drive the screen.
            this.UpdateFunction = () => { };
        }

        /// <summary>
        /// メニュータスクを開始します。
        /// </summary>
        private void StartMenu()
        {
            // Must be true before RunGUIMenu is added, since that task returns it.
            runningGUIMenu = true;

            Audio.GlobalBGMVolume = 0.3f;
            Audio.SetBGM(Resources["bgm/bgm_title.bgm"]);

            // The menu skips the intro by jumping the four animated layers straight to their last
            // frame.
            guiTopRenderer.Frame = guiTopRenderer.TotalFrames;
            guiBottomRenderer.Frame = guiBottomRenderer.TotalFrames;
            backgroundRenderer.Frame = backgroundRenderer.TotalFrames;
            guiCenterRenderer.Frame = guiCenterRenderer.TotalFrames;

            // Input starts only when the 1.5 fade-in completes, so no selection can happen while
            // the screen is still fading.
            Fader.FadeIn(1.5f, () =>
            {
                AddTask(RunInputMenu);
            });

            AddTask(RunSnow);
            AddTask(RunGUIMenu);

            this.UpdateFunction = () => { };
        }

        /// <summary>
        /// GUI雪を表示します。
        /// </summary>
        /// <returns>Update対象かどうか。</returns>
        private bool RunSnow()
        {
            // The result of the check started in Start may arrive on any call. Requiring
            // TextEntries.Count to be 0 makes sure the notice is added once only.
            if (Net.UpdateCheck.UpdateAvailable && this.textUpdatesRenderer.TextEntries.Count == 0)
            {
                var updatesMessage = new TextRenderingEntry("An update is available! ・ アップデートがあります!",
                                                    new Mirai.Common.Util.PointF(0, 40),
                                                    400,
                                                    TextRenderingAnchor.Bottom,
                                                    TextRenderingAlign.Center);
                updatesMessage.Red = 0.8509804f;
                updatesMessage.Green = 0.27058825f;
                updatesMessage.Blue = 0.11764706f;
                updatesMessage.Alpha = 1.0f;
                updatesMessage.Size = 0.5f;
                this.textUpdatesRenderer.TextEntries.Add(updatesMessage);
            }
            // Snow advances by 1/60 per call and loops. The while loop subtracts TotalFrames until
            // Frame is back in range, so with 60 total frames a Frame of 125 becomes 5.
            snowRenderer.Time += 0.016666668f;
            while (snowRenderer.Frame >= snowRenderer.TotalFrames)
            {
                snowRenderer.Frame -= snowRenderer.TotalFrames;
            }
            // Keeps running until a fade-out callback clears runningSnow.
            return this.runningSnow;
        }

        /// <summary>
        /// タイトル入力更新処理を実行します。
        /// </summary>
        /// <returns>Update対象かどうか。</returns>
        private bool RunInputTitle()
        {
            // Each call reads keyboard, gamepads, mouse and touch into one set of flags. hit
            // records that some input is held. Actions fire only when keyPressed from the previous
            // call is false, so holding a key triggers once until every input is released.
            bool hit = false;
            bool left = false;
            bool right = false;
            bool up = false;
            bool down = false;
            bool decide = false;
            bool cancel = false;
            // Locals start from the current selection and collect the proposed change, while the
            // switches below read the fields. Each call therefore moves at most one step from the
            // state the previous call left.
            SelectedTitleItem selectedItem = selectedTitleItem;
            SelectedSubtitles selectedSub = selectedSubtitles;

            // キー
            if (Input.Keyboard != null)
            {
                // Only the first matching key in this else-if chain is seen, in the order Up,
                // Down, Left, Right, Space or Return, Escape.
                if (Input.Keyboard.Keys[Mirai.Common.Input.Key.Up])
                {
                    if (!keyPressed)
                    {
                        up = true;
                    }
                    hit = true;
                }
                else if (Input.Keyboard.Keys[Mirai.Common.Input.Key.Down])
                {
                    if (!keyPressed)
                    {
                        down = true;
                    }
                    hit = true;
                }
                else if (Input.Keyboard.Keys[Mirai.Common.Input.Key.Left])
                {
                    if (!keyPressed)
                    {
                        left = true;
                    }
                    hit = true;
                }
                else if (Input.Keyboard.Keys[Mirai.Common.Input.Key.Right])
                {
                    if (!keyPressed)
                    {
                        right = true;
                    }
                    hit = true;
                }
                else if (Input.Keyboard.Keys[Mirai.Common.Input.Key.Space] || Input.Keyboard.Keys[Mirai.Common.Input.Key.Return])
                {
                    if (!keyPressed)
                    {
                        decide = true;
                    }
                    hit = true;
                }
                else if (Input.Keyboard.Keys[Mirai.Common.Input.Key.Escape])
                {
                    if (!keyPressed)
                    {
                        cancel = true;
                    }
                    hit = true;
                }
            }
            if (Input.Gamepads != null)
            {
                foreach (var gamepad in Input.Gamepads)
                {
                    // A stick or d-pad axis beyond plus or minus 0.6 counts as a direction, with
                    // negative Y as up. Each pad can add one action, and the flags from all pads
                    // are combined.
                    if (gamepad.Y < -0.6f || gamepad.Y1 < -0.6f || gamepad.YD < -0.6f)
                    {
                        if (!keyPressed)
                        {
                            up = true;
                        }
                        hit = true;
                    }
                    else if (gamepad.Y > 0.6f || gamepad.Y1 > 0.6f || gamepad.YD > 0.6f)
                    {
                        if (!keyPressed)
                        {
                            down = true;
                        }
                        hit = true;
                    }
                    else if (gamepad.X < -0.6f || gamepad.X1 < -0.6f || gamepad.XD < -0.6f)
                    {
                        if (!keyPressed)
                        {
                            left = true;
                        }
                        hit = true;
                    }
                    else if (gamepad.X > 0.6f || gamepad.X1 > 0.6f || gamepad.XD > 0.6f)
                    {
                        if (!keyPressed)
                        {
                            right = true;
                        }
                        hit = true;
                    }
                    else if (gamepad.Button1)
                    {
                        if (!keyPressed)
                        {
                            // Face buttons swap with the language. In English, Button1 confirms
                            // and Button2 cancels; in any other language setting the roles are
                            // reversed.
                            if (Data.SaveDataLibrary.CurrentSystemData.Language == Data.LanguageType.English)
                            {
                                decide = true;
                            }
                            else
                            {
                                cancel = true;
                            }
                        }
                        hit = true;
                    }
                    else if (gamepad.Button2)
                    {
                        if (!keyPressed)
                        {
                            if (Data.SaveDataLibrary.CurrentSystemData.Language == Data.LanguageType.English)
                            {
                                cancel = true;
                            }
                            else
                            {
                                decide = true;
                            }
                        }
                        hit = true;
                    }
                }
            }

            // マウス
            if (Input.Mouse != null)
            {
                // マウスボタン
                if (Input.Mouse.ButtonLeft)
                {
                    if (!keyPressed)
                    {
                        // A click on an item both selects it, in the field and the local, and sets
                        // decide. The decide switch reads the field, so the item runs in the same
                        // call.
                        if (guiCenterRenderer.IsHitTest("root/controls/start/background", Input.Mouse.X, Input.Mouse.Y))
                        {
                            // ある項目
                            selectedTitleItem = SelectedTitleItem.Start;
                            selectedItem = SelectedTitleItem.Start;
                            decide = true;
                        }
                        else if (showContinue && guiCenterRenderer.IsHitTest("root/controls/continue/background", Input.Mouse.X, Input.Mouse.Y))
                        {
                            // ある項目
                            selectedTitleItem = SelectedTitleItem.Continue;
                            selectedItem = SelectedTitleItem.Continue;
                            decide = true;
                        }
                        else if (showContinue && guiCenterRenderer.IsHitTest("root/controls/load/background", Input.Mouse.X, Input.Mouse.Y))
                        {
                            // ある項目
                            selectedTitleItem = SelectedTitleItem.Load;
                            selectedItem = SelectedTitleItem.Load;
                            decide = true;
                        }
                        else if (showContinue && guiCenterRenderer.IsHitTest("root/controls/extras/background", Input.Mouse.X, Input.Mouse.Y))
                        {
                            // ある項目
                            selectedTitleItem = SelectedTitleItem.Extras;
                            selectedItem = SelectedTitleItem.Extras;
                            decide = true;
                        }
                        else if (guiBottomRenderer.IsHitTest("root/subtitles/ja/background", Input.Mouse.X, Input.Mouse.Y))
                        {
                            // いずれかの字幕
                            selectedItem = SelectedTitleItem.Subtitles;
                            selectedSub = SelectedSubtitles.SubtitlesJA;
                        }
                        else if (guiBottomRenderer.IsHitTest("root/subtitles/en/background", Input.Mouse.X, Input.Mouse.Y))
                        {
                            // いずれかの字幕
                            selectedItem = SelectedTitleItem.Subtitles;
                            selectedSub = SelectedSubtitles.SubtitlesEN;
                        }
                        else if (guiBottomRenderer.IsHitTest("root/subtitles/xx/background", Input.Mouse.X, Input.Mouse.Y))
                        {
                            // いずれかの字幕
                            selectedItem = SelectedTitleItem.Subtitles;
                            selectedSub = SelectedSubtitles.SubtitlesXX;
                        }
                    }
                    // hit is set for any held left button, even outside every item, so the button
                    // must be released before the next click counts.
                    hit = true;
                }
            }

            // タッチ
            if (Input.Touch != null)
            {
                foreach (var touch in Input.Touch)
                {
                    // Only the first touch with Target Left is handled; the break stops the loop
                    // after it.
                    if (touch.Target == Mirai.Common.Input.TouchTarget.Left)
                    {
                        if (!keyPressed)
                        {
                            if (guiCenterRenderer.IsHitTest("root/controls/start/background", touch.X, touch.Y))
                            {
                                // ある項目
                                selectedTitleItem = SelectedTitleItem.Start;
                                selectedItem = SelectedTitleItem.Start;
                                decide = true;
                            }
                            else if (showContinue && guiCenterRenderer.IsHitTest("root/controls/continue/background", touch.X, touch.Y))
                            {
                                // ある項目
                                selectedTitleItem = SelectedTitleItem.Continue;
                                selectedItem = SelectedTitleItem.Continue;
                                decide = true;
                            }
                            else if (showContinue && guiCenterRenderer.IsHitTest("root/controls/load/background", touch.X, touch.Y))
                            {
                                // ある項目
                                selectedTitleItem = SelectedTitleItem.Load;
                                selectedItem = SelectedTitleItem.Load;
                                decide = true;
                            }
                            else if (showContinue && guiCenterRenderer.IsHitTest("root/controls/extras/background", touch.X, touch.Y))
                            {
                                // ある項目
                                selectedTitleItem = SelectedTitleItem.Extras;
                                selectedItem = SelectedTitleItem.Extras;
                                decide = true;
                            }
                            else if (guiBottomRenderer.IsHitTest("root/subtitles/ja/background", touch.X, touch.Y))
                            {
                                // いずれかの字幕
                                selectedItem = SelectedTitleItem.Subtitles;
                                selectedSub = SelectedSubtitles.SubtitlesJA;
                            }
                            else if (guiBottomRenderer.IsHitTest("root/subtitles/en/background", touch.X, touch.Y))
                            {
                                // いずれかの字幕
                                selectedItem = SelectedTitleItem.Subtitles;
                                selectedSub = SelectedSubtitles.SubtitlesEN;
                            }
                            else if (guiBottomRenderer.IsHitTest("root/subtitles/xx/background", touch.X, touch.Y))
                            {
                                // いずれかの字幕
                                selectedItem = SelectedTitleItem.Subtitles;
                                selectedSub = SelectedSubtitles.SubtitlesXX;
                            }
                        }
                        hit = true;
                        break;
                    }
                }
            }

            if (left)
            {
                // Left and right act only on the subtitles row, ordered JA, XX, EN without
                // wrapping. Left from EN gives XX and left from JA does nothing. With nothing
                // selected, either key selects Start.
                switch (selectedTitleItem)
                {
                    case SelectedTitleItem.Subtitles:
                        {
                            switch (selectedSubtitles)
                            {
                                case SelectedSubtitles.SubtitlesEN:
                                    selectedSub = SelectedSubtitles.SubtitlesXX;
                                    break;
                                case SelectedSubtitles.SubtitlesXX:
                                    selectedSub = SelectedSubtitles.SubtitlesJA;
                                    break;
                            }
                        }
                        break;
                    case SelectedTitleItem.None:
                        selectedItem = SelectedTitleItem.Start;
                        break;
                }
            }
            else if (right)
            {
                switch (selectedTitleItem)
                {
                    case SelectedTitleItem.Subtitles:
                        {
                            switch (selectedSubtitles)
                            {
                                case SelectedSubtitles.SubtitlesXX:
                                    selectedSub = SelectedSubtitles.SubtitlesEN;
                                    break;
                                case SelectedSubtitles.SubtitlesJA:
                                    selectedSub = SelectedSubtitles.SubtitlesXX;
                                    break;
                            }
                        }
                        break;
                    case SelectedTitleItem.None:
                        selectedItem = SelectedTitleItem.Start;
                        break;
                }
            }
            else if (up)
            {
                // Vertical order is Start, Continue, Load, Extras, Subtitles. Up from Subtitles or
                // from nothing goes to Extras, or to Start when only Start is shown; up from Start
                // does nothing.
                switch (selectedTitleItem)
                {
                    case SelectedTitleItem.None:
                    case SelectedTitleItem.Subtitles:
                        {
                            if (showContinue)
                            {
                                selectedItem = SelectedTitleItem.Extras;
                            }
                            else
                            {
                                selectedItem = SelectedTitleItem.Start;
                            }
                        }
                        break;
                    case SelectedTitleItem.Continue:
                        selectedItem = SelectedTitleItem.Start;
                        break;
                    case SelectedTitleItem.Load:
                        selectedItem = SelectedTitleItem.Continue;
                        break;
                    case SelectedTitleItem.Extras:
                        selectedItem = SelectedTitleItem.Load;
                        break;
                }
            }
            else if (down)
            {
                // Down from Start goes to Subtitles when the other entries are hidden. Down from
                // Subtitles does nothing.
                switch (selectedTitleItem)
                {
                    case SelectedTitleItem.None:
                        selectedItem = SelectedTitleItem.Start;
                        break;
                    case SelectedTitleItem.Start:
                        if (showContinue)
                        {
                            selectedItem = SelectedTitleItem.Continue;
                        }
                        else
                        {
                            selectedItem = SelectedTitleItem.Subtitles;
                        }
                        break;
                    case SelectedTitleItem.Continue:
                        selectedItem = SelectedTitleItem.Load;
                        break;
                    case SelectedTitleItem.Load:
                        selectedItem = SelectedTitleItem.Extras;
                        break;
                    case SelectedTitleItem.Extras:
                        selectedItem = SelectedTitleItem.Subtitles;
                        break;
                }
            }
            else if (decide)
            {
                // Decide uses the selection from before this call, apart from clicks, which set
                // the field directly. Each action returns false so this input task ends, and the
                // opened screen schedules its own tasks. Decide with nothing selected or on
                // Subtitles has no effect.
                switch (selectedTitleItem)
                {
                    case SelectedTitleItem.Start:
                        Audio.SetSFXParameters(Audio.PlaySFX(Resources["sfx/menu_ok.sfx"], false));
                        NewGame();
                        return false;
                    case SelectedTitleItem.Continue:
                        Audio.SetSFXParameters(Audio.PlaySFX(Resources["sfx/menu_ok.sfx"], false));
                        ContinueGame();
                        return false;
                    case SelectedTitleItem.Load:
                        Audio.SetSFXParameters(Audio.PlaySFX(Resources["sfx/menu_ok.sfx"], false));
                        // Load from the title opens the grid in load mode, where slot 0 is a
                        // new-game entry.
                        saveLoadType = SaveLoadType.Load;
                        RunSaveLoad();
                        return false;
                    case SelectedTitleItem.Extras:
                        Audio.SetSFXParameters(Audio.PlaySFX(Resources["sfx/menu_ok.sfx"], false));
                        // The Extras entry opens the achievements screen directly.
                        RunAchievements();
                        return false;
                }
            }

            // Remember whether anything was held, for the edge check on the next call.
            keyPressed = hit;

            // A changed item or subtitle choice plays the select sound and commits the locals. The
            // language is written into the system data at once: choosing EN, for example, sets
            // English. RunGUITitle then swaps the labels, and the gamepad button roles change with
            // it.
            if (selectedTitleItem != selectedItem || selectedSubtitles != selectedSub)
            {
                Audio.SetSFXParameters(Audio.PlaySFX(Resources["sfx/menu_sel.sfx"], false));
                this.selectedTitleItem = selectedItem;
                this.selectedSubtitles = selectedSub;
                if (selectedSubtitles == SelectedSubtitles.SubtitlesJA)
                {
                    Data.SaveDataLibrary.CurrentSystemData.Language = Data.LanguageType.Japanese;
                }
                else if (selectedSubtitles == SelectedSubtitles.SubtitlesEN)
                {
                    Data.SaveDataLibrary.CurrentSystemData.Language = Data.LanguageType.English;
                }
                else
                {
                    Data.SaveDataLibrary.CurrentSystemData.Language = Data.LanguageType.None;
                }
            }
            return true;
        }

        /// <summary>
        /// タイトル表示処理を実行します。
        /// </summary>
        /// <returns>Update対象かどうか。</returns>
        private bool RunGUITitle()
        {
            // 選択されている項目に応じて目標アルファを決定
            switch (selectedTitleItem)
            {
                // The four backgrounds map top to bottom to Start, Continue, Load and Extras. Only
                // the selected one targets selectedAlpha (0.9), and the rest target 0. None and
                // Subtitles light none of them.
                case SelectedTitleItem.None:
                case SelectedTitleItem.Subtitles:
                    {
                        this.targetAlphaTop = 0;
                        this.targetAlphaMiddleTop = 0;
                        this.targetAlphaMiddleBottom = 0;
                        this.targetAlphaBottom = 0;
                    }
                    break;
                case SelectedTitleItem.Start:
                    {
                        this.targetAlphaTop = selectedAlpha;
                        this.targetAlphaMiddleTop = 0;
                        this.targetAlphaMiddleBottom = 0;
                        this.targetAlphaBottom = 0;
                    }
                    break;
                case SelectedTitleItem.Continue:
                    {
                        this.targetAlphaTop = 0;
                        this.targetAlphaMiddleTop = selectedAlpha;
                        this.targetAlphaMiddleBottom = 0;
                        this.targetAlphaBottom = 0;
                    }
                    break;
                case SelectedTitleItem.Load:
                    {
                        this.targetAlphaTop = 0;
                        this.targetAlphaMiddleTop = 0;
                        this.targetAlphaMiddleBottom = selectedAlpha;
                        this.targetAlphaBottom = 0;
                    }
                    break;
                case SelectedTitleItem.Extras:
                    {
                        this.targetAlphaTop = 0;
                        this.targetAlphaMiddleTop = 0;
                        this.targetAlphaMiddleBottom = 0;
                        this.targetAlphaBottom = selectedAlpha;
                    }
                    break;
            }

            // The subtitle choice drives both the highlighted box and the label language. EN shows
            // English labels, while XX and JA both show Japanese ones.
            switch (selectedSubtitles)
            {
                case SelectedSubtitles.SubtitlesEN:
                    {
                        targetAlphaSubtitlesJA = 0;
                        targetAlphaSubtitlesXX = 0;
                        targetAlphaSubtitlesEN = selectedAlpha;
                        targetAlphaEN = 1;
                        targetAlphaJA = 0;
                    }
                    break;
                case SelectedSubtitles.SubtitlesXX:
                    {
                        targetAlphaSubtitlesJA = 0;
                        targetAlphaSubtitlesXX = selectedAlpha;
                        targetAlphaSubtitlesEN = 0;
                        targetAlphaEN = 0;
                        targetAlphaJA = 1;
                    }
                    break;
                case SelectedSubtitles.SubtitlesJA:
                    {
                        targetAlphaSubtitlesJA = selectedAlpha;
                        targetAlphaSubtitlesXX = 0;
                        targetAlphaSubtitlesEN = 0;
                        targetAlphaEN = 0;
                        targetAlphaJA = 1;
                    }
                    break;
            }

            // Each call moves every alpha one step toward its target, so a change spreads over
            // several calls. Going from 0 to 0.9 takes 18 calls at 0.05 per step.
            this.UpdateToTargetAlpha(guiSubtitlesJABackground, this.targetAlphaSubtitlesJA);
            this.UpdateToTargetAlpha(guiSubtitlesXXBackground, this.targetAlphaSubtitlesXX);
            this.UpdateToTargetAlpha(guiSubtitlesENBackground, this.targetAlphaSubtitlesEN);
            this.UpdateToTargetAlpha(guiLogoEN, this.targetAlphaEN);
            this.UpdateToTargetAlpha(guiLogoJA, this.targetAlphaJA);
            this.UpdateToTargetAlpha(guiTitleStartEN, this.targetAlphaEN);
            this.UpdateToTargetAlpha(guiTitleStartJA, this.targetAlphaJA);
            this.UpdateToTargetAlpha(guiTitleStartBackground, this.targetAlphaTop);
            this.UpdateToTargetAlpha(guiTitleContinueEN, this.targetAlphaEN);
            this.UpdateToTargetAlpha(guiTitleContinueJA, this.targetAlphaJA);
            this.UpdateToTargetAlpha(guiTitleContinueBackground, this.targetAlphaMiddleTop);
            this.UpdateToTargetAlpha(guiTitleLoadEN, this.targetAlphaEN);
            this.UpdateToTargetAlpha(guiTitleLoadJA, this.targetAlphaJA);
            this.UpdateToTargetAlpha(guiTitleLoadBackground, this.targetAlphaMiddleBottom);
            this.UpdateToTargetAlpha(guiTitleExtrasEN, this.targetAlphaEN);
            this.UpdateToTargetAlpha(guiTitleExtrasJA, this.targetAlphaJA);
            this.UpdateToTargetAlpha(guiTitleExtrasBackground, this.targetAlphaBottom);

            // Cleared when the title list is left, which ends this task. The Back methods add a
            // new one.
            return this.runningGUITitle;
        }

        /// <summary>
        /// メニュー入力更新処理を実行します。
        /// </summary>
        /// <returns>Update対象かどうか。</returns>
        private bool RunInputMenu()
        {
            // Same input scheme as RunInputTitle, with edge detection through keyPressed and
            // language-dependent face buttons. It applies to the pause menu items Continue, Save,
            // Load and Achievements and to the subtitles row.
            bool hit = false;
            bool left = false;
            bool right = false;
            bool up = false;
            bool down = false;
            bool decide = false;
            bool cancel = false;
            SelectedMenuItem selectedItem = selectedMenuItem;
            SelectedSubtitles selectedSub = selectedSubtitles;

            // キー
            if (Input.Keyboard != null)
            {
                if (Input.Keyboard.Keys[Mirai.Common.Input.Key.Up])
                {
                    if (!keyPressed)
                    {
                        up = true;
                    }
                    hit = true;
                }
                else if (Input.Keyboard.Keys[Mirai.Common.Input.Key.Down])
                {
                    if (!keyPressed)
                    {
                        down = true;
                    }
                    hit = true;
                }
                else if (Input.Keyboard.Keys[Mirai.Common.Input.Key.Left])
                {
                    if (!keyPressed)
                    {
                        left = true;
                    }
                    hit = true;
                }
                else if (Input.Keyboard.Keys[Mirai.Common.Input.Key.Right])
                {
                    if (!keyPressed)
                    {
                        right = true;
                    }
                    hit = true;
                }
                else if (Input.Keyboard.Keys[Mirai.Common.Input.Key.Space] || Input.Keyboard.Keys[Mirai.Common.Input.Key.Return])
                {
                    if (!keyPressed)
                    {
                        decide = true;
                    }
                    hit = true;
                }
                else if (Input.Keyboard.Keys[Mirai.Common.Input.Key.Escape])
                {
                    if (!keyPressed)
                    {
                        cancel = true;
                    }
                    hit = true;
                }
            }
            if (Input.Gamepads != null)
            {
                foreach (var gamepad in Input.Gamepads)
                {
                    // Axis thresholds and pad combining work as on the title: beyond 0.6 counts,
                    // negative Y is up, and flags from every pad are combined.
                    if (gamepad.Y < -0.6f || gamepad.Y1 < -0.6f || gamepad.YD < -0.6f)
                    {
                        if (!keyPressed)
                        {
                            up = true;
                        }
                        hit = true;
                    }
                    else if (gamepad.Y > 0.6f || gamepad.Y1 > 0.6f || gamepad.YD > 0.6f)
                    {
                        if (!keyPressed)
                        {
                            down = true;
                        }
                        hit = true;
                    }
                    else if (gamepad.X < -0.6f || gamepad.X1 < -0.6f || gamepad.XD < -0.6f)
                    {
                        if (!keyPressed)
                        {
                            left = true;
                        }
                        hit = true;
                    }
                    else if (gamepad.X > 0.6f || gamepad.X1 > 0.6f || gamepad.XD > 0.6f)
                    {
                        if (!keyPressed)
                        {
                            right = true;
                        }
                        hit = true;
                    }
                    else if (gamepad.Button1)
                    {
                        if (!keyPressed)
                        {
                            // The same language-based swap of Button1 and Button2 as on the title
                            // applies here.
                            if (Data.SaveDataLibrary.CurrentSystemData.Language == Data.LanguageType.English)
                            {
                                decide = true;
                            }
                            else
                            {
                                cancel = true;
                            }
                        }
                        hit = true;
                    }
                    else if (gamepad.Button2)
                    {
                        if (!keyPressed)
                        {
                            if (Data.SaveDataLibrary.CurrentSystemData.Language == Data.LanguageType.English)
                            {
                                cancel = true;
                            }
                            else
                            {
                                decide = true;
                            }
                        }
                        hit = true;
                    }
                }
            }

            // マウス
            if (Input.Mouse != null)
            {
                // マウスボタン
                if (Input.Mouse.ButtonLeft)
                {
                    if (!keyPressed)
                    {
                        // All four entries are always clickable in menu mode, with no showContinue
                        // check. The fourth node, extras, maps to the Achievements item.
                        if (guiCenterRenderer.IsHitTest("root/controls/continue/background", Input.Mouse.X, Input.Mouse.Y))
                        {
                            // ある項目
                            selectedMenuItem = SelectedMenuItem.Continue;
                            selectedItem = SelectedMenuItem.Continue;
                            decide = true;
                        }
                        else if (guiCenterRenderer.IsHitTest("root/controls/save/background", Input.Mouse.X, Input.Mouse.Y))
                        {
                            // ある項目
                            selectedMenuItem = SelectedMenuItem.Save;
                            selectedItem = SelectedMenuItem.Save;
                            decide = true;
                        }
                        else if (guiCenterRenderer.IsHitTest("root/controls/load/background", Input.Mouse.X, Input.Mouse.Y))
                        {
                            // ある項目
                            selectedMenuItem = SelectedMenuItem.Load;
                            selectedItem = SelectedMenuItem.Load;
                            decide = true;
                        }
                        else if (guiCenterRenderer.IsHitTest("root/controls/extras/background", Input.Mouse.X, Input.Mouse.Y))
                        {
                            // ある項目
                            selectedMenuItem = SelectedMenuItem.Achievements;
                            selectedItem = SelectedMenuItem.Achievements;
                            decide = true;
                        }
                        else if (guiBottomRenderer.IsHitTest("root/subtitles/ja/background", Input.Mouse.X, Input.Mouse.Y))
                        {
                            // いずれかの字幕
                            selectedItem = SelectedMenuItem.Subtitles;
                            selectedSub = SelectedSubtitles.SubtitlesJA;
                        }
                        else if (guiBottomRenderer.IsHitTest("root/subtitles/en/background", Input.Mouse.X, Input.Mouse.Y))
                        {
                            // いずれかの字幕
                            selectedItem = SelectedMenuItem.Subtitles;
                            selectedSub = SelectedSubtitles.SubtitlesEN;
                        }
                        else if (guiBottomRenderer.IsHitTest("root/subtitles/xx/background", Input.Mouse.X, Input.Mouse.Y))
                        {
                            // いずれかの字幕
                            selectedItem = SelectedMenuItem.Subtitles;
                            selectedSub = SelectedSubtitles.SubtitlesXX;
                        }
                    }
                    hit = true;
                }
            }

            // タッチ
            if (Input.Touch != null)
            {
                // As on the title, only the first touch with Target Left is handled.
                foreach (var touch in Input.Touch)
                {
                    if (touch.Target == Mirai.Common.Input.TouchTarget.Left)
                    {
                        if (!keyPressed)
                        {
                            if (guiCenterRenderer.IsHitTest("root/controls/continue/background", touch.X, touch.Y))
                            {
                                // ある項目
                                selectedMenuItem = SelectedMenuItem.Continue;
                                selectedItem = SelectedMenuItem.Continue;
                                decide = true;
                            }
                            else if (guiCenterRenderer.IsHitTest("root/controls/save/background", touch.X, touch.Y))
                            {
                                // ある項目
                                selectedMenuItem = SelectedMenuItem.Save;
                                selectedItem = SelectedMenuItem.Save;
                                decide = true;
                            }
                            else if (guiCenterRenderer.IsHitTest("root/controls/load/background", touch.X, touch.Y))
                            {
                                // ある項目
                                selectedMenuItem = SelectedMenuItem.Load;
                                selectedItem = SelectedMenuItem.Load;
                                decide = true;
                            }
                            else if (guiCenterRenderer.IsHitTest("root/controls/extras/background", touch.X, touch.Y))
                            {
                                // ある項目
                                selectedMenuItem = SelectedMenuItem.Achievements;
                                selectedItem = SelectedMenuItem.Achievements;
                                decide = true;
                            }
                            else if (guiBottomRenderer.IsHitTest("root/subtitles/ja/background", touch.X, touch.Y))
                            {
                                // いずれかの字幕
                                selectedItem = SelectedMenuItem.Subtitles;
                                selectedSub = SelectedSubtitles.SubtitlesJA;
                            }
                            else if (guiBottomRenderer.IsHitTest("root/subtitles/en/background", touch.X, touch.Y))
                            {
                                // いずれかの字幕
                                selectedItem = SelectedMenuItem.Subtitles;
                                selectedSub = SelectedSubtitles.SubtitlesEN;
                            }
                            else if (guiBottomRenderer.IsHitTest("root/subtitles/xx/background", touch.X, touch.Y))
                            {
                                // いずれかの字幕
                                selectedItem = SelectedMenuItem.Subtitles;
                                selectedSub = SelectedSubtitles.SubtitlesXX;
                            }
                        }
                        hit = true;
                        break;
                    }
                }
            }

            // Left and right move only within the subtitles row, ordered JA, XX, EN without
            // wrapping. With nothing selected they pick Continue.
            if (left)
            {
                switch (selectedMenuItem)
                {
                    case SelectedMenuItem.Subtitles:
                        {
                            switch (selectedSubtitles)
                            {
                                case SelectedSubtitles.SubtitlesEN:
                                    selectedSub = SelectedSubtitles.SubtitlesXX;
                                    break;
                                case SelectedSubtitles.SubtitlesXX:
                                    selectedSub = SelectedSubtitles.SubtitlesJA;
                                    break;
                            }
                        }
                        break;
                    case SelectedMenuItem.None:
                        selectedItem = SelectedMenuItem.Continue;
                        break;
                }
            }
            else if (right)
            {
                switch (selectedMenuItem)
                {
                    case SelectedMenuItem.Subtitles:
                        {
                            switch (selectedSubtitles)
                            {
                                case SelectedSubtitles.SubtitlesXX:
                                    selectedSub = SelectedSubtitles.SubtitlesEN;
                                    break;
                                case SelectedSubtitles.SubtitlesJA:
                                    selectedSub = SelectedSubtitles.SubtitlesXX;
                                    break;
                            }
                        }
                        break;
                    case SelectedMenuItem.None:
                        selectedItem = SelectedMenuItem.Continue;
                        break;
                }
            }
            else if (up)
            {
                // Vertical order is Continue, Save, Load, Achievements, Subtitles. Up from
                // Subtitles or from nothing lands on Achievements, and up from Continue does
                // nothing.
                switch (selectedMenuItem)
                {
                    case SelectedMenuItem.None:
                    case SelectedMenuItem.Subtitles:
                        selectedItem = SelectedMenuItem.Achievements;
                        break;
                    case SelectedMenuItem.Save:
                        selectedItem = SelectedMenuItem.Continue;
                        break;
                    case SelectedMenuItem.Load:
                        selectedItem = SelectedMenuItem.Save;
                        break;
                    case SelectedMenuItem.Achievements:
                        selectedItem = SelectedMenuItem.Load;
                        break;
                }
            }
            else if (down)
            {
                // Down from nothing selects Continue, and down from Subtitles does nothing.
                switch (selectedMenuItem)
                {
                    case SelectedMenuItem.None:
                        selectedItem = SelectedMenuItem.Continue;
                        break;
                    case SelectedMenuItem.Continue:
                        selectedItem = SelectedMenuItem.Save;
                        break;
                    case SelectedMenuItem.Save:
                        selectedItem = SelectedMenuItem.Load;
                        break;
                    case SelectedMenuItem.Load:
                        selectedItem = SelectedMenuItem.Achievements;
                        break;
                    case SelectedMenuItem.Achievements:
                        selectedItem = SelectedMenuItem.Subtitles;
                        break;
                }
            }
            else if (decide)
            {
                // Decide reads the field as on the title; each action ends this input task by
                // returning false.
                switch (selectedMenuItem)
                {
                    case SelectedMenuItem.Continue:
                        Audio.SetSFXParameters(Audio.PlaySFX(Resources["sfx/menu_ok.sfx"], false));
                        ContinueGame();
                        return false;
                    case SelectedMenuItem.Save:
                        Audio.SetSFXParameters(Audio.PlaySFX(Resources["sfx/menu_ok.sfx"], false));
                        // Save and Load share the grid screen. saveLoadType decides the labels,
                        // whether slot 0 is offered and what confirming does.
                        saveLoadType = SaveLoadType.Save;
                        RunSaveLoad();
                        return false;
                    case SelectedMenuItem.Load:
                        Audio.SetSFXParameters(Audio.PlaySFX(Resources["sfx/menu_ok.sfx"], false));
                        saveLoadType = SaveLoadType.Load;
                        RunSaveLoad();
                        return false;
                    case SelectedMenuItem.Achievements:
                        Audio.SetSFXParameters(Audio.PlaySFX(Resources["sfx/menu_ok.sfx"], false));
                        RunAchievements();
                        return false;
                }
            }

            // Stored for the edge check on the next call, as on the title.
            keyPressed = hit;

            // As on the title, a change commits the selection and writes the language into the
            // system data immediately.
            if (selectedMenuItem != selectedItem
                || selectedSubtitles != selectedSub)
            {
                Audio.SetSFXParameters(Audio.PlaySFX(Resources["sfx/menu_sel.sfx"], false));
                this.selectedMenuItem = selectedItem;
                this.selectedSubtitles = selectedSub;
                if (selectedSubtitles == SelectedSubtitles.SubtitlesJA)
                {
                    Data.SaveDataLibrary.CurrentSystemData.Language = Data.LanguageType.Japanese;
                }
                else if (selectedSubtitles == SelectedSubtitles.SubtitlesEN)
                {
                    Data.SaveDataLibrary.CurrentSystemData.Language = Data.LanguageType.English;
                }
                else
                {
                    Data.SaveDataLibrary.CurrentSystemData.Language = Data.LanguageType.None;
                }
            }
            return true;
        }

        /// <summary>
        /// メニュー表示処理を実行します。
        /// </summary>
        /// <returns>Update対象かどうか。</returns>
        private bool RunGUIMenu()
        {
            // 選択されている項目に応じて目標アルファを決定
            switch (selectedMenuItem)
            {
                // Background slots map top to bottom to Continue, Save, Load and Achievements,
                // reusing the title's target fields.
                case SelectedMenuItem.None:
                case SelectedMenuItem.Subtitles:
                    {
                        this.targetAlphaTop = 0;
                        this.targetAlphaMiddleTop = 0;
                        this.targetAlphaMiddleBottom = 0;
                        this.targetAlphaBottom = 0;
                    }
                    break;
                case SelectedMenuItem.Continue:
                    {
                        this.targetAlphaTop = selectedAlpha;
                        this.targetAlphaMiddleTop = 0;
                        this.targetAlphaMiddleBottom = 0;
                        this.targetAlphaBottom = 0;
                    }
                    break;
                case SelectedMenuItem.Save:
                    {
                        this.targetAlphaTop = 0;
                        this.targetAlphaMiddleTop = selectedAlpha;
                        this.targetAlphaMiddleBottom = 0;
                        this.targetAlphaBottom = 0;
                    }
                    break;
                case SelectedMenuItem.Load:
                    {
                        this.targetAlphaTop = 0;
                        this.targetAlphaMiddleTop = 0;
                        this.targetAlphaMiddleBottom = selectedAlpha;
                        this.targetAlphaBottom = 0;
                    }
                    break;
                case SelectedMenuItem.Achievements:
                    {
                        this.targetAlphaTop = 0;
                        this.targetAlphaMiddleTop = 0;
                        this.targetAlphaMiddleBottom = 0;
                        this.targetAlphaBottom = selectedAlpha;
                    }
                    break;
            }

            switch (selectedSubtitles)
            {
                case SelectedSubtitles.SubtitlesEN:
                    {
                        targetAlphaSubtitlesJA = 0;
                        targetAlphaSubtitlesXX = 0;
                        targetAlphaSubtitlesEN = selectedAlpha;
                        targetAlphaEN = 1;
                        targetAlphaJA = 0;
                    }
                    break;
                case SelectedSubtitles.SubtitlesXX:
                    {
                        targetAlphaSubtitlesJA = 0;
                        targetAlphaSubtitlesXX = selectedAlpha;
                        targetAlphaSubtitlesEN = 0;
                        targetAlphaEN = 0;
                        targetAlphaJA = 1;
                    }
                    break;
                case SelectedSubtitles.SubtitlesJA:
                    {
                        targetAlphaSubtitlesJA = selectedAlpha;
                        targetAlphaSubtitlesXX = 0;
                        targetAlphaSubtitlesEN = 0;
                        targetAlphaEN = 0;
                        targetAlphaJA = 1;
                    }
                    break;
            }

            // The same one-step-per-call fade as on the title, applied to the menu's labels and
            // backgrounds.
            this.UpdateToTargetAlpha(guiSubtitlesJABackground, this.targetAlphaSubtitlesJA);
            this.UpdateToTargetAlpha(guiSubtitlesXXBackground, this.targetAlphaSubtitlesXX);
            this.UpdateToTargetAlpha(guiSubtitlesENBackground, this.targetAlphaSubtitlesEN);
            this.UpdateToTargetAlpha(guiLogoEN, this.targetAlphaEN);
            this.UpdateToTargetAlpha(guiLogoJA, this.targetAlphaJA);
            this.UpdateToTargetAlpha(guiMenuContinueEN, this.targetAlphaEN);
            this.UpdateToTargetAlpha(guiMenuContinueJA, this.targetAlphaJA);
            this.UpdateToTargetAlpha(guiMenuContinueBackground, this.targetAlphaTop);
            this.UpdateToTargetAlpha(guiMenuSaveEN, this.targetAlphaEN);
            this.UpdateToTargetAlpha(guiMenuSaveJA, this.targetAlphaJA);
            this.UpdateToTargetAlpha(guiMenuSaveBackground, this.targetAlphaMiddleTop);
            this.UpdateToTargetAlpha(guiMenuLoadEN, this.targetAlphaEN);
            this.UpdateToTargetAlpha(guiMenuLoadJA, this.targetAlphaJA);
            this.UpdateToTargetAlpha(guiMenuLoadBackground, this.targetAlphaMiddleBottom);
            this.UpdateToTargetAlpha(guiMenuExtrasEN, this.targetAlphaEN);
            this.UpdateToTargetAlpha(guiMenuExtrasJA, this.targetAlphaJA);
            this.UpdateToTargetAlpha(guiMenuExtrasBackground, this.targetAlphaBottom);

            // Cleared when a sub-screen opens or the game starts, which ends this task.
            return this.runningGUIMenu;
        }

        /// <summary>
        /// GUI要素アルファを目標アルファに変化させます。
        /// </summary>
        /// <param name="item">GUI要素。</param>
        /// <param name="targetAlpha">目標アルファ。</param>
        private void UpdateToTargetAlpha(Mirai.Common.GUI.GUIItemSprite item, float targetAlpha)
        {
            // Moves the alpha by alphaChangeRate (0.05) toward the target and clamps so it never
            // overshoots. For example, 0.88 heading for 0.9 becomes 0.93 and is clamped to 0.9. A
            // value already equal to its target is left unchanged.
            if (item.LocalA < targetAlpha)
            {
                item.LocalA += alphaChangeRate;
                if (item.LocalA > targetAlpha)
                {
                    item.LocalA = targetAlpha;
                }
            }
            else if (item.LocalA > targetAlpha)
            {
                item.LocalA -= alphaChangeRate;
                if (item.LocalA < targetAlpha)
                {
                    item.LocalA = targetAlpha;
                }
            }
        }

        /// <summary>
        /// BGMをフェードアウトします。
        /// </summary>
        private void FadeOutBGM()
        {
            // volume is captured by the closure, so each call of the task lowers the same value by
            // 0.02. Starting at 1.0, it reaches 0 after about 50 calls.
            float volume = 1.0f;
            AddTask(() =>
            {
                volume -= 0.02f;
                if (volume < 0.0f)
                {
                    volume = 0.0f;
                }
                Audio.SetBGMVolume(volume);

                if (volume <= 0.0f)
                {
                    // When the volume reaches 0, ResetGlobalVolumes is called and the task ends.
                    Audio.ResetGlobalVolumes();
                    return false;
                }

                return true;
            });
        }

        /// <summary>
        /// newgameで開始します。
        /// </summary>
        private void NewGame()
        {
            // Current play data is reset before saving, so the auto-save records the fresh game
            // rather than anything loaded earlier.
            Data.SaveDataLibrary.CurrentData.Initialize();
            Data.SaveDataLibrary.SaveSystem();
            Data.SaveDataLibrary.AutoSave();
            // Clearing these flags ends RunGUITitle or RunGUIMenu on their next call. The input
            // task has already ended by returning false.
            runningGUITitle = false;
            runningGUIMenu = false;
            // A new game always begins at Part_01_01.
            SelectedPart = typeof(Mikostory2.GameObjects.Parts.Part_01_01);

            // Music and picture fade together. Only when the picture fade finishes are snow
            // stopped, the renderers removed and Result set to Start, so a caller sees Start only
            // after the fade.
            FadeOutBGM();
            Fader.FadeOut(1.5f, () =>
            {
                runningSnow = false;

                DestroyRenderers();

                Result = TitleResult.Start;
            });
        }

        /// <summary>
        /// 続きから開始します。
        /// </summary>
        private void ContinueGame()
        {
            // Unlike NewGame, the current data is kept. It is saved, and the part to resume is
            // looked up from its CurrentPartID.
            Data.SaveDataLibrary.SaveSystem();
            Data.SaveDataLibrary.AutoSave();
            runningGUITitle = false;
            runningGUIMenu = false;
            SelectedPart = GameObjects.Parts.PartTranslator.GetPart(Data.SaveDataLibrary.CurrentData.CurrentPartID);

            FadeOutBGM();
            // Same fade-out path as NewGame; Result becomes Start only inside the callback.
            Fader.FadeOut(1.5f, () =>
            {
                runningSnow = false;

                DestroyRenderers();

                Result = TitleResult.Start;
            });
        }

        /// <summary>
        /// セーブ要素のラベルを表示するように設定します。
        /// </summary>
        /// <param name="index">アイテム要素インデックス。</param>
        private void InitializeSaveLabel(int index)
        {
            // Indices outside 0 to 15 are ignored.
            if (index < 0 || index >= 16)
            {
                return;
            }

            // セーブ中に、セーブを選択できないようにする
            if (saveLoadType == SaveLoadType.Save && index == 0)
            {
                return;
            }

            // Row and column of the slot in the 4x4 grid; index 6, for example, gives row 1,
            // column 2.
            int j = index / 4;
            int i = index % 4;

            // label starts null. C# string concatenation treats null as empty, so the += below
            // makes the formatted text the whole label.
            string label = null;
            // A null SavedLibrary entry marks an empty slot, shown as "No data".
            var saveData = Data.SaveDataLibrary.SavedLibrary[index];
            if (Data.SaveDataLibrary.CurrentSystemData.Language == Data.LanguageType.English)
            {
                // Slot 0 is the new-game entry. It is only labelled in load mode, because save
                // mode returned earlier.
                if (index == 0)
                {
                    label = "Restart";
                }
                else
                {
                    if (saveData == null)
                    {
                        label += string.Format("Slot {0}\n\nNo data\n", index);
                    }
                    else
                    {
                        // Dates are shown as December, counting from day + 20, and roll into
                        // January past 31. Day 5 shows Dec 25; day 12 gives 32, shown as Jan 1.
                        int day = Mikostory2.GameObjects.Parts.PartTranslator.GetDay(saveData.CurrentPartID);
                        string month = "Dec";
                        int newDay = day + 20;
                        if (newDay > 31)
                        {
                            newDay -= 31;
                            month = "Jan";
                        }
                        // The hour value packs hours and minutes as HHMM, so 1430 splits into 14
                        // and 30 and is shown as 14:30.
                        int hour = Mikostory2.GameObjects.Parts.PartTranslator.GetHour(saveData.CurrentPartID);
                        int hourH = hour / 100;
                        int hourM = hour % 100;
                        // A stage missing from this switch gets an empty place line, and both
                        // forest stages share one name.
                        var stage = Mikostory2.GameObjects.Parts.PartTranslator.GetStage(saveData.CurrentPartID);
                        string place = null;
                        switch (stage)
                        {
                            case GameObjects.Stages.StageType.Dormitory:
                                place = "Dorm";
                                break;
                            case GameObjects.Stages.StageType.DormitoryArea:
                                place = "Garden";
                                break;
                            case GameObjects.Stages.StageType.ForestA:
                                place = "Forest";
                                break;
                            case GameObjects.Stages.StageType.ForestB:
                                place = "Forest";
                                break;
                            case GameObjects.Stages.StageType.School:
                                place = "School";
                                break;
                            case GameObjects.Stages.StageType.SchoolArea:
                                place = "Ground";
                                break;
                            case GameObjects.Stages.StageType.Village:
                                place = "Village";
                                break;
                            default:
                                place = "";
                                break;
                        }
                        // The label has four lines: slot number, date, time and place.
                        label += string.Format("Slot {0}\n{1} {2}\n{3:00}:{4:00}\n{5}", index, month, newDay, hourH, hourM, place);
                    }
                }
            }
            else
            {
                if (index == 0)
                {
                    label = "はじめから";
                }
                else
                {
                    if (saveData == null)
                    {
                        label += string.Format("Slot {0}\n\nNo data\n", index);
                    }
                    else
                    {
                        int day = Mikostory2.GameObjects.Parts.PartTranslator.GetDay(saveData.CurrentPartID);
                        // Same date and time rules as the English branch, but the month stays
                        // numeric for the Japanese month and day format.
                        int month = 12;
                        int newDay = day + 20;
                        if (newDay > 31)
                        {
                            newDay -= 31;
                            month = 1;
                        }
                        int hour = Mikostory2.GameObjects.Parts.PartTranslator.GetHour(saveData.CurrentPartID);
                        int hourH = hour / 100;
                        int hourM = hour % 100;
                        var stage = Mikostory2.GameObjects.Parts.PartTranslator.GetStage(saveData.CurrentPartID);
                        string place = null;
                        switch (stage)
                        {
                            case GameObjects.Stages.StageType.Dormitory:
                                place = "寮";
                                break;
                            case GameObjects.Stages.StageType.DormitoryArea:
                                place = "寮・外";
                                break;
                            case GameObjects.Stages.StageType.ForestA:
                                place = "森";
                                break;
                            case GameObjects.Stages.StageType.ForestB:
                                place = "森";
                                break;
                            case GameObjects.Stages.StageType.School:
                                place = "学校";
                                break;
                            case GameObjects.Stages.StageType.SchoolArea:
                                place = "学校・外";
                                break;
                            case GameObjects.Stages.StageType.Village:
                                place = "村";
                                break;
                            default:
                                place = "";
                                break;
                        }
                        label += string.Format("Slot {0}\n{1}月{2}日\n{3:00}:{4:00}\n{5}", index, month, newDay, hourH, hourM, place);
                    }
                }
            }

            // Slot centers start at (-180, 218), with x rising by 120 per column and y falling by
            // 115 per row. Index 6 (row 1, column 2) is placed at (60, 103).
            Mirai.Common.Util.PointF position = new Mirai.Common.Util.PointF(-180 + i * 120, 218 - j * 115);
            var textEntry = new TextRenderingEntry(label,
                                                   position,
                                                   100,
                                                   TextRenderingAnchor.Center,
                                                   TextRenderingAlign.Center);
            textEntry.Red = 0.78431374f;
            textEntry.Green = 0.8039216f;
            textEntry.Blue = 0.9098039f;
            textEntry.Alpha = 1.0f;
            textEntry.Size = 0.45f;
            textEntry.LineHeight = 0.29f;
            // Entries are appended, so callers clear TextEntries first to avoid duplicate labels.
            this.textRenderer.TextEntries.Add(textEntry);
        }

        /// <summary>
        /// 暗いカーテンをフェードインします。
        /// </summary>
        /// <param name="callback">終了時コールバック。</param>
        private void FadeInDarkCurtain(Action callback)
        {
            // Starts at 0 and adds 0.02 per call until 0.6, about 30 calls, then clamps, runs the
            // callback and ends. Callers start their input tasks in the callback, so input waits
            // for the fade.
            darkCurtainRenderer.A = 0;
            this.AddTask(() =>
            {
                darkCurtainRenderer.A += 0.02f;
                if (darkCurtainRenderer.A >= 0.6f)
                {
                    darkCurtainRenderer.A = 0.6f;
                    callback();
                    return false;
                }
                return true;
            });
        }

        /// <summary>
        /// 暗いカーテンをフェードアウトします。
        /// </summary>
        /// <param name="callback">終了時コールバック。</param>
        private void FadeOutDarkCurtain(Action callback)
        {
            // Mirror of the fade-in: from 0.6 down by 0.02 per call to 0. The callback then
            // restarts the title or menu tasks.
            darkCurtainRenderer.A = 0.6f;
            this.AddTask(() =>
            {
                darkCurtainRenderer.A -= 0.02f;
                if (darkCurtainRenderer.A <= 0)
                {
                    darkCurtainRenderer.A = 0;
                    callback();
                    return false;
                }
                return true;
            });
        }

        /// <summary>
        /// 追加要素を表示します。
        /// </summary>
        private void RunExtras()
        {
            // Forced true so the press that opened this screen is not also read as a choice here.
            keyPressed = true;
            // Stopping the list display tasks and swapping renderers leaves only the extras layout
            // over the background and snow.
            runningGUITitle = false;
            runningGUIMenu = false;
            Graphics.AddRenderer(guiExtrasRenderer);
            Graphics.RemoveRenderer(guiTopRenderer);
            Graphics.RemoveRenderer(guiCenterRenderer);
            Graphics.RemoveRenderer(guiBottomRenderer);
            Graphics.RemoveRenderer(textUpdatesRenderer);

            // Labels follow the stored language. Any setting other than English shows Japanese.
            if (Data.SaveDataLibrary.CurrentSystemData.Language == Data.LanguageType.English)
            {
                guiExtrasAchievementsEN.LocalA = 1;
                guiExtrasAchievementsJA.LocalA = 0;
                guiExtrasVREnableEN.LocalA = 1;
                guiExtrasVREnableJA.LocalA = 0;
                guiExtrasVRDisableEN.LocalA = 1;
                guiExtrasVRDisableJA.LocalA = 0;
                guiExtrasBackEN.LocalA = 1;
                guiExtrasBackJA.LocalA = 0;
            }
            else
            {
                guiExtrasAchievementsEN.LocalA = 0;
                guiExtrasAchievementsJA.LocalA = 1;
                guiExtrasVREnableEN.LocalA = 0;
                guiExtrasVREnableJA.LocalA = 1;
                guiExtrasVRDisableEN.LocalA = 0;
                guiExtrasVRDisableJA.LocalA = 1;
                guiExtrasBackEN.LocalA = 0;
                guiExtrasBackJA.LocalA = 1;
            }

            // When VR is not available both VR groups are disabled, and RunInputExtras also skips
            // the VR item in navigation and clicks.
            if (!this.isVRAvailable)
            {
                guiExtrasVREnableRoot.Enabled = false;
                guiExtrasVRDisableRoot.Enabled = false;
            }

            // All highlights start transparent with matching targets, and nothing is selected
            // until the first key.
            this.guiExtrasAchievementsBackground.LocalA = 0;
            this.guiExtrasVRDisableBackground.LocalA = 0;
            this.guiExtrasVREnableBackground.LocalA = 0;
            this.guiExtrasBackBackground.LocalA = 0;
            this.targetAlphaExtrasAchievements = guiExtrasAchievementsBackground.LocalA;
            this.targetAlphaExtrasEnableVR = guiExtrasVREnableBackground.LocalA;
            this.targetAlphaExtrasDisableVR = guiExtrasVRDisableBackground.LocalA;
            this.targetAlphaExtrasBack = guiExtrasBackBackground.LocalA;
            this.selectedExtrasItem = SelectedExtrasItem.None;

            // The extras layout jumps to its last frame, so it appears fully formed.
            guiExtrasRenderer.Frame = guiExtrasRenderer.TotalFrames;
            // Set before the task is added, since RunGUIExtras returns it.
            runningGUIExtras = true;
            AddTask(RunInputExtras);
            AddTask(RunGUIExtras);
        }

        /// <summary>
        /// セーブ/読込を開始します。
        /// </summary>
        private void RunSaveLoad()
        {
            // keyPressed stops the confirming press from also choosing a slot. The title and menu
            // display tasks end because their flags are cleared.
            keyPressed = true;
            runningGUITitle = false;
            runningGUIMenu = false;
            
            // All highlight backgrounds start transparent. RunGUISave fades in only the selected
            // ones.
            for (int i = 0; i < 16; i++)
            {
                guiSaveItemBackgrounds[i].LocalA = 0;
            }
            guiSaveSaveBackground.LocalA = 0;
            guiSaveLoadBackground.LocalA = 0;
            guiSaveBackBackground.LocalA = 0;

            // In save mode the slot 0 cell is disabled and the Save label is shown. The Load label
            // is hidden in both languages.
            if (saveLoadType == SaveLoadType.Save)
            {
                guiSaveRenderer.Hierarchy["root/row_0/col_0"].Enabled = false;

                if (Data.SaveDataLibrary.CurrentSystemData.Language == Data.LanguageType.English)
                {
                    guiSaveSaveEN.LocalA = 1;
                    guiSaveSaveJA.LocalA = 0;
                    guiSaveLoadEN.LocalA = 0;
                    guiSaveLoadJA.LocalA = 0;
                    guiSaveBackEN.LocalA = 1;
                    guiSaveBackJA.LocalA = 0;
                }
                else
                {
                    guiSaveSaveEN.LocalA = 0;
                    guiSaveSaveJA.LocalA = 1;
                    guiSaveLoadEN.LocalA = 0;
                    guiSaveLoadJA.LocalA = 0;
                    guiSaveBackEN.LocalA = 0;
                    guiSaveBackJA.LocalA = 1;
                }
            }
            else
            {
                // In load mode slot 0 is enabled again, since the same renderer may still be in
                // save mode from an earlier visit.
                guiSaveRenderer.Hierarchy["root/row_0/col_0"].Enabled = true;

                if (Data.SaveDataLibrary.CurrentSystemData.Language == Data.LanguageType.English)
                {
                    guiSaveSaveEN.LocalA = 0;
                    guiSaveSaveJA.LocalA = 0;
                    guiSaveLoadEN.LocalA = 1;
                    guiSaveLoadJA.LocalA = 0;
                    guiSaveBackEN.LocalA = 1;
                    guiSaveBackJA.LocalA = 0;
                }
                else
                {
                    guiSaveSaveEN.LocalA = 0;
                    guiSaveSaveJA.LocalA = 0;
                    guiSaveLoadEN.LocalA = 0;
                    guiSaveLoadJA.LocalA = 1;
                    guiSaveBackEN.LocalA = 0;
                    guiSaveBackJA.LocalA = 1;
                }
            }

            Graphics.AddRenderer(guiSaveRenderer);
            Graphics.AddRenderer(textRenderer);
            // Labels are cleared and rebuilt on each entry, so they match the current saves and
            // language.
            textRenderer.TextEntries.Clear();
            Graphics.RemoveRenderer(guiCenterRenderer);
            Graphics.RemoveRenderer(guiBottomRenderer);
            Graphics.RemoveRenderer(guiTopRenderer);
            Graphics.RemoveRenderer(textUpdatesRenderer);
            // The save layout jumps to its last frame so it shows fully at once.
            guiSaveRenderer.Frame = guiSaveRenderer.TotalFrames;
            // -1 means no slot is selected. The first direction key picks a starting slot, and
            // RunGUISave lights nothing until then.
            saveSelectedIndex = -1;
            selectedSaveItem = SelectedSaveItem.Item;

            for (int i = 0; i < 16; i++)
            {
                InitializeSaveLabel(i);
            }

            // Input starts only after the dark curtain reaches 0.6.
            FadeInDarkCurtain(() =>
            {
                runningGUISave = true;
                AddTask(RunInputSave);
                AddTask(RunGUISave);
            });
        }

        /// <summary>
        /// 追加要素入力更新を実行します。
        /// </summary>
        /// <returns>継続するかどうか。</returns>
        private bool RunInputExtras()
        {
            // Same edge detection and face-button rules as the other input tasks. This list is
            // vertical only, so left and right are not read.
            bool hit = false;
            bool up = false;
            bool down = false;
            bool decide = false;
            bool cancel = false;
            SelectedExtrasItem selectedItem = selectedExtrasItem;

            // キー
            if (Input.Keyboard != null)
            {
                if (Input.Keyboard.Keys[Mirai.Common.Input.Key.Up])
                {
                    if (!keyPressed)
                    {
                        up = true;
                    }
                    hit = true;
                }
                else if (Input.Keyboard.Keys[Mirai.Common.Input.Key.Down])
                {
                    if (!keyPressed)
                    {
                        down = true;
                    }
                    hit = true;
                }
                else if (Input.Keyboard.Keys[Mirai.Common.Input.Key.Space] || Input.Keyboard.Keys[Mirai.Common.Input.Key.Return])
                {
                    if (!keyPressed)
                    {
                        decide = true;
                    }
                    hit = true;
                }
                else if (Input.Keyboard.Keys[Mirai.Common.Input.Key.Escape])
                {
                    if (!keyPressed)
                    {
                        cancel = true;
                    }
                    hit = true;
                }
            }
            if (Input.Gamepads != null)
            {
                foreach (var gamepad in Input.Gamepads)
                {
                    if (gamepad.Y < -0.6f || gamepad.Y1 < -0.6f || gamepad.YD < -0.6f)
                    {
                        if (!keyPressed)
                        {
                            up = true;
                        }
                        hit = true;
                    }
                    else if (gamepad.Y > 0.6f || gamepad.Y1 > 0.6f || gamepad.YD > 0.6f)
                    {
                        if (!keyPressed)
                        {
                            down = true;
                        }
                        hit = true;
                    }
                    else if (gamepad.Button1)
                    {
                        if (!keyPressed)
                        {
                            if (Data.SaveDataLibrary.CurrentSystemData.Language == Data.LanguageType.English)
                            {
                                decide = true;
                            }
                            else
                            {
                                cancel = true;
                            }
                        }
                        hit = true;
                    }
                    else if (gamepad.Button2)
                    {
                        if (!keyPressed)
                        {
                            if (Data.SaveDataLibrary.CurrentSystemData.Language == Data.LanguageType.English)
                            {
                                cancel = true;
                            }
                            else
                            {
                                decide = true;
                            }
                        }
                        hit = true;
                    }
                }
            }

            // マウス
            if (Input.Mouse != null)
            {
                // マウスボタン
                if (Input.Mouse.ButtonLeft)
                {
                    if (!keyPressed)
                    {
                        if (guiExtrasRenderer.IsHitTest("root/controls/achievements/background", Input.Mouse.X, Input.Mouse.Y))
                        {
                            selectedExtrasItem = SelectedExtrasItem.Achievements;
                            selectedItem = SelectedExtrasItem.Achievements;
                            decide = true;
                        }
                        else if (guiExtrasRenderer.IsHitTest("root/controls/vr_enable/background", Input.Mouse.X, Input.Mouse.Y))
                        {
                            // The VR node only reacts when VR is available. Otherwise the click is
                            // consumed without a selection change.
                            if (this.isVRAvailable)
                            {
                                selectedExtrasItem = SelectedExtrasItem.VR;
                                selectedItem = SelectedExtrasItem.VR;
                                decide = true;
                            }
                        }
                        else if (guiExtrasRenderer.IsHitTest("root/controls/back/background", Input.Mouse.X, Input.Mouse.Y))
                        {
                            selectedExtrasItem = SelectedExtrasItem.Back;
                            selectedItem = SelectedExtrasItem.Back;
                            decide = true;
                        }
                    }
                    hit = true;
                }
            }

            // タッチ
            if (Input.Touch != null)
            {
                foreach (var touch in Input.Touch)
                {
                    if (touch.Target == Mirai.Common.Input.TouchTarget.Left)
                    {
                        if (!keyPressed)
                        {
                            if (guiExtrasRenderer.IsHitTest("root/controls/achievements/background", touch.X, touch.Y))
                            {
                                selectedExtrasItem = SelectedExtrasItem.Achievements;
                                selectedItem = SelectedExtrasItem.Achievements;
                                decide = true;
                            }
                            else if (guiExtrasRenderer.IsHitTest("root/controls/vr_enable/background", touch.X, touch.Y))
                            {
                                if (this.isVRAvailable)
                                {
                                    selectedExtrasItem = SelectedExtrasItem.VR;
                                    selectedItem = SelectedExtrasItem.VR;
                                    decide = true;
                                }
                            }
                            else if (guiExtrasRenderer.IsHitTest("root/controls/back/background", touch.X, touch.Y))
                            {
                                selectedExtrasItem = SelectedExtrasItem.Back;
                                selectedItem = SelectedExtrasItem.Back;
                                decide = true;
                            }
                        }
                        hit = true;
                        break;
                    }
                }
            }

            // Order is Achievements, VR, Back, with VR skipped when it is not available. Up from
            // nothing goes to Back, while up from Achievements and down from Back do nothing.
            if (up)
            {
                switch (selectedExtrasItem)
                {
                    case SelectedExtrasItem.None:
                        selectedItem = SelectedExtrasItem.Back;
                        break;
                    case SelectedExtrasItem.VR:
                        selectedItem = SelectedExtrasItem.Achievements;
                        break;
                    case SelectedExtrasItem.Back:
                        if (this.isVRAvailable)
                        {
                            selectedItem = SelectedExtrasItem.VR;
                        }
                        else
                        {
                            selectedItem = SelectedExtrasItem.Achievements;
                        }
                        break;
                }
            }
            else if (down)
            {
                switch (selectedExtrasItem)
                {
                    case SelectedExtrasItem.None:
                        selectedItem = SelectedExtrasItem.Achievements;
                        break;
                    case SelectedExtrasItem.Achievements:
                        if (this.isVRAvailable)
                        {
                            selectedItem = SelectedExtrasItem.VR;
                        }
                        else
                        {
                            selectedItem = SelectedExtrasItem.Back;
                        }
                        break;
                    case SelectedExtrasItem.VR:
                        selectedItem = SelectedExtrasItem.Back;
                        break;
                }
            }
            else if (decide)
            {
                // Achievements opens that screen, and VR only plays the confirm sound. Back and
                // cancel both return to the list through DoExtrasBack and end this task.
                switch (selectedExtrasItem)
                {
                    case SelectedExtrasItem.Achievements:
                        Audio.SetSFXParameters(Audio.PlaySFX(Resources["sfx/menu_ok.sfx"], false));
                        RunAchievements();
                        break;
                    case SelectedExtrasItem.VR:
                        Audio.SetSFXParameters(Audio.PlaySFX(Resources["sfx/menu_ok.sfx"], false));
                        break;
                    case SelectedExtrasItem.Back:
                        Audio.SetSFXParameters(Audio.PlaySFX(Resources["sfx/menu_cancel.sfx"], false));
                        // Kept true so the title or menu input waits for a release instead of
                        // reading the same press.
                        keyPressed = true;
                        DoExtrasBack();
                        return false;
                }
            }
            else if (cancel)
            {
                Audio.SetSFXParameters(Audio.PlaySFX(Resources["sfx/menu_cancel.sfx"], false));
                keyPressed = true;
                DoExtrasBack();
                return false;
            }

            keyPressed = hit;

            if (selectedExtrasItem != selectedItem)
            {
                Audio.SetSFXParameters(Audio.PlaySFX(Resources["sfx/menu_sel.sfx"], false));
                this.selectedExtrasItem = selectedItem;
            }
            return true;
        }

        /// <summary>
        /// 追加要素表示処理を実行します。
        /// </summary>
        /// <returns>Update対象かどうか。</returns>
        private bool RunGUIExtras()
        {
            // 選択されている項目に応じて目標アルファを決定
            switch (selectedExtrasItem)
            {
                // Extras highlights target full alpha 1 rather than selectedAlpha. Choosing VR
                // lights both the enable and the disable backgrounds.
                case SelectedExtrasItem.None:
                    {
                        this.targetAlphaExtrasAchievements = 0;
                        this.targetAlphaExtrasEnableVR = 0;
                        this.targetAlphaExtrasDisableVR = 0;
                        this.targetAlphaExtrasBack = 0;
                    }
                    break;
                case SelectedExtrasItem.Achievements:
                    {
                        this.targetAlphaExtrasAchievements = 1;
                        this.targetAlphaExtrasEnableVR = 0;
                        this.targetAlphaExtrasDisableVR = 0;
                        this.targetAlphaExtrasBack = 0;
                    }
                    break;
                case SelectedExtrasItem.VR:
                    {
                        this.targetAlphaExtrasAchievements = 0;
                        this.targetAlphaExtrasEnableVR = 1;
                        this.targetAlphaExtrasDisableVR = 1;
                        this.targetAlphaExtrasBack = 0;
                    }
                    break;
                case SelectedExtrasItem.Back:
                    {
                        this.targetAlphaExtrasAchievements = 0;
                        this.targetAlphaExtrasEnableVR = 0;
                        this.targetAlphaExtrasDisableVR = 0;
                        this.targetAlphaExtrasBack = 1;
                    }
                    break;
            }

            // Same stepping as the lists: 0.05 per call, so a highlight reaches 1 after 20 calls.
            this.UpdateToTargetAlpha(this.guiExtrasAchievementsBackground, this.targetAlphaExtrasAchievements);
            this.UpdateToTargetAlpha(this.guiExtrasVREnableBackground, this.targetAlphaExtrasEnableVR);
            this.UpdateToTargetAlpha(this.guiExtrasVRDisableBackground, this.targetAlphaExtrasDisableVR);
            this.UpdateToTargetAlpha(this.guiExtrasBackBackground, this.targetAlphaExtrasBack);

            return this.runningGUIExtras;
        }

        /// <summary>
        /// 実績を表示します。
        /// </summary>
        private void RunAchievements()
        {
            // Reached from the title Extras entry, the menu Achievements entry or the extras list.
            // Every list display flag is cleared so whichever list was showing stops updating.
            keyPressed = true;
            runningGUITitle = false;
            runningGUIExtras = false;
            runningGUIMenu = false;
            Graphics.AddRenderer(this.guiAchievementsRenderer);
            Graphics.AddRenderer(this.textRenderer);
            Graphics.RemoveRenderer(this.guiTopRenderer);
            Graphics.RemoveRenderer(this.guiCenterRenderer);
            Graphics.RemoveRenderer(this.guiBottomRenderer);
            Graphics.RemoveRenderer(this.textUpdatesRenderer);

            // The achievements layout jumps to its last frame, and the Back highlight starts
            // transparent.
            this.guiAchievementsRenderer.Frame = guiAchievementsRenderer.TotalFrames;
            this.guiAchievementsBackBackground.LocalA = 0;

            // Text is reset to a single empty entry at (0, -195), 480 wide. RunInputAchievements
            // rewrites TextEntries[0] with the description of the selected achievement.
            this.textRenderer.TextEntries.Clear();
            this.textRenderer.TextEntries.Add(new TextRenderingEntry("",
                                                                     new Mirai.Common.Util.PointF(0, -195),
                                                                    480,
                                                                    TextRenderingAnchor.Center,
                                                                    TextRenderingAlign.Center));
            this.textRenderer.TextEntries[0].Size = 0.6f;

            if (Data.SaveDataLibrary.CurrentSystemData.Language == Data.LanguageType.English)
            {
                guiAchievementsBackEN.LocalA = 1;
                guiAchievementsBackJA.LocalA = 0;
            }
            else
            {
                guiAchievementsBackEN.LocalA = 0;
                guiAchievementsBackJA.LocalA = 1;
            }

            // -1 means no tile is selected yet.
            this.achievementsSelectedIndex = -1;

            for (int i = 0; i < 16; i++)
            {
                guiAchievementsItemBackgrounds[i].LocalA = 0;
                // A locked achievement keeps its background cell but has its icon disabled.
                guiAchievementsItems[i].Enabled = this.AchievementsTask.IsUnlockedAchivement(i);
            }

            // Focus starts in the grid, and the first direction key picks tile 0.
            selectedAchievementsItem = SelectedAchievementsItem.Achievement;

            // Input and the highlight fader start only once the dark curtain is up.
            FadeInDarkCurtain(() =>
            {
                runningGUIAchievements = true;
                AddTask(RunInputAchievements);
                AddTask(RunGUIAchievements);
            });
        }

        /// <summary>
        /// 実績入力更新を実行します。
        /// </summary>
        /// <returns>継続するかどうか。</returns>
        private bool RunInputAchievements()
        {
            // Works like the other input tasks, with the grid position kept in
            // achievementsSelectedIndex next to the item enum.
            bool hit = false;
            bool left = false;
            bool right = false;
            bool up = false;
            bool down = false;
            bool decide = false;
            bool cancel = false;
            SelectedAchievementsItem selectedItem = selectedAchievementsItem;
            int selectedIndex = this.achievementsSelectedIndex;

            // キー
            if (Input.Keyboard != null)
            {
                if (Input.Keyboard.Keys[Mirai.Common.Input.Key.Up])
                {
                    if (!keyPressed)
                    {
                        up = true;
                    }
                    hit = true;
                }
                else if (Input.Keyboard.Keys[Mirai.Common.Input.Key.Down])
                {
                    if (!keyPressed)
                    {
                        down = true;
                    }
                    hit = true;
                }
                else if (Input.Keyboard.Keys[Mirai.Common.Input.Key.Left])
                {
                    if (!keyPressed)
                    {
                        left = true;
                    }
                    hit = true;
                }
                else if (Input.Keyboard.Keys[Mirai.Common.Input.Key.Right])
                {
                    if (!keyPressed)
                    {
                        right = true;
                    }
                    hit = true;
                }
                else if (Input.Keyboard.Keys[Mirai.Common.Input.Key.Space] || Input.Keyboard.Keys[Mirai.Common.Input.Key.Return])
                {
                    if (!keyPressed)
                    {
                        decide = true;
                    }
                    hit = true;
                }
                else if (Input.Keyboard.Keys[Mirai.Common.Input.Key.Escape])
                {
                    if (!keyPressed)
                    {
                        cancel = true;
                    }
                    hit = true;
                }
            }
            if (Input.Gamepads != null)
            {
                foreach (var gamepad in Input.Gamepads)
                {
                    if (gamepad.Y < -0.6f || gamepad.Y1 < -0.6f || gamepad.YD < -0.6f)
                    {
                        if (!keyPressed)
                        {
                            up = true;
                        }
                        hit = true;
                    }
                    else if (gamepad.Y > 0.6f || gamepad.Y1 > 0.6f || gamepad.YD > 0.6f)
                    {
                        if (!keyPressed)
                        {
                            down = true;
                        }
                        hit = true;
                    }
                    else if (gamepad.X < -0.6f || gamepad.X1 < -0.6f || gamepad.XD < -0.6f)
                    {
                        if (!keyPressed)
                        {
                            left = true;
                        }
                        hit = true;
                    }
                    else if (gamepad.X > 0.6f || gamepad.X1 > 0.6f || gamepad.XD > 0.6f)
                    {
                        if (!keyPressed)
                        {
                            right = true;
                        }
                        hit = true;
                    }
                    else if (gamepad.Button1)
                    {
                        if (!keyPressed)
                        {
                            if (Data.SaveDataLibrary.CurrentSystemData.Language == Data.LanguageType.English)
                            {
                                decide = true;
                            }
                            else
                            {
                                cancel = true;
                            }
                        }
                        hit = true;
                    }
                    else if (gamepad.Button2)
                    {
                        if (!keyPressed)
                        {
                            if (Data.SaveDataLibrary.CurrentSystemData.Language == Data.LanguageType.English)
                            {
                                cancel = true;
                            }
                            else
                            {
                                decide = true;
                            }
                        }
                        hit = true;
                    }
                }
            }

            // マウス
            if (Input.Mouse != null)
            {
                // マウスボタン
                if (Input.Mouse.ButtonLeft)
                {
                    if (!keyPressed)
                    {
                        // Clicking a tile selects it through the locals. The nested loops check
                        // each cell path in row-major order.
                        for (int j = 0; j < 4; j++)
                        {
                            for (int i = 0; i < 4; i++)
                            {
                                int index = j * 4 + i;
                                if (guiAchievementsRenderer.IsHitTest(string.Format("root/row_{0}/col_{1}/background", j, i), Input.Mouse.X, Input.Mouse.Y))
                                {
                                    selectedIndex = index;
                                    selectedItem = SelectedAchievementsItem.Achievement;
                                    decide = true;
                                    break;
                                }
                            }
                        }
                        // The Back button sets the field too, so the decide branch below leaves
                        // the screen in the same call.
                        if (guiAchievementsRenderer.IsHitTest("root/row_controls/back/background", Input.Mouse.X, Input.Mouse.Y))
                        {
                            selectedAchievementsItem = SelectedAchievementsItem.Back;
                            selectedItem = SelectedAchievementsItem.Back;
                            decide = true;
                        }
                    }
                    hit = true;
                }
            }

            // タッチ
            if (Input.Touch != null)
            {
                foreach (var touch in Input.Touch)
                {
                    if (touch.Target == Mirai.Common.Input.TouchTarget.Left)
                    {
                        if (!keyPressed)
                        {
                            for (int j = 0; j < 4; j++)
                            {
                                for (int i = 0; i < 4; i++)
                                {
                                    int index = j * 4 + i;
                                    if (guiAchievementsRenderer.IsHitTest(string.Format("root/row_{0}/col_{1}/background", j, i), touch.X, touch.Y))
                                    {
                                        selectedIndex = index;
                                        selectedItem = SelectedAchievementsItem.Achievement;
                                        decide = true;
                                        break;
                                    }
                                }
                            }
                            if (guiAchievementsRenderer.IsHitTest("root/row_controls/back/background", touch.X, touch.Y))
                            {
                                selectedAchievementsItem = SelectedAchievementsItem.Back;
                                selectedItem = SelectedAchievementsItem.Back;
                                decide = true;
                            }
                        }
                        hit = true;
                    }
                }
            }

            // Grid moves clamp at the edges: column 0 on left and column 3 on right keep the
            // index. Index 7 (row 1, column 3) stays 7 on right and becomes 6 on left. From -1,
            // any direction picks tile 0.
            if (left)
            {
                if (selectedAchievementsItem == SelectedAchievementsItem.Achievement)
                {
                    if (selectedIndex == -1)
                    {
                        selectedIndex = 0;
                    }
                    else
                    {
                        int j = achievementsSelectedIndex / 4;
                        int i = achievementsSelectedIndex % 4;
                        if (i > 0)
                        {
                            i--;                            
                        }
                        selectedIndex = j * 4 + i;
                    }
                }
            }
            else if (right)
            {
                if (selectedAchievementsItem == SelectedAchievementsItem.Achievement)
                {
                    if (selectedIndex == -1)
                    {
                        selectedIndex = 0;
                    }
                    else
                    {
                        int j = achievementsSelectedIndex / 4;
                        int i = achievementsSelectedIndex % 4;
                        if (i < 3)
                        {
                            i++;
                        }
                        selectedIndex = j * 4 + i;
                    }
                }
            }
            else if (up)
            {
                // Up clamps at row 0. Up from Back returns to the grid at the last selected tile,
                // because the index was kept.
                if (selectedAchievementsItem == SelectedAchievementsItem.Achievement)
                {
                    if (selectedIndex == -1)
                    {
                        selectedIndex = 0;
                    }
                    else
                    {
                        int j = achievementsSelectedIndex / 4;
                        int i = achievementsSelectedIndex % 4;
                        if (j > 0)
                        {
                            j--;
                        }
                        selectedIndex = j * 4 + i;
                    }
                }
                else if (selectedAchievementsItem == SelectedAchievementsItem.Back)
                {
                    selectedItem = SelectedAchievementsItem.Achievement;
                }
            }
            else if (down)
            {
                // Down moves one row, and from row 3 it moves focus to Back while keeping the
                // index. Index 13, for example, goes to Back, and up returns to 13.
                if (selectedAchievementsItem == SelectedAchievementsItem.Achievement)
                {
                    if (selectedIndex == -1)
                    {
                        selectedIndex = 0;
                    }
                    else
                    {
                        int j = achievementsSelectedIndex / 4;
                        int i = achievementsSelectedIndex % 4;
                        if (j < 3)
                        {
                            j++;
                            selectedIndex = j * 4 + i;
                        }
                        else
                        {
                            selectedItem = SelectedAchievementsItem.Back;
                        }
                    }
                }
            }
            else if (decide)
            {
                // Confirm only acts on Back. A tile needs no confirm, because its description
                // appears as soon as it is selected.
                switch (selectedAchievementsItem)
                {
                    case SelectedAchievementsItem.Back:
                        Audio.SetSFXParameters(Audio.PlaySFX(Resources["sfx/menu_cancel.sfx"], false));
                        keyPressed = true;
                        DoAchievementsBack();
                        return false;
                }
            }
            else if (cancel)
            {
                Audio.SetSFXParameters(Audio.PlaySFX(Resources["sfx/menu_cancel.sfx"], false));
                keyPressed = true;
                DoAchievementsBack();
                return false;
            }

            keyPressed = hit;

            // On any change the description follows the selection: the text for the selected
            // index, or empty while Back is focused.
            if (selectedAchievementsItem != selectedItem
            || achievementsSelectedIndex != selectedIndex)
            {
                Audio.SetSFXParameters(Audio.PlaySFX(Resources["sfx/menu_sel.sfx"], false));
                selectedAchievementsItem = selectedItem;
                this.achievementsSelectedIndex = selectedIndex;
                if (selectedAchievementsItem == SelectedAchievementsItem.Achievement)
                {
                    this.textRenderer.TextEntries[0].Text = this.AchievementsTask.GetAchievementString(this.achievementsSelectedIndex);
                }
                else
                {
                    this.textRenderer.TextEntries[0].Text = "";
                }
            }
            return true;
        }

        /// <summary>
        /// 実績表示処理を実行します。
        /// </summary>
        /// <returns>Update対象かどうか。</returns>
        private bool RunGUIAchievements()
        {
            // Only the selected tile fades toward 0.9, and only while focus is in the grid; every
            // other tile fades to 0. With index -1, all tiles fade out.
            for (int i = 0; i < 16; i++)
            {
                if (this.achievementsSelectedIndex == i
                    && this.selectedAchievementsItem == SelectedAchievementsItem.Achievement)
                {
                    this.guiAchievementsItemBackgrounds[i].LocalA += alphaChangeRate;
                    if (this.guiAchievementsItemBackgrounds[i].LocalA >= selectedAlpha)
                    {
                        this.guiAchievementsItemBackgrounds[i].LocalA = selectedAlpha;
                    }
                }
                else
                {
                    this.guiAchievementsItemBackgrounds[i].LocalA -= alphaChangeRate;
                    if (this.guiAchievementsItemBackgrounds[i].LocalA <= 0)
                    {
                        this.guiAchievementsItemBackgrounds[i].LocalA = 0;
                    }
                }
            }

            // The Back highlight uses the same 0.05 step, clamped between 0 and 0.9.
            if (this.selectedAchievementsItem == SelectedAchievementsItem.Back)
            {
                this.guiAchievementsBackBackground.LocalA += alphaChangeRate;
                if (this.guiAchievementsBackBackground.LocalA >= selectedAlpha)
                {
                    this.guiAchievementsBackBackground.LocalA = selectedAlpha;
                }
            }
            else
            {
                this.guiAchievementsBackBackground.LocalA -= alphaChangeRate;
                if (this.guiAchievementsBackBackground.LocalA <= 0)
                {
                    this.guiAchievementsBackBackground.LocalA = 0;
                }
            }
            return this.runningGUIAchievements;
        }

        /// <summary>
        /// セーブ/読込入力更新を実行します。
        /// </summary>
        /// <returns>継続するかどうか。</returns>
        private bool RunInputSave()
        {
            // Handles the 4x4 slot grid plus a controls row with SaveLoad and Back. Edge detection
            // and button roles match the other input tasks.
            bool hit = false;
            bool left = false;
            bool right = false;
            bool up = false;
            bool down = false;
            bool decide = false;
            bool cancel = false;
            SelectedSaveItem selectedItem = selectedSaveItem;
            int selectedIndex = this.saveSelectedIndex;

            // キー
            if (Input.Keyboard != null)
            {
                if (Input.Keyboard.Keys[Mirai.Common.Input.Key.Up])
                {
                    if (!keyPressed)
                    {
                        up = true;
                    }
                    hit = true;
                }
                else if (Input.Keyboard.Keys[Mirai.Common.Input.Key.Down])
                {
                    if (!keyPressed)
                    {
                        down = true;
                    }
                    hit = true;
                }
                else if (Input.Keyboard.Keys[Mirai.Common.Input.Key.Left])
                {
                    if (!keyPressed)
                    {
                        left = true;
                    }
                    hit = true;
                }
                else if (Input.Keyboard.Keys[Mirai.Common.Input.Key.Right])
                {
                    if (!keyPressed)
                    {
                        right = true;
                    }
                    hit = true;
                }
                else if (Input.Keyboard.Keys[Mirai.Common.Input.Key.Space] || Input.Keyboard.Keys[Mirai.Common.Input.Key.Return])
                {
                    if (!keyPressed)
                    {
                        decide = true;
                    }
                    hit = true;
                }
                else if (Input.Keyboard.Keys[Mirai.Common.Input.Key.Escape])
                {
                    if (!keyPressed)
                    {
                        cancel = true;
                    }
                    hit = true;
                }
            }
            if (Input.Gamepads != null)
            {
                foreach (var gamepad in Input.Gamepads)
                {
                    if (gamepad.Y < -0.6f || gamepad.Y1 < -0.6f || gamepad.YD < -0.6f)
                    {
                        if (!keyPressed)
                        {
                            up = true;
                        }
                        hit = true;
                    }
                    else if (gamepad.Y > 0.6f || gamepad.Y1 > 0.6f || gamepad.YD > 0.6f)
                    {
                        if (!keyPressed)
                        {
                            down = true;
                        }
                        hit = true;
                    }
                    else if (gamepad.X < -0.6f || gamepad.X1 < -0.6f || gamepad.XD < -0.6f)
                    {
                        if (!keyPressed)
                        {
                            left = true;
                        }
                        hit = true;
                    }
                    else if (gamepad.X > 0.6f || gamepad.X1 > 0.6f || gamepad.XD > 0.6f)
                    {
                        if (!keyPressed)
                        {
                            right = true;
                        }
                        hit = true;
                    }
                    else if (gamepad.Button1)
                    {
                        if (!keyPressed)
                        {
                            if (Data.SaveDataLibrary.CurrentSystemData.Language == Data.LanguageType.English)
                            {
                                decide = true;
                            }
                            else
                            {
                                cancel = true;
                            }
                        }
                        hit = true;
                    }
                    else if (gamepad.Button2)
                    {
                        if (!keyPressed)
                        {
                            if (Data.SaveDataLibrary.CurrentSystemData.Language == Data.LanguageType.English)
                            {
                                cancel = true;
                            }
                            else
                            {
                                decide = true;
                            }
                        }
                        hit = true;
                    }
                }
            }

            // マウス
            if (Input.Mouse != null)
            {
                // マウスボタン
                if (Input.Mouse.ButtonLeft)
                {
                    if (!keyPressed)
                    {
                        for (int j = 0; j < 4; j++)
                        {
                            for (int i = 0; i < 4; i++)
                            {
                                int index = j * 4 + i;
                                if (guiSaveRenderer.IsHitTest(string.Format("root/row_{0}/col_{1}/background", j, i), Input.Mouse.X, Input.Mouse.Y))
                                {
                                    // In save mode a click on slot 0 only breaks the inner loop,
                                    // before anything is selected, so the click selects no slot.
                                    if (saveLoadType != SaveLoadType.Load)
                                    {
                                        // Newgameはセーブできないので場合分け
                                        if (index <= 0)
                                        {
                                            break;
                                        }
                                    }
                                    
                                    // A slot click sets the field and the local to Item and sets
                                    // decide. The decide branch then moves focus to SaveLoad, so
                                    // one click selects a slot and focuses the confirm button.
                                    selectedIndex = index;
                                    saveSelectedIndex = index;
                                    selectedSaveItem = SelectedSaveItem.Item;
                                    selectedItem = SelectedSaveItem.Item;
                                    decide = true;
                                    break;
                                }
                            }
                        }
                        // The SaveLoad button is hit-tested through the save node's background in
                        // both modes. It only responds once a slot has been chosen.
                        if (guiSaveRenderer.IsHitTest("root/row_controls/save/background", Input.Mouse.X, Input.Mouse.Y))
                        {
                            if (saveSelectedIndex != -1)
                            {
                                selectedSaveItem = SelectedSaveItem.SaveLoad;
                                selectedItem = SelectedSaveItem.SaveLoad;
                                decide = true;
                            }
                        }
                        else if (guiSaveRenderer.IsHitTest("root/row_controls/back/background", Input.Mouse.X, Input.Mouse.Y))
                        {
                            selectedSaveItem = SelectedSaveItem.Back;
                            selectedItem = SelectedSaveItem.Back;
                            decide = true;
                        }
                    }
                    hit = true;
                }
            }

            // タッチ
            if (Input.Touch != null)
            {
                foreach (var touch in Input.Touch)
                {
                    if (touch.Target == Mirai.Common.Input.TouchTarget.Left)
                    {
                        if (!keyPressed)
                        {
                            for (int j = 0; j < 4; j++)
                            {
                                for (int i = 0; i < 4; i++)
                                {
                                    int index = j * 4 + i;
                                    if (guiSaveRenderer.IsHitTest(string.Format("root/row_{0}/col_{1}/background", j, i), touch.X, touch.Y))
                                    {
                                        if (saveLoadType != SaveLoadType.Load)
                                        {
                                            // Newgameはセーブできないので場合分け
                                            if (index <= 0)
                                            {
                                                break;
                                            }
                                        }
                                        
                                        selectedIndex = index;
                                        saveSelectedIndex = index;
                                        selectedSaveItem = SelectedSaveItem.Item;
                                        selectedItem = SelectedSaveItem.Item;
                                        decide = true;
                                        break;
                                    }
                                }
                            }
                            if (guiSaveRenderer.IsHitTest("root/row_controls/save/background", touch.X, touch.Y))
                            {
                                if (saveSelectedIndex != -1)
                                {
                                    selectedSaveItem = SelectedSaveItem.SaveLoad;
                                    selectedItem = SelectedSaveItem.SaveLoad;
                                    decide = true;
                                }
                            }
                            else if (guiSaveRenderer.IsHitTest("root/row_controls/back/background", touch.X, touch.Y))
                            {
                                selectedSaveItem = SelectedSaveItem.Back;
                                selectedItem = SelectedSaveItem.Back;
                                decide = true;
                            }
                        }
                        hit = true;
                    }
                }
            }

            // With no slot selected, a horizontal key picks slot 1 in save mode and slot 0 in load
            // mode. Otherwise the column moves, clamped at the grid edges. In the controls row,
            // left moves from Back to SaveLoad.
            if (left)
            {
                switch (selectedSaveItem)
                {
                    case SelectedSaveItem.Item:
                        if (selectedIndex == -1)
                        {
                            if (saveLoadType == SaveLoadType.Save)
                            {
                                selectedIndex = 1;
                            }
                            else
                            {
                                selectedIndex = 0;
                            }
                        }
                        else
                        {
                            int j = saveSelectedIndex / 4;
                            int i = saveSelectedIndex % 4;
                            if (i > 0)
                            {
                                i--;
                            }
                            selectedIndex = j * 4 + i;
                        }
                        break;
                    case SelectedSaveItem.Back:
                        selectedItem = SelectedSaveItem.SaveLoad;
                        break;
                }
            }
            else if (right)
            {
                // Right mirrors left: the column moves and clamps at 3, and SaveLoad moves to
                // Back.
                switch (selectedSaveItem)
                {
                    case SelectedSaveItem.Item:
                        if (selectedIndex == -1)
                        {
                            if (saveLoadType == SaveLoadType.Save)
                            {
                                selectedIndex = 1;
                            }
                            else
                            {
                                selectedIndex = 0;
                            }
                        }
                        else
                        {
                            int j = saveSelectedIndex / 4;
                            int i = saveSelectedIndex % 4;
                            if (i < 3)
                            {
                                i++;
                            }
                            selectedIndex = j * 4 + i;
                        }
                        break;
                    case SelectedSaveItem.SaveLoad:
                        selectedItem = SelectedSaveItem.Back;
                        break;
                }
            }
            else if (up)
            {
                // Up from -1 picks slot 4 in save mode and slot 0 in load mode. Inside the grid it
                // clamps at row 0.
                switch (selectedSaveItem)
                {
                    case SelectedSaveItem.Item:
                        if (selectedIndex == -1)
                        {
                            if (saveLoadType == SaveLoadType.Save)
                            {
                                selectedIndex = 4;
                            }
                            else
                            {
                                selectedIndex = 0;
                            }
                        }
                        else
                        {
                            int j = saveSelectedIndex / 4;
                            int i = saveSelectedIndex % 4;
                            if (j > 0)
                            {
                                j--;
                            }
                            selectedIndex = j * 4 + i;
                        }
                        break;
                    // Up from Back re-enters row 3 at column 2 or 3, since the column is raised to
                    // at least 2. A previous slot in column 1 gives 14, and one in column 3 gives
                    // 15.
                    case SelectedSaveItem.Back:
                        selectedItem = SelectedSaveItem.Item;
                        selectedIndex = 3 * 4 + Math.Max(2, saveSelectedIndex % 4);
                        break;
                    // Up from SaveLoad re-enters row 3 at columns 0 to 2, with column 3 mapped to
                    // 1. Slot 7 (column 3) gives 13, and slot 12 (column 0) gives 12.
                    case SelectedSaveItem.SaveLoad:
                        selectedItem = SelectedSaveItem.Item;
                        selectedIndex = 3 * 4 + (2 < saveSelectedIndex % 4 ? 1 : saveSelectedIndex % 4);
                        break;
                }
            }
            else if (down)
            {
                switch (selectedSaveItem)
                {
                    case SelectedSaveItem.Item:
                        if (selectedIndex == -1)
                        {
                            if (saveLoadType == SaveLoadType.Save)
                            {
                                selectedIndex = 4;
                            }
                            else
                            {
                                selectedIndex = 0;
                            }
                        }
                        else
                        {
                            // From row 3, columns 0 and 1 go down to SaveLoad and columns 2 and 3
                            // go to Back, roughly mirroring the up mapping.
                            int j = saveSelectedIndex / 4;
                            int i = saveSelectedIndex % 4;
                            if (j < 3)
                            {
                                j++;
                                selectedIndex = j * 4 + i;
                            }
                            else if (i < 2)
                            {
                                selectedItem = SelectedSaveItem.SaveLoad;
                            }
                            else
                            {
                                selectedItem = SelectedSaveItem.Back;
                            }
                        }
                        break;
                }
            }
            else if (decide)
            {
                // 決定
                switch (selectedSaveItem)
                {
                    // Confirming a slot moves focus to the SaveLoad button instead of acting, so
                    // saving or loading always takes a second confirm.
                    case SelectedSaveItem.Item:
                        selectedItem = SelectedSaveItem.SaveLoad;
                        break;
                    case SelectedSaveItem.Back:
                        Audio.SetSFXParameters(Audio.PlaySFX(Resources["sfx/menu_cancel.sfx"], false));
                        keyPressed = true;
                        DoSaveLoadBack();
                        return false;
                    case SelectedSaveItem.SaveLoad:
                        Audio.SetSFXParameters(Audio.PlaySFX(Resources["sfx/menu_cancel.sfx"], false));
                        // Saving keeps the screen open and refreshes the labels. A successful load
                        // ends this task, while a refused one (empty slot or none chosen) keeps it
                        // running.
                        if (saveLoadType == SaveLoadType.Save)
                        {
                            DoSave();
                        }
                        else
                        {
                            if (DoLoad())
                            {
                                return false;
                            }
                        }
                        break;
                }
            }
            else if (cancel)
            {
                // Cancel on a slot leaves the screen; cancel on a control only returns focus to
                // the grid.
                switch (selectedSaveItem)
                {
                    case SelectedSaveItem.Item:
                        Audio.SetSFXParameters(Audio.PlaySFX(Resources["sfx/menu_cancel.sfx"], false));
                        keyPressed = true;
                        DoSaveLoadBack();
                        return false;
                    case SelectedSaveItem.SaveLoad:
                    case SelectedSaveItem.Back:
                        selectedItem = SelectedSaveItem.Item;
                        break;
                }
            }

            keyPressed = hit;

            if (selectedSaveItem != selectedItem
            || saveSelectedIndex != selectedIndex)
            {
                // In save mode a change is accepted only when the new index is above 0, so focus
                // cannot land on slot 0. Left from slot 1 computes 0 and is rejected, staying on
                // 1. While no slot is chosen the same rule also holds back control changes.
                if (saveLoadType == SaveLoadType.Load || selectedIndex > 0)
                {
                    Audio.SetSFXParameters(Audio.PlaySFX(Resources["sfx/menu_sel.sfx"], false));
                    selectedSaveItem = selectedItem;
                    this.saveSelectedIndex = selectedIndex;
                }
            }
            return true;
        }

        /// <summary>
        /// セーブ/読込表示処理を実行します。
        /// </summary>
        /// <returns>Update対象かどうか。</returns>
        private bool RunGUISave()
        {
            // Same fade scheme as the achievements grid. The chosen slot stays lit even while
            // focus is on a control button.
            for (int i = 0; i < 16; i++)
            {
                if (this.saveSelectedIndex == i)
                {
                    this.guiSaveItemBackgrounds[i].LocalA += alphaChangeRate;
                    if (this.guiSaveItemBackgrounds[i].LocalA >= selectedAlpha)
                    {
                        this.guiSaveItemBackgrounds[i].LocalA = selectedAlpha;
                    }
                }
                else
                {
                    this.guiSaveItemBackgrounds[i].LocalA -= alphaChangeRate;
                    if (this.guiSaveItemBackgrounds[i].LocalA <= 0)
                    {
                        this.guiSaveItemBackgrounds[i].LocalA = 0;
                    }
                }
            }

            // The SaveLoad control is highlighted through the save background in both modes.
            if (this.selectedSaveItem == SelectedSaveItem.SaveLoad)
            {
                this.guiSaveSaveBackground.LocalA += alphaChangeRate;
                if (this.guiSaveSaveBackground.LocalA >= selectedAlpha)
                {
                    this.guiSaveSaveBackground.LocalA = selectedAlpha;
                }
            }
            else
            {
                this.guiSaveSaveBackground.LocalA -= alphaChangeRate;
                if (this.guiSaveSaveBackground.LocalA <= 0)
                {
                    this.guiSaveSaveBackground.LocalA = 0;
                }
            }

            if (this.selectedSaveItem == SelectedSaveItem.Back)
            {
                this.guiSaveBackBackground.LocalA += alphaChangeRate;
                if (this.guiSaveBackBackground.LocalA >= selectedAlpha)
                {
                    this.guiSaveBackBackground.LocalA = selectedAlpha;
                }
            }
            else
            {
                this.guiSaveBackBackground.LocalA -= alphaChangeRate;
                if (this.guiSaveBackBackground.LocalA <= 0)
                {
                    this.guiSaveBackBackground.LocalA = 0;
                }
            }

            return this.runningGUISave;
        }

        /// <summary>
        /// セーブロードから戻る。
        /// </summary>
        private void DoSaveLoadBack()
        {
            // Stops RunGUISave and restores the list renderers at once. The dark curtain then
            // fades out before the input and display tasks of whichever list runType names are
            // restarted.
            this.runningGUISave = false;
            Graphics.RemoveRenderer(this.guiSaveRenderer);
            Graphics.RemoveRenderer(this.textRenderer);
            Graphics.AddRenderer(this.guiTopRenderer);
            Graphics.AddRenderer(this.guiCenterRenderer);
            Graphics.AddRenderer(this.guiBottomRenderer);
            Graphics.AddRenderer(this.textUpdatesRenderer);
            FadeOutDarkCurtain(() =>
            {
                if (runType == RunType.Title)
                {
                    this.runningGUITitle = true;
                    AddTask(RunInputTitle);
                    AddTask(RunGUITitle);
                }
                else
                {
                    this.runningGUIMenu = true;
                    AddTask(RunInputMenu);
                    AddTask(RunGUIMenu);
                }
            });
        }

        /// <summary>
        /// 追加要素から戻る。
        /// </summary>
        private void DoExtrasBack()
        {
            // Unlike the other Back methods there is no curtain fade here, so the list tasks
            // restart immediately.
            this.runningGUIExtras = false;
            Graphics.RemoveRenderer(this.guiExtrasRenderer);
            Graphics.AddRenderer(this.guiTopRenderer);
            Graphics.AddRenderer(this.guiCenterRenderer);
            Graphics.AddRenderer(this.guiBottomRenderer);
            Graphics.AddRenderer(textUpdatesRenderer);

            if (runType == RunType.Title)
            {
                this.runningGUITitle = true;
                AddTask(RunInputTitle);
                AddTask(RunGUITitle);
            }
            else
            {
                this.runningGUIMenu = true;
                AddTask(RunInputMenu);
                AddTask(RunGUIMenu);
            }
        }

        /// <summary>
        /// 実績から戻る。
        /// </summary>
        private void DoAchievementsBack()
        {
            // Mirrors DoSaveLoadBack for the achievements screen, including the curtain fade
            // before the list tasks resume.
            this.runningGUIAchievements = false;
            Graphics.RemoveRenderer(this.guiAchievementsRenderer);
            Graphics.RemoveRenderer(this.textRenderer);
            Graphics.AddRenderer(this.guiTopRenderer);
            Graphics.AddRenderer(this.guiCenterRenderer);
            Graphics.AddRenderer(this.guiBottomRenderer);
            Graphics.AddRenderer(this.textUpdatesRenderer);
            FadeOutDarkCurtain(() =>
            {
                if (runType == RunType.Title)
                {
                    this.runningGUITitle = true;
                    AddTask(RunInputTitle);
                    AddTask(RunGUITitle);
                }
                else
                {
                    this.runningGUIMenu = true;
                    AddTask(RunInputMenu);
                    AddTask(RunGUIMenu);
                }
            });
        }

        /// <summary>
        /// 保存されているセーブファイルを更新します。
        /// </summary>
        private void DoSave()
        {
            // Guards the grid range 0 to 15. The input checks keep save mode away from slot 0.
            if (saveSelectedIndex < 0 || saveSelectedIndex > 15)
            {
                return;
            }
            // Writes the current play state into the chosen slot, overwriting whatever the slot
            // held.
            Data.SaveDataLibrary.Save(saveSelectedIndex);
            // Labels are rebuilt from the library, so the overwritten slot shows its new date,
            // time and place.
            this.textRenderer.TextEntries.Clear();
            for (int i = 0; i < 16; i++)
            {
                InitializeSaveLabel(i);
            }
        }

        /// <summary>
        /// 読込を行います。
        /// </summary>
        /// <returns>読込が行われるかどうか。</returns>
        private bool DoLoad()
        {
            if (saveSelectedIndex < 0 || saveSelectedIndex > 15)
            {
                return false;
            }
            // Slot 0 starts fresh data instead of loading. An empty slot returns false and keeps
            // the grid open.
            if (saveSelectedIndex == 0)
            {
                Data.SaveDataLibrary.CurrentData.Initialize();
            }
            else if (Data.SaveDataLibrary.SavedLibrary[saveSelectedIndex] != null)
            {
                Data.SaveDataLibrary.Load(saveSelectedIndex);
            }
            else
            {
                return false;
            }
            // After a load the auto-save is refreshed and the part to resume is read from the
            // loaded CurrentPartID. The rest follows ContinueGame's fade-out path.
            Data.SaveDataLibrary.AutoSave();
            this.runningGUISave = false;
            this.SelectedPart = GameObjects.Parts.PartTranslator.GetPart(Data.SaveDataLibrary.CurrentData.CurrentPartID);

            FadeOutBGM();
            Fader.FadeOut(1.5f, () =>
            {
                runningSnow = false;

                DestroyRenderers();

                Result = TitleResult.Start;
            });
            // True tells RunInputSave to end its task.
            return true;
        }
    }
}
