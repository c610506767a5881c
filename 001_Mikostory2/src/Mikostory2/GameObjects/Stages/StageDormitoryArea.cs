using System;
using System.Collections.Generic;
using System.Linq;
using Mirai.Common.Graphics;
using Mirai.Common.Physics;
using Mikostory2.GameObjects.Characters;

namespace Mikostory2.GameObjects.Stages
{
    /// <summary>
    /// The snowy yard in front of the dormitory. Its genkan leads into StageDormitory and the
    /// path on the west side into StageForestA. Resources depend on Time, so GetRequiredResources
    /// and ResetObjects must be called with the same Time value.
    /// </summary>
    public class StageDormitoryArea : Stage
    {
        /// <summary>
        /// Called from UpdateManual on each frame while the player is inside the genkan or at the
        /// west end of the path. ResetObjects sets both to null.
        /// </summary>
        public Action OnMoveToDormitory { get; set; }
        public Action OnMoveToForestA { get; set; }

        public override bool IsIndoors
        {
            get { return false; }
        }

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

        public StageDormitoryArea(Tasks.Game.GameTask task)
            : base(task, StageType.DormitoryArea)
        {
            FieldCamera = new Camera();
        }

        private Camera FieldCamera;

        /// <summary>
        /// The two genkan doors of the dormitory, seen from outside. Only the right one slides;
        /// it opens over the left one.
        /// </summary>
        public Syouji DormitoryGenkanL;
        public Syouji DormitoryGenkanR;
        private CollisionShape ToDormitoryCollider;
        private CollisionShape ToForestACollider;

        public override List<string> GetRequiredResources()
        {
            var resources = new List<string>();
            resources.Add("stage/dormitory_area_floor.sm");
            resources.Add("stage/dormitory_area_fusuma_1.sm");
            resources.Add("stage/dormitory_area_fusuma_2.sm");
            for (int i = 3; i <= 8; i++)
            {
                resources.Add(string.Format("stage/dormitory_area_fusuma_{0:000}.sm", i));
            }
            resources.Add("stage/dormitory_area_house_1.sm");
            resources.Add("stage/dormitory_area_house_002.sm");
            resources.Add("stage/dormitory_area_house_003.sm");
            resources.Add("stage/dormitory_area_house_004.sm");
            // rock011 is not among the stage files.
            for (int i = 1; i <= 55; i++)
            {
                if (i != 11)
                {
                    resources.Add(string.Format("stage/dormitory_area_rock{0:000}.sm", i));
                }
            }
            resources.Add("stage/dormitory_area_sikiri_1.sm");
            resources.Add("stage/dormitory_area_sikiri_2.sm");
            for (int i = 1; i <= 9; i++)
            {
                resources.Add(string.Format("stage/dormitory_area_snow{0:000}.sm", i));
            }
            foreach (int i in new int[] { 1, 2, 5, 6, 9, 10, 13, 14, 17, 18 })
            {
                resources.Add(string.Format("stage/dormitory_area_tourou_{0:000}.sm", i));
            }
            resources.Add("stage/dormitory_area_tree.sm");
            resources.Add("stage/dormitory_area_wall.sm");
            resources.Add("effect/snow.tex");
            resources.Add("sfx/foot_snow.sfx");
            resources.Add("sfx/genkan_open.sfx");
            resources.Add("sfx/genkan_close.sfx");
            switch (Time)
            {
                case StageTime.Day:
                    resources.Add("stage/dormitory_area.tex");
                    resources.Add("skybox/fuyu_kumo_back.tex");
                    resources.Add("skybox/fuyu_kumo_front.tex");
                    resources.Add("skybox/fuyu_kumo_left.tex");
                    resources.Add("skybox/fuyu_kumo_right.tex");
                    resources.Add("skybox/fuyu_kumo_up.tex");
                    resources.Add("skybox/fuyu_kumo_down.tex");
                    break;
                case StageTime.Afternoon:
                    resources.Add("stage/dormitory_area_evening.tex");
                    resources.Add("skybox/fuyu_kumo_afternoon_back.tex");
                    resources.Add("skybox/fuyu_kumo_afternoon_front.tex");
                    resources.Add("skybox/fuyu_kumo_afternoon_left.tex");
                    resources.Add("skybox/fuyu_kumo_afternoon_right.tex");
                    resources.Add("skybox/fuyu_kumo_afternoon_up.tex");
                    resources.Add("skybox/fuyu_kumo_afternoon_down.tex");
                    break;
                case StageTime.Night:
                    resources.Add("stage/dormitory_area_night.tex");
                    resources.Add("skybox/fuyu_kumo_night_back.tex");
                    resources.Add("skybox/fuyu_kumo_night_front.tex");
                    resources.Add("skybox/fuyu_kumo_night_left.tex");
                    resources.Add("skybox/fuyu_kumo_night_right.tex");
                    resources.Add("skybox/fuyu_kumo_night_up.tex");
                    resources.Add("skybox/fuyu_kumo_night_down.tex");
                    break;
                default:
                    throw new InvalidOperationException();
            }
            return resources;
        }

