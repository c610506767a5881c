/*
 * Runs a manual daytime section that starts at the dormitory door and branches on where Kaede
 * leaves. BeginPart walks her through the dormitory entrance and shuts it behind her. Entering
 * Forest A sends Tsukasa running along a fixed route and installs the forest move handlers.
 * Several exits are barriers that push Kaede back, play a voice line and re-arm themselves. Each
 * of the six school entrances sets Flag6 to A and changes to its Part_09_03 variant, while trying
 * Forest B twice from Forest A sets Flag6 to B and changes to Part_09_14.
 */
using System;
using Mikostory2.GameObjects.Stages;
using Mirai.Common.Util;
using static Mikostory2.GameObjects.Stages.Syouji;
using Mikostory2.Data;
using Mirai.Common.System;

namespace Mikostory2.GameObjects.Parts
{
    public class Part_09_02 : ManualPart
    {
        static System.Action rh;

        private bool tsukasaRunning = true;
        
        public Part_09_02(Tasks.Game.GameTask task)
            : base(task, StageType.DormitoryArea, StageTime.Day)
        {
        }      
  
        protected override void ConfigurePart()
        {
            // Tsukasa is placed in Forest A at x 12.51, z 2.37, close to the first waypoint of the
            // route she runs in OnEnterForestA.
            ConfigureCharacter(TsukasaM, ForestA, 12.51f, 2.37f, -165f);
            ConfigureInoriSchool();           
    
            // Both voices are preloaded: 09-02-001 for the barrier handlers and 09-13-001 for the
            // first Forest B attempt.
            LoadResource("voice/09-02-001-K.voc");
            LoadResource("voice/09-13-001-K.voc");
        }

        #region BeginPart
        protected override void BeginPart()
        {
            Kaede.SetNodeVisibility("megane", true);
            GameMode = GameMode.Manual;
            Kaede.MovementLocked = true;
            // The right dormitory entrance is forced open so Kaede can walk through it from
            // (-6.652, -4.604) to (-6.504, -3.013).
            DormitoryArea.DormitoryGenkanR.ForceOpen();
            Kaede.PlaceAt(-6.652f, -4.604f, 0.0f);
            Kaede.WalkTo(-6.504f, -3.013f, 0.5f);
            // 2.4 seconds later the door is shut and its sliding disabled, and OnMoveToDormitory
            // is cleared below, so no dormitory exit is wired in this part.
            Wait(2.4f, delegate
            {
                DormitoryArea.DormitoryGenkanR.Close();
                DormitoryArea.DormitoryGenkanR.SlideType = SyoujiSlideType.Disabled;
            });

            DormitoryArea.OnMoveToDormitory = null;
        }
        #endregion

