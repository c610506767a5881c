/*
 * Runs one game session: it owns the nine characters and two stages, wires every game object to
 * its own callbacks, and swaps the current part, stage and character set as parts request them. A
 * stage or character change unloads resources no longer needed, loads new ones, and queues a
 * polling task that builds objects once Resources.Ready is true. A shared pending counter lets a
 * part wait until all such changes have finished. The per-frame UpdateFunction moves from
 * Initialize to Idle after any scene change, and only SetGameMode brings back UpdateAutomatic or
 * UpdateManual. Camera moves are eased between two cameras, and nine talk-mark renderers mark
 * characters that can be interacted with in manual mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mirai.Common.Util;
using Mirai.Common.Graphics;
using Mirai.Common.Resources;
using Mikostory2.GameObjects;
using Mikostory2.GameObjects.Characters;
using Mikostory2.GameObjects.Parts;
using Mikostory2.GameObjects.Stages;
using Mikostory2.GameObjects.Resource;

namespace Mikostory2.Tasks
{
    public class GameTask : BaseGameTask
    {
        public CharacterKaede Kaede;
        public CharacterSanae Sanae;
        public CharacterYuu Yuu;
        public CharacterTsukasaF TsukasaF;
        public CharacterHonoka Honoka;
        public CharacterTama Tama;
        public CharacterKiki Kiki;
        public CharacterYuka Yuka;
        public CharacterAmi Ami;

        /// <summary>
        /// Yields the nine character fields in a fixed order. UpdateManual relies on this order,
        /// because the position of a character here is the index of its talk-mark renderer.
        /// </summary>
        public IEnumerable<Character> Characters
        {
            get
            {
                yield return Kaede;
                yield return Sanae;
                yield return Yuu;
                yield return TsukasaF;
                yield return Honoka;
                yield return Tama;
                yield return Kiki;
                yield return Yuka;
                yield return Ami;
                yield break;
            }
        }

        public StageDormitory Dormitory;
        public StageDormitoryArea DormitoryArea;

        /// <summary>
        /// Yields both stage fields so that SetupObjects can wire them the same way as the
        /// characters.
        /// </summary>
        public IEnumerable<Stage> Stages
        {
            get
            {
                yield return Dormitory;
                yield return DormitoryArea;
                yield break;
            }
        }

        SubtitlesTask SubtitlesTask { get; set; }
        ManualInputTask InputTask { get; set; }
        PositionalAudioTask AudioTask { get; set; }
        DemoTestTask DemoTask { get; set; }
        /// <summary>
        /// Read in Initialize, so it must be assigned from outside before the first update runs.
        /// </summary>
        public LoadingTask LoadingTask { get; set; }

        /// <summary>
        /// Part type created with this task as its only constructor argument when Initialize runs.
        /// </summary>
        private Type entryPartType;
        private Part currentPart;
        private Stage currentStage;
        /// <summary>
        /// Resource names that the current stage and the current character set hold loaded. The
        /// next change is compared against them, so that only the difference is unloaded or loaded.
        /// </summary>
        private List<string> currentStageResources;
        private List<string> currentCharacterResources;
        private CharacterType[] currentCharacterTypes;

        /// <summary>
        /// Number of stage or character changes still waiting for resources. Each change increments
        /// it and its task decrements it, and a part's WaitForResourcesCallback waits until it is
        /// back at zero.
        /// </summary>
        private int waitingObjectCount;
        private Camera cameraObject;

        /// <summary>
        /// The camera eased from during a transition. It is null when no transition is running.
        /// </summary>
        private Camera interpolationOldCamera;
        /// <summary>
        /// The target camera. It is null after ResetCamera, and while it is null the next SetCamera
        /// snaps instead of easing.
        /// </summary>
        private Camera interpolationNewCamera;
        private float interpolationCameraDuration;
        /// <summary>
        /// Transition progress from 0 toward 1, advanced by UpdateCamera.
        /// </summary>
        private float interpolationCameraValue;

        private GameMode currentMode;

        private CurtainRenderer faderRenderer;
        /// <summary>
        /// One GUI renderer per character, indexed in the order of Characters. It stays null until
        /// LoadTalkMark's two waits finish.
        /// </summary>
        private GUIRenderer[] talkRenderers;

        public GameTask(Type entryPartType)
        {
            this.entryPartType = entryPartType;
            currentStage = null;
            currentStageResources = new List<string>();
            currentCharacterResources = new List<string>();
            currentCharacterTypes = new CharacterType[0];
            waitingObjectCount = 0;
            cameraObject = new Camera();
            interpolationOldCamera = null;
            interpolationNewCamera = null;
            interpolationCameraDuration = 0.0f;
            interpolationCameraValue = 0.0f;
            currentMode = GameMode.Automatic;

            SetupObjects();

            // Heavy setup such as renderers and subtasks is deferred to the first update, so
            // construction only builds and wires the game objects.
            UpdateFunction = Initialize;
        }

        /// <summary>
        /// The characters must be created before the loop, because Characters yields the fields and
        /// would otherwise yield nulls.
        /// </summary>
        private void SetupObjects()
        {
            Kaede = new CharacterKaede(this);
            Sanae = new CharacterSanae(this);
            Yuu = new CharacterYuu(this);
            TsukasaF = new CharacterTsukasaF(this);
            Honoka = new CharacterHonoka(this);
            Tama = new CharacterTama(this);
            Kiki = new CharacterKiki(this);
            Ami = new CharacterAmi(this);
            Yuka = new CharacterYuka(this);

            foreach (Character i in Characters)
            {
                SetupObject(i);
            }

            Dormitory = new StageDormitory(this);
            DormitoryArea = new StageDormitoryArea(this);

            foreach (Stage i in Stages)
            {
                SetupObject(i);
            }
        }

        /// <summary>
        /// Gives a game object its whole link to this task: scene changes, camera, mode, fader,
        /// resources and audio all go through these delegates. The fader lambdas read faderRenderer
        /// when they are called, not when they are wired, because the renderer is only created in
        /// Initialize.
        /// </summary>
        private void SetupObject(GameObject gameObject)
        {
            gameObject.ChangePartCallback = SetCurrentPart;
            gameObject.ChangeStageCallback = SetCurrentStage;
            gameObject.ChangeCharactersCallback = SetCurrentCharacters;
            gameObject.SetCameraCallback = SetCamera;
            gameObject.AddTaskCallback = AddTask;
            gameObject.SetGameModeCallback = SetGameMode;
            gameObject.GetGameModeCallback = () => { return currentMode; };
            gameObject.SetFaderColorCallback = (r, g, b, a) => { faderRenderer.R = r; faderRenderer.G = g; faderRenderer.B = b; faderRenderer.A = a; };
            gameObject.GetFaderRCallback = () => { return faderRenderer.R; };
            gameObject.GetFaderGCallback = () => { return faderRenderer.G; };
            gameObject.GetFaderBCallback = () => { return faderRenderer.B; };
            gameObject.GetFaderACallback = () => { return faderRenderer.A; };
            gameObject.LoadResourceCallback = (resource, callback) => LoadResource(resource, callback);
            gameObject.UnloadResourceCallback = (resource) => UnloadResource(resource);
            // The voice file name without its extension goes to the subtitles before the
            // positional audio entry is created, so subtitles can match the clip that is about to
            // play.
            gameObject.PlayCharacterAudioCallback = (resource, character) =>
            {
                SubtitlesTask.SetVoice(System.IO.Path.GetFileNameWithoutExtension(resource));
                return AudioTask.AddAudioEntry(Resources[resource], character);
            };
            gameObject.PlayFixedAudioCallback = (resource, x, z, y) => AudioTask.AddAudioEntry(Resources[resource], x, z, y);
            gameObject.ShowDemoTextCallback = () => { ShowDemo(); };
            gameObject.EndDemoCallback = () => { EndDemo(); };
            gameObject.CameraObject = cameraObject;
        }

        /// <summary>
        /// Destroys the old part before the new one is wired and initialized. Passing null just
        /// removes the current part, which End uses.
        /// </summary>
        private void SetCurrentPart(Part newPart)
        {
            if (currentPart != null)
            {
                currentPart.Destroy();
            }

            currentPart = newPart;

            if (currentPart == null)
            {
                return;
            }

            SetupObject(currentPart);

            // The part's callback runs only after every pending stage and character change has
            // finished. The queued task returns true to keep polling while waitingObjectCount is
            // above zero, then invokes the callback once and returns false to end.
            currentPart.WaitForResourcesCallback = (callback) =>
            {
                AddTask(() =>
                {
                        if (waitingObjectCount > 0)
                        {
                            return true;
                        }

                        callback();

                        return false;
                    }
                );
            };

            currentPart.Initialize();
        }

        /// <summary>
        /// Chooses the target stage, changes resources at once by set difference, and queues a task
        /// that finishes the switch when loading is done. For example, if the held resources are
        /// {a,b} and the required ones are {b,c}, then a is unloaded, c is loaded, and b is
        /// untouched.
        /// </summary>
        private void SetCurrentStage(StageType stageType, StageTime stageTime)
        {
            Stage newStage;
            List<string> requiredResources;

            switch (stageType)
            {
                case StageType.None:
                    // A new NullStage is made each call, so it never equals the current stage.
                    newStage = new NullStage(this);
                    break;
                case StageType.Dormitory:
                    newStage = Dormitory;
                    break;
                case StageType.DormitoryArea:
                    newStage = DormitoryArea;
                    break;
                default:
                    // Any other stage type is rejected.
                    throw new InvalidOperationException();
            }

            newStage.Time = stageTime;

            requiredResources = newStage.GetRequiredResources();

            // The old stage's objects are removed at once, before the new resources are ready, and
            // only when the stage actually changes.
            if (currentStage != newStage && currentStage != null)
            {
                currentStage.DeleteObjects();
            }

            // Except yields distinct items, so a name listed twice is unloaded or loaded only
            // once.
            foreach (string i in currentStageResources.Except(requiredResources))
            {
                UnloadResource(i);
            }

            foreach (string i in requiredResources.Except(currentStageResources))
            {
                LoadResource(i);
            }

            currentStageResources = requiredResources;
            // Counts this change as pending until the queued task below has finished.
            ++waitingObjectCount;

            AddTask(() =>
                {
                    if (!Resources.Ready)
                    {
                        return true;
                    }

                    // The None stage only unloads resources; it becomes current without creating
                    // objects and lowers the pending count.
                    if (stageType == StageType.None)
                    {
                        currentStage = newStage;
                        --waitingObjectCount;
                        return false;
                    }

                    // Objects are created only when the stage changes. If the same stage is
                    // requested again, it keeps its objects and is only reset.
                    if (currentStage != newStage)
                    {
                        currentStage = newStage;
                        currentStage.CreateObjects();
                    }

                    // Clearing the camera state makes the next SetCamera snap to its target
                    // instead of easing from a camera of the previous scene.
                    ResetCamera();
                    currentStage.ResetObjects();
                    --waitingObjectCount;

                    return false;
                }
            );

            // Stops per-frame character and stage updates until SetGameMode is called again.
            UpdateFunction = Idle;
        }

        /// <summary>
        /// Works like SetCurrentStage but for a set of characters: it gathers the resources of all
        /// requested types, deletes the objects of characters that are no longer requested, changes
        /// resources by difference, and queues a task that builds the newly added characters. Types
        /// that have no case in the switches add nothing.
        /// </summary>
        private void SetCurrentCharacters(CharacterType[] characterTypes)
        {
            List<string> requiredResources = new List<string>();

            foreach (CharacterType i in characterTypes)
            {
                switch (i)
                {
                    case CharacterType.Kaede:
                        requiredResources.AddRange(Kaede.GetRequiredResources());
                        break;
                    case CharacterType.Sanae:
                        requiredResources.AddRange(Sanae.GetRequiredResources());
                        break;
                    case CharacterType.Yuu:
                        requiredResources.AddRange(Yuu.GetRequiredResources());
                        break;
                    case CharacterType.TsukasaF:
                        requiredResources.AddRange(TsukasaF.GetRequiredResources());
                        break;
                    case CharacterType.Honoka:
                        requiredResources.AddRange(Honoka.GetRequiredResources());
                        break;
                    case CharacterType.Tama:
                        requiredResources.AddRange(Tama.GetRequiredResources());
                        break;
                    case CharacterType.Kiki:
                        requiredResources.AddRange(Kiki.GetRequiredResources());
                        break;
                    case CharacterType.Ami:
                        requiredResources.AddRange(Ami.GetRequiredResources());
                        break;
                    case CharacterType.Yuka:
                        requiredResources.AddRange(Yuka.GetRequiredResources());
                        break;
                }
            }


            // Characters that leave the scene lose their objects at once. Characters that stay are
            // left alone.
            foreach (CharacterType i in currentCharacterTypes.Except(characterTypes))
            {
                switch (i)
                {
                    case CharacterType.Kaede:
                        Kaede.DeleteObjects();
                        break;
                    case CharacterType.Sanae:
                        Sanae.DeleteObjects();
                        break;
                    case CharacterType.Yuu:
                        Yuu.DeleteObjects();
                        break;
                    case CharacterType.TsukasaF:
                        TsukasaF.DeleteObjects();
                        break;
                    case CharacterType.Honoka:
                        Honoka.DeleteObjects();
                        break;
                    case CharacterType.Tama:
                        Tama.DeleteObjects();
                        break;
                    case CharacterType.Kiki:
                        Kiki.DeleteObjects();
                        break;
                    case CharacterType.Ami:
                        Ami.DeleteObjects();
                        break;
                    case CharacterType.Yuka:
                        Yuka.DeleteObjects();
                        break;
                }
            }

            foreach (string i in currentCharacterResources.Except(requiredResources))
            {
                UnloadResource(i);
            }

            foreach (string i in requiredResources.Except(currentCharacterResources))
            {
                LoadResource(i);
            }

            currentCharacterResources = requiredResources;
            // Shares the pending counter with stage changes, so a part waits for both kinds of
            // change.
            ++waitingObjectCount;

            AddTask(() =>
                {
                    if (!Resources.Ready)
                    {
                        return true;
                    }

                    // Only characters that are not yet present are created. For example, going
                    // from {Kaede, Sanae} to {Sanae, Yuu} creates Yuu only, while Kaede was
                    // already deleted above.
                    foreach (CharacterType i in characterTypes.Except(currentCharacterTypes))
                    {
                        switch (i)
                        {
                            case CharacterType.Kaede:
                                Kaede.CreateObjects();
                                break;
                            case CharacterType.Sanae:
                                Sanae.CreateObjects();
                                break;
                            case CharacterType.Yuu:
                                Yuu.CreateObjects();
                                break;
                            case CharacterType.TsukasaF:
                                TsukasaF.CreateObjects();
                                break;
                            case CharacterType.Honoka:
                                Honoka.CreateObjects();
                                break;
                            case CharacterType.Tama:
                                Tama.CreateObjects();
                                break;
                            case CharacterType.Kiki:
                                Kiki.CreateObjects();
                                break;
                            case CharacterType.Ami:
                                Ami.CreateObjects();
                                break;
                            case CharacterType.Yuka:
                                Yuka.CreateObjects();
                                break;
                        }
                    }

                    // The current set is updated only here, so until the task runs the Except
                    // above still compares against the previous set.
                    currentCharacterTypes = characterTypes;

                    // Every current character is reset, including those that stayed. A type listed
                    // twice is reset twice, while the Except above creates it only once.
                    foreach (CharacterType i in currentCharacterTypes)
                    {
                        switch (i)
                        {
                            case CharacterType.Kaede:
                                Kaede.ResetObjects();
                                break;
                            case CharacterType.Sanae:
                                Sanae.ResetObjects();
                                break;
                            case CharacterType.Yuu:
                                Yuu.ResetObjects();
                                break;
                            case CharacterType.TsukasaF:
                                TsukasaF.ResetObjects();
                                break;
                            case CharacterType.Honoka:
                                Honoka.ResetObjects();
                                break;
                            case CharacterType.Tama:
                                Tama.ResetObjects();
                                break;
                            case CharacterType.Kiki:
                                Kiki.ResetObjects();
                                break;
                            case CharacterType.Ami:
                                Ami.ResetObjects();
                                break;
                            case CharacterType.Yuka:
                                Yuka.ResetObjects();
                                break;
                        }
                    }

                    --waitingObjectCount;

                    return false;
                }
            );

            UpdateFunction = Idle;
        }

        /// <summary>
        /// Teardown runs in order: an empty character set deletes all character objects and unloads
        /// their resources, the None stage unloads stage resources, and a null part destroys the
        /// part. Then the subtasks end and the renderers this task added are removed.
        /// </summary>
        public override void End()
        {
            SetCurrentCharacters(new CharacterType[0]);
            SetCurrentStage(StageType.None, StageTime.Morning);
            SetCurrentPart(null);

            InputTask.End();
            AudioTask.End();
            SubtitlesTask.End();
            DemoTask.End();

            if (faderRenderer != null)
            {
                Graphics.RemoveRenderer(faderRenderer);
                faderRenderer = null;
            }

            if (talkRenderers != null)
            {
                foreach (GUIRenderer i in talkRenderers)
                {
                    Graphics.RemoveRenderer(i);
                }
                talkRenderers = null;
            }

            base.End();
        }

        /// <summary>
        /// After this, the next SetCamera call sets its target directly with no easing.
        /// </summary>
        private void ResetCamera()
        {
            interpolationOldCamera = null;
            interpolationNewCamera = null;
        }

        /// <summary>
        /// Either snaps to the requested camera or starts easing toward it. A request for the
        /// current target is ignored. It snaps when there is no previous target or the duration is
        /// zero. Otherwise a transition starts from the current target, but only when none is
        /// running, so a new target given during a transition is dropped.
        /// </summary>
        private void SetCamera(Camera toCamera, float duration)
        {
            if (toCamera == interpolationNewCamera)
            {
                return;
            }

            if (interpolationNewCamera == null || duration == 0.0f)
            {
                cameraObject.SetData(toCamera);
                interpolationNewCamera = toCamera;
                interpolationOldCamera = null;
                interpolationCameraDuration = 0.0f;
                interpolationCameraValue = 0.0f;
                return;
            }

            if (interpolationOldCamera == null)
            {
                interpolationCameraValue = 0.0f;
                interpolationOldCamera = interpolationNewCamera;
                interpolationNewCamera = toCamera;
                interpolationCameraDuration = duration;
            }
        }

        /// <summary>
        /// Called once per update through UpdateCommon. The progress grows by 1/(duration*60), so
        /// the duration is in seconds at 60 calls a second. For example, a duration of 0.5 gives a
        /// step of 1/30, and the move ends after 30 calls.
        /// </summary>
        public void UpdateCamera()
        {
            if (interpolationNewCamera != null)
            {
                if (interpolationOldCamera != null)
                {
                    interpolationCameraValue += 1.0f / (interpolationCameraDuration * 60.0f);

                    // When the transition ends, the old camera is cleared so that later calls hold
                    // the target steadily.
                    if (interpolationCameraValue >= 1.0f)
                    {
                        interpolationOldCamera = null;
                        interpolationCameraValue = 0.0f;
                        interpolationCameraDuration = 0.0f;

                        cameraObject.SetData(interpolationNewCamera);
                        return;
                    }

                    // Eases the progress t as ((1 - cos(pi*t)) / 2)^1.5. This gives 0 at t=0 and 1
                    // at t=1, with about 0.354 at t=0.5, so the move starts slowly and holds back
                    // through its middle.
                    float ratio = (float)(System.Math.Pow(-(float)System.Math.Cos(interpolationCameraValue * System.Math.PI) / 2.0f + 0.5f, 1.5));
                    cameraObject.SetData(interpolationOldCamera, interpolationNewCamera, ratio);
                }
                else
                {
                    // With no transition running, the target camera is applied again on every
                    // call.
                    cameraObject.SetData(interpolationNewCamera);
                }
            }
        }

        /// <summary>
        /// Automatic mode lets no character be controlled and updates with UpdateAutomatic. Every
        /// other mode gives input to Kaede and updates with UpdateManual.
        /// </summary>
        private void SetGameMode(GameMode mode)
        {
            currentMode = mode;

            switch (mode)
            {
                case GameMode.Automatic:
                    InputTask.TargetCharacter = null;
                    UpdateFunction = UpdateAutomatic;
                    break;
                default:
                    InputTask.TargetCharacter = Kaede;
                    UpdateFunction = UpdateManual;
                    break;
            }
        }

        /// <summary>
        /// Runs as the first update. The fader starts as opaque black at priority 100, the subtasks
        /// are added, the talk mark starts loading, and then the entry part is created. If
        /// entryPartType is not a Part, the as cast gives null and no part becomes current.
        /// </summary>
        private void Initialize()
        {
            faderRenderer = Graphics.CreateCurtainRenderer();
            faderRenderer.Priority = 100;
            Graphics.AddRenderer(faderRenderer);
            faderRenderer.R = 0.0f;
            faderRenderer.G = 0.0f;
            faderRenderer.B = 0.0f;
            faderRenderer.A = 1.0f;

            InputTask = new ManualInputTask();
            InputTask.Characters = Characters;
            AddTask(InputTask);

            AudioTask = new PositionalAudioTask();
            AudioTask.CameraObject = cameraObject;
            AddTask(AudioTask);

            SubtitlesTask = new SubtitlesTask();
            AddTask(SubtitlesTask);

            DemoTask = new DemoTestTask();
            // The demo task and the loading task share this fader with the game objects' fader
            // callbacks.
            DemoTask.Fader = faderRenderer;
            AddTask(DemoTask);

            LoadingTask.Fader = faderRenderer;

            LoadTalkMark();
            SetCurrentPart(Activator.CreateInstance(entryPartType, this) as Part);
        }

        /// <summary>
        /// Loads the talk-mark GUI in two polling steps. The first waits for the atlas load and the
        /// GUI file, then requests the GUI's own resources. The second waits for all of those, then
        /// creates the renderers.
        /// </summary>
        private void LoadTalkMark()
        {
            ResourceRequest guiRequest = LoadResource(@"gui/talk.gui");

            AddTask(() =>
                {
                    if (AtlasLoadTask.IsFinished() && guiRequest.Ready)
                    {
                        IEnumerable<ResourceRequest> resourceRequests = LoadGUIResources(Resources[@"gui/talk.gui"]);

                        AddTask(() =>
                            {
                                if (resourceRequests.All(r => r.Ready))
                                {
                                    // Nine renderers, one for each character that Characters
                                    // yields, at priorities 20 to 28, and disabled until
                                    // UpdateManual needs them.
                                    int division = 9;
                                    talkRenderers = new GUIRenderer[division];

                                    for (int i = 0;  i < division; ++i)
                                    {
                                        talkRenderers[i] = Graphics.CreateGUIRenderer(Resources[@"gui/talk.gui"]);
                                        talkRenderers[i].Priority = 20 + i;
                                        Graphics.AddRenderer(talkRenderers[i]);
                                        talkRenderers[i].Enabled = false;
                                    }

                                    return false;
                                }

                                return true;
                            }
                        );

                        return false;
                    }

                    return true;
                }
            );
        }

        private void ShowDemo()
        {
            DemoTask.Show();
        }

        /// <summary>
        /// Ends the whole game task after a 1.5 fade-out, once the demo has been hidden.
        /// </summary>
        private void EndDemo()
        {
            DemoTask.FadeOut(1.5f, () =>
                {
                    DemoTask.Hide();
                    End();
                }
            );
        }

        /// <summary>
        /// Shared by both mode updates: camera easing, then movement and motion for all nine
        /// characters, then the current stage.
        /// </summary>
        private void UpdateCommon()
        {
            UpdateCamera();

            foreach (Character i in Characters)
            {
                i.UpdateMovement();
                i.UpdateMotion();
            }

            currentStage.UpdateCommon();
        }

        /// <summary>
        /// In automatic mode no talk mark is shown, so all of them are hidden on every update.
        /// </summary>
        private void UpdateAutomatic()
        {
            UpdateCommon();

            foreach (GUIRenderer i in talkRenderers)
            {
                i.Enabled = false;
            }
        }

        /// <summary>
        /// Besides the common update, it turns every character except Kaede, who is controlled,
        /// toward its target, and places a talk mark over each visible character that has an
        /// interaction handler.
        /// </summary>
        private void UpdateManual()
        {
            UpdateCommon();

            int index = 0;

            foreach (Character i in Characters)
            {
                if (i != Kaede)
                {
                    i.UpdateHeadDirection();
                }

                if (i.Visible && i.OnInteraction != null)
                {
                    // The character's projected position on the device screen, in pixels, is the
                    // input to the layout below.
                    PointF renderedPosition = i.Renderer.ProjectPosition(Graphics.DeviceWidth, Graphics.DeviceHeight, 1.5f);

                    talkRenderers[index].Enabled = true;
                    int talkFrame = 18;

                    float logicalPositionX, logicalPositionY;
                    float logicalScreenWidth, logicalScreenHeight;

                    // Changes pixels into a logical space whose shorter side is 720 units. For
                    // example, on a 1920x1080 screen the scale is 720/1080, so the logical screen
                    // is 1280x720 and the center pixel (960,540) becomes (640,360).
                    if (Graphics.DeviceWidth > Graphics.DeviceHeight)
                    {
                        logicalPositionX = renderedPosition.X * 720.0f / Graphics.DeviceHeight;
                        logicalPositionY = renderedPosition.Y * 720.0f / Graphics.DeviceHeight;
                        logicalScreenWidth = Graphics.DeviceWidth * 720.0f / Graphics.DeviceHeight;
                        logicalScreenHeight = 720.0f;
                    }
                    else
                    {
                        logicalPositionX = renderedPosition.X * 720.0f / Graphics.DeviceWidth;
                        logicalPositionY = renderedPosition.Y * 720.0f / Graphics.DeviceWidth;
                        logicalScreenWidth = 720.0f;
                        logicalScreenHeight = Graphics.DeviceHeight * 720.0f / Graphics.DeviceWidth;
                    }

                    // Moves the origin to the screen center and flips Y so that it points up, then
                    // raises the mark by 40 units. For example, (640,360) on a 1280x720 logical
                    // screen becomes (0,40).
                    float positionX = logicalPositionX - (logicalScreenWidth / 2.0f);
                    float positionY = -(logicalPositionY - (logicalScreenHeight / 2.0f)) + 40.0f;

                    talkRenderers[index].Hierarchy.RootItem.LocalTransformEnabled = true;
                    talkRenderers[index].Hierarchy.RootItem.LocalTransform = Transform2.Translation(positionX, positionY);

                    talkRenderers[index].Frame = talkFrame;
                }
                else
                {
                    talkRenderers[index].Enabled = false;
                }

                // The index moves forward for every character, shown or not, so renderer i always
                // belongs to the i-th character in Characters.
                index++;
            }

            currentStage.UpdateManual();
        }

        /// <summary>
        /// An empty update used while scene changes are pending. It stops character, camera and
        /// stage updates until SetGameMode chooses a mode update.
        /// </summary>
        private void Idle()
        {
        }
    }
}
