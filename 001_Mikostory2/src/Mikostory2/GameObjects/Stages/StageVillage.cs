/*
 * Builds and runs an outdoor, snowy village stage, for three times of day, on top of the Stage
 * base class. GetRequiredResources lists asset paths for the current Time, and ResetObjects later
 * reads those same paths from Resources to fill the renderers, the colliders, the eight Syouji
 * doors and the snow particles. So Time must not change between the two calls, and every lookup in
 * ResetObjects must appear in the list. ResetObjects also has to run before UpdateCommon,
 * UpdateManual or ResetState, because those dereference the doors, colliders and SnowRenderer it
 * creates. On each update, UpdateManual chooses between two cameras and invokes the public Action
 * handlers whose trigger rectangles report a collision.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mirai.Common.Input;
using Mirai.Common.Graphics;
using Mirai.Common.Physics;
using Mikostory2.GameObjects.Characters;

namespace Mikostory2.GameObjects.Stages
{
    /// <summary>
    /// The village stage. Its door fields and trigger colliders stay null until the first
    /// ResetObjects call, and its two cameras are created once in the constructor and are only
    /// reconfigured afterwards.
    /// </summary>
    public class StageVillage : Stage
    {
        /// <summary>
        /// Invoked from UpdateManual, at most once per call, whenever it is non-null and
        /// ToForestACollider.Collision[0] is true. ResetObjects sets it back to null, so a caller
        /// must assign it again after each reset.
        /// </summary>
        public Action OnMoveToForestA { get; set; }
        /// <summary>
        /// This handler and the three below follow the same pattern as OnMoveToForestA, each paired
        /// with its own trigger rectangle. ResetObjects does not clear them, so they keep their
        /// values across resets.
        /// </summary>
        public Action OnFukuya { get; set; }
        public Action OnYorozuya { get; set; }
        public Action OnSyokuhin { get; set; }
        public Action OnShoten { get; set; }

        /// <summary>
        /// Always false for this stage.
        /// </summary>
        public override bool IsIndoors
        {
            get { return false; }
        }

        /// <summary>
        /// Day and afternoon return the same music file, and only night returns a different one.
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

        /// <summary>
        /// All three BGFX properties return the same file, so the ambient effect does not change
        /// with Time.
        /// </summary>
        public override string DefaultBGFXFileDay
        {
            get { return "bgfx/bgfx_outside_01.bfx"; }
        }

        public override string DefaultBGFXFileAfternoon
        {
            get { return "bgfx/bgfx_outside_01.bfx"; }
        }

        public override string DefaultBGFXFileNight
        {
            get { return "bgfx/bgfx_outside_01.bfx"; }
        }

        /// <summary>
        /// The base constructor receives StageType.Village. Both cameras are created here and never
        /// replaced: UpdateManual only rewrites their properties on each call.
        /// </summary>
        public StageVillage(Tasks.Game.GameTask task)
            : base(task, StageType.Village)
        {
            FieldCamera = new Camera();
            OkuCamera = new Camera();
        }

        /// <summary>
        /// Trails Kaede along the outdoor area. Its position is recomputed in every UpdateManual
        /// call, and it is used whenever OkuCollider reports no collision.
        /// </summary>
        private Camera FieldCamera;
        /// <summary>
        /// Sits at the fixed point (-3.5, 2.5, 8) and only turns to follow Kaede. It is selected
        /// while OkuCollider.Collision[0] is true.
        /// </summary>
        private Camera OkuCamera;

        /// <summary>
        /// The eight doors come in L/R pairs, one pair per building, and are created in
        /// ResetObjects. GetSyoujiByName returns them by name, and ResetState resets all eight.
        /// </summary>
        public Syouji FukuyaDoorL;
        public Syouji FukuyaDoorR;
        public Syouji YorozuyaDoorL;
        public Syouji YorozuyaDoorR;
        public Syouji SyokuhinDoorL;
        public Syouji SyokuhinDoorR;
        public Syouji ShotenDoorL;
        public Syouji ShotenDoorR;
        /// <summary>
        /// These collider fields hold the rectangles returned by CollisionWorld.AddCollider in
        /// ResetObjects. They are the only colliders whose Collision[0] UpdateManual reads.
        /// </summary>
        private CollisionShape ToForestACollider;
        private CollisionShape OkuCollider;
        private CollisionShape FukuyaCollider;
        private CollisionShape YorozuyaCollider;
        private CollisionShape SyokuhinCollider;
        private CollisionShape ShotenCollider;

        /// <summary>
        /// Builds a new list on each call. It holds 40 entries common to every time of day, then
        /// adds 8 for Day or 7 for Afternoon or Night, giving 48 or 47 paths. The order is not
        /// significant to ResetObjects, which looks each path up by name.
        /// </summary>
        public override List<string> GetRequiredResources()
        {
            var resources = new List<string>();
            resources.Add("stage/village_bench_1.sm");
            resources.Add("stage/village_bench_2.sm");
            resources.Add("stage/village_bus.sm");
            resources.Add("stage/village_doa_1.sm");
            resources.Add("stage/village_doa_2.sm");
            resources.Add("stage/village_doa_3.sm");
            resources.Add("stage/village_doa_4.sm");
            resources.Add("stage/village_doa_5.sm");
            resources.Add("stage/village_doa_6.sm");
            resources.Add("stage/village_doa_7.sm");
            resources.Add("stage/village_doa_8.sm");
            resources.Add("stage/village_floor.sm");
            resources.Add("stage/village_house_1.sm");
            resources.Add("stage/village_house_2.sm");
            resources.Add("stage/village_house_3.sm");
            resources.Add("stage/village_house_4.sm");
            resources.Add("stage/village_rock001.sm");
            resources.Add("stage/village_rock002.sm");
            resources.Add("stage/village_rock003.sm");
            resources.Add("stage/village_rock004.sm");
            resources.Add("stage/village_rock005.sm");
            resources.Add("stage/village_rock006.sm");
            resources.Add("stage/village_rock007.sm");
            resources.Add("stage/village_saku_1.sm");
            resources.Add("stage/village_saku_2.sm");
            resources.Add("stage/village_snow001.sm");
            resources.Add("stage/village_snow002.sm");
            resources.Add("stage/village_snow003.sm");
            resources.Add("stage/village_snow004.sm");
            resources.Add("stage/village_snow005.sm");
            resources.Add("stage/village_snow006.sm");
            resources.Add("stage/village_snow007.sm");
            resources.Add("stage/village_tree.sm");
            resources.Add("stage/village_wall.sm");
            resources.Add("effect/snow.tex");
            resources.Add("sfx/foot_snow.sfx");
            resources.Add("sfx/foot_wood.sfx");
            resources.Add("sfx/foot_dirt.sfx");
            resources.Add("sfx/genkan_open.sfx");
            resources.Add("sfx/genkan_close.sfx");
            // The time-specific textures must match the keys that ResetObjects indexes for the
            // same Time. For example, Night needs "stage/village_night.tex" and the six
            // "fuyu_kumo_night" skybox faces.
            switch (Time)
            {
                case StageTime.Day:
                    resources.Add("stage/village.tex");
                    resources.Add("stage/dormitory_area.tex");
                    resources.Add("skybox/fuyu_kumo_back.tex");
                    resources.Add("skybox/fuyu_kumo_front.tex");
                    resources.Add("skybox/fuyu_kumo_left.tex");
                    resources.Add("skybox/fuyu_kumo_right.tex");
                    resources.Add("skybox/fuyu_kumo_up.tex");
                    resources.Add("skybox/fuyu_kumo_down.tex");
                    break;
                case StageTime.Afternoon:
                    resources.Add("stage/village_evening.tex");
                    resources.Add("skybox/fuyu_kumo_afternoon_back.tex");
                    resources.Add("skybox/fuyu_kumo_afternoon_front.tex");
                    resources.Add("skybox/fuyu_kumo_afternoon_left.tex");
                    resources.Add("skybox/fuyu_kumo_afternoon_right.tex");
                    resources.Add("skybox/fuyu_kumo_afternoon_up.tex");
                    resources.Add("skybox/fuyu_kumo_afternoon_down.tex");
                    break;
                case StageTime.Night:
                    resources.Add("stage/village_night.tex");
                    resources.Add("skybox/fuyu_kumo_night_back.tex");
                    resources.Add("skybox/fuyu_kumo_night_front.tex");
                    resources.Add("skybox/fuyu_kumo_night_left.tex");
                    resources.Add("skybox/fuyu_kumo_night_right.tex");
                    resources.Add("skybox/fuyu_kumo_night_up.tex");
                    resources.Add("skybox/fuyu_kumo_night_down.tex");
                    break;
                // Any Time outside the three handled values throws here, before a partial list is
                // returned.
                default:
                    throw new InvalidOperationException();
            }
            return resources;
        }

        /// <summary>
        /// Rebuilds the whole stage from Resources for the current Time. It sets the background,
        /// fog, ambient colours and skybox, attaches models, recreates colliders and doors, and
        /// swaps in a fresh snow renderer. Every Resources lookup uses a path that
        /// GetRequiredResources returned for the same Time.
        /// </summary>
        public override void ResetObjects()
        {
            // The background clear colour is the same for all three times. Only the fog, ambient
            // colours and skybox below depend on Time.
            BackgroundRenderer.R = 0.765f;
            BackgroundRenderer.G = 0.772f;
            BackgroundRenderer.B = 0.863f;
            BackgroundRenderer.A = 1.0f;
            MultipleStaticRenderingEntry mstaticRenderingEntry;
            // In each case the stage fog and the character fog receive the same four arguments.
            // The stage ambient colour stays (1, 1, 1) at every time, while the particle and
            // character ambient colours are tinted together for afternoon and night.
            switch (Time)
            {
                case StageTime.Day:
                    SetStageFog(0.788f, 0.8f, 0.871f, 70);
                    SetCharacterFog(0.788f, 0.8f, 0.871f, 70);
                    SetStageAmbientColor(1f, 1f, 1f);
                    SetParticleAmbientColor(1f, 1f, 1f);
                    SetCharacterAmbientColor(1f, 1f, 1f);
                    // The faces are passed in the order left, right, up, down, front, back, which
                    // differs from the order GetRequiredResources lists them. When adding a
                    // skybox, the argument order matters and the listing order does not.
                    SkyboxRenderer.SetTextures(Resources["skybox/fuyu_kumo_left.tex"],
                        Resources["skybox/fuyu_kumo_right.tex"], Resources["skybox/fuyu_kumo_up.tex"],
                        Resources["skybox/fuyu_kumo_down.tex"], Resources["skybox/fuyu_kumo_front.tex"],
                        Resources["skybox/fuyu_kumo_back.tex"]);
                    break;
                case StageTime.Afternoon:
                    SetStageFog(0.8f, 0.637f, 0.442f, 110);
                    SetCharacterFog(0.8f, 0.637f, 0.442f, 110);
                    SetStageAmbientColor(1f, 1f, 1f);
                    SetParticleAmbientColor(1f, 0.796f, 0.553f);
                    SetCharacterAmbientColor(1f, 0.796f, 0.553f);
                    SkyboxRenderer.SetTextures(Resources["skybox/fuyu_kumo_afternoon_left.tex"],
    Resources["skybox/fuyu_kumo_afternoon_right.tex"], Resources["skybox/fuyu_kumo_afternoon_up.tex"],
    Resources["skybox/fuyu_kumo_afternoon_down.tex"], Resources["skybox/fuyu_kumo_afternoon_front.tex"],
    Resources["skybox/fuyu_kumo_afternoon_back.tex"]);
                    break;
                case StageTime.Night:
                    SetStageFog(0.09f, 0.141f, 0.196f, 90f);
                    SetCharacterFog(0.09f, 0.141f, 0.196f, 90f);
                    SetStageAmbientColor(1f, 1f, 1f);
                    SetParticleAmbientColor(0.545f, 0.571f, 0.598f);
                    SetCharacterAmbientColor(0.545f, 0.571f, 0.598f);
                    SkyboxRenderer.SetTextures(Resources["skybox/fuyu_kumo_night_left.tex"],
    Resources["skybox/fuyu_kumo_night_right.tex"], Resources["skybox/fuyu_kumo_night_up.tex"],
    Resources["skybox/fuyu_kumo_night_down.tex"], Resources["skybox/fuyu_kumo_night_front.tex"],
    Resources["skybox/fuyu_kumo_night_back.tex"]); break;
                default:
                    throw new InvalidOperationException();
            }
            // The skybox renderer is added after its textures are set for the current Time.
            Graphics.AddRenderer(SkyboxRenderer);

            // Clearing first stops models from an earlier ResetObjects call from accumulating when
            // the stage is reset again. The "village" texture entry is then overwritten with the
            // current time's texture.
            FloorRenderer.ClearModels();
            switch (Time)
            {
                case StageTime.Day:
                    FloorRenderer.TextureDictionary["village"] =
                        Resources["stage/village.tex"];
                    break;
                case StageTime.Afternoon:
                    FloorRenderer.TextureDictionary["village"] =
                        Resources["stage/village_evening.tex"];
                    break;
                case StageTime.Night:
                    FloorRenderer.TextureDictionary["village"] =
                        Resources["stage/village_night.tex"];
                    break;
                default:
                    throw new InvalidOperationException();
            }
            // The floor renderer gets exactly one model. The stage renderer below gets the same
            // "village" texture but all the other models.
            FloorRenderer.AttachModel(Resources["stage/village_floor.sm"]);

            // Same texture choice as for the floor. The two switches must stay in step, or the
            // floor and the buildings would show different times of day.
            StageRenderer.ClearModels();
            switch (Time)
            {
                case StageTime.Day:
                    StageRenderer.TextureDictionary["village"] =
                        Resources["stage/village.tex"];
                    break;
                case StageTime.Afternoon:
                    StageRenderer.TextureDictionary["village"] =
                        Resources["stage/village_evening.tex"];
                    break;
                case StageTime.Night:
                    StageRenderer.TextureDictionary["village"] =
                        Resources["stage/village_night.tex"];
                    break;
                default:
                    throw new InvalidOperationException();
            }

            // These 24 lines attach one instance each. Door models are not attached here, because
            // they go to Syouji.Create further down.
            StageRenderer.AttachModel(Resources["stage/village_bench_1.sm"]);
            StageRenderer.AttachModel(Resources["stage/village_bench_2.sm"]);
            StageRenderer.AttachModel(Resources["stage/village_bus.sm"]);
            StageRenderer.AttachModel(Resources["stage/village_house_1.sm"]);
            StageRenderer.AttachModel(Resources["stage/village_house_2.sm"]);
            StageRenderer.AttachModel(Resources["stage/village_house_3.sm"]);
            StageRenderer.AttachModel(Resources["stage/village_house_4.sm"]);
            StageRenderer.AttachModel(Resources["stage/village_rock001.sm"]);
            StageRenderer.AttachModel(Resources["stage/village_rock002.sm"]);
            StageRenderer.AttachModel(Resources["stage/village_rock003.sm"]);
            StageRenderer.AttachModel(Resources["stage/village_rock004.sm"]);
            StageRenderer.AttachModel(Resources["stage/village_rock005.sm"]);
            StageRenderer.AttachModel(Resources["stage/village_rock006.sm"]);
            StageRenderer.AttachModel(Resources["stage/village_rock007.sm"]);
            StageRenderer.AttachModel(Resources["stage/village_saku_1.sm"]);
            StageRenderer.AttachModel(Resources["stage/village_saku_2.sm"]);
            StageRenderer.AttachModel(Resources["stage/village_snow001.sm"]);
            StageRenderer.AttachModel(Resources["stage/village_snow002.sm"]);
            StageRenderer.AttachModel(Resources["stage/village_snow003.sm"]);
            StageRenderer.AttachModel(Resources["stage/village_snow004.sm"]);
            StageRenderer.AttachModel(Resources["stage/village_snow005.sm"]);
            StageRenderer.AttachModel(Resources["stage/village_snow006.sm"]);
            StageRenderer.AttachModel(Resources["stage/village_snow007.sm"]);
            StageRenderer.AttachModel(Resources["stage/village_wall.sm"]);
            // The tree model is attached once as a multi-instance entry. Each of the 92
            // RenderingState entries added below places one copy of it.
            mstaticRenderingEntry = StageRenderer.AttachMultipleModel(Resources["stage/village_tree.sm"]);
            // Each array holds 16 floats ending in 0, 0, 0, 1, the shape of a 4x4 affine matrix
            // written row by row. Read that way, indices 3, 7 and 11 hold the placement; for this
            // entry that is (3.8344, 0.7, -10.2488).
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {-0.0225f, -0.1688f, 0, 3.8344f, 0, 0, 0.1703f, 0.7f, -0.1688f, 0.0225f, 0, -10.2488f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.2621f, 0.1034f, 0f, 12.6982f, 0f, 0f, 0.1786f, 0.7f, 0.1034f, -0.2621f, 0, -10.3764f, 0f, 0f, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {-0.1103f, 0.2117f, 0f, 5.2713f, 0f, 0f, 0.2644f, 0.7f, 0.2117f, 0.1103f, 0, -12.8027f, 0f, 0f, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.2f, 0f, 0f, -16.977f, 0f, 0f, 0.2f, 0.7f, 0f, -0.2f, 0, -10.7761f, 0f, 0f, 0f, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.2621f, 0.1034f, 0, -13.2315f, 0, 0f, 0.1786f, 0.7f, 0.1034f, -0.2621f, 0f, -13.0321f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {-0.0225f, -0.1688f, 0f, -8.9057f, 0f, 0, 0.1703f, 0.7f, -0.1688f, 0.0225f, 0f, -10.4573f, 0f, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.2621f, 0.1034f, 0f, 9.4834f, 0f, 0f, 0.1786f, 0.7f, 0.1034f, -0.2621f, 0f, -14.8245f, 0f, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.2f, 0f, 0f, 9.4004f, 0f, 0f, 0.2f, 0.7f, 0f, -0.2f, 0f, -10.8618f, 0f, 0f, 0f, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {-0.1103f, 0.2117f, 0, -7.159f, 0f, 0, 0.2644f, 0.7f, 0.2117f, 0.1103f, 0, 11.3884f, 0f, 0f, 0f, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {-0.1103f, 0.2117f, 0f, -11.3497f, 0f, 0, 0.2644f, 0.7f, 0.2117f, 0.1103f, 0, -8.6847f, 0f, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.2621f, 0.1034f, 0, -6.7328f, 0, 0, 0.1786f, 0.7f, 0.1034f, -0.2621f, 0, -12.3672f, 0, 0, 0f, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {-0.0225f, -0.1688f, 0, 11.9651f, 0, 0, 0.1703f, 0.7f, -0.1688f, 0.0225f, 0, 12.8388f, 0, 0, 0f, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.2f, 0f, 0, 3.6534f, 0f, 0, 0.2f, 0.7f, 0f, -0.2f, 0f, -16.0552f, 0, 0, 0f, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.2621f, 0.1034f, 0f, -20.9307f, 0f, 0, 0.1786f, 0.7f, 0.1034f, -0.2621f, 0f, 12.3289f, 0, 0, 0f, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {-0.2767f, 0.0529f, 0f, -10.7801f, 0f, 0f, 0.1786f, 0.7f, 0.0529f, 0.2767f, 0, -4.4331f, 0f, 0, 0f, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {-0.1103f, 0.2117f, 0f, -10.6297f, 0, 0, 0.2644f, 0.7f, 0.2117f, 0.1103f, 0, -0.9488f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.1094f, 0.1306f, 0, 9.7691f, 0f, 0, 0.1703f, 0.7f, 0.1306f, -0.1094f, 0f, 4.1352f, 0, 0, 0f, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {-0.169f, 0.107f, 0, 19.4809f, 0, 0, 0.2f, 0.7f, 0.107f, 0.169f, 0, 3.9575f, 0, 0, 0f, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {-0.0201f, -0.2378f, 0, 15.6744f, 0, 0, 0.2644f, 0.7f, -0.2378f, 0.0201f, 0, -5.7067f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.2f, 0f, 0f, -19.1256f, 0f, 0f, 0.2f, 0.7f, 0f, -0.2f, 0f, -2.182f, 0f, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {-0.0225f, -0.1688f, 0f, -11.0775f, 0, 0, 0.1703f, 0.7f, -0.1688f, 0.0225f, 0, 4.8502f, 0f, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.1604f, -0.1195f, 0f, -18.0939f, 0, 0, 0.2f, 0.7f, -0.1195f, -0.1604f, 0, 3.3841f, 0, 0, 0f, 1}, true));
            // Index 7 is 0.7 in most entries. Several entries whose index 11 is about 9 or more
            // carry larger values there, up to 7.3378, as this one does with 2.0033.
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.1316f, -0.2491f, 0f, -7.7242f, 0f, 0, 0.1786f, 2.0033f, -0.2491f, -0.1316f, 0f, 20.4459f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.1604f, -0.1195f, 0f, -21.5787f, 0, 0, 0.2f, 0.7f, -0.1195f, -0.1604f, 0f, 4.4123f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.2f, 0, 0, -8.1135f, 0, 0, 0.2f, 0.7f, 0f, -0.2f, 0, -7.8276f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.2621f, 0.1034f, 0, -15.1071f, 0, 0, 0.1786f, 0.7f, 0.1034f, -0.2621f, 0, -6.4265f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.2621f, 0.1034f, 0, 12.5311f, 0, 0, 0.1786f, 2.2247f, 0.1034f, -0.2621f, 0, 18.118f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.1261f, -0.2519f, 0, -11.3593f, 0, 0, 0.1786f, 0.7f, -0.2519f, -0.1261f, 0, 10.0989f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.2621f, 0.1034f, 0, 15.6508f, 0, 0, 0.1786f, 2.2247f, 0.1034f, -0.2621f, 0, 10.2577f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.2012f, 0.1285f, 0, -10.6987f, 0, 0, 0.2644f, 0.7f, 0.1285f, -0.2012f, 0, 17.5832f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.022f, -0.1988f, 0, 9.335f, 0, 0, 0.2f, 7.3378f, -0.1988f, -0.022f, 0, 31.6805f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.0176f, -0.1992f, 0, -9.4423f, 0, 0, 0.2f, 0.7f, -0.1992f, -0.0176f, 0, 14.0287f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {-0.0225f, -0.1688f, 0, 17.2447f, 0, 0, 0.1703f, 0.7f, -0.1688f, 0.0225f, 0, 0.11f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.2621f, 0.1034f, 0, 20.1046f, 0, 0, 0.1786f, 0.7f, 0.1034f, -0.2621f, 0, -5.3192f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.2621f, 0.1034f, 0, -6.3512f, 0, 0, 0.1786f, 0.8416f, 0.1034f, -0.2621f, 0, 15.8627f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.2f, 0, 0, -18.191f, 0, 0, 0.2f, 0.7f, 0f, -0.2f, 0, 0.9942f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.0911f, -0.182f, 0, -0.8291f, 0, 0, 0.1786f, 1.1288f, -0.182f, -0.0911f, 0, 18.9069f, 0, 0, 0, 1}, true));
            // Most entries leave indices 4, 5 and 10 at zero. This one, and a few later ones, fill
            // them as well, so their upper-left 3x3 block differs in form from the rest.
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {-0.1703f, 0.0038f, 0, 8.1388f, 0.0007f, 0.0325f, 0.1672f, 3.3659f, 0.0037f, 0.1672f, -0.0325f, 23.693f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.2621f, 0.1034f, 0, -17.3973f, 0, 0, 0.1786f, 0.7f, 0.1034f, -0.2621f, 0, 11.2893f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.0176f, -0.1992f, 0, -11.7594f, 0, 0, 0.2f, 0.7f, -0.1992f, -0.0176f, 0, 1.6885f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {-0.0225f, -0.1688f, 0, 7.5203f, 0, 0, 0.1703f, 1.5846f, -0.1688f, 0.0225f, 0, 16.5865f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.1261f, -0.2519f, 0, -15.3072f, 0, 0, 0.1786f, 0.7f, -0.2519f, -0.1261f, 0, -2.3611f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.0176f, -0.1992f, 0, 1.0879f, -0.0332f, -0.0029f, 0.1972f, 2.5068f, -0.1964f, -0.0174f, -0.0334f, 21.9441f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.1316f, -0.2491f, 0, 7.5042f, 0, 0, 0.1786f, 6.3194f, -0.2491f, -0.1316f, 0, 27.7098f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.0788f, -0.1492f, 0, 7.0762f, 0, 0, 0.1786f, 1.7867f, -0.1492f, -0.0788f, 0, 20.2662f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {-0.0225f, -0.1688f, 0, -24.9123f, 0, 0, 0.1703f, 0.7f, -0.1688f, 0.0225f, 0, 3.885f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {-0.0225f, -0.1688f, 0, -7.2268f, 0, 0, 0.1703f, 0.7f, -0.1688f, 0.0225f, 0, -15.1357f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.2f, 0, 0, -14.2881f, 0, 0, 0.2f, 0.7f, 0f, -0.2f, 0, 8.4027f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {-0.1103f, 0.2117f, 0, -11.9958f, 0, 0, 0.2644f, 0.7f, 0.2117f, 0.1103f, 0, 13.7771f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.1761f, 0.0695f, 0, -2.1351f, 0, 0, 0.1786f, 0.7f, 0.0695f, -0.1761f, 0, 16.4215f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.2621f, 0.1034f, 0, 10.0657f, 0, 0, 0.1786f, 0.7f, 0.1034f, -0.2621f, 0, -2.6704f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.022f, -0.1988f, 0, 14.3093f, 0, 0, 0.2f, 0.7f, -0.1988f, -0.022f, 0, 5.3951f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.2621f, 0.1034f, 0, -4.3712f, 0, 0, 0.1786f, 0.7f, 0.1034f, -0.2621f, 0, 19.8501f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.2621f, 0.1034f, 0, -15.6525f, 0, 0, 0.1786f, 0.7f, 0.1034f, -0.2621f, 0, 14.4222f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.2f, 0, 0, 16.5731f, 0, 0, 0.2f, 0.7f, 0f, -0.2f, 0, 4.0393f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {-0.0225f, -0.1688f, 0, -14.8659f, 0, 0, 0.1703f, 0.7f, -0.1688f, 0.0225f, 0, 1.3075f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.2f, 0f, 0, 7.8697f, 0, 0, 0.2f, 0.7f, 0f, -0.2f, 0, -6.5688f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {-0.1103f, 0.2117f, 0, 14.8269f, 0, 0, 0.2644f, 0.7f, 0.2117f, 0.1103f, 0, 13.9626f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.2621f, 0.1034f, 0, -10.6141f, 0, 0, 0.1786f, 0.7f, 0.1034f, -0.2621f, 0, -15.94f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.2621f, 0.1034f, 0, -19.2368f, 0, 0, 0.1786f, 0.7f, 0.1034f, -0.2621f, 0, 7.1763f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {-0.1103f, 0.2117f, 0, 7.1174f, 0, 0, 0.2644f, 0.7f, 0.2117f, 0.1103f, 0, -16.2692f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {-0.1703f, 0.0038f, 0, 15.5129f, 0, 0, 0.1703f, 0.7f, 0.0038f, 0.1703f, 0, -2.5923f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {-0.0225f, -0.1688f, 0, 16.3185f, 0, 0, 0.1703f, 0.7f, -0.1688f, 0.0225f, 0, 16.3013f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.2012f, 0.1285f, 0, -15.3811f, 0, 0, 0.2644f, 0.7f, 0.1285f, -0.2012f, 0, 5.5132f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.1316f, -0.2491f, 0, 8.0896f, 0, 0, 0.1786f, 1.4968f, -0.2491f, -0.1316f, 0, 12.9196f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {-0.1703f, 0.0038f, 0, 5.6117f, 0, 0, 0.1703f, 0.7f, 0.0038f, 0.1703f, 0, -8.3481f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.1316f, -0.2491f, 0, 12.0505f, 0, 0, 0.1786f, 0.7f, -0.2491f, -0.1316f, 0, -6.0191f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.1983f, 0.1329f, 0, 10.6051f, 0, 0, 0.2644f, 1.2148f, 0.1329f, -0.1983f, 0, 9.1399f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.1316f, -0.2491f, 0, 12.4785f, 0, 0, 0.1786f, 0.7f, -0.2491f, -0.1316f, 0, 1.4244f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {-0.1103f, 0.2117f, 0, 4.1502f, 0, 0, 0.2644f, 6.2343f, 0.2117f, 0.1103f, 0, 32.3588f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.0176f, -0.1992f, 0, 14.9589f, -0.0332f, -0.0029f, 0.1972f, 4.1403f, -0.1964f, -0.0174f, -0.0334f, 27.0072f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.022f, -0.1988f, 0, -7.9921f, 0, 0, 0.2f, 6.1039f, -0.1988f, -0.022f, 0, 25.1911f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.1316f, -0.2491f, 0, -5.6099f, 0, 0, 0.1786f, 6.3194f, -0.2491f, -0.1316f, 0, 28.935f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {-0.1103f, 0.2117f, 0, 15.9484f, 0, 0, 0.2644f, 6.2343f, 0.2117f, 0.1103f, 0, 29.1978f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.1316f, -0.2491f, 0, 1.3206f, 0, 0, 0.1786f, 6.3194f, -0.2491f, -0.1316f, 0, 31.7518f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.022f, -0.1988f, 0, 16.9997f, 0, 0, 0.2f, 3.4268f, -0.1988f, -0.022f, 0, 24.8521f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.2621f, 0.1034f, 0, 1.4348f, 0, 0, 0.1786f, 4.867f, 0.1034f, -0.2621f, 0, 25.6368f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.2621f, 0.1034f, 0, 10.3675f, 0, 0, 0.1786f, 2.1077f, 0.1034f, -0.2621f, 0, 20.2254f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.0176f, -0.1992f, 0, 6.7908f, -0.0332f, -0.0029f, 0.1972f, 1.821f, -0.1964f, -0.0174f, -0.0334f, 21.9441f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {-0.1103f, 0.2117f, 0, -1.42f, 0, 0, 0.2644f, 3.6018f, 0.2117f, 0.1103f, 0, 23.4546f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.0176f, -0.1992f, 0, 11.3993f, -0.0332f, -0.0029f, 0.1972f, 2.4309f, -0.1964f, -0.0174f, -0.0334f, 23.2382f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.1316f, -0.2491f, 0, 12.0454f, 0, 0, 0.1786f, 1.4968f, -0.2491f, -0.1316f, 0, 6.2564f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {-0.1103f, 0.2117f, 0, 11.9358f, 0, 0, 0.2644f, 6.2343f, 0.2117f, 0.1103f, 0, 29.131f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.1316f, -0.2491f, 0, -1.5451f, 0, 0, 0.1786f, 6.3194f, -0.2491f, -0.1316f, 0, 29.8493f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.022f, -0.1988f, 0, 6.1169f, 0, 0, 0.2f, 7.3378f, -0.1988f, -0.022f, 0, 30.3392f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.1316f, -0.2491f, 0, 6.9912f, 0, 0, 0.1786f, 4.5266f, -0.2491f, -0.1316f, 0, 24.5676f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.1983f, 0.1329f, 0, 13.6116f, 0, 0, 0.2644f, 1.7355f, 0.1329f, -0.1983f, 0, 25.1965f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.0176f, -0.1992f, 0, 11.3993f, -0.0332f, -0.0029f, 0.1972f, 4.1403f, -0.1964f, -0.0174f, -0.0334f, 26.2242f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.0788f, -0.1492f, 0, -6.6296f, 0, 0, 0.1786f, 5.1479f, -0.1492f, -0.0788f, 0, 23.2454f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {-0.1103f, 0.2117f, 0, 2.5916f, 0, 0, 0.2644f, 6.2343f, 0.2117f, 0.1103f, 0, 28.4813f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {0.2621f, 0.1034f, 0, -3.8298f, 0, 0, 0.1786f, 6.7542f, 0.1034f, -0.2621f, 0, 25.6368f, 0, 0, 0, 1}, true));
            mstaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                {-0.1103f, 0.2117f, 0, -3.0489f, 0, 0, 0.2644f, 2.8131f, 0.2117f, 0.1103f, 0, 21.9104f, 0, 0, 0, 1}, true));

            // Removes all colliders from the previous reset, including the earlier trigger
            // rectangles, before everything is added again. This keeps repeated resets from
            // stacking duplicate walls.
            CollisionWorld.ClearColliders();
            CollisionWorld.AddCollider(new CollisionSegment(2.456f, -18.052f, -4.932f, -18.067f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-4.932f, -18.067f, -4.26f, -14.992f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-4.26f, -14.992f, -5.719f, -11.061f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-5.719f, -11.061f, -7.883f, -7.87f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-7.883f, -7.87f, -8.69f, -3.122f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-8.69f, -3.122f, -8.88f, 0.092f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-8.88f, 0.092f, -8.88f, 3.237f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-8.88f, 3.237f, -9.536f, 6.429f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-9.536f, 6.429f, -8.166f, 8.772f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-8.166f, 8.772f, -3.584f, 10.759f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-3.584f, 10.759f, -2.045f, 13.277f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-2.045f, 13.277f, 1.542f, 15.909f, true));
            CollisionWorld.AddCollider(new CollisionSegment(1.542f, 15.909f, 2.415f, 17.792f, true));
            CollisionWorld.AddCollider(new CollisionSegment(2.415f, 17.792f, 3.809f, 24.935f, true));
            CollisionWorld.AddCollider(new CollisionSegment(3.809f, 24.935f, 5.024f, 24.919f, true));
            CollisionWorld.AddCollider(new CollisionSegment(5.024f, 24.919f, 3.629f, 17.808f, true));
            CollisionWorld.AddCollider(new CollisionSegment(3.629f, 17.808f, 4.716f, 15.938f, true));
            CollisionWorld.AddCollider(new CollisionSegment(4.716f, 15.938f, 4.701f, 12.743f, true));
            CollisionWorld.AddCollider(new CollisionSegment(4.701f, 12.743f, 7.319f, 6.73f, true));
            CollisionWorld.AddCollider(new CollisionSegment(7.319f, 6.73f, 8.069f, 5.119f, true));
            CollisionWorld.AddCollider(new CollisionSegment(8.069f, 5.119f, 8.846f, 3.239f, true));
            CollisionWorld.AddCollider(new CollisionSegment(8.846f, 3.239f, 8.824f, 0.111f, true));
            CollisionWorld.AddCollider(new CollisionSegment(8.824f, 0.111f, 7.087f, -4.81f, true));
            CollisionWorld.AddCollider(new CollisionSegment(7.087f, -4.81f, 3.387f, -6.988f, true));
            CollisionWorld.AddCollider(new CollisionSegment(3.387f, -6.988f, 1.817f, -11.76f, true));
            CollisionWorld.AddCollider(new CollisionSegment(1.817f, -11.76f, 1.318f, -14.966f, true));
            CollisionWorld.AddCollider(new CollisionSegment(1.318f, -14.966f, 2.456f, -18.052f, true));
            // This outline is open between (-4.156, -2.605) and (-4.145, -0.794). The two Fukuya
            // door rectangles, at X ≈ -4.16 with Z -2.142 and -1.241, sit in that opening.
            CollisionWorld.AddCollider(new CollisionSegment(-4.156f, -2.605f, -4.153f, -3.495f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-4.153f, -3.495f, -7.738f, -3.496f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-7.738f, -3.496f, -7.749f, 1.914f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-7.749f, 1.914f, -4.16f, 1.898f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-4.16f, 1.898f, -4.143f, 1.123f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-4.143f, 1.123f, -3.766f, 1.16f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-3.766f, 1.16f, -3.759f, 0.003f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-3.759f, 0.003f, -4.082f, -0.011f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-4.082f, -0.011f, -4.145f, -0.794f, true));
            // This outline leaves a gap at X ≈ 2.71 between Z -3.365 and -1.576. The Yorozuya
            // doors at Z -2.916 and -2.015 lie inside it.
            CollisionWorld.AddCollider(new CollisionSegment(2.706f, -3.365f, 2.711f, -5.16f, true));
            CollisionWorld.AddCollider(new CollisionSegment(2.711f, -5.16f, 6.303f, -5.153f, true));
            CollisionWorld.AddCollider(new CollisionSegment(6.303f, -5.153f, 6.299f, 0.239f, true));
            CollisionWorld.AddCollider(new CollisionSegment(6.299f, 0.239f, 2.713f, 0.23f, true));
            CollisionWorld.AddCollider(new CollisionSegment(2.713f, 0.23f, 2.716f, -1.576f, true));
            // The gap is between Z 2.444 and 4.252 at X ≈ 2.75, where the Syokuhin doors are
            // placed at Z 2.899 and 3.79.
            CollisionWorld.AddCollider(new CollisionSegment(2.748f, 2.444f, 2.746f, 1.551f, true));
            CollisionWorld.AddCollider(new CollisionSegment(2.746f, 1.551f, 6.346f, 1.556f, true));
            CollisionWorld.AddCollider(new CollisionSegment(6.346f, 1.556f, 6.342f, 6.955f, true));
            CollisionWorld.AddCollider(new CollisionSegment(6.342f, 6.955f, 2.74f, 6.94f, true));
            CollisionWorld.AddCollider(new CollisionSegment(2.74f, 6.94f, 2.729f, 6.85f, true));
            CollisionWorld.AddCollider(new CollisionSegment(2.729f, 6.85f, 2.043f, 6.853f, true));
            CollisionWorld.AddCollider(new CollisionSegment(2.043f, 6.853f, 2.049f, 6.811f, true));
            CollisionWorld.AddCollider(new CollisionSegment(2.049f, 6.811f, 2.73f, 6.796f, true));
            CollisionWorld.AddCollider(new CollisionSegment(2.73f, 6.796f, 2.754f, 4.252f, true));
            // The gap is between Z 5.899 and 7.703 at X ≈ -4.01, matching the Shoten doors at Z
            // 6.356 and 7.252.
            CollisionWorld.AddCollider(new CollisionSegment(-4.002f, 5.899f, -4.005f, 3.218f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-4.005f, 3.218f, -7.609f, 3.197f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-7.609f, 3.197f, -7.599f, 8.6f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-7.599f, 8.6f, -3.996f, 8.605f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-3.996f, 8.605f, -3.999f, 8.356f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-3.999f, 8.356f, -3.754f, 8.362f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-3.754f, 8.362f, -3.745f, 7.875f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-3.745f, 7.875f, -4.001f, 7.887f, true));
            CollisionWorld.AddCollider(new CollisionSegment(-4.001f, 7.887f, -4.014f, 7.703f, true));
            // Small circles are added as extra obstacles at fixed points. Each takes centre X,
            // centre Z and a radius from 0.165 to 0.52, with true as the last argument like the
            // wall segments.
            CollisionWorld.AddCollider(new CollisionCircle(1.146f, -14.669f, 0.5f, true));
            CollisionWorld.AddCollider(new CollisionCircle(-8.406f, -3.054f, 0.165f, true));
            CollisionWorld.AddCollider(new CollisionCircle(-8.222f, -2.322f, 0.39f, true));
            CollisionWorld.AddCollider(new CollisionCircle(3.79f, -5.679f, 0.344f, true));
            CollisionWorld.AddCollider(new CollisionCircle(4.681f, -5.778f, 0.416f, true));
            CollisionWorld.AddCollider(new CollisionCircle(3.213f, 0.764f, 0.375f, true));
            CollisionWorld.AddCollider(new CollisionCircle(2.896f, 1.238f, 0.213f, true));
            CollisionWorld.AddCollider(new CollisionCircle(-4.281f, 2.099f, 0.215f, true));
            CollisionWorld.AddCollider(new CollisionCircle(-4.676f, 2.579f, 0.409f, true));
            CollisionWorld.AddCollider(new CollisionCircle(-5.755f, 2.739f, 0.288f, true));
            CollisionWorld.AddCollider(new CollisionCircle(-5.088f, 9.208f, 0.52f, true));
            CollisionWorld.AddCollider(new CollisionCircle(-4.637f, 9.985f, 0.22f, true));
            CollisionWorld.AddCollider(new CollisionCircle(6.854f, 6.692f, 0.292f, true));
            CollisionWorld.AddCollider(new CollisionCircle(2.882f, 17.505f, 0.374f, true));
            CollisionWorld.AddCollider(new CollisionCircle(3.522f, 17.283f, 0.194f, true));
            // Two fixed rectangles, both with 3.142 as the fifth argument and true as the last,
            // like the other solid colliders.
            CollisionWorld.AddCollider(new CollisionRectangle(-6.309f, -5.063f, 0.368f, 1.263f, 3.142f, true));
            CollisionWorld.AddCollider(new CollisionRectangle(-6.323f, -7.091f, 0.361f, 1.242f, 3.142f, true));
            // Unlike the walls, this rectangle is created with false as its last argument and is
            // kept in a field. UpdateManual reads its Collision[0] to choose between OkuCamera and
            // FieldCamera.
            OkuCollider = CollisionWorld.AddCollider(new CollisionRectangle(5, 12.5f, 3.9f, 10.9f, 0, false));
            // Each door gets its model, a thin 0.05 by 1 rectangle at the gap position, an opening
            // direction (OpenUp or OpenDown) and the Genkan type. Within a pair, the two doors
            // take opposite directions.
            FukuyaDoorL = Syouji.Create(this, Resources["stage/village_doa_1.sm"],
                new CollisionRectangle(-4.157f, -1.241f, 0.05f, 1f, 0, true), Syouji.OpenUp, Syouji.SyoujiType.Genkan);
            FukuyaDoorR = Syouji.Create(this, Resources["stage/village_doa_2.sm"],
                new CollisionRectangle(-4.179f, -2.142f, 0.05f, 1f, 0, true), Syouji.OpenDown, Syouji.SyoujiType.Genkan);
            YorozuyaDoorL = Syouji.Create(this, Resources["stage/village_doa_3.sm"],
                new CollisionRectangle(2.718f, -2.916f, 0.05f, 1f, 0, true), Syouji.OpenDown, Syouji.SyoujiType.Genkan);
            YorozuyaDoorR = Syouji.Create(this, Resources["stage/village_doa_4.sm"],
                new CollisionRectangle(2.74f, -2.015f, 0.05f, 1f, 0, true), Syouji.OpenUp, Syouji.SyoujiType.Genkan);
            SyokuhinDoorL = Syouji.Create(this, Resources["stage/village_doa_5.sm"],
                new CollisionRectangle(2.755f, 2.899f, 0.05f, 1f, 0, true), Syouji.OpenDown, Syouji.SyoujiType.Genkan);
            SyokuhinDoorR = Syouji.Create(this, Resources["stage/village_doa_6.sm"],
                new CollisionRectangle(2.775f, 3.79f, 0.05f, 1f, 0, true), Syouji.OpenUp, Syouji.SyoujiType.Genkan);
            ShotenDoorL = Syouji.Create(this, Resources["stage/village_doa_7.sm"],
                new CollisionRectangle(-4.014f, 7.252f, 0.05f, 1f, 0, true), Syouji.OpenUp, Syouji.SyoujiType.Genkan);
            ShotenDoorR = Syouji.Create(this, Resources["stage/village_doa_8.sm"],
                new CollisionRectangle(-4.035f, 6.356f, 0.05f, 1f, 0, true), Syouji.OpenDown, Syouji.SyoujiType.Genkan);
            // The four shop rectangles and the forest rectangle use false as their last argument,
            // like OkuCollider. Their Collision[0] values drive the handler calls in UpdateManual.
            FukuyaCollider = CollisionWorld.AddCollider(new CollisionRectangle(-6.035f, -0.76f, 2.45f, 4.22f, 0, false));
            YorozuyaCollider = CollisionWorld.AddCollider(new CollisionRectangle(4.54f, -2.385f, 2.7f, 4.45f, 0, false));
            SyokuhinCollider = CollisionWorld.AddCollider(new CollisionRectangle(4.56f, 4.315f, 2.44f, 4.29f, 0, false));
            ShotenCollider = CollisionWorld.AddCollider(new CollisionRectangle(-5.83f, 5.96f, 2.48f, 4.34f, 0, false));
            // Centred near Z -16.5, just inside the southern end of the outer loop, whose lowest
            // edge lies at Z ≈ -18.05.
            ToForestACollider = CollisionWorld.AddCollider(new CollisionRectangle(-1f, -16.5f, 8f, 3f, 0, false));
            // A renderer from an earlier reset is removed before it is replaced. Otherwise it
            // would remain registered alongside the new one that is added below.
            if (SnowRenderer != null)
            {
                Graphics.RemoveRenderer(SnowRenderer);
            }
            SnowRenderer = Graphics.CreateParticleRenderer(ParticleType.Snow, Resources["effect/snow.tex"]);
            SnowRenderer.Priority = LayerPriority.SnowParticleRendererPriority;
            // Six numeric arguments are passed to StageUtil.CreateSnowParametersArray, whose
            // meaning is defined there.
            SnowRenderer.SnowParametersArray = StageUtil.CreateSnowParametersArray(
                -12f, -22f, 8f, 8f, 3, 8);
            SnowRenderer.ParticleCount = 400;
            // Starting Time at 0 restarts the snow animation on each reset. UpdateCommon then
            // advances it.
            SnowRenderer.Time = 0f;
            // The renderer is given the stage's CameraObject, not FieldCamera or OkuCamera
            // directly.
            SnowRenderer.Camera = CameraObject;
            Graphics.AddRenderer(SnowRenderer);
            // Only this handler is cleared. OnFukuya, OnYorozuya, OnSyokuhin and OnShoten survive
            // a reset.
            OnMoveToForestA = null;
            // Sets the multiplier that UpdateCommon applies to the snow clock. 1 gives the normal
            // rate.
            EffectSpeed = 1f;
        }

        /// <summary>
        /// Runs the base update first, then tags characters and advances the snow. It relies on
        /// SnowRenderer having been created by ResetObjects.
        /// </summary>
        public override void UpdateCommon()
        {
            base.UpdateCommon();
            // Only visible characters are set to Snow on each call. A hidden character keeps
            // whatever environment it last had until it becomes visible again.
            foreach (var ch in Characters.Where(c => c.Visible))
            {
                ch.CurrentEnvironment = EnvironmentType.Snow;
            }
            // Each call adds EffectSpeed / 60. With EffectSpeed 1, 60 calls move Time forward by
            // 1.0; with EffectSpeed 0.5, the same 60 calls add 0.5.
            SnowRenderer.Time += EffectSpeed / 60f;
        }

        /// <summary>
        /// Updates the doors, recomputes both cameras, selects one of them, then checks the five
        /// trigger rectangles in a fixed order. It must not run before ResetObjects, since every
        /// field it reads is null until then.
        /// </summary>
        public override void UpdateManual()
        {
            // Doors are updated before the camera and trigger checks, in the same L/R order per
            // building as they were created.
            FukuyaDoorL.UpdateManual();
            FukuyaDoorR.UpdateManual();
            YorozuyaDoorL.UpdateManual();
            YorozuyaDoorR.UpdateManual();
            SyokuhinDoorL.UpdateManual();
            SyokuhinDoorR.UpdateManual();
            ShotenDoorL.UpdateManual();
            ShotenDoorR.UpdateManual();
            // Horizontal offset of the player from the camera's fixed X of -0.6, used as one leg
            // of a circle of radius 10 around the player. Example: player at X = 5.4 gives
            // offsetX = 6.
            var offsetX = Kaede.PositionX - -0.6f;
            // Clamp to [-10, 10] so offsetX / 10 stays within [-1, 1]; outside that range
            // Math.Asin returns NaN and the camera Z would become NaN.
            if (offsetX < -10.0f)
            {
                offsetX = -10.0f;
            }
            else if (offsetX > 10.0f)
            {
                offsetX = 10.0f;
            }
            // Cos(Asin(r / 10)) * 10 is the other leg of the circle, sqrt(100 - r²). Example: r =
            // 6 gives asin(0.6) ≈ 0.6435, cos ≈ 0.8, trailDistanceZ = 8. Together with the fixed X,
            // this keeps the camera's horizontal distance to the player at 10.
            var angle = (float)Math.Asin(offsetX / 10.0f);
            // trailDistanceZ goes from 10 when the player is level with the camera's X down to 0 at
            // the ±10 clamp. A player far to the side therefore pulls the camera up level with them
            // in Z, instead of letting it drift further away.
            var trailDistanceZ = 10.0f * (float)Math.Cos(angle);
            FieldCamera.LookAtX = Kaede.PositionX;
            FieldCamera.LookAtY = 0.8f;
            FieldCamera.LookAtZ = Kaede.PositionZ;
            FieldCamera.PositionX = -0.6f;
            FieldCamera.PositionY = 2.5f;
            // The camera trails the player on the negative Z side by trailDistanceZ. Example: player
            // at Z = 3 with trailDistanceZ = 8 puts the camera at Z = -5.
            FieldCamera.PositionZ = Kaede.PositionZ - trailDistanceZ;
            // The trailing position is clamped so the camera never goes below Z -22. For example,
            // Kaede at Z -15 with trailDistanceZ 10 would give -25, which becomes -22.
            if (FieldCamera.PositionZ < -22.0f)
            {
                FieldCamera.PositionZ = -22.0f;
            }
            // Both cameras use the same near plane, far plane and field of view, so switching
            // between them changes only position and aim.
            FieldCamera.Near = 0.1f;
            FieldCamera.Far = 100.0f;
            FieldCamera.FOV = (float)Math.PI * 0.35f;
            // OkuCamera is reconfigured on every call even while FieldCamera is active, so it is
            // already aimed at Kaede at the moment OkuCollider switches the view.
            OkuCamera.LookAtX = Kaede.PositionX;
            OkuCamera.LookAtY = 0.8f;
            OkuCamera.LookAtZ = Kaede.PositionZ;
            OkuCamera.PositionX = -3.5f;
            OkuCamera.PositionY = 2.5f;
            OkuCamera.PositionZ = 8.0f;
            OkuCamera.Near = 0.1f;
            OkuCamera.Far = 100.0f;
            OkuCamera.FOV = (float)Math.PI * 0.35f;
            // Exactly one camera is passed to SetCamera on each call, always with the second
            // argument 1.8. OkuCamera wins whenever OkuCollider.Collision[0] is true.
            if (OkuCollider.Collision[0])
            {
                SetCamera(OkuCamera, 1.8f);
            }
            else
            {
                SetCamera(FieldCamera, 1.8f);
            }
            // The five checks are independent ifs, not else-ifs, so overlapping rectangles could
            // fire more than one handler in the same call. A handler keeps being invoked on every
            // call for as long as its Collision[0] stays true. Null handlers are skipped.
            if (OnMoveToForestA != null && ToForestACollider.Collision[0])
            {
                OnMoveToForestA();
            }
            if (OnFukuya != null && FukuyaCollider.Collision[0])
            {
                OnFukuya();
            }
            if (OnYorozuya != null && YorozuyaCollider.Collision[0])
            {
                OnYorozuya();
            }
            if (OnSyokuhin != null && SyokuhinCollider.Collision[0])
            {
                OnSyokuhin();
            }
            if (OnShoten != null && ShotenCollider.Collision[0])
            {
                OnShoten();
            }
        }

        /// <summary>
        /// Looks up a door case-insensitively; for example, "FukuyaDoorL" and "FUKUYADOORL" both
        /// lower to "fukuyadoorl". It returns the field's current value, which is null before the
        /// first ResetObjects call.
        /// </summary>
        public override Syouji GetSyoujiByName(string name)
        {
            // ToLower is called on name directly, so a null name throws NullReferenceException
            // before any case is tried.
            switch (name.ToLower())
            {
                case "fukuyadoorl":
                    return FukuyaDoorL;
                case "fukuyadoorr":
                    return FukuyaDoorR;
                case "yorozuyadoorl":
                    return YorozuyaDoorL;
                case "yorozuyadoorr":
                    return YorozuyaDoorR;
                case "syokuhindoorl":
                    return SyokuhinDoorL;
                case "syokuhindoorr":
                    return SyokuhinDoorR;
                case "shotendoorl":
                    return ShotenDoorL;
                case "shotendoorr":
                    return ShotenDoorR;
                default:
                    // Any name other than the eight door names throws, including an empty string.
                    throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Returns null for every name.
        /// </summary>
        public override StaticRenderingEntry GetNodeByName(string name)
        {
            return null;
        }

        /// <summary>
        /// Resets all eight doors. Like UpdateManual, it needs ResetObjects to have created them
        /// first.
        /// </summary>
        public override void ResetState()
        {
            FukuyaDoorL.Reset();
            FukuyaDoorR.Reset();
            YorozuyaDoorL.Reset();
            YorozuyaDoorR.Reset();
            SyokuhinDoorL.Reset();
            SyokuhinDoorR.Reset();
            ShotenDoorL.Reset();
            ShotenDoorR.Reset();
        }

        /// <summary>
        /// Leaving this area performs no stage-specific work.
        /// </summary>
        public override void ExitArea()
        {
        }
    }
}