        #region OnEnterForestA
        protected override void OnEnterForestA()
        {
            Kaede.SetNodeVisibility("megane", true);
            ForestA.OnMoveToDormitoryArea = OnForestAMoveToDormitoryArea;
            ForestA.OnMoveToForestB = OnForestAMoveToForestB;
            ForestA.OnMoveToVillage = OnForestAMoveToVillage;
			// Tsukasa gets an interaction handler with an empty body while she runs. It is set
			// back to null once she leaves the route.
			TsukasaM.OnInteraction = () =>
			{
			};
            // OnForestAMoveToForestB re-adds this same mark point after clearing all marks.
            AddMarkPoint(-16.5f,-1.5f,1.5f);
            Wait(1.0f, delegate
            {
				// The array holds sixteen x, z waypoint pairs ending at (2.83, -17.66), beyond the
				// z -15 line that the callback below watches.
				TsukasaM.WalkToMultiple(new float[] {
                    10.94f, 2.0f,
                    9.71f, 1.77f,
                    8.71f, 1.0f,
                    7.51f, 0.4f,
                    5.6f, 0.31f,
                    3.6f, 0.17f,
                    0.77f, 0.03f,
                    -1.37f, -0.8f,
                    -3.51f, -2.03f,
                    -4.06f, -4.0f,
                    -3.77f, -6.06f,
                    -1.86f, -7.51f,
                    1.54f, -9.89f,
                    2.43f, -10.54f,
                    2.83f, -11.71f,
                    2.83f, -17.66f }, 2.9f);

                // Returns true while Tsukasa is still short of z -15. Once she passes it, a mark
                // point is added at her exit, her interaction is removed, she is stopped and moved
                // out to (100, 100), and it returns false.
                AddTask(() =>
                {
                    if (!tsukasaRunning)
                        return false;

                    if (TsukasaM.PositionZ < -15.0f)
                    {                       
                        AddMarkPoint(2.83f, -15.0f, 1.5f);
						TsukasaM.OnInteraction = null;
						TsukasaM.Stop();
						TsukasaM.PlaceAt(100.0f, 100.0f, 0.0f);
                        tsukasaRunning = true;
                        return false;
                    }

                    return true;
                });
            });
        }
        #endregion
        #region IMPLEMENTATION - OnEnterSchoolArea
        protected override void OnEnterSchoolArea()
        {
            Kaede.SetNodeVisibility("megane", true);
            // Old mark points are cleared and one is set at (2.02, -9.45). The six entrance
            // handlers below differ only in their target part.
            ClearMarkPoints();
            AddMarkPoint(2.02f, -9.45f, 1.5f);
            SchoolArea.OnMoveToForestA = OnSchoolAreaMoveToForestA;
            SchoolArea.OnMoveToForestB = OnSchoolAreaMoveToForestB;
            // Each entrance handler nulls itself so it fires once, locks movement and fades out
            // BGM and screen. Flag6 = A is written and the part changed only inside the fade
            // callback.
            SchoolArea.OnMoveToSchoolEntranceLeft = delegate
            {
                SchoolArea.OnMoveToSchoolEntranceLeft = null;
                Kaede.MovementLocked = true;
                BGMFadeOut(1.0f);
                Fader.FadeOut(delegate
                {
                    SaveDataLibrary.CurrentData.Flag6 = SaveData.FlagValue.A;
                    ChangePart(typeof(Part_09_03_GenkanL));
                });
            };
            SchoolArea.OnMoveToSchoolEntranceRight = delegate
            {
                SchoolArea.OnMoveToSchoolEntranceRight = null;
                Kaede.MovementLocked = true;
                BGMFadeOut(1.0f);
                Fader.FadeOut(delegate
                {
                    SaveDataLibrary.CurrentData.Flag6 = SaveData.FlagValue.A;
                    ChangePart(typeof(Part_09_03_GenkanR));
                });
            };
            SchoolArea.OnMoveToSchoolSideEntranceLeft = delegate
            {
                SchoolArea.OnMoveToSchoolSideEntranceLeft = null;
                Kaede.MovementLocked = true;
                BGMFadeOut(1.0f);
                Fader.FadeOut(delegate
                {
                    SaveDataLibrary.CurrentData.Flag6 = SaveData.FlagValue.A;
                    ChangePart(typeof(Part_09_03_SideDoorL));
                });
            };
            SchoolArea.OnMoveToSchoolSideEntranceRight = delegate
            {
                SchoolArea.OnMoveToSchoolSideEntranceRight = null;
                Kaede.MovementLocked = true;
                BGMFadeOut(1.0f);
                Fader.FadeOut(delegate
                {
                    SaveDataLibrary.CurrentData.Flag6 = SaveData.FlagValue.A;
                    ChangePart(typeof(Part_09_03_SideDoorR));
                });
            };
            SchoolArea.OnMoveToSchoolCafeteriaEntranceLeft = delegate
            {
                SchoolArea.OnMoveToSchoolCafeteriaEntranceLeft = null;
                Kaede.MovementLocked = true;
                BGMFadeOut(1.0f);
                Fader.FadeOut(delegate
                {
                    SaveDataLibrary.CurrentData.Flag6 = SaveData.FlagValue.A;
                    ChangePart(typeof(Part_09_03_CafeteriaDoorL));
                });
            };
            SchoolArea.OnMoveToSchoolCafeteriaEntranceRight = delegate
            {
                SchoolArea.OnMoveToSchoolCafeteriaEntranceRight = null;
                Kaede.MovementLocked = true;
                BGMFadeOut(1.0f);
                Fader.FadeOut(delegate
                {
                    SaveDataLibrary.CurrentData.Flag6 = SaveData.FlagValue.A;
                    ChangePart(typeof(Part_09_03_CafeteriaDoorR));
                });
            };            
        }
        #endregion
        #region IMPLEMENTATION - OnSchoolAreaMoveToForestA
        /// <summary>
        /// Barrier pattern: nulling the handler blocks repeat triggers while Kaede is walked 3.5
        /// units back along -x and the voice plays. The voice callback re-arms the handler and
        /// unlocks movement.
        /// </summary>
        private void OnSchoolAreaMoveToForestA()
        {
            SchoolArea.OnMoveToForestA = null;
            Kaede.MovementLocked = true;
            Kaede.WalkTo(Kaede.PositionX - 3.5f, Kaede.PositionZ, 0.8f);
            Kaede.PlayVoice("voice/09-02-001-K.voc", "voice/09-02-001-K.voc", delegate
                {
                    SchoolArea.OnMoveToForestA = OnSchoolAreaMoveToForestA;
                    Kaede.MovementLocked = false;
                });
        }
        #endregion
        #region IMPLEMENTATION - OnSchoolAreaMoveToForestB
        /// <summary>
        /// Pushes Kaede back along -x, the same direction as the Forest A barrier above.
        /// </summary>
        private void OnSchoolAreaMoveToForestB()
        {
            SchoolArea.OnMoveToForestB = null;
            Kaede.MovementLocked = true;
            Kaede.WalkTo(Kaede.PositionX - 3.5f, Kaede.PositionZ, 0.8f);
            Kaede.PlayVoice("voice/09-02-001-K.voc", "voice/09-02-001-K.voc", delegate
            {
                SchoolArea.OnMoveToForestB = OnSchoolAreaMoveToForestB;
                Kaede.MovementLocked = false;
            });
        }
        #endregion
        #region IMPLEMENTATION - OnForestAMoveToDormitoryArea
        private void OnForestAMoveToDormitoryArea()
        {
            ForestA.OnMoveToDormitoryArea = null;
            Kaede.MovementLocked = true;
            Kaede.WalkTo(Kaede.PositionX - 3.5f, Kaede.PositionZ, 0.8f);
            Kaede.PlayVoice("voice/09-02-001-K.voc", "voice/09-02-001-K.voc", delegate
            {
                ForestA.OnMoveToDormitoryArea = OnForestAMoveToDormitoryArea;
                Kaede.MovementLocked = false;
            });
        }
        #endregion
        #region IMPLEMENTATION - OnForestAMoveToVillage
        /// <summary>
        /// Unlike the other barriers, this one pushes Kaede back along -z.
        /// </summary>
        private void OnForestAMoveToVillage()
        {
            ForestA.OnMoveToVillage = null;
            Kaede.MovementLocked = true;
            Kaede.WalkTo(Kaede.PositionX, Kaede.PositionZ - 3.5f, 0.8f);
            Kaede.PlayVoice("voice/09-02-001-K.voc", "voice/09-02-001-K.voc", delegate
            {
                ForestA.OnMoveToVillage = OnForestAMoveToVillage;
                Kaede.MovementLocked = false;
            });
        }
        #endregion
        #region IMPLEMENTATION - OnForestAMoveToForestB
        /// <summary>
        /// First Forest B attempt: marks are reset and Kaede is pushed 2.5 units along +z while
        /// voice 09-13-001 plays. The callback then adds a mark at (2.83, -15.0) and swaps in
        /// OnForestAMoveToForestB2, so the next attempt leaves the part.
        /// </summary>
        private void OnForestAMoveToForestB()
        {
            ClearMarkPoints();
            AddMarkPoint(-16.5f, -1.5f, 1.5f);
            ForestA.OnMoveToForestB = null;
            Kaede.MovementLocked = true;
            Kaede.WalkTo(Kaede.PositionX, Kaede.PositionZ + 2.5f, 0.8f);
            // The second argument is null here, whereas the barrier calls pass the same file
            // twice.
            Kaede.PlayVoice("voice/09-13-001-K.voc", null, delegate
            {
                AddMarkPoint(2.83f, -15.0f, 1.5f);
                ForestA.OnMoveToForestB = OnForestAMoveToForestB2;
                Kaede.MovementLocked = false;
            });
        }

        /// <summary>
        /// Second attempt: Flag6 = B is written only after the fade finishes, then the part changes
        /// to Part_09_14.
        /// </summary>
        private void OnForestAMoveToForestB2()
        {
            ForestA.OnMoveToForestB = null;
            Kaede.MovementLocked = true;
            BGMFadeOut(1.0f);
            Fader.FadeOut(delegate
            {
                SaveDataLibrary.CurrentData.Flag6 = SaveData.FlagValue.B;
                ChangePart(typeof(Part_09_14));
            });
        }
        #endregion
    }
}
