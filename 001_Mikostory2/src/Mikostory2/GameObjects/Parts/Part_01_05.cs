/*
 * Runs a school-day free-roam segment. After the opening script, the first hand-over of control
 * places Kaede, walks Sanae and Yuu to rooms on timed door sequences, and arms one talk each with
 * Sanae, Yuu, Ami, Yuka and Tama; each talk counts only in its own room. A polling task started by
 * StartRoomCheck plays a one-time arrival cut for each room. The roomCheck flag keeps the task
 * idle while a cut plays, and the task is started again when the cut ends. Entrance triggers turn
 * Kaede back with a voice line until all five talks are done, then fade out into Part_01_07.
 */
using System;
using System.Linq;
using Mirai.Common.Util;
using Mirai.Common.Physics;
using Mikostory2.GameObjects.Stages;
using Mikostory2.GameObjects.Characters;
using static Mikostory2.GameObjects.Stages.Syouji;


namespace Mikostory2.GameObjects.Parts
{
    public class Part_01_05 : ScriptedPart
    {
        /// <summary>
        /// Gates the polling task from StartRoomCheck. It is cleared before any room-arrival cut
        /// and before the exit fade so no further visit triggers, and it is set again when a cut
        /// ends.
        /// </summary>
        private bool roomCheck;

        // 会話フラグ
        private bool talkedToSanae;
        /// <summary>
        /// The second-talk flags mark the short follow-up lines only; IsFinished does not read
        /// them.
        /// </summary>
        private bool talkedToSanae2;
        private bool talkedToYuu;
        private bool talkedToAmi;
        private bool talkedToYuka;
        private bool talkedToYuka2;
        private bool talkedToTama;
        /// <summary>
        /// Visit flags are set only when a room's arrival voice ends, so each room's cut plays
        /// once; none of them is needed to finish the part.
        /// </summary>
        private bool visitedFirst;
        private bool visitedSecond;
        private bool visitedThird;
        private bool visitedZazen;
        private bool visitedSyokudo;
        private bool visitedLibrary;
        private bool visitedHoken;

        /// <summary>
        /// True once the five first talks are done; follow-up talks and room visits do not count.
        /// It is read only when Kaede reaches a school-area entrance.
        /// </summary>
        private bool IsFinished
        {
            get
            {
                if (talkedToSanae && talkedToYuu && talkedToAmi && talkedToYuka && talkedToTama)
                {
                    return true;
                }
                return false;
            }
        }
     

        /// <summary>
        /// Makes the setup block in OnNextPart run on its first call only.
        /// </summary>
        private bool finishedFirstPart;

        /// <summary>
        /// Fixes this part to the school stage at daytime; every flag starts false, so nothing
        /// counts as talked or visited yet.
        /// </summary>
        public Part_01_05(Tasks.Game.GameTask task)
            : base(task, StageType.School, StageTime.Day)
        {
            roomCheck = false;

            talkedToSanae = false;
            talkedToSanae2 = false;
            talkedToYuu = false;
            talkedToAmi = false;
            talkedToYuka = false;
            talkedToYuka2 = false;
            talkedToTama = false;
            visitedFirst = false;
            visitedSecond = false;
            visitedThird = false;
            visitedZazen = false;
            visitedSyokudo = false;
            visitedLibrary = false;
            visitedHoken = false;

            finishedFirstPart = false;
        }

        /// <summary>
        /// Declares the cast and preloads the motions and Kaede's voice clips used by the room
        /// cuts. The follow-up talk clips are loaded later in OnNextPart, only once their talk can
        /// happen.
        /// </summary>
        protected override void ConfigurePart()
        {
            UseDefaultBGM = true;

            RequireCharacters(
                School,
                Yuu,
                Sanae,
                Tama,
                Ami,
                Yuka);

            LoadResource(CharacterAction.GetActionMotion(IdleAction.SuburiLoop));
            LoadResource(CharacterAction.GetActionMotion(IdleAction.Murimuri));
            LoadResource(CharacterAction.GetActionMotion(IdleAction.Kangae));
            LoadResource(CharacterAction.GetActionMotion(IdleAction.Idea));
            LoadResource(CharacterAction.GetActionMotion(IsusuwariAction.IsusuwariLoop));
            LoadResource(CharacterAction.GetActionMotion(IsusuwariAction.YomiLoop));

            LoadResource("voice/01-06-001-K.voc");
            LoadResource("voice/01-06-002-K.voc");
            LoadResource("voice/01-06-003-K.voc");
            LoadResource("voice/01-06-018-K.voc");
            LoadResource("voice/01-06-020-K.voc");
            LoadResource("voice/01-06-033-K.voc");
            LoadResource("voice/01-06-042-K.voc");
            LoadResource("voice/01-06-043-K.voc");
        }
        
