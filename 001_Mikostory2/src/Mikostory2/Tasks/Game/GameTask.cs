/*
 * Runs one play session: it owns the cast of characters and stages, builds its sub-tasks on the
 * first update, and drives the current story part, a menu with an abort-confirmation dialog, a
 * date label and a credits overlay. A constructor installs Initialize as the first update.
 * Initialize creates the camera, input, positional audio, subtitle, stage and talk-mark tasks and
 * the renderers, then loads the entry part through SetCurrentPart. Parts steer play by calling
 * ChangePart, SetCurrentStage, the audio helpers and the GameMode setter, which installs
 * UpdateAutomatic or UpdateManual as the per-frame update. Both share UpdateCommon, and through it
 * UpdateSystemInput, which drives the menu, the confirm dialog and the skip button and can end the
 * whole task.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Mikostory2.Data;
using Mikostory2.GameObjects;
using Mikostory2.GameObjects.Characters;
using Mikostory2.GameObjects.Parts;
using Mikostory2.GameObjects.Stages;
using Mikostory2.Tasks.System;
using Mirai.Common;
using Mirai.Common.Audio;
using Mirai.Common.Graphics;
using Mirai.Common.Input;
using Mirai.Common.Mathematics;
using Mirai.Common.System;
using Mirai.Common.Util;

namespace Mikostory2.Tasks.Game
{
    public class GameTask : BaseTask
    {
        /// <summary>
        /// Each character is created once in SetupObjects and handed this task, so parts and stages
        /// can compare against these fields by reference.
        /// </summary>
        public CharacterKaede Kaede;
        public CharacterSanae Sanae;
        public CharacterYuu Yuu;
        public CharacterTsukasaF TsukasaF;
        public CharacterTsukasaM TsukasaM;
        public CharacterHonoka Honoka;
        public CharacterTama Tama;
        public CharacterKiki Kiki;
        public CharacterYuka Yuka;
        public CharacterAmi Ami;
        public CharacterNull Null;
        /// <summary>
        /// Yields all eleven character fields in a fixed order, including Null, on every
        /// enumeration. The order decides which character is updated first in UpdateCommon.
        /// </summary>
        public IEnumerable<Character> Characters {
            get {
                yield return Kaede;
                yield return Sanae;
                yield return Yuu;
                yield return TsukasaF;
                yield return TsukasaM;
                yield return Honoka;
                yield return Tama;
                yield return Kiki;
                yield return Yuka;
                yield return Ami;
                yield return Null;
            }
        }

        /// <summary>
        /// Stage instances built once in SetupObjects; the one on screen is chosen with
        /// SetCurrentStage.
        /// </summary>
        public StageDormitory Dormitory;
        public StageDormitoryArea DormitoryArea;
        public StageForestA ForestA;
        public StageForestB ForestB;
        public StageSchool School;
        public StageSchoolArea SchoolArea;
        public StageVillage Village;
        /// <summary>
        /// Read from the stage task, so it is only usable after Initialize has created that task.
        /// </summary>
        public Stage CurrentStage {
            get {
                return stageTask.CurrentStage;
            }
        }
        /// <summary>
        /// Yields the seven stage fields in declaration order on each enumeration.
        /// </summary>
        public IEnumerable<Stage> Stages {
            get {
                yield return Dormitory;
                yield return DormitoryArea;
                yield return ForestA;
                yield return ForestB;
                yield return School;
                yield return SchoolArea;
                yield return Village;
            }
        }

        /// <summary>
        /// Type of the part loaded by Initialize; it must be a Part with a constructor taking this
        /// GameTask.
        /// </summary>
        private Type entryPartType;
        /// <summary>
        /// Part being played; SetCurrentPart destroys it before replacing it, and it is null after
        /// End.
        /// </summary>
        private Part currentPart;
        /// <summary>
        /// Backing value for GameMode; the constructor sets it directly, so the setter's side
        /// effects do not run until a part assigns GameMode.
        /// </summary>
        private GameMode gameMode;
        private SubtitlesTask subtitlesTask;
        private ManualInputTask inputTask;
        private PositionalAudioTask audioTask;
        private StageTask stageTask;
        private CameraTask cameraTask;
        private TalkMarkTask talkMarkTask;
        private LoadingTask loadingTask;
        private FaderTask faderTask;
        /// <summary>
        /// Exposed so parts and the menu code can read and set the screen fade; SetTasks must be
        /// called before the first update, because UpdateSystemInput reads its Opacity every frame.
        /// </summary>
        public FaderTask Fader {
            get {
                return faderTask;
            }
        }
        /// <summary>
        /// GUI pieces created in Initialize; the sprite backgrounds start fully transparent and
        /// fade in while hovered.
        /// </summary>
        private GUIRenderer menuRenderer;
        private Mirai.Common.GUI.GUIItemSprite menuBackgroundItem;
        private Mirai.Common.GUI.GUIItemSprite skipBackgroundItem;
        private Mirai.Common.GUI.GUIItem skipRootItem;
        private CurtainRenderer menuDimRenderer;
        private GUIRenderer confirmRenderer;
        private Mirai.Common.GUI.GUIItemSprite confirmYesBackgroundItem;
        private Mirai.Common.GUI.GUIItemSprite confirmNoBackgroundItem;
        private GUIRenderer dateRenderer;
        private GUIRenderer creditsRenderer;
        /// <summary>
        /// True while the abort-confirmation dialog is shown; UpdateSystemInput switches between
        /// its two branches on this flag.
        /// </summary>
        private bool displayMenu;
        /// <summary>
        /// Set by UpdateSystemInput for each frame the skip button is pressed; skipPartDo latches
        /// it so UpdateAutomatic calls SkipPart only once per press.
        /// </summary>
        private bool skipPart;
        private bool skipPartDo;
        /// <summary>
        /// Highlighted answer in the confirm dialog; None means nothing is chosen yet, and an OK
        /// press then does nothing.
        /// </summary>
        private enum ConfirmSelectType {
            None,
            Yes,
            No,
        }
        /// <summary>
        /// confirmSelectedType is the answer acted on; newConfirmSelectedType is the one chosen
        /// this frame, and a difference between them plays the selection sound.
        /// </summary>
        private ConfirmSelectType confirmSelectedType;
        private ConfirmSelectType newConfirmSelectedType;
        /// <summary>
        /// Whether any watched key, button or touch was held last frame, so each action fires only
        /// on the frame the input goes down, not while it is held.
        /// </summary>
        private bool keyPressed;
        public CameraTask Camera {
            get {
                return cameraTask;
            }
        }
        public SubtitlesTask Subtitles {
            get {
                return subtitlesTask;
            }
        }
        /// <summary>
        /// Reset to true by ChangePart and End; parts may clear it in between.
        /// </summary>
        public bool SoundsEnabled {get; set;}
        /// <summary>
        /// Abort is what the confirm dialog sets; the numbered values are left to the parts that
        /// finish the story.
        /// </summary>
        public enum EndTypeEnum {
            Abort = 0,
            Ending1 = 1,
            Ending2 = 2,
            Ending3 = 3,
            Ending4 = 4,
            Ending5 = 5,
            Ending6 = 6,
        }
        public EndTypeEnum EndType {get; set;}
        /// <summary>
        /// Reports whether the subtitle task currently has a voice line.
        /// </summary>
        public bool IsCurrentVoice {
            get {
                return subtitlesTask.IsCurrentVoice;
            }
        }
        /// <summary>
        /// Maps the subtitle task's speaker letter to a character by reference. 'T' matches both
        /// Tsukasa variants, Null never matches, and any other letter or no active voice returns
        /// false.
        /// </summary>
        public bool IsCurrentVoiceCharacter(Character character) {
            if(!IsCurrentVoice) {
                return false;
            }
            switch(subtitlesTask.CurrentVoiceCharacter) {
                case 'K':
                    return character == Kaede;
                case 'S':
                    return character == Sanae;
                case 'Y':
                    return character == Yuu;
                case 'T':
                    return character == TsukasaF || character == TsukasaM;
                case 'H':
                    return character == Honoka;
                case 'I':
                    return character == Kiki;
                case 'M':
                    return character == Tama;
                case 'A':
                    return character == Ami;
                case 'U':
                    return character == Yuka;
            }
            return false;
        }
        /// <summary>
        /// The base receives null, and Initialize is queued as the update function, so sub-tasks
        /// and renderers exist only after the first update. SetupObjects runs here, so the
        /// character and stage fields are usable straight after construction.
        /// </summary>
        public GameTask(Type entryPartType) : base(null) {
            this.entryPartType = entryPartType;
            gameMode = GameMode.Automatic;
            SetupObjects();
            UpdateFunction = this.Initialize;
            menuBackgroundItem = null;
            skipBackgroundItem = null;
            skipRootItem = null;
            EndType = EndTypeEnum.Abort;
            SoundsEnabled = true;
        }
        /// <summary>
        /// Clears credits and stops audio before the null check, so a null type still has those
        /// effects before throwing. The type is built with this task as its only constructor
        /// argument; Activator throws if no such constructor exists, and a non-Part type gives
        /// null, which makes SetCurrentPart just destroy the old part.
        /// </summary>
        public void ChangePart(Type nextPart) {
            SoundsEnabled = true;
            ClearCredits();
            StopAllAudio();
            if(nextPart == null) {
                throw new NotSupportedException("Use End() instead");
            }
            SetCurrentPart(Activator.CreateInstance(nextPart, new object[]{this}) as Part);
        }
        /// <summary>
        /// Must be called before the first update, because UpdateSystemInput reads the fader.
        /// </summary>
        public void SetTasks(LoadingTask loadingTask, FaderTask faderTask) {
            this.loadingTask = loadingTask;
            this.faderTask = faderTask;
        }
        /// <summary>
        /// Switches the stage and resets the camera when the stage task reports the change. The
        /// per-frame update is then replaced by a no-op, so nothing in UpdateCommon runs until the
        /// GameMode setter installs an update again.
        /// </summary>
        public void SetCurrentStage(Stage stage, StageTime time, IEnumerable<Character> characters) {
            stageTask.SetCurrentStage(stage, time, characters,
            // Stage changed callback
            delegate() {
                cameraTask.ResetCamera();
            });
            UpdateFunction = delegate{};
        }
        /// <summary>
        /// Characters are built before stages, so a stage constructor can already see the character
        /// fields.
        /// </summary>
        private void SetupObjects() {
            Kaede = new CharacterKaede(this);
            Sanae = new CharacterSanae(this);
            Yuu = new CharacterYuu(this);
            TsukasaF = new CharacterTsukasaF(this);
            TsukasaM = new CharacterTsukasaM(this);
            Honoka = new CharacterHonoka(this);
            Tama = new CharacterTama(this);
            Kiki = new CharacterKiki(this);
            Ami = new CharacterAmi(this);
            Yuka = new CharacterYuka(this);
            Null = new CharacterNull(this);
            
            Dormitory = new StageDormitory(this);
            DormitoryArea = new StageDormitoryArea(this);
            ForestA = new StageForestA(this);
            ForestB = new StageForestB(this);
            School = new StageSchool(this);
            SchoolArea = new StageSchoolArea(this);
            Village = new StageVillage(this);
        }
        /// <summary>
        /// Order matters here. The camera task must exist before the audio task takes its camera
        /// object. Stage, talk-mark and date renderer must exist before SetCurrentPart, which uses
        /// all three. The part is loaded last because it may start calling into any of them.
        /// </summary>
        private void Initialize() {
            // Add camera
            cameraTask = new CameraTask();
            AddTask(cameraTask);
            // Add manual input
            inputTask = new ManualInputTask();
            inputTask.Characters = Characters;
            AddTask(inputTask);
            // Add audio
            audioTask = new PositionalAudioTask();
            audioTask.CameraObject = cameraTask.CameraObject;
            AddTask(audioTask);
            // Add subtitles
            subtitlesTask = new SubtitlesTask();
            AddTask(subtitlesTask);
            
            // Add stages
            stageTask = new StageTask();
            AddTask(stageTask);
            
            // Add talk marks
            talkMarkTask = new TalkMarkTask(this);
            AddTask(talkMarkTask);
            
            // Add menu
            menuRenderer = Graphics.CreateGUIRenderer(Resources["gui/menu.gui"]);
            // Menu and date share the system GUI priority. The dim curtain is drawn at 201 and the
            // confirm dialog at 202, so the dialog sits above the dim.
            menuRenderer.Priority = LayerPriority.SystemGUIRendererPriority;
            menuBackgroundItem = menuRenderer.Hierarchy["root/button/background"] as Mirai.Common.GUI.GUIItemSprite;
            // Hover highlights and the skip group start hidden. UpdateCommon shows the skip group
            // only while the current part allows skipping.
            menuBackgroundItem.LocalA = 0;
            skipBackgroundItem = menuRenderer.Hierarchy["root/skip/background"] as Mirai.Common.GUI.GUIItemSprite;
            skipBackgroundItem.LocalA = 0;
            skipRootItem = menuRenderer.Hierarchy["root/skip"];
            skipRootItem.Enabled = false;
            Graphics.AddRenderer(menuRenderer);
            // Add date
            dateRenderer = Graphics.CreateTextRenderer(Resources["font/gothic_m.fnm"], Resources["font/gothic_m_0.tex"], Resources["font/gothic_m_1.tex"], Resources["font/gothic_m_2.tex"], Resources["font/gothic_m_3.tex"]);
            dateRenderer.Priority = LayerPriority.SystemGUIRendererPriority;
            Graphics.AddRenderer(dateRenderer);
            // Add credits
            creditsRenderer = Graphics.CreateTextRenderer(Resources["font/gothic_m.fnm"], Resources["font/gothic_m_0.tex"], Resources["font/gothic_m_1.tex"], Resources["font/gothic_m_2.tex"], Resources["font/gothic_m_3.tex"]);
            creditsRenderer.Priority = LayerPriority.CreditsRendererPriority;
            Graphics.AddRenderer(creditsRenderer);
            // Add menu dim
            menuDimRenderer = Graphics.CreateCurtainRenderer();
            menuDimRenderer.Priority = 201;
            // Alpha starts at 0, and UpdateSystemInput fades it in while the menu is open.
            menuDimRenderer.SetColor255(99, 106, 137, 0);
            // Add confirm menu
            confirmRenderer = Graphics.CreateGUIRenderer(Resources["gui/gui_confirm.gui"]);
            confirmRenderer.Priority = 202;
            confirmYesBackgroundItem = confirmRenderer.Hierarchy["root/yes/background"] as Mirai.Common.GUI.GUIItemSprite;
            confirmNoBackgroundItem = confirmRenderer.Hierarchy["root/no/background"] as Mirai.Common.GUI.GUIItemSprite;
            // Load first part
            SetCurrentPart(Activator.CreateInstance(entryPartType, new object[]{this}) as Part);
        }
        public void ResetSubtitles() {
            // Passing an empty voice name clears the current line, so IsCurrentVoice and the mouth
            // animation follow the new state.
            subtitlesTask.SetVoice("");
        }
        public void SetAdditionalTextEntry(TextRenderingEntry entry) {
            subtitlesTask.SetAdditionalTextEntry(entry);
        }
        /// <summary>
        /// The subtitle key is the resource file name without folder or extension, e.g.
        /// "voice/a01.wav" gives "a01". The returned handle is what SetAudioVolume and StopAudio
        /// take.
        /// </summary>
        public object PlayCharacterAudio(string resource, Character character) {
            subtitlesTask.SetVoice(Path.GetFileNameWithoutExtension(resource));
            return audioTask.AddAudioEntry(Resources[resource], character, false);
        }
        /// <summary>
        /// The coordinates are passed on in the same x, z, y order. The loop variant differs only
        /// in the last flag, which is true for looping.
        /// </summary>
        public object PlayFixedAudio(string resource, float x, float z, float y) {
            return audioTask.AddAudioEntry(Resources[resource], x, z, y, false);
        }
        public object LoopFixedAudio(string resource, float x, float z, float y) {
            return audioTask.AddAudioEntry(Resources[resource], x, z, y, true);
        }
        public void SetAudioVolume(object player, float volume) {
            audioTask.SetAudioVolume(player, volume);
        }
        public void StopAudio(object player) {
            audioTask.StopAudio(player);
        }
        public void StopAllAudio() {
            audioTask.StopAllAudio();
        }
        /// <summary>
        /// The old part is destroyed first, even when the new one is null; End uses that to drop
        /// the part. A non-null part records its ID in the save data and autosaves before it is
        /// initialized.
        /// </summary>
        public void SetCurrentPart(Part newPart) {
            if(currentPart != null) {
                currentPart.Destroy();
            }
            currentPart = newPart;
            if(currentPart == null) {
                return;
            }
            SaveDataLibrary.CurrentData.CurrentPartID = PartTranslator.GetPartID(newPart.GetType());
            SaveDataLibrary.AutoSave();
            
            talkMarkTask.ClearAdditionalPoints();
            // Parts that need resources get a polling task that returns true each time it runs
            // while the stage task is not ready. Once it is ready, it runs the callback and
            // returns false.
            currentPart.WaitForResourcesCallback = delegate(Action callback) {
                AddTask(delegate() {
                    if(!stageTask.Ready) {
                        return true;
                    }
                    callback();
                    return false;
                });
            };
            // The previous part's date label is removed, so at most one date entry exists and
            // UpdateCommon can read index 0.
            dateRenderer.TextEntries.Clear();
            TextRenderingEntry entry = null;
            int partID = PartTranslator.GetPartID(newPart.GetType());
            // The part's day is offset by 20 into December and wraps into January past 31. For
            // example, a day of 5 gives December 25, and a day of 14 gives 34, which becomes
            // January 3.
            int day = PartTranslator.GetDay(partID) + 20;
            int month = 12;
            int weekDay = PartTranslator.GetWeekDay(partID);
            if(day > 31) {
                day -= 31;
                month = 1;
            }
            if(SaveDataLibrary.CurrentSystemData.Language == LanguageType.English) {
                string weekDayString;
                // Weekday numbers 1 to 6 map to Tuesday through Sunday; 0 and any other value fall
                // to Monday.
                switch(weekDay) {
                    case 1:
                        weekDayString = "Tue";
                        break;
                    case 2:
                        weekDayString = "Wed";
                        break;
                    case 3:
                        weekDayString = "Thu";
                        break;
                    case 4:
                        weekDayString = "Fri";
                        break;
                    case 5:
                        weekDayString = "Sat";
                        break;
                    case 6:
                        weekDayString = "Sun";
                        break;
                    default:
                        weekDayString = "Mon";
                        break;
                }
                // Arguments are day, weekday and month, so the English form reads like "Wed, Dec
                // 25". The Japanese form below puts the month first, then the day, with the
                // weekday in brackets.
                entry = new TextRenderingEntry(string.Format("{1}, {2} {0}",
                    day, weekDayString, month == 12 ? "Dec" : "Jan"),
                    new PointF(0.0f, 0.0f),
                    120.0f,
                    TextRenderingAnchor.Center, TextRenderingAlign.Right);
            } else {
                string weekDayString;
                switch(weekDay) {
                    case 1:
                        weekDayString = "火";
                        break;
                    case 2:
                        weekDayString = "水";
                        break;
                    case 3:
                        weekDayString = "木";
                        break;
                    case 4:
                        weekDayString = "金";
                        break;
                    case 5:
                        weekDayString = "土";
                        break;
                    case 6:
                        weekDayString = "日";
                        break;
                    default:
                        weekDayString = "月";
                        break;
                }
                entry = new TextRenderingEntry(string.Format("{2}月{0}日（{1}）",
                    day, weekDayString, month),
                    new PointF(0.0f, 0.0f),
                    120.0f,
                    TextRenderingAnchor.Center, TextRenderingAlign.Right);
            }
            // The colour and size are fixed here, while UpdateCommon repositions the entry every
            // frame.
            entry.Red = 200.0f/255.0f;
            entry.Green = 205.0f/255.0f;
            entry.Blue = 232.0f/255.0f;
            entry.Alpha = 1.0f;
            entry.Size = 0.6f;
            dateRenderer.TextEntries.Add(entry);
            // The part is initialized only after the save, the resource callback and the date
            // label are in place.
            currentPart.Initialize();
        }
        /// <summary>
        /// Teardown order: credits and audio are cleared, an empty stage with no characters
        /// replaces the current one, and the part is destroyed. Each sub-task and renderer is then
        /// released before the base task ends.
        /// </summary>
        public override void End() {
            SoundsEnabled = true;
            ClearCredits();
            StopAllAudio();
            stageTask.SetCurrentStage(new NullStage(this), StageTime.Day, Enumerable.Empty<Character>(),
            delegate() {
            });
            SetCurrentPart(null);
            stageTask.End();
            inputTask.End();
            cameraTask.End();
            audioTask.End();
            subtitlesTask.End();
            talkMarkTask.End();
            Graphics.RemoveRenderer(menuRenderer);
            Graphics.RemoveRenderer(dateRenderer);
            Graphics.RemoveRenderer(confirmRenderer);
            Graphics.RemoveRenderer(menuDimRenderer);
            base.End();
        }
        public void ClearMarkPoints() {
            talkMarkTask.ClearAdditionalPoints();
        }
        public void AddMarkPoint(float x, float z, float y) {
            // Callers pass x, z, y while the vector is built as x, y, z, so the middle argument
            // becomes the vector's z.
            talkMarkTask.AddAdditionalPoint(new Vector3(x, y, z));
        }
        
        /// <summary>
        /// Automatic mode drops the player's input target and hides talk marks. Manual mode, and
        /// any other value, gives input to Kaede and shows talk marks. The matching update is
        /// installed as the per-frame function, which needs Initialize to have run first.
        /// </summary>
        public GameMode GameMode {
            get {
                return gameMode;
            }
            set {
                gameMode = value;
                switch(value) {
                    case GameMode.Automatic:
                        inputTask.TargetCharacter = null;
                        talkMarkTask.Enabled = false;
                        UpdateFunction = this.UpdateAutomatic;
                        break;
                    case GameMode.Manual:
                    default:
                        inputTask.TargetCharacter = Kaede;
                        talkMarkTask.Enabled = true;
                        UpdateFunction = this.UpdateManual;
                        break;
                }
            }
        }
        /// <summary>
        /// Shared per-frame step for both modes: it shows or hides the skip button for the current
        /// part, then updates the camera, every character, the stage, the speaking flags and the
        /// menu input, in that order.
        /// </summary>
        private void UpdateCommon() {
            if(currentPart != null) {
                skipRootItem.Enabled = currentPart.CanSkip();
            } else {
                skipRootItem.Enabled = false;
            }
            // Update camera
            cameraTask.UpdateCamera();
            // Update characters
            foreach(Character character in Characters) {
                character.Update();
            }
            // Update stages
            stageTask.UpdateCommon();
            // Update character mouths
            UpdateCharacterMouths();
            // Update menu
            UpdateSystemInput();
            
            // The date is pinned near a corner in a space where the shorter screen side is 720
            // units. A 1280x720 screen gives x = 1280 and location (635, 345). A 720x1280 screen
            // gives y = 1280 and location (355, 625).
            float x, y;
            if(dateRenderer != null && dateRenderer.TextEntries.Count > 0) {
                TextRenderingEntry entry = dateRenderer.TextEntries[0];
                if(Graphics.DeviceWidth >= Graphics.DeviceHeight) {
                    x = Graphics.DeviceWidth*720.0f/Graphics.DeviceHeight;
                    entry.Location = new PointF(x/2.0f-5.0f, 345.0f);
                } else {
                    y = Graphics.DeviceHeight*720.0f/Graphics.DeviceWidth;
                    entry.Location = new PointF(355.0f, y/2.0f-15.0f);
                }
            }
        }
        /// <summary>
        /// Each character's speaking flag is set from the voice currently on the subtitles.
        /// </summary>
        private void UpdateCharacterMouths() {
            foreach(Character character in Characters) {
                if(IsCurrentVoiceCharacter(character)) {
                    character.IsSpeaking = true;
                } else {
                    character.IsSpeaking = false;
                }
            }
        }
        /// <summary>
        /// UpdateSystemInput, inside UpdateCommon, has just set skipPart for this frame. SkipPart
        /// is called only on the first such frame; skipPartDo stays set until a frame without the
        /// press clears it. Manual mode never acts on skipPart.
        /// </summary>
        private void UpdateAutomatic() {
            UpdateCommon();
            if(skipPart) {
                if(!skipPartDo) {
                    skipPartDo = true;
                    currentPart.SkipPart();
                    return;
                }
            } else {
                skipPartDo = false;
            }
        }
        /// <summary>
        /// Every character except the player-controlled Kaede turns its head each frame, then the
        /// stage gets its manual-mode update.
        /// </summary>
        private void UpdateManual() {
            UpdateCommon();
            foreach(Character character in Characters) {
                if(character != Kaede) {
                    character.UpdateHeadDirection();
                }
            }
            stageTask.UpdateManual();
        }
        /// <summary>
        /// skipPart is cleared first, so it is true only on frames where the skip button is
        /// pressed. keyAny collects whether any watched input is held and becomes keyPressed at the
        /// end.
        /// </summary>
        private void UpdateSystemInput() {
            skipPart = false;
            bool keyAny = false;
            // While the screen is faded beyond 0.1 opacity, an open dialog is closed at once and
            // input stops here. This early return also leaves keyPressed unchanged.
            if(Fader.Opacity > 0.1f) {
                if(displayMenu) {
                    menuDimRenderer.A = 0.0f;
                    Graphics.RemoveRenderer(menuDimRenderer);
                    Graphics.RemoveRenderer(confirmRenderer);
                    displayMenu = false;
                    inputTask.Enabled = true;
                }
                return;
            }
            // Menu closed: the dim left from a closed dialog fades out by 0.05 per frame and is
            // removed when it reaches zero.
            if(!displayMenu) {
                if(menuDimRenderer.A > 0.0f) {
                    menuDimRenderer.A -= 0.05f;
                    if(menuDimRenderer.A <= 0.0f) {
                        menuDimRenderer.A = 0.0f;
                        Graphics.RemoveRenderer(menuDimRenderer);
                    }
                }
                if(Input.Keyboard != null) {
                    // Escape or a gamepad Start press opens the menu only if no input was held
                    // last frame, so holding the key after closing the dialog does not reopen it.
                    if(Input.Keyboard.Keys[InputKey.Escape]) {
                        if(!keyPressed) {
                            displayMenu = true;
                        }
                        keyAny = true;
                    }
                }
                if(Input.Gamepads != null) {
                    foreach(GamepadState gamepad in Input.Gamepads) {
                        if(gamepad.ButtonStart) {
                            if(!keyPressed) {
                                displayMenu = true;
                            }
                            keyAny = true;
                        }
                    }
                }
                if(Input.Mouse != null) {
                    // Hovering raises a button's highlight by 0.05 per frame up to 0.8, which
                    // takes 16 frames, and leaving lowers it back to 0. A left click opens the
                    // menu or, when the part allows, requests a skip.
                    if(menuRenderer.IsHitTest("root/button/node", Input.Mouse.X, Input.Mouse.Y)) {
                        menuBackgroundItem.LocalA += 0.05f;
                        if(menuBackgroundItem.LocalA > 0.8f) {
                            menuBackgroundItem.LocalA = 0.8f;
                        }
                        if(Input.Mouse.ButtonLeft) {
                            displayMenu = true;
                        }
                    } else {
                        menuBackgroundItem.LocalA -= 0.05f;
                        if(menuBackgroundItem.LocalA < 0.0f) {
                            menuBackgroundItem.LocalA = 0.0f;
                        }
                    }
                    if(menuRenderer.IsHitTest("root/skip/node", Input.Mouse.X, Input.Mouse.Y)) {
                        skipBackgroundItem.LocalA += 0.05f;
                        if(skipBackgroundItem.LocalA > 0.8f) {
                            skipBackgroundItem.LocalA = 0.8f;
                        }
                        if(Input.Mouse.ButtonLeft && currentPart.CanSkip()) {
                            skipPart = true;
                        }
                    } else {
                        skipBackgroundItem.LocalA -= 0.05f;
                        if(skipBackgroundItem.LocalA < 0.0f) {
                            skipBackgroundItem.LocalA = 0.0f;
                        }
                    }
                } else if(Input.Touch != null) {
                    foreach(TouchState touch in Input.Touch) {
                        if(touch.Target == TouchTarget.Primary) {
                            if(menuRenderer.IsHitTest("root/button/node", touch.X, touch.Y)) {
                                displayMenu = true;
                            }
                            if(menuRenderer.IsHitTest("root/skip/node", touch.X, touch.Y) && currentPart.CanSkip()) {
                                skipPart = true;
                            }
                        }
                    }
                }
                // Opening the menu plays a sound and disables player input. It adds the dim at
                // zero alpha and then the dialog, whose English or Japanese border and buttons are
                // shown to match the language setting. The highlights and the selection are reset
                // to None.
                if(displayMenu) {
                    Audio.SetSFXParameters(Audio.PlaySFX(Resources["sfx/menu_ok.sfx"], false), 1.0f, 0.0f);
                    inputTask.Enabled = false;
                    Graphics.AddRenderer(menuDimRenderer);
                    menuDimRenderer.A = 0.0f;
                    Graphics.AddRenderer(confirmRenderer);
                    if(SaveDataLibrary.CurrentSystemData.Language == LanguageType.English) {
                        confirmRenderer.Hierarchy["root/border/border_en"].Enabled = true;
                        confirmRenderer.Hierarchy["root/border/border_ja"].Enabled = false;
                        confirmRenderer.Hierarchy["root/yes/node_en"].Enabled = true;
                        confirmRenderer.Hierarchy["root/yes/node_ja"].Enabled = false;
                        confirmRenderer.Hierarchy["root/no/node_en"].Enabled = true;
                        confirmRenderer.Hierarchy["root/no/node_ja"].Enabled = false;
                    } else {
                        confirmRenderer.Hierarchy["root/border/border_en"].Enabled = false;
                        confirmRenderer.Hierarchy["root/border/border_ja"].Enabled = true;
                        confirmRenderer.Hierarchy["root/yes/node_en"].Enabled = false;
                        confirmRenderer.Hierarchy["root/yes/node_ja"].Enabled = true;
                        confirmRenderer.Hierarchy["root/no/node_en"].Enabled = false;
                        confirmRenderer.Hierarchy["root/no/node_ja"].Enabled = true;
                    }
                    confirmNoBackgroundItem.LocalA = 0.0f;
                    confirmYesBackgroundItem.LocalA = 0.0f;
                    confirmSelectedType = ConfirmSelectType.None;
                    newConfirmSelectedType = ConfirmSelectType.None;
                    keyPressed = true;
                }
            } else {
                // Menu open: the dim fades in by 0.05 per frame up to 0.8.
                menuDimRenderer.A += 0.05f;
                if(menuDimRenderer.A >= 0.8f) {
                    menuDimRenderer.A = 0.8f;
                }
                bool keyLeft = false;
                bool keyRight = false;
                bool keyOk = false;
                bool keyCancel = false;
                if(Input.Keyboard != null) {
                    // Only the first matching key counts in a frame, tested in the order left,
                    // right, OK, cancel. Each one fires only on a fresh press.
                    if(Input.Keyboard.Keys[InputKey.LeftArrow]) {
                        if(keyPressed == false) {
                            keyLeft = true;
                        }
                        keyAny = true;
                    } else if(Input.Keyboard.Keys[InputKey.RightArrow]) {
                        if(keyPressed == false) {
                            keyRight = true;
                        }
                        keyAny = true;
                    } else if(Input.Keyboard.Keys[InputKey.Space] ||
                            Input.Keyboard.Keys[InputKey.Return]) {
                        if(keyPressed == false) {
                            keyOk = true;
                        }
                        keyAny = true;
                    } else if(Input.Keyboard.Keys[InputKey.Escape]) {
                        if(keyPressed == false) {
                            keyCancel = true;
                        }
                        keyAny = true;
                    }
                }
                if(Input.Gamepads != null) {
                    foreach(GamepadState gamepad in Input.Gamepads) {
                        // Any of the three horizontal axes past 0.6 in either direction counts as
                        // left or right.
                        if(gamepad.X < -0.6f||
                                gamepad.X1 < -0.6f||
                                gamepad.XD < -0.6f) {
                            if(keyPressed == false) {
                                keyLeft = true;
                            }
                            keyAny = true;
                        } else if(gamepad.X > 0.6f||
                                gamepad.X1 > 0.6f||
                                gamepad.XD > 0.6f) {
                            if(keyPressed == false) {
                                keyRight = true;
                            }
                            keyAny = true;
                        } else if(gamepad.Button1) {
                            if(keyPressed == false) {
                                // The two face buttons swap meaning with the language: with
                                // English, Button1 confirms and Button2 cancels; otherwise the
                                // reverse.
                                if(SaveDataLibrary.CurrentSystemData.Language ==
                                        LanguageType.English) {
                                    keyOk = true;
                                } else {
                                    keyCancel = true;
                                }
                            }
                            keyAny = true;
                        } else if(gamepad.Button2) {
                            if(keyPressed == false) {
                                if(SaveDataLibrary.CurrentSystemData.Language ==
                                        LanguageType.English) {
                                    keyCancel = true;
                                } else {
                                    keyOk = true;
                                }
                            }
                            keyAny = true;
                        }
                    }
                }
                if(Input.Mouse != null && Input.Mouse.ButtonLeft) {
                    if(keyPressed == false) {
                        // A click on a dialog button selects that answer and confirms it in the
                        // same frame. The hit test uses the Japanese node for each answer. A held
                        // button sets keyAny even when it misses both buttons.
                        if(confirmRenderer.IsHitTest("root/yes/node_ja", Input.Mouse.X, Input.Mouse.Y)) {
                            confirmSelectedType = ConfirmSelectType.Yes;
                            newConfirmSelectedType = ConfirmSelectType.Yes;
                            keyOk = true;
                        } else if(confirmRenderer.IsHitTest("root/no/node_ja", Input.Mouse.X, Input.Mouse.Y)) {
                            confirmSelectedType = ConfirmSelectType.No;
                            newConfirmSelectedType = ConfirmSelectType.No;
                            keyOk = true;
                        }
                    }
                    keyAny = true;
                }
                if(Input.Touch != null) {
                    foreach(TouchState touch in Input.Touch) {
                        if(touch.Target == TouchTarget.Primary) {
                            if(keyPressed == false) {
                                if(confirmRenderer.IsHitTest("root/yes/node_ja", touch.X, touch.Y)) {
                                    confirmSelectedType = ConfirmSelectType.Yes;
                                    newConfirmSelectedType = ConfirmSelectType.Yes;
                                    keyOk = true;
                                } else if(confirmRenderer.IsHitTest("root/no/node_ja", touch.X, touch.Y)) {
                                    confirmSelectedType = ConfirmSelectType.No;
                                    newConfirmSelectedType = ConfirmSelectType.No;
                                    keyOk = true;
                                }
                            }
                            keyAny = true;
                        }
                    }
                }
                // Left selects Yes and right selects No. A move in the same frame wins over OK or
                // cancel, which are handled only when no move was pressed.
                if(keyLeft) {
                    newConfirmSelectedType = ConfirmSelectType.Yes;
                } else if(keyRight) {
                    newConfirmSelectedType = ConfirmSelectType.No;
                } else {
                    if(keyOk) {
                        // OK acts on the highlighted answer. Yes fades the screen out at once,
                        // stops audio, removes this task's children from the game, records Abort
                        // and ends the session. No closes the dialog like cancel.
                        switch(confirmSelectedType) {
                            case ConfirmSelectType.Yes:
                                Audio.SetSFXParameters(Audio.PlaySFX(Resources["sfx/menu_ok.sfx"], false), 1.0f, 0.0f);
                                Fader.Opacity = 1.0f;
                                StopAllAudio();
                                Game.RemoveTasksRecursive(this);
                                EndType = EndTypeEnum.Abort;
                                End();
                                return;
                            case ConfirmSelectType.No:
                                Audio.SetSFXParameters(Audio.PlaySFX(Resources["sfx/menu_cancel.sfx"], false), 1.0f, 0.0f);
                                Graphics.RemoveRenderer(confirmRenderer);
                                displayMenu = false;
                                inputTask.Enabled = true;
                                // Setting keyPressed and returning skips the assignment at the
                                // end, so the key that closed the dialog is still treated as held
                                // next frame and cannot reopen the menu.
                                keyPressed = true;
                                return;
                        }
                    } else if(keyCancel) {
                        Audio.SetSFXParameters(Audio.PlaySFX(Resources["sfx/menu_cancel.sfx"], false), 1.0f, 0.0f);
                        Graphics.RemoveRenderer(confirmRenderer);
                        inputTask.Enabled = true;
                        displayMenu = false;
                        keyPressed = true;
                        return;
                    }
                }
                // A changed selection plays the selection sound once and becomes the current
                // answer.
                if(confirmSelectedType != newConfirmSelectedType) {
                    Audio.SetSFXParameters(Audio.PlaySFX(Resources["sfx/menu_sel.sfx"], false), 1.0f, 0.0f);
                    confirmSelectedType = newConfirmSelectedType;
                }
                // The chosen answer's background rises by 0.05 per frame up to 0.7, while the
                // other falls back to 0.
                if(confirmSelectedType == ConfirmSelectType.Yes) {
                    confirmYesBackgroundItem.LocalA += 0.05f;
                    if(confirmYesBackgroundItem.LocalA >= 0.7f) {
                        confirmYesBackgroundItem.LocalA = 0.7f;
                    }
                } else {
                    confirmYesBackgroundItem.LocalA -= 0.05f;
                    if(confirmYesBackgroundItem.LocalA <= 0.0f) {
                        confirmYesBackgroundItem.LocalA = 0.0f;
                    }
                }
                if(confirmSelectedType == ConfirmSelectType.No) {
                    confirmNoBackgroundItem.LocalA += 0.05f;
                    if(confirmNoBackgroundItem.LocalA >= 0.7f) {
                        confirmNoBackgroundItem.LocalA = 0.7f;
                    }
                } else {
                    confirmNoBackgroundItem.LocalA -= 0.05f;
                    if(confirmNoBackgroundItem.LocalA <= 0.0f) {
                        confirmNoBackgroundItem.LocalA = 0.0f;
                    }
                }
            }
            keyPressed = keyAny;
        }
        /// <summary>
        /// Entries are stored as center, left, right at indices 0, 1 and 2. SetCreditsPosition and
        /// SetCreditsAlpha address them by those indices, so they need a prior SetCredits.
        /// </summary>
        public void SetCredits(TextRenderingEntry center, TextRenderingEntry left, TextRenderingEntry right) {
            ClearCredits();
            creditsRenderer.TextEntries.Add(center);
            creditsRenderer.TextEntries.Add(left);
            creditsRenderer.TextEntries.Add(right);
        }
        /// <summary>
        /// All three entries share one vertical position and take their own horizontal positions.
        /// </summary>
        public void SetCreditsPosition(float y, float xCenter, float xLeft, float xRight) {
            creditsRenderer.TextEntries[0].Location = new PointF(xCenter, y);
            creditsRenderer.TextEntries[1].Location = new PointF(xLeft, y);
            creditsRenderer.TextEntries[2].Location = new PointF(xRight, y);
        }
        public void SetCreditsAlpha(float alpha) {
            creditsRenderer.TextEntries[0].Alpha = alpha;
            creditsRenderer.TextEntries[1].Alpha = alpha;
            creditsRenderer.TextEntries[2].Alpha = alpha;
        }
        /// <summary>
        /// Also called by ChangePart and End, so credits never carry over into the next part.
        /// </summary>
        public void ClearCredits() {
            creditsRenderer.TextEntries.Clear();
        }
    }
}
