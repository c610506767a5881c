/*
 * Base for each playable area: it owns a rendering camera, a collision world and a set of
 * renderers, and leaves the area's content, resources, nodes and update logic to subclasses. The
 * constructor registers each character's primary collider with the collision world under the
 * character's type. CreateObjects builds the shared renderers and DeleteObjects removes them
 * again, null-checking each one so it can run on a partly built or already cleared stage.
 * UpdateCommon solves collisions and writes the solved positions back onto visible characters. The
 * fog and ambient setters call static renderer methods, so they set values for a whole renderer
 * type rather than for this stage's renderers alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mikostory2.GameObjects.Characters;
using Mikostory2.Tasks.Game;
using Mirai.Common.Graphics;
using Mirai.Common.Physics;
using SharpDX;
using Color = System.Drawing.Color;
using Point = System.Drawing.Point;

namespace Mikostory2.GameObjects.Stages {
    public abstract class Stage : GameObject {
        // Effect Count
        public const int FloorEffectCount = 10;
        private const float ManualBeginFadeInDuration = 1.2f;

        // Type
        public readonly StageType Type;

        // Currently loaded time
        public StageTime Time { get; set; }

        // Whether this stage is an indoor stage
        public abstract bool IsIndoors { get; }

        // Default bgms
        public abstract string DefaultBGMFileDay { get; }
        public abstract string DefaultBGMFileAfternoon { get; }
        public abstract string DefaultBGMFileNight { get; }

        // Default bgfx
        public abstract string DefaultBGFXFileDay { get; }
        public abstract string DefaultBGFXFileAfternoon { get; }
        public abstract string DefaultBGFXFileNight { get; }

        // Stage rendering components
        public CurtainRenderer BackgroundRenderer { get; protected set; }
        public StaticRenderer FloorRenderer { get; protected set; }
        public StaticRenderer StageRenderer { get; protected set; }
        public SkyboxRenderer SkyboxRenderer { get; protected set; }
        public ParticleRenderer SnowRenderer { get; protected set; }
        public ParticleRenderer LightRenderer { get; protected set; }
        public ParticleRenderer SteamRenderer { get; protected set; }
        public CurtainRenderer CurtainEffectRenderer { get; protected set; }
        public EffectRenderer FloorEffectRenderer { get; protected set; }
        public EffectEntry[] FloorEffect { get; set; }

        // Camera for rendering anything in this stage except the text
        public Camera RenderingCamera { get; private set;  }

        // Collision checker
        public CollisionWorld CollisionWorld { get; private set; }

        // The effect speed
        public float EffectSpeed { get; set; }

        // Constructor
        public Stage(GameTask task, StageType type) : base(task) {
            // The rendering camera is created here and is kept apart from the shared CameraObject,
            // which CreateObjects hands to the floor, stage and skybox renderers.
            this.RenderingCamera = new Camera();
            this.Type = type;
            // The loop below indexes PrimaryColliderEntries by each character's type value, so
            // that value must stay below the CharacterType.Max passed here.
            CollisionWorld = new CollisionWorld(3, (int)CharacterType.Max);

            // Add characters to be collided to CollisionWorld
            foreach (Character chara in this.Characters) {
                // Slots are keyed by type alone, so two characters of the same type would share
                // one slot, and the one later in Characters would win.
                this.CollisionWorld.PrimaryColliderEntries[(int)chara.Type] = chara.PrimaryColliderEntry;
            }
        }

        // Create objects
        public void CreateObjects() {

            // Background renderer
            this.BackgroundRenderer = this.Graphics.CreateCurtainRenderer();
            // The background renderer gets no camera, unlike the floor, stage and skybox
            // renderers.
            this.BackgroundRenderer.Priority = LayerPriority.BackgroundRendererPriority;
            this.Graphics.AddRenderer(this.BackgroundRenderer);

            // Stage renderers
            this.FloorRenderer = this.Graphics.CreateStaticRenderer();
            // The floor and stage renderers follow the shared camera object, not this stage's
            // RenderingCamera.
            this.FloorRenderer.Camera = CameraObject;
            this.FloorRenderer.Priority = LayerPriority.FloorRendererPriority;
            this.Graphics.AddRenderer(this.FloorRenderer);

            this.StageRenderer = this.Graphics.CreateStaticRenderer();
            this.StageRenderer.Camera = CameraObject;
            this.StageRenderer.Priority = LayerPriority.StageRendererPriority;
            this.Graphics.AddRenderer(this.StageRenderer);

            // The skybox renderer is given a camera and a priority but is not passed to
            // AddRenderer in this method; DeleteObjects still removes it.
            this.SkyboxRenderer = this.Graphics.CreateSkyboxRenderer();
            this.SkyboxRenderer.Camera = CameraObject;
            this.SkyboxRenderer.Priority = LayerPriority.SkyboxRendererPriority;

            // Curtain Effect renderer
            this.CurtainEffectRenderer = this.Graphics.CreateCurtainRenderer();
            this.CurtainEffectRenderer.Priority = LayerPriority.CurtainEffectRenderer;
            // The curtain effect starts disabled, so it draws nothing until Enabled is set.
            this.CurtainEffectRenderer.Enabled = false;
            this.Graphics.AddRenderer(this.CurtainEffectRenderer);
        }

        // Delete objects
        public void DeleteObjects() {

            // Background renderer
            if (this.BackgroundRenderer != null) {
                // Each renderer is removed from Graphics and then its property is cleared, so a
                // second call finds only nulls and does nothing. The snow, light, steam and
                // floor-effect renderers are not created in this class, so they are removed only
                // if something else has set them.
                this.Graphics.RemoveRenderer(this.BackgroundRenderer);
                this.BackgroundRenderer = null;
            }

            // Skybox
            if (this.SkyboxRenderer != null) {
                this.Graphics.RemoveRenderer(this.SkyboxRenderer);
                this.SkyboxRenderer = null;
            }

            // Floor
            if (this.FloorRenderer != null) {
                this.Graphics.RemoveRenderer(this.FloorRenderer);
                this.FloorRenderer = null;
            }

            // Stage
            if (this.StageRenderer != null) {
                this.Graphics.RemoveRenderer(this.StageRenderer);
                this.StageRenderer = null;
            }

            // Snow
            if (this.SnowRenderer != null) {
                this.Graphics.RemoveRenderer(this.SnowRenderer);
                this.SnowRenderer = null;
            }

            // Light
            if (this.LightRenderer != null) {
                this.Graphics.RemoveRenderer(this.LightRenderer);
                this.LightRenderer = null;
            }

            // Steam
            if (this.SteamRenderer != null) {
                this.Graphics.RemoveRenderer(this.SteamRenderer);
                this.SteamRenderer = null;
            }

            // Curtain Effect
            if (this.CurtainEffectRenderer != null) {
                this.Graphics.RemoveRenderer(this.CurtainEffectRenderer);
                this.CurtainEffectRenderer = null;
            }

            // Floor effect
            if (this.FloorEffectRenderer != null) {
                this.Graphics.RemoveRenderer(this.FloorEffectRenderer);
                this.FloorEffectRenderer = null;
            }
        }
        
        // Get required resource names
        public abstract List<string> GetRequiredResources();

        // Reset with time
        public abstract void ResetObjects();
        /// <summary>
        /// An override that doesn't call this base method skips collision solving for the stage.
        /// </summary>
        public virtual void UpdateCommon() {

            // Collision
            SolveCollisions();
        }
        public abstract void UpdateManual();

        // Solve Collision
        public void SolveCollisions() {

            // Solve
            this.CollisionWorld.Solve(0);

            // Update each character collider
            foreach (Character chara in this.Characters.Where(c => c.Visible)) {
                // Only visible characters take the solved position; hidden ones keep their old
                // position even though their colliders stay registered. Only X and Z are copied
                // back from the circle, so PositionY is never changed here.
                CollisionCircle collider = chara.PrimaryColliderEntry.MainCollider;
                chara.PositionX = collider.X;
                chara.PositionZ = collider.Z;
            }
        }

        // Syouji things
        public abstract Syouji GetSyoujiByName(string name);
        
        // Get node rendering entry
        public abstract StaticRenderingEntry GetNodeByName(string name);

        // Stage setter
        public void SetStageFog(float r, float g, float b, float k) {
            // These calls go to static methods on the renderer types, so the last call wins for
            // each type. Stage fog covers effect, particle and static renderers, while character
            // fog covers only skeleton renderers.
            EffectRenderer.SetFog(r, g, b, k);
            ParticleRenderer.SetFog(r, g, b, k);
            StaticRenderer.SetFog(r, g, b, k);
        }
        public void SetCharacterFog(float r, float g, float b, float k) {
            SkeletonRenderer.SetFog(r, g, b, k);
        }
        public void SetStageAmbientColor(float r, float g, float b) {
            // Stage ambient changes only static renderers; particle ambient covers effect and
            // particle renderers, and character ambient covers skeleton renderers.
            StaticRenderer.SetAmbient(r, g, b);
        }
        public void SetParticleAmbientColor(float r, float g, float b) {
            EffectRenderer.SetAmbient(r, g, b);
            ParticleRenderer.SetAmbient(r, g, b);
        }
        public void SetCharacterAmbientColor(float r, float g, float b) {
            SkeletonRenderer.SetAmbient(r, g, b);
        }
        public void SetNodeVisibility(string name, bool visible) {
            // GetNodeByName has to find the node: a null result throws here, and likewise in the
            // position and rotation setters below.
            GetNodeByName(name).Visible = visible;
        }
        public void SetNodePosition(string name, float x, float z, float y) {
            StaticRenderingEntry node = GetNodeByName(name);
            // Arguments arrive in x, z, y order, matching the rest of the stage and audio APIs.
            node.PositionX = x;
            node.PositionZ = z;
            node.PositionY = y;
        }
        public void SetNodeRotation(string name, float theta) {
            StaticRenderingEntry node = GetNodeByName(name);
            node.Rotation = theta;
        }

        // Reset stage state
        public abstract void ResetState();

        // Exit area
        public abstract void ExitArea();
    }
}