        // 第一部開始
        protected override void BeginPart()
        {
            // Starts under script control; the player only gets control through OnNextPart.
            GameMode = GameMode.Automatic;
            RunScript("script/01-05.s", false);
        }
        // 操作権を受け取った時
        protected override void OnNextPart()
        {
            // Runs on each hand-over of control. Every call restores manual play and re-enables
            // Kaede's collider, and any call where the first talk with Yuka or Sanae has happened
            // but its follow-up has not swaps in the follow-up handler.
            GameMode = GameMode.Manual;
            Kaede.Stop();
            Kaede.PrimaryColliderEntry.Enabled = true;



            if (talkedToYuka && !talkedToYuka2)
            {
                LoadResource("voice/01-06-030-U.voc");
                LoadResource("voice/01-06-031-K.voc");

                Yuka.OnInteraction = OnTalkToYuka2;
            }
            if (talkedToSanae && !talkedToSanae2)
            {
                LoadResource("voice/01-06-041-S.voc");

                Sanae.OnInteraction = OnTalkToSanae2;
            }
            

            // 最初の操作時
            if (!finishedFirstPart)
            {
                // One-time setup: place Kaede, send Sanae and Yuu walking, hook the entrance
                // triggers, arm the remaining talks and start the room check.
                finishedFirstPart = true;
                SupressResetWorld = true;

                // Angles are given in degrees and converted, here 266.11° ≈ 4.64 rad.
                Kaede.PlaceAt(0.06f, -0.21f, UtilMath.DegToRad(266.11f));

                Sanae.Stop();
                Sanae.HeadRotation = 0.0f;
                Sanae.PlaceAt(2.34f, -5.55f, UtilMath.DegToRad(140.48f));
                Sanae.WalkToMultiple(
                    new float[]
                    {
                        5.12f, -5.65f, 
                        5.52f, -5.43f,
                        5.6f, -3.81f,
                        5.6f, -0.38f
                    },
                    0.6f);

                // Timed door sequence. At 5.7 s the door is opened with sliding disabled, and
                // sliding is re-enabled 2.5 s later. After 5.0 s more, Sanae stops, turns and
                // becomes talkable, 13.2 s after control starts.
                Wait(5.7f, () => 
                {
                    School.FirstYearDoorR.SlideType = SyoujiSlideType.Disabled;
                    School.FirstYearDoorR.Open();
                    Wait(2.5f, () => 
                    {
                        School.FirstYearDoorR.SlideType = SyoujiSlideType.Enabled;
                        Wait(5.0f, () => 
                        {
                            Sanae.Stop();
                            Sanae.Rotate(UtilMath.DegToRad(-160.0f), 0.8f);

                            Sanae.OnInteraction = OnTalkToSanae;
                        });
                    });
                });

                Yuu.Stop();
                Yuu.HeadRotation = 0.0f;
                Yuu.PlaceAt(-0.17f, -3.62f, UtilMath.DegToRad(-37.61f));
                Yuu.WalkToMultiple(
                    new float[]
                    {
                        -0.31f, -4.66f,
                        -0.98f, -5.53f,
                        -5.09f, -5.57f,
                        -5.53f, -5.03f,
                        -5.52f, -3.95f,
                        -6.31f, -3.63f,
                        -7.7f, -3.64f
                    },
                    0.6f);

                // Same pattern for Yuu: 11 + 3 + 3 = 17 s until OnTalkToYuu is armed.
                Wait(11.0f, () =>
                {
                    School.InfirmaryDoorL.SlideType = SyoujiSlideType.Disabled;
                    School.InfirmaryDoorL.Open();
                    Wait(3f, () =>
                    {
                        School.InfirmaryDoorL.SlideType = SyoujiSlideType.Enabled;
                        Wait(3.0f, () =>
                        {
                            Yuu.Stop();
                            Yuu.Rotate(UtilMath.DegToRad(-82.0f), 0.8f);

                            Yuu.OnInteraction = OnTalkToYuu;
                        });
                    });
                });

                // Front and cafeteria entrances share the vertical handler and side entrances the
                // horizontal one; both either turn Kaede back or end the part.
                School.OnMoveToSchoolAreaEntranceLeft = OnMoveToSchoolAreaVertical;
                School.OnMoveToSchoolAreaEntranceRight = OnMoveToSchoolAreaVertical;

                School.OnMoveToSchoolAreaSideEntranceLeft = OnMoveToSchoolAreaHorizontal;
                School.OnMoveToSchoolAreaSideEntranceRight = OnMoveToSchoolAreaHorizontal;

                School.OnMoveToSchoolAreaCafeteriaEntranceLeft = OnMoveToSchoolAreaVertical;
                School.OnMoveToSchoolAreaCafeteriaEntranceRight = OnMoveToSchoolAreaVertical;
                
                Ami.OnInteraction = OnTalkToAmi;
                Yuka.OnInteraction = OnTalkToYuka;
                Tama.OnInteraction = OnTalkToTama;

                // Automatic head turning stays off for Ami and Yuka; OnVisitZazen switches Yuka's
                // off again when that cut ends.
                Ami.AutoHeadEnabled = false;
                
                Yuka.AutoHeadEnabled = false;

                StartRoomCheck();
                return;
            }
           

        }

