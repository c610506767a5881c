/*
 * Builds and runs one outdoor stage. GetRequiredResources names every texture, model, sound and
 * animation needed for the current Time. ResetObjects then looks each name up in Resources to set
 * fog, ambient colours, skybox, floor and scenery models, collision walls, trigger zones, sliding
 * doors and particle renderers. ResetObjects has to run before the per-frame methods, because
 * UpdateCommon, UpdateManual and ResetState all use the doors, colliders and renderers it creates.
 * Each frame, UpdateCommon gives every visible character a footstep surface and advances particle
 * clocks. UpdateManual steps the doors, picks one of five cameras, runs a one-time Inori action
 * and polls the exit callbacks, which every ResetObjects call sets back to null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mirai.Common;
using Mirai.Common.Graphics;
using Mirai.Common.Physics;
using Mirai.Common.Util;
using Mikostory2.Tasks;
using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Characters;

namespace Mikostory2.GameObjects.Stages
{
    /// <summary>
    /// Members used below but not declared in this class, such as Resources, CollisionWorld,
    /// Characters, Kaede, the renderers and SetCamera, come from Stage. This class only fills them
    /// in and reads them back through the overrides that follow.
    /// </summary>
    public class StageSchoolArea : Stage
    {
        #region Cameras
        /// <summary>
        /// The five cameras are allocated once per stage object and reused. UpdateManual rewrites
        /// all of their values on every call, whether or not they are picked, and then hands
        /// exactly one of them to SetCamera.
        /// </summary>
        private Camera SideLCamera = new Camera();
        private Camera SideRCamera = new Camera();
        private Camera HondenCamera = new Camera();
        private Camera BaitenCamera = new Camera();
        private Camera FieldCamera = new Camera();
        #endregion

        #region Small Objects
        /// <summary>
        /// The eight door objects are replaced by Syouji.Create on each ResetObjects call and stay
        /// null until the first call. UpdateManual and ResetState call methods on all eight without
        /// null checks, so they need that first reset to have run. GetSyoujiByName would simply
        /// return null before then.
        /// </summary>
        public Syouji SchoolGenkanL;
        public Syouji SchoolGenkanR;
        public Syouji SchoolSideDoorL;
        public Syouji SchoolSideDoorR;
        public Syouji SchoolCafeteriaDoorL;
        public Syouji SchoolCafeteriaDoorR;
        public Syouji ShamushoGenkanL;
        public Syouji ShamushoGenkanR;
        #endregion

        #region Exits
        /// <summary>
        /// UpdateManual polls these nine exit callbacks each frame, and ResetObjects sets all of
        /// them to null, so an owner must assign them again after every reset. The front, side and
        /// cafeteria exits only fire when both their Left and Right callbacks are non-null.
        /// </summary>
        public Action OnMoveToForestA { get; set; }
        public Action OnMoveToForestB { get; set; }
        public Action OnMoveToSchoolEntranceLeft { get; set; }
        public Action OnMoveToSchoolEntranceRight { get; set; }
        public Action OnMoveToSchoolSideEntranceLeft { get; set; }
        public Action OnMoveToSchoolSideEntranceRight { get; set; }
        public Action OnMoveToSchoolCafeteriaEntranceLeft { get; set; }
        public Action OnMoveToSchoolCafeteriaEntranceRight { get; set; }
        public Action OnMoveToBaiten { get; set; }
        #endregion

        #region Colliders
        /// <summary>
        /// Trigger shapes are kept in fields so their Collision flags can be read each frame. Each
        /// field is replaced when ResetObjects clears and rebuilds the collision world, so a
        /// reference kept from an earlier reset points at a shape that is no longer in that world.
        /// </summary>
        private CollisionShape ToForestACollider;
        private CollisionShape ToForestBCollider;
        private CollisionShape ToSchoolEntranceCollider;
        private CollisionShape ToSchoolSideEntranceCollider;
        private CollisionShape ToSchoolCafeteriaEntranceCollider;
        private CollisionShape ToBaitenCollider;

        /// <summary>
        /// This zone starts the one-time Inori action in UpdateManual, but only when Kaede's
        /// Rotation is also past 2.8 in either direction.
        /// </summary>
        private CollisionShape HondenInoriCollider;

        /// <summary>
        /// These six camera zones are tested in a fixed order in UpdateManual. Where two of them
        /// overlap, the one tested first decides which camera is used.
        /// </summary>
        private CollisionShape OkuCollider;
        private CollisionShape SideRCollider;
        private CollisionShape SideLCollider;
        private CollisionShape OkuLCollider;
        private CollisionShape HondenCollider;
        private CollisionShape BaitenCollider;

        /// <summary>
        /// These two arrays drive the footstep surface in UpdateCommon. WoodColliders reuses the
        /// four building exit triggers and DirtColliders holds six circles. A character in neither
        /// kind of zone is given snow.
        /// </summary>
        private CollisionShape[] DirtColliders;
        private CollisionShape[] WoodColliders;
        #endregion

        #region Rendering Entries
        /// <summary>
        /// Holds the entry returned when the window model is attached, so that
        /// GetNodeByName("window") can return it and ResetState can set it visible again.
        /// </summary>
        private StaticRenderingEntry WindowRenderingEntry { get; set; }
        #endregion

        #region Indoor/Outdoor
        public override bool IsIndoors { get { return false; } }
        #endregion

        #region BGM/BG FX
        /// <summary>
        /// Day and afternoon share one BGM file and night uses a different one. The
        /// background-effect file is the same for all three times.
        /// </summary>
        public override string DefaultBGMFileDay { get { return "bgm/bgm_mura.bgm"; } }
        public override string DefaultBGMFileAfternoon { get { return "bgm/bgm_mura.bgm"; } }
        public override string DefaultBGMFileNight { get { return "bgm/bgm_foresta.bgm"; } }
        public override string DefaultBGFXFileDay { get { return "bgfx/bgfx_outside_01.bfx"; } }
        public override string DefaultBGFXFileAfternoon { get { return "bgfx/bgfx_outside_01.bfx"; } }
        public override string DefaultBGFXFileNight { get { return "bgfx/bgfx_outside_01.bfx"; } }
        #endregion

        #region Events
        /// <summary>
        /// Because UpdateManual sets InoriDone after the first trigger and only ResetObjects clears
        /// it, this callback is raised at most once per reset. Unlike the exit callbacks,
        /// ResetObjects does not clear it.
        /// </summary>
        public Action OnInori { get; set; }
        /// <summary>
        /// Guards the Inori action so it runs at most once between two ResetObjects calls.
        /// ResetState leaves this flag unchanged.
        /// </summary>
        private bool InoriDone;
        #endregion

        /// <summary>
        /// Passes StageType.SchoolArea to the base constructor. All scene building waits until
        /// ResetObjects, after the resources listed below are available.
        /// </summary>
        public StageSchoolArea(GameTask task) : base(task, StageType.SchoolArea) { }

        /// <summary>
        /// Returns the resource names for the current Time. ResetObjects indexes Resources with the
        /// same strings, so a model or texture added there must also be added here for every time
        /// it is used.
        /// </summary>
        public override List<string> GetRequiredResources()
        {
            // The list is built again on every call and ends up with the common names first and
            // the time-specific names after them.
            List<string> ret = new List<string>();

            // Common names come first: the base textures, the eight door models, the floor and
            // scenery models, the tree and window models, the snow particle texture, three
            // footstep sounds and two door sounds.
            ret.Add("stage/school_area.tex");
            ret.Add("stage/school_area_komono.tex");
            ret.Add("stage/school_area_doa_1.sm");
            ret.Add("stage/school_area_doa_2.sm");
            ret.Add("stage/school_area_doa_3.sm");
            ret.Add("stage/school_area_doa_4.sm");
            ret.Add("stage/school_area_doa_5.sm");
            ret.Add("stage/school_area_doa_6.sm");
            ret.Add("stage/school_area_doa_7.sm");
            ret.Add("stage/school_area_doa_8.sm");
            ret.Add("stage/school_area_floor.sm");
            ret.Add("stage/school_area_gosinboku.sm");
            ret.Add("stage/school_area_gosinbokunawa.sm");
            ret.Add("stage/school_area_gymnasium.sm");
            ret.Add("stage/school_area_honden.sm");
            ret.Add("stage/school_area_isitourou_01.sm");
            ret.Add("stage/school_area_isitourou_02.sm");
            ret.Add("stage/school_area_isitourou_03.sm");
            ret.Add("stage/school_area_isitourou_04.sm");
            ret.Add("stage/school_area_omamori.sm");
            ret.Add("stage/school_area_omikuzi.sm");
            ret.Add("stage/school_area_rock001.sm");
            ret.Add("stage/school_area_rock002.sm");
            ret.Add("stage/school_area_rock003.sm");
            ret.Add("stage/school_area_rock004.sm");
            ret.Add("stage/school_area_rock005.sm");
            ret.Add("stage/school_area_rock006.sm");
            ret.Add("stage/school_area_rock007.sm");
            ret.Add("stage/school_area_rock008.sm");
            ret.Add("stage/school_area_rock009.sm");
            ret.Add("stage/school_area_rock010.sm");
            ret.Add("stage/school_area_rock011.sm");
            ret.Add("stage/school_area_rock012.sm");
            ret.Add("stage/school_area_rock013.sm");
            ret.Add("stage/school_area_rock014.sm");
            ret.Add("stage/school_area_rock015.sm");
            ret.Add("stage/school_area_rock016.sm");
            ret.Add("stage/school_area_rock017.sm");
            ret.Add("stage/school_area_rock018.sm");
            ret.Add("stage/school_area_rock019.sm");
            ret.Add("stage/school_area_rock020.sm");
            ret.Add("stage/school_area_rock021.sm");
            ret.Add("stage/school_area_rock022.sm");
            ret.Add("stage/school_area_rock023.sm");
            ret.Add("stage/school_area_rock024.sm");
            ret.Add("stage/school_area_rock025.sm");
            ret.Add("stage/school_area_rock026.sm");
            ret.Add("stage/school_area_rock027.sm");
            ret.Add("stage/school_area_rock028.sm");
            ret.Add("stage/school_area_school.sm");
            ret.Add("stage/school_area_snow001.sm");
            ret.Add("stage/school_area_snow002.sm");
            ret.Add("stage/school_area_snow003.sm");
            ret.Add("stage/school_area_snow004.sm");
            ret.Add("stage/school_area_snow005.sm");
            ret.Add("stage/school_area_snow007.sm");
            ret.Add("stage/school_area_snow008.sm");
            ret.Add("stage/school_area_snow009.sm");
            ret.Add("stage/school_area_snow010.sm");
            ret.Add("stage/school_area_snow011.sm");
            ret.Add("stage/school_area_snow012.sm");
            ret.Add("stage/school_area_snow013.sm");
            ret.Add("stage/school_area_snow014.sm");
            ret.Add("stage/school_area_snow015.sm");
            ret.Add("stage/school_area_snow016.sm");
            ret.Add("stage/school_area_snow017.sm");
            ret.Add("stage/school_area_snow018.sm");
            ret.Add("stage/school_area_snow019.sm");
            ret.Add("stage/school_area_syamusyo.sm");
            ret.Add("stage/school_area_table.sm");
            ret.Add("stage/school_area_torii_01.sm");
            ret.Add("stage/school_area_torii_w003.sm");
            ret.Add("stage/school_area_torii_w2.sm");
            ret.Add("stage/school_area_tourou_01.sm");
            ret.Add("stage/school_area_tourou_02.sm");
            ret.Add("stage/school_area_tree.sm");
            ret.Add("stage/school_area_wall.sm");
            ret.Add("stage/school_area_window_1.sm");
            ret.Add("effect/snow.tex");
            // The footstep and door sounds are requested here but never indexed by this class. The
            // list only makes sure they are present in Resources.
            ret.Add("sfx/foot_snow.sfx");
            ret.Add("sfx/foot_dirt.sfx");
            ret.Add("sfx/foot_wood.sfx");
            ret.Add("sfx/genkan_open.sfx");
            ret.Add("sfx/genkan_close.sfx");

            // The Inori animation file is requested so that the IdleAction.Inori started in
            // UpdateManual has it available. This class never indexes it directly.
            ret.Add("character/idle_inori.ka");

            // Time decides which floor and scenery textures, which six skybox faces and, at night
            // only, which light particle texture are added. A name can appear twice in the result,
            // since the Day branch adds two textures that are already in the common part.
            switch (Time)
            {
                case StageTime.Day:
                    ret.Add("stage/school_area.tex");
                    ret.Add("stage/school_area_komono.tex");
                    ret.Add("skybox/fuyu_kumo_back.tex");
                    ret.Add("skybox/fuyu_kumo_front.tex");
                    ret.Add("skybox/fuyu_kumo_left.tex");
                    ret.Add("skybox/fuyu_kumo_right.tex");
                    ret.Add("skybox/fuyu_kumo_up.tex");
                    ret.Add("skybox/fuyu_kumo_down.tex");
                    break;
                case StageTime.Afternoon:
                    ret.Add("stage/school_area_evening.tex");
                    ret.Add("stage/school_area_komono_evening.tex");
                    ret.Add("skybox/fuyu_kumo_afternoon_back.tex");
                    ret.Add("skybox/fuyu_kumo_afternoon_front.tex");
                    ret.Add("skybox/fuyu_kumo_afternoon_left.tex");
                    ret.Add("skybox/fuyu_kumo_afternoon_right.tex");
                    ret.Add("skybox/fuyu_kumo_afternoon_up.tex");
                    ret.Add("skybox/fuyu_kumo_afternoon_down.tex");
                    break;
                // Night is the only branch that adds effect/light.tex, which matches ResetObjects
                // building a light renderer only when Time is Night.
                case StageTime.Night:
                    ret.Add("stage/school_area_night.tex");
                    ret.Add("stage/school_area_komono_night.tex");
                    ret.Add("skybox/fuyu_kumo_night_back.tex");
                    ret.Add("skybox/fuyu_kumo_night_front.tex");
                    ret.Add("skybox/fuyu_kumo_night_left.tex");
                    ret.Add("skybox/fuyu_kumo_night_right.tex");
                    ret.Add("skybox/fuyu_kumo_night_up.tex");
                    ret.Add("skybox/fuyu_kumo_night_down.tex");
                    ret.Add("effect/light.tex");
                    break;
                // Any StageTime value other than Day, Afternoon or Night throws
                // InvalidOperationException. ResetObjects has the same guard in each of its three
                // switches.
                default:
                    throw new InvalidOperationException();
            }

            return ret;
        }

        /// <summary>
        /// Rebuilds the whole scene for the current Time and can be called again. Each renderer's
        /// models and the collision world are cleared before they are filled, old particle
        /// renderers are removed before new ones are made, and the callbacks and the Inori flag are
        /// reset at the end.
        /// </summary>
        public override void ResetObjects()
        {
            // The background clear colour is the same for all times. Fog and ambient colours are
            // set per time in the switch below.
            BackgroundRenderer.R = 0.765f;
            BackgroundRenderer.G = 0.772f;
            BackgroundRenderer.B = 0.863f;
            BackgroundRenderer.A = 1f;

            MultipleStaticRenderingEntry multi;

            // Every time sets stage fog and character fog to the same four values, a white stage
            // ambient, and one tint shared by particles and characters. Day uses white for that
            // tint. The fourth fog value is 70 for Day, 110 for Afternoon and 90 for Night.
            switch (Time)
            {
                case StageTime.Day:
                    SetStageFog(0.788f, 0.8f, 0.871f, 70f);
                    SetCharacterFog(0.788f, 0.8f, 0.871f, 70f);
                    SetStageAmbientColor(1f, 1f, 1f);
                    SetParticleAmbientColor(1f, 1f, 1f);
                    SetCharacterAmbientColor(1f, 1f, 1f);

                    // The faces are passed as left, right, up, down, front, back, which is a
                    // different order from the one used when they were listed in
                    // GetRequiredResources. The key strings must match those listed names exactly.
                    SkyboxRenderer.SetTextures(
                        Resources["skybox/fuyu_kumo_left.tex"],
                        Resources["skybox/fuyu_kumo_right.tex"],
                        Resources["skybox/fuyu_kumo_up.tex"],
                        Resources["skybox/fuyu_kumo_down.tex"],
                        Resources["skybox/fuyu_kumo_front.tex"],
                        Resources["skybox/fuyu_kumo_back.tex"]
                    );
                    break;
                // The afternoon fog colour (0.8, 0.637, 0.442) is close to the particle and
                // character tint (1, 0.796, 0.553) scaled down by 0.8.
                case StageTime.Afternoon:
                    SetStageFog(0.8f, 0.637f, 0.442f, 110f);
                    SetCharacterFog(0.8f, 0.637f, 0.442f, 110f);
                    SetStageAmbientColor(1f, 1f, 1f);
                    SetParticleAmbientColor(1f, 0.796f, 0.553f);
                    SetCharacterAmbientColor(1f, 0.796f, 0.553f);

                    SkyboxRenderer.SetTextures(
                        Resources["skybox/fuyu_kumo_afternoon_left.tex"],
                        Resources["skybox/fuyu_kumo_afternoon_right.tex"],
                        Resources["skybox/fuyu_kumo_afternoon_up.tex"],
                        Resources["skybox/fuyu_kumo_afternoon_down.tex"],
                        Resources["skybox/fuyu_kumo_afternoon_front.tex"],
                        Resources["skybox/fuyu_kumo_afternoon_back.tex"]
                    );
                    break;
                // At night particles and characters are dimmed to about 0.55–0.6 on each channel,
                // while the stage ambient stays at 1.
                case StageTime.Night:
                    SetStageFog(0.09f, 0.141f, 0.196f, 90f);
                    SetCharacterFog(0.09f, 0.141f, 0.196f, 90f);
                    SetStageAmbientColor(1f, 1f, 1f);
                    SetParticleAmbientColor(0.545f, 0.571f, 0.598f);
                    SetCharacterAmbientColor(0.545f, 0.571f, 0.598f);

                    SkyboxRenderer.SetTextures(
                            Resources["skybox/fuyu_kumo_night_left.tex"],
                            Resources["skybox/fuyu_kumo_night_right.tex"],
                            Resources["skybox/fuyu_kumo_night_up.tex"],
                            Resources["skybox/fuyu_kumo_night_down.tex"],
                            Resources["skybox/fuyu_kumo_night_front.tex"],
                            Resources["skybox/fuyu_kumo_night_back.tex"]
                            );
                    break;
                default:
                    throw new InvalidOperationException();
            }

            // The skybox renderer is added to Graphics on every ResetObjects run, after its six
            // textures have been set.
            Graphics.AddRenderer(SkyboxRenderer);

            // Clearing first stops repeated resets from stacking floor models. The texture key
            // school_area stays the same while the file behind it changes with Time, so the floor
            // model needs no change between times.
            FloorRenderer.ClearModels();

            switch (Time)
            {
                case StageTime.Day:
                    FloorRenderer.TextureDictionary["school_area"] = Resources["stage/school_area.tex"];
                    break;
                case StageTime.Afternoon:
                    FloorRenderer.TextureDictionary["school_area"] = Resources["stage/school_area_evening.tex"];
                    break;
                case StageTime.Night:
                    FloorRenderer.TextureDictionary["school_area"] = Resources["stage/school_area_night.tex"];
                    break;
                default:
                    throw new InvalidOperationException();
            }

            // The floor renderer gets this single model. All other scenery goes to StageRenderer
            // below.
            FloorRenderer.AttachModel(Resources["stage/school_area_floor.sm"]);

            // StageRenderer is cleared in the same way. It then gets two texture keys, school_area
            // and school_area_komono, each switched to the day, evening or night file.
            StageRenderer.ClearModels();

            switch (Time)
            {
                case StageTime.Day:
                    StageRenderer.TextureDictionary["school_area"] = Resources["stage/school_area.tex"];
                    StageRenderer.TextureDictionary["school_area_komono"] = Resources["stage/school_area_komono.tex"];
                    break;
                case StageTime.Afternoon:
                    StageRenderer.TextureDictionary["school_area"] = Resources["stage/school_area_evening.tex"];
                    StageRenderer.TextureDictionary["school_area_komono"] = Resources["stage/school_area_komono_evening.tex"];
                    break;
                case StageTime.Night:
                    StageRenderer.TextureDictionary["school_area"] = Resources["stage/school_area_night.tex"];
                    StageRenderer.TextureDictionary["school_area_komono"] = Resources["stage/school_area_komono_night.tex"];
                    break;
                default:
                    throw new InvalidOperationException();
            }

            // Every static scenery model is attached in turn. Only the window's entry is kept in a
            // field, so no other model here can be looked up by name later.
            StageRenderer.AttachModel(Resources["stage/school_area_gosinboku.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_gosinbokunawa.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_gymnasium.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_honden.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_isitourou_01.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_isitourou_02.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_isitourou_03.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_isitourou_04.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_omamori.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_omikuzi.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_rock001.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_rock002.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_rock003.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_rock004.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_rock005.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_rock006.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_rock007.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_rock008.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_rock009.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_rock010.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_rock011.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_rock012.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_rock013.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_rock014.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_rock015.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_rock016.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_rock017.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_rock018.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_rock019.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_rock020.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_rock021.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_rock022.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_rock023.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_rock024.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_rock025.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_rock026.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_rock027.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_rock028.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_school.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_snow001.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_snow002.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_snow003.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_snow004.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_snow005.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_snow007.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_snow008.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_snow009.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_snow010.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_snow011.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_snow012.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_snow013.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_snow014.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_snow015.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_snow016.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_snow017.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_snow018.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_snow019.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_syamusyo.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_table.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_torii_01.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_torii_w003.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_torii_w2.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_tourou_01.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_tourou_02.sm"]);
            StageRenderer.AttachModel(Resources["stage/school_area_wall.sm"]);
            // Keeping this return value is what lets GetNodeByName("window") hand the entry out
            // and ResetState make it visible again.
            WindowRenderingEntry = StageRenderer.AttachModel(Resources["stage/school_area_window_1.sm"]);

            // One tree model is drawn many times. Each RenderingState added to Entries carries its
            // own sixteen-value array and a true flag, so adding or moving a tree means adding or
            // editing one of these lines rather than attaching another model.
            multi = StageRenderer.AttachMultipleModel(Resources["stage/school_area_tree.sm"]);
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { -0.0494f, 0.1843f, 0f, 24.0333f, 0f, 0f, 0.2482f, 0.7f, 0.1843f, 0.0494f, 0f, -1.4851f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.2f, 0f, 0f, -23.882f, 0f, 0f, 0.2f, 0.7f, 0f, -0.2f, 0f, -1.1182f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { -0.1879f, -0.0684f, 0f, -2.4476f, 0f, 0f, 0.2f, 0.7f, -0.0684f, 0.1879f, 0f, 20.4911f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.1094f, -0.1563f, 0f, -22.2946f, 0f, 0f, 0.2482f, 0.7f, -0.1563f, -0.1094f, 0f, -16.554f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { -0.1879f, -0.0684f, 0f, -4.7882f, 0f, 0f, 0.2f, 0.7f, -0.0684f, 0.1879f, 0f, -33.399f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.1971f, -0.138f, 0f, -12.6015f, 0f, 0f, 0.2406f, 0.7f, -0.138f, -0.1971f, 0f, -19.4416f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.2f, 0f, 0f, 19.1343f, 0f, 0f, 0.2f, 0.7f, 0f, -0.2f, 0f, -16.9892f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { -0.0494f, 0.1843f, 0f, 14.7643f, 0f, 0f, 0.2482f, 0.7f, 0.1843f, 0.0494f, 0f, -23.6784f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { -0.0494f, 0.1843f, 0f, 19.4317f, 0f, 0f, 0.2482f, 0.7f, 0.1843f, 0.0494f, 0f, -13.0752f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.2f, 0f, 0f, 0.6692f, 0f, 0f, 0.2f, 0.7f, 0f, -0.2f, 0f, -31.9534f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.0836f, -0.2298f, 0f, -0.3411f, 0f, 0f, 0.2445f, 0.7f, -0.2298f, -0.0836f, 0f, 18.0005f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.1149f, -0.1369f, 0f, -18.4974f, 0f, 0f, 0.1787f, 0.7f, -0.1369f, -0.1149f, 0f, -6.2045f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.2283f, 0.1599f, 0f, -6.5717f, 0f, 0f, 0.2f, 0.7f, 0.1599f, -0.2283f, 0f, 18.191f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { -0.0494f, 0.1843f, 0f, 17.1052f, 0f, 0f, 0.2482f, 0.7f, 0.1843f, 0.0494f, 0f, -19.1045f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.1973f, 0.1656f, 0f, -1.3132f, 0f, 0f, 0.172f, 0.7f, 0.1656f, -0.1973f, 0f, -27.3303f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.0836f, -0.2298f, 0f, -20.0356f, 0f, 0f, 0.2445f, 0.7f, -0.2298f, -0.0836f, 0f, -9.9573f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.0174f, -0.1992f, 0f, 12.9099f, 0f, 0f, 0.2f, 0.7f, -0.1992f, -0.0174f, 0f, 10.3309f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.1971f, -0.138f, 0f, -17.1878f, 0f, 0f, 0.2406f, 0.7f, -0.138f, -0.1971f, 0f, -14.6619f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.2283f, 0.1599f, 0f, 24.123f, 0f, 0f, 0.2f, 0.7f, 0.1599f, -0.2283f, 0f, -18.5872f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { -0.0494f, 0.1843f, 0f, 18.2392f, 0f, 0f, 0.2482f, 0.7f, 0.1843f, 0.0494f, 0f, -27.0194f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.2f, 0f, 0f, -15.8027f, 0f, 0f, 0.2f, 0.7f, 0f, -0.2f, 0f, -22.0705f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.2f, 0f, 0f, -25.4184f, 0f, 0f, 0.2f, 0.7f, 0f, -0.2f, 0f, -11.9083f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { -0.0494f, 0.1843f, 0f, -29.0513f, 0f, 0f, 0.2482f, 0.7f, 0.1843f, 0.0494f, 0f, 4.5872f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.0894f, 0.1548f, 0f, -28.6002f, 0f, 0f, 0.1787f, 0.7f, 0.1548f, -0.0894f, 0f, -10.4328f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { -0.1563f, -0.1094f, 0f, -36.2207f, 0f, 0f, 0.2482f, 0.7f, -0.1094f, 0.1563f, 0f, -0.9922f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.1873f, 0.1572f, 0f, -29.8309f, 0f, 0f, 0.2445f, 0.7f, 0.1572f, -0.1873f, 0f, -0.8105f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.0623f, 0.2324f, 0f, -33.3743f, 0f, 0f, 0.2406f, 0.7f, 0.2324f, -0.0623f, 0f, -7.3925f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { -0.2231f, 0.1288f, 0f, -25.7381f, 0f, 0f, 0.172f, 0.7f, 0.1288f, 0.2231f, 0f, 15.2977f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { -0.2283f, 0.1599f, 0f, -33.98f, 0f, 0f, 0.2f, 0.7f, 0.1599f, 0.2283f, 0f, 10.2252f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.0836f, -0.2298f, 0f, -21.9178f, 0f, 0f, 0.2445f, 0.7f, -0.2298f, -0.0836f, 0f, 13.555f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.0174f, -0.1992f, 0f, -35.4776f, 0f, 0f, 0.2f, 0.7f, -0.1992f, -0.0174f, 0f, 1.7333f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.1971f, -0.138f, 0f, -25.455f, 0f, 0f, 0.2406f, 0.7f, -0.138f, -0.1971f, 0f, 5.5604f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.1973f, 0.1656f, 0f, -20.9685f, 0f, 0f, 0.172f, 0.7f, 0.1656f, -0.1973f, 0f, -19.6882f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.1149f, -0.1369f, 0f, -30.6082f, 0f, 0f, 0.1787f, 0.7f, -0.1369f, -0.1149f, 0f, 2.7052f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.2283f, 0.1599f, 0f, -33.1278f, 0f, 0f, 0.2f, 0.7f, 0.1599f, -0.2283f, 0f, -4.0692f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { -0.0494f, 0.1843f, 0f, -30.3944f, 0f, 0f, 0.2482f, 0.7f, 0.1843f, 0.0494f, 0f, -8.7416f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.2f, 0f, 0f, -32.4834f, 0f, 0f, 0.2f, 0.7f, 0f, -0.2f, 0f, 2.108f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { -0.2776f, 0.0243f, 0f, -26.894f, 0f, 0f, 0.2f, 0.7f, 0.0243f, 0.2776f, 0f, -2.6162f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.1971f, -0.138f, 0f, -30.2041f, 0f, 0f, 0.2406f, 0.7f, -0.138f, -0.1971f, 0f, 11.5287f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { -0.0494f, 0.1843f, 0f, 20.6236f, 0f, 0f, 0.2482f, 0.7f, 0.1843f, 0.0494f, 0f, 8.62f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.2f, 0f, 0f, -27.6457f, 0f, 0f, 0.2f, 0.7f, 0f, -0.2f, 0f, 8.5747f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { -0.0494f, 0.1843f, 0f, -20.9107f, 0f, 0f, 0.2482f, 0.7f, 0.1843f, 0.0494f, 0f, 18.3164f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { -0.0494f, 0.1843f, 0f, -31.4855f, 0f, 0f, 0.2482f, 0.7f, 0.1843f, 0.0494f, 0f, 5.8808f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.2283f, 0.1599f, 0f, -14.2814f, 0f, 0f, 0.2f, 0.7f, 0.1599f, -0.2283f, 0f, 16.0804f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { -0.0494f, 0.1843f, 0f, -10.3156f, 0f, 0f, 0.2482f, 0.7f, 0.1843f, 0.0494f, 0f, 16.4095f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.1971f, -0.138f, 0f, 20.8324f, 0f, 0f, 0.2406f, 0.7f, -0.138f, -0.1971f, 0f, -2.0781f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { -0.2776f, 0.0243f, 0f, 28.2721f, 0f, 0f, 0.2f, 0.7f, 0.0243f, 0.2776f, 0f, -5.1587f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { -0.0806f, -0.1729f, 0f, -2.1567f, 0f, 0f, 0.2482f, 0.7f, -0.1729f, 0.0806f, 0f, -33.7295f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0f, 0.1787f, 0f, -10.8352f, 0f, 0f, 0.1787f, 0.7f, 0.1787f, 0f, 0f, -37.0597f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { -0.0494f, 0.1843f, 0f, 12.74f, 0f, 0f, 0.2482f, 0.7f, 0.1843f, 0.0494f, 0f, 13.4784f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.2f, 0f, 0f, 5.2133f, 0f, 0f, 0.2f, 0.7f, 0f, -0.2f, 0f, 15.6727f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { -0.1879f, -0.0684f, 0f, 10.2007f, 0f, 0f, 0.2f, 0.7f, -0.0684f, 0.1879f, 0f, 12.1484f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.1349f, 0.1349f, 0f, -11.9244f, 0f, 0f, 0.2482f, 0.7f, 0.1349f, -0.1349f, 0f, -26.7011f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.0331f, -0.1879f, 0f, -11.1829f, 0f, 0f, 0.2482f, 0.7f, -0.1879f, -0.0331f, 0f, -29.701f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { -0.1226f, 0.1461f, 0f, -7.8662f, 0f, 0f, 0.2482f, 0.7f, 0.1461f, 0.1226f, 0f, -35.1722f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.1393f, 0.2414f, 0f, -11.8069f, 0f, 0f, 0.2f, 0.7f, 0.2414f, -0.1393f, 0f, -33.1613f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0f, 0.1787f, 0f, -19.1425f, 0f, 0f, 0.1787f, 0.7f, 0.1787f, 0f, 0f, -16.7676f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { -0.1992f, 0.0174f, 0f, -9.934f, 0f, 0f, 0.2f, 0.7f, 0.0174f, 0.1992f, 0f, -35.0095f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.1f, -0.1732f, 0f, -15.6528f, 0f, 0f, 0.2f, 0.7f, -0.1732f, -0.1f, 0f, -31.9726f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.2298f, -0.0836f, 0f, -33.8733f, 0f, 0f, 0.2445f, 0.7f, -0.0836f, -0.2298f, 0f, 4.9855f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.1349f, 0.1349f, 0f, -16.077f, 0f, 0f, 0.2482f, 0.7f, 0.1349f, -0.1349f, 0f, -26.1631f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.2526f, -0.1178f, 0f, -14.4616f, 0f, 0f, 0.2f, 0.7f, -0.1178f, -0.2526f, 0f, -29.5028f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.0243f, 0.2776f, 0f, -25.0705f, 0f, 0f, 0.2f, 0.7f, 0.2776f, -0.0243f, 0f, -6.0355f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0f, 0.1787f, 0f, -14.4624f, 0f, 0f, 0.1787f, 0.7f, 0.1787f, 0f, 0f, -16.7353f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { -0.2776f, 0.0243f, 0f, -16.578f, 0f, 0f, 0.2f, 0.7f, 0.0243f, 0.2776f, 0f, -10.9346f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { -0.021f, -0.2397f, 0f, -21.8988f, 0f, 0f, 0.2406f, 0.7f, -0.2397f, 0.021f, 0f, -6.9321f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.2324f, 0.0623f, 0f, -25.844f, 0f, 0f, 0.2406f, 0.7f, 0.0623f, -0.2324f, 0f, -9.1859f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { -0.1729f, 0.0806f, 0f, -29.6973f, 0f, 0f, 0.2482f, 0.7f, 0.0806f, 0.1729f, 0f, -6.4335f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.0836f, 0.2298f, 0f, -22.1164f, 0f, 0f, 0.2445f, 0.7f, 0.2298f, -0.0836f, 0f, -13.1611f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.2324f, 0.0623f, 0f, -24.9688f, 0f, 0f, 0.2406f, 0.7f, 0.0623f, -0.2324f, 0f, 1.8972f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0f, 0.2576f, 0f, -32.655f, 0f, 0f, 0.172f, 0.7f, 0.2576f, 0f, 0f, -0.9664f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { -0.1532f, 0.1286f, 0f, -19.4015f, 0f, 0f, 0.2f, 0.7f, 0.1286f, 0.1532f, 0f, -23.1003f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.1f, -0.1732f, 0f, -12.9448f, 0f, 0f, 0.2f, 0.7f, -0.1732f, -0.1f, 0f, -23.1261f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { -0.0806f, -0.1729f, 0f, -17.4969f, 0f, 0f, 0.2482f, 0.7f, -0.1729f, 0.0806f, 0f, -19.1752f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.1787f, 0f, 0f, -21.8518f, 0f, 0f, 0.1787f, 0.7f, 0f, -0.1787f, 0f, -3.5082f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.0623f, 0.2324f, 0f, -17.8742f, 0f, 0f, 0.2406f, 0.7f, 0.2324f, -0.0623f, 0f, 16.9841f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.1094f, -0.1563f, 0f, -5.6171f, 0f, 0f, 0.2482f, 0.7f, -0.1563f, -0.1094f, 0f, 15.3036f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { -0.1879f, -0.0684f, 0f, -3.1138f, 0f, 0f, 0.2f, 0.7f, -0.0684f, 0.1879f, 0f, 17.2082f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { -0.1572f, 0.1873f, 0f, -12.5678f, 0f, 0f, 0.2445f, 0.7f, 0.1873f, 0.1572f, 0f, 18.2247f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { -0.1548f, 0.0894f, 0f, -8.5189f, 0f, 0f, 0.1787f, 0.7f, 0.0894f, 0.1548f, 0f, 15.7644f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { -0.1599f, -0.2283f, 0f, -9.5653f, 0f, 0f, 0.2f, 0.7f, -0.2283f, 0.1599f, 0f, 22.1687f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.1971f, -0.138f, 0f, -17.8534f, 0f, 0f, 0.2406f, 0.7f, -0.138f, -0.1971f, 0f, 21.5277f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.0894f, 0.1548f, 0f, -22.7281f, 0f, 0f, 0.1787f, 0.7f, 0.1548f, -0.0894f, 0f, 20.2547f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { -0.1563f, -0.1094f, 0f, -22.6955f, 0f, 0f, 0.2482f, 0.7f, -0.1094f, 0.1563f, 0f, 16.6251f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.1873f, 0.1572f, 0f, -32.521f, 0f, 0f, 0.2445f, 0.7f, 0.1572f, -0.1873f, 0f, 14.3503f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.0623f, 0.2324f, 0f, -28.8789f, 0f, 0f, 0.2406f, 0.7f, 0.2324f, -0.0623f, 0f, 21.9297f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { -0.2231f, 0.1288f, 0f, -28.9091f, 0f, 0f, 0.172f, 0.7f, 0.1288f, 0.2231f, 0f, 16.7973f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { -0.1563f, -0.1094f, 0f, -30.2537f, 0f, 0f, 0.2482f, 0.7f, -0.1094f, 0.1563f, 0f, 8.3412f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { -0.2283f, 0.1599f, 0f, -26.0366f, 0f, 0f, 0.2f, 0.7f, 0.1599f, 0.2283f, 0f, 11.5199f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.1971f, -0.138f, 0f, 14.3352f, 0f, 0f, 0.2406f, 0.7f, -0.138f, -0.1971f, 0f, 8.2179f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.2f, 0f, 0f, 26.2257f, 0f, 0f, 0.2f, 0.7f, 0f, -0.2f, 0f, -1.3551f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { -0.0494f, 0.1843f, 0f, 24.181f, 0f, 0f, 0.2482f, 0.7f, 0.1843f, 0.0494f, 0f, -5.1915f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { -0.0494f, 0.1843f, 0f, 28.3401f, 0f, 0f, 0.2482f, 0.7f, 0.1843f, 0.0494f, 0f, 0.3978f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.2f, 0f, 0f, 23.3773f, 0f, 0f, 0.2f, 0.7f, 0f, -0.2f, 0f, 4.3092f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.1149f, -0.1369f, 0f, -6.7633f, 0f, 0f, 0.1787f, 0.7f, -0.1369f, -0.1149f, 0f, -32.7524f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.2283f, 0.1599f, 0f, 26.1068f, 0f, 0f, 0.2f, 0.7f, 0.1599f, -0.2283f, 0f, 2.9176f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.2f, 0f, 0f, 17.5727f, 0f, 0f, 0.2f, 0.7f, 0f, -0.2f, 0f, 9.1433f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.0836f, -0.2298f, 0f, 8.5743f, 0f, 0f, 0.2445f, 0.7f, -0.2298f, -0.0836f, 0f, 14.9134f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.1149f, -0.1369f, 0f, 1.5102f, 0f, 0f, 0.1787f, 0.7f, -0.1369f, -0.1149f, 0f, 16.9835f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.2283f, 0.1599f, 0f, 2.1803f, 0f, 0f, 0.2f, 0.7f, 0.1599f, -0.2283f, 0f, 14.3175f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { -0.0494f, 0.1843f, 0f, -2.4892f, 0f, 0f, 0.2482f, 0.7f, 0.1843f, 0.0494f, 0f, 14.9747f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.2283f, 0.1599f, 0f, 3.7486f, 0f, 0f, 0.2f, 0.7f, 0.1599f, -0.2283f, 0f, -31.8651f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.0894f, 0.1548f, 0f, 24.2119f, 0f, 0f, 0.1787f, 0.7f, 0.1548f, -0.0894f, 0f, -12.8288f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { -0.1563f, -0.1094f, 0f, 25.4115f, 0f, 0f, 0.2482f, 0.7f, -0.1094f, 0.1563f, 0f, -16.4609f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { -0.1563f, -0.1094f, 0f, -19.6579f, 0f, 0f, 0.2482f, 0.7f, -0.1094f, 0.1563f, 0f, -26.0594f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { -0.0684f, 0.1879f, 0f, 7.7861f, 0f, 0f, 0.2f, 0.7f, 0.1879f, 0.0684f, 0f, -29.9283f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { -0.0684f, 0.1879f, 0f, -27.5479f, 0f, 0f, 0.2f, 0.7f, 0.1879f, 0.0684f, 0f, 1.2677f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.1873f, 0.1572f, 0f, 18.3544f, 0f, 0f, 0.2445f, 0.7f, 0.1572f, -0.1873f, 0f, -23.2984f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.0623f, 0.2324f, 0f, 21.9966f, 0f, 0f, 0.2406f, 0.7f, 0.2324f, -0.0623f, 0f, -15.719f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { -0.2231f, 0.1288f, 0f, 21.9664f, 0f, 0f, 0.172f, 0.7f, 0.1288f, 0.2231f, 0f, -20.8514f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.0894f, 0.1548f, 0f, 15.8942f, 0f, 0f, 0.1787f, 0.7f, 0.1548f, -0.0894f, 0f, -27.3473f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { -0.1563f, -0.1094f, 0f, 10.4924f, 0f, 0f, 0.2482f, 0.7f, -0.1094f, 0.1563f, 0f, -27.1536f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { -0.2283f, 0.1599f, 0f, 13.0169f, 0f, 0f, 0.2f, 0.7f, 0.1599f, 0.2283f, 0f, -25.8145f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.2f, 0f, 0f, -5.4015f, 0f, 0f, 0.2f, 0.7f, 0f, -0.2f, 0f, -27.1177f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.0836f, -0.2298f, 0f, -1.9676f, 0f, 0f, 0.2445f, 0.7f, -0.2298f, -0.0836f, 0f, -30.5668f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.1149f, -0.1369f, 0f, 1.1812f, 0f, 0f, 0.1787f, 0.7f, -0.1369f, -0.1149f, 0f, -29.1009f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.2283f, 0.1599f, 0f, 4.0019f, 0f, 0f, 0.2f, 0.7f, 0.1599f, -0.2283f, 0f, -28.5925f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { -0.0494f, 0.1843f, 0f, -5.1575f, 0f, 0f, 0.2482f, 0.7f, 0.1843f, 0.0494f, 0f, -30.2204f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.1973f, 0.1656f, 0f, 17.3236f, 0f, 0f, 0.172f, 0.7f, 0.1656f, -0.1973f, 0f, 5.2053f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.0836f, -0.2298f, 0f, 16.1622f, 0f, 0f, 0.2445f, 0.7f, -0.2298f, -0.0836f, 0f, 12.4249f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.0174f, -0.1992f, 0f, 6.5785f, 0f, 0f, 0.2f, 0.7f, -0.1992f, -0.0174f, 0f, 13.1206f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.1971f, -0.138f, 0f, 20.528f, 0f, 0f, 0.2406f, 0.7f, -0.138f, -0.1971f, 0f, 5.557f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.0836f, -0.2298f, 0f, 21.171f, 0f, 0f, 0.2445f, 0.7f, -0.2298f, -0.0836f, 0f, -5.2527f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.0174f, -0.1992f, 0f, 18.5156f, 0f, 0f, 0.2f, 0.7f, -0.1992f, -0.0174f, 0f, -10.409f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.1971f, -0.138f, 0f, 25.218f, 0f, 0f, 0.2406f, 0.7f, -0.138f, -0.1971f, 0f, -7.8289f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.1973f, 0.1656f, 0f, 27.5216f, 0f, 0f, 0.172f, 0.7f, 0.1656f, -0.1973f, 0f, -11.4308f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.1149f, -0.1369f, 0f, 23.4943f, 0f, 0f, 0.1787f, 0.7f, -0.1369f, -0.1149f, 0f, -3.503f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.2283f, 0.1599f, 0f, 22.2872f, 0f, 0f, 0.2f, 0.7f, 0.1599f, -0.2283f, 0f, -9.8789f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { -0.0494f, 0.1843f, 0f, 18.9854f, 0f, 0f, 0.2482f, 0.7f, 0.1843f, 0.0494f, 0f, -7.2421f, 0f, 0f, 0f, 1f }, true));
            multi.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new Single[] { 0.2f, 0f, 0f, 17.9214f, 0f, 0f, 0.2f, 0.7f, 0f, -0.2f, 0f, -3.0111f, 0f, 0f, 0f, 1f }, true));

            // Removes every collider left by the previous call before walls, doors and triggers
            // are rebuilt. Fields such as OkuCollider are all reassigned below, so after this
            // method they only point at shapes in the current world.
            CollisionWorld.ClearColliders();

            #region Colliders
            // These segments form the outer boundary. Each one starts where the previous one ends,
            // and the last returns to (26.726, -0.438), which closes the loop. At the east end the
            // walls run out from x 19.456 to about 27 between z -0.447 and 2.452, a narrow strip
            // where ToForestACollider at (22, 1) sits.
            CollisionWorld.AddCollider(new CollisionSegment(26.726f, -0.438f, 19.456f, -0.447f, true));
            CollisionWorld.AddCollider(new CollisionSegment(19.456f, -0.447f, 16.67f, -0.729f, true));
            CollisionWorld.AddCollider(new CollisionSegment(16.67f, -0.729f, 15.773f, -2.436f, true));
            CollisionWorld.AddCollider(new CollisionSegment(15.773f, -2.436f, 16.129f, -6.189f, true));
            CollisionWorld.AddCollider(new CollisionSegment(16.129f, -6.189f, 18.276f, -12.337f, true));
            CollisionWorld.AddCollider(new CollisionSegment(18.276f, -12.337f, 18.138f, -18.846f, true));
            CollisionWorld.AddCollider(new CollisionSegment(18.138f, -18.846f, 14.653f, -22.829f, true));
            CollisionWorld.AddCollider(new CollisionSegment(14.653f, -22.829f, 11.642f, -24.932f, true));
            CollisionWorld.AddCollider(new CollisionSegment(11.642f, -24.932f, 6.25f, -26.273f, true));
            CollisionWorld.AddCollider(new CollisionSegment(6.25f, -26.273f, 2.524f, -26.276f, true));
            CollisionWorld.AddCollider(new CollisionSegment(2.524f, -26.276f, -1.21f, -26.278f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-1.21f, -26.278f, -4.974f, -24.607f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-4.974f, -24.607f, -7.013f, -26.103f, true));
            // Here the boundary drops south to about z -34.39 between x -6.447 and -9.63, forming
            // a second narrow strip. At z -28 it is roughly x -10.3 to -6.9 wide, and it holds
            // ToForestBCollider at (-9, -28).
            CollisionWorld.AddCollider(new CollisionSegment(-7.013f, -26.103f, -6.447f, -34.39f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-6.447f, -34.39f, -9.63f, -34.392f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-9.63f, -34.392f, -11.462f, -17.436f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-11.462f, -17.436f, -13.343f, -13.706f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-13.343f, -13.706f, -13.459f, -9.917f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-13.459f, -9.917f, -16.115f, -6.285f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-16.115f, -6.285f, -20.413f, -4.204f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-20.413f, -4.204f, -22.947f, 0.379f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-22.947f, 0.379f, -24.153f, 6.28f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-24.153f, 6.28f, -23.186f, 11.864f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-23.186f, 11.864f, -20.721f, 13.944f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-20.721f, 13.944f, -16.229f, 14.527f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-16.229f, 14.527f, -11.194f, 14.175f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-11.194f, 14.175f, -8.401f, 13.41f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-8.401f, 13.41f, -4.979f, 13.319f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-4.979f, 13.319f, -2.7f, 13.323f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-2.7f, 13.323f, 2.515f, 12.917f, true));
            CollisionWorld.AddCollider(new CollisionSegment(2.515f, 12.917f, 6.271f, 12.382f, true));
            CollisionWorld.AddCollider(new CollisionSegment(6.271f, 12.382f, 9.256f, 11.66f, true));
            CollisionWorld.AddCollider(new CollisionSegment(9.256f, 11.66f, 12.597f, 8.145f, true));
            CollisionWorld.AddCollider(new CollisionSegment(12.597f, 8.145f, 15.167f, 4.675f, true));
            CollisionWorld.AddCollider(new CollisionSegment(15.167f, 4.675f, 19.756f, 2.453f, true));
            CollisionWorld.AddCollider(new CollisionSegment(19.756f, 2.453f, 27.024f, 2.452f, true));
            // This closing segment joins the last point back to the first. If it were removed, the
            // east end of the outline would be left open.
            CollisionWorld.AddCollider(new CollisionSegment(27.024f, 2.452f, 26.726f, -0.438f, true));

            //school
            CollisionWorld.AddCollider(new CollisionSegment(5.2f, -3.65f, 5.64f, -3.65f, true));
            // The school outline leaves three openings: x 3.4 to 5.2 along z -3.65, z -9.1 to
            // -10.9 along x 12.94, and x -7.1 to -5.3 along z -4.54. Each opening matches a door
            // pair created below. For example, SchoolGenkanL at x 3.85 and SchoolGenkanR at 4.75,
            // each 0.9 wide, span 3.4 to 5.2 if those numbers are centre and width.
            CollisionWorld.AddCollider(new CollisionSegment(5.64f, -3.65f, 5.64f, -4.54f, true));
            CollisionWorld.AddCollider(new CollisionSegment(5.64f, -4.54f, 12.94f, -4.54f, true));
            CollisionWorld.AddCollider(new CollisionSegment(12.94f, -4.54f, 12.94f, -9.1f, true));
            // This segment starts at -10.9 instead of -9.1. The opening left between them is
            // covered by SchoolSideDoorL and SchoolSideDoorR at z -9.55 and -10.45, each 0.9 tall.
            CollisionWorld.AddCollider(new CollisionSegment(12.94f, -10.9f, 12.94f, -14.535f, true));
            CollisionWorld.AddCollider(new CollisionSegment(12.94f, -14.535f, -8.91f, -14.535f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-8.91f, -14.535f, -8.91f, -4.54f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-8.91f, -4.54f, -7.1f, -4.54f, true));
            // This segment starts at -5.3 while the previous one ends at -7.1. That gap is the
            // cafeteria door opening, covered by the pair at x -6.65 and -5.75.
            CollisionWorld.AddCollider(new CollisionSegment(-5.3f, -4.54f, 2.94f, -4.54f, true));
            CollisionWorld.AddCollider(new CollisionSegment(2.94f, -4.54f, 2.94f, -3.65f, true));
            CollisionWorld.AddCollider(new CollisionSegment(2.94f, -3.65f, 3.4f, -3.65f, true));

            //gino
            CollisionWorld.AddCollider(new CollisionRectangle(-18.25f, 1.1f, 6.5f, 6.4f, 3.142f, true));

            //meido
            CollisionWorld.AddCollider(new CollisionRectangle(-14.56f, 1.075f, 2.25f, 0.88f, 1.571f, true));

            //syamusyo
            CollisionWorld.AddCollider(new CollisionSegment(-2.46f, 6.71f, -1.57f, 6.71f, true));
            // Together with the segment just above, these outline a building whose open side runs
            // from x -4.26 to -2.46 at about z 6.71. ShamushoGenkanR at -3.81 and ShamushoGenkanL
            // at -2.91, 0.9 wide each, fill exactly that span.
            CollisionWorld.AddCollider(new CollisionSegment(-1.57f, 6.71f, -1.57f, 14.2f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-1.57f, 14.2f, -7.86f, 14.2f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-7.86f, 14.2f, -7.86f, 6.39f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-7.86f, 6.39f, -5f, 6.39f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-5f, 6.39f, -5f, 6.72f, true));
            // The outline ends at -4.26 while the first segment began at -2.46. The doors provide
            // the only closure between those two points.
            CollisionWorld.AddCollider(new CollisionSegment(-5f, 6.72f, -4.26f, 6.71f, true));

            //ISITOROU
            CollisionWorld.AddCollider(new CollisionCircle(-11.528f, 2.35f, 0.15f, true));
            // Six small circles, all of radius 0.15. They are built with the same true final flag
            // as the walls, unlike the trigger zones further down, which use false.
            CollisionWorld.AddCollider(new CollisionCircle(-11.543f, -0.1f, 0.15f, true));
            CollisionWorld.AddCollider(new CollisionCircle(-9.797f, -25.483f, 0.15f, true));
            CollisionWorld.AddCollider(new CollisionCircle(-7.364f, -25.484f, 0.15f, true));
            CollisionWorld.AddCollider(new CollisionCircle(15.393f, -0.099f, 0.15f, true));
            CollisionWorld.AddCollider(new CollisionCircle(15.378f, 2.357f, 0.15f, true));

            //IITOUROU
            CollisionWorld.AddCollider(new CollisionRectangle(-14.17f, 2.4f, 0.3f, 0.3f, 0f, true));
            // Square blockers 0.3 or 0.4 across. Their positions lie within a few hundredths of
            // the night light positions set later; for example, this list has (-10.55, 2.477) and
            // the light list has (-10.543, 2.485).
            CollisionWorld.AddCollider(new CollisionRectangle(-14.17f, -0.24f, 0.3f, 0.3f, 0f, true));
            CollisionWorld.AddCollider(new CollisionRectangle(-10.55f, 2.477f, 0.4f, 0.4f, 0f, true));
            CollisionWorld.AddCollider(new CollisionRectangle(-10.55f, -0.176f, 0.4f, 0.4f, 0f, true));
            CollisionWorld.AddCollider(new CollisionRectangle(-10.347f, -23.846f, 0.3f, 0.3f, 0f, true));
            CollisionWorld.AddCollider(new CollisionRectangle(-6.936f, -23.813f, 0.3f, 0.3f, 0f, true));
            CollisionWorld.AddCollider(new CollisionRectangle(14.188f, -0.151f, 0.4f, 0.4f, 0f, true));
            CollisionWorld.AddCollider(new CollisionRectangle(14.194f, 2.463f, 0.4f, 0.4f, 0f, true));

            //rock
            CollisionWorld.AddCollider(new CollisionCircle(11.064f, 8.891f, 0.25f, true));
            // Rock blockers range in radius from 0.093 to 0.972. Some of them overlap, for example
            // the ones at (14.507, -15.529) and (15.796, -15.648), whose radii add to more than
            // the distance between their centres.
            CollisionWorld.AddCollider(new CollisionCircle(13.547f, -13.922f, 0.538f, true));
            CollisionWorld.AddCollider(new CollisionCircle(13.541f, -14.983f, 0.438f, true));
            CollisionWorld.AddCollider(new CollisionCircle(14.507f, -15.529f, 0.707f, true));
            CollisionWorld.AddCollider(new CollisionCircle(15.796f, -15.648f, 0.626f, true));
            CollisionWorld.AddCollider(new CollisionCircle(16.236f, -14.05f, 0.972f, true));
            CollisionWorld.AddCollider(new CollisionCircle(17.303f, -14.964f, 0.448f, true));
            CollisionWorld.AddCollider(new CollisionCircle(17.837f, -13.022f, 0.306f, true));
            CollisionWorld.AddCollider(new CollisionCircle(15.656f, -1.794f, 0.31f, true));
            CollisionWorld.AddCollider(new CollisionCircle(-10.147f, 2.034f, 0.093f, true));
            CollisionWorld.AddCollider(new CollisionCircle(-18.769f, 13.468f, 0.45f, true));
            CollisionWorld.AddCollider(new CollisionCircle(-19.754f, 13.706f, 0.315f, true));
            CollisionWorld.AddCollider(new CollisionCircle(-20.304f, 12.663f, 0.163f, true));
            CollisionWorld.AddCollider(new CollisionCircle(-21.097f, 12.741f, 0.573f, true));
            CollisionWorld.AddCollider(new CollisionCircle(-23.502f, 5.59f, 0.315f, true));
            CollisionWorld.AddCollider(new CollisionCircle(-22.685f, 4.2f, 0.52f, true));
            CollisionWorld.AddCollider(new CollisionCircle(-21.587f, 4.96f, 0.49f, true));
            CollisionWorld.AddCollider(new CollisionCircle(-22.553f, 5.216f, 0.282f, true));
            CollisionWorld.AddCollider(new CollisionCircle(-14.461f, -1.091f, 0.425f, true));
            CollisionWorld.AddCollider(new CollisionCircle(-8.528f, -14.865f, 0.159f, true));
            CollisionWorld.AddCollider(new CollisionCircle(-7.808f, -15.543f, 0.464f, true));
            CollisionWorld.AddCollider(new CollisionCircle(-7.046f, -16.251f, 0.303f, true));
            CollisionWorld.AddCollider(new CollisionCircle(-6.393f, -16.985f, 0.698f, true));
            CollisionWorld.AddCollider(new CollisionCircle(-5.621f, -18.3f, 0.851f, true));
            CollisionWorld.AddCollider(new CollisionCircle(-5.334f, -19.922f, 0.829f, true));
            CollisionWorld.AddCollider(new CollisionCircle(-5.603f, -21.284f, 0.588f, true));
            CollisionWorld.AddCollider(new CollisionCircle(-5.944f, -22.122f, 0.32f, true));
            CollisionWorld.AddCollider(new CollisionCircle(-7.156f, -16.689f, 0.148f, true));
            CollisionWorld.AddCollider(new CollisionCircle(-4.973f, -23.092f, 0.585f, true));
            CollisionWorld.AddCollider(new CollisionCircle(-5.884f, -23.524f, 0.614f, true));
            CollisionWorld.AddCollider(new CollisionCircle(-6.722f, -24.39f, 0.318f, true));
            CollisionWorld.AddCollider(new CollisionCircle(-6.835f, -25.061f, 0.441f, true));
            CollisionWorld.AddCollider(new CollisionCircle(-1.133f, 9.982f, 0.132f, true));
            CollisionWorld.AddCollider(new CollisionCircle(0.637f, 10.297f, 0.316f, true));
            CollisionWorld.AddCollider(new CollisionCircle(-0.104f, 11.292f, 0.455f, true));
            CollisionWorld.AddCollider(new CollisionCircle(-8.581f, 11.503f, 0.4f, true));
            CollisionWorld.AddCollider(new CollisionCircle(-9.021f, 12.794f, 0.55f, true));

            //pot
            CollisionWorld.AddCollider(new CollisionSegment(-15.903f, 9.432f, -14.426f, 8.904f, true));
            // This outline is closed, because the last segment returns to (-15.903, 9.432), the
            // start of the first.
            CollisionWorld.AddCollider(new CollisionSegment(-14.426f, 8.904f, -13.548f, 8.809f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-13.548f, 8.809f, -13.385f, 9.133f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-13.385f, 9.133f, -14.176f, 9.637f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-14.176f, 9.637f, -14.579f, 10.144f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-14.579f, 10.144f, -12.236f, 10.797f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-12.236f, 10.797f, -12.126f, 11.023f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-12.126f, 11.023f, -12.234f, 11.204f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-12.234f, 11.204f, -13.966f, 11.04f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-13.966f, 11.04f, -15.374f, 11.084f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-15.374f, 11.084f, -16.263f, 12.643f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-16.263f, 12.643f, -16.154f, 13.553f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-16.154f, 13.553f, -16.413f, 13.66f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-16.413f, 13.66f, -16.871f, 13.184f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-16.871f, 13.184f, -17.287f, 12.533f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-17.287f, 12.533f, -18.629f, 12.701f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-18.629f, 12.701f, -18.878f, 12.485f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-18.878f, 12.485f, -18.201f, 11.381f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-18.201f, 11.381f, -18.055f, 10.273f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-18.055f, 10.273f, -19.025f, 9.384f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-19.025f, 9.384f, -19.341f, 8.87f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-19.341f, 8.87f, -19.003f, 8.378f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-19.003f, 8.378f, -17.813f, 9.072f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-17.813f, 9.072f, -17.495f, 9.409f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-17.495f, 9.409f, -17.026f, 9.068f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-17.026f, 9.068f, -16.321f, 8.709f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-16.321f, 8.709f, -15.903f, 9.432f, true));
            #endregion

            #region Syoujis
            // Each door gets its model, a thin rectangle and an opening direction. The rectangle
            // is 0.9 by 0.05 for doors set along x and 0.05 by 0.9 for those set along z. The two
            // halves of every pair open in opposite directions.
            SchoolGenkanL = Syouji.Create(this, Resources["stage/school_area_doa_1.sm"],
            new CollisionRectangle(3.85f, -3.625f, 0.9f, 0.05f, 0f, true),
            Syouji.OpenRight, Syouji.SyoujiType.Genkan);
            
            SchoolGenkanR = Syouji.Create(this, Resources["stage/school_area_doa_2.sm"],
                new CollisionRectangle(4.75f, -3.675f, 0.9f, 0.05f, 0f, true),
                Syouji.OpenLeft, Syouji.SyoujiType.Genkan);

            // The side doors are staggered by 0.05 in x (12.965 and 12.915), just as each front
            // pair is staggered by 0.05 in z, so the two panels of a pair do not sit on the same
            // line.
            SchoolSideDoorL = Syouji.Create(this, Resources["stage/school_area_doa_3.sm"],
                new CollisionRectangle(12.965f, -9.55f, 0.05f, 0.9f, 0f, true),
                Syouji.OpenUp, Syouji.SyoujiType.Genkan);
            
            SchoolSideDoorR = Syouji.Create(this, Resources["stage/school_area_doa_4.sm"],
                new CollisionRectangle(12.915f, -10.45f, 0.05f, 0.9f, 0f, true),
                Syouji.OpenDown, Syouji.SyoujiType.Genkan);
            
            SchoolCafeteriaDoorL = Syouji.Create(this, Resources["stage/school_area_doa_7.sm"],
                new CollisionRectangle(-6.65f, -4.515f, 0.9f, 0.05f, 0f, true),
                Syouji.OpenRight, Syouji.SyoujiType.Genkan);
            
            SchoolCafeteriaDoorR = Syouji.Create(this, Resources["stage/school_area_doa_8.sm"],
                new CollisionRectangle(-5.75f, -4.565f, 0.9f, 0.05f, 0f, true),
                Syouji.OpenLeft, Syouji.SyoujiType.Genkan);

            ShamushoGenkanL = Syouji.Create(this, Resources["stage/school_area_doa_6.sm"],
                new CollisionRectangle(-2.91f, 6.685f, 0.9f, 0.05f, 0f, true),
                Syouji.OpenLeft, Syouji.SyoujiType.Genkan);
            // Sliding is turned off as soon as these two doors exist, so they never slide. The
            // other three pairs are only turned off when their exit triggers fire in UpdateManual.
            ShamushoGenkanL.SlideType = Syouji.SyoujiSlideType.Disabled;

            ShamushoGenkanR = Syouji.Create(this, Resources["stage/school_area_doa_5.sm"],
                new CollisionRectangle(-3.81f, 6.735f, 0.9f, 0.05f, 0f, true),
                Syouji.OpenRight, Syouji.SyoujiType.Genkan);
            ShamushoGenkanR.SlideType = Syouji.SyoujiSlideType.Disabled;
            #endregion

            #region Inori
            // The Inori trigger is built with false, like the other zones that are only read back
            // through their Collision flags. Its centre (-14, 1) also lies inside the first dirt
            // circle, at (-13.6, 2) with radius 1.3, since the distance is about 1.08.
            HondenInoriCollider = CollisionWorld.AddCollider(new CollisionRectangle(-14f, 1f, 2.2f, 1.5f, 0f, false));
            #endregion

            #region Exits
            // Each exit trigger is stored in a field and polled in UpdateManual. The two forest
            // triggers sit in the narrow strips of the outer boundary: (22, 1) at the east end and
            // (-9, -28) in the south.
            ToForestACollider = CollisionWorld.AddCollider(new CollisionRectangle(22f, 1f, 4f, 4f, 0, false));
            ToForestBCollider = CollisionWorld.AddCollider(new CollisionRectangle(-9f, -28f, 4f, 4f, 0, false));
            // The front exit trigger's z range, about -6.15 to -4.05 if 2.1 is the full height,
            // lies beyond the door line at z -3.65 and inside the school outline. A character
            // therefore reaches it only after passing the front doors.
            ToSchoolEntranceCollider = CollisionWorld.AddCollider(new CollisionRectangle(4.3f, -5.1f, 2.4f, 2.1f, 0f, false));
            ToSchoolSideEntranceCollider = CollisionWorld.AddCollider(new CollisionRectangle(10f, -10f, 5f, 2f, 0f, false));
            ToSchoolCafeteriaEntranceCollider = CollisionWorld.AddCollider(new CollisionRectangle(-6.2f, -6f, 1.8f, 2f, 0f, false));
            // This trigger lies inside the building outlined by the syamusyo segments: about x
            // -7.55 to -2.05 and z 7.1 to 10.9, inside the walls at x -7.86 to -1.57 and z 6.39 to
            // 14.2.
            ToBaitenCollider = CollisionWorld.AddCollider(new CollisionRectangle(-4.8f, 9f, 5.5f, 3.8f, 0f, false));
            #endregion

            // The four building exit triggers double as wood-floor zones. Any visible character
            // inside one gets EnvironmentType.Wood in UpdateCommon, whether or not the matching
            // exit callback is set.
            WoodColliders = new CollisionShape[] {
                ToSchoolEntranceCollider,
                ToSchoolSideEntranceCollider,
                ToSchoolCafeteriaEntranceCollider,
                ToBaitenCollider
            };

            // Six dirt circles are each added to the world and stored. Their centres sit near the
            // Inori area, the cafeteria door (-6, -4.5), the front door (4, -3), the side door
            // (13, -10) and the syamusyo door (-3, 6.8 and -1.6, 5).
            DirtColliders = new CollisionShape[] {
                CollisionWorld.AddCollider(new CollisionCircle(-13.6f, 2f, 1.3f, false)),
                CollisionWorld.AddCollider(new CollisionCircle(-6f, -4.5f, 0.6f, false)),
                CollisionWorld.AddCollider(new CollisionCircle(4f, -3f, 1.5f, false)),
                CollisionWorld.AddCollider(new CollisionCircle(13f, -10f, 1.1f, false)),
                CollisionWorld.AddCollider(new CollisionCircle(-3f, 6.8f, 1.2f, false)),
                CollisionWorld.AddCollider(new CollisionCircle(-1.6f, 5f, 0.8f, false))
            };

            // UpdateManual tests the camera zones in this order: Oku, SideL or OkuL first, then
            // Honden, Baiten and SideR. Taking the numbers as centre and size, BaitenCollider
            // covers x -16 to 19 and z 3 to 17, which includes HondenCollider's centre (-14, 11).
            // A character there therefore gets the Honden camera, because that test runs first.
            OkuCollider = CollisionWorld.AddCollider(new CollisionRectangle(-7.5f, -22f, 11f, 14f, 0f, false));
            SideRCollider = CollisionWorld.AddCollider(new CollisionRectangle(14.5f, -11.5f, 9f, 13f, 0f, false));
            SideLCollider = CollisionWorld.AddCollider(new CollisionRectangle(-13f, -12.5f, 8f, 13f, 0f, false));
            OkuLCollider = CollisionWorld.AddCollider(new CollisionRectangle(-19f, -6f, 11.3137f, 11.3137f, 0.785f, false));
            HondenCollider = CollisionWorld.AddCollider(new CollisionRectangle(-14f, 11f, 22f, 11f, 0.5f, false));
            BaitenCollider = CollisionWorld.AddCollider(new CollisionRectangle(1.5f, 10f, 35f, 14f, 0f, false));


            // Removing the old snow renderer before creating a new one keeps repeated resets from
            // leaving the earlier one in Graphics. After this block SnowRenderer is always set,
            // which UpdateCommon depends on because it uses the renderer without a null check.
            if (SnowRenderer != null)
            {
                Graphics.RemoveRenderer(SnowRenderer);
            }
            SnowRenderer = Graphics.CreateParticleRenderer(ParticleType.Snow, Resources["effect/snow.tex"]);
            SnowRenderer.Priority = LayerPriority.SnowParticleRendererPriority;
            // The labels on these values come from the trailing comments. The integer list is
            // passed straight through, and this class never reads the resulting array back.
            SnowRenderer.SnowParametersArray = StageUtil.CreateSnowParametersArray(
                -31f,   // xFrom
                -31,    // zFrom
                7,      // xWidth
                7,      // zWidth
                8,      // count
                6,      // height
                new int[]{ 
                    0, 5, 6, 7, 8, 15, 16, 23, 24, 31, 
                    43, 46, 47	}
            );
            // The snow clock restarts at 0 on every reset. UpdateCommon then adds EffectSpeed/60
            // to it each call.
            SnowRenderer.ParticleCount = 400;
            SnowRenderer.Time = 0f;
            SnowRenderer.Camera = CameraObject;
            Graphics.AddRenderer(SnowRenderer);

            // The previous light renderer is removed on every reset, whatever the new Time is. A
            // new one is built only when Time is Night.
            if(LightRenderer != null)
            {
                Graphics.RemoveRenderer(LightRenderer);
            }

            if(Time == StageTime.Night)
            {
                LightRenderer = Graphics.CreateParticleRenderer(ParticleType.Light, Resources["effect/light.tex"]);
                LightRenderer.Priority = LayerPriority.LightParticleRendererPriority;
                // Six light points with three values each. The first two values of each triple sit
                // within a few hundredths of one of the IITOUROU rectangles; for example, (14.175,
                // -0.166) is next to the rectangle at (14.188, -0.151). The third value is 0.81
                // for the first four points and 1.05 for the last two, and colour (1, 0.96, 0.65)
                // at opacity 0.5 applies to all of them.
                LightRenderer.LightParametersArray = StageUtil.CreateLightParametersArray(
                    1f,             // red
                    0.96f,          // green
                    0.65f,          // blue
                    0.5f,           // opacity
                    new float[]{ 
                    -10.543f, 2.485f,   0.81f,
                    -10.522f, -0.152f,  0.81f,
                    -10.351f, -23.87f,  0.81f,
                    -6.944f,  -23.834f, 0.81f,
                    14.175f,  -0.166f,  1.05f,
                    14.189f,  2.452f,   1.05f    }
                );
                // The light clock restarts at 0 and shares the camera with the snow renderer. It
                // advances together with the snow clock in UpdateCommon.
                LightRenderer.Time = 0f;
                LightRenderer.Camera = CameraObject;
                Graphics.AddRenderer(LightRenderer);
            }

            // The callbacks are cleared after the scene is built, so the owner must set them after
            // each ResetObjects. Until then no exit fires, because every exit check in
            // UpdateManual tests its callbacks for null first.
            OnMoveToForestA = null;
            OnMoveToForestB = null;
            OnMoveToSchoolEntranceLeft = null;
            OnMoveToSchoolEntranceRight = null;
            OnMoveToSchoolSideEntranceLeft = null;
            OnMoveToSchoolSideEntranceRight = null;
            OnMoveToSchoolCafeteriaEntranceLeft = null;
            OnMoveToSchoolCafeteriaEntranceRight = null;
            OnMoveToBaiten = null;

            // InoriDone is cleared only here, so the Inori action can run once per reset. With
            // EffectSpeed at 1, both particle clocks advance 1/60 per UpdateCommon call.
            InoriDone = false;
            EffectSpeed = 1f;
        }

        /// <summary>
        /// Shared per-frame work that runs after the base class update. It sets footstep surfaces
        /// for visible characters and advances the particle clocks. WoodColliders, DirtColliders
        /// and SnowRenderer are used without null checks, so ResetObjects must have run first.
        /// </summary>
        public override void UpdateCommon()
        {
            base.UpdateCommon();

            // Characters that are not visible are skipped, so they keep whatever
            // CurrentEnvironment they had before.
            foreach (var character in Characters.Where(c => c.Visible))
            {
                // Each zone's Collision is indexed by character type, so casting Type to int picks
                // this character's overlap flag on every zone.
                int entry = (int)character.Type;
                // Wood wins over dirt where zones overlap. For example, the dirt circle at (4, -3)
                // with radius 1.5 reaches down to z -4.5, past the front exit rectangle's edge at
                // about -4.05. A character at (4, -4.3) is inside both and gets Wood.
                if (WoodColliders.Any(c => c.Collision[entry]))
                {
                    character.CurrentEnvironment = EnvironmentType.Wood;
                }
                else if (DirtColliders.Any(c => c.Collision[entry]))
                {
                    character.CurrentEnvironment = EnvironmentType.Dirt;
                }
                else
                {
                    // Snow is the fallback for any character that touches no wood or dirt zone.
                    character.CurrentEnvironment = EnvironmentType.Snow;
                }
            }

            // With EffectSpeed at 1, each call adds 1/60, so 60 calls move the snow clock forward
            // by 1.0. The light clock only moves while LightRenderer is non-null.
            SnowRenderer.Time += EffectSpeed / 60f;
            if (LightRenderer != null)
            {
                LightRenderer.Time += EffectSpeed / 60f;
            }
        }

        /// <summary>
        /// Per-frame stage logic in four steps: update all eight doors, recompute the five cameras
        /// and pick one, check the Inori spot, then poll the exits. Zone flags are read from slot 0
        /// while every position comes from Kaede, so this relies on slot 0 being the slot that
        /// follows Kaede.
        /// </summary>
        public override void UpdateManual()
        {
            // The doors update before anything else in the frame. That means an exit below that
            // disables a door's sliding only takes effect from the next door update on.
            SchoolGenkanL.UpdateManual();
            SchoolGenkanR.UpdateManual();
            SchoolSideDoorL.UpdateManual();
            SchoolSideDoorR.UpdateManual();
            SchoolCafeteriaDoorL.UpdateManual();
            SchoolCafeteriaDoorR.UpdateManual();
            ShamushoGenkanL.UpdateManual();
            ShamushoGenkanR.UpdateManual();

            #region Camera
            // The follow cameras copy Kaede's x and z into their look-at point at height 1.1 and
            // add a fixed offset for their position. SideR sits +2.5 in x and +7 in z at height
            // 8.5.
            SideRCamera.LookAtX = Kaede.PositionX;
            SideRCamera.LookAtY = 1.1f;
            SideRCamera.LookAtZ = Kaede.PositionZ;
            SideRCamera.PositionX = Kaede.PositionX + 2.5f;
            SideRCamera.PositionY = 8.5f;
            SideRCamera.PositionZ = Kaede.PositionZ + 7f;
            SideRCamera.Near = 0.1f;
            SideRCamera.Far = 100f;
            // 35 degrees converted to radians. All five cameras use this same field of view and
            // the same 0.1 to 100 clip range.
            SideRCamera.FOV = (float)(35.0 / 180.0 * Math.PI);

            SideLCamera.LookAtX = Kaede.PositionX;
            SideLCamera.LookAtY = 1.1f;
            SideLCamera.LookAtZ = Kaede.PositionZ;
            // SideL sits -7.5 in x and +2 in z, at height 10.5, the same height as the field
            // camera.
            SideLCamera.PositionX = Kaede.PositionX - 7.5f;
            SideLCamera.PositionY = 10.5f;
            SideLCamera.PositionZ = Kaede.PositionZ + 2f;
            SideLCamera.Near = 0.1f;
            SideLCamera.Far = 100f;
            SideLCamera.FOV = (float)(35.0 / 180.0 * Math.PI);

            // The Honden camera never moves from (-10.8, 6, 5.5). Only its look-at point follows
            // Kaede.
            HondenCamera.PositionX = -10.8f;
            HondenCamera.PositionY = 6f;
            HondenCamera.PositionZ = 5.5f;
            HondenCamera.Near = 0.1f;
            HondenCamera.Far = 100f;
            HondenCamera.FOV = (float)(35.0 / 180.0 * Math.PI);
            {
                // The look-at point moves 60 percent of the horizontal way from the camera toward
                // Kaede. With Kaede at (-14, 1.5): x = -3.2, z = -4, distance about 5.12, m about
                // 3.07, and the look-at is about (-12.72, 3.1) at height 2.5, if Atan2Safe returns
                // the usual atan2 angle. When Kaede stands at the camera's own x and z, m is 0 and
                // the look-at equals the position.
                float x = Kaede.PositionX - HondenCamera.PositionX;
                float z = Kaede.PositionZ - HondenCamera.PositionZ;
                float m = (float)Math.Sqrt(x * x + z * z) * 0.6f;
                float d = UtilMath.Atan2Safe(z, x);

                HondenCamera.LookAtX = HondenCamera.PositionX + m * (float)Math.Cos(d);
                HondenCamera.LookAtY = 2.5f;
                HondenCamera.LookAtZ = HondenCamera.PositionZ + m * (float)Math.Sin(d);
            }

            // Baiten is the only follow camera with a negative z offset (-6), and it also sits +4
            // in x at height 9.
            BaitenCamera.LookAtX = Kaede.PositionX;
            BaitenCamera.LookAtY = 1.1f;
            BaitenCamera.LookAtZ = Kaede.PositionZ;
            BaitenCamera.PositionX = Kaede.PositionX + 4f;
            BaitenCamera.PositionY = 9f;
            BaitenCamera.PositionZ = Kaede.PositionZ - 6f;
            BaitenCamera.Near = 0.1f;
            BaitenCamera.Far = 100f;
            BaitenCamera.FOV = (float)(35.0 / 180.0 * Math.PI);

            // The field camera is the default view: +7 in z with no x offset, at height 10.5,
            // looking at height 1.1.
            FieldCamera.LookAtX = Kaede.PositionX;
            FieldCamera.LookAtY = 1.1f;
            FieldCamera.LookAtZ = Kaede.PositionZ;
            FieldCamera.PositionX = Kaede.PositionX + 0f;
            FieldCamera.PositionY = 10.5f;
            FieldCamera.PositionZ = Kaede.PositionZ + 7f;
            FieldCamera.Near = 0.1f;
            FieldCamera.Far = 100f;
            FieldCamera.FOV = (float)(35.0 / 180.0 * Math.PI);

            // The first match wins. Being in any of Oku, SideL or OkuL picks SideLCamera before
            // Honden, Baiten or SideR are tested. The second SetCamera argument is 1.3 for every
            // zone camera and 1.8 for the field camera.
            if (OkuCollider.Collision[0] || SideLCollider.Collision[0] || OkuLCollider.Collision[0])
            {
                SetCamera(SideLCamera, 1.3f);
            }
            else if (HondenCollider.Collision[0])
            {
                SetCamera(HondenCamera, 1.3f);
            }
            else if (BaitenCollider.Collision[0])
            {
                SetCamera(BaitenCamera, 1.3f);
            }
            else if (SideRCollider.Collision[0])
            {
                SetCamera(SideRCamera, 1.3f);
            }
            else
            {
                // This branch is reached only when slot 0 is in none of the six camera zones.
                SetCamera(FieldCamera, 1.8f);
            }
            #endregion

            #region Inori
            // Inori needs Kaede in the zone with Rotation beyond 2.8 in either direction, that is,
            // outside the range -2.8 to 2.8. A Rotation of exactly 2.8 or -2.8 does not count.
            if (HondenInoriCollider.Collision[0])
            {
                if (Kaede.Rotation < -2.8f || Kaede.Rotation > 2.8f)
                {
                    if (!InoriDone)
                    {
                        // OnInori is raised before movement is locked, and it may be null. In that
                        // case the flag is still set and the action still plays.
                        if(OnInori != null)
                        {
                            OnInori();
                        }
                        // The flag is set before the action starts, so the frames that follow,
                        // while Kaede is still in the zone, do not start the action again.
                        InoriDone = true;
                        // Kaede is stopped and locked so the action plays in place. The callback
                        // passed to SetAction switches back to the idle loop and clears
                        // MovementLocked, and nothing else in this class clears that lock.
                        Kaede.Stop();
                        Kaede.MovementLocked = true;
                        Kaede.SetAction(IdleAction.Inori, () =>
                        {
                            Kaede.SetAction(IdleAction.IdleLoop, null);
                            Kaede.MovementLocked = false;
                        });
                    }
                }
            }
            #endregion

            #region Exits

            // to 森A
            if (OnMoveToForestA != null && ToForestACollider.Collision[0])
            {
                // Forest exits fire on every frame that both the callback and the trigger flag are
                // set, not only on entry. The checks are separate ifs rather than else-ifs, so
                // more than one exit could fire in the same frame.
                OnMoveToForestA();
            }

            // to 森B
            if (OnMoveToForestB != null && ToForestBCollider.Collision[0])
            {
                OnMoveToForestB();
            }

            // to 学校エントランス
            if (OnMoveToSchoolEntranceLeft != null && OnMoveToSchoolEntranceRight != null && ToSchoolEntranceCollider.Collision[0])
            {
                // Both halves of the front door are disabled before the callback runs, and again
                // on every frame the check passes. The side is picked by comparing Kaede's x with
                // the trigger's X: with X at 4.3, Kaede at 4.0 takes the Left callback, and at 4.3
                // or more takes the Right one.
                SchoolGenkanL.SlideType = Syouji.SyoujiSlideType.Disabled;
                SchoolGenkanR.SlideType = Syouji.SyoujiSlideType.Disabled;
                if (Kaede.PositionX < ToSchoolEntranceCollider.X)
                {
                    OnMoveToSchoolEntranceLeft();
                }
                else
                {
                    OnMoveToSchoolEntranceRight();
                }
            }

            // to 学校横口
            if (OnMoveToSchoolSideEntranceLeft != null && OnMoveToSchoolSideEntranceRight != null && ToSchoolSideEntranceCollider.Collision[0])
            {
                // The side entrance tests z instead of x. A value greater than the trigger's Z of
                // -10 gives Left, so Kaede at z -9.5 goes Left and at -10 or less goes Right.
                SchoolSideDoorL.SlideType = Syouji.SyoujiSlideType.Disabled;
                SchoolSideDoorR.SlideType = Syouji.SyoujiSlideType.Disabled;
                if (Kaede.PositionZ > ToSchoolSideEntranceCollider.Z)
                {
                    OnMoveToSchoolSideEntranceLeft();
                }
                else
                {
                    OnMoveToSchoolSideEntranceRight();
                }
            }

            // to 学校食堂入り口
            if (OnMoveToSchoolCafeteriaEntranceLeft != null && OnMoveToSchoolCafeteriaEntranceRight != null && ToSchoolCafeteriaEntranceCollider.Collision[0])
            {
                // The same x test as the front entrance, here against X -6.2: Kaede at -6.5 takes
                // the Left callback, and at -6.2 or more the Right one.
                SchoolCafeteriaDoorL.SlideType = Syouji.SyoujiSlideType.Disabled;
                SchoolCafeteriaDoorR.SlideType = Syouji.SyoujiSlideType.Disabled;
                if (Kaede.PositionX < ToSchoolCafeteriaEntranceCollider.X)
                {
                    OnMoveToSchoolCafeteriaEntranceLeft();
                }
                else
                {
                    OnMoveToSchoolCafeteriaEntranceRight();
                }
            }

            // to 売店
            if (OnMoveToBaiten != null && ToBaitenCollider.Collision[0])
            {
                // These two doors were already disabled when ResetObjects created them, so setting
                // them again does not change their SlideType. Unlike the other building exits, one
                // callback covers both sides.
                ShamushoGenkanL.SlideType = Syouji.SyoujiSlideType.Disabled;
                ShamushoGenkanR.SlideType = Syouji.SyoujiSlideType.Disabled;
                OnMoveToBaiten();
            }
            #endregion
        }

        /// <summary>
        /// Looks up the eight doors by field name, ignoring case. Any other name throws
        /// InvalidOperationException, and a null name throws NullReferenceException from ToLower.
        /// Before the first ResetObjects, the fields it returns are still null.
        /// </summary>
        public override Syouji GetSyoujiByName(string name)
        {
            switch (name.ToLower())
            {
                case "schoolgenkanl":
                    return SchoolGenkanL;
                case "schoolgenkanr":
                    return SchoolGenkanR;
                case "schoolsidedoorl":
                    return SchoolSideDoorL;
                case "schoolsidedoorr":
                    return SchoolSideDoorR;
                case "schoolcafeteriadoorl":
                    return SchoolCafeteriaDoorL;
                case "schoolcafeteriadoorr":
                    return SchoolCafeteriaDoorR;
                case "shamushogenkanl":
                    return ShamushoGenkanL;
                case "shamushogenkanr":
                    return ShamushoGenkanR;
                default:
                    throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// The only known name is "window", in any case. Other names return null rather than
        /// throwing, unlike GetSyoujiByName, so callers must check for null.
        /// </summary>
        public override StaticRenderingEntry GetNodeByName(string name)
        {
            switch (name.ToLower())
            {
                case "window":
                    return WindowRenderingEntry;
                default:
                    break;
            }
            return null;
        }

        /// <summary>
        /// Returns the doors and the window to their starting state without rebuilding the scene.
        /// InoriDone and every callback are left as they are, so once Inori has run it stays used
        /// up until the next ResetObjects. All nine fields touched here must already have been set
        /// by ResetObjects.
        /// </summary>
        public override void ResetState()
        {
            SchoolGenkanL.Reset();
            SchoolGenkanR.Reset();
            SchoolSideDoorL.Reset();
            SchoolSideDoorR.Reset();
            SchoolCafeteriaDoorL.Reset();
            SchoolCafeteriaDoorR.Reset();
            ShamushoGenkanL.Reset();
            ShamushoGenkanR.Reset();
            WindowRenderingEntry.Visible = true;
        }

        /// <summary>
        /// Leaving the area runs nothing here. This class rebuilds its renderers and colliders in
        /// ResetObjects instead.
        /// </summary>
        public override void ExitArea()
        {
        }
    }
}