        public override void ResetObjects()
        {
            BackgroundRenderer.R = 0.765f;
            BackgroundRenderer.G = 0.772f;
            BackgroundRenderer.B = 0.863f;
            BackgroundRenderer.A = 1.0f;
            string texture;
            // Same sky, fog and light as the other outdoor stages.
            switch (Time)
            {
                case StageTime.Day:
                    texture = "stage/dormitory_area.tex";
                    SetStageFog(0.788f, 0.8f, 0.871f, 70);
                    SetCharacterFog(0.788f, 0.8f, 0.871f, 70);
                    SetStageAmbientColor(1f, 1f, 1f);
                    SetParticleAmbientColor(1f, 1f, 1f);
                    SetCharacterAmbientColor(1f, 1f, 1f);
                    SkyboxRenderer.SetTextures(Resources["skybox/fuyu_kumo_left.tex"],
                        Resources["skybox/fuyu_kumo_right.tex"], Resources["skybox/fuyu_kumo_up.tex"],
                        Resources["skybox/fuyu_kumo_down.tex"], Resources["skybox/fuyu_kumo_front.tex"],
                        Resources["skybox/fuyu_kumo_back.tex"]);
                    break;
                case StageTime.Afternoon:
                    texture = "stage/dormitory_area_evening.tex";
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
                    texture = "stage/dormitory_area_night.tex";
                    SetStageFog(0.09f, 0.141f, 0.196f, 90f);
                    SetCharacterFog(0.09f, 0.141f, 0.196f, 90f);
                    SetStageAmbientColor(1f, 1f, 1f);
                    SetParticleAmbientColor(0.545f, 0.571f, 0.598f);
                    SetCharacterAmbientColor(0.545f, 0.571f, 0.598f);
                    SkyboxRenderer.SetTextures(Resources["skybox/fuyu_kumo_night_left.tex"],
                        Resources["skybox/fuyu_kumo_night_right.tex"], Resources["skybox/fuyu_kumo_night_up.tex"],
                        Resources["skybox/fuyu_kumo_night_down.tex"], Resources["skybox/fuyu_kumo_night_front.tex"],
                        Resources["skybox/fuyu_kumo_night_back.tex"]);
                    break;
                default:
                    throw new InvalidOperationException();
            }
            Graphics.AddRenderer(SkyboxRenderer);

            // Floor and scenery read the same "dormitory_area" texture key.
            FloorRenderer.ClearModels();
            FloorRenderer.TextureDictionary["dormitory_area"] = Resources[texture];
            FloorRenderer.AttachModel(Resources["stage/dormitory_area_floor.sm"]);

            StageRenderer.ClearModels();
            StageRenderer.TextureDictionary["dormitory_area"] = Resources[texture];
            // Every model except the floor, the trees and the two genkan doors, which are attached
            // below.
            foreach (string model in GetRequiredResources().Where(r => r.EndsWith(".sm")))
            {
                if (model != "stage/dormitory_area_floor.sm" &&
                    model != "stage/dormitory_area_tree.sm" &&
                    model != "stage/dormitory_area_fusuma_1.sm" &&
                    model != "stage/dormitory_area_fusuma_2.sm")
                {
                    StageRenderer.AttachModel(Resources[model]);
                }
            }
            // One tree model drawn several times around the yard, each entry a row-major 4×4
            // transform (scale 0.2, the model's Z turned up, position in elements 3, 7 and 11).
            MultipleStaticRenderingEntry trees = StageRenderer.AttachMultipleModel(Resources["stage/dormitory_area_tree.sm"]);
            foreach (float[] p in new float[][] {
                new float[] { -24f, 18f }, new float[] { -16f, 18.5f }, new float[] { -10f, 18.5f },
                new float[] { -3f, 15f }, new float[] { 3f, 14f }, new float[] { 10f, 9f },
                new float[] { 11.5f, 1f }, new float[] { -16f, 2f }, new float[] { -24f, 6f } })
            {
                trees.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[]
                    {0.2f, 0f, 0f, p[0], 0f, 0f, 0.2f, 0.7f, 0f, -0.2f, 0f, p[1], 0f, 0f, 0f, 1f}, true));
            }

