/*
 * Drives a manual section on the daytime school grounds that ends when Kaede takes the Baiten
 * exit. BeginPart stages a short automatic intro and then gives control to the player. The
 * school-area hook installs the move handlers. Both forest exits act as barriers: each pushes
 * Kaede back, plays a voice line and re-arms itself. Only the Baiten exit, flagged with a mark
 * point, fades out and changes to Part_08_03.
 */
using Mikostory2.GameObjects.Stages;
using Mirai.Common.Util;
using static Mikostory2.GameObjects.Stages.Syouji;
using Mikostory2.Data;

namespace Mikostory2.GameObjects.Parts
{
    public class Part_08_02 : AmiYukaPart
    {
        public Part_08_02(Tasks.Game.GameTask task)
            : base(task, StageType.SchoolArea, StageTime.Day, true)
        {
        }

        protected override void ConfigurePart()
        {
            // Preloaded because both forest barrier handlers play this voice.
            LoadResource("voice/08-02-001-K.voc");            
            ConfigureAmiYuka();
            ConfigureInoriSchool();
        }

        #region BeginPart
        protected override void BeginPart()
        {
            GameMode = GameMode.Automatic;
            // Kaede starts at x 15.37, z 1.14, turned 180 degrees, and walks 3.5 units along -x
            // while the screen fades in.
            Kaede.PlaceAt(15.37f, 1.14f, UtilMath.DegToRad(180.0f));
            Kaede.WalkTo(Kaede.PositionX - 3.5f, Kaede.PositionZ, 0.8f);
            AutomaticCamera.PlaceAt(7.26f, 3.43f, 2.2f);
            AutomaticCamera.PointTo(12.63f, 1.17f, 0.6f);
            Fader.FadeIn();
            // After 2.5 seconds movement is unlocked and the mode returns to Manual, so the player
            // takes over.
            Wait(2.5f, delegate
            {
                Kaede.MovementLocked = false;
                GameMode = GameMode.Manual;
            });

            // The part starts on the school-area stage, so the stage hook is called directly to
            // wire its handlers and mark point.
            OnEnterSchoolArea();
        }
        #endregion

        #region OnEnterSchool
        protected override void OnEnterSchool()
        {
            Kaede.SetNodeVisibility("megane", true);
        }
        #endregion

        #region OnEnterSchoolArea
        protected override void OnEnterSchoolArea()
        {
            Kaede.SetNodeVisibility("megane", true);
            SchoolArea.OnMoveToForestA = OnMoveToForestA;
            SchoolArea.OnMoveToForestB = OnMoveToForestB;
            SchoolArea.ShamushoGenkanL.SlideType = SyoujiSlideType.Enabled; 
            SchoolArea.ShamushoGenkanR.SlideType = SyoujiSlideType.Enabled;
            // Nulling the handler first makes this exit fire once. Movement stays locked through
            // the walk and fade and is released just before the part changes.
            SchoolArea.OnMoveToBaiten = delegate
            {
                ClearMarkPoints();
                SchoolArea.OnMoveToBaiten = null;
                Kaede.MovementLocked = true;
                Kaede.WalkTo(-3.29f, 8.27f, 0.6f);
                BGMFadeOut(1.0f);
                Fader.FadeOut(delegate
                {
                    Kaede.MovementLocked = false;
                    ChangePart(typeof(Part_08_03));
                });
            };
            AddMarkPoint(-3.43f, 7.63f, 1.00f);
        }
        #endregion
        /// <summary>
        /// Nulling the handler stops repeat triggers while Kaede is pushed back and speaks. The
        /// voice callback re-arms it and unlocks movement.
        /// </summary>
        private void OnMoveToForestA()
        {
            SchoolArea.OnMoveToForestA = null;
            Kaede.MovementLocked = true;
            Kaede.WalkTo(Kaede.PositionX - 3.5f, Kaede.PositionZ, 0.8f);
            Kaede.PlayVoice("voice/08-02-001-K.voc", "voice/08-02-001-K.voc", delegate
                {
                    SchoolArea.OnMoveToForestA = OnMoveToForestA;
                    Kaede.MovementLocked = false;
                });
        }

        private void OnMoveToForestB()
        {
            SchoolArea.OnMoveToForestB = null;
            Kaede.MovementLocked = true;
            Kaede.WalkTo(Kaede.PositionX, Kaede.PositionZ + 3.5f, 0.8f);
            Kaede.PlayVoice("voice/08-02-001-K.voc", "voice/08-02-001-K.voc", delegate
            {
                SchoolArea.OnMoveToForestB = OnMoveToForestB;
                Kaede.MovementLocked = false;
            });
        }
    }
}
