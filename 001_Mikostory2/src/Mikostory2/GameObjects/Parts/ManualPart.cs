/*
 * Runs a free-roaming story segment across seven linked stages. InitializePart covers the screen,
 * lets the subclass register characters through ConfigurePart, then builds the starting stage.
 * Each Run method loads that stage's music and ambience through InitializeStage, places Kaede for
 * the way it arrived, fades in, and after a delay arms the stage's exit callbacks. An exit
 * callback disarms itself, fades out and calls the destination's Run method, so control passes
 * from stage to stage until DestroyPart. The shared state is the character placement map, the
 * current music file and a flag that keeps a per-frame ambience volume task alive. Helpers also
 * build subtitle, credits and camera tasks for subclasses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mikostory2.Data;
using Mikostory2.GameObjects.Characters;
using Mikostory2.GameObjects.Stages;
using static Mikostory2.GameObjects.Stages.Syouji;
using Mikostory2.Tasks.Game;
using Mirai.Common;
using Mirai.Common.Graphics;
using Mirai.Common.System;
using Mirai.Common.Util;

namespace Mikostory2.GameObjects.Parts
{
    /// <summary>
    /// Subclasses implement ConfigurePart to place characters and BeginPart to start their event.
    /// They may override the OnEnter hooks, which run on every arrival at a stage. A hook can
    /// preset an exit slot before the Wait(2.0f) arming step, because the base only fills slots
    /// that are still null.
    /// </summary>
    public abstract class ManualPart : Part
    {
        /// <summary>
        /// Placement record for one character other than Kaede: the stage where it appears, and the
        /// X, Z and rotation values passed to PlaceAt when that stage is built.
        /// </summary>
        private class CharacterConfiguration
        {
            public Stage Stage { get; set; }
            public float PositionX { get; set; }
            public float PositionZ { get; set; }
            public float Rotation { get; set; }

            public CharacterConfiguration(Stage stage, float positionX, float positionZ, float rotation)
            {
                Stage = stage;
                PositionX = positionX;
                PositionZ = positionZ;
                Rotation = rotation;
            }
        }

        /// <summary>
        /// Only stores the starting stage and time of day; nothing is loaded until InitializePart.
        /// Default music is on, no music file is remembered yet, and the placement map starts
        /// empty, so a part with no ConfigurePart calls shows only Kaede.
        /// </summary>
        public ManualPart(GameTask task, StageType initialStage, StageTime time)
            : base(task)
        {
            InitialStage = initialStage;
            Time = time;
            UseDefaultBGM = true;
            CurrentBGMFile = null;
            // Keyed by Character, so each character has at most one placement and one stage at a
            // time.
            CharacterConfigurations = new Dictionary<Character, CharacterConfiguration>();
            BGFXTaskRunning = false;
            AmiYukaConfiguration = null;
            IsAmiYukaScene = false;
            IsAmiYukaRunning = false;
        }

        /// <summary>
        /// 初期ステージ
        /// </summary>
        public StageType InitialStage { get; private set; }
        /// <summary>
        /// 時間帯
        /// </summary>
        public StageTime Time { get; set; }
        /// <summary>
        /// デフォルトBGMを使用するか
        /// </summary>
        protected bool UseDefaultBGM { get; set; }
        /// <summary>
        /// 現在のBGMファイル
        /// </summary>
        private string CurrentBGMFile { get; set; }
        /// <summary>
        /// BGFX再生中
        /// </summary>
        private bool BGFXTaskRunning { get; set; }
        /// <summary>
        /// キャラクター再設定
        /// </summary>
        private Action AmiYukaConfiguration { get; set; }
        /// <summary>
        /// キャラクター設定
        /// </summary>
        private Dictionary<Character, CharacterConfiguration> CharacterConfigurations { get; set; }

        /// <summary>
        /// 亜美と由佳（モドキ）のシーンか
        /// </summary>
        protected bool IsAmiYukaScene { get; set; }
        /// <summary>
        /// 亜美と由佳（モドキ）のシーンが進行中
        /// </summary>
        protected bool IsAmiYukaRunning { get; set; }

        /// <summary>
        /// ステージとキャラクターを設定する
        /// </summary>
        protected abstract void ConfigurePart();
        /// <summary>
        /// イベントを開始する
        /// </summary>
        protected abstract void BeginPart();
        /// <summary>
        /// ステージにキャラクターが存在しなければならない時に使用する
        /// </summary>
        /// <param name="stage">ステージ</param>
        /// <param name="characters">キャラクター</param>
        protected void RequireCharacters(Stage stage, params Character[] characters)
        {
            // Each character is placed at X 0, Z 0 with rotation 0 on the given stage. The loop
            // goes through ConfigureCharacter, so passing Kaede throws partway through, after the
            // earlier characters in the array are already stored.
            foreach (Character character in characters)
            {
                ConfigureCharacter(character, stage, 0, 0, 0);
            }
        }

        /// <summary>
        /// キャラクターをステージに配置する
        /// </summary>
        /// <param name="character">キャラクター</param>
        /// <param name="stage">表示するステージ</param>
        /// <param name="positionX">X</param>
        /// <param name="positionZ">Z</param>
        /// <param name="rotation">angle of y-rotation</param>
        protected void ConfigureCharacter(Character character, Stage stage, float positionX, float positionZ, float rotation)
        {
            // Kaede is refused because GetRequiredCharacters yields Kaede on every stage and
            // InitializeStage places Kaede with PlaceAtDefault, never through this map.
            if (character == Kaede)
            {
                throw new InvalidOperationException();
            }
            // Indexer assignment replaces any earlier entry, so the last call wins. The map is
            // read when a stage is built, so a change made while a stage is shown takes effect on
            // the next entry to a stage, not the current one.
            CharacterConfigurations[character] = new CharacterConfiguration(stage, positionX, positionZ, rotation);
        }

        /// <summary>
        /// 初期化する
        /// </summary>
        protected override void InitializePart()
        {
            // Opacity 1 starts with the screen covered. The Run callback fades in once the stage
            // is ready, and because BGFXVolumeTask derives volume from this value, the ambience
            // starts silent.
            Fader.Opacity = 1;
            // ConfigurePart must run before the stage switch, since InitializeStage takes its
            // character list from CharacterConfigurations.
            ConfigurePart();
            // The Manual start type makes the Run callback call BeginPart; moves between stages
            // use the From types and skip it.
            switch (InitialStage)
            {
                case StageType.Dormitory:
                    RunDormitory(DormitoryStartType.Manual);
                    break;
                case StageType.DormitoryArea:
                    RunDormitoryArea(DormitoryAreaStartType.Manual);
                    break;
                case StageType.ForestA:
                    RunForestA(ForestAStartType.Manual);
                    break;
                case     StageType.ForestB:
                    RunForestB(ForestBStartType.Manual);
                    break;
                case StageType.SchoolArea:
                    RunSchoolArea(SchoolAreaStartType.Manual);
                    break;
                case     StageType.School:
                    RunSchool(SchoolStartType.Manual);
                    break;
                case     StageType.Village:
                    RunVillage(VillageStartType.Manual);
                    break;
                // Only these seven stage types can start a part; any other value throws before a
                // stage is built, though ConfigurePart has already run.
                default:
                    throw new NotSupportedException();
            }
            // The flag is set before AddTask so the first run of BGFXVolumeTask keeps the task
            // alive; DestroyPart clears it to end the task.
            BGFXTaskRunning = true;
            AddTask(BGFXVolumeTask);
        }

        /// <summary>
        /// Leaves the current stage if one was entered, halts every character in Characters, ends
        /// the ambience volume task and clears the ambience sound.
        /// </summary>
        protected override void DestroyPart()
        {
            // The null check covers a part destroyed before any stage was set, for example when
            // InitializePart threw on an unsupported stage type.
            if (CurrentStage != null)
            {
                CurrentStage.ExitArea();
            }

            // キャラクターの移動をキャンセルする
            foreach (Character character in Characters)
            {
                character.StopNow();
            }

            // With the flag cleared, BGFXVolumeTask returns false on its next run, which ends that
            // task.
            BGFXTaskRunning = false;
            SetBGFX(null);
        }

        /// <summary>
        /// Per-frame task that ties the ambience volume to the fader: volume is 1 - Fader.Opacity,
        /// so opacity 0.25 gives volume 0.75 and a fully covered screen gives 0. It forces 0 while
        /// sounds are disabled. It returns BGFXTaskRunning, so it keeps running until DestroyPart.
        /// </summary>
        private bool BGFXVolumeTask()
        {
            if (IsSoundsEnabled())
            {
                BGFXSetVolume(1 - Fader.Opacity);
            }
            else
            {
                BGFXSetVolume(0);
            }
            return BGFXTaskRunning;
        }

        /// <summary>
        /// Lazy iterator: Kaede first, then every configured character whose stage is the given
        /// one, in dictionary enumeration order. Because it is lazy, each enumeration re-runs the
        /// query over CharacterConfigurations as it stands at that moment.
        /// </summary>
        private IEnumerable<Character> GetRequiredCharacters(Stage stage)
        {
            yield return Kaede;
            foreach (Character character in CharacterConfigurations
                .Where(c => c.Value.Stage == stage).Select(c => c.Key))
            {
                yield return character;
            }
        }

        /// <summary>
        /// シーンを初期化する
        /// </summary>
        /// <param name="stage">ステージ</param>
        /// <param name="callback">フェードイン終了時</param>
        private void InitializeStage(Stage stage, Action callback)
        {
            // キャラクターの配置を作る
            IEnumerable<Character> requiredCharacters = GetRequiredCharacters(stage);

            // requiredCharacters is a deferred query, enumerated here and again in the
            // WaitForResources callback. Both uses see the same set only if the map does not
            // change in between.
            SetCurrentStage(stage, Time, requiredCharacters);
            // Records whether the chosen music file matches the one already remembered. The
            // resource callback then fades the existing music back in instead of setting it again.
            bool reuseBGM = false;

            // BGMを再生する
            ClearMarkPoints();
            if (UseDefaultBGM) // 一部のシーンを除いてBGMは適当に変更する
            {
                // Time picks the file: Day and Afternoon have their own files, and any other
                // StageTime uses the night file.
                string bgm;
                switch (Time)
                {
                    case StageTime.Day:
                        bgm = stage.DefaultBGMFileDay;
                        break;
                    case StageTime.Afternoon:
                        bgm = stage.DefaultBGMFileAfternoon;
                        break;
                    default:
                        bgm = stage.DefaultBGMFileNight;
                        break;
                }
                if (bgm != CurrentBGMFile) // まだロードされていないならロードさせる
                {
                    // CurrentBGMFile is updated before the load request, so the resource callback
                    // looks up the new key in Resources.
                    CurrentBGMFile = bgm;
                    LoadResource(CurrentBGMFile, null);
                }
                else
                {
                    // Same file as the previous stage: no load is requested, and the callback
                    // brings it back with BGMFadeIn(1, null), matching the BGMFadeOut(1, null) in
                    // ExitAreaCommon.
                    reuseBGM = true;
                }
            }
            else
            {
                // Forgetting the file here means that when default music is next enabled, the
                // stage's file is loaded and set again, even if it matches the one last used.
                CurrentBGMFile = null;
            }

            // Ambience follows the same Day, Afternoon and other split as the music, but has no
            // reuse check, so its file is requested on every stage entry.
            string bgfxFile;
            switch (Time)
            {
                case StageTime.Day:
                    bgfxFile = stage.DefaultBGFXFileDay;
                    break;
                case StageTime.Afternoon:
                    bgfxFile = stage.DefaultBGFXFileAfternoon;
                    break;
                default:
                    bgfxFile = stage.DefaultBGFXFileNight;
                    break;
            }
            LoadResource(bgfxFile, null);

            // The callback runs once the requested resources are ready. Sound setup and character
            // placement happen here, before the Run callback requests the fade-in.
            WaitForResources(() =>
                {
                    if (UseDefaultBGM)
                    {
                        if (reuseBGM)
                        {
                            BGMFadeIn(1, null);
                        }
                        else
                        {
                            // New file: the music is taken from Resources under the key stored
                            // above.
                            SetBGM(Resources[CurrentBGMFile]);
                        }
                    }
                    
                    {
                        // Repeats the Time switch used for bgfxFile, so the key looked up here is
                        // the one just loaded.
                        switch (Time)
                        {
                            case StageTime.Day:
                                SetBGFX(Resources[stage.DefaultBGFXFileDay]);
                                break;
                            case StageTime.Afternoon:
                                SetBGFX(Resources[stage.DefaultBGFXFileAfternoon]);
                                break;
                            default:
                                SetBGFX(Resources[stage.DefaultBGFXFileNight]);
                                break;
                        }
                    }

                    // Every required character is made visible and stopped before it is placed, so
                    // placement starts from a halted character.
                    foreach (Character character in requiredCharacters)
                    {
                        character.Visible = true;
                        character.Stop();
                        if (character == Kaede)
                        {
                            // Kaede goes to the stage default first; the Run callback may move
                            // Kaede again to the entrance for the arrival type.
                            Kaede.PlaceAtDefault();
                        }
                        else
                        {
                            // The lookup finds its key because, apart from Kaede,
                            // GetRequiredCharacters yields only keys taken from this map.
                            CharacterConfiguration config = CharacterConfigurations[character];
                            character.PlaceAt(config.PositionX, config.PositionZ, config.Rotation);
                        }
                    }

                    // The Run method's stage-specific step runs after placement, so it can move
                    // Kaede away from the default spot.
                    callback.Invoke();
                });
        }

        #region 各シーン

        /// <summary>
        /// 寮を初期化する
        /// </summary>
        /// <param name="startType">開始Type</param>
        private void RunDormitory(DormitoryStartType startType)
        {
            // Builds the dormitory, then in order: positions Kaede for the arrival type or starts
            // the part, sets the game mode, fades in, runs OnEnterDormitory, unlocks Kaede after
            // Wait(1.6f) and arms the exit after Wait(2.0f).
            InitializeStage(Dormitory, () =>
                {
                    // Arrival from outside: Kaede starts at the entrance turned 90 degrees and
                    // walks one unit along Z, from 3.5 to 2.5, with third argument 0.5, and the
                    // entrance door is forced open.
                    if (startType == DormitoryStartType.FromDormitoryArea)
                    {
                        Kaede.PlaceAt(2.2f, 3.5f, UtilMath.DegToRad(90));
                        Kaede.WalkTo(2.2f, 2.5f, 0.5f);
                        Dormitory.GenkanL.ForceOpen();
                    }
                    else
                    {
                        BeginPart(); // Beginを呼ぶのは初めて移動した時のみ
                    }
                    // Any arrival from another stage switches to Manual mode. On a Manual start,
                    // the mode is whatever BeginPart left, and because BeginPart runs first, it
                    // decides whether the next check fades in.
                    if (startType != DormitoryStartType.Manual)
                    {
                        GameMode = GameMode.Manual;
                    }
                    // Outside Manual mode no fade-in is requested here, so the screen stays
                    // covered and BGFXVolumeTask keeps the ambience at 0.
                    if (GameMode == GameMode.Manual)
                    {
                        Fader.FadeIn(null);
                    }

                    OnEnterDormitory();

                    // Exit handlers lock Kaede before fading out, so this delayed unlock ends the
                    // lock that spans the whole transition.
                    Wait(1.6f, () => Kaede.MovementLocked = false);
                    // The exit is armed only if its slot is empty, so a handler set by BeginPart
                    // or OnEnterDormitory is kept. Exit handlers clear their slot before leaving,
                    // which lets the next visit arm it again.
                    Wait(2.0f, () =>
                        {
                            if (Dormitory.OnMoveToDormitoryArea == null)
                            {
                                Dormitory.OnMoveToDormitoryArea = OnExitDormitoryToDormitoryArea;
                            }
                        });
                });
        }

        /// <summary>
        /// 寮外を初期化する
        /// </summary>
        /// <param name="startType">開始Type</param>
        private void RunDormitoryArea(DormitoryAreaStartType startType)
        {
            // Two arrival types: from the dormitory, with a walk away from the door that is then
            // opened, and from ForestA. Here the unlock waits 2.4 while the exits are armed at
            // 2.0, so both exits are already armed when Kaede can move.
            InitializeStage(DormitoryArea, () =>
                {
                    if (startType == DormitoryAreaStartType.FromDormitory)
                    {
                        // From the dormitory, Kaede starts at the outer door and walks about 1.1
                        // along Z, from -4.604 to -3.513, drifting 0.148 in X, before the door is
                        // forced open.
                        Kaede.PlaceAt(-6.652f, -4.604f, 0);
                        Kaede.WalkTo(-6.504f, -3.513f, 0.5f);
                        DormitoryArea.DormitoryGenkanR.ForceOpen();
                    }
                    else if (startType == DormitoryAreaStartType.FromForestA)
                    {
                        // From ForestA, Kaede steps one unit along X, from -24 to -23, facing
                        // rotation 0, and no door is involved.
                        Kaede.PlaceAt(-24, 12, 0);
                        Kaede.WalkTo(-23, 12, 0.5f);
                    }
                    else
                    {
                        BeginPart(); // Beginを呼ぶのは初めて移動した時のみ
                    }
                    if (startType != DormitoryAreaStartType.Manual)
                    {
                        GameMode = GameMode.Manual;
                    }
                    if (GameMode == GameMode.Manual)
                    {
                        Fader.FadeIn(null);
                    }


                    // The hook runs after the fade-in request and before either exit is armed.
                    OnEnterDormitoryArea();

                    Wait(2.4f, () => Kaede.MovementLocked = false);
                    // Each exit slot is checked on its own, so presetting one keeps only that one
                    // and the base still fills the other.
                    Wait(2.0f, () =>
                    {
                        if (DormitoryArea.OnMoveToDormitory == null)
                        {
                            DormitoryArea.OnMoveToDormitory = OnExitDormitoryAreaToDormitory;
                        }
                        if (DormitoryArea.OnMoveToForestA == null)
                        {
                            DormitoryArea.OnMoveToForestA = OnExitDormitoryAreaToForestA;
                        }
                    });
                });
        }

        /// <summary>
        /// 林Aを初期化する
        /// </summary>
        /// <param name="startType">開始Type</param>
        private void RunForestA(ForestAStartType startType)
        {
            // ForestA links four stages. Each arrival places Kaede at that route's edge point and
            // walks exactly one unit along one axis; for example, from the village Kaede goes from
            // Z 21.5 to 20.5 at X -7. No doors are opened on this stage.
            InitializeStage(ForestA, () =>
                {
                    if (startType == ForestAStartType.FromDormitoryArea)
                    {
                        Kaede.PlaceAt(15, 2.5f, 0);
                        Kaede.WalkTo(14, 2.5f, 0.5f);
                    }
                    else if (startType == ForestAStartType.FromForestB)
                    {
                        Kaede.PlaceAt(2.5f, -12, 0);
                        Kaede.WalkTo(2.5f, -11, 0.5f);
                    }
                    else if (startType == ForestAStartType.FromSchoolArea)
                    {
                        Kaede.PlaceAt(-15, -1.5f, 0);
                        Kaede.WalkTo(-14, -1.5f, 0.5f);
                    }
                    else if (startType == ForestAStartType.FromVillage)
                    {
                        Kaede.PlaceAt(-7, 21.5f, 0);
                        Kaede.WalkTo(-7, 20.5f, 0.5f);
                    }
                    else
                    {
                        // Reached only on a Manual start, since all four From types are handled
                        // above.
                        BeginPart(); // Beginを呼ぶのは初めて移動した時のみ
                    }
                    if (startType != ForestAStartType.Manual)
                    {
                        GameMode = GameMode.Manual;
                    }
                    if (GameMode == GameMode.Manual)
                    {
                        Fader.FadeIn(null);
                    }
                    
                    OnEnterForestA();

                    Wait(1.6f, () => Kaede.MovementLocked = false);
                    // Four exits are armed in one delayed step, each only if its slot is still
                    // empty.
                    Wait(2.0f, () =>
                    {
                        if (ForestA.OnMoveToForestB == null)
                        {
                            ForestA.OnMoveToForestB = OnExitForestAToForestB;
                        }
                        if (ForestA.OnMoveToDormitoryArea == null)
                        {
                            ForestA.OnMoveToDormitoryArea = OnExitForestAToDormitoryArea;
                        }
                        if (ForestA.OnMoveToSchoolArea == null)
                        {
                            ForestA.OnMoveToSchoolArea = OnExitForestAToSchoolArea;
                        }
                        if (ForestA.OnMoveToVillage == null)
                        {
                            ForestA.OnMoveToVillage = OnExitForestAToVillage;
                        }
                    });
                });
        }

        /// <summary>
        /// 林Bを初期化する
        /// </summary>
        /// <param name="startType">開始Type</param>
        private void RunForestB(ForestBStartType startType)
        {
            // ForestB is reached from ForestA or the school yard. From ForestA the walk-in is
            // slightly diagonal, from (6, 8.5) to (5.8, 7.5); from the yard it is one unit along
            // X.
            InitializeStage(ForestB, () =>
                {
                    if (startType == ForestBStartType.FromForestA)
                    {
                        Kaede.PlaceAt(6, 8.5f, 0);
                        Kaede.WalkTo(5.8f, 7.5f, 0.5f);
                    }
                    else if (startType == ForestBStartType.FromSchoolArea)
                    {
                        Kaede.PlaceAt(-9.5f, -2, 0);
                        Kaede.WalkTo(-8.5f, -2, 0.5f);
                    }
                    else
                    {
                        BeginPart(); // Beginを呼ぶのは初めて移動した時のみ
                    }
                    // The prayer callback is assigned on every entry, replacing any earlier value,
                    // unlike the exit slots, which are filled only when null. When it fires,
                    // OnInoriForestB records this part in the system save.
                    ForestB.OnInori = OnInoriForestB;
                    if (startType != ForestBStartType.Manual)
                    {
                        GameMode = GameMode.Manual;
                    }
                    if (GameMode == GameMode.Manual)
                    {
                        Fader.FadeIn(null);
                    }

                    OnEnterForestB();

                    Wait(1.6f, () => Kaede.MovementLocked = false);
                    // Two exits, to ForestA and to the school yard, armed once the 2.0 delay
                    // passes.
                    Wait(2.0f, () =>
                    {
                        if (ForestB.OnMoveToForestA == null)
                        {
                            ForestB.OnMoveToForestA = OnExitForestBToForestA;
                        }
                        if (ForestB.OnMoveToSchoolArea == null)
                        {
                            ForestB.OnMoveToSchoolArea = OnExitForestBToSchoolArea;
                        }
                    });
                });
        }

        /// <summary>
        /// 校庭を初期化する
        /// </summary>
        /// <param name="startType">開始Type</param>
        private void RunSchoolArea(SchoolAreaStartType startType)
        {
            // The school yard has eight arrival types: the two forests, plus left and right sides
            // of three double doors. Coming out of a door, Kaede walks 1.3 units for the main
            // entrance, 1.0 for the side door and 1.5 for the cafeteria.
            InitializeStage(SchoolArea, () =>
                {
                    if (startType == SchoolAreaStartType.FromForestA)
                    {
                        Kaede.PlaceAt(19.5f, 1, 0);
                        Kaede.WalkTo(18.5f, 1, 0.5f);
                    }
                    else if (startType == SchoolAreaStartType.FromForestB)
                    {
                        Kaede.PlaceAt(-8.6f, -26.5f, 0);
                        Kaede.WalkTo(-8.9f, -25.5f, 0.5f);
                    }
                    else if (startType == SchoolAreaStartType.FromSchoolEntranceLeft)
                    {
                        Kaede.PlaceAt(4.75f, -3.8f, 0);
                        Kaede.WalkTo(4.75f, -2.5f, 0.5f);
                        SchoolArea.SchoolGenkanR.ForceOpen();
                    }
                    else if (startType == SchoolAreaStartType.FromSchoolEntranceRight)
                    {
                        Kaede.PlaceAt(3.85f, -3.8f, 0);
                        Kaede.WalkTo(3.85f, -2.5f, 0.5f);
                        SchoolArea.SchoolGenkanL.ForceOpen();
                    }
                    else if (startType == SchoolAreaStartType.FromSchoolSideEntranceLeft)
                    {
                        Kaede.PlaceAt(12.8f, -10.45f, 0);
                        Kaede.WalkTo(13.8f, -10.45f, 0.5f);
                        SchoolArea.SchoolSideDoorR.ForceOpen();
                    }
                    else if (startType == SchoolAreaStartType.FromSchoolSideEntranceRight)
                    {
                        Kaede.PlaceAt(12.8f, -9.55f, 0);
                        Kaede.WalkTo(13.8f, -9.55f, 0.5f);
                        SchoolArea.SchoolSideDoorL.ForceOpen();
                    }
                    else if (startType == SchoolAreaStartType.FromSchoolCafeteriaEntranceLeft)
                    {
                        Kaede.PlaceAt(-5.75f, -4.8f, 0);
                        Kaede.WalkTo(-5.75f, -3.3f, 0.5f);
                        SchoolArea.SchoolCafeteriaDoorR.ForceOpen();
                    }
                    else if (startType == SchoolAreaStartType.FromSchoolCafeteriaEntranceRight)
                    {
                        Kaede.PlaceAt(-6.65f, -4.8f, 0);
                        Kaede.WalkTo(-6.65f, -3.3f, 0.5f);
                        SchoolArea.SchoolCafeteriaDoorL.ForceOpen();
                    }
                    else
                    {
                        BeginPart(); // Beginを呼ぶのは初めて移動した時のみ
                    }
                    // Like ForestB, the prayer callback is reassigned on every entry, and it
                    // records this part under the school-yard list.
                    SchoolArea.OnInori = OnInoriSchoolArea;
                    if (startType != SchoolAreaStartType.Manual)
                    {
                        GameMode = GameMode.Manual;
                    }
                    if (GameMode == GameMode.Manual)
                    {
                        Fader.FadeIn(null);
                    }

                    OnEnterSchoolArea();

                    // The unlock comes at 2.0 and the exits at 2.1, so here the exits are armed
                    // just after Kaede can move.
                    Wait(2.0f, () => Kaede.MovementLocked = false);
                    // Eight exits are armed together, each only if still empty, so an
                    // OnEnterSchoolArea override can take over any single door or path.
                    Wait(2.1f, () =>
                        {
                            if (SchoolArea.OnMoveToForestA == null)
                            {
                                SchoolArea.OnMoveToForestA = OnExitSchoolAreaToForestA;
                            }
                            if (SchoolArea.OnMoveToForestB == null)
                            {
                                SchoolArea.OnMoveToForestB = OnExitSchoolAreaToForestB;
                            }
                            if (SchoolArea.OnMoveToSchoolEntranceLeft == null)
                            {
                                SchoolArea.OnMoveToSchoolEntranceLeft = OnExitSchoolAreaToSchoolEntranceLeft;
                            }
                            if (SchoolArea.OnMoveToSchoolEntranceRight == null)
                            {
                                SchoolArea.OnMoveToSchoolEntranceRight = OnExitSchoolAreaToSchoolEntranceRight;
                            }
                            if (SchoolArea.OnMoveToSchoolSideEntranceLeft == null)
                            {
                                SchoolArea.OnMoveToSchoolSideEntranceLeft = OnExitSchoolAreaToSchoolSideEntranceLeft;
                            }
                            if (SchoolArea.OnMoveToSchoolSideEntranceRight == null)
                            {
                                SchoolArea.OnMoveToSchoolSideEntranceRight = OnExitSchoolAreaToSchoolSideEntranceRight;
                            }
                            if (SchoolArea.OnMoveToSchoolCafeteriaEntranceLeft == null)
                            {
                                SchoolArea.OnMoveToSchoolCafeteriaEntranceLeft =
                                    OnExitSchoolAreaToSchoolCafeteriaEntranceLeft;
                            }
                            if (SchoolArea.OnMoveToSchoolCafeteriaEntranceRight == null)
                            {
                                SchoolArea.OnMoveToSchoolCafeteriaEntranceRight = OnExitSchoolAreaToSchoolCafeteriaEntranceRight;
                            }
                    });
                });
        }

        /// <summary>
        /// 学校を初期化する
        /// </summary>
        /// <param name="startType">開始Type</param>
        private void RunSchool(SchoolStartType startType)
        {
            // Six arrival types, one per door side of the yard. Each walk-in is 1.3 units: along Z
            // for the main and cafeteria doors, and along X from 9 to 7.7 for the side doors.
            InitializeStage(School, () =>
                {
                    if (startType == SchoolStartType.FromSchoolAreaEntranceLeft)
                    {
                        Kaede.PlaceAt(-0.45f, 1, 0);
                        Kaede.WalkTo(-0.45f, -0.3f, 0.5f);
                        School.GenkanR.ForceOpen();
                    }
                    else if (startType == SchoolStartType.FromSchoolAreaEntranceRight)
                    {
                        Kaede.PlaceAt(0.45f, 1, 0);
                        Kaede.WalkTo(0.45f, -0.3f, 0.5f);
                        School.GenkanL.ForceOpen();
                    }
                    else if (startType == SchoolStartType.FromSchoolAreaSideEntranceLeft)
                    {
                        Kaede.PlaceAt(9, -5, 0);
                        Kaede.WalkTo(7.7f, -5, 0.5f);
                        School.SideDoorR.ForceOpen();
                    }
                    else if (startType == SchoolStartType.FromSchoolAreaSideEntranceRight)
                    {
                        Kaede.PlaceAt(9, -5.9f, 0);
                        Kaede.WalkTo(7.7f, -5.9f, 0.5f);
                        School.SideDoorL.ForceOpen();
                    }
                    else if (startType == SchoolStartType.FromSchoolAreaCafeteriaEntranceLeft)
                    {
                        Kaede.PlaceAt(-10.95f, 0.5f, 0);
                        Kaede.WalkTo(-10.95f, -0.8f, 0.5f);
                        School.CafeteriaDoorR.ForceOpen();
                    }
                    else if (startType == SchoolStartType.FromSchoolAreaCafeteriaEntranceRight)
                    {
                        Kaede.PlaceAt(-10.05f, 0.5f, 0);
                        Kaede.WalkTo(-10.05f, -0.8f, 0.5f);
                        School.CafeteriaDoorL.ForceOpen();
                    }
                    else
                    {
                        BeginPart(); // Beginを呼ぶのは初めて移動した時のみ
                    }
                    if (startType != SchoolStartType.Manual)
                    {
                        GameMode = GameMode.Manual;
                    }
                    if (GameMode == GameMode.Manual)
                    {
                        Fader.FadeIn(null);
                    }

                    // When the subclass marks this as the AmiYuka scene, PrepareAmiYuka runs
                    // before OnEnterSchool on every school entry. The base version throws, so a
                    // subclass that sets IsAmiYukaScene has to override it.
                    if (IsAmiYukaScene)
                    {
                        PrepareAmiYuka();
                    }
                    OnEnterSchool();
                    if (AmiYukaConfiguration != null)
                    {
                        AmiYukaConfiguration();
                    }

                    // Assigned on every entry, replacing any earlier hook, so while Kaede is in
                    // the school the hook is EndAmiYuka.
                    School.OnExitSchoolHook = EndAmiYuka;

                    Wait(1.6f, () => Kaede.MovementLocked = false);
                    // Six exits back to the yard, each mapped to the From type of the same door
                    // and side.
                    Wait(2.0f, () =>
                        {
                            if (School.OnMoveToSchoolAreaEntranceLeft == null)
                            {
                                School.OnMoveToSchoolAreaEntranceLeft = OnExitSchoolToSchoolAreaEntranceLeft;
                            }
                            if (School.OnMoveToSchoolAreaEntranceRight == null)
                            {
                                School.OnMoveToSchoolAreaEntranceRight = OnExitSchoolToSchoolAreaEntranceRight;
                            }
                            if (School.OnMoveToSchoolAreaSideEntranceLeft == null)
                            {
                                School.OnMoveToSchoolAreaSideEntranceLeft = OnExitSchoolToSchoolAreaSideEntranceLeft;
                            }
                            if (School.OnMoveToSchoolAreaSideEntranceRight == null)
                            {
                                School.OnMoveToSchoolAreaSideEntranceRight = OnExitSchoolToSchoolAreaSideEntranceRight;
                            }
                            if (School.OnMoveToSchoolAreaCafeteriaEntranceLeft == null)
                            {
                                School.OnMoveToSchoolAreaCafeteriaEntranceLeft =
                                    OnExitSchoolToSchoolAreaCafeteriaEntranceLeft;
                            }
                            if (School.OnMoveToSchoolAreaCafeteriaEntranceRight == null)
                            {
                                School.OnMoveToSchoolAreaCafeteriaEntranceRight =
                                    OnExitSchoolToSchoolAreaCafeteriaEntranceRight;
                            }
                        });
                });
        }

        /// <summary>
        /// 村を初期化する
        /// </summary>
        /// <param name="startType">開始Type</param>
        private void RunVillage(VillageStartType startType)
        {
            // The only arrival type is from ForestA. Kaede is placed at (-1.3, -14) turned 90
            // degrees, with no walk-in and no door, and the single exit leads back to ForestA.
            InitializeStage(Village, () =>
                {
                    if (startType == VillageStartType.FromForestA)
                    {
                        Kaede.PlaceAt(-1.3f, -14, UtilMath.DegToRad(90));
                    }
                    else
                    {
                        BeginPart(); // Beginを呼ぶのは初めて移動した時のみ
                    }
                    if (startType != VillageStartType.Manual)
                    {
                        GameMode = GameMode.Manual;
                    }
                    if (GameMode == GameMode.Manual)
                    {
                        Fader.FadeIn(null);
                    }

                    OnEnterVillage();

                    Wait(1.6f, () => Kaede.MovementLocked = false);
                    Wait(2.0f, () =>
                    {
                        if (Village.OnMoveToForestA == null)
                        {
                            Village.OnMoveToForestA = OnExitVillageToForestA;
                        }
                    });
                });
        }

        /// <summary>
        /// First step of every exit handler: leaves the current stage and, when default music is in
        /// use, fades the music out with argument 1; the next InitializeStage fades it back in if
        /// the file is unchanged. Unlike DestroyPart it has no null check, so it must be called
        /// only while a stage is current.
        /// </summary>
        protected void ExitAreaCommon()
        {
            CurrentStage.ExitArea();
            if (UseDefaultBGM)
            {
                BGMFadeOut(1, null);
            }
        }

        /// <summary>
        /// Pattern used by every exit handler: common exit, clear this slot so the exit cannot fire
        /// again during the fade, lock Kaede, and build the destination in the fade-out callback.
        /// This handler is protected, so subclasses can call it directly.
        /// </summary>
        protected void OnExitDormitoryToDormitoryArea()
        {
            ExitAreaCommon();
            Dormitory.OnMoveToDormitoryArea = null;
            Kaede.MovementLocked = true;
            Fader.FadeOut(() =>
                {
                    // After the fade-out completes, the entrance door's slide is disabled before
                    // the area stage is built.
                    Dormitory.GenkanL.SlideType = SyoujiSlideType.Disabled;
                    RunDormitoryArea(DormitoryAreaStartType.FromDormitory);
                });
        }

        private void OnExitDormitoryAreaToDormitory()
        {
            ExitAreaCommon();
            DormitoryArea.OnMoveToDormitory = null;
            Kaede.MovementLocked = true;
            Fader.FadeOut(() =>
                {
                    // Mirrors the dormitory-side handler: the area's dormitory door slide is
                    // disabled after the fade-out, then the dormitory is built with the matching
                    // arrival type.
                    DormitoryArea.DormitoryGenkanR.SlideType = SyoujiSlideType.Disabled;
                    RunDormitory(DormitoryStartType.FromDormitoryArea);
                });
        }

        private void OnExitDormitoryAreaToForestA()
        {
            ExitAreaCommon();
            DormitoryArea.OnMoveToForestA = null;
            Kaede.MovementLocked = true;
            // The From value names the stage being left, and it picks the entry point in the
            // destination's Run method; here Kaede appears at ForestA's edge at (15, 2.5).
            Fader.FadeOut(() => RunForestA(ForestAStartType.FromDormitoryArea));
        }

        private void OnExitForestAToForestB()
        {
            ExitAreaCommon();
            ForestA.OnMoveToForestB = null;
            Kaede.MovementLocked = true;
            // ForestA to ForestB uses the route whose walk-in starts at (6, 8.5).
            Fader.FadeOut(() => RunForestB(ForestBStartType.FromForestA));
        }

        private void OnExitForestAToDormitoryArea()
        {
            ExitAreaCommon();
            ForestA.OnMoveToDormitoryArea = null;
            Kaede.MovementLocked = true;
            Fader.FadeOut(() => RunDormitoryArea(DormitoryAreaStartType.FromForestA));
        }

        private void OnExitForestAToSchoolArea()
        {
            ExitAreaCommon();
            ForestA.OnMoveToSchoolArea = null;
            Kaede.MovementLocked = true;
            Fader.FadeOut(() => RunSchoolArea(SchoolAreaStartType.FromForestA));
        }

        private void OnExitForestAToVillage()
        {
            ExitAreaCommon();
            ForestA.OnMoveToVillage = null;
            Kaede.MovementLocked = true;
            // The village arrival differs from the others: Kaede is placed turned 90 degrees and
            // does not walk in.
            Fader.FadeOut(() => RunVillage(VillageStartType.FromForestA));
        }

        private void OnExitForestBToForestA()
        {
            ExitAreaCommon();
            ForestB.OnMoveToForestA = null;
            Kaede.MovementLocked = true;
            Fader.FadeOut(() => RunForestA(ForestAStartType.FromForestB));
        }

        private void OnExitForestBToSchoolArea()
        {
            ExitAreaCommon();
            ForestB.OnMoveToSchoolArea = null;
            Kaede.MovementLocked = true;
            Fader.FadeOut(() => RunSchoolArea(SchoolAreaStartType.FromForestB));
        }

        private void OnExitSchoolAreaToForestA()
        {
            ExitAreaCommon();
            SchoolArea.OnMoveToForestA = null;
            Kaede.MovementLocked = true;
            Fader.FadeOut(() => RunForestA(ForestAStartType.FromSchoolArea));
        }

        private void OnExitSchoolAreaToForestB()
        {
            ExitAreaCommon();
            SchoolArea.OnMoveToForestB = null;
            Kaede.MovementLocked = true;
            Fader.FadeOut(() => RunForestB(ForestBStartType.FromSchoolArea));
        }

        /// <summary>
        /// The yard's left main entrance leads to the school arrival of the same name, and the
        /// return path below maps the left side back the same way.
        /// </summary>
        private void OnExitSchoolAreaToSchoolEntranceLeft()
        {
            ExitAreaCommon();
            SchoolArea.OnMoveToSchoolEntranceLeft = null;
            Kaede.MovementLocked = true;
            Fader.FadeOut(() => RunSchool(SchoolStartType.FromSchoolAreaEntranceLeft));
        }

        private void OnExitSchoolAreaToSchoolEntranceRight()
        {
            ExitAreaCommon();
            SchoolArea.OnMoveToSchoolEntranceRight = null;
            Kaede.MovementLocked = true;
            Fader.FadeOut(() => RunSchool(SchoolStartType.FromSchoolAreaEntranceRight));
        }

        private void OnExitSchoolAreaToSchoolSideEntranceLeft()
        {
            ExitAreaCommon();
            SchoolArea.OnMoveToSchoolSideEntranceLeft = null;
            Kaede.MovementLocked = true;
            Fader.FadeOut(() => RunSchool(SchoolStartType.FromSchoolAreaSideEntranceLeft));
        }

        private void OnExitSchoolAreaToSchoolSideEntranceRight()
        {
            ExitAreaCommon();
            SchoolArea.OnMoveToSchoolSideEntranceRight = null;
            Kaede.MovementLocked = true;
            Fader.FadeOut(() => RunSchool(SchoolStartType.FromSchoolAreaSideEntranceRight));
        }

        private void OnExitSchoolAreaToSchoolCafeteriaEntranceLeft()
        {
            ExitAreaCommon();
            SchoolArea.OnMoveToSchoolCafeteriaEntranceLeft = null;
            Kaede.MovementLocked = true;
            // The cafeteria doors follow the same left and right naming in both directions, so the
            // six yard and school handlers form three matched pairs of door sides.
            Fader.FadeOut(() => RunSchool(SchoolStartType.FromSchoolAreaCafeteriaEntranceLeft));
        }

        private void OnExitSchoolAreaToSchoolCafeteriaEntranceRight()
        {
            ExitAreaCommon();
            SchoolArea.OnMoveToSchoolCafeteriaEntranceRight = null;
            Kaede.MovementLocked = true;
            Fader.FadeOut(() => RunSchool(SchoolStartType.FromSchoolAreaCafeteriaEntranceRight));
        }

        private void OnExitSchoolToSchoolAreaEntranceLeft()
        {
            ExitAreaCommon();
            School.OnMoveToSchoolAreaEntranceLeft = null;
            Kaede.MovementLocked = true;
            // Returning from the school, the arrival type names the door used, which selects both
            // the yard walk-out and the door forced open there.
            Fader.FadeOut(() => RunSchoolArea(SchoolAreaStartType.FromSchoolEntranceLeft));
        }

        private void OnExitSchoolToSchoolAreaEntranceRight()
        {
            ExitAreaCommon();
            School.OnMoveToSchoolAreaEntranceRight = null;
            Kaede.MovementLocked = true;
            Fader.FadeOut(() => RunSchoolArea(SchoolAreaStartType.FromSchoolEntranceRight));
        }

        private void OnExitSchoolToSchoolAreaSideEntranceLeft()
        {
            ExitAreaCommon();
            School.OnMoveToSchoolAreaSideEntranceLeft = null;
            Kaede.MovementLocked = true;
            Fader.FadeOut(() => RunSchoolArea(SchoolAreaStartType.FromSchoolSideEntranceLeft));
        }

        private void OnExitSchoolToSchoolAreaSideEntranceRight()
        {
            ExitAreaCommon();
            School.OnMoveToSchoolAreaSideEntranceRight = null;
            Kaede.MovementLocked = true;
            Fader.FadeOut(() => RunSchoolArea(SchoolAreaStartType.FromSchoolSideEntranceRight));
        }

        private void OnExitSchoolToSchoolAreaCafeteriaEntranceLeft()
        {
            ExitAreaCommon();
            School.OnMoveToSchoolAreaCafeteriaEntranceLeft = null;
            Kaede.MovementLocked = true;
            Fader.FadeOut(() => RunSchoolArea(SchoolAreaStartType.FromSchoolCafeteriaEntranceLeft));
        }

        private void OnExitSchoolToSchoolAreaCafeteriaEntranceRight()
        {
            ExitAreaCommon();
            School.OnMoveToSchoolAreaCafeteriaEntranceRight = null;
            Kaede.MovementLocked = true;
            Fader.FadeOut(() => RunSchoolArea(SchoolAreaStartType.FromSchoolCafeteriaEntranceRight));
        }

        private void OnExitVillageToForestA()
        {
            ExitAreaCommon();
            Village.OnMoveToForestA = null;
            Kaede.MovementLocked = true;
            // ForestA receives four From types; this one starts Kaede at (-7, 21.5).
            Fader.FadeOut(() => RunForestA(ForestAStartType.FromVillage));
        }

        /// <summary>
        /// These empty hooks run on every arrival at their stage, after the fade-in request and
        /// before exits are armed. Overriding one lets a subclass preset exit slots or start stage
        /// events each time Kaede enters.
        /// </summary>
        protected virtual void OnEnterDormitory()
        {
        }
        protected virtual void OnEnterDormitoryArea()
        {
        }
        protected virtual void OnEnterForestA()
        {
        }
        protected virtual void OnEnterForestB()
        {
        }
        protected virtual void OnEnterSchoolArea()
        {
        }
        protected virtual void OnEnterSchool()
        {
        }
        protected virtual void OnEnterVillage()
        {
        }
        #endregion

        /// <summary>
        /// 祈りイベント登録：校庭
        /// </summary>
        protected void ConfigureInoriSchool()
        {
        }

        /// <summary>
        /// 祈りイベント登録：林B
        /// </summary>
        protected void ConfigureInoriForestB()
        {
        }

        /// <summary>
        /// 祈り回避シーン登録：校庭
        /// </summary>
        private void OnInoriSchoolArea()
        {
            // The ID comes from the runtime subclass type, so each derived part records its own
            // ID. It is added to the school-yard list in the system data, and the system save is
            // written at once.
            int id = PartTranslator.GetPartID(GetType());
            SaveDataLibrary.CurrentSystemData.InoriSchoolAreaParts.Add(id);
            SaveDataLibrary.SaveSystem();
        }

        /// <summary>
        /// 祈り回避シーン登録：林B
        /// </summary>
        private void OnInoriForestB()
        {
            // Same steps as the school-yard version, but the ID goes into the ForestB list.
            int id = PartTranslator.GetPartID(GetType());
            SaveDataLibrary.CurrentSystemData.InoriForestBParts.Add(id);
            SaveDataLibrary.SaveSystem();
        }

        /// <summary>
        /// スタッフロールをスキップ可能なシステムタスクを作成する
        /// </summary>
        /// <param name="type">タイプ</param>
        /// <param name="posX">X</param>
        /// <param name="posY">Y</param>
        /// <returns>システムタスク</returns>
        protected AnonymousTask CreateSubtitleTask(string type, float posX, float posY)
        {
            // Returns null for any type not in the chosen language's table, without touching the
            // text slot, so callers must check the result before scheduling it.
            string text = null;
            bool isCenter = true;

            // Localizer
            if (SaveDataLibrary.CurrentSystemData.Language == LanguageType.English)
            {
                switch (type)
                {
                    case "presents":
                        text = "taltalin presents";
                        break;
                    case "presents2":
                        text = "A game by\nKenta Oshiro";
                        break;
                    case "original":
                        text = "Original Work      \n   \"Miko Gakkou\"\n  Kenta Oshiro\ntaltalin     ";
                        break;
                    case "plan":
                        text =
                            "Planning                     \nKenta Oshiro         \nDaniel Harlow         \n     Sota Kurihara（LandScape）";
                        break;
                    case "scenario":
                        text = "Scenario         \n    Kazuki Tomita";
                        break;
                    case "cg":
                        text = "CG Design        \n    Ryo Hasegawa  \n    Lucas Moreira";
                        break;
                    case "program":
                        text = "Programming     \n    Kenta Oshiro";
                        break;
                    case "script":
                        text = "Scripting   \n   Mio Kaname\nAyane  ";
                        break;
                    case "illustration":
                        text = "Illustrations\n    Nagisa   ";
                        break;
                    case "music":
                        text = "Music Production\n    Project RAS \n    Hotaru      ";
                        break;
                    case "development":
                        text = "Production/Development\nTalvitra Miko Gakkou student council";
                        break;
                    case "direction":
                        text = "Direction\nKenta Oshiro";
                        break;
                    case "production":
                        text = "Production\ntaltalin";
                        break;
                    case "kaede":
                        text = "Kaede Yamabuki\nMei Aoyagi";
                        break;
                    case "sanae":
                        text = "Sanae Aisaki\nSaki Nomura";
                        break;
                    case "yuu":
                        text = "Yuu Mihara\nHana Mizuki";
                        break;
                    case "tsukasa":
                        text = "Tsukasa\nRina Takeda";
                        break;
                    case "tama":
                        text = "Tamako Kisaragi\nMomo";
                        break;
                    case "honoka":
                        text = "Honoka\nKinako";
                        break;
                    case "kiki":
                        text = "Kiki\nAyane";
                        break;
                    case "ami":
                        text = "Ami Tatara\nTsumugi";
                        break;
                    case "yuka":
                        text = "Yuka Tsukumo\nNaomi Kubota";
                        break;
                }
            }
            else
            {
                switch (type)
                {
                    case "presents":
                        text = "taltalin presents";
                        break;
                    case "presents2":
                        text = "A game by\n大城 健太";
                        break;
                    case "original":
                        text = "原作　　　　「巫女学校」　\n　　　　　　大城 健太\n　　　　　　taltalin　　　　";
                        break;
                    case "plan":
                        text = "企画　　　　大城 健太　　　　\n　　　　　　Daniel Harlow　　　　　\n　　　　　　栗原 蒼太（LandScape）";
                        break;
                    case "scenario":
                        text = "脚本　　　　富田 カズキ";
                        break;
                    case "cg":
                        text = "CGデザイン　　　　　 \n　　はせがわ りょう　　　 \n　　モレイラ ルーカス";
                        break;
                    case "program":
                        text = "プログラム　　　　\n　　大城 健太";
                        break;
                    case "script":
                        text = "スクリプト　　　 \n　　ミオ=カナメ\n　　彩音　　　　 ";
                        break;
                    case "illustration":
                        text = "イラスト　　\n　　ナギサ";
                        break;
                    case "music":
                        text = "音楽制作　　　 \n　　Project RAS\n　　ほたる～ 　";
                        break;
                    case "development":
                        text = "製作・開発　妖ノ山巫女学校生徒会";
                        break;
                    case "direction":
                        text = "監督　　　　大城 健太";
                        break;
                    case "production":
                        text = "制作\ntaltalin";
                        break;
                    case "kaede":
                        text = "山吹 楓\nあおやぎ めい";
                        break;
                    case "sanae":
                        text = "藍咲 沙苗\n野村 沙希";
                        break;
                    case "yuu":
                        text = "三原 ゆう\n水木 はな";
                        break;
                    case "tsukasa":
                        text = "ツカサ\n武田 里奈";
                        break;
                    case "tama":
                        text = "如月 霊子\nもも";
                        break;
                    case "honoka":
                        text = "穂乃香\nきなこ";
                        break;
                    case "kiki":
                        text = "キキ\n彩音";
                        break;
                    case "ami":
                        text = "多田羅 亜美\n紬";
                        break;
                    case "yuka":
                        text = "九十九 由佳\n久保田 直美";
                        break;
                }
            }

            if (text == null)
            {
                return null;
            }

            // Centered at (posX, posY). Size 0.7 and line height 0.45 are the same values the
            // credits columns use.
            TextRenderingEntry entry = new TextRenderingEntry(text, new PointF(posX, posY), 0,
                TextRenderingAnchor.Center, isCenter ? TextRenderingAlign.Center : TextRenderingAlign.Left);
            entry.Size = 0.7f;
            entry.LineHeight = 0.45f;
            entry.Red = 1;
            entry.Green = 1;
            entry.Blue = 1;
            // The entry starts invisible but is registered at once, so it appears only when the
            // returned task runs.
            entry.Alpha = 0;
            SetAdditionalTextEntry(entry);

            // These locals are captured by the lambda, so each call gets its own counters and
            // state.
            int currentFrame = 0;
            int state = 0;
            int fadeFrames = 30;
            int waitFrames = 160;
            // Per-tick state machine: state 0 fades in over fadeFrames (30), state 1 holds for
            // waitFrames (160), state 2 fades out over 30. For example, alpha is 15/30 = 0.5 at
            // tick 15 and reaches 1 at tick 30, and the whole run lasts 30 + 160 + 30 = 220 ticks
            // before the task returns false.
            return new AnonymousTask(() =>
                {
                    ++currentFrame;
                    if (state == 0)
                    {
                        entry.Alpha = currentFrame / (float)fadeFrames;
                        if (entry.Alpha >= 1)
                        {
                            entry.Alpha = 1;
                            // Resetting the counter on each state change makes every state count
                            // from 1.
                            currentFrame = 0;
                            state = 1;
                        }
                    }
                    else if (state == 1)
                    {
                        if (currentFrame >= waitFrames)
                        {
                            currentFrame = 0;
                            state = 2;
                        }
                    }
                    else if (state == 2)
                    {
                        // Fade-out mirrors the fade-in: tick 10 of this state gives (30 - 10) /
                        // 30, about 0.67, and tick 30 gives 0.
                        entry.Alpha = (fadeFrames - currentFrame) / (float)fadeFrames;
                        if (entry.Alpha <= 0)
                        {
                            entry.Alpha = 0;
                            // The slot is cleared with null on exit without checking what it
                            // holds, so an entry set by another subtitle in the meantime is
                            // removed too.
                            SetAdditionalTextEntry(null);
                            return false;
                        }
                    }
                    return true;
                }, Task);
        }

        /// <summary>
        /// スタッフロールをスキップ可能なシステムタスクを作成する
        /// </summary>
        /// <param name="startY">Y開始位置</param>
        /// <param name="speedY">スクロール速度</param>
        /// <param name="totalFrames">総フレーム</param>
        /// <param name="stopY">スクロール停止位置</param>
        /// <returns>システムタスク</returns>
        protected AnonymousTask CreateCreditsTask(float startY, float speedY, int totalFrames, int stopY)
        {
            // Builds three text columns that scroll together: text1 has section headings centered,
            // text2 has role labels right-aligned left of center, and text3 has names left-aligned
            // right of center. Rows line up only because the line breaks match across the three
            // strings, so a line added to one column needs padding lines in the others.
            string text1 = null;
            string text2 = null;
            string text3 = null;

            // Localizer
            if (SaveDataLibrary.CurrentSystemData.Language == LanguageType.English)
            {
                text1 = "Cast\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n" +
                        "Staff\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n" +
                        "Additional Music Material\r\nindiesfx.co.uk\r\n\r\n\r\n\r\n\r\n" +
                        "Ending Theme\r\n「Starry Days」\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n" +
                        "Development Collaboration\r\nMasaki\r\nTaka\r\n\r\n" +
                        "Special Thanks\r\nFelipe Duarte\r\nKurosawa\r\nTeam Evergreen\r\nShinji Arai\r\nChiiki Keikaku Sekkei Jimusho\r\nMakoto Iida\r\nAkagi Workshop\r\n\r\n...and you!\r\n\r\n\r\n\r\n" +
                        "Production/Development\r\nTalvitra Miko Gakkou student council\r\n\r\n" +
                        "Direction\r\nKenta Oshiro\r\n\r\n" +
                        "Production\r\ntaltalin\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n" +
                        "©2014-2015\r\n" +
                        "Talvitra Miko Gakkou student council/taltalin";

                text2 =
                    "\r\n\r\nKaede Yamabuki\r\nSanae Aisaki\r\nYuu Mihara\r\nTsukasa\r\nTamako Kisaragi\r\nHonoka\r\nKiki\r\nAmi Tatara\r\nYuka Tsukumo\r\n\r\n\r\n\r\nPlanning\r\n\r\n\r\n\r\n\r\nScenario\r\n\r\nCG Design\r\n\r\n\r\nProgramming\r\n\r\nScripting\r\n\r\n\r\nIllustrations\r\n\r\nMusic Production\r\n\r\n\r\n\r\n\r\n\r\nSound Material\r\n\r\n\r\n\r\n\r\nComposing\r\nLyrics\r\n\r\nVocal\r\n\r\nEditing\r\n\r\nProofreading\r\n\r\n\r\nSubtitles\r\n\r\n\r\nArchitectural Advisor\r\n\r\nRecording\r\n\r\n\r\nDisc Production\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n";

                text3 =
                    "\r\n\r\nMei Aoyagi\r\nSaki Nomura\r\nHana Mizuki\r\nRina Takeda\r\nMomo\r\nKinako\r\nAyane\r\nTsumugi\r\nNaomi Kubota\r\n\r\n\r\n\r\nKenta Oshiro\r\nDaniel Harlow\r\nSota Kurihara\r\n  （LandScape）\r\n\r\nKazuki Tomita\r\n\r\nRyo Hasegawa\r\nLucas Moreira\r\n\r\nKenta Oshiro\r\n\r\nMio Kaname\r\nAyane\r\n\r\nNagisa\r\n\r\nProject RAS\r\nHotaru\r\n\r\n\r\n\r\n\r\nSoundDogs.com\r\nindiesfx.co.uk\r\n\r\n\r\n\r\nOwen Marsh\r\nKaede Yamabuki \r\n（Mei Aoyagi）\r\nKaede Yamabuki \r\n（Mei Aoyagi）\r\nProject RAS\r\n\r\nYuto Sakai\r\nTaka\r\n\r\nHaruto Ise\r\nDaniel Harlow\r\n\r\nShun Matsui\r\n\r\nStudio NODE\r\nStudio Shamanika\r\n\r\nTechtrans\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n";
            }
            else
            {
                text1 =
                    "出演\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n" +
                    "スタッフ\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n" +
                    "追加音楽素材\r\nindiesfx.co.uk\r\n\r\n\r\n\r\n\r\n" +
                    "エンディングテーマ\r\n「Starry Days」\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n" +
                    "開発協力\r\n正樹\r\nタカ\r\n\r\n" +
                    "スペシャルサンクス\r\nドゥアルテ フェリペ\r\n黒沢\r\nチーム常緑樹\r\n新井 慎二\r\n地域計画設計事務所\r\n飯田 誠\r\n赤城工房\r\n\r\n...and you!\r\n\r\n\r\n\r\n" +
                    "製作/開発\r\n妖ノ山巫女学校生徒会\r\n\r\n" +
                    "監督\r\n大城 健太\r\n\r\n" +
                    "制作\r\ntaltalin\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n" +
                    "©2014-2015\r\n" +
                    "妖ノ山巫女学校生徒会/taltalin";

                text2 =
                    "\r\n\r\n山吹 楓\r\n藍咲 沙苗\r\n三原 ゆう\r\nツカサ\r\n如月 霊子\r\n穂乃香\r\nキキ\r\n多田羅 亜美\r\n九十九 由佳\r\n\r\n\r\n\r\n企画\r\n\r\n\r\n\r\n\r\n脚本\r\n\r\nCGデザイン\r\n\r\n\r\nプログラム\r\n\r\nスクリプト\r\n\r\n\r\nイラスト\r\n\r\n音楽制作\r\n\r\n\r\n\r\n\r\n\r\n音響素材\r\n\r\n\r\n\r\n\r\n作曲\r\n作詞\r\n\r\n唄\r\n\r\n編曲\r\n\r\n脚本校正\r\n\r\n\r\n字幕\r\n\r\n\r\n建築アドバイサー\r\n\r\n録音\r\n\r\n\r\nディスクプレス\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n";

                text3 =
                    "\r\n\r\nあおやぎ めい\r\n野村 沙希\r\n水木 はな\r\n武田 里奈\r\nもも\r\nきなこ\r\n彩音\r\n紬\r\n久保田 直美\r\n\r\n\r\n\r\n大城 健太\r\nDaniel Harlow\r\n栗原 蒼太\r\n  （LandScape）\r\n\r\n富田 カズキ\r\n\r\nはせがわ りょう\r\nモレイラ ルーカス\r\n\r\n大城 健太\r\n\r\nミオ=カナメ\r\n彩音\r\n\r\nナギサ\r\n\r\nProject RAS\r\nほたる～\r\n\r\n\r\n\r\n\r\nSoundDogs.com\r\nindiesfx.co.uk\r\n\r\n\r\n\r\nマーシュ オーウェン\r\n山吹 楓\r\n（あおやぎ めい）\r\n山吹 楓\r\n（あおやぎ めい）\r\nProject RAS\r\n\r\n酒井 優斗\r\nタカ\r\n\r\n伊勢 陽翔\r\nDaniel Harlow\r\n\r\n松井 駿\r\n\r\nStudio NODE\r\nスタジオシャーマニカ\r\n\r\nテックトランス\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n";
            }

            // fadeFrames sets both the fade-in and fade-out length, and spacingX is the gap from
            // center to the label and name columns.
            int currentFrame = 0;
            int fadeFrames = 100;
            float spacingX = 15;

            // The heading column sits at X 0, centered, from the same startY as the other two.
            TextRenderingEntry entryLine1 = new TextRenderingEntry(text1, new PointF(0, startY), 0,
                TextRenderingAnchor.Center, TextRenderingAlign.Center);
            entryLine1.Size = 0.7f;
            entryLine1.LineHeight = 0.45f;
            entryLine1.Red = 1;
            entryLine1.Green = 1;
            entryLine1.Blue = 1;
            entryLine1.Alpha = 0;

            // Labels end at X -15 through right alignment, so they hug the center gap.
            TextRenderingEntry entryLine2 = new TextRenderingEntry(text2, new PointF(-spacingX, startY), 0,
                TextRenderingAnchor.Center, TextRenderingAlign.Right);
            entryLine2.Size = 0.7f;
            entryLine2.LineHeight = 0.45f;
            entryLine2.Red = 1;
            entryLine2.Green = 1;
            entryLine2.Blue = 1;
            entryLine2.Alpha = 0;

            // Names start at X +15 through left alignment, across the gap from the labels.
            TextRenderingEntry entryLine3 = new TextRenderingEntry(text3, new PointF(spacingX, startY), 0,
                TextRenderingAnchor.Center, TextRenderingAlign.Left);
            entryLine3.Size = 0.7f;
            entryLine3.LineHeight = 0.45f;
            entryLine3.Red = 1;
            entryLine3.Green = 1;
            entryLine3.Blue = 1;
            entryLine3.Alpha = 0;

            // All three entries are handed to Task before the returned task runs, starting at
            // alpha 0, so they are registered but invisible until the first tick.
            Task.SetCredits(entryLine1, entryLine2, entryLine3);
            // Per tick: at totalFrames the task clears the credits and ends; before that it fades
            // in over the first 100 ticks, fades out over the last 100 and holds alpha 1 in
            // between. With totalFrames 1000, tick 50 gives 0.5, tick 950 gives 0.5, and tick 999
            // gives 0.01 as the last value drawn.
            return new AnonymousTask(() =>
                {
                    ++currentFrame;
                    if (currentFrame >= totalFrames)
                    {
                        Task.ClearCredits();
                        return false;
                    }
                    // Fade-in is tested first, so when totalFrames is under 200 the two ranges
                    // overlap and fade-in wins; with totalFrames 150, tick 80 gives 0.8 rather
                    // than the fade-out's 0.7.
                    if (currentFrame < fadeFrames)
                    {
                        SetCreditsAlpha(currentFrame / (float)fadeFrames);
                    }
                    else if (currentFrame >= totalFrames - fadeFrames)
                    {
                        SetCreditsAlpha((totalFrames - currentFrame) / (float)fadeFrames);
                    }
                    else
                    {
                        SetCreditsAlpha(1f);
                    }

                    // Scrolling is linear in ticks and clamped only from above. With startY -20,
                    // speedY 0.02 and stopY 10, y is -18 at tick 100 and stays at 10 from tick
                    // 1500 on, while the fades and the totalFrames count keep running.
                    float y = startY + currentFrame * speedY;
                    if (y > stopY)
                    {
                        y = stopY;
                    }

                    // Column X offsets are passed again every tick: 0 for headings, -15 and +15
                    // for the side columns, matching the entries built above.
                    SetCreditsPosition(y, 0, -spacingX, spacingX);

                    return true;
                }, Task);
        }

        /// <summary>
        /// カメラをアニメーションさせる
        /// </summary>
        /// <param name="x">カメラX</param>
        /// <param name="z">カメラZ</param>
        /// <param name="y">カメラY</param>
        /// <param name="x0">開始位置X</param>
        /// <param name="z0">開始位置Z</param>
        /// <param name="y0">開始位置Y</param>
        /// <param name="x1">終了位置X</param>
        /// <param name="z1">終了位置Z</param>
        /// <param name="y1">終了位置Y</param>
        /// <param name="time">秒数</param>
        protected void AnimateCamera(float x, float z, float y, float x0, float z0, float y0, float x1, float z1, float y1, float time)
        {
            // The duration is converted at Game.LogicFramerate (60) ticks per second and truncated.
            // For example, time 2.5 gives 150 frames, and time under 1/60 gives 0 frames.
            int frames = (int)(time * Game.LogicFramerate);
            // Captured by the task below, so each call keeps its own counter.
            int currentFrame = 0;
            // The camera is placed once at (x, z, y), and only its look-at target moves afterward;
            // the arguments run in X, Z, Y order throughout.
            AutomaticCamera.PlaceAt(x, z, y);
            AutomaticCamera.PointTo(x0, z0, y0);
            // The field of view is reset to 56 degrees on every call, whatever it was before.
            AutomaticCamera.FOV = UtilMath.DegToRad(56);
            // AddTask returns at once and the animation runs over later ticks. Each tick advances
            // the counter and points the camera along the straight line from (x0, z0, y0) to (x1,
            // z1, y1); with frames 150 and X from 0 to 3, tick 50 looks at X 1.0 and tick 150 at X
            // 3.
            AddTask(() =>
                {
                    if (currentFrame > frames)
                        return false;
                    ++currentFrame;
                    AutomaticCamera.PointTo(
                        UtilMath.Lerp(0, frames, x0, x1, currentFrame),
                        UtilMath.Lerp(0, frames, z0, z1, currentFrame),
                        UtilMath.Lerp(0, frames, y0, y1, currentFrame));
                    return true;
                });
        }

        /// <summary>
        /// 亜美と由佳（モドキ）のシーンを初期化する
        /// </summary>
        protected virtual void PrepareAmiYuka()
        {
            // RunSchool calls this on every school entry while IsAmiYukaScene is set, and this
            // base version throws, so the entry setup stops here unless a subclass overrides it.
            throw new InvalidOperationException();
        }
        
        /// <summary>
        /// Installed as School.OnExitSchoolHook on each school entry. It clears IsAmiYukaRunning
        /// only when IsAmiYukaScene is set, and leaves IsAmiYukaScene itself unchanged, so a later
        /// school entry prepares the scene again.
        /// </summary>
        protected void EndAmiYuka()
        {
            if (!IsAmiYukaScene)
            {
                return;
            }
            IsAmiYukaRunning = false;
        }
    }
}