            CollisionWorld.ClearColliders();
            // The genkan doors stand in the gap of the dormitory's front wall at z ≈ -4.1, on two
            // rails 0.05 apart like the dormitory's own genkan.
            DormitoryGenkanL = Syouji.Create(this, Resources["stage/dormitory_area_fusuma_1.sm"],
                new CollisionRectangle(-7.5f, -4.075f, 0.9f, 0.05f, 0f, true), Syouji.SyoujiType.Genkan);
            DormitoryGenkanR = Syouji.Create(this, Resources["stage/dormitory_area_fusuma_2.sm"],
                new CollisionRectangle(-6.6f, -4.125f, 0.9f, 0.05f, 0f, true), Syouji.OpenLeft, Syouji.SyoujiType.Genkan);
            // Outline of the yard as flat x, z pairs, from the right end of the genkan round the
            // yard and the path to the forest in the west, back along the dormitory's front wall
            // and round the small genkan floor behind the doors.
            CollisionWorld.AddColliders(CollisionSegment.PolySegmentSolid(new float[] {
                -6.15f, -4.1f, -4.35f, -4.1f, -4.35f, -4.4f, 8f, -4.4f, 9.5f, 0f, 8f, 8f, 0f, 12f,
                -10f, 16f, -20f, 16f, -27f, 15.5f, -27f, 8.5f, -20f, 8.5f, -14f, 6f, -13.35f, 0f,
                -13.35f, -4.1f, -7.95f, -4.1f, -7.95f, -5.2f, -6.15f, -5.2f, -6.15f, -4.1f }));
            // Non-blocking exit zones: the genkan floor behind the doors, and the west end of the
            // path. Kaede arrives from either side just outside them.
            ToDormitoryCollider = CollisionWorld.AddCollider(new CollisionRectangle(-7.05f, -4.85f, 1.8f, 0.7f, 0, false));
            ToForestACollider = CollisionWorld.AddCollider(new CollisionRectangle(-26f, 12f, 2f, 7f, 0, false));

            if (SnowRenderer != null)
            {
                Graphics.RemoveRenderer(SnowRenderer);
            }
            SnowRenderer = Graphics.CreateParticleRenderer(ParticleType.Snow, Resources["effect/snow.tex"]);
            SnowRenderer.Priority = LayerPriority.SnowParticleRendererPriority;
            // 5 × 4 cells of 8 × 8 from (-28, -8), covering the yard and the path.
            SnowRenderer.SnowParametersArray = StageUtil.CreateSnowParametersArray(
                -28f, -8f, 8f, 8f, 5, 4);
            SnowRenderer.ParticleCount = 400;
            SnowRenderer.Time = 0f;
            SnowRenderer.Camera = CameraObject;
            Graphics.AddRenderer(SnowRenderer);

            OnMoveToDormitory = null;
            OnMoveToForestA = null;
            EffectSpeed = 1f;
        }

        public override void UpdateCommon()
        {
            base.UpdateCommon();
            foreach (var ch in Characters.Where(c => c.Visible))
            {
                ch.CurrentEnvironment = EnvironmentType.Snow;
            }
            SnowRenderer.Time += EffectSpeed / 60f;
        }

        /// <summary>
        /// The doors are updated before the camera and the exits, as in the other stages.
        /// </summary>
        public override void UpdateManual()
        {
            DormitoryGenkanL.UpdateManual();
            DormitoryGenkanR.UpdateManual();
            // The camera follows the player from 7 units toward +Z and 4 up, looking at the
            // dormitory side of the yard.
            FieldCamera.LookAtX = Kaede.PositionX;
            FieldCamera.LookAtY = 0.8f;
            FieldCamera.LookAtZ = Kaede.PositionZ;
            FieldCamera.PositionX = Kaede.PositionX;
            FieldCamera.PositionY = 4.0f;
            FieldCamera.PositionZ = Kaede.PositionZ + 7.0f;
            FieldCamera.Near = 0.1f;
            FieldCamera.Far = 100.0f;
            FieldCamera.FOV = (float)Math.PI * 0.35f;
            SetCamera(FieldCamera, 1.8f);
            // Each exit fires on every frame its zone reports the player in slot 0, until its
            // handler clears it or leaves the stage.
            if (OnMoveToDormitory != null && ToDormitoryCollider.Collision[0])
            {
                OnMoveToDormitory();
            }
            if (OnMoveToForestA != null && ToForestACollider.Collision[0])
            {
                OnMoveToForestA();
            }
        }

        public override Syouji GetSyoujiByName(string name)
        {
            // Name matching ignores case; any other name throws.
            switch (name.ToLower())
            {
                case "dormitorygenkanl":
                    return DormitoryGenkanL;
                case "dormitorygenkanr":
                    return DormitoryGenkanR;
                default:
                    throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// This stage exposes no named nodes.
        /// </summary>
        public override StaticRenderingEntry GetNodeByName(string name)
        {
            return null;
        }

        public override void ResetState()
        {
            DormitoryGenkanL.Reset();
            DormitoryGenkanR.Reset();
        }

        public override void ExitArea()
        {
        }
    }
}
