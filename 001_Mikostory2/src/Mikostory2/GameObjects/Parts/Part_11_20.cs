/*
 * Scripts a night-time forest episode in which the player steers Kaede by hand until she talks to
 * Kiki. ConfigurePart preloads a voice line and a motion and positions Kiki, both Tsukasa
 * characters and Inori; BeginPart places Kaede in ForestA and wires its exit handlers. Each exit
 * handler clears itself, walks Kaede 3.5 units back, plays the voice line and rearms itself in the
 * voice callback, so every exit is refused until the line ends. Talking to Kiki hands control to
 * the 11-20 script, and OnNextPart then moves on to Part_11_21.
 */
namespace Mikostory2.GameObjects.Parts
{
    using Mikostory2.GameObjects.Characters;
    using Mikostory2.GameObjects.Stages;
    using Mikostory2.Tasks.Game;

    public class Part_11_20 : ScriptedPart
    {
        public Part_11_20(GameTask task)
            : base(task, StageType.ForestA, StageTime.Night)
        {
        }

        protected override void ConfigurePart()
        {
            this.UseDefaultBGM = true;
            this.LoadResource("voice/11-20-001-K.voc", null);
            this.LoadResource(CharacterAction.GetActionMotion(IdleAction.OkoriLoop), null);

            // Kiki stands in ForestB at (-1.49, -5.14), turned 119.2 degrees converted to radians;
            // both Tsukasa characters are set at (100, 100) with zero rotation.
            this.ConfigureCharacter(this.Kiki, this.ForestB, -1.49f, -5.14f, Mirai.Common.Util.UtilMath.DegToRad(119.2f));
            this.ConfigureCharacter(this.TsukasaF, this.ForestB, 100f, 100f, 0f);
            this.ConfigureCharacter(this.TsukasaM, this.ForestB, 100f, 100f, 0f);
            this.ConfigureInoriForestB();
        }

        protected override void BeginPart()
        {
            this.GameMode = GameMode.Manual;
            this.Kaede.PlaceAt(-11.77f, -1.43f, 0f);
            // Kaede starts in ForestA, so its handlers are wired here directly.
            this.OnEnterForestA();
        }

        protected override void OnEnterForestA()
        {
            this.ForestA.OnMoveToSchoolArea = this.OnForestAMoveToSchoolArea;
            this.ForestA.OnMoveToDormitoryArea = this.OnForestAMoveToDormitoryArea;
            this.ForestA.OnMoveToVillage = this.OnForestAMoveToVillage;
        }

        protected override void OnEnterForestB()
        {
            this.ForestB.OnMoveToSchoolArea = this.OnForestBMoveToSchoolArea;
            this.Kiki.OnInteraction = this.OnTalkToKiki;
        }

        void OnForestAMoveToSchoolArea()
        {
            // Clearing the handler first keeps the trigger from firing again while Kaede walks
            // back; the voice callback restores it and unlocks movement. Example: leaving at X =
            // 10 sends her to X = 13.5 at the same Z.
            this.ForestA.OnMoveToSchoolArea = null;

            this.Kaede.MovementLocked = true;
            this.Kaede.WalkTo(this.Kaede.PositionX + 3.5f, this.Kaede.PositionZ, 0.8f);
            this.Kaede.PlayVoice("voice/11-20-001-K.voc", "voice/11-20-001-K.voc", () =>
            {
                this.ForestA.OnMoveToSchoolArea = this.OnForestAMoveToSchoolArea;
                this.Kaede.MovementLocked = false;
            }, 0.3f, null);
        }

        void OnForestAMoveToDormitoryArea()
        {
            this.ForestA.OnMoveToDormitoryArea = null;

            this.Kaede.MovementLocked = true;
            // Same pattern, pushing her 3.5 units toward negative X instead.
            this.Kaede.WalkTo(this.Kaede.PositionX - 3.5f, this.Kaede.PositionZ, 0.8f);
            this.Kaede.PlayVoice("voice/11-20-001-K.voc", "voice/11-20-001-K.voc", () =>
            {
                this.ForestA.OnMoveToDormitoryArea = this.OnForestAMoveToDormitoryArea;
                this.Kaede.MovementLocked = false;
            }, 0.3f, null);
        }

        void OnForestAMoveToVillage()
        {
            this.ForestA.OnMoveToVillage = null;

            this.Kaede.MovementLocked = true;
            // The village exit pushes back along Z: Z = -2 becomes -5.5 with X unchanged.
            this.Kaede.WalkTo(this.Kaede.PositionX, this.Kaede.PositionZ - 3.5f, 0.8f);
            this.Kaede.PlayVoice("voice/11-20-001-K.voc", "voice/11-20-001-K.voc", () =>
            {
                this.ForestA.OnMoveToVillage = this.OnForestAMoveToVillage;
                this.Kaede.MovementLocked = false;
            }, 0.3f, null);
        }

        void OnForestBMoveToSchoolArea()
        {
            this.ForestB.OnMoveToSchoolArea = null;

            this.Kaede.MovementLocked = true;
            this.Kaede.WalkTo(this.Kaede.PositionX + 3.5f, this.Kaede.PositionZ, 0.8f);
            this.Kaede.PlayVoice("voice/11-20-001-K.voc", "voice/11-20-001-K.voc", () =>
            {
                this.ForestB.OnMoveToSchoolArea = this.OnForestBMoveToSchoolArea;
                this.Kaede.MovementLocked = false;
            }, 0.3f, null);
        }

        void OnTalkToKiki()
        {
            // Cleared so the conversation can start only once; Kaede is halted and locked before
            // the mode switches to Automatic and the script runs.
            this.Kiki.OnInteraction = null;
            this.Kaede.Stop();
            this.Kaede.MovementLocked = true;
            this.GameMode = GameMode.Automatic;
            this.RunScript("script/11-20.s", true);
        }

        protected override void OnNextPart()
        {
            this.ChangePart(typeof(Part_11_21));
        }
    }
}