        // 早苗との会話
        private void OnTalkToSanae()
        {
            // An interaction outside the listed room does nothing and leaves the handler armed, so
            // the talk can still happen later in the right room.
            if (School.CurrentRoom != StageSchool.RoomType.First)
            {
                return;
            }

            // 自動画面へ遷移
            Kaede.Stop();
            CopyToCamera(AutomaticCamera);
            GameMode = GameMode.Automatic;

            // Clearing the handler makes the talk one-shot; the flag set below is what OnNextPart
            // and IsFinished read.
            Sanae.OnInteraction = null;
            RunScript("script/01-06-sanae.s", false);

            // 早苗の会話フラグ
            talkedToSanae = true;
        }

        private void OnTalkToSanae2()
        {
            if (School.CurrentRoom != StageSchool.RoomType.First)
            {
                return;
            }

            Kaede.Stop();
            // Movement stays locked until the voice callback releases it.
            Kaede.MovementLocked = true;

            Sanae.OnInteraction = null;

            // 早苗の会話フラグ
            talkedToSanae2 = true;

            Sanae.PlayVoice("voice/01-06-041-S.voc", "voice/01-06-041-S.voc", () =>
            {
                Kaede.MovementLocked = false;
            },
                0.3f);
        }

        // 祐との会話
        private void OnTalkToYuu()
        {
            // Yuu and Tama both count only in the Syokuin room, which has no arrival cut in
            // StartRoomCheck.
            if (School.CurrentRoom != StageSchool.RoomType.Syokuin)
            {
                return;
            }

            // 自動画面へ遷移
            Kaede.Stop();
            CopyToCamera(AutomaticCamera);
            GameMode = GameMode.Automatic;

            Yuu.OnInteraction = null;
            RunScript("script/01-06-yuu.s", false);

            // 祐の会話フラグ
            talkedToYuu = true;
        }

        // ありさとの会話
        private void OnTalkToAmi()
        {
            if (School.CurrentRoom != StageSchool.RoomType.Library)
            {
                return;
            }

            // 自動画面へ遷移
            Kaede.Stop();
            CopyToCamera(AutomaticCamera);
            GameMode = GameMode.Automatic;

            Ami.OnInteraction = null;
            RunScript("script/01-06-ami.s", false);

            // ありさの会話フラグ
            talkedToAmi = true;
        }

        // 優香との会話
        private void OnTalkToYuka()
        {
            if (School.CurrentRoom != StageSchool.RoomType.Zazen)
            {
                return;
            }

            // 自動画面へ遷移
            Kaede.Stop();
            CopyToCamera(AutomaticCamera);
            GameMode = GameMode.Automatic;

            Yuka.OnInteraction = null;
            RunScript("script/01-06-yuka.s", false);

            // 優花の会話フラグ
            talkedToYuka = true;
        }

