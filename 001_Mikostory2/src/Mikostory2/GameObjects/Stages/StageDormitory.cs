/*
 * Builds and runs the dormitory stage. It lists the model, texture and sound files to load,
 * choosing the main texture by the stage's time of day. ResetObjects then attaches the models to
 * the floor and stage renderers, creates the twenty-two sliding doors, adds furniture colliders
 * and non-blocking zone rectangles, and places four fixed cameras. Each frame, UpdateCommon reads
 * the zones' per-character Collision flags to set every visible character's floor surface and the
 * current room, and UpdateManual advances the doors, switches cameras and fires the exit callback.
 * ResetObjects must run before the updates, ResetState or the lookups, because it assigns every
 * door, collider and entry they use.
 */
using Mirai.Common.Graphics;
using Mirai.Common.Physics;
using Mikostory2.GameObjects.Characters;
using Mikostory2.Tasks.Game;
using System;
using System.Collections.Generic;
using System.Linq;
namespace Mikostory2.GameObjects.Stages
{
    /// <summary>
    /// Fills in the Stage overrides for the dormitory. Only the texture choice varies with the time
    /// of day, since the music and background-effect properties return one file for Day, Afternoon
    /// and Night alike.
    /// </summary>
    public class StageDormitory : Stage
    {
        /// <summary>
        /// Values that CurrentRoom can take. UpdateCommon picks one each frame from the zone
        /// rectangles and falls back to Doma when no other zone matches.
        /// </summary>
        public enum RoomType
        {
            Ima,
            Doma,
            Engawa,
            ZashikiL,
            ZashikiR
        }
        /// <summary>
        /// Set only by UpdateCommon, from the Collision flags at index 0. Before the first update
        /// it holds the enum's default value, Ima.
        /// </summary>
        public RoomType CurrentRoom { get; private set; }
        /// <summary>
        /// Entries kept so that GetNodeByName can hand them out and ResetState can restore their
        /// visibility. ResetObjects assigns them, and they are null until it runs.
        /// </summary>
        private StaticRenderingEntry RoomShelfEntry { get; set; }
        private StaticRenderingEntry RoomCakeEntry { get; set; }
        private StaticRenderingEntry Cup1Entry { get; set; }
        private StaticRenderingEntry Cup2Entry { get; set; }
        private StaticRenderingEntry Cup3Entry { get; set; }
        private StaticRenderingEntry Cup4Entry { get; set; }
        /// <summary>
        /// Doors are public so other code can reach them directly. Each is created in ResetObjects
        /// with its own model and rectangle, advanced in UpdateManual, returned by GetSyoujiByName
        /// and reset in ResetState, so a new door must be added in all four places.
        /// </summary>
        public Syouji OshiireFusumaL;
        public Syouji OshiireFusumaC;
        public Syouji OshiireFusumaR;
        public Syouji GenkanL;
        public Syouji GenkanR;
        public Syouji ImaSyoujiLL;
        public Syouji ImaSyoujiCL;
        public Syouji ImaSyoujiCR;
        public Syouji ImaSyoujiRR;
        public Syouji EngawaSyoujiLL;
        public Syouji EngawaSyoujiCL;
        public Syouji EngawaSyoujiCR;
        public Syouji EngawaSyoujiRR;
        public Syouji ZashikiLSyoujiL;
        public Syouji ZashikiLSyoujiC;
        public Syouji ZashikiLSyoujiR;
        public Syouji ZashikiRSyoujiL;
        public Syouji ZashikiRSyoujiC;
        public Syouji ZashikiRSyoujiR;
        public Syouji InnerSyoujiL;
        public Syouji InnerSyoujiC;
        public Syouji InnerSyoujiR;
        /// <summary>
        /// Zone rectangles, each built with false as its last argument. This class reads only their
        /// Collision arrays, which are indexed by a character's Type cast to int.
        /// </summary>
        private CollisionShape DomaWoodCollider;
        private CollisionShape DomaDirtCollider;
        private CollisionShape ImaCollider;
        private CollisionShape ZashikiLCollider;
        private CollisionShape ZashikiRCollider;
        private CollisionShape EngawaCollider;
        private CollisionShape OshiireCollider;
        private CollisionShape ToDormitoryAreaCollider;
        /// <summary>
        /// Cameras are created once in the constructor and repositioned on every ResetObjects call,
        /// so a change made to them elsewhere lasts only until the next reset.
        /// </summary>
        private Camera DomaCamera;
        private Camera ImaCamera;
        private Camera ZashikiLCamera;
        private Camera ZashikiRCamera;
        public Action OnMoveToDormitoryArea { get; set; }
        public override bool IsIndoors
        {
            get { return true; }
        }
        /// <summary>
        /// All three music properties return the same file, so the music does not change with the
        /// time of day. The background-effect properties below behave the same way.
        /// </summary>
        public override string DefaultBGMFileDay
        {
            get { return "bgm/bgm_dorm.bgm"; }
        }
        public override string DefaultBGMFileAfternoon
        {
            get { return "bgm/bgm_dorm.bgm"; }
        }
        public override string DefaultBGMFileNight
        {
            get { return "bgm/bgm_dorm.bgm"; }
        }
        public override string DefaultBGFXFileDay
        {
            get { return "bgfx/bgfx_inside_01.bfx"; }
        }
        public override string DefaultBGFXFileAfternoon
        {
            get { return "bgfx/bgfx_inside_01.bfx"; }
        }
        public override string DefaultBGFXFileNight
        {
            get { return "bgfx/bgfx_inside_01.bfx"; }
        }
        /// <summary>
        /// Passes StageType.Dormitory to the base stage and allocates the four cameras. Their
        /// positions are left for ResetObjects to fill in.
        /// </summary>
        public StageDormitory(GameTask task) : 
                base(task, StageType.Dormitory)
        {
            DomaCamera = new Camera();
            ImaCamera = new Camera();
            ZashikiLCamera = new Camera();
            ZashikiRCamera = new Camera();
        }
        /// <summary>
        /// Builds a fresh list on every call: first the fixed models and sounds, then the two stage
        /// textures for the current Time, then the character texture shared by all times.
        /// ResetObjects reads these same keys out of Resources, so a file added or renamed here
        /// must be spelled identically there, including the capitalised Dormitory_ names.
        /// </summary>
        public override List<string> GetRequiredResources()
        {
            List<string> r = new List<string>();
            r.Add("stage/dormitory_floor.sm");
            r.Add("stage/dormitory_fusuma001.sm");
            r.Add("stage/dormitory_fusuma002.sm");
            r.Add("stage/dormitory_fusuma003.sm");
            r.Add("stage/dormitory_fusuma004.sm");
            r.Add("stage/dormitory_fusuma005.sm");
            r.Add("stage/dormitory_komono_book.sm");
            r.Add("stage/dormitory_komono_console.sm");
            r.Add("stage/dormitory_komono_controller.sm");
            r.Add("stage/dormitory_komono_cushion.sm");
            r.Add("stage/dormitory_komono_cushion003.sm");
            r.Add("stage/dormitory_komono_cushion004.sm");
            r.Add("stage/dormitory_komono_cushion005.sm");
            r.Add("stage/dormitory_komono_cushion006.sm");
            r.Add("stage/dormitory_komono_cushion007.sm");
            r.Add("stage/dormitory_komono_cushion02.sm");
            r.Add("stage/dormitory_komono_cushion_ncl1_1.sm");
            r.Add("stage/dormitory_komono_fridge.sm");
            r.Add("stage/dormitory_komono_futon01.sm");
            r.Add("stage/dormitory_komono_futon02.sm");
            r.Add("stage/dormitory_komono_futon_stack01.sm");
            r.Add("stage/dormitory_komono_futon_stack02.sm");
            r.Add("stage/dormitory_komono_games.sm");
            r.Add("stage/dormitory_komono_kitchen.sm");
            r.Add("stage/dormitory_komono_mikan.sm");
            r.Add("stage/dormitory_komono_pillow_stack.sm");
            r.Add("stage/dormitory_komono_shelf01.sm");
            r.Add("stage/dormitory_komono_shelf02.sm");
            r.Add("stage/dormitory_komono_table01.sm");
            r.Add("stage/dormitory_komono_table02.sm");
            r.Add("stage/dormitory_outside.sm");
            r.Add("stage/dormitory_syouji001.sm");
            r.Add("stage/dormitory_syouji002.sm");
            r.Add("stage/dormitory_syouji003.sm");
            r.Add("stage/dormitory_syouji004.sm");
            r.Add("stage/dormitory_syouji005.sm");
            r.Add("stage/dormitory_syouji006.sm");
            r.Add("stage/dormitory_syouji007.sm");
            r.Add("stage/dormitory_syouji008.sm");
            r.Add("stage/dormitory_syouji009.sm");
            r.Add("stage/dormitory_syouji010.sm");
            r.Add("stage/dormitory_syouji011.sm");
            r.Add("stage/dormitory_syouji012.sm");
            r.Add("stage/dormitory_syouji013.sm");
            r.Add("stage/dormitory_syouji014.sm");
            r.Add("stage/dormitory_syouji015.sm");
            r.Add("stage/dormitory_syouji016.sm");
            r.Add("stage/dormitory_syouji017.sm");
            r.Add("stage/dormitory_wall.sm");
            r.Add("stage/Dormitory_komono_TV.sm");
            r.Add("stage/Dormitory_komono_TVscreen.sm");
            r.Add("stage/dormitory_komono_cake.sm");
            r.Add("stage/Dormitory_komono_kotatsu.sm");
            r.Add("stage/dormitory_komono_cup_table_1.sm");
            r.Add("stage/dormitory_komono_cup_table_2.sm");
            r.Add("stage/dormitory_komono_cup_table_3.sm");
            r.Add("stage/dormitory_komono_cup_table_4.sm");
            // These sounds are listed for loading, but nothing in this class plays them directly.
            // Their names match the door types and the Snow, Tatami, Wood and Dirt surfaces that
            // UpdateCommon assigns.
            r.Add("sfx/syouji_open.sfx");
            r.Add("sfx/syouji_close.sfx");
            r.Add("sfx/genkan_open.sfx");
            r.Add("sfx/genkan_close.sfx");
            r.Add("sfx/foot_snow.sfx");
            r.Add("sfx/foot_tatami.sfx");
            r.Add("sfx/foot_wood.sfx");
            r.Add("sfx/foot_dirt.sfx");
            // Only the main dormitory texture varies with Time. For example, Afternoon adds
            // dormitory_evening.tex plus the shared dormitory_komono.tex. Any other StageTime
            // value throws, so this switch and the two in ResetObjects must gain a new case
            // together.
            switch (Time)
            {
            case StageTime.Day:
                r.Add("stage/dormitory.tex");
                r.Add("stage/dormitory_komono.tex");
                break;
            case StageTime.Afternoon:
                r.Add("stage/dormitory_evening.tex");
                r.Add("stage/dormitory_komono.tex");
                break;
            case StageTime.Night:
                r.Add("stage/dormitory_night.tex");
                r.Add("stage/dormitory_komono.tex");
                break;
            default:
                throw new InvalidOperationException();
            }
            r.Add("character/character_komono.tex");
            return r;
        }
        /// <summary>
        /// Rebuilds the whole stage from loaded resources and may be called repeatedly. It clears
        /// floor models, stage models and colliders before attaching new ones, so nothing from an
        /// earlier call is left behind. Every Resources lookup here expects a key that
        /// GetRequiredResources listed.
        /// </summary>
        public override void ResetObjects()
        {
            // Sets an opaque black background. The fog and ambient calls below pass identical
            // values for the stage and for the characters.
            BackgroundRenderer.R = 0f;
            BackgroundRenderer.G = 0f;
            BackgroundRenderer.B = 0f;
            BackgroundRenderer.A = 1f;
            SetStageFog(0.0f, 0.0f, 0.0f, 10000.0f);
            SetCharacterFog(0.0f, 0.0f, 0.0f, 10000.0f);
            SetStageAmbientColor(1.0f, 1.0f, 1.0f);
            SetCharacterAmbientColor(1.0f, 1.0f, 1.0f);
            // The floor renderer receives only the floor model and the time-of-day texture,
            // registered under the key dormitory.
            FloorRenderer.ClearModels();
            switch (Time)
            {
            case StageTime.Day:
                FloorRenderer.TextureDictionary["dormitory"] = Resources["stage/dormitory.tex"];
                break;
            case StageTime.Afternoon:
                FloorRenderer.TextureDictionary["dormitory"] = Resources["stage/dormitory_evening.tex"];
                break;
            case StageTime.Night:
                FloorRenderer.TextureDictionary["dormitory"] = Resources["stage/dormitory_night.tex"];
                break;
            default:
                throw new InvalidOperationException();
            }
            FloorRenderer.AttachModel(Resources["stage/dormitory_floor.sm"]);
            // The stage models below look up three texture keys. The dormitory key varies with
            // Time, while dormitory_komono and character_komono are the same file at every time.
            StageRenderer.ClearModels();
            switch (Time)
            {
            case StageTime.Day:
                StageRenderer.TextureDictionary["dormitory"] = Resources["stage/dormitory.tex"];
                StageRenderer.TextureDictionary["dormitory_komono"] = Resources["stage/dormitory_komono.tex"];
                break;
            case StageTime.Afternoon:
                StageRenderer.TextureDictionary["dormitory"] = Resources["stage/dormitory_evening.tex"];
                StageRenderer.TextureDictionary["dormitory_komono"] = Resources["stage/dormitory_komono.tex"];
                break;
            case StageTime.Night:
                StageRenderer.TextureDictionary["dormitory"] = Resources["stage/dormitory_night.tex"];
                StageRenderer.TextureDictionary["dormitory_komono"] = Resources["stage/dormitory_komono.tex"];
                break;
            default:
                throw new InvalidOperationException();
            }
            // The character texture is registered on the stage renderer, not the floor renderer,
            // so stage models can use it alongside the two dormitory textures.
            StageRenderer.TextureDictionary["character_komono"] = Resources["character/character_komono.tex"];
            StageRenderer.AttachModel(Resources["stage/dormitory_wall.sm"]);
            StageRenderer.AttachModel(Resources["stage/dormitory_outside.sm"]);
            StageRenderer.AttachModel(Resources["stage/dormitory_komono_book.sm"]);
            StageRenderer.AttachModel(Resources["stage/dormitory_komono_console.sm"]);
            StageRenderer.AttachModel(Resources["stage/dormitory_komono_controller.sm"]);
            StageRenderer.AttachModel(Resources["stage/dormitory_komono_cushion.sm"]);
            StageRenderer.AttachModel(Resources["stage/dormitory_komono_cushion003.sm"]);
            StageRenderer.AttachModel(Resources["stage/dormitory_komono_cushion004.sm"]);
            StageRenderer.AttachModel(Resources["stage/dormitory_komono_cushion005.sm"]);
            StageRenderer.AttachModel(Resources["stage/dormitory_komono_cushion006.sm"]);
            StageRenderer.AttachModel(Resources["stage/dormitory_komono_cushion007.sm"]);
            StageRenderer.AttachModel(Resources["stage/dormitory_komono_cushion02.sm"]);
            StageRenderer.AttachModel(Resources["stage/dormitory_komono_cushion_ncl1_1.sm"]);
            StageRenderer.AttachModel(Resources["stage/dormitory_komono_fridge.sm"]);
            StageRenderer.AttachModel(Resources["stage/dormitory_komono_futon01.sm"]);
            StageRenderer.AttachModel(Resources["stage/dormitory_komono_futon02.sm"]);
            StageRenderer.AttachModel(Resources["stage/dormitory_komono_futon_stack01.sm"]);
            StageRenderer.AttachModel(Resources["stage/dormitory_komono_futon_stack02.sm"]);
            StageRenderer.AttachModel(Resources["stage/dormitory_komono_games.sm"]);
            StageRenderer.AttachModel(Resources["stage/dormitory_komono_kitchen.sm"]);
            StageRenderer.AttachModel(Resources["stage/dormitory_komono_mikan.sm"]);
            StageRenderer.AttachModel(Resources["stage/dormitory_komono_pillow_stack.sm"]);
            StageRenderer.AttachModel(Resources["stage/dormitory_komono_shelf01.sm"]);
            // Only the shelf, cake and cup entries are kept. The return value of AttachModel is
            // discarded for every other model, so those models cannot be reached later through
            // GetNodeByName.
            RoomShelfEntry = StageRenderer.AttachModel(Resources["stage/dormitory_komono_shelf02.sm"]);
            RoomCakeEntry = StageRenderer.AttachModel(Resources["stage/dormitory_komono_cake.sm"]);
            StageRenderer.AttachModel(Resources["stage/dormitory_komono_table01.sm"]);
            StageRenderer.AttachModel(Resources["stage/dormitory_komono_table02.sm"]);
            StageRenderer.AttachModel(Resources["stage/Dormitory_komono_TV.sm"]);
            StageRenderer.AttachModel(Resources["stage/Dormitory_komono_TVscreen.sm"]);
            StageRenderer.AttachModel(Resources["stage/Dormitory_komono_kotatsu.sm"]);
            // The cake and the four cups start hidden. ResetState repeats these settings and also
            // sets the shelf visible, which this method never assigns.
            RoomCakeEntry.Visible = false;
            Cup1Entry = StageRenderer.AttachModel(Resources["stage/dormitory_komono_cup_table_1.sm"]);
            Cup2Entry = StageRenderer.AttachModel(Resources["stage/dormitory_komono_cup_table_2.sm"]);
            Cup3Entry = StageRenderer.AttachModel(Resources["stage/dormitory_komono_cup_table_3.sm"]);
            Cup4Entry = StageRenderer.AttachModel(Resources["stage/dormitory_komono_cup_table_4.sm"]);
            Cup1Entry.Visible = false;
            Cup2Entry.Visible = false;
            Cup3Entry.Visible = false;
            Cup4Entry.Visible = false;
            // Clearing here, before the doors, walls, furniture and zones are set up, stops
            // colliders from an earlier ResetObjects call from piling up.
            CollisionWorld.ClearColliders();
            // Each door gets its model, a thin rectangle and, for most doors, an opening
            // direction. Doors opening up or down get a 0.05 by 0.9 rectangle, and the left and
            // right ones get 0.9 by 0.05. Neighbours in a row are offset by 0.05 across the row;
            // here the x values run -3.825, -3.775, -3.825.
            OshiireFusumaR = Syouji.Create(this, Resources["stage/dormitory_fusuma001.sm"], new CollisionRectangle(-3.825f, -2.65f, 0.05f, 0.9f, 0f, true), Syouji.OpenDown, Syouji.SyoujiType.Syouji);
            OshiireFusumaC = Syouji.Create(this, Resources["stage/dormitory_fusuma002.sm"], new CollisionRectangle(-3.775f, -1.75f, 0.05f, 0.9f, 0f, true), Syouji.OpenUp, Syouji.SyoujiType.Syouji);
            OshiireFusumaL = Syouji.Create(this, Resources["stage/dormitory_fusuma003.sm"], new CollisionRectangle(-3.825f, -0.85f, 0.05f, 0.9f, 0f, true), Syouji.OpenUp, Syouji.SyoujiType.Syouji);
            // GenkanR is the only door created with the overload that takes no opening direction.
            // Its neighbour GenkanL is the door that UpdateManual disables when the exit fires.
            GenkanR = Syouji.Create(this, Resources["stage/dormitory_fusuma004.sm"], new CollisionRectangle(1.35f, 3.225f, 0.9f, 0.05f, 0f, true), Syouji.SyoujiType.Genkan);
            GenkanL = Syouji.Create(this, Resources["stage/dormitory_fusuma005.sm"], new CollisionRectangle(2.25f, 3.275f, 0.9f, 0.05f, 0f, true), Syouji.OpenLeft, Syouji.SyoujiType.Genkan);
            ZashikiRSyoujiR = Syouji.Create(this, Resources["stage/dormitory_syouji001.sm"], new CollisionRectangle(1.35f, -0.425f, 0.9f, 0.05f, 0f, true), Syouji.OpenLeft, Syouji.SyoujiType.Syouji);
            ZashikiRSyoujiC = Syouji.Create(this, Resources["stage/dormitory_syouji002.sm"], new CollisionRectangle(0.45f, -0.375f, 0.9f, 0.05f, 0f, true), Syouji.OpenRight, Syouji.SyoujiType.Syouji);
            ZashikiRSyoujiL = Syouji.Create(this, Resources["stage/dormitory_syouji003.sm"], new CollisionRectangle(-0.45f, -0.425f, 0.9f, 0.05f, 0f, true), Syouji.OpenRight, Syouji.SyoujiType.Syouji);
            InnerSyoujiR = Syouji.Create(this, Resources["stage/dormitory_syouji004.sm"], new CollisionRectangle(-0.875f, -2.65f, 0.05f, 0.9f, 0f, true), Syouji.OpenDown, Syouji.SyoujiType.Syouji);
            InnerSyoujiC = Syouji.Create(this, Resources["stage/dormitory_syouji005.sm"], new CollisionRectangle(-0.825f, -1.75f, 0.05f, 0.9f, 0f, true), Syouji.OpenUp, Syouji.SyoujiType.Syouji);
            InnerSyoujiL = Syouji.Create(this, Resources["stage/dormitory_syouji006.sm"], new CollisionRectangle(-0.875f, -0.85f, 0.05f, 0.9f, 0f, true), Syouji.OpenUp, Syouji.SyoujiType.Syouji);
            ZashikiLSyoujiR = Syouji.Create(this, Resources["stage/dormitory_syouji007.sm"], new CollisionRectangle(-1.35f, -0.425f, 0.9f, 0.05f, 0f, true), Syouji.OpenLeft, Syouji.SyoujiType.Syouji);
            ZashikiLSyoujiC = Syouji.Create(this, Resources["stage/dormitory_syouji008.sm"], new CollisionRectangle(-2.25f, -0.375f, 0.9f, 0.05f, 0f, true), Syouji.OpenRight, Syouji.SyoujiType.Syouji);
            ZashikiLSyoujiL = Syouji.Create(this, Resources["stage/dormitory_syouji009.sm"], new CollisionRectangle(-3.15f, -0.425f, 0.9f, 0.05f, 0f, true), Syouji.OpenRight, Syouji.SyoujiType.Syouji);
            EngawaSyoujiRR = Syouji.Create(this, Resources["stage/dormitory_syouji010.sm"], new CollisionRectangle(-4.05f, 3.225f, 0.9f, 0.05f, 0f, true), Syouji.OpenRight, Syouji.SyoujiType.Syouji);
            EngawaSyoujiCR = Syouji.Create(this, Resources["stage/dormitory_syouji011.sm"], new CollisionRectangle(-3.15f, 3.275f, 0.9f, 0.05f, 0f, true), Syouji.OpenLeft, Syouji.SyoujiType.Syouji);
            EngawaSyoujiCL = Syouji.Create(this, Resources["stage/dormitory_syouji012.sm"], new CollisionRectangle(-2.25f, 3.275f, 0.9f, 0.05f, 0f, true), Syouji.OpenRight, Syouji.SyoujiType.Syouji);
            EngawaSyoujiLL = Syouji.Create(this, Resources["stage/dormitory_syouji013.sm"], new CollisionRectangle(-1.35f, 3.225f, 0.9f, 0.05f, 0f, true), Syouji.OpenLeft, Syouji.SyoujiType.Syouji);
            ImaSyoujiLL = Syouji.Create(this, Resources["stage/dormitory_syouji014.sm"], new CollisionRectangle(-0.825f, 2.75f, 0.05f, 0.9f, 0f, true), Syouji.OpenUp, Syouji.SyoujiType.Syouji);
            ImaSyoujiCL = Syouji.Create(this, Resources["stage/dormitory_syouji015.sm"], new CollisionRectangle(-0.875f, 1.85f, 0.05f, 0.9f, 0f, true), Syouji.OpenDown, Syouji.SyoujiType.Syouji);
            ImaSyoujiCR = Syouji.Create(this, Resources["stage/dormitory_syouji016.sm"], new CollisionRectangle(-0.875f, 0.95f, 0.05f, 0.9f, 0f, true), Syouji.OpenUp, Syouji.SyoujiType.Syouji);
            ImaSyoujiRR = Syouji.Create(this, Resources["stage/dormitory_syouji017.sm"], new CollisionRectangle(-0.825f, 0.05f, 0.05f, 0.9f, 0f, true), Syouji.OpenDown, Syouji.SyoujiType.Syouji);
            // Furniture and wall shapes from here to the zone section all pass true as their last
            // argument. Unlike the zones, none of them is kept in a field.
            CollisionWorld.AddCollider(new CollisionRectangle(0.9f, 1.85f, 1.8f, 0.9f, 0.0f, true));
            // A single AddColliders call takes the whole outline that PolySegmentSolid builds from
            // this list of 24 values.
            CollisionWorld.AddColliders(CollisionSegment.PolySegmentSolid(new float[] { 2.7f, 3.25f, 2.7f, 3.2f, 4.5f, 3.2f, 4.5f, -2.2f, 4.5f, -2.2f, 1.8f, -2.2f, 1.8f, -3.1f, -4.5f, -3.1f, -4.5f, 4f, -0.9f, 4f, -0.9f, 3.2f, 0.9f, 3.2f }));
            CollisionWorld.AddCollider(new CollisionRectangle(-4.05f, -0.4f, 0.9f, 0.1f, 0.0f, true));
            CollisionWorld.AddCollider(new CollisionRectangle(1.85f, -1.275f, 0.1f, 1.85f, 0.0f, true));
            CollisionWorld.AddCollider(new CollisionRectangle(1.578f, -2.696f, 0.425f, 0.816f, 3.124f, true));
            CollisionWorld.AddCollider(new CollisionRectangle(-1.497f, -2.945f, 0.444f, 0.961f, 1.576f, true));
            CollisionWorld.AddCollider(new CollisionRectangle(-4.222f, -2.258f, 0.663f, 1.88f, 0.0f, true));
            CollisionWorld.AddCollider(new CollisionRectangle(-4.265f, -0.925f, 0.4f, 0.579f, 0.017f, true));
            CollisionWorld.AddCollider(new CollisionRectangle(-4.382f, -0.014f, 0.888f, 0.37f, 1.59f, true));
            CollisionWorld.AddCollider(new CollisionRectangle(-4.218f, 2.749f, 0.721f, 0.516f, 1.003f, true));
            CollisionWorld.AddCollider(new CollisionRectangle(-3.567f, 2.619f, 0.244f, 0.472f, -0.869f, true));
            CollisionWorld.AddCollider(new CollisionRectangle(-4.383f, 0.855f, 0.705f, 0.291f, 1.583f, true));
            // Circles take two coordinates and a size, with the same true flag as the rectangles
            // around them.
            CollisionWorld.AddCollider(new CollisionCircle(-3.35f, 2.406f, 0.1f, true));
            CollisionWorld.AddCollider(new CollisionRectangle(-2.361f, 1.842f, 1.076f, 1.077f, -0.012f, true));
            CollisionWorld.AddCollider(new CollisionRectangle(2.185f, -1.907f, 0.352f, 0.713f, 0.169f, true));
            CollisionWorld.AddCollider(new CollisionRectangle(4.031f, -0.779f, 1.196f, 0.607f, 1.62f, true));
            CollisionWorld.AddCollider(new CollisionRectangle(3.919f, 1.281f, 0.665f, 0.643f, 1.614f, true));
            CollisionWorld.AddCollider(new CollisionCircle(4.048f, -1.853f, 0.4f, true));
            CollisionWorld.AddCollider(new CollisionCircle(4.065f, 0.242f, 0.4f, true));
            CollisionWorld.AddCollider(new CollisionCircle(3.64f, -1.526f, 0.1f, true));
            CollisionWorld.AddCollider(DomaWoodCollider = new CollisionRectangle(0.55f, 1.4f, 2.0f, 2.7f, 0.0f, false));
            CollisionWorld.AddCollider(DomaDirtCollider = new CollisionRectangle(3.15f, 0.45f, 1.8f, 4.5f, 0.0f, false));
            CollisionWorld.AddCollider(ImaCollider = new CollisionRectangle(-2.7f, 1.4f, 2.7f, 2.7f, 0.0f, false));
            CollisionWorld.AddCollider(ZashikiLCollider = new CollisionRectangle(-2.35f, -1.75f, 2.0f, 1.8f, 0.0f, false));
            CollisionWorld.AddCollider(ZashikiRCollider = new CollisionRectangle(0.45f, -1.75f, 1.8f, 1.8f, 0.0f, false));
            CollisionWorld.AddCollider(OshiireCollider = new CollisionRectangle(-4.8f, -1.75f, 1.2f, 1.8f, 0.0f, false));
            CollisionWorld.AddCollider(EngawaCollider = new CollisionRectangle(-2.7f, 4.25f, 2.7f, 1.2f, 0.0f, false));
            CollisionWorld.AddCollider(ToDormitoryAreaCollider = new CollisionRectangle(2.25f, 5f, 4.9f, 2.9f, 0.0f, false));
            // Each camera aims at height 0 from a small offset off its own position. DomaCamera,
            // for example, sits at (1.6, 9.1, 2) and aims at (1.9, 0, 0.6).
            DomaCamera.PositionX = 1.6f;
            DomaCamera.PositionY = 9.1f;
            DomaCamera.PositionZ = 2;
            DomaCamera.LookAtX = DomaCamera.PositionX + 0.3f;
            DomaCamera.LookAtY = 0;
            DomaCamera.LookAtZ = DomaCamera.PositionZ - 1.4f;
            DomaCamera.Near = 0.3f;
            DomaCamera.Far = 100;
            // ImaCamera sits at (-2.6, 8.5, 2.8) and aims at (-2.8, 0, 1.6).
            ImaCamera.PositionX = -2.6f;
            ImaCamera.PositionY = 8.5f;
            ImaCamera.PositionZ = 2.8f;
            ImaCamera.LookAtX = ImaCamera.PositionX - 0.2f;
            ImaCamera.LookAtY = 0;
            ImaCamera.LookAtZ = ImaCamera.PositionZ - 1.2f;
            ImaCamera.Near = 0.3f;
            ImaCamera.Far = 100;
            // ZashikiLCamera sits at (-2.8, 8, -1.5) and aims at (-2.85, 0, -2.0).
            ZashikiLCamera.PositionX = -2.8f;
            ZashikiLCamera.PositionY = 8;
            ZashikiLCamera.PositionZ = -1.5f;
            ZashikiLCamera.LookAtX = ZashikiLCamera.PositionX - 0.05f;
            ZashikiLCamera.LookAtY = 0;
            ZashikiLCamera.LookAtZ = ZashikiLCamera.PositionZ - 0.5f;
            ZashikiLCamera.Near = 0.3f;
            ZashikiLCamera.Far = 100;
            // ZashikiRCamera sits at (0.45, 7.5, -0.9) and aims at (0.5, 0, -2.5). Like the other
            // three, it uses near 0.3 and far 100.
            ZashikiRCamera.PositionX = 0.45f;
            ZashikiRCamera.PositionY = 7.5f;
            ZashikiRCamera.PositionZ = -0.9f;
            ZashikiRCamera.LookAtX = ZashikiRCamera.PositionX + 0.05f;
            ZashikiRCamera.LookAtY = 0;
            ZashikiRCamera.LookAtZ = ZashikiRCamera.PositionZ - 1.6f;
            ZashikiRCamera.Near = 0.3f;
            ZashikiRCamera.Far = 100;
            // Clearing the callback here drops any handler set before the reset. EffectSpeed also
            // returns to 1 on every reset.
            OnMoveToDormitoryArea = null;
            EffectSpeed = 1f;
        }
        /// <summary>
        /// Calls the base update first, then uses the zone flags to set two things: each visible
        /// character's floor surface and the stage's current room.
        /// </summary>
        public override void UpdateCommon()
        {
            base.UpdateCommon();
            // Hidden characters are skipped and keep whatever surface they had before.
            foreach (Character c in Characters.Where(ch => ch.Visible))
            {
                // A character's Type, cast to int, is its slot in every collider's Collision
                // array.
                int i = (int)c.Type;
                // The checks run in a fixed order, so a character flagged in several zones gets
                // the first match: wood, then dirt, then tatami, then snow. A character in none of
                // the eight zones is not assigned a surface and keeps its previous value.
                if (DomaWoodCollider.Collision[i] || EngawaCollider.Collision[i] || OshiireCollider.Collision[i])
                {
                    c.CurrentEnvironment = EnvironmentType.Wood;
                }
                else if (DomaDirtCollider.Collision[i])
                {
                    c.CurrentEnvironment = EnvironmentType.Dirt;
                }
                else if (ImaCollider.Collision[i] || ZashikiLCollider.Collision[i] || ZashikiRCollider.Collision[i])
                {
                    c.CurrentEnvironment = EnvironmentType.Tatami;
                }
                else if (ToDormitoryAreaCollider.Collision[i])
                {
                    c.CurrentEnvironment = EnvironmentType.Snow;
                }
            }
            // The room follows slot 0 only. The Zashiki zones are tested before Ima and Engawa.
            // Anything else, including the Oshiire, both Doma zones, the exit zone or no zone at
            // all, counts as Doma.
            if (ZashikiLCollider.Collision[0])
            {
                CurrentRoom = RoomType.ZashikiL;
            }
            else if (ZashikiRCollider.Collision[0])
            {
                CurrentRoom = RoomType.ZashikiR;
            }
            else if (ImaCollider.Collision[0])
            {
                CurrentRoom = RoomType.Ima;
            }
            else if (EngawaCollider.Collision[0])
            {
                CurrentRoom = RoomType.Engawa;
            }
            else
            {
                CurrentRoom = RoomType.Doma;
            }
        }
        /// <summary>
        /// Advances all 22 doors, then chooses a camera and checks the exit, both from slot 0's
        /// zone flags.
        /// </summary>
        public override void UpdateManual()
        {
            OshiireFusumaR.UpdateManual();
            OshiireFusumaC.UpdateManual();
            OshiireFusumaL.UpdateManual();
            GenkanR.UpdateManual();
            GenkanL.UpdateManual();
            ZashikiRSyoujiR.UpdateManual();
            ZashikiRSyoujiC.UpdateManual();
            ZashikiRSyoujiL.UpdateManual();
            InnerSyoujiR.UpdateManual();
            InnerSyoujiC.UpdateManual();
            InnerSyoujiL.UpdateManual();
            ZashikiLSyoujiR.UpdateManual();
            ZashikiLSyoujiC.UpdateManual();
            ZashikiLSyoujiL.UpdateManual();
            EngawaSyoujiRR.UpdateManual();
            EngawaSyoujiCR.UpdateManual();
            EngawaSyoujiCL.UpdateManual();
            EngawaSyoujiLL.UpdateManual();
            ImaSyoujiLL.UpdateManual();
            ImaSyoujiCL.UpdateManual();
            ImaSyoujiCR.UpdateManual();
            ImaSyoujiRR.UpdateManual();
            // Camera priority differs from UpdateCommon, because the three Doma-side zones are
            // tested first here. In the Engawa or Oshiire zones, or in no zone, SetCamera is not
            // called this frame. Every switch passes 0.8f.
            if (DomaWoodCollider.Collision[0] || DomaDirtCollider.Collision[0] || ToDormitoryAreaCollider.Collision[0])
            {
                SetCamera(DomaCamera, 0.8f);
            }
            else if (ImaCollider.Collision[0])
            {
                SetCamera(ImaCamera, 0.8f);
            }
            else if (ZashikiLCollider.Collision[0])
            {
                SetCamera(ZashikiLCamera, 0.8f);
            }
            else if (ZashikiRCollider.Collision[0])
            {
                SetCamera(ZashikiRCamera, 0.8f);
            }
            // Fires on every UpdateManual call while a handler is set and slot 0 is in the exit
            // zone, not just on entry. Each time, GenkanL's SlideType is set to Disabled before
            // the handler runs.
            if (OnMoveToDormitoryArea != null && ToDormitoryAreaCollider.Collision[0])
            {
                GenkanL.SlideType = Syouji.SyoujiSlideType.Disabled;
                OnMoveToDormitoryArea();
            }
        }
        /// <summary>
        /// Matches the lower-cased name, so OshiireFusumaL and oshiirefusumal both work. An unknown
        /// name throws InvalidOperationException, a null name fails at ToLower, and every door is
        /// null before ResetObjects has run.
        /// </summary>
        public override Syouji GetSyoujiByName(string name)
        {
            switch (name.ToLower())
            {
            case "oshiirefusumal":
                return OshiireFusumaL;
            case "oshiirefusumac":
                return OshiireFusumaC;
            case "oshiirefusumar":
                return OshiireFusumaR;
            case "genkanl":
                return GenkanL;
            case "genkanr":
                return GenkanR;
            case "imasyoujill":
                return ImaSyoujiLL;
            case "imasyoujicl":
                return ImaSyoujiCL;
            case "imasyoujicr":
                return ImaSyoujiCR;
            case "imasyoujirr":
                return ImaSyoujiRR;
            case "engawasyoujill":
                return EngawaSyoujiLL;
            case "engawasyoujicl":
                return EngawaSyoujiCL;
            case "engawasyoujicr":
                return EngawaSyoujiCR;
            case "engawasyoujirr":
                return EngawaSyoujiRR;
            case "zashikilsyoujil":
                return ZashikiLSyoujiL;
            case "zashikilsyoujic":
                return ZashikiLSyoujiC;
            case "zashikilsyoujir":
                return ZashikiLSyoujiR;
            case "zashikirsyoujil":
                return ZashikiRSyoujiL;
            case "zashikirsyoujic":
                return ZashikiRSyoujiC;
            case "zashikirsyoujir":
                return ZashikiRSyoujiR;
            case "innersyoujil":
                return InnerSyoujiL;
            case "innersyoujic":
                return InnerSyoujiC;
            case "innersyoujir":
                return InnerSyoujiR;
            default:
                throw new InvalidOperationException();
            }
        }
        /// <summary>
        /// Uses the same lower-case matching as GetSyoujiByName, but an unknown name returns null
        /// instead of throwing. Only the six entries kept in ResetObjects can be found; for
        /// example, cup3 gives Cup3Entry.
        /// </summary>
        public override StaticRenderingEntry GetNodeByName(string name)
        {
            switch (name.ToLower())
            {
            case "roomshelf":
                return RoomShelfEntry;
            case "cake":
                return RoomCakeEntry;
            case "cup1":
                return Cup1Entry;
            case "cup2":
                return Cup2Entry;
            case "cup3":
                return Cup3Entry;
            case "cup4":
                return Cup4Entry;
            default:
                return null;
            }
        }
        /// <summary>
        /// Resets all 22 doors and restores the props' starting visibility, with the shelf shown
        /// and the cake and cups hidden. It does not rebuild models or colliders as ResetObjects
        /// does, and calling it before ResetObjects fails on the null fields.
        /// </summary>
        public override void ResetState()
        {
            OshiireFusumaL.Reset();
            OshiireFusumaC.Reset();
            OshiireFusumaR.Reset();
            GenkanL.Reset();
            GenkanR.Reset();
            ImaSyoujiLL.Reset();
            ImaSyoujiCL.Reset();
            ImaSyoujiCR.Reset();
            ImaSyoujiRR.Reset();
            EngawaSyoujiLL.Reset();
            EngawaSyoujiCL.Reset();
            EngawaSyoujiCR.Reset();
            EngawaSyoujiRR.Reset();
            ZashikiLSyoujiL.Reset();
            ZashikiLSyoujiC.Reset();
            ZashikiLSyoujiR.Reset();
            ZashikiRSyoujiL.Reset();
            ZashikiRSyoujiC.Reset();
            ZashikiRSyoujiR.Reset();
            InnerSyoujiL.Reset();
            InnerSyoujiC.Reset();
            InnerSyoujiR.Reset();
            RoomShelfEntry.Visible = true;
            RoomCakeEntry.Visible = false;
            Cup1Entry.Visible = false;
            Cup2Entry.Visible = false;
            Cup3Entry.Visible = false;
            Cup4Entry.Visible = false;
        }
        /// <summary>
        /// Has no body, so leaving the area changes no state here. The exit callback in
        /// UpdateManual is the only exit handling in this class.
        /// </summary>
        public override void ExitArea()
        {
        }
    }
}
