/*
 * Builds and runs an indoor stage with a hard-coded layout. GetRequiredResources lists every
 * model, texture and sound it needs. ResetObjects then attaches the floor and prop models, fills
 * the collision world with walls, room regions and sliding doors, and gives each room camera a
 * fixed pose. On each frame, UpdateCommon reads the per-character Collision flags of those regions
 * to set a footing for every visible character and the room Kaede is in. UpdateManual steps the
 * doors, moves the entrance and corridor cameras with Kaede, picks one camera by region and fires
 * the exit callbacks. ResetObjects must run before UpdateManual, ResetState or GetSyoujiByName,
 * because the door fields and the room camera poses are only set there.
 */
namespace Mikostory2.GameObjects.Stages
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Mikostory2.GameObjects.Characters;
    using Mikostory2.Tasks.Game;
    using Mirai.Common.Graphics;
    using Mirai.Common.Physics;
    using Mirai.Common.Util;

    /// <summary>
    /// Stage whose geometry, models and camera placements are literal numbers in ResetObjects. Its
    /// name lookups hand out the door and prop objects that method creates, so every name in those
    /// switches must match a field that ResetObjects assigns.
    /// </summary>
    public class StageSchool : Stage
    {
        /// <summary>
        /// Fixed z that the corridor camera always looks at; only its x follows Kaede, so the
        /// camera slides along a rail at this depth. It lies inside the corridor region, whose
        /// rectangle is centred at z -5.45, between the wall rows at -6.375 and -4.525.
        /// </summary>
        private const float CorridorRailZ = -5.5f;

        /// <summary>
        /// With PivotZ, the point from which CalculateCameraAngle measures direction. Every camera
        /// target used here has z between about -9 and 0, so its offset from z 50 is dominated by
        /// the z part and the angle changes only a little as x changes.
        /// </summary>
        private const float PivotX = 0.0f;

        /// <summary>
        /// Changing the pivot tilts every static room camera and the corridor camera together,
        /// since both paths go through CalculateCameraAngle.
        /// </summary>
        private const float PivotZ = 50.0f;

        /// <summary>
        /// Recomputed on every UpdateManual call from Kaede's z, unlike the room cameras below. It
        /// is also the fallback camera when Kaede is in no region at all.
        /// </summary>
        private Camera EntranceCamera;

        /// <summary>
        /// Recomputed on every UpdateManual call from Kaede's x, always aimed at CorridorRailZ.
        /// </summary>
        private Camera CorridorCamera;

        /// <summary>
        /// This camera and the others through FirstCamera get a fixed pose once per ResetObjects
        /// call through CalculateStaticCamera and are not moved afterwards. Before ResetObjects
        /// runs they hold whatever a new Camera starts with.
        /// </summary>
        private Camera KitchenCamera;

        private Camera DepositCamera;

        private Camera ZazenCamera;

        private Camera ToiletCamera;

        private Camera SecondCamera;

        private Camera ThirdCamera;

        private Camera SyokudoCamera;

        private Camera SyokuinCamera;

        private Camera HokenCamera;

        private Camera LibraryCamera;

        private Camera FirstCamera;

        /// <summary>
        /// Door leaves are public so other code can drive them, for example through
        /// GetSyoujiByName. They stay null until ResetObjects creates them with Syouji.Create, and
        /// UpdateManual, ResetState and the name lookup dereference every one of them.
        /// </summary>
        public Syouji GenkanL;

        public Syouji GenkanR;

        public Syouji SideDoorL;

        public Syouji SideDoorR;

        public Syouji CafeteriaDoorL;

        public Syouji CafeteriaDoorR;

        public Syouji LibraryDoorL;

        public Syouji LibraryDoorR;

        public Syouji FirstYearDoorL;

        public Syouji FirstYearDoorR;

        public Syouji SecondYearDoorL;

        public Syouji SecondYearDoorR;

        public Syouji ThirdYearDoorL;

        public Syouji ThirdYearDoorR;

        /// <summary>
        /// The toilet has the only single-leaf door; every other opening in this stage has an L and
        /// an R leaf.
        /// </summary>
        public Syouji ToiletDoor;

        public Syouji ZazenDoorL;

        public Syouji ZazenDoorR;

        public Syouji DepositDoorL;

        public Syouji DepositDoorR;

        public Syouji InfirmaryDoorL;

        public Syouji InfirmaryDoorR;

        public Syouji LoungeDoorL;

        public Syouji LoungeDoorR;

        /// <summary>
        /// Regions just beyond the three exits. UpdateManual reads Kaede's flag in each one to run
        /// the matching pair of OnMoveToSchoolArea callbacks.
        /// </summary>
        private CollisionShape ToSchoolAreaEntranceCollider;

        private CollisionShape ToSchoolAreaSideEntranceCollider;

        private CollisionShape ToSchoolAreaCafeteriaEntranceCollider;

        /// <summary>
        /// Regions created with a false last argument, where walls and furniture pass true. They
        /// are kept in fields so their Collision arrays, indexed by character type, can be read
        /// each frame. EntranceCollider and CorridorCollider only steer camera choice, not
        /// CurrentRoom.
        /// </summary>
        private CollisionShape EntranceCollider;
        
        private CollisionShape CorridorCollider;
        
        private CollisionShape KitchenCollider;
        
        private CollisionShape DepositCollider;
        
        private CollisionShape ZazenCollider;
        
        private CollisionShape ToiletCollider;
        
        private CollisionShape SecondCollider;
        
        private CollisionShape ThirdCollider;
        
        private CollisionShape SyokudoCollider;
        
        private CollisionShape SyokuinCollider;
        
        private CollisionShape HokenCollider;
        
        private CollisionShape LibraryCollider;
        
        private CollisionShape FirstCollider;

        /// <summary>
        /// Floor patch that UpdateCommon reads to give Dirt footing. The two Getabako regions
        /// inside it cut holes in that area, so a character standing in Tsuchi and also in either
        /// Getabako region gets Wood.
        /// </summary>
        private CollisionShape TsuchiCollider;

        private CollisionShape GetabakoACollider;

        private CollisionShape GetabakoBCollider;

        /// <summary>
        /// Each exit has a Left and a Right callback. UpdateManual checks an exit only when both
        /// are non-null, and ResetObjects sets all six back to null, so the owner must assign them
        /// again after every ResetObjects call.
        /// </summary>
        public Action OnMoveToSchoolAreaEntranceLeft { get; set; }

        public Action OnMoveToSchoolAreaEntranceRight { get; set; }

        public Action OnMoveToSchoolAreaSideEntranceLeft { get; set; }

        public Action OnMoveToSchoolAreaSideEntranceRight { get; set; }

        public Action OnMoveToSchoolAreaCafeteriaEntranceLeft { get; set; }

        public Action OnMoveToSchoolAreaCafeteriaEntranceRight { get; set; }

        /// <summary>
        /// Handles to optional props that ResetObjects attaches and hides straight away.
        /// GetNodeByName returns them by name so other code can change their visibility.
        /// </summary>
        private StaticRenderingEntry BentoRenderingEntry { get; set; }

        private StaticRenderingEntry NabeRenderingEntry { get; set; }

        private StaticRenderingEntry BoxRenderingEntry { get; set; }

        private StaticRenderingEntry Cup1RenderingEntry { get; set; }

        private StaticRenderingEntry Cup2RenderingEntry { get; set; }

        private StaticRenderingEntry Cup3RenderingEntry { get; set; }

        private StaticRenderingEntry Cup4RenderingEntry { get; set; }

        private StaticRenderingEntry Onigiri1RenderingEntry { get; set; }

        private StaticRenderingEntry Onigiri2RenderingEntry { get; set; }

        private StaticRenderingEntry Onigiri3RenderingEntry { get; set; }

        private StaticRenderingEntry Onigiri4RenderingEntry { get; set; }

        private StaticRenderingEntry Onigiri5RenderingEntry { get; set; }

        private StaticRenderingEntry Onigiri6RenderingEntry { get; set; }

        private StaticRenderingEntry Onigiri7RenderingEntry { get; set; }

        private StaticRenderingEntry Onigiri8RenderingEntry { get; set; }

        /// <summary>
        /// True for every StageTime value.
        /// </summary>
        public override bool IsIndoors
        {
            get { return true; }
        }

        /// <summary>
        /// Day and afternoon share one music track and night uses another, while the ambience file
        /// returned below is the same for all three times.
        /// </summary>
        public override string DefaultBGMFileDay
        {
            get { return "bgm/bgm_mura.bgm"; }
        }
        
        public override string DefaultBGMFileAfternoon
        {
            get { return "bgm/bgm_mura.bgm"; }
        }
        
        public override string DefaultBGMFileNight
        {
            get { return "bgm/bgm_foresta.bgm"; }
        }

        public override string DefaultBGFXFileDay
        {
            get { return "bgfx/bgfx_inside_02.bfx"; }
        }
        
        public override string DefaultBGFXFileAfternoon
        {
            get { return "bgfx/bgfx_inside_02.bfx"; }
        }
        
        public override string DefaultBGFXFileNight
        {
            get { return "bgfx/bgfx_inside_02.bfx"; }
        }

        /// <summary>
        /// Written only by UpdateCommon, from Kaede's flags. Before the first update it holds
        /// Corridor, because Corridor is the first RoomType member and so the enum's default value.
        /// </summary>
        public RoomType CurrentRoom { get; private set; }

        /// <summary>
        /// Optional. It runs just before an exit callback whenever Kaede is in an exit region and
        /// both of that exit's callbacks are set. Only the constructor clears it, so an assignment
        /// survives ResetObjects.
        /// </summary>
        public Action OnExitSchoolHook { get; set; }

        /// <summary>
        /// Returns the angle of the offset from (PivotX, PivotZ) to (x, z), through
        /// UtilMath.Atan2Safe with vx passed first and vz second. For the kitchen point (-11,
        /// -8.5), vx = -11 - 0 = -11 and vz = -8.5 - 50 = -58.5, so the offset is mostly along
        /// negative z with a small x part.
        /// </summary>
        private static float CalculateCameraAngle(float x, float z)
        {
            float vx = x - StageSchool.PivotX;
            float vz = z - StageSchool.PivotZ;

            // Both differences run from the pivot to the target, so any two targets on the same
            // line through the pivot give the same angle.
            return UtilMath.Atan2Safe(vx, vz);
        }

        /// <summary>
        /// Aims the camera at floor level at (x, z) and puts it y units high, d units away in the
        /// x-z plane. The parameter order is x, z, then height, then distance. For the toilet call
        /// (0.5, -8.5, 7.0, 1.5), the look-at is (0.5, 0, -8.5) and the camera sits at height 7.0,
        /// offset 1.5 horizontally along the pivot direction.
        /// </summary>
        private static void CalculateStaticCamera(Camera camera, float x, float z, float y, float d)
        {
            float angle = StageSchool.CalculateCameraAngle(x, z);

            // Look-at y is 0 for every static camera, while the two moving cameras in UpdateManual
            // look at height 1.1.
            camera.LookAtX = x;
            camera.LookAtY = 0.0f;
            camera.LookAtZ = z;
            // The position is the look-at minus d along (sin, cos) of the angle. Since sin² + cos²
            // = 1, the x and z offsets for d 1.5 always satisfy ox² + oz² = 2.25, and y is set on
            // its own.
            camera.PositionX = camera.LookAtX - d * (float)Math.Sin(angle);
            camera.PositionY = y;
            camera.PositionZ = camera.LookAtZ - d * (float)Math.Cos(angle);
            // Same clip range as the entrance and corridor cameras get in UpdateManual.
            camera.Near = 0.3f;
            camera.Far = 100.0f;
        }

        /// <summary>
        /// ステージのコンストラクタです。
        /// </summary>
        public StageSchool(GameTask task) : base(task, StageType.School)
        {
            // Only allocates the thirteen cameras without giving any a pose. No models, colliders
            // or doors exist until ResetObjects runs.
            this.EntranceCamera = new Camera();
            this.CorridorCamera = new Camera();
            this.KitchenCamera = new Camera();
            this.DepositCamera = new Camera();
            this.ZazenCamera = new Camera();
            this.ToiletCamera = new Camera();
            this.SecondCamera = new Camera();
            this.ThirdCamera = new Camera();
            this.SyokudoCamera = new Camera();
            this.SyokuinCamera = new Camera();
            this.HokenCamera = new Camera();
            this.LibraryCamera = new Camera();
            this.FirstCamera = new Camera();
            // The hook is cleared here and nowhere else in this class.
            this.OnExitSchoolHook = null;
        }

        /// <summary>
        /// Returns a new list on each call. Every key that ResetObjects reads from Resources
        /// appears here, so a model added to ResetObjects must also be added to this list.
        /// </summary>
        public override List<string> GetRequiredResources()
        {
            var res = new List<string>();

            // Door models, without numbers 07 and 08. ResetObjects attaches 21 and 22 as fixed
            // scenery and passes each of the other door models to exactly one Syouji.Create call.
            res.Add("stage/school_doa_01.sm");
            res.Add("stage/school_doa_02.sm");
            res.Add("stage/school_doa_03.sm");
            res.Add("stage/school_doa_04.sm");
            res.Add("stage/school_doa_05.sm");
            res.Add("stage/school_doa_06.sm");
            res.Add("stage/school_doa_09.sm");
            res.Add("stage/school_doa_10.sm");
            res.Add("stage/school_doa_11.sm");
            res.Add("stage/school_doa_12.sm");
            res.Add("stage/school_doa_13.sm");
            res.Add("stage/school_doa_14.sm");
            res.Add("stage/school_doa_15.sm");
            res.Add("stage/school_doa_16.sm");
            res.Add("stage/school_doa_17.sm");
            res.Add("stage/school_doa_18.sm");
            res.Add("stage/school_doa_19.sm");
            res.Add("stage/school_doa_20.sm");
            res.Add("stage/school_doa_21.sm");
            res.Add("stage/school_doa_22.sm");
            res.Add("stage/school_doa_23.sm");
            res.Add("stage/school_doa_24.sm");
            res.Add("stage/school_doa_25.sm");
            res.Add("stage/school_doa_26.sm");
            res.Add("stage/school_doa_27.sm");
            // Furniture and small items. ResetObjects attaches each one with exactly the same
            // string, including the capital S in the "School_" prefix, so renaming one means
            // editing both methods.
            res.Add("stage/School_komono_anuncions004.sm");
            res.Add("stage/School_komono_bed.sm");
            res.Add("stage/School_komono_benki002.sm");
            res.Add("stage/School_komono_benki01.sm");
            res.Add("stage/School_komono_Box008.sm");
            res.Add("stage/School_komono_Box009.sm");
            res.Add("stage/School_komono_Box047.sm");
            res.Add("stage/School_komono_Box049.sm");
            res.Add("stage/School_komono_counter002.sm");
            res.Add("stage/School_komono_counter003.sm");
            res.Add("stage/School_komono_counter01.sm");
            res.Add("stage/School_komono_cup008.sm");
            res.Add("stage/School_komono_cup01.sm");
            res.Add("stage/School_komono_cup02.sm");
            res.Add("stage/School_komono_cup03.sm");
            res.Add("stage/School_komono_cup04.sm");
            res.Add("stage/School_komono_cup05.sm");
            res.Add("stage/School_komono_cup06.sm");
            res.Add("stage/School_komono_cushion002.sm");
            res.Add("stage/School_komono_cushion003.sm");
            res.Add("stage/School_komono_cushion01.sm");
            res.Add("stage/School_komono_getabako02.sm");
            res.Add("stage/School_komono_getabako02_ncl1_1.sm");
            res.Add("stage/School_komono_getanbako004.sm");
            res.Add("stage/School_komono_gomi.sm");
            res.Add("stage/School_komono_henkyaku.sm");
            res.Add("stage/School_komono_hondana01.sm");
            res.Add("stage/School_komono_hondana010.sm");
            res.Add("stage/School_komono_hondana02.sm");
            res.Add("stage/School_komono_hondana03.sm");
            res.Add("stage/School_komono_hondana04.sm");
            res.Add("stage/School_komono_hondana05.sm");
            res.Add("stage/School_komono_hondana06.sm");
            res.Add("stage/School_komono_hondana07.sm");
            res.Add("stage/School_komono_hondana09.sm");
            res.Add("stage/School_komono_isu01.sm");
            res.Add("stage/School_komono_isu02.sm");
            res.Add("stage/School_komono_isu022.sm");
            res.Add("stage/School_komono_isu023.sm");
            res.Add("stage/School_komono_isu03.sm");
            res.Add("stage/School_komono_isu04.sm");
            res.Add("stage/School_komono_isu05.sm");
            res.Add("stage/School_komono_isu06.sm");
            res.Add("stage/School_komono_isu07.sm");
            res.Add("stage/School_komono_isu08.sm");
            res.Add("stage/School_komono_isu08_ncl1_1.sm");
            res.Add("stage/School_komono_isu09.sm");
            res.Add("stage/School_komono_isu09_ncl1_1.sm");
            res.Add("stage/School_komono_isu10.sm");
            res.Add("stage/School_komono_isu11.sm");
            res.Add("stage/School_komono_isu12.sm");
            res.Add("stage/School_komono_isu13.sm");
            res.Add("stage/School_komono_isu14.sm");
            res.Add("stage/School_komono_isu14_ncl1_1.sm");
            res.Add("stage/School_komono_isu15.sm");
            res.Add("stage/School_komono_isu16.sm");
            res.Add("stage/School_komono_isu17.sm");
            res.Add("stage/School_komono_isu18.sm");
            res.Add("stage/School_komono_isu19.sm");
            res.Add("stage/School_komono_isu20.sm");
            res.Add("stage/School_komono_isu21.sm");
            res.Add("stage/School_komono_kamiza.sm");
            res.Add("stage/School_komono_keijiban01.sm");
            res.Add("stage/School_komono_keijiban03.sm");
            res.Add("stage/School_komono_keijiban20.sm");
            res.Add("stage/School_komono_kokuban01.sm");
            res.Add("stage/School_komono_kokuban02.sm");
            res.Add("stage/School_komono_kokuban03.sm");
            res.Add("stage/School_komono_Line023.sm");
            res.Add("stage/School_komono_mirror.sm");
            res.Add("stage/School_komono_mono01.sm");
            res.Add("stage/School_komono_mono012.sm");
            res.Add("stage/School_komono_mono013.sm");
            res.Add("stage/School_komono_mono014.sm");
            res.Add("stage/School_komono_mono04.sm");
            res.Add("stage/School_komono_mono05.sm");
            res.Add("stage/School_komono_mono06.sm");
            res.Add("stage/School_komono_nightstand.sm");
            res.Add("stage/School_komono_Object002.sm");
            res.Add("stage/School_komono_Object003.sm");
            res.Add("stage/School_komono_Plane001.sm");
            res.Add("stage/School_komono_reizoko.sm");
            res.Add("stage/School_komono_repisa003.sm");
            res.Add("stage/School_komono_sink002.sm");
            res.Add("stage/School_komono_sink01.sm");
            res.Add("stage/School_komono_slipper01.sm");
            res.Add("stage/School_komono_slipper02.sm");
            res.Add("stage/School_komono_slipper03.sm");
            res.Add("stage/School_komono_slipper04.sm");
            res.Add("stage/School_komono_tana02.sm");
            res.Add("stage/School_komono_tana03.sm");
            res.Add("stage/School_komono_tana04.sm");
            res.Add("stage/School_komono_tana05.sm");
            res.Add("stage/School_komono_tray.sm");
            res.Add("stage/School_komono_tray001.sm");
            res.Add("stage/School_komono_tray002.sm");
            res.Add("stage/School_komono_tsukue.sm");
            res.Add("stage/School_komono_tsukue01.sm");
            res.Add("stage/School_komono_tsukue02.sm");
            res.Add("stage/School_komono_tsukue03.sm");
            res.Add("stage/School_komono_tsukue04.sm");
            res.Add("stage/School_komono_tsukue06.sm");
            res.Add("stage/School_komono_tsukue07.sm");
            res.Add("stage/School_komono_tsukue08.sm");
            res.Add("stage/School_komono_tsukue09.sm");
            res.Add("stage/School_komono_tsukue10.sm");
            res.Add("stage/School_komono_tsukue11.sm");
            res.Add("stage/School_komono_tsukue12.sm");
            res.Add("stage/School_komono_tsukue12_ncl1_1.sm");
            res.Add("stage/School_komono_tsukue13.sm");
            res.Add("stage/School_komono_tsukue14.sm");
            res.Add("stage/School_komono_tsukue15.sm");
            res.Add("stage/School_komono_tsukue18.sm");
            res.Add("stage/School_komono_tsukue19.sm");
            res.Add("stage/School_komono_tsukue20.sm");
            res.Add("stage/School_komono_tsukue21.sm");
            res.Add("stage/School_komono_tsukue23.sm");
            res.Add("stage/School_komono_tsukue24.sm");
            res.Add("stage/School_komono_tsukue25.sm");
            res.Add("stage/School_komono_tsukue26.sm");
            res.Add("stage/School_komono_tsukue28.sm");
            // Optional props whose rendering entries are kept in fields and start hidden.
            res.Add("stage/school_komono_onigiri.sm");
            res.Add("stage/school_komono_nabe.sm");
            res.Add("stage/school_komono_box.sm");
            res.Add("stage/school_komono_cup_table_1.sm");
            res.Add("stage/school_komono_cup_table_2.sm");
            res.Add("stage/school_komono_cup_table_3.sm");
            res.Add("stage/school_komono_cup_table_4.sm");
            res.Add("stage/school_komono_onigiri_1.sm");
            res.Add("stage/school_komono_onigiri_2.sm");
            res.Add("stage/school_komono_onigiri_3.sm");
            res.Add("stage/school_komono_onigiri_4.sm");
            res.Add("stage/school_komono_onigiri_5.sm");
            res.Add("stage/school_komono_onigiri_6.sm");
            res.Add("stage/school_komono_onigiri_7.sm");
            res.Add("stage/school_komono_onigiri_8.sm");
            // Registered in the stage renderer under the name "character_komono".
            res.Add("character/character_komono.tex");
            // The floor model goes to the floor renderer and the outside and wall models to the
            // stage renderer.
            res.Add("stage/school_floor.sm");
            res.Add("stage/school_outside.sm");
            res.Add("stage/school_wall.sm");
            // Footstep and door sounds. The three footstep names match the Wood, Dirt and Tatami
            // environments that UpdateCommon assigns.
            res.Add("sfx/foot_wood.sfx");
            res.Add("sfx/foot_dirt.sfx");
            res.Add("sfx/foot_tatami.sfx");
            res.Add("sfx/syouji_open.sfx");
            res.Add("sfx/syouji_close.sfx");
            res.Add("sfx/genkan_open.sfx");
            res.Add("sfx/genkan_close.sfx");

            // All three stage times load the same two textures. Any other StageTime value throws
            // InvalidOperationException, so a new time of day has to be added here and in both
            // switches of ResetObjects.
            switch(this.Time)
            {
                case StageTime.Day:
                case StageTime.Afternoon:
                case StageTime.Night:
                    res.Add("stage/school.tex");
                    res.Add("stage/school_komono.tex");
                    break;
                default:
                    throw new InvalidOperationException();
            }

            return res;
        }
        
        /// <summary>
        /// Rebuilds the stage from loaded resources: renderer settings, models, colliders, doors,
        /// exit callbacks and room camera poses. Models and colliders are cleared first, so a
        /// second call replaces rather than adds. It indexes Resources directly, so every key from
        /// GetRequiredResources must be loaded before this runs.
        /// </summary>
        public override void ResetObjects()
        {
            // Opaque black background. Stage and character fog both get black with 10000 as the
            // last argument.
            this.BackgroundRenderer.R = 0.0f;
            this.BackgroundRenderer.G = 0.0f;
            this.BackgroundRenderer.B = 0.0f;
            this.BackgroundRenderer.A = 1.0f;
            this.SetStageFog(0.0f, 0.0f, 0.0f, 10000.0f);
            this.SetCharacterFog(0.0f, 0.0f, 0.0f, 10000.0f);

            // Full white ambient for both stage and characters.
            this.SetStageAmbientColor(1.0f, 1.0f, 1.0f);
            this.SetCharacterAmbientColor(1.0f, 1.0f, 1.0f);

            // Clearing before attaching keeps a repeated call from leaving the previous floor
            // model in place.
            this.FloorRenderer.ClearModels();
            switch(this.Time)
            {
                case StageTime.Day:
                case StageTime.Afternoon:
                case StageTime.Night:
                    // The floor renderer and the stage renderer each get their own "school" entry
                    // in their TextureDictionary, both set from the same loaded resource.
                    this.FloorRenderer.TextureDictionary["school"] = this.Resources["stage/school.tex"];
                    break;
                default:
                    throw new InvalidOperationException();
            }
            this.FloorRenderer.AttachModel(this.Resources["stage/school_floor.sm"]);

            // Cleared for the same reason as the floor renderer above.
            this.StageRenderer.ClearModels();
            switch(this.Time)
            {
                case StageTime.Day:
                case StageTime.Afternoon:
                case StageTime.Night:
                    this.StageRenderer.TextureDictionary["school"] = this.Resources["stage/school.tex"];
                    this.StageRenderer.TextureDictionary["school_komono"] = this.Resources["stage/school_komono.tex"];
                    break;
                default:
                    throw new InvalidOperationException();
            }
            // Set outside the time switch because this texture does not depend on StageTime.
            this.StageRenderer.TextureDictionary["character_komono"] = this.Resources["character/character_komono.tex"];
            // Shell first, then doors 21 and 22 as fixed scenery with no Syouji, then every
            // furniture model. None of these returned entries is kept, so GetNodeByName cannot
            // reach them.
            this.StageRenderer.AttachModel(this.Resources["stage/school_wall.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/school_outside.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/school_doa_21.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/school_doa_22.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_anuncions004.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_bed.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_benki002.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_benki01.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_Box008.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_Box009.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_Box047.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_Box049.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_counter002.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_counter003.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_counter01.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_cup008.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_cup01.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_cup02.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_cup03.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_cup04.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_cup05.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_cup06.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_cushion002.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_cushion003.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_cushion01.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_getabako02.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_getabako02_ncl1_1.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_getanbako004.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_gomi.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_henkyaku.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_hondana01.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_hondana010.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_hondana02.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_hondana03.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_hondana04.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_hondana05.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_hondana06.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_hondana07.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_hondana09.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_isu01.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_isu02.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_isu022.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_isu023.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_isu03.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_isu04.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_isu05.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_isu06.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_isu07.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_isu08.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_isu08_ncl1_1.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_isu09.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_isu09_ncl1_1.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_isu10.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_isu11.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_isu12.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_isu13.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_isu14.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_isu14_ncl1_1.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_isu15.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_isu16.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_isu17.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_isu18.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_isu19.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_isu20.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_isu21.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_kamiza.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_keijiban01.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_keijiban03.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_keijiban20.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_kokuban01.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_kokuban02.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_kokuban03.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_Line023.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_mirror.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_mono01.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_mono012.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_mono013.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_mono014.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_mono04.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_mono05.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_mono06.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_nightstand.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_Object002.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_Object003.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_Plane001.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_reizoko.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_repisa003.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_sink002.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_sink01.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_slipper01.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_slipper02.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_slipper03.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_slipper04.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_tana02.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_tana03.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_tana04.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_tana05.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_tray.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_tray001.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_tray002.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_tsukue.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_tsukue01.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_tsukue02.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_tsukue03.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_tsukue04.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_tsukue06.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_tsukue07.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_tsukue08.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_tsukue09.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_tsukue10.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_tsukue11.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_tsukue12.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_tsukue12_ncl1_1.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_tsukue13.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_tsukue14.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_tsukue15.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_tsukue18.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_tsukue19.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_tsukue20.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_tsukue21.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_tsukue23.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_tsukue24.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_tsukue25.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_tsukue26.sm"]);
            this.StageRenderer.AttachModel(this.Resources["stage/School_komono_tsukue28.sm"]);
            // Bento and nabe are kept and hidden at once. ResetState does not touch these two, so
            // after ResetState they keep whatever visibility other code last gave them.
            this.BentoRenderingEntry = this.StageRenderer.AttachModel(this.Resources["stage/school_komono_onigiri.sm"]);
            this.BentoRenderingEntry.Visible = false;
            this.NabeRenderingEntry = this.StageRenderer.AttachModel(this.Resources["stage/school_komono_nabe.sm"]);
            this.NabeRenderingEntry.Visible = false;

            // Box, four cups and eight onigiri are all attached first and then hidden together;
            // ResetState repeats the same thirteen hides.
            this.BoxRenderingEntry = this.StageRenderer.AttachModel(this.Resources["stage/school_komono_box.sm"]);
            this.Cup1RenderingEntry = this.StageRenderer.AttachModel(this.Resources["stage/school_komono_cup_table_1.sm"]);
            this.Cup2RenderingEntry = this.StageRenderer.AttachModel(this.Resources["stage/school_komono_cup_table_2.sm"]);
            this.Cup3RenderingEntry = this.StageRenderer.AttachModel(this.Resources["stage/school_komono_cup_table_3.sm"]);
            this.Cup4RenderingEntry = this.StageRenderer.AttachModel(this.Resources["stage/school_komono_cup_table_4.sm"]);
            this.Onigiri1RenderingEntry = this.StageRenderer.AttachModel(this.Resources["stage/school_komono_onigiri_1.sm"]);
            this.Onigiri2RenderingEntry = this.StageRenderer.AttachModel(this.Resources["stage/school_komono_onigiri_2.sm"]);
            this.Onigiri3RenderingEntry = this.StageRenderer.AttachModel(this.Resources["stage/school_komono_onigiri_3.sm"]);
            this.Onigiri4RenderingEntry = this.StageRenderer.AttachModel(this.Resources["stage/school_komono_onigiri_4.sm"]);
            this.Onigiri5RenderingEntry = this.StageRenderer.AttachModel(this.Resources["stage/school_komono_onigiri_5.sm"]);
            this.Onigiri6RenderingEntry = this.StageRenderer.AttachModel(this.Resources["stage/school_komono_onigiri_6.sm"]);
            this.Onigiri7RenderingEntry = this.StageRenderer.AttachModel(this.Resources["stage/school_komono_onigiri_7.sm"]);
            this.Onigiri8RenderingEntry = this.StageRenderer.AttachModel(this.Resources["stage/school_komono_onigiri_8.sm"]);
            this.BoxRenderingEntry.Visible = false;
            this.Cup1RenderingEntry.Visible = false;
            this.Cup2RenderingEntry.Visible = false;
            this.Cup3RenderingEntry.Visible = false;
            this.Cup4RenderingEntry.Visible = false;
            this.Onigiri1RenderingEntry.Visible = false;
            this.Onigiri2RenderingEntry.Visible = false;
            this.Onigiri3RenderingEntry.Visible = false;
            this.Onigiri4RenderingEntry.Visible = false;
            this.Onigiri5RenderingEntry.Visible = false;
            this.Onigiri6RenderingEntry.Visible = false;
            this.Onigiri7RenderingEntry.Visible = false;
            this.Onigiri8RenderingEntry.Visible = false;

            // Drops every collider left from an earlier call before all the shapes below are added
            // again.
            this.CollisionWorld.ClearColliders();
            // 外周部...
            this.CollisionWorld.AddCollider(new CollisionSegment(0.9f, 0.9f, 1.35f, 0.9f, true));
            // Each segment is two x, z points. The outline leaves three openings: x -0.9 to 0.9 at
            // z 0.9, z -4.55 to -6.35 at x 8.65, and x -11.4 to -9.6 at z 0. The Genkan, SideDoor
            // and CafeteriaDoor rectangles below lie in those openings.
            this.CollisionWorld.AddCollider(new CollisionSegment(1.35f, 0.9f, 1.35f, 0.0f, true));
            this.CollisionWorld.AddCollider(new CollisionSegment(1.35f, 0.0f, 8.65f, 0.0f, true));
            this.CollisionWorld.AddCollider(new CollisionSegment(8.65f, 0.0f, 8.65f, -4.55f, true));
            this.CollisionWorld.AddCollider(new CollisionSegment(8.65f, -6.35f, 8.65f, -10.0f, true));
            this.CollisionWorld.AddCollider(new CollisionSegment(8.65f, -10.0f, -13.2f, -10.0f, true));
            this.CollisionWorld.AddCollider(new CollisionSegment(-13.2f, -10.0f, -13.2f, 0.0f, true));
            this.CollisionWorld.AddCollider(new CollisionSegment(-13.2f, 0.0f, -11.4f, 0.0f, true));
            this.CollisionWorld.AddCollider(new CollisionSegment(-9.6f, 0.0f, -1.35f, 0.0f, true));
            this.CollisionWorld.AddCollider(new CollisionSegment(-1.35f, 0.0f, -1.35f, 0.9f, true));
            this.CollisionWorld.AddCollider(new CollisionSegment(-1.35f, 0.9f, -0.9f, 0.9f, true));

            // 壁
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(7.750f, -6.375f, 1.8f, 0.05f, 0.0f, true));
            // The rows at z -6.375 and -4.525 line both sides of the corridor and break where room
            // doors sit; for example, the gap around x 3.65 to 4.55 at -6.375 holds the SecondYear
            // leaves. The thin upright shapes at z -8.175 and -2.275 divide the rooms on either
            // side.
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(2.300f, -6.375f, 1.8f, 0.05f, 0.0f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(0.0f, -6.375f, 0.9f, 0.05f, 0.0f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-1.4f, -6.375f, 1.8f, 0.05f, 0.0f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-5.0f, -6.375f, 1.8f, 0.05f, 0.0f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-7.3f, -6.375f, 2.7f, 0.05f, 0.0f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-10.0f, -6.375f, 2.6f, 0.05f, 0.0f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(7.750f, -4.525f, 1.8f, 0.05f, 0.0f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(2.300f, -4.525f, 1.8f, 0.05f, 0.0f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-2.3f, -4.525f, 1.8f, 0.05f, 0.0f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-7.75f, -4.525f, 1.8f, 0.05f, 0.0f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(5.025f, -8.175f, 0.05f, 3.65f, 0.0f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(1.375f, -8.175f, 0.05f, 3.65f, 0.0f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-0.475f, -8.175f, 0.05f, 3.65f, 0.0f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-5.925f, -8.175f, 0.05f, 3.65f, 0.0f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-8.675f, -7.275f, 0.05f, 1.85f, 0.0f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(5.025f, -2.275f, 0.05f, 4.55f, 0.0f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(1.375f, -2.275f, 0.05f, 4.55f, 0.0f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-1.375f, -2.275f, 0.05f, 4.55f, 0.0f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-5.025f, -2.275f, 0.05f, 4.55f, 0.0f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-8.675f, -2.275f, 0.05f, 4.55f, 0.0f, true));

            // Room regions start here and are stored in fields. Each room region is centred close
            // to its camera's target; the kitchen region at (-10.95, -8.2) pairs with
            // KitchenCamera aimed at (-11, -8.5).
            this.CollisionWorld.AddCollider(
                this.EntranceCollider = new CollisionRectangle(0.0f, -1.25f, 2.3f, 6.0f, 0.0f, false));
            this.CollisionWorld.AddCollider(
                this.CorridorCollider = new CollisionRectangle(0.5f, -5.45f, 17.9f, 1.4f, 0.0f, false));
            this.CollisionWorld.AddCollider(
                this.KitchenCollider = new CollisionRectangle(-10.95f, -8.2f, 4.0f, 3.1f, 0.0f, false));
            this.CollisionWorld.AddCollider(
                this.DepositCollider = new CollisionRectangle(-7.3f, -8.2f, 2.3f, 3.1f, 0.0f, false));
            this.CollisionWorld.AddCollider(
                this.ZazenCollider = new CollisionRectangle(-3.175f, -8.2f, 4.95f, 3.1f, 0.0f, false));
            this.CollisionWorld.AddCollider(
                this.ToiletCollider = new CollisionRectangle(0.475f, -8.2f, 1.35f, 3.1f, 0.0f, false));
            this.CollisionWorld.AddCollider(
                this.SecondCollider = new CollisionRectangle( 3.2f, -8.2f, 3.1f, 3.1f, 0.0f, false));
            this.CollisionWorld.AddCollider(
                this.ThirdCollider = new CollisionRectangle(6.85f, -8.2f, 3.2f, 3.1f, 0.0f, false));
            // Syokudo has the largest fourth argument, 6.9, and its camera is also the highest, at
            // 9.5.
            this.CollisionWorld.AddCollider(
                this.SyokudoCollider = new CollisionRectangle(-10.95f, -2.7f, 4.0f, 6.9f, 0.0f, false));
            this.CollisionWorld.AddCollider(
                this.SyokuinCollider = new CollisionRectangle(-6.85f, -2.25f, 3.2f, 4.0f, 0.0f, false));
            this.CollisionWorld.AddCollider(
                this.HokenCollider = new CollisionRectangle(-3.2f, -2.25f, 3.1f, 4.0f, 0.0f, false));
            this.CollisionWorld.AddCollider(
                this.LibraryCollider = new CollisionRectangle(3.200f, -2.250f, 3.100f, 4.000f, 0.0f, false));
            this.CollisionWorld.AddCollider(
                this.FirstCollider = new CollisionRectangle(6.850f, -2.250f, 3.200f, 4.000f, 0.0f, false));

            // Tsuchi is centred on x 0 behind the entrance doors. The two Getabako regions mirror
            // each other at x 0.62 and -0.62 with the same z of -1.33.
            this.CollisionWorld.AddCollider(
                this.TsuchiCollider = new CollisionRectangle(0.000f, -0.550f, 2.300f, 2.600f, 0.0f, false));
            this.CollisionWorld.AddCollider(
                this.GetabakoACollider = new CollisionRectangle(0.620f, -1.330f, 0.240f, 1.000f, 0.0f, false));
            this.CollisionWorld.AddCollider(
                this.GetabakoBCollider = new CollisionRectangle(-0.620f, -1.330f, 0.240f, 1.000f, 0.0f, false));

            // Each leaf gets its own model, a solid thin rectangle and an opening direction, and
            // the two leaves of every pair open in opposite directions. The SecondYear, ThirdYear,
            // toilet and Zazen doors use SyoujiType.Syouji, and all the others use Genkan.
            this.GenkanL = Syouji.Create(this,
                this.Resources["stage/school_doa_02.sm"],
                new CollisionRectangle(0.450f, 0.9125f, 0.9f, 0.025f, 0.0f, true),
                Syouji.OpenLeft, Syouji.SyoujiType.Genkan);
            this.GenkanR = Syouji.Create(this,
                this.Resources["stage/school_doa_01.sm"],
                new CollisionRectangle(-0.450f, 0.9375f, 0.9f, 0.025f, 0.0f, true),
                Syouji.OpenRight, Syouji.SyoujiType.Genkan);

            // The side door leaves are thin in x and long in z, standing at x 8.66 to 8.69, so
            // they open Down and Up rather than Left and Right. The deposit doors below follow the
            // same pattern at x -8.69 to -8.66.
            this.SideDoorL = Syouji.Create(this,
                this.Resources["stage/school_doa_15.sm"],
                new CollisionRectangle(8.6625f, -5.9f, 0.025f, 0.9f, 0.0f, true),
                Syouji.OpenDown, Syouji.SyoujiType.Genkan);
            this.SideDoorR = Syouji.Create(this,
                this.Resources["stage/school_doa_16.sm"],
                new CollisionRectangle(8.6875f, -5.0f, 0.025f, 0.9f, 0.0f, true),
                Syouji.OpenUp, Syouji.SyoujiType.Genkan);

            this.CafeteriaDoorL = Syouji.Create(this,
                this.Resources["stage/school_doa_27.sm"],
                new CollisionRectangle(-10.05f, 0.0125f, 0.9f, 0.025f, 0.0f, true),
                Syouji.OpenLeft, Syouji.SyoujiType.Genkan);
            this.CafeteriaDoorR = Syouji.Create(this,
                this.Resources["stage/school_doa_26.sm"],
                new CollisionRectangle(-10.95f, 0.0375f, 0.9f, 0.025f, 0.0f, true),
                Syouji.OpenRight, Syouji.SyoujiType.Genkan);

            this.LibraryDoorL = Syouji.Create(this,
                this.Resources["stage/school_doa_19.sm"],
                new CollisionRectangle(4.550f, -4.5375f, 0.9f, 0.025f, 0.0f, true),
                Syouji.OpenLeft, Syouji.SyoujiType.Genkan);
            this.LibraryDoorR = Syouji.Create(this,
                this.Resources["stage/school_doa_20.sm"],
                new CollisionRectangle(3.650f, -4.5125f, 0.9f, 0.025f, 0.0f, true),
                Syouji.OpenRight, Syouji.SyoujiType.Genkan);

            this.FirstYearDoorL = Syouji.Create(this,
                this.Resources["stage/school_doa_18.sm"],
                new CollisionRectangle(6.400f, -4.5375f, 0.9f, 0.025f, 0.0f, true),
                Syouji.OpenLeft, Syouji.SyoujiType.Genkan);
            this.FirstYearDoorR = Syouji.Create(this,
                this.Resources["stage/school_doa_17.sm"],
                new CollisionRectangle(5.500f, -4.5125f, 0.9f, 0.025f, 0.0f, true),
                Syouji.OpenRight, Syouji.SyoujiType.Genkan);

            this.SecondYearDoorL = Syouji.Create(this,
                this.Resources["stage/school_doa_12.sm"],
                new CollisionRectangle(3.650f, -6.3625f, 0.9f, 0.025f, 0.0f, true),
                Syouji.OpenRight, Syouji.SyoujiType.Syouji);
            this.SecondYearDoorR = Syouji.Create(this,
                this.Resources["stage/school_doa_11.sm"],
                new CollisionRectangle(4.550f, -6.3875f, 0.9f, 0.025f, 0.0f, true),
                Syouji.OpenLeft, Syouji.SyoujiType.Syouji);

            this.ThirdYearDoorL = Syouji.Create(this,
                this.Resources["stage/school_doa_14.sm"],
                new CollisionRectangle(5.500f, -6.3625f, 0.9f, 0.025f, 0.0f, true),
                Syouji.OpenRight, Syouji.SyoujiType.Syouji);
            this.ThirdYearDoorR = Syouji.Create(this,
                this.Resources["stage/school_doa_13.sm"],
                new CollisionRectangle(6.400f, -6.3875f, 0.9f, 0.025f, 0.0f, true),
                Syouji.OpenLeft, Syouji.SyoujiType.Syouji);

            this.ToiletDoor = Syouji.Create(this,
                this.Resources["stage/school_doa_25.sm"],
                new CollisionRectangle(0.900f, -6.3625f, 0.9f, 0.025f, 0.0f, true),
                Syouji.OpenLeft, Syouji.SyoujiType.Syouji);

            this.ZazenDoorL = Syouji.Create(this,
                this.Resources["stage/school_doa_10.sm"],
                new CollisionRectangle(-3.650f, -6.3625f, 0.9f, 0.025f, 0.0f, true),
                Syouji.OpenRight, Syouji.SyoujiType.Syouji);
            this.ZazenDoorR = Syouji.Create(this,
                this.Resources["stage/school_doa_09.sm"],
                new CollisionRectangle(-2.750f, -6.3875f, 0.9f, 0.025f, 0.0f, true),
                Syouji.OpenLeft, Syouji.SyoujiType.Syouji);

            this.DepositDoorL = Syouji.Create(this,
                this.Resources["stage/school_doa_24.sm"],
                new CollisionRectangle(-8.6875f, -9.5500f, 0.025f, 0.9f, 0.0f, true),
                Syouji.OpenDown, Syouji.SyoujiType.Genkan);
            this.DepositDoorR = Syouji.Create(this,
                this.Resources["stage/school_doa_23.sm"],
                new CollisionRectangle(-8.6625f, -8.65f, 0.025f, 0.9f, 0.0f, true),
                Syouji.OpenUp, Syouji.SyoujiType.Genkan);

            this.InfirmaryDoorL = Syouji.Create(this,
                this.Resources["stage/school_doa_05.sm"],
                new CollisionRectangle(-5.500f, -4.5375f, 0.900f, 0.025f, 0.0f, true),
                Syouji.OpenLeft, Syouji.SyoujiType.Genkan);
            this.InfirmaryDoorR = Syouji.Create(this,
                this.Resources["stage/school_doa_06.sm"],
                new CollisionRectangle(-6.4f, -4.5125f, 0.9f, 0.025f, 0.0f, true),
                Syouji.OpenRight, Syouji.SyoujiType.Genkan);

            this.LoungeDoorL = Syouji.Create(this,
                this.Resources["stage/school_doa_03.sm"],
                new CollisionRectangle(-3.65f, -4.5375f, 0.9f, 0.025f, 0.0f, true),
                Syouji.OpenLeft, Syouji.SyoujiType.Genkan);
            this.LoungeDoorR = Syouji.Create(this,
                this.Resources["stage/school_doa_04.sm"],
                new CollisionRectangle(-4.55f, -4.5125f, 0.9f, 0.025f, 0.0f, true),
                Syouji.OpenRight, Syouji.SyoujiType.Genkan);

            // Solid shapes placed around the rooms. Equal sizes repeat where pieces stand in rows,
            // such as the 0.32 by 0.42 shapes at x 2.659, 3.928, 6.354 and 7.603.
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(1.173f, -1.300f, 0.345f, 1.400f, 0.000f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-1.175f, -1.300f, 0.350f, 1.400f, 0.000f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(0.007f, -9.030f, 0.881f, 1.786f, 0.006f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-0.177f, -7.344f, 0.519f, 1.589f, 0.000f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(2.659f, -8.690f, 0.320f, 0.420f, 0.028f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(2.659f, -7.608f, 0.320f, 0.420f, 0.028f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(3.928f, -9.227f, 0.320f, 0.420f, 0.028f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(3.928f, -8.153f, 0.320f, 0.420f, 0.028f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(3.928f, -7.062f, 0.320f, 0.420f, 0.028f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(6.354f, -8.690f, 0.320f, 0.420f, 0.028f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(6.354f, -7.608f, 0.320f, 0.420f, 0.028f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(7.603f, -9.227f, 0.320f, 0.420f, 0.028f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(7.603f, -8.153f, 0.320f, 0.420f, 0.028f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(7.603f, -7.062f, 0.320f, 0.420f, 0.028f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(6.233f, -3.555f, 0.550f, 0.570f, 0.010f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(7.617f, -3.555f, 0.550f, 0.570f, 0.010f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(6.233f, -2.255f, 0.550f, 0.570f, 0.010f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(7.617f, -2.255f, 0.550f, 0.570f, 0.010f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(6.233f, -1.022f, 0.550f, 0.570f, 0.010f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(7.617f, -1.022f, 0.550f, 0.570f, 0.010f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(6.692f, -3.555f, 0.33f, 0.33f, 0.004f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(8.080f, -3.555f, 0.33f, 0.33f, 0.004f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(6.692f, -2.255f, 0.33f, 0.33f, 0.004f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(8.080f, -2.255f, 0.33f, 0.33f, 0.004f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(6.692f, -1.022f, 0.33f, 0.33f, 0.004f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(8.080f, -1.022f, 0.33f, 0.33f, 0.004f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(2.499f, -2.9329998f, 0.325f, 0.357f, 0.004f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(3.392f, -3.546f, 0.325f, 0.357f, 1.571f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(4.244f, -2.945f, 0.325f, 0.357f, 0.004f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(3.357f, -2.872f, 1.128f, 0.735f, 0.000f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(4.168f, -1.563f, 1.271f, 0.544f, 0.000f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(3.371f, -0.255f, 2.759f, 0.223f, 0.000f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(1.577f, -2.096f, 0.23200001f, 2.769f, 0.000f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-2.314f, -0.256f, 0.325f, 0.357f, 1.571f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-2.191f, -3.646f, 0.325f, 0.357f, 0.000f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-4.837f, -2.988f, 0.23400001f, 1.249f, 0.000f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-4.785f, -1.815f, 0.381f, 0.518f, 0.005f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-4.013f, -0.704f, 1.925f, 1.147f, 0.000f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-1.737f, -3.635f, 0.346f, 1.343f, 0.000f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-7.563f, -2.519f, 0.325f, 0.357f, 1.571f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-7.560f, -1.130f, 0.325f, 0.357f, 1.571f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-5.742f, -2.835f, 0.325f, 0.357f, 0.000f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-5.737f, -1.387f, 0.325f, 0.357f, 0.000f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-7.561f, -2.961f, 1.182f, 0.317f, -0.016f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-7.569f, -1.580f, 1.2080001f, 0.308f, 0.037f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-5.292f, -2.070f, 0.303f, 2.630f, 0.000f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-8.486f, -2.098f, 0.231f, 2.704f, 0.000f, true));
            // Twelve identical shapes in a grid of three x values (-12.183, -11.383, -10.695) by
            // four z values (-4.585, -3.265, -2.235, -0.870).
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-12.183f, -4.585f, 0.325f, 0.357f, 1.571f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-11.383f, -4.585f, 0.325f, 0.357f, 1.571f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-10.695f, -4.585f, 0.325f, 0.357f, 1.571f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-12.183f, -3.265f, 0.325f, 0.357f, 1.571f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-11.383f, -3.265f, 0.325f, 0.357f, 1.571f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-10.695f, -3.265f, 0.325f, 0.357f, 1.571f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-12.183f, -2.235f, 0.325f, 0.357f, 1.571f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-11.383f, -2.235f, 0.325f, 0.357f, 1.571f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-10.695f, -2.235f, 0.325f, 0.357f, 1.571f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-12.183f, -0.870f, 0.325f, 0.357f, 1.571f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-11.383f, -0.870f, 0.325f, 0.357f, 1.571f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-10.695f, -0.870f, 0.325f, 0.357f, 1.571f, true));
            // Two larger shapes sit between those rows, at z -3.905 and -1.563.
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-11.443f, -3.905f, 1.849f, 0.783f, -0.006f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-11.442f, -1.563f, 1.849f, 0.776f, 0.011f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-8.994f, -3.745f, 0.412f, 1.064f, 0.000f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-10.141f, -6.137f, 1.273f, 0.325f, 0.000f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-5.425f, -8.194f, 0.778f, 3.447f, 0.000f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-6.194f, -8.167f, 0.41300002f, 3.184f, 0.000f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-8.393f, -7.056f, 0.381f, 0.931f, 0.000f, true));
            // Ten segments forming a closed loop: the last one ends at (-8.345, -9.778), where the
            // first begins, so the outline has no opening.
            this.CollisionWorld.AddCollider(new CollisionSegment(-8.345f, -9.778f, -6.731f, -9.949f, true));
            this.CollisionWorld.AddCollider(new CollisionSegment(-6.731f, -9.949f, -6.722f, -9.502f, true));
            this.CollisionWorld.AddCollider(new CollisionSegment(-6.722f, -9.502f, -7.198f, -9.501f, true));
            this.CollisionWorld.AddCollider(new CollisionSegment(-7.198f, -9.501f, -6.954f, -9.178f, true));
            this.CollisionWorld.AddCollider(new CollisionSegment(-6.954f, -9.178f, -7.426f, -8.920f, true));
            this.CollisionWorld.AddCollider(new CollisionSegment(-7.426f, -8.920f, -7.712f, -9.339f, true));
            this.CollisionWorld.AddCollider(new CollisionSegment(-7.712f, -9.339f, -7.855f, -8.933f, true));
            this.CollisionWorld.AddCollider(new CollisionSegment(-7.855f, -8.933f, -8.265f, -9.166f, true));
            this.CollisionWorld.AddCollider(new CollisionSegment(-8.265f, -9.166f, -8.241f, -9.397f, true));
            this.CollisionWorld.AddCollider(new CollisionSegment(-8.241f, -9.397f, -8.345f, -9.778f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-11.587f, -9.760f, 0.854f, 0.315f, 0.000f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-12.748f, -8.251f, 0.646f, 2.1200001f, 0.000f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-10.419f, -6.719f, 1.509f, 0.470f, 0.000f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-9.126f, -6.710f, 0.745f, 0.479f, 0.000f, true));
            this.CollisionWorld.AddCollider(
                new CollisionRectangle(-10.742f, -8.362f, 1.217f, 0.538f, 0.000f, true));

            // 靴脱ぎ場と屋外を隔てる場所..
            this.CollisionWorld.AddCollider(
                this.ToSchoolAreaEntranceCollider = new CollisionRectangle(0.0f, 3.0f, 4.0f, 3.2f, 0.0f, false));
            // Each exit region lies beyond its doors. The entrance one is at z 3.0, outside the z
            // 0.9 opening; the side one is at x 10.0, outside x 8.65; the cafeteria one is at z
            // 2.0, outside z 0. UpdateManual compares Kaede with their X or Z to choose between
            // the Left and Right callbacks.
            this.CollisionWorld.AddCollider(
                this.ToSchoolAreaSideEntranceCollider = new CollisionRectangle(10.0f, -5.45f, 1.9f, 4.0f, 0.0f, false));
            this.CollisionWorld.AddCollider(
                this.ToSchoolAreaCafeteriaEntranceCollider = new CollisionRectangle(-10.5f, 2.0f, 4.0f, 3.2f, 0.0f, false));

            // Cleared on every rebuild. Until the owner sets both callbacks of an exit again,
            // UpdateManual skips that exit entirely.
            this.OnMoveToSchoolAreaEntranceLeft = null;
            this.OnMoveToSchoolAreaEntranceRight = null;

            this.OnMoveToSchoolAreaSideEntranceLeft = null;
            this.OnMoveToSchoolAreaSideEntranceRight = null;

            this.OnMoveToSchoolAreaCafeteriaEntranceLeft = null;
            this.OnMoveToSchoolAreaCafeteriaEntranceRight = null;

            // カメラの初期位置をいい感じに。
            StageSchool.CalculateStaticCamera(this.KitchenCamera, -11.0f, -8.5f, 8.0f, 1.5f);
            StageSchool.CalculateStaticCamera(this.DepositCamera, -7.3f, -8.5f, 7.0f, 1.5f);
            StageSchool.CalculateStaticCamera(this.ZazenCamera, -3.2f, -8.5f, 9.0f, 1.5f);
            StageSchool.CalculateStaticCamera(this.ToiletCamera, 0.5f, -8.5f, 7.0f, 1.5f);
            StageSchool.CalculateStaticCamera(this.SecondCamera, 3.2f, -8.5f, 7.5f, 1.5f);
            StageSchool.CalculateStaticCamera(this.ThirdCamera, 6.8f, -8.5f, 7.5f, 1.5f);
            StageSchool.CalculateStaticCamera(this.SyokudoCamera, -11.0f, -3.1f, 9.5f, 1.5f);
            StageSchool.CalculateStaticCamera(this.SyokuinCamera, -6.8f, -2.5f, 8.0f, 1.5f);
            StageSchool.CalculateStaticCamera(this.HokenCamera, -3.2f, -2.5f, 8.0f, 1.5f);
            StageSchool.CalculateStaticCamera(this.LibraryCamera, 3.2f, -2.5f, 8.0f, 1.5f);
            StageSchool.CalculateStaticCamera(this.FirstCamera, 6.8f, -2.5f, 8.0f, 1.5f);

            // Reset to 1.0 on every rebuild, after the layout is in place.
            this.EffectSpeed = 1.0f;
        }
        
        /// <summary>
        /// Runs the base update before reading any Collision flags. From those flags it derives a
        /// footing for every visible character and the room Kaede occupies.
        /// </summary>
        public override void UpdateCommon()
        {
            base.UpdateCommon();

            // Hidden characters are skipped and keep their previous CurrentEnvironment.
            foreach(var c in this.Characters.Where(c => c.Visible))
            {
                // The character type's integer value is the index into every Collision array, here
                // and for Kaede below.
                var idx = (int)c.Type;

                // Tatami wins over every other test. Any character inside the Zazen, Second or
                // Third region gets Tatami even if it is also flagged in Tsuchi.
                if(this.ZazenCollider.Collision[idx] || this.SecondCollider.Collision[idx] ||
                    this.ThirdCollider.Collision[idx])
                {
                    c.CurrentEnvironment = EnvironmentType.Tatami;
                }
                else
                {
                    // Dirt applies only inside Tsuchi and outside both Getabako regions. A
                    // character in both Tsuchi and GetabakoA fails the second test and gets Wood,
                    // as does a character in no region at all.
                    if(this.TsuchiCollider.Collision[idx] && !this.GetabakoACollider.Collision[idx] &&
                        !this.GetabakoBCollider.Collision[idx])
                    {
                        c.CurrentEnvironment = EnvironmentType.Dirt;
                    }
                    else
                    {
                        c.CurrentEnvironment = EnvironmentType.Wood;
                    }
                }
            }

            // The room tests run in a fixed order and stop at the first hit, so where regions
            // overlap, the earlier one wins. Entrance and Corridor regions are never tested here.
            if(this.KitchenCollider.Collision[(int)CharacterType.Kaede])
            {
                this.CurrentRoom = RoomType.Kitchen;
            }
            else if(this.DepositCollider.Collision[(int)CharacterType.Kaede])
            {
                this.CurrentRoom = RoomType.Deposit;
            }
            else if(this.ZazenCollider.Collision[(int)CharacterType.Kaede])
            {
                this.CurrentRoom = RoomType.Zazen;
            }
            else if(this.ToiletCollider.Collision[(int)CharacterType.Kaede])
            {
                this.CurrentRoom = RoomType.Toilet;
            }
            else if(this.SecondCollider.Collision[(int)CharacterType.Kaede])
            {
                this.CurrentRoom = RoomType.Second;
            }
            else if(this.ThirdCollider.Collision[(int)CharacterType.Kaede])
            {
                this.CurrentRoom = RoomType.Third;
            }
            else if(this.SyokudoCollider.Collision[(int)CharacterType.Kaede])
            {
                this.CurrentRoom = RoomType.Syokudo;
            }
            else if (this.SyokuinCollider.Collision[(int)CharacterType.Kaede])
            {
                this.CurrentRoom = RoomType.Syokuin;
            }
            else if (this.HokenCollider.Collision[(int)CharacterType.Kaede])
            {
                this.CurrentRoom = RoomType.Hoken;
            }
            else if (this.LibraryCollider.Collision[(int)CharacterType.Kaede])
            {
                this.CurrentRoom = RoomType.Library;
            }
            else if (this.FirstCollider.Collision[(int)CharacterType.Kaede])
            {
                this.CurrentRoom = RoomType.First;
            }
            else
            {
                // Reached for the entrance, the corridor, the exit regions and any gap between
                // regions alike.
                this.CurrentRoom = RoomType.Corridor;
            }
        }

        /// <summary>
        /// Per-frame work for this stage: step every door, recompute the two moving cameras, pass
        /// one camera to SetCamera, then test the three exits. It reads Kaede and every door field
        /// directly, so those must exist first.
        /// </summary>
        public override void UpdateManual()
        {
            // Doors are stepped in declaration order; ResetState resets them in the same order.
            this.GenkanL.UpdateManual();
            this.GenkanR.UpdateManual();
            this.SideDoorL.UpdateManual();
            this.SideDoorR.UpdateManual();
            this.CafeteriaDoorL.UpdateManual();
            this.CafeteriaDoorR.UpdateManual();
            this.LibraryDoorL.UpdateManual();
            this.LibraryDoorR.UpdateManual();
            this.FirstYearDoorL.UpdateManual();
            this.FirstYearDoorR.UpdateManual();
            this.SecondYearDoorL.UpdateManual();
            this.SecondYearDoorR.UpdateManual();
            this.ThirdYearDoorL.UpdateManual();
            this.ThirdYearDoorR.UpdateManual();
            this.ToiletDoor.UpdateManual();
            this.ZazenDoorL.UpdateManual();
            this.ZazenDoorR.UpdateManual();
            this.DepositDoorL.UpdateManual();
            this.DepositDoorR.UpdateManual();
            this.InfirmaryDoorL.UpdateManual();
            this.InfirmaryDoorR.UpdateManual();
            this.LoungeDoorL.UpdateManual();
            this.LoungeDoorR.UpdateManual();
            
            // 靴脱ぎ場
            var h = (this.Kaede.PositionZ - 1.4f) / 3.6f;
            // The entrance look-at stays at x 0 and height 1.1 and follows only Kaede's z.
            this.EntranceCamera.LookAtX = 0.0f;
            this.EntranceCamera.LookAtY = 1.1f;
            this.EntranceCamera.LookAtZ = this.Kaede.PositionZ;
            this.EntranceCamera.PositionX = 0.0f;
            this.EntranceCamera.PositionY = 5.0f;
            // The camera moves one fifth as far along z as Kaede: 1.4 + h × 3.6 × 0.2 equals 1.4 +
            // 0.2 × (z − 1.4). For z = −1.0, h ≈ −0.667 and PositionZ = 1.4 − 0.48 = 0.92 while
            // LookAtZ = −1.0, so the camera is 5.0 up and 1.92 ahead in z.
            this.EntranceCamera.PositionZ = 1.4f + (h * 3.6f * 0.2f);
            // Clamps: the look-at never goes past z 1.2 and the camera never past z 1.4. For z =
            // 2.0, LookAtZ becomes 1.2, and PositionZ, 1.4 + 0.12 = 1.52, is cut to 1.4.
            if(this.EntranceCamera.LookAtZ > 1.2f)
            {
                this.EntranceCamera.LookAtZ = 1.2f;
            }
            if(this.EntranceCamera.PositionZ > 1.4f)
            {
                this.EntranceCamera.PositionZ = 1.4f;
            }
            this.EntranceCamera.Near = 0.3f;
            this.EntranceCamera.Far = 100.0f;
            // … 廊下
            var angle = StageSchool.CalculateCameraAngle(this.Kaede.PositionX, StageSchool.CorridorRailZ);
            // The look-at follows Kaede's x at the fixed CorridorRailZ. The camera sits 5.0 up but
            // only 0.1 away horizontally along the pivot direction, so it looks almost straight
            // down. For Kaede at x 4.0, the angle comes from vx 4.0 and vz -55.5.
            this.CorridorCamera.LookAtX = this.Kaede.PositionX;
            this.CorridorCamera.LookAtY = 1.1f;
            this.CorridorCamera.LookAtZ = StageSchool.CorridorRailZ;
            this.CorridorCamera.PositionX = this.CorridorCamera.LookAtX - 0.1f * (float)Math.Sin(angle);
            this.CorridorCamera.PositionY = 5.0f;
            this.CorridorCamera.PositionZ = this.CorridorCamera.LookAtZ - 0.1f * (float)Math.Cos(angle);
            this.CorridorCamera.Near = 0.3f;
            this.CorridorCamera.Far = 100.0f;

            // カメラ位置で誤魔化す。
            if(this.EntranceCollider.Collision[(int)CharacterType.Kaede])
            {
                // The first region hit picks the camera, and Entrance and Corridor are tested
                // before any room. This order differs from CurrentRoom in UpdateCommon, which
                // ignores those two. The second SetCamera argument is set per region and ranges
                // from 0.8 up to 1.5 for Syokudo.
                this.SetCamera(this.EntranceCamera, 1.0f);
            }
            else if(this.CorridorCollider.Collision[(int)CharacterType.Kaede])
            {
                this.SetCamera(this.CorridorCamera, 0.8f);
            }
            else if(this.KitchenCollider.Collision[(int)CharacterType.Kaede])
            {
                this.SetCamera(this.KitchenCamera, 1.0f);
            }
            else if(this.DepositCollider.Collision[(int)CharacterType.Kaede])
            {
                this.SetCamera(this.DepositCamera, 0.8f);
            }
            else if(this.ZazenCollider.Collision[(int)CharacterType.Kaede])
            {
                this.SetCamera(this.ZazenCamera, 1.2f);
            }
            else if(this.ToiletCollider.Collision[(int)CharacterType.Kaede])
            {
                this.SetCamera(this.ToiletCamera, 0.8f);
            }
            else if(this.SecondCollider.Collision[(int)CharacterType.Kaede])
            {
                this.SetCamera(this.SecondCamera, 1.0f);
            }
            else if(this.ThirdCollider.Collision[(int)CharacterType.Kaede])
            {
                this.SetCamera(this.ThirdCamera, 1.0f);
            }
            else if(this.SyokudoCollider.Collision[(int)CharacterType.Kaede])
            {
                this.SetCamera(this.SyokudoCamera, 1.5f);
            }
            else if(this.SyokuinCollider.Collision[(int)CharacterType.Kaede])
            {
                this.SetCamera(this.SyokuinCamera, 1.0f);
            }
            else if(this.HokenCollider.Collision[(int)CharacterType.Kaede])
            {
                this.SetCamera(this.HokenCamera, 1.0f);
            }
            else if(this.LibraryCollider.Collision[(int)CharacterType.Kaede])
            {
                this.SetCamera(this.LibraryCamera, 1.0f);
            }
            else if(this.FirstCollider.Collision[(int)CharacterType.Kaede])
            {
                this.SetCamera(this.FirstCamera, 1.0f);
            }
            else
            {
                // Outside every region, including the three exit regions, the entrance camera is
                // used; its pose still follows Kaede's z with the clamps above.
                this.SetCamera(this.EntranceCamera, 1.0f);
            }

            // Tested only when both callbacks are set and Kaede is in the region. Nothing here
            // clears a callback or records that it ran, so while Kaede stays inside, the hook and
            // a callback run again on each call unless the callbacks change that themselves.
            if(this.OnMoveToSchoolAreaEntranceLeft != null && this.OnMoveToSchoolAreaEntranceRight != null &&
                this.ToSchoolAreaEntranceCollider.Collision[(int)CharacterType.Kaede])
            {
                if(this.OnExitSchoolHook != null)
                {
                    this.OnExitSchoolHook();
                }

                // Both genkan leaves are set to Disabled before the transition callback runs.
                this.GenkanL.SlideType = Syouji.SyoujiSlideType.Disabled;
                this.GenkanR.SlideType = Syouji.SyoujiSlideType.Disabled;
                // Kaede left of the region's X runs the Right callback, otherwise Left. With X at
                // 0.0, Kaede at x -0.3 triggers OnMoveToSchoolAreaEntranceRight, and exactly 0.0
                // triggers Left.
                if(this.Kaede.PositionX < this.ToSchoolAreaEntranceCollider.X)
                {
                    this.OnMoveToSchoolAreaEntranceRight();
                }
                else
                {
                    this.OnMoveToSchoolAreaEntranceLeft();
                }
            }

            // The side exit compares z instead of x because its doors stand along z. Kaede above
            // the region's Z of -5.45 gets the Right callback, and at or below it the Left one.
            if(this.OnMoveToSchoolAreaSideEntranceLeft != null && this.OnMoveToSchoolAreaSideEntranceRight != null &&
                this.ToSchoolAreaSideEntranceCollider.Collision[(int)CharacterType.Kaede])
            {
                if(this.OnExitSchoolHook != null)
                {
                    this.OnExitSchoolHook();
                }

                this.SideDoorL.SlideType = Syouji.SyoujiSlideType.Disabled;
                this.SideDoorR.SlideType = Syouji.SyoujiSlideType.Disabled;
                if(this.Kaede.PositionZ > this.ToSchoolAreaSideEntranceCollider.Z)
                {
                    this.OnMoveToSchoolAreaSideEntranceRight();
                }
                else
                {
                    this.OnMoveToSchoolAreaSideEntranceLeft();
                }
            }

            // The three exits are separate if blocks, not an else-if chain, so more than one could
            // run in one call if Kaede were flagged in more than one exit region.
            if(this.OnMoveToSchoolAreaCafeteriaEntranceLeft != null && this.OnMoveToSchoolAreaCafeteriaEntranceRight != null &&
                this.ToSchoolAreaCafeteriaEntranceCollider.Collision[(int)CharacterType.Kaede])
            {
                if (this.OnExitSchoolHook != null)
                {
                    this.OnExitSchoolHook();
                }

                // Each exit disables only its own pair of leaves; here the cafeteria leaves, not
                // the genkan.
                this.CafeteriaDoorL.SlideType = Syouji.SyoujiSlideType.Disabled;
                this.CafeteriaDoorR.SlideType = Syouji.SyoujiSlideType.Disabled;
                // Mirrors the entrance rule: x below the region's X of -10.5 runs the Right
                // callback, otherwise Left.
                if (this.Kaede.PositionX < this.ToSchoolAreaCafeteriaEntranceCollider.X)
                {
                    this.OnMoveToSchoolAreaCafeteriaEntranceRight();
                }
                else
                {
                    this.OnMoveToSchoolAreaCafeteriaEntranceLeft();
                }
            }
        }

        /// <summary>
        /// Lower-cases the name so matching ignores case; "GenkanL" and "genkanl" both return
        /// GenkanL. An unknown name throws InvalidOperationException, a null name fails at ToLower,
        /// and before ResetObjects every match returns null.
        /// </summary>
        public override Syouji GetSyoujiByName(string name)
        {
            switch(name.ToLower())
            {
                case "genkanl":
                    return this.GenkanL;
                case "genkanr":
                    return this.GenkanR;
                case "sidedoorl":
                    return this.SideDoorL;
                case "sidedoorr":
                    return this.SideDoorR;
                case "cafeteriadoorl":
                    return this.CafeteriaDoorL;
                case "cafeteriadoorr":
                    return this.CafeteriaDoorR;
                case "librarydoorl":
                    return this.LibraryDoorL;
                case "librarydoorr":
                    return this.LibraryDoorR;
                case "firstyeardoorl":
                    return this.FirstYearDoorL;
                case "firstyeardoorr":
                    return this.FirstYearDoorR;
                case "secondyeardoorl":
                    return this.SecondYearDoorL;
                case "secondyeardoorr":
                    return this.SecondYearDoorR;
                case "thirdyeardoorl":
                    return this.ThirdYearDoorL;
                case "thirdyeardoorr":
                    return this.ThirdYearDoorR;
                case "toiletdoor":
                    return this.ToiletDoor;
                case "zazendoorl":
                    return this.ZazenDoorL;
                case "zazendoorr":
                    return this.ZazenDoorR;
                case "depositdoorl":
                    return this.DepositDoorL;
                case "depositdoorr":
                    return this.DepositDoorR;
                case "infirmarydoorl":
                    return this.InfirmaryDoorL;
                case "infirmarydoorr":
                    return this.InfirmaryDoorR;
                case "loungedoorl":
                    return this.LoungeDoorL;
                case "loungedoorr":
                    return this.LoungeDoorR;
                default:
                    throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Same case-insensitive lookup over the fifteen prop entries, except that an unknown name
        /// returns null instead of throwing, so callers must check the result.
        /// </summary>
        public override StaticRenderingEntry GetNodeByName(string name)
        {
            switch(name.ToLower())
            {
                case "bento":
                    return this.BentoRenderingEntry;
                case "nabe":
                    return this.NabeRenderingEntry;
                case "box":
                    return this.BoxRenderingEntry;
                case "cup1":
                    return this.Cup1RenderingEntry;
                case "cup2":
                    return this.Cup2RenderingEntry;
                case "cup3":
                    return this.Cup3RenderingEntry;
                case "cup4":
                    return this.Cup4RenderingEntry;
                case "onigiri1":
                    return this.Onigiri1RenderingEntry;
                case "onigiri2":
                    return this.Onigiri2RenderingEntry;
                case "onigiri3":
                    return this.Onigiri3RenderingEntry;
                case "onigiri4":
                    return this.Onigiri4RenderingEntry;
                case "onigiri5":
                    return this.Onigiri5RenderingEntry;
                case "onigiri6":
                    return this.Onigiri6RenderingEntry;
                case "onigiri7":
                    return this.Onigiri7RenderingEntry;
                case "onigiri8":
                    return this.Onigiri8RenderingEntry;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Resets every door and hides the thirteen table props without rebuilding models or
        /// colliders. It relies on ResetObjects having run once, since it dereferences those
        /// objects. Bento and nabe are left as they are.
        /// </summary>
        public override void ResetState()
        {
            this.GenkanL.Reset();
            this.GenkanR.Reset();
            this.SideDoorL.Reset();
            this.SideDoorR.Reset();
            this.CafeteriaDoorL.Reset();
            this.CafeteriaDoorR.Reset();
            this.LibraryDoorL.Reset();
            this.LibraryDoorR.Reset();
            this.FirstYearDoorL.Reset();
            this.FirstYearDoorR.Reset();
            this.SecondYearDoorL.Reset();
            this.SecondYearDoorR.Reset();
            this.ThirdYearDoorL.Reset();
            this.ThirdYearDoorR.Reset();
            this.ToiletDoor.Reset();
            this.ZazenDoorL.Reset();
            this.ZazenDoorR.Reset();
            this.DepositDoorL.Reset();
            this.DepositDoorR.Reset();
            this.InfirmaryDoorL.Reset();
            this.InfirmaryDoorR.Reset();
            this.LoungeDoorL.Reset();
            this.LoungeDoorR.Reset();

            // The same thirteen hides as in ResetObjects, so props shown during play start hidden
            // again.
            this.BoxRenderingEntry.Visible = false;
            this.Cup1RenderingEntry.Visible = false;
            this.Cup2RenderingEntry.Visible = false;
            this.Cup3RenderingEntry.Visible = false;
            this.Cup4RenderingEntry.Visible = false;
            this.Onigiri1RenderingEntry.Visible = false;
            this.Onigiri2RenderingEntry.Visible = false;
            this.Onigiri3RenderingEntry.Visible = false;
            this.Onigiri4RenderingEntry.Visible = false;
            this.Onigiri5RenderingEntry.Visible = false;
            this.Onigiri6RenderingEntry.Visible = false;
            this.Onigiri7RenderingEntry.Visible = false;
            this.Onigiri8RenderingEntry.Visible = false;
        }

        /// <summary>
        /// Empty override, so leaving this stage does no further work here.
        /// </summary>
        public override void ExitArea()
        {
            // 何もしない。
        }

        /// <summary>
        /// Rooms that UpdateCommon can report for Kaede. Corridor is listed first, so it is the
        /// default value, and it also covers the entrance and any spot outside the rooms.
        /// </summary>
        public enum RoomType
        {
            Corridor,

            Kitchen,

            Deposit,

            Zazen,

            Toilet,

            Second,

            Third,

            Syokudo,

            Syokuin,

            Hoken,

            Library,

            First
        }
    }
}