        private void OnTalkToYuka2()
        {
            if (School.CurrentRoom != StageSchool.RoomType.Zazen)
            {
                return;
            }

            Kaede.Stop();
            Kaede.MovementLocked = true;

            Yuka.OnInteraction = null;

            // 優花の会話フラグ
            talkedToYuka2 = true;

            // Three lines play in a chain. Yuka speaks first, and Kaede's line starts from Yuka's
            // callback. When Kaede's line ends, movement is unlocked and Yuka's last line plays
            // with no callback.
            Yuka.PlayVoice(
                "voice/01-06-030-U.voc",
                "voice/01-06-032-U.voc",
                () =>
                {
                    Kaede.PlayVoice("voice/01-06-031-K.voc", null, () =>
                    {
                        Kaede.MovementLocked = false;
                        Yuka.PlayVoice(
                            "voice/01-06-032-U.voc", null);

                    },
                        0.4f);
                },
                0.6f);
        }

        // 環との会話
        private void OnTalkToTama()
        {
            if (School.CurrentRoom != StageSchool.RoomType.Syokuin)
            {
                return;
            }

            // 自動画面へ遷移
            Kaede.Stop();
            CopyToCamera(AutomaticCamera);
            GameMode = GameMode.Automatic;

            Tama.OnInteraction = null;
            RunScript("script/01-06-tama.s", false);

            // 環の会話フラグ
            talkedToTama = true;
        }

        // 縦移動時
        private void OnMoveToSchoolAreaVertical()
        {
            // 部屋移動のコライダ停止

            School.OnMoveToSchoolAreaEntranceLeft = null;
            // All four vertical handlers are detached so the trigger cannot run again while Kaede
            // is walked back; they are reattached only when the voice line ends.
            School.OnMoveToSchoolAreaEntranceRight = null;
            School.OnMoveToSchoolAreaCafeteriaEntranceLeft = null;
            School.OnMoveToSchoolAreaCafeteriaEntranceRight = null;


            Kaede.Stop();

            // Once IsFinished holds, leaving ends the part and the handlers stay detached;
            // otherwise Kaede is turned back.
            if (IsFinished)
            {
                OnFinish();
                return;
            }

            Kaede.MovementLocked = true;
            // Moves Kaede 1.5 units toward negative Z, e.g. from z = 2.0 to z = 0.5.
            Kaede.WalkTo(
                Kaede.PositionX,
                Kaede.PositionZ - 1.5f,
                0.8f);

            // After 0.8 s sliding is enabled again on the front and cafeteria doors.
            Wait(0.8f, () =>
            {
                School.GenkanL.SlideType = SyoujiSlideType.Enabled;
                School.GenkanR.SlideType = SyoujiSlideType.Enabled;
                School.CafeteriaDoorL.SlideType = SyoujiSlideType.Enabled;
                School.CafeteriaDoorR.SlideType = SyoujiSlideType.Enabled;
            });
            // Handlers and movement come back only when this line finishes.
            Kaede.PlayVoice("voice/01-06-001-K.voc", "voice/01-06-001-K.voc", () =>
            {
                School.OnMoveToSchoolAreaEntranceLeft = OnMoveToSchoolAreaVertical;
                School.OnMoveToSchoolAreaEntranceRight = OnMoveToSchoolAreaVertical;
                School.OnMoveToSchoolAreaCafeteriaEntranceLeft = OnMoveToSchoolAreaVertical;
                School.OnMoveToSchoolAreaCafeteriaEntranceRight = OnMoveToSchoolAreaVertical;
 
                Kaede.MovementLocked = false;
            },
                0.3f);

        }

        // 横移動時
        private void OnMoveToSchoolAreaHorizontal()
        {
            // 部屋移動のコライダ停止
            School.OnMoveToSchoolAreaSideEntranceLeft = null;
            School.OnMoveToSchoolAreaSideEntranceRight = null;

            Kaede.Stop();

            if (IsFinished)
            {
                OnFinish();
                return;
            }

            Kaede.MovementLocked = true;
            // Same as the vertical case, but the step is 1.5 units toward negative X.
            Kaede.WalkTo(
                Kaede.PositionX - 1.5f,
                Kaede.PositionZ,
                0.8f);

            Wait(0.8f, () =>
            {

                School.SideDoorL.SlideType = SyoujiSlideType.Enabled;
                School.SideDoorR.SlideType = SyoujiSlideType.Enabled;
            });


            Kaede.PlayVoice("voice/01-06-001-K.voc", "voice/01-06-001-K.voc", () =>
            {
                // 部屋移動のコライダ起動
                School.OnMoveToSchoolAreaSideEntranceLeft = OnMoveToSchoolAreaHorizontal;
                School.OnMoveToSchoolAreaSideEntranceRight = OnMoveToSchoolAreaHorizontal;

                
                Kaede.MovementLocked = false;
            },
                0.3f);
        }

        // 一年部室に訪れたとき
        private void OnVisitFirst()
        {
            // An already visited room returns at once, so re-entering it only lets the polling go
            // on.
            if (visitedFirst)
            {
                return;
            }

            // Cleared first because visitedFirst is set only when the voice ends; without it the
            // polling task would start this cut again on every check while Kaede stays in the
            // room.
            roomCheck = false;

            GameMode = GameMode.Automatic;
            AnimateCamera(
                8.46f, -1.39f, 1.5f,
                6.31f, -0.64f, 0.6f,
                7.22f, -3.35f, 0.6f,
                8.7f);
            Kaede.Stop();
            Kaede.MovementLocked = true;
            Kaede.WalkTo(Kaede.PositionX, Kaede.PositionZ + 0.5f, 0.6f);


            Kaede.PlayVoice("voice/01-06-033-K.voc", null, () =>
            {
                // On completion control returns, the room is marked visited and a fresh polling
                // task is started.
                GameMode = GameMode.Manual;
                visitedFirst = true;
                Kaede.MovementLocked = false;
                StartRoomCheck();
            },
                0.3f);

        }

        // 二年部室に訪れたとき
        private void OnVisitSecond()
        {
            if (visitedSecond)
            {
                return;
            }

            roomCheck = false;

            GameMode = GameMode.Automatic;
            AnimateCamera(
                1.77f, -9.7f, 1.5f,
                4.05f, -8.99f, 0.6f,
                2.46f, -7.60f, 0.6f,
                6.10f);
            Kaede.Stop();
            Kaede.WalkTo(Kaede.PositionX, Kaede.PositionZ - 0.5f, 0.6f);

            Kaede.MovementLocked = true;
            Kaede.PlayVoice("voice/01-06-042-K.voc", null, () =>
            {
                GameMode = GameMode.Manual;
                visitedSecond = true;
                Kaede.MovementLocked = false;
                StartRoomCheck();
            },
                0.3f);
        }

        // 三年部室に訪れたとき
        private void OnVisitThird()
        {
            if (visitedThird)
            {
                return;
            }

            roomCheck = false;

            GameMode = GameMode.Automatic;
            AnimateCamera(
                8.30f, -9.62f, 1.5f,
                7.80f, -7.35f, 0.6f,
                6.40f, -8.18f, 0.6f,
                3.90f);
            Kaede.WalkTo(Kaede.PositionX, Kaede.PositionZ - 0.5f, 0.6f);

            Kaede.MovementLocked = true;
            Kaede.PlayVoice("voice/01-06-043-K.voc", null, () =>
            {
                GameMode = GameMode.Manual;
                visitedThird = true;
                Kaede.MovementLocked = false;
                StartRoomCheck();
            },
                0.3f);
        }

        // 座禅部の部室に訪れたとき
        private void OnVisitZazen()
        {
            if (visitedZazen)
            {
                return;
            }

            roomCheck = false;

            GameMode = GameMode.Automatic;

            AnimateCamera(
                -0.79f, -6.68f, 1.5f,
                -2.39f, -8.88f, 0.6f,
                -3.35f, -7.46f, 0.6f, 
                8.10f);
            Kaede.Stop();
            Kaede.WalkTo(Kaede.PositionX, Kaede.PositionZ - 0.5f, 0.6f);

            Kaede.MovementLocked = true;
            Kaede.PlayVoice("voice/01-06-020-K.voc", null, () =>
            {
                GameMode = GameMode.Manual;
                // Yuka's automatic head turning is switched off again when this cut ends.
                Yuka.AutoHeadEnabled = false;
                visitedZazen = true;
                Kaede.MovementLocked = false;
                StartRoomCheck();
            },
                0.3f);
        }

        // 食堂に訪れたとき
        private void OnVisitSyokudo()
        {
            if (visitedSyokudo)
            {
                return;
            }

            roomCheck = false;

            GameMode = GameMode.Automatic;
            AnimateCamera(
                -12.56f, -5.34f, 1.5f,
                -12.08f, -3.08f, 0.6f,
                -10.48f, -4.78f, 0.6f,
                7.20f);
            Kaede.Stop();
            // Steps diagonally, 0.5 toward negative X and 0.5 toward positive Z.
            Kaede.WalkTo(Kaede.PositionX - 0.5f, Kaede.PositionZ + 0.5f, 0.6f);

            Kaede.MovementLocked = true;
            Kaede.PlayVoice("voice/01-06-002-K.voc", null, () =>
            {
                GameMode = GameMode.Manual;
                visitedSyokudo = true;
                Kaede.MovementLocked = false;
                StartRoomCheck();
            },
                0.3f);

        }

        // 図書部の部室に訪れたとき
        private void OnVisitLibrary()
        {
            if (visitedLibrary)
            {
                return;
            }

            roomCheck = false;

            GameMode = GameMode.Automatic;
            AnimateCamera(
                2.13f, -0.73f, 1.5f,
                4.36f, -1.22f, 0.6f,
                2.76f, -2.84f, 0.6f,
                8.95f);
            Kaede.Stop();
            Kaede.WalkTo(Kaede.PositionX, Kaede.PositionZ + 0.5f, 0.6f);

            Kaede.MovementLocked = true;
            Kaede.PlayVoice("voice/01-06-003-K.voc", null, () =>
            {
                GameMode = GameMode.Manual;
                visitedLibrary = true;
                Kaede.MovementLocked = false;
                StartRoomCheck();
            },
                0.3f);
        }

        // 保健室に訪れたとき
        private void OnVisitHoken()
        {
            if (visitedHoken)
            {
                return;
            }

            roomCheck = false;

            GameMode = GameMode.Automatic;
            AnimateCamera(
                -1.67f, -2.02f, 1.5f,
                -3.92f, -1.02f, 0.6f,
                -3.87f, -3.21f, 0.6f,
                12.65f);
            Kaede.Stop();
            
            Kaede.WalkTo(Kaede.PositionX, Kaede.PositionZ + 0.5f, 0.6f);

            Kaede.MovementLocked = true;
            Kaede.PlayVoice("voice/01-06-018-K.voc", null, () =>
            {
                GameMode = GameMode.Manual;
                visitedHoken = true;
                Kaede.MovementLocked = false;
                StartRoomCheck();
            },
                0.3f);

        }

        /// <summary>
        /// Sets roomCheck and adds a task. While the flag holds, the task hands the current room to
        /// its visit handler, updates Yuka's idle motion and returns true. Once roomCheck has been
        /// cleared it returns false and does nothing else.
        /// </summary>
        private void StartRoomCheck()
        {
            roomCheck = true;
            AddTask(() =>
            {
                if (!roomCheck)
                {
                    return false;
                }

                // Rooms without a case here, such as Syokuin, trigger no cut.
                switch (School.CurrentRoom)
                {
                    case StageSchool.RoomType.First:
                        OnVisitFirst();
                        break;
                    case StageSchool.RoomType.Second:
                        OnVisitSecond();
                        break;
                    case StageSchool.RoomType.Third:
                        OnVisitThird();
                        break;
                    case StageSchool.RoomType.Zazen:
                        OnVisitZazen();
                        break;
                    case StageSchool.RoomType.Syokudo:
                        OnVisitSyokudo();
                        break;
                    case StageSchool.RoomType.Library:
                        OnVisitLibrary();
                        break;
                    case StageSchool.RoomType.Hoken:
                        OnVisitHoken();
                        break;
                }
                

                // Collision is indexed by Kaede's type. While Kaede is inside Yuka's interaction
                // collider, Yuka uses the plain idle loop, otherwise the suburi loop. This runs on
                // every check, not only when the state changes.
                if (Yuka.InteractionCollider.Collision[(int)Kaede.Type])
                {
                    Yuka.SetAction(IdleAction.IdleLoop, 0.6f, null);
                }
                else
                {
                    Yuka.SetAction(IdleAction.SuburiLoop, 0.6f, null);
                }

                return true;
            });
        }

        /// <summary>
        /// Clears roomCheck so no arrival cut can start during the fade, fades out music and
        /// screen, and changes to Part_01_07 from the fade callback.
        /// </summary>
        private void OnFinish()
        {
            roomCheck = false;
            BGMFadeOut(1.0f, null);
            Fader.FadeOut(() => ChangePart(typeof(Part_01_07)));
        }

    }
}
