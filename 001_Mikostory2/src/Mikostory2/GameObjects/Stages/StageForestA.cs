/*
 * Sets up and runs one snowy outdoor stage. GetRequiredResources lists every model, texture and
 * sound the stage needs for the current Time, and ResetObjects reads those same keys back from
 * Resources to build the stage: lighting, fog, skybox, static props, 216 tree instances, the
 * collision world, and the snow, night-light and floor-effect renderers. On each update,
 * UpdateCommon marks visible characters as standing in snow and advances particle time.
 * UpdateManual holds a fixed-offset camera over Kaede and calls any exit callback whose trigger
 * rectangle reports a hit. ResetObjects clears the four exit callbacks, so the owner must assign
 * them again after every reset for exits to fire.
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
	/// Every position, color and collider here is a literal. Moving a prop therefore means editing
	/// its model transform in ResetObjects and also any collider placed at the same coordinates.
	/// Time is switched on in several places and picks a Day, Afternoon or Night variant. Any other
	/// value throws InvalidOperationException in both GetRequiredResources and ResetObjects, before
	/// anything for that time is built.
	/// </summary>
	public class StageForestA : Stage
	{
		/// <summary>
		/// The constructor allocates this camera once. UpdateManual then only rewrites its fields
		/// on each call, so following the player allocates no new camera per frame.
		/// </summary>
		private Camera FieldCamera;

		/// <summary>
		/// Trigger for the dormitory exit: a 4 × 4 rectangle centered at (18.5, 2.5). It is
		/// assigned in ResetObjects in the same expression that registers it with CollisionWorld,
		/// so it stays null until the first reset. UpdateManual reads it only while
		/// OnMoveToDormitoryArea is non-null.
		/// </summary>
		private CollisionShape ToDormitoryAreaCollider;

		/// <summary>
		/// Trigger for the ForestB exit, centered at (2.5, -14.5). That point lies inside the
		/// narrow arm of the wall outline bounded by segments at x ≈ 1.08 and x ≈ 4.37.
		/// </summary>
		private CollisionShape ToForestBCollider;

		/// <summary>
		/// Trigger for the school-area exit, centered at (-17.5, -1.5). It lies inside the arm of
		/// the outline bounded by segments at z ≈ -3.0 and z ≈ -0.17.
		/// </summary>
		private CollisionShape ToSchoolAreaCollider;

		/// <summary>
		/// Trigger for the village exit, centered at (-7, 23). It lies inside the arm of the
		/// outline bounded by segments at x ≈ -8.78 and x ≈ -5.5.
		/// </summary>
		private CollisionShape ToVillageCollider;

		public Action OnMoveToDormitoryArea
		{
			get;
			set;
		}

		/// <summary>
		/// Invoked from UpdateManual while ToSchoolAreaCollider.Collision[0] is true. It is cleared
		/// by every ResetObjects call like the other three exit callbacks.
		/// </summary>
		public Action OnMoveToSchoolArea
		{
			get;
			set;
		}

		/// <summary>
		/// Invoked while ToForestBCollider.Collision[0] is true. Its check runs second of the four
		/// in UpdateManual, after the dormitory check and before the school-area check.
		/// </summary>
		public Action OnMoveToForestB
		{
			get;
			set;
		}

		/// <summary>
		/// Invoked while ToVillageCollider.Collision[0] is true. It is the last of the four checks
		/// in each UpdateManual call.
		/// </summary>
		public Action OnMoveToVillage
		{
			get;
			set;
		}

		/// <summary>
		/// Returns false for every Time, so the stage is always reported as outdoors.
		/// </summary>
		public override bool IsIndoors
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Day and Afternoon return the same track path. Only the Night property returns a
		/// different file.
		/// </summary>
		public override string DefaultBGMFileDay
		{
			get
			{
				return "bgm/bgm_forestb.bgm";
			}
		}

		public override string DefaultBGMFileAfternoon
		{
			get
			{
				return "bgm/bgm_forestb.bgm";
			}
		}

		/// <summary>
		/// The one time of day whose music path differs. Changing the Day track alone would make
		/// Day and Afternoon differ as well.
		/// </summary>
		public override string DefaultBGMFileNight
		{
			get
			{
				return "bgm/bgm_foresta.bgm";
			}
		}

		/// <summary>
		/// All three BGFX properties return the same path. The background-effect file therefore
		/// stays the same across times of day even though the music changes.
		/// </summary>
		public override string DefaultBGFXFileDay
		{
			get
			{
				return "bgfx/bgfx_outside_02.bfx";
			}
		}

		public override string DefaultBGFXFileAfternoon
		{
			get
			{
				return "bgfx/bgfx_outside_02.bfx";
			}
		}

		public override string DefaultBGFXFileNight
		{
			get
			{
				return "bgfx/bgfx_outside_02.bfx";
			}
		}

		/// <summary>
		/// Passes the task and StageType.ForestA to the base constructor. Only the camera is built
		/// here; renderers, colliders and callbacks all wait for ResetObjects.
		/// </summary>
		public StageForestA(GameTask task)
			: base(task, StageType.ForestA)
		{
			// Created once per stage object and reused by every UpdateManual call.
			FieldCamera = new Camera();
		}

		/// <summary>
		/// Returns a new list on each call, built for the current Time. The unconditional part
		/// holds 56 .sm models plus snow.tex, light.tex and foot_snow.sfx. The switch then adds one
		/// stage texture and six skybox faces, giving 66 entries for Day or Afternoon. ResetObjects
		/// indexes Resources by these exact strings, so any key it starts reading must be added
		/// here too.
		/// </summary>
		public override List<string> GetRequiredResources()
		{
			List<string> list = new List<string>();
			// The floor mesh is attached to FloorRenderer in ResetObjects. Every other .sm in this
			// list goes to StageRenderer.
			list.Add("stage/forest_a_floor.sm");
			list.Add("stage/forest_a_isitourou_01.sm");
			list.Add("stage/forest_a_isitourou_02.sm");
			list.Add("stage/forest_a_kanban.sm");
			list.Add("stage/forest_a_kui_01.sm");
			list.Add("stage/forest_a_kui_02.sm");
			list.Add("stage/forest_a_kui_03.sm");
			list.Add("stage/forest_a_kui_04.sm");
			list.Add("stage/forest_a_kui_05.sm");
			list.Add("stage/forest_a_kui_06.sm");
			list.Add("stage/forest_a_kui_07.sm");
			list.Add("stage/forest_a_kui_08.sm");
			list.Add("stage/forest_a_kui_09.sm");
			list.Add("stage/forest_a_kui_10.sm");
			list.Add("stage/forest_a_kui_11.sm");
			list.Add("stage/forest_a_kui_12.sm");
			list.Add("stage/forest_a_kui_13.sm");
			list.Add("stage/forest_a_kui_14.sm");
			list.Add("stage/forest_a_kui_15.sm");
			list.Add("stage/forest_a_kui_16.sm");
			list.Add("stage/forest_a_kui_17.sm");
			list.Add("stage/forest_a_kui_18.sm");
			list.Add("stage/forest_a_rock01.sm");
			// The rock set includes both forest_a_rock01 and forest_a_rock012. Counting rock02
			// through rock12, that is 13 rock paths, and ResetObjects attaches each of them.
			list.Add("stage/forest_a_rock012.sm");
			list.Add("stage/forest_a_rock02.sm");
			list.Add("stage/forest_a_rock03.sm");
			list.Add("stage/forest_a_rock04.sm");
			list.Add("stage/forest_a_rock05.sm");
			list.Add("stage/forest_a_rock06.sm");
			list.Add("stage/forest_a_rock07.sm");
			list.Add("stage/forest_a_rock08.sm");
			list.Add("stage/forest_a_rock09.sm");
			list.Add("stage/forest_a_rock10.sm");
			list.Add("stage/forest_a_rock11.sm");
			list.Add("stage/forest_a_rock12.sm");
			// Four snow meshes follow. These are static models, separate from the particle snow
			// that snow.tex drives.
			list.Add("stage/forest_a_snow01.sm");
			list.Add("stage/forest_a_snow02.sm");
			list.Add("stage/forest_a_snow03.sm");
			list.Add("stage/forest_a_snow04.sm");
			list.Add("stage/forest_a_torii_01.sm");
			list.Add("stage/forest_a_tourou_01.sm");
			list.Add("stage/forest_a_tourou_02.sm");
			list.Add("stage/forest_a_tourou_03.sm");
			list.Add("stage/forest_a_tourou_04.sm");
			list.Add("stage/forest_a_tourou_05.sm");
			list.Add("stage/forest_a_tourou_06.sm");
			list.Add("stage/forest_a_tourou_07.sm");
			list.Add("stage/forest_a_tourou_08.sm");
			list.Add("stage/forest_a_tourou_09.sm");
			list.Add("stage/forest_a_tourou_10.sm");
			list.Add("stage/forest_a_tourou_11.sm");
			list.Add("stage/forest_a_tourou_12.sm");
			list.Add("stage/forest_a_tourou_13.sm");
			list.Add("stage/forest_a_tourou_14.sm");
			// The tree mesh is requested once here, but ResetObjects draws it many times through
			// AttachMultipleModel with one transform per copy.
			list.Add("stage/forest_a_tree.sm");
			list.Add("stage/forest_a_wall.sm");
			// snow.tex feeds the snow particle renderer. light.tex is used by the ten floor effect
			// entries at every Time and by the light particles at Night, so it has to stay in the
			// unconditional part of the list.
			list.Add("effect/snow.tex");
			list.Add("effect/light.tex");
			// Requested here, but no method of this class reads foot_snow.sfx from Resources.
			list.Add("sfx/foot_snow.sfx");
			// Each case supplies the texture that ResetObjects binds under the "forest_a" key and
			// the six skybox faces. The three cases must stay in step with the four Time switches
			// in ResetObjects, which read the same names.
			switch (Time)
			{
			case StageTime.Day:
				list.Add("stage/forest_a.tex");
				list.Add("skybox/fuyu_kumo_back.tex");
				list.Add("skybox/fuyu_kumo_front.tex");
				list.Add("skybox/fuyu_kumo_left.tex");
				list.Add("skybox/fuyu_kumo_right.tex");
				list.Add("skybox/fuyu_kumo_up.tex");
				list.Add("skybox/fuyu_kumo_down.tex");
				break;
			// Afternoon swaps in forest_a_evening.tex and the skybox set with the "afternoon"
			// infix. The model list above does not change with Time.
			case StageTime.Afternoon:
				list.Add("stage/forest_a_evening.tex");
				list.Add("skybox/fuyu_kumo_afternoon_back.tex");
				list.Add("skybox/fuyu_kumo_afternoon_front.tex");
				list.Add("skybox/fuyu_kumo_afternoon_left.tex");
				list.Add("skybox/fuyu_kumo_afternoon_right.tex");
				list.Add("skybox/fuyu_kumo_afternoon_up.tex");
				list.Add("skybox/fuyu_kumo_afternoon_down.tex");
				break;
			// Night uses forest_a_night.tex and the "night" skybox set. The night light particle
			// renderer later reads light.tex, which the list also holds unconditionally.
			case StageTime.Night:
				list.Add("stage/forest_a_night.tex");
				list.Add("skybox/fuyu_kumo_night_back.tex");
				list.Add("skybox/fuyu_kumo_night_front.tex");
				list.Add("skybox/fuyu_kumo_night_left.tex");
				list.Add("skybox/fuyu_kumo_night_right.tex");
				list.Add("skybox/fuyu_kumo_night_up.tex");
				list.Add("skybox/fuyu_kumo_night_down.tex");
				list.Add("effect/light.tex");
				break;
			// Rejects any StageTime other than Day, Afternoon or Night before a list is returned.
			// ResetObjects throws the same exception for the same values.
			default:
				throw new InvalidOperationException();
			}
			return list;
		}

		/// <summary>
		/// Rebuilds the whole stage in a fixed order. It sets colors and fog, then the skybox,
		/// floor, static props and tree instances. It then rebuilds the collision world and creates
		/// the particle and effect renderers. Last, it clears the exit callbacks and resets
		/// EffectSpeed. Renderers are emptied with ClearModels and collisions with ClearColliders
		/// before refilling, so calling it again replaces that content rather than doubling it.
		/// </summary>
		public override void ResetObjects()
		{
			// The background clear color is the same for every Time. Only the fog, ambient colors
			// and skybox below vary.
			BackgroundRenderer.R = 0.765f;
			BackgroundRenderer.G = 0.772f;
			BackgroundRenderer.B = 0.863f;
			BackgroundRenderer.A = 1f;
			switch (Time)
			{
			case StageTime.Day:
			{
				// Within each case, stage and character fog receive identical arguments, and
				// particle and character ambient colors match each other. Stage ambient stays 1,
				// 1, 1 in all three cases. Day uses fog color 0.788, 0.8, 0.871 with 70 as the
				// fourth argument, and leaves every ambient at full white.
				SetStageFog(0.788f, 0.8f, 0.871f, 70f);
				SetCharacterFog(0.788f, 0.8f, 0.871f, 70f);
				SetStageAmbientColor(1f, 1f, 1f);
				SetParticleAmbientColor(1f, 1f, 1f);
				SetCharacterAmbientColor(1f, 1f, 1f);
				// SetTextures takes the faces in the order left, right, up, down, front, back.
				// GetRequiredResources lists them as back, front, left, right, up, down. When
				// replacing a skybox, match each argument position to its face name rather than
				// copying the list order.
				SkyboxRenderer.SetTextures(Resources["skybox/fuyu_kumo_left.tex"], Resources["skybox/fuyu_kumo_right.tex"], Resources["skybox/fuyu_kumo_up.tex"], Resources["skybox/fuyu_kumo_down.tex"], Resources["skybox/fuyu_kumo_front.tex"], Resources["skybox/fuyu_kumo_back.tex"]);
				break;
			}
			case StageTime.Afternoon:
			{
				// Afternoon uses the warm fog color 0.8, 0.637, 0.442 with 110 as the fourth
				// argument. It tints particles and characters 1, 0.796, 0.553 while the stage
				// ambient stays white.
				SetStageFog(0.8f, 0.637f, 0.442f, 110f);
				SetCharacterFog(0.8f, 0.637f, 0.442f, 110f);
				SetStageAmbientColor(1f, 1f, 1f);
				SetParticleAmbientColor(1f, 0.796f, 0.553f);
				SetCharacterAmbientColor(1f, 0.796f, 0.553f);
				SkyboxRenderer.SetTextures(Resources["skybox/fuyu_kumo_afternoon_left.tex"], Resources["skybox/fuyu_kumo_afternoon_right.tex"], Resources["skybox/fuyu_kumo_afternoon_up.tex"], Resources["skybox/fuyu_kumo_afternoon_down.tex"], Resources["skybox/fuyu_kumo_afternoon_front.tex"], Resources["skybox/fuyu_kumo_afternoon_back.tex"]);
				break;
			}
			case StageTime.Night:
			{
				// Night uses the dark fog color 0.09, 0.141, 0.196 with 90 as the fourth argument.
				// It dims particle and character ambient to 0.545, 0.571, 0.598 while the stage
				// ambient stays white.
				SetStageFog(0.09f, 0.141f, 0.196f, 90f);
				SetCharacterFog(0.09f, 0.141f, 0.196f, 90f);
				SetStageAmbientColor(1f, 1f, 1f);
				SetParticleAmbientColor(0.545f, 0.571f, 0.598f);
				SetCharacterAmbientColor(0.545f, 0.571f, 0.598f);
				SkyboxRenderer.SetTextures(Resources["skybox/fuyu_kumo_night_left.tex"], Resources["skybox/fuyu_kumo_night_right.tex"], Resources["skybox/fuyu_kumo_night_up.tex"], Resources["skybox/fuyu_kumo_night_down.tex"], Resources["skybox/fuyu_kumo_night_front.tex"], Resources["skybox/fuyu_kumo_night_back.tex"]);
				break;
			}
			// This throws before any renderer is added to Graphics, so an unknown Time leaves no
			// partly built stage registered by this method.
			default:
				throw new InvalidOperationException();
			}
			// Added only after SetTextures has received the faces for the current Time.
			Graphics.AddRenderer(SkyboxRenderer);
			// Clearing first means a second ResetObjects call leaves a single floor mesh attached,
			// not the previous one plus a new one.
			FloorRenderer.ClearModels();
			// FloorRenderer and StageRenderer each keep their own TextureDictionary. The
			// "forest_a" key is therefore assigned in two separate switches. Updating only one
			// would leave the other renderer with its earlier entry.
			switch (Time)
			{
			case StageTime.Day:
				FloorRenderer.TextureDictionary["forest_a"] = Resources["stage/forest_a.tex"];
				break;
			case StageTime.Afternoon:
				FloorRenderer.TextureDictionary["forest_a"] = Resources["stage/forest_a_evening.tex"];
				break;
			case StageTime.Night:
				FloorRenderer.TextureDictionary["forest_a"] = Resources["stage/forest_a_night.tex"];
				break;
			// Unreachable for any Time that passed the first switch in this method, which already
			// throws on the same values.
			default:
				throw new InvalidOperationException();
			}
			// The floor renderer holds only this one mesh.
			FloorRenderer.AttachModel(Resources["stage/forest_a_floor.sm"]);
			// Same clear-then-fill pattern as the floor, applied to the 54 individually attached
			// props and the tree batch.
			StageRenderer.ClearModels();
			switch (Time)
			{
			case StageTime.Day:
				// Same texture choice per Time as the floor switch above, so floor and props
				// always show the same day, evening or night variant.
				StageRenderer.TextureDictionary["forest_a"] = Resources["stage/forest_a.tex"];
				break;
			case StageTime.Afternoon:
				StageRenderer.TextureDictionary["forest_a"] = Resources["stage/forest_a_evening.tex"];
				break;
			case StageTime.Night:
				StageRenderer.TextureDictionary["forest_a"] = Resources["stage/forest_a_night.tex"];
				break;
			default:
				throw new InvalidOperationException();
			}
			// Each of these props is attached once with no transform argument. The tree below is
			// the only model attached through AttachMultipleModel with explicit per-copy
			// transforms.
			StageRenderer.AttachModel(Resources["stage/forest_a_isitourou_01.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_a_isitourou_02.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_a_kanban.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_a_kui_01.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_a_kui_02.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_a_kui_03.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_a_kui_04.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_a_kui_05.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_a_kui_06.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_a_kui_07.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_a_kui_08.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_a_kui_09.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_a_kui_10.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_a_kui_11.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_a_kui_12.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_a_kui_13.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_a_kui_14.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_a_kui_15.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_a_kui_16.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_a_kui_17.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_a_kui_18.sm"]);
			// Includes forest_a_rock012, placed second among the rock models, matching its
			// position in GetRequiredResources.
			StageRenderer.AttachModel(Resources["stage/forest_a_rock01.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_a_rock012.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_a_rock02.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_a_rock03.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_a_rock04.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_a_rock05.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_a_rock06.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_a_rock07.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_a_rock08.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_a_rock09.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_a_rock10.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_a_rock11.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_a_rock12.sm"]);
			// The four static snow meshes, attached like any other prop.
			StageRenderer.AttachModel(Resources["stage/forest_a_snow01.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_a_snow02.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_a_snow03.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_a_snow04.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_a_torii_01.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_a_tourou_01.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_a_tourou_02.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_a_tourou_03.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_a_tourou_04.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_a_tourou_05.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_a_tourou_06.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_a_tourou_07.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_a_tourou_08.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_a_tourou_09.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_a_tourou_10.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_a_tourou_11.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_a_tourou_12.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_a_tourou_13.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_a_tourou_14.sm"]);
			// Last single prop. Everything after this in the renderer is the tree batch.
			StageRenderer.AttachModel(Resources["stage/forest_a_wall.sm"]);
			// AttachMultipleModel returns an entry whose Entries list gets one RenderingState per
			// tree copy. 216 states are added below. Each passes true as its second argument and a
			// 16-float array in four groups of four, whose last group is always 0, 0, 0, 1.
			MultipleStaticRenderingEntry multipleStaticRenderingEntry = StageRenderer.AttachMultipleModel(Resources["stage/forest_a_tree.sm"]);
			// The tree arrays share a pattern. If the first group starts (a, b), the third group
			// starts (b, -a); here a = -0.1596 and b = 0.0132, so the third group reads 0.0132,
			// 0.1596. The second group is 0, 0, s, h, where s varies and h is 0.7 or 0. Preserve
			// this pattern when adding a tree.
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1596f,
				0.0132f,
				0f,
				7.4708f,
				0f,
				0f,
				0.2452f,
				0.7f,
				0.0132f,
				0.1596f,
				0f,
				12.954f,
				0f,
				0f,
				0f,
				1f
			}, true));
			// Same pattern with a = -0.0393 and b = 0.1958, giving a third group of 0.1958,
			// 0.0393. The fourth and twelfth values, -1.1591 and 16.9646, are the per-tree values
			// that differ most across entries.
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.0393f,
				0.1958f,
				0f,
				-1.1591f,
				0f,
				0f,
				0.166f,
				0.7f,
				0.1958f,
				0.0393f,
				0f,
				16.9646f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1524f,
				-0.177f,
				0f,
				1.4692f,
				0f,
				0f,
				0.1708f,
				0.7f,
				-0.177f,
				0.1524f,
				0f,
				15.0798f,
				0f,
				0f,
				0f,
				1f
			}, true));
			// The plainest form of the pattern: a = 0.2 and b = 0, so the first group is 0.2, 0, 0
			// and the third is 0, -0.2, 0. Many later entries repeat this exact set with only the
			// fourth and twelfth values changed.
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2f,
				0f,
				0f,
				3.8009f,
				0f,
				0f,
				0.2f,
				0.7f,
				0f,
				-0.2f,
				0f,
				13.9997f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.0393f,
				0.1958f,
				0f,
				21.0956f,
				0f,
				0f,
				0.166f,
				0.7f,
				0.1958f,
				0.0393f,
				0f,
				4.9084f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1229f,
				-0.1578f,
				0f,
				11.6742f,
				0f,
				0f,
				0.2f,
				0.7f,
				-0.1578f,
				0.1229f,
				0f,
				8.7406f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.046f,
				0.229f,
				0f,
				16.0968f,
				0f,
				0f,
				0.1708f,
				0.7f,
				0.229f,
				0.046f,
				0f,
				5.9229f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.1228f,
				0.1028f,
				0f,
				25.4485f,
				0f,
				0f,
				0.2452f,
				0.7f,
				0.1028f,
				-0.1228f,
				0f,
				5.2252f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.0877f,
				-0.134f,
				0f,
				5.0396f,
				0f,
				0f,
				0.2452f,
				0.7f,
				-0.134f,
				-0.0877f,
				0f,
				13.0361f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2f,
				0f,
				0f,
				6.2886f,
				0f,
				0f,
				0.2f,
				0.7f,
				0f,
				-0.2f,
				0f,
				14.7731f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1596f,
				0.0132f,
				0f,
				18.8308f,
				0f,
				0f,
				0.2452f,
				0.7f,
				0.0132f,
				0.1596f,
				0f,
				5.6963f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.1228f,
				0.1028f,
				0f,
				14.0479f,
				0f,
				0f,
				0.2452f,
				0.7f,
				0.1028f,
				-0.1228f,
				0f,
				7.6343f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.0234f,
				0.1986f,
				0f,
				17.1035f,
				0f,
				0f,
				0.2f,
				0.7f,
				0.1986f,
				0.0234f,
				0f,
				9.0308f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.1936f,
				-0.1307f,
				0f,
				23.2874f,
				0f,
				0f,
				0.1708f,
				0.7f,
				-0.1307f,
				-0.1936f,
				0f,
				7.3269f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1985f,
				0.0213f,
				0f,
				13.3245f,
				0f,
				0f,
				0.166f,
				0.7f,
				0.0213f,
				0.1985f,
				0f,
				-4.2541f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1965f,
				0.0374f,
				0f,
				-16.4775f,
				0f,
				0f,
				0.2f,
				0.7f,
				0.0374f,
				0.1965f,
				0f,
				17.0657f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.0611f,
				0.1481f,
				0f,
				-16.064f,
				0f,
				0f,
				0.2452f,
				0.7f,
				0.1481f,
				0.0611f,
				0f,
				13.7316f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.0605f,
				-0.1483f,
				0f,
				-12.778f,
				0f,
				0f,
				0.2452f,
				0.7f,
				-0.1483f,
				0.0605f,
				0f,
				17.7108f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.1828f,
				0.1454f,
				0f,
				-12.9936f,
				0f,
				0f,
				0.1708f,
				0.7f,
				0.1454f,
				-0.1828f,
				0f,
				22.4514f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.0605f,
				-0.1483f,
				0f,
				-9.879f,
				0f,
				0f,
				0.2452f,
				0.7f,
				-0.1483f,
				0.0605f,
				0f,
				21.6963f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1596f,
				0.0132f,
				0f,
				-2.5825f,
				0f,
				0f,
				0.2452f,
				0.7f,
				0.0132f,
				0.1596f,
				0f,
				21.3578f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2f,
				0f,
				0f,
				1.1899f,
				0f,
				0f,
				0.2f,
				0.7f,
				0f,
				-0.2f,
				0f,
				18.9269f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.0393f,
				0.1958f,
				0f,
				-4.0355f,
				0f,
				0f,
				0.166f,
				0.7f,
				0.1958f,
				0.0393f,
				0f,
				19.4962f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1596f,
				0.0132f,
				0f,
				-5.7443f,
				0f,
				0f,
				0.2452f,
				0.7f,
				0.0132f,
				0.1596f,
				0f,
				30.0741f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.0393f,
				0.1958f,
				0f,
				-12.6945f,
				0f,
				0f,
				0.166f,
				0.7f,
				0.1958f,
				0.0393f,
				0f,
				25.7698f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1524f,
				-0.177f,
				0f,
				-9.9019f,
				0f,
				0f,
				0.1708f,
				0.7f,
				-0.177f,
				0.1524f,
				0f,
				30.6598f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2f,
				0f,
				0f,
				-12.1181f,
				0f,
				0f,
				0.2f,
				0.7f,
				0f,
				-0.2f,
				0f,
				29.6253f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.0877f,
				-0.134f,
				0f,
				-14.5954f,
				0f,
				0f,
				0.2452f,
				0.7f,
				-0.134f,
				-0.0877f,
				0f,
				31.049f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.1228f,
				0.1028f,
				0f,
				-4.0653f,
				0f,
				0f,
				0.2452f,
				0.7f,
				0.1028f,
				-0.1228f,
				0f,
				32.1898f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1229f,
				-0.1578f,
				0f,
				-10.2079f,
				0f,
				0f,
				0.2f,
				0.7f,
				-0.1578f,
				0.1229f,
				0f,
				26.6493f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.046f,
				0.229f,
				0f,
				-10.007f,
				0f,
				0f,
				0.1708f,
				0.7f,
				0.229f,
				0.046f,
				0f,
				23.9578f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.0877f,
				-0.134f,
				0f,
				-3.2573f,
				0f,
				0f,
				0.2452f,
				0.7f,
				-0.134f,
				-0.0877f,
				0f,
				17.1587f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1429f,
				0.1399f,
				0f,
				15.62f,
				0f,
				0f,
				0.2f,
				0.7f,
				0.1399f,
				0.1429f,
				0f,
				-6.9676f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.1049f,
				-0.121f,
				0f,
				15.6368f,
				0f,
				0f,
				0.2452f,
				0.7f,
				-0.121f,
				-0.1049f,
				0f,
				-2.854f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2327f,
				0.0199f,
				0f,
				24.1642f,
				0f,
				0f,
				0.1708f,
				0.7f,
				0.0199f,
				-0.2327f,
				0f,
				-1.3263f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1088f,
				-0.1674f,
				0f,
				19.0294f,
				0f,
				0f,
				0.166f,
				0.7f,
				-0.1674f,
				0.1088f,
				0f,
				-2.8335f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.0311f,
				0.1571f,
				0f,
				19.4374f,
				0f,
				0f,
				0.2452f,
				0.7f,
				0.1571f,
				-0.0311f,
				0f,
				-0.3635f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.0393f,
				0.1958f,
				0f,
				27.6755f,
				0f,
				0f,
				0.166f,
				0.7f,
				0.1958f,
				0.0393f,
				0f,
				5.761f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1524f,
				-0.177f,
				0f,
				34.1371f,
				0f,
				0f,
				0.1708f,
				0.7f,
				-0.177f,
				0.1524f,
				0f,
				0.9627f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2f,
				0f,
				0f,
				29.5584f,
				0f,
				0f,
				0.2f,
				0.7f,
				0f,
				-0.2f,
				0f,
				5.4241f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.0877f,
				-0.134f,
				0f,
				32.9644f,
				0f,
				0f,
				0.2452f,
				0.7f,
				-0.134f,
				-0.0877f,
				0f,
				4.0125f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.1228f,
				0.1028f,
				0f,
				30.8012f,
				0f,
				0f,
				0.2452f,
				0.7f,
				0.1028f,
				-0.1228f,
				0f,
				4.9471f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.046f,
				0.229f,
				0f,
				27.9801f,
				0f,
				0f,
				0.1708f,
				0.7f,
				0.229f,
				0.046f,
				0f,
				-2.4489f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1596f,
				0.0132f,
				0f,
				27.0472f,
				0f,
				0f,
				0.2452f,
				0.7f,
				0.0132f,
				0.1596f,
				0f,
				0.0944f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1602f,
				-0.0002f,
				0f,
				-12.6882f,
				0f,
				0f,
				0.2452f,
				0.7f,
				-0.0002f,
				0.1602f,
				0f,
				20.003f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.0601f,
				0.1908f,
				0f,
				-9.1739f,
				0f,
				0f,
				0.2f,
				0.7f,
				0.1908f,
				-0.0601f,
				0f,
				29.0155f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.1136f,
				-0.1646f,
				0f,
				-8.3465f,
				0f,
				0f,
				0.2f,
				0.7f,
				-0.1646f,
				-0.1136f,
				0f,
				32.6546f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.0234f,
				0.1986f,
				0f,
				31.9892f,
				0f,
				0f,
				0.2f,
				0.7f,
				0.1986f,
				0.0234f,
				0f,
				0.0612f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.0393f,
				0.1958f,
				0f,
				29.6338f,
				0f,
				0f,
				0.166f,
				0.7f,
				0.1958f,
				0.0393f,
				0f,
				1.2113f,
				0f,
				0f,
				0f,
				1f
			}, true));
			// First entry whose eighth value is 0 instead of 0.7. Its fourth and twelfth values,
			// (-7.7073, 10.3511), rounded to three decimals, are the center of the first radius-2
			// CollisionCircle at (-7.707, 10.351). Moving a tree of this kind means moving that
			// circle too.
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2f,
				0f,
				0f,
				-7.7073f,
				0f,
				0f,
				0.2f,
				0f,
				0f,
				-0.2f,
				0f,
				10.3511f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2f,
				0f,
				0f,
				24.2297f,
				0f,
				0f,
				0.2f,
				0.7f,
				0f,
				-0.2f,
				0f,
				-17.5079f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1229f,
				-0.1578f,
				0f,
				24.0967f,
				0f,
				0f,
				0.2f,
				0.7f,
				-0.1578f,
				0.1229f,
				0f,
				-14.183f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.0877f,
				-0.134f,
				0f,
				20.7982f,
				0f,
				0f,
				0.2452f,
				0.7f,
				-0.134f,
				-0.0877f,
				0f,
				-13.7232f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2f,
				0f,
				0f,
				22.3318f,
				0f,
				0f,
				0.2f,
				0.7f,
				0f,
				-0.2f,
				0f,
				-11.0047f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.046f,
				0.229f,
				0f,
				33.3475f,
				0f,
				0f,
				0.1708f,
				0.7f,
				0.229f,
				0.046f,
				0f,
				-6.3637f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1088f,
				-0.1674f,
				0f,
				24.3969f,
				0f,
				0f,
				0.166f,
				0.7f,
				-0.1674f,
				0.1088f,
				0f,
				-6.7482f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2327f,
				0.0199f,
				0f,
				29.5316f,
				0f,
				0f,
				0.1708f,
				0.7f,
				0.0199f,
				-0.2327f,
				0f,
				-5.241f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1088f,
				-0.1674f,
				0f,
				14.1677f,
				0f,
				0f,
				0.166f,
				0.7f,
				-0.1674f,
				0.1088f,
				0f,
				-9.5355f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.0311f,
				0.1571f,
				0f,
				28.9235f,
				0f,
				0f,
				0.2452f,
				0.7f,
				0.1571f,
				-0.0311f,
				0f,
				-8.7712f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2f,
				0f,
				0f,
				25.9811f,
				0f,
				0f,
				0.2f,
				0.7f,
				0f,
				-0.2f,
				0f,
				-9.0441f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2f,
				0f,
				0f,
				18.445f,
				0f,
				0f,
				0.2f,
				0.7f,
				0f,
				-0.2f,
				0f,
				-5.6419f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2f,
				0f,
				0f,
				20.6136f,
				0f,
				0f,
				0.2f,
				0.7f,
				0f,
				-0.2f,
				0f,
				-5.1294f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1985f,
				0.0213f,
				0f,
				17.4431f,
				0f,
				0f,
				0.166f,
				0.7f,
				0.0213f,
				0.1985f,
				0f,
				-8.7471f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.1049f,
				-0.121f,
				0f,
				19.7554f,
				0f,
				0f,
				0.2452f,
				0.7f,
				-0.121f,
				-0.1049f,
				0f,
				-7.3469f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1429f,
				0.1399f,
				0f,
				19.7386f,
				0f,
				0f,
				0.2f,
				0.7f,
				0.1399f,
				0.1429f,
				0f,
				-11.4605f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1088f,
				-0.1674f,
				0f,
				21.4146f,
				0f,
				0f,
				0.166f,
				0.7f,
				-0.1674f,
				0.1088f,
				0f,
				-8.987f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.0311f,
				0.1571f,
				0f,
				23.556f,
				0f,
				0f,
				0.2452f,
				0.7f,
				0.1571f,
				-0.0311f,
				0f,
				-4.8565f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2f,
				0f,
				0f,
				16.4116f,
				0f,
				0f,
				0.2f,
				0.7f,
				0f,
				-0.2f,
				0f,
				-11.6631f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1088f,
				-0.1674f,
				0f,
				25.7204f,
				0f,
				0f,
				0.166f,
				0.7f,
				-0.1674f,
				0.1088f,
				0f,
				1.2477f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.0311f,
				0.1571f,
				0f,
				21.1656f,
				0f,
				0f,
				0.2452f,
				0.7f,
				0.1571f,
				-0.0311f,
				0f,
				-1.0167f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2f,
				0f,
				0f,
				12.2931f,
				0f,
				0f,
				0.2f,
				0.7f,
				0f,
				-0.2f,
				0f,
				-7.1702f,
				0f,
				0f,
				0f,
				1f
			}, true));
			// Another entry with 0 in the eighth place. Its pair (9.7041, -3.5417) reappears as
			// the circle at (9.704, -3.542).
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1524f,
				-0.177f,
				0f,
				9.7041f,
				0f,
				0f,
				0.1708f,
				0f,
				-0.177f,
				0.1524f,
				0f,
				-3.5417f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.046f,
				0.229f,
				0f,
				-0.8856f,
				0f,
				0f,
				0.1708f,
				0.7f,
				0.229f,
				0.046f,
				0f,
				19.9351f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.0601f,
				0.1908f,
				0f,
				-8.7859f,
				0f,
				0f,
				0.2f,
				0f,
				0.1908f,
				-0.0601f,
				0f,
				6.3081f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.1136f,
				-0.1646f,
				0f,
				-12.319f,
				0f,
				0f,
				0.2f,
				0.7f,
				-0.1646f,
				-0.1136f,
				0f,
				32.979f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.0393f,
				0.1958f,
				0f,
				-6.7984f,
				0f,
				0f,
				0.166f,
				0f,
				0.1958f,
				0.0393f,
				0f,
				5.6989f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1524f,
				-0.177f,
				0f,
				5.2697f,
				0f,
				0f,
				0.1708f,
				0f,
				-0.177f,
				0.1524f,
				0f,
				6.2001f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2f,
				0f,
				0f,
				2.3515f,
				0f,
				0f,
				0.2f,
				0f,
				0f,
				-0.2f,
				0f,
				7.8179f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1596f,
				0.0132f,
				0f,
				-10.8667f,
				0f,
				0f,
				0.2452f,
				0.7f,
				0.0132f,
				0.1596f,
				0f,
				19.1076f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2f,
				0f,
				0f,
				-3.9912f,
				0f,
				0f,
				0.2f,
				0.7f,
				0f,
				-0.2f,
				0f,
				23.5321f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.0393f,
				0.1958f,
				0f,
				-4.5354f,
				0f,
				0f,
				0.166f,
				0.7f,
				0.1958f,
				0.0393f,
				0f,
				26.2026f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.0877f,
				-0.134f,
				0f,
				-5.4259f,
				0f,
				0f,
				0.2452f,
				0.7f,
				-0.134f,
				-0.0877f,
				0f,
				28.2425f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.0393f,
				0.1958f,
				0f,
				8.84f,
				0f,
				0f,
				0.166f,
				0.7f,
				0.1958f,
				0.0393f,
				0f,
				14.7893f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2f,
				0f,
				0f,
				20.0362f,
				0f,
				0f,
				0.2f,
				0.7f,
				0f,
				-0.2f,
				0f,
				8.3763f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2f,
				0f,
				0f,
				14.3265f,
				0f,
				0f,
				0.2f,
				0.7f,
				0f,
				-0.2f,
				0f,
				-1.149f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1524f,
				-0.177f,
				0f,
				-13.0687f,
				0f,
				0f,
				0.1708f,
				0.7f,
				-0.177f,
				0.1524f,
				0f,
				12.8236f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2f,
				0f,
				0f,
				-11.885f,
				0f,
				0f,
				0.2f,
				0.7f,
				0f,
				-0.2f,
				0f,
				15.6362f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2f,
				0f,
				0f,
				-15.6593f,
				0f,
				0f,
				0.2f,
				0.7f,
				0f,
				-0.2f,
				0f,
				10.7283f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2f,
				0f,
				0f,
				10.2982f,
				0f,
				0f,
				0.2f,
				0.7f,
				0f,
				-0.2f,
				0f,
				-6.0124f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2f,
				0f,
				0f,
				16.495f,
				0f,
				0f,
				0.2f,
				0.7f,
				0f,
				-0.2f,
				0f,
				-0.6365f,
				0f,
				0f,
				0f,
				1f
			}, true));
			// Its pair (5.2442, 2.89) is the circle center (5.244, 2.89) added later in the
			// collision list.
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1524f,
				-0.177f,
				0f,
				5.2442f,
				0f,
				0f,
				0.1708f,
				0f,
				-0.177f,
				0.1524f,
				0f,
				2.89f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2f,
				0f,
				0f,
				13.7469f,
				0f,
				0f,
				0.2f,
				0.7f,
				0f,
				-0.2f,
				0f,
				11.1428f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2f,
				0f,
				0f,
				1.4094f,
				0f,
				0f,
				0.2f,
				0f,
				0f,
				-0.2f,
				0f,
				10.8235f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2f,
				0f,
				0f,
				7.7559f,
				0f,
				0f,
				0.2f,
				0.7f,
				0f,
				-0.2f,
				0f,
				17.487f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2f,
				0f,
				0f,
				4.4161f,
				0f,
				0f,
				0.2f,
				0.7f,
				0f,
				-0.2f,
				0f,
				17.5122f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.0393f,
				0.1958f,
				0f,
				9.3679f,
				0f,
				0f,
				0.166f,
				0.7f,
				0.1958f,
				0.0393f,
				0f,
				11.1795f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1524f,
				-0.177f,
				0f,
				6.9815f,
				0f,
				0f,
				0.1708f,
				0f,
				-0.177f,
				0.1524f,
				0f,
				4.9187f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1524f,
				-0.177f,
				0f,
				9.4143f,
				0f,
				0f,
				0.1708f,
				0f,
				-0.177f,
				0.1524f,
				0f,
				6.8115f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1524f,
				-0.177f,
				0f,
				5.2442f,
				0f,
				0f,
				0.1708f,
				0f,
				-0.177f,
				0.1524f,
				0f,
				2.89f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2f,
				0f,
				0f,
				7.0822f,
				0f,
				0f,
				0.2f,
				0f,
				0f,
				-0.2f,
				0f,
				7.6943f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1429f,
				0.1399f,
				0f,
				2.8593f,
				0f,
				0f,
				0.2f,
				0f,
				0.1399f,
				0.1429f,
				0f,
				4.3458f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2f,
				0f,
				0f,
				0.2888f,
				0f,
				0f,
				0.2f,
				0f,
				0f,
				-0.2f,
				0f,
				5.6257f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.0393f,
				0.1958f,
				0f,
				11.4705f,
				0f,
				0f,
				0.166f,
				0f,
				0.1958f,
				0.0393f,
				0f,
				5.2768f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1429f,
				0.1399f,
				0f,
				4.2117f,
				0f,
				0f,
				0.2f,
				0f,
				0.1399f,
				0.1429f,
				0f,
				10.1451f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2f,
				0f,
				0f,
				-0.2117f,
				0f,
				0f,
				0.2f,
				0f,
				0f,
				-0.2f,
				0f,
				12.8485f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.0601f,
				0.1908f,
				0f,
				11.4902f,
				0f,
				0f,
				0.2f,
				0f,
				0.1908f,
				-0.0601f,
				0f,
				-1.1479f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.0393f,
				0.1958f,
				0f,
				-0.6532f,
				0f,
				0f,
				0.166f,
				0f,
				0.1958f,
				0.0393f,
				0f,
				10.0279f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2f,
				0f,
				0f,
				-6.5715f,
				0f,
				0f,
				0.2f,
				0f,
				0f,
				-0.2f,
				0f,
				7.8751f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2f,
				0f,
				0f,
				-4.7763f,
				0f,
				0f,
				0.2f,
				0f,
				0f,
				-0.2f,
				0f,
				4.2863f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2f,
				0f,
				0f,
				-11.7564f,
				0f,
				0f,
				0.2f,
				0.7f,
				0f,
				-0.2f,
				0f,
				-9.0973f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.0877f,
				-0.134f,
				0f,
				-8.023f,
				0f,
				0f,
				0.2452f,
				0.7f,
				-0.134f,
				-0.0877f,
				0f,
				-7.9503f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1524f,
				-0.177f,
				0f,
				-13.7106f,
				0f,
				0f,
				0.1708f,
				0.7f,
				-0.177f,
				0.1524f,
				0f,
				-5.9167f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.1228f,
				0.1028f,
				0f,
				-2.8628f,
				0f,
				0f,
				0.2452f,
				0.7f,
				0.1028f,
				-0.1228f,
				0f,
				-19.4555f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.0234f,
				0.1986f,
				0f,
				-1.2867f,
				0f,
				0f,
				0.2f,
				0.7f,
				0.1986f,
				0.0234f,
				0f,
				-23.0289f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.1936f,
				-0.1307f,
				0f,
				4.4547f,
				0f,
				0f,
				0.1708f,
				0.7f,
				-0.1307f,
				-0.1936f,
				0f,
				-25.368f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1596f,
				0.0132f,
				0f,
				-7.1574f,
				0f,
				0f,
				0.2452f,
				0.7f,
				0.0132f,
				0.1596f,
				0f,
				-17.409f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1229f,
				-0.1578f,
				0f,
				-5.7689f,
				0f,
				0f,
				0.2f,
				0.7f,
				-0.1578f,
				0.1229f,
				0f,
				-13.7586f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.046f,
				0.229f,
				0f,
				-2.0587f,
				0f,
				0f,
				0.1708f,
				0.7f,
				0.229f,
				0.046f,
				0f,
				-14.1705f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.0393f,
				0.1958f,
				0f,
				-10.5078f,
				0f,
				0f,
				0.166f,
				0.7f,
				0.1958f,
				0.0393f,
				0f,
				-12.1106f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.0393f,
				0.1958f,
				0f,
				-18.0411f,
				0f,
				0f,
				0.166f,
				0.7f,
				0.1958f,
				0.0393f,
				0f,
				-8.4313f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2f,
				0f,
				0f,
				-10.0226f,
				0f,
				0f,
				0.2f,
				0.7f,
				0f,
				-0.2f,
				0f,
				-14.4573f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1596f,
				0.0132f,
				0f,
				-25.0506f,
				0f,
				0f,
				0.2452f,
				0.7f,
				0.0132f,
				0.1596f,
				0f,
				-6.8904f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.1228f,
				0.1028f,
				0f,
				-5.5171f,
				0f,
				0f,
				0.2452f,
				0.7f,
				0.1028f,
				-0.1228f,
				0f,
				-9.9291f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.0611f,
				0.1481f,
				0f,
				-26.0336f,
				0f,
				0f,
				0.2452f,
				0.7f,
				0.1481f,
				0.0611f,
				0f,
				3.3824f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.0601f,
				0.1908f,
				0f,
				-19.8714f,
				0f,
				0f,
				0.2f,
				0.7f,
				0.1908f,
				-0.0601f,
				0f,
				2.2689f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.1136f,
				-0.1646f,
				0f,
				-17.6736f,
				0f,
				0f,
				0.2f,
				0.7f,
				-0.1646f,
				-0.1136f,
				0f,
				5.5101f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.2322f,
				0.025f,
				0f,
				-19.021f,
				0f,
				0f,
				0.1708f,
				0.7f,
				0.025f,
				0.2322f,
				0f,
				10.5935f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1088f,
				-0.1674f,
				0f,
				5.4278f,
				0f,
				0f,
				0.166f,
				0.7f,
				-0.1674f,
				0.1088f,
				0f,
				-14.2068f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1429f,
				0.1399f,
				0f,
				7.7582f,
				0f,
				0f,
				0.2f,
				0.7f,
				0.1399f,
				0.1429f,
				0f,
				-21.6829f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2327f,
				0.0199f,
				0f,
				8.2435f,
				0f,
				0f,
				0.1708f,
				0.7f,
				0.0199f,
				-0.2327f,
				0f,
				-15.2782f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.1049f,
				-0.121f,
				0f,
				6.0934f,
				0f,
				0f,
				0.2452f,
				0.7f,
				-0.121f,
				-0.1049f,
				0f,
				-11.7218f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1597f,
				0.0125f,
				0f,
				6.1992f,
				0f,
				0f,
				0.2452f,
				0.7f,
				0.0125f,
				0.1597f,
				0f,
				-16.9161f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.0311f,
				0.1571f,
				0f,
				0.4557f,
				0f,
				0f,
				0.2452f,
				0.7f,
				0.1571f,
				-0.0311f,
				0f,
				-29.0732f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1093f,
				-0.1675f,
				0f,
				-22.2387f,
				0f,
				0f,
				0.2f,
				0.7f,
				-0.1675f,
				0.1093f,
				0f,
				0.6817f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.0953f,
				-0.1755f,
				0f,
				-18.5421f,
				0f,
				0f,
				0.166f,
				0.7f,
				-0.1755f,
				0.0953f,
				0f,
				2.648f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1596f,
				0.0132f,
				0f,
				-19.7803f,
				0f,
				0f,
				0.2452f,
				0.7f,
				0.0132f,
				0.1596f,
				0f,
				-4.3258f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.0311f,
				0.1571f,
				0f,
				-22.0732f,
				0f,
				0f,
				0.2452f,
				0.7f,
				0.1571f,
				-0.0311f,
				0f,
				-4.1929f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.0393f,
				0.1958f,
				0f,
				-24.555f,
				0f,
				0f,
				0.166f,
				0.7f,
				0.1958f,
				0.0393f,
				0f,
				-4.2068f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.046f,
				0.229f,
				0f,
				-28.3694f,
				0f,
				0f,
				0.1708f,
				0.7f,
				0.229f,
				0.046f,
				0f,
				-6.7861f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1088f,
				-0.1674f,
				0f,
				-27.2796f,
				0f,
				0f,
				0.166f,
				0.7f,
				-0.1674f,
				0.1088f,
				0f,
				-4.1791f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2327f,
				0.0199f,
				0f,
				-27.5682f,
				0f,
				0f,
				0.1708f,
				0.7f,
				0.0199f,
				-0.2327f,
				0f,
				-5.4127f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1965f,
				0.0374f,
				0f,
				5.8982f,
				0f,
				0f,
				0.2f,
				0.7f,
				0.0374f,
				0.1965f,
				0f,
				-28.2295f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.0953f,
				-0.1755f,
				0f,
				5.1271f,
				0f,
				0f,
				0.166f,
				0.7f,
				-0.1755f,
				0.0953f,
				0f,
				-30.7165f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1985f,
				0.0213f,
				0f,
				5.6942f,
				0f,
				0f,
				0.166f,
				0.7f,
				0.0213f,
				0.1985f,
				0f,
				-19.9165f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.2322f,
				0.025f,
				0f,
				11.0861f,
				0f,
				0f,
				0.1708f,
				0.7f,
				0.025f,
				0.2322f,
				0f,
				-10.2215f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.0611f,
				0.1481f,
				0f,
				8.4272f,
				0f,
				0f,
				0.2452f,
				0.7f,
				0.1481f,
				0.0611f,
				0f,
				-25.4847f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.0605f,
				-0.1483f,
				0f,
				3.4108f,
				0f,
				0f,
				0.2452f,
				0.7f,
				-0.1483f,
				0.0605f,
				0f,
				-28.7009f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.1828f,
				0.1454f,
				0f,
				4.8451f,
				0f,
				0f,
				0.1708f,
				0.7f,
				0.1454f,
				-0.1828f,
				0f,
				-23.0128f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.0605f,
				-0.1483f,
				0f,
				4.0355f,
				0f,
				0f,
				0.2452f,
				0.7f,
				-0.1483f,
				0.0605f,
				0f,
				-27.3403f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1093f,
				-0.1675f,
				0f,
				0.5282f,
				0f,
				0f,
				0.2f,
				0.7f,
				-0.1675f,
				0.1093f,
				0f,
				-26.6411f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1602f,
				-0.0002f,
				0f,
				0.4835f,
				0f,
				0f,
				0.2452f,
				0.7f,
				-0.0002f,
				0.1602f,
				0f,
				-24.9822f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.046f,
				0.229f,
				0f,
				-30.7214f,
				0f,
				0f,
				0.1708f,
				0.7f,
				0.229f,
				0.046f,
				0f,
				-4.3942f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.1228f,
				0.1028f,
				0f,
				-29.6875f,
				0f,
				0f,
				0.2452f,
				0.7f,
				0.1028f,
				-0.1228f,
				0f,
				0.2409f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1229f,
				-0.1578f,
				0f,
				-34.2264f,
				0f,
				0f,
				0.2f,
				0.7f,
				-0.1578f,
				0.1229f,
				0f,
				0.0621f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.0393f,
				0.1958f,
				0f,
				-33.5517f,
				0f,
				0f,
				0.166f,
				0.7f,
				0.1958f,
				0.0393f,
				0f,
				-3.188f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1524f,
				-0.177f,
				0f,
				-32.0009f,
				0f,
				0f,
				0.1708f,
				0.7f,
				-0.177f,
				0.1524f,
				0f,
				0.5924f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1596f,
				0.0132f,
				0f,
				0.4591f,
				0f,
				0f,
				0.2452f,
				0.7f,
				0.0132f,
				0.1596f,
				0f,
				-12.5339f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2f,
				0f,
				0f,
				12.8288f,
				0f,
				0f,
				0.2f,
				0.7f,
				0f,
				-0.2f,
				0f,
				-28.4744f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.1049f,
				-0.121f,
				0f,
				20.8526f,
				0f,
				0f,
				0.2452f,
				0.7f,
				-0.121f,
				-0.1049f,
				0f,
				-16.5259f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1524f,
				-0.177f,
				0f,
				8.9592f,
				0f,
				0f,
				0.1708f,
				0.7f,
				-0.177f,
				0.1524f,
				0f,
				-28.1186f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.0393f,
				0.1958f,
				0f,
				17.9449f,
				0f,
				0f,
				0.166f,
				0.7f,
				0.1958f,
				0.0393f,
				0f,
				-16.842f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1596f,
				0.0132f,
				0f,
				16.3691f,
				0f,
				0f,
				0.2452f,
				0.7f,
				0.0132f,
				0.1596f,
				0f,
				-19.5926f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.0877f,
				-0.134f,
				0f,
				13.3234f,
				0f,
				0f,
				0.2452f,
				0.7f,
				-0.134f,
				-0.0877f,
				0f,
				-26.2191f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.1049f,
				-0.121f,
				0f,
				14.5384f,
				0f,
				0f,
				0.2452f,
				0.7f,
				-0.121f,
				-0.1049f,
				0f,
				-23.3161f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.0393f,
				0.1958f,
				0f,
				11.6307f,
				0f,
				0f,
				0.166f,
				0.7f,
				0.1958f,
				0.0393f,
				0f,
				-23.6321f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1985f,
				0.0213f,
				0f,
				12.2382f,
				0f,
				0f,
				0.166f,
				0.7f,
				0.0213f,
				0.1985f,
				0f,
				-15.077f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1429f,
				0.1399f,
				0f,
				14.8457f,
				0f,
				0f,
				0.2f,
				0.7f,
				0.1399f,
				0.1429f,
				0f,
				-15.5331f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1985f,
				0.0213f,
				0f,
				18.1787f,
				0f,
				0f,
				0.166f,
				0.7f,
				0.0213f,
				0.1985f,
				0f,
				-14.9426f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1429f,
				0.1399f,
				0f,
				14.1546f,
				0f,
				0f,
				0.2f,
				0.7f,
				0.1399f,
				0.1429f,
				0f,
				-18.7977f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.1049f,
				-0.121f,
				0f,
				11.4406f,
				0f,
				0f,
				0.2452f,
				0.7f,
				-0.121f,
				-0.1049f,
				0f,
				-20.9289f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1088f,
				-0.1674f,
				0f,
				9.9831f,
				0f,
				0f,
				0.166f,
				0.7f,
				-0.1674f,
				0.1088f,
				0f,
				-22.8417f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.0311f,
				0.1571f,
				0f,
				8.6128f,
				0f,
				0f,
				0.2452f,
				0.7f,
				0.1571f,
				-0.0311f,
				0f,
				-17.1999f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2f,
				0f,
				0f,
				14.4271f,
				0f,
				0f,
				0.2f,
				0.7f,
				0f,
				-0.2f,
				0f,
				-12.5168f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2f,
				0f,
				0f,
				10.7759f,
				0f,
				0f,
				0.2f,
				0.7f,
				0f,
				-0.2f,
				0f,
				-19.5099f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1088f,
				-0.1674f,
				0f,
				10.8187f,
				0f,
				0f,
				0.166f,
				0.7f,
				-0.1674f,
				0.1088f,
				0f,
				-17.4018f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2f,
				0f,
				0f,
				13.5812f,
				0f,
				0f,
				0.2f,
				0.7f,
				0f,
				-0.2f,
				0f,
				-20.2414f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1088f,
				-0.1674f,
				0f,
				14.4076f,
				0f,
				0f,
				0.166f,
				0.7f,
				-0.1674f,
				0.1088f,
				0f,
				-17.7086f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.1228f,
				0.1028f,
				0f,
				-3.3686f,
				0f,
				0f,
				0.2452f,
				0.7f,
				0.1028f,
				-0.1228f,
				0f,
				-16.6487f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2f,
				0f,
				0f,
				-5.5999f,
				0f,
				0f,
				0.2f,
				0.7f,
				0f,
				-0.2f,
				0f,
				-19.7042f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.0393f,
				0.1958f,
				0f,
				-26.3666f,
				0f,
				0f,
				0.166f,
				0.7f,
				0.1958f,
				0.0393f,
				0f,
				-11.4992f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.0393f,
				0.1958f,
				0f,
				-29.4215f,
				0f,
				0f,
				0.166f,
				0.7f,
				0.1958f,
				0.0393f,
				0f,
				2.7291f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1229f,
				-0.1578f,
				0f,
				-10.8842f,
				0f,
				0f,
				0.2f,
				0.7f,
				-0.1578f,
				0.1229f,
				0f,
				-18.4295f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1596f,
				0.0132f,
				0f,
				-13.8572f,
				0f,
				0f,
				0.2452f,
				0.7f,
				0.0132f,
				0.1596f,
				0f,
				-14.9534f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.0877f,
				-0.134f,
				0f,
				-16.3484f,
				0f,
				0f,
				0.2452f,
				0.7f,
				-0.134f,
				-0.0877f,
				0f,
				-11.0183f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2f,
				0f,
				0f,
				-20.0818f,
				0f,
				0f,
				0.2f,
				0.7f,
				0f,
				-0.2f,
				0f,
				-12.1652f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1524f,
				-0.177f,
				0f,
				-14.4301f,
				0f,
				0f,
				0.1708f,
				0.7f,
				-0.177f,
				0.1524f,
				0f,
				-11.1003f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.1049f,
				-0.121f,
				0f,
				-23.4589f,
				0f,
				0f,
				0.2452f,
				0.7f,
				-0.121f,
				-0.1049f,
				0f,
				-11.1832f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2f,
				0f,
				0f,
				-16.843f,
				0f,
				0f,
				0.2f,
				0.7f,
				0f,
				-0.2f,
				0f,
				-13.2736f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.2322f,
				0.025f,
				0f,
				11.7279f,
				0f,
				0f,
				0.1708f,
				0.7f,
				0.025f,
				0.2322f,
				0f,
				-12.9931f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1985f,
				0.0213f,
				0f,
				8.2572f,
				0f,
				0f,
				0.166f,
				0.7f,
				0.0213f,
				0.1985f,
				0f,
				-11.9514f,
				0f,
				0f,
				0f,
				1f
			}, true));
			// Entry with h = 0 whose pair (5.9809, -7.1546) matches the circle at (5.981, -7.155).
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1429f,
				0.1399f,
				0f,
				5.9809f,
				0f,
				0f,
				0.2f,
				0f,
				0.1399f,
				0.1429f,
				0f,
				-7.1546f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.1049f,
				-0.121f,
				0f,
				-15.1334f,
				0f,
				0f,
				0.2452f,
				0.7f,
				-0.121f,
				-0.1049f,
				0f,
				-8.1153f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2f,
				0f,
				0f,
				-8.5175f,
				0f,
				0f,
				0.2f,
				0.7f,
				0f,
				-0.2f,
				0f,
				-10.2057f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2f,
				0f,
				0f,
				-0.5676f,
				0f,
				0f,
				0.2f,
				0.7f,
				0f,
				-0.2f,
				0f,
				-17.4258f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.0877f,
				-0.134f,
				0f,
				-23.5133f,
				0f,
				0f,
				0.2452f,
				0.7f,
				-0.134f,
				-0.0877f,
				0f,
				-8.3804f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1524f,
				-0.177f,
				0f,
				-6.1046f,
				0f,
				0f,
				0.1708f,
				0.7f,
				-0.177f,
				0.1524f,
				0f,
				-8.0324f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1596f,
				0.0132f,
				0f,
				-2.4392f,
				0f,
				0f,
				0.2452f,
				0.7f,
				0.0132f,
				0.1596f,
				0f,
				-11.5009f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1229f,
				-0.1578f,
				0f,
				-20.2148f,
				0f,
				0f,
				0.2f,
				0.7f,
				-0.1578f,
				0.1229f,
				0f,
				-8.8403f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.0393f,
				0.1958f,
				0f,
				-9.1014f,
				0f,
				0f,
				0.166f,
				0.7f,
				0.1958f,
				0.0393f,
				0f,
				-5.8461f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2f,
				0f,
				0f,
				0.2132f,
				0f,
				0f,
				0.2f,
				0.7f,
				0f,
				-0.2f,
				0f,
				-20.7782f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.1228f,
				0.1028f,
				0f,
				-21.4302f,
				0f,
				0f,
				0.2452f,
				0.7f,
				0.1028f,
				-0.1228f,
				0f,
				-5.9384f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.1828f,
				0.1454f,
				0f,
				-23.0013f,
				0f,
				0f,
				0.1708f,
				0.7f,
				0.1454f,
				-0.1828f,
				0f,
				2.8232f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.0393f,
				0.1958f,
				0f,
				-17.6358f,
				0f,
				0f,
				0.166f,
				0.7f,
				0.1958f,
				0.0393f,
				0f,
				-4.8515f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2f,
				0f,
				0f,
				7.857f,
				0f,
				0f,
				0.2f,
				0.7f,
				0f,
				-0.2f,
				0f,
				-9.3776f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.0877f,
				-0.134f,
				0f,
				-11.2638f,
				0f,
				0f,
				0.2452f,
				0.7f,
				-0.134f,
				-0.0877f,
				0f,
				-5.7786f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1229f,
				-0.1578f,
				0f,
				-26.9435f,
				0f,
				0f,
				0.2f,
				0.7f,
				-0.1578f,
				0.1229f,
				0f,
				0.4852f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1596f,
				0.0132f,
				0f,
				-16.7858f,
				0f,
				0f,
				0.2452f,
				0.7f,
				0.0132f,
				0.1596f,
				0f,
				1.3593f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.0877f,
				-0.134f,
				0f,
				-14.3839f,
				0f,
				0f,
				0.2452f,
				0.7f,
				-0.134f,
				-0.0877f,
				0f,
				2.4796f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2f,
				0f,
				0f,
				-16.1587f,
				0f,
				0f,
				0.2f,
				0.7f,
				0f,
				-0.2f,
				0f,
				4.8204f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2f,
				0f,
				0f,
				-16.3534f,
				0f,
				0f,
				0.2f,
				0.7f,
				0f,
				-0.2f,
				0f,
				8.2004f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2f,
				0f,
				0f,
				-7.0182f,
				0f,
				0f,
				0.2f,
				0f,
				0f,
				-0.2f,
				0f,
				3.0623f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2f,
				0f,
				0f,
				1.0805f,
				0f,
				0f,
				0.2f,
				0f,
				0f,
				-0.2f,
				0f,
				-3.2179f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2f,
				0f,
				0f,
				-1.1242f,
				0f,
				0f,
				0.2f,
				0f,
				0f,
				-0.2f,
				0f,
				-4.4679f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1524f,
				-0.177f,
				0f,
				2.0369f,
				0f,
				0f,
				0.1708f,
				0f,
				-0.177f,
				0.1524f,
				0f,
				-5.5558f,
				0f,
				0f,
				0f,
				1f
			}, true));
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				-0.1429f,
				0.1399f,
				0f,
				3.9895f,
				0f,
				0f,
				0.2f,
				0f,
				0.1399f,
				0.1429f,
				0f,
				-7.261f,
				0f,
				0f,
				0f,
				1f
			}, true));
			// Final tree entry. Its pair (-9.7419, 3.3723) matches the last radius-2 circle at
			// (-9.742, 3.372).
			multipleStaticRenderingEntry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[16]
			{
				0.2f,
				0f,
				0f,
				-9.7419f,
				0f,
				0f,
				0.2f,
				0f,
				0f,
				-0.2f,
				0f,
				3.3723f,
				0f,
				0f,
				0f,
				1f
			}, true));
			// Clearing first drops every collider from an earlier reset, including the old trigger
			// rectangles. The four trigger fields are then pointed at freshly created shapes
			// below, so UpdateManual always reads rectangles that are registered with the world.
			CollisionWorld.ClearColliders();
			// 41 segments follow. Each starts exactly where the previous one ended, running from
			// (28.703, 0.903) round to that same point, so together they form one closed outline.
			// The outline has four narrow arms, one per exit trigger. This first segment starts
			// the dormitory arm, which lies between z ≈ 0.9 and z ≈ 4.27 and reaches x ≈ 28.7.
			CollisionWorld.AddCollider(new CollisionSegment(28.703f, 0.903f, 15.365f, 0.917f, true));
			CollisionWorld.AddCollider(new CollisionSegment(15.365f, 0.917f, 13.495f, -0.523f, true));
			CollisionWorld.AddCollider(new CollisionSegment(13.495f, -0.523f, 11.105f, -3.541f, true));
			CollisionWorld.AddCollider(new CollisionSegment(11.105f, -3.541f, 8.692f, -7.23f, true));
			CollisionWorld.AddCollider(new CollisionSegment(8.692f, -7.23f, 6.935f, -9.053f, true));
			CollisionWorld.AddCollider(new CollisionSegment(6.935f, -9.053f, 5.301f, -10.191f, true));
			CollisionWorld.AddCollider(new CollisionSegment(5.301f, -10.191f, 4.346f, -12.224f, true));
			// This segment and the two after it form the ForestB arm: x from about 1.08 to 4.37,
			// reaching down to z ≈ -24.1. The ForestB trigger at (2.5, -14.5) lies between its
			// sides.
			CollisionWorld.AddCollider(new CollisionSegment(4.346f, -12.224f, 4.374f, -24.075f, true));
			CollisionWorld.AddCollider(new CollisionSegment(4.374f, -24.075f, 1.084f, -24.142f, true));
			CollisionWorld.AddCollider(new CollisionSegment(1.084f, -24.142f, 1.094f, -12.233f, true));
			CollisionWorld.AddCollider(new CollisionSegment(1.094f, -12.233f, -0.55f, -10.729f, true));
			CollisionWorld.AddCollider(new CollisionSegment(-0.55f, -10.729f, -2.864f, -10.141f, true));
			CollisionWorld.AddCollider(new CollisionSegment(-2.864f, -10.141f, -4.447f, -7.149f, true));
			CollisionWorld.AddCollider(new CollisionSegment(-4.447f, -7.149f, -6.352f, -5.551f, true));
			CollisionWorld.AddCollider(new CollisionSegment(-6.352f, -5.551f, -8.804f, -4.89f, true));
			CollisionWorld.AddCollider(new CollisionSegment(-8.804f, -4.89f, -11.79f, -3.018f, true));
			// Start of the school-area arm, which reaches x ≈ -25.5 between z ≈ -3.0 and z ≈
			// -0.17. The school trigger at (-17.5, -1.5) sits inside it.
			CollisionWorld.AddCollider(new CollisionSegment(-11.79f, -3.018f, -25.494f, -2.997f, true));
			CollisionWorld.AddCollider(new CollisionSegment(-25.494f, -2.997f, -25.504f, -0.168f, true));
			CollisionWorld.AddCollider(new CollisionSegment(-25.504f, -0.168f, -15.143f, -0.169f, true));
			CollisionWorld.AddCollider(new CollisionSegment(-15.143f, -0.169f, -13.479f, 0.987f, true));
			CollisionWorld.AddCollider(new CollisionSegment(-13.479f, 0.987f, -13.456f, 2.862f, true));
			CollisionWorld.AddCollider(new CollisionSegment(-13.456f, 2.862f, -14.606f, 5.046f, true));
			CollisionWorld.AddCollider(new CollisionSegment(-14.606f, 5.046f, -15.13f, 7.171f, true));
			CollisionWorld.AddCollider(new CollisionSegment(-15.13f, 7.171f, -15.133f, 10.183f, true));
			CollisionWorld.AddCollider(new CollisionSegment(-15.133f, 10.183f, -11.542f, 12.413f, true));
			CollisionWorld.AddCollider(new CollisionSegment(-11.542f, 12.413f, -9.832f, 16.444f, true));
			CollisionWorld.AddCollider(new CollisionSegment(-9.832f, 16.444f, -8.768f, 21.944f, true));
			// The village arm: sides at x ≈ -8.78 and x ≈ -5.52, capped at z ≈ 29.5. The village
			// trigger centered at (-7, 23) lies inside it.
			CollisionWorld.AddCollider(new CollisionSegment(-8.768f, 21.944f, -8.782f, 29.537f, true));
			CollisionWorld.AddCollider(new CollisionSegment(-8.782f, 29.537f, -5.527f, 29.515f, true));
			CollisionWorld.AddCollider(new CollisionSegment(-5.527f, 29.515f, -5.507f, 21.936f, true));
			CollisionWorld.AddCollider(new CollisionSegment(-5.507f, 21.936f, -5.521f, 18.64f, true));
			CollisionWorld.AddCollider(new CollisionSegment(-5.521f, 18.64f, -2.714f, 15.774f, true));
			CollisionWorld.AddCollider(new CollisionSegment(-2.714f, 15.774f, 0.526f, 15.415f, true));
			CollisionWorld.AddCollider(new CollisionSegment(0.526f, 15.415f, 2.948f, 13.431f, true));
			CollisionWorld.AddCollider(new CollisionSegment(2.948f, 13.431f, 6.33f, 12.364f, true));
			CollisionWorld.AddCollider(new CollisionSegment(6.33f, 12.364f, 7.471f, 10.763f, true));
			CollisionWorld.AddCollider(new CollisionSegment(7.471f, 10.763f, 10.935f, 8.746f, true));
			CollisionWorld.AddCollider(new CollisionSegment(10.935f, 8.746f, 12.342f, 6.091f, true));
			CollisionWorld.AddCollider(new CollisionSegment(12.342f, 6.091f, 15.362f, 4.249f, true));
			CollisionWorld.AddCollider(new CollisionSegment(15.362f, 4.249f, 28.694f, 4.27f, true));
			// Closing segment, ending where the first segment began. Moving any vertex of the
			// outline means editing both segments that share it, or the outline opens.
			CollisionWorld.AddCollider(new CollisionSegment(28.694f, 4.27f, 28.703f, 0.903f, true));
			// The four exit rectangles are the only colliders here that pass false as the last
			// argument. Each is 4 × 4 with 0 as the fifth argument. Assigning inside the
			// AddCollider call stores the field and registers the shape in one step.
			CollisionWorld.AddCollider(ToDormitoryAreaCollider = new CollisionRectangle(18.5f, 2.5f, 4f, 4f, 0f, false));
			CollisionWorld.AddCollider(ToForestBCollider = new CollisionRectangle(2.5f, -14.5f, 4f, 4f, 0f, false));
			CollisionWorld.AddCollider(ToSchoolAreaCollider = new CollisionRectangle(-17.5f, -1.5f, 4f, 4f, 0f, false));
			CollisionWorld.AddCollider(ToVillageCollider = new CollisionRectangle(-7f, 23f, 4f, 4f, 0f, false));
			// 28 circles of radius 2 follow. Each sits at the rounded fourth and twelfth values of
			// a tree entry whose eighth value is 0.
			CollisionWorld.AddCollider(new CollisionCircle(-7.707f, 10.351f, 2f, true));
			CollisionWorld.AddCollider(new CollisionCircle(9.704f, -3.542f, 2f, true));
			CollisionWorld.AddCollider(new CollisionCircle(-8.786f, 6.308f, 2f, true));
			CollisionWorld.AddCollider(new CollisionCircle(-6.798f, 5.699f, 2f, true));
			CollisionWorld.AddCollider(new CollisionCircle(5.27f, 6.2f, 2f, true));
			CollisionWorld.AddCollider(new CollisionCircle(2.351f, 7.818f, 2f, true));
			CollisionWorld.AddCollider(new CollisionCircle(5.244f, 2.89f, 2f, true));
			CollisionWorld.AddCollider(new CollisionCircle(1.409f, 10.824f, 2f, true));
			CollisionWorld.AddCollider(new CollisionCircle(6.982f, 4.919f, 2f, true));
			CollisionWorld.AddCollider(new CollisionCircle(9.414f, 6.811f, 2f, true));
			CollisionWorld.AddCollider(new CollisionCircle(5.244f, 2.89f, 2f, true));
			CollisionWorld.AddCollider(new CollisionCircle(7.082f, 7.694f, 2f, true));
			CollisionWorld.AddCollider(new CollisionCircle(2.859f, 4.346f, 2f, true));
			CollisionWorld.AddCollider(new CollisionCircle(0.289f, 5.626f, 2f, true));
			CollisionWorld.AddCollider(new CollisionCircle(11.47f, 5.277f, 2f, true));
			CollisionWorld.AddCollider(new CollisionCircle(4.212f, 10.145f, 2f, true));
			CollisionWorld.AddCollider(new CollisionCircle(-0.212f, 12.848f, 2f, true));
			CollisionWorld.AddCollider(new CollisionCircle(11.49f, -1.148f, 2f, true));
			CollisionWorld.AddCollider(new CollisionCircle(-0.653f, 10.028f, 2f, true));
			CollisionWorld.AddCollider(new CollisionCircle(-6.571f, 7.875f, 2f, true));
			CollisionWorld.AddCollider(new CollisionCircle(-4.776f, 4.286f, 2f, true));
			CollisionWorld.AddCollider(new CollisionCircle(5.981f, -7.155f, 2f, true));
			CollisionWorld.AddCollider(new CollisionCircle(-7.018f, 3.062f, 2f, true));
			CollisionWorld.AddCollider(new CollisionCircle(1.081f, -3.218f, 2f, true));
			CollisionWorld.AddCollider(new CollisionCircle(-1.124f, -4.468f, 2f, true));
			CollisionWorld.AddCollider(new CollisionCircle(2.037f, -5.556f, 2f, true));
			CollisionWorld.AddCollider(new CollisionCircle(3.99f, -7.261f, 2f, true));
			CollisionWorld.AddCollider(new CollisionCircle(-9.742f, 3.372f, 2f, true));
			// Small circles of radius 0.1 in two runs. The first seven lie along the wall segments
			// between (-11.79, -3.018) and (-2.864, -10.141). The next eleven follow the western
			// segments from z ≈ 1.15 up to z ≈ 18.7.
			CollisionWorld.AddCollider(new CollisionCircle(-11.298f, -3.18f, 0.1f, true));
			CollisionWorld.AddCollider(new CollisionCircle(-10.003f, -3.819f, 0.1f, true));
			CollisionWorld.AddCollider(new CollisionCircle(-8.722f, -4.654f, 0.1f, true));
			CollisionWorld.AddCollider(new CollisionCircle(-7.308f, -5.119f, 0.1f, true));
			CollisionWorld.AddCollider(new CollisionCircle(-6.04f, -5.59f, 0.1f, true));
			CollisionWorld.AddCollider(new CollisionCircle(-4.931f, -6.439f, 0.1f, true));
			CollisionWorld.AddCollider(new CollisionCircle(-3.977f, -7.467f, 0.1f, true));
			CollisionWorld.AddCollider(new CollisionCircle(-13.296f, 1.152f, 0.1f, true));
			CollisionWorld.AddCollider(new CollisionCircle(-13.308f, 2.661f, 0.1f, true));
			CollisionWorld.AddCollider(new CollisionCircle(-13.869f, 4.017f, 0.1f, true));
			CollisionWorld.AddCollider(new CollisionCircle(-14.543f, 5.362f, 0.1f, true));
			CollisionWorld.AddCollider(new CollisionCircle(-14.838f, 6.784f, 0.1f, true));
			CollisionWorld.AddCollider(new CollisionCircle(-14.891f, 8.549f, 0.1f, true));
			CollisionWorld.AddCollider(new CollisionCircle(-14.359f, 10.374f, 0.1f, true));
			CollisionWorld.AddCollider(new CollisionCircle(-10.966f, 13.387f, 0.1f, true));
			CollisionWorld.AddCollider(new CollisionCircle(-10.15f, 15.287f, 0.1f, true));
			CollisionWorld.AddCollider(new CollisionCircle(-9.525f, 17.118f, 0.1f, true));
			CollisionWorld.AddCollider(new CollisionCircle(-9.162f, 18.729f, 0.1f, true));
			// Two pairs of 0.4 squares. One pair sits at z 19.24 in the village arm, the other at
			// x ≈ 14.92 in the dormitory arm. They share their positions with light-parameter
			// triples used at Night, such as (-8.555, 19.238) and (14.916, 1.153).
			CollisionWorld.AddCollider(new CollisionRectangle(-8.551f, 19.24f, 0.4f, 0.4f, 0f, true));
			CollisionWorld.AddCollider(new CollisionRectangle(-5.848f, 19.24f, 0.4f, 0.4f, 0f, true));
			CollisionWorld.AddCollider(new CollisionRectangle(14.923f, 1.157f, 0.4f, 0.4f, 0f, true));
			CollisionWorld.AddCollider(new CollisionRectangle(14.927f, 3.914f, 0.4f, 0.4f, 0f, true));
			// 0.5 squares and 0.2 circles at the school arm's entrance. The squares line up with
			// the light triples (-13.164, -2.708) and (-13.195, -0.297), the only two triples
			// whose third value is 0.81 rather than 1.05.
			CollisionWorld.AddCollider(new CollisionRectangle(-13.185f, -2.686f, 0.5f, 0.5f, 0f, true));
			CollisionWorld.AddCollider(new CollisionRectangle(-13.177f, -0.3f, 0.5f, 0.5f, 0f, true));
			CollisionWorld.AddCollider(new CollisionCircle(-14.71f, -2.684f, 0.2f, true));
			CollisionWorld.AddCollider(new CollisionCircle(-14.71f, -0.321f, 0.2f, true));
			// The remaining circles each have their own radius, from 0.091 up to 0.64, rather than
			// the fixed sizes used above.
			CollisionWorld.AddCollider(new CollisionCircle(-0.214f, 2.057f, 0.25f, true));
			CollisionWorld.AddCollider(new CollisionCircle(14.47f, 0.745f, 0.35f, true));
			CollisionWorld.AddCollider(new CollisionCircle(-3.109f, -8.804f, 0.35f, true));
			CollisionWorld.AddCollider(new CollisionCircle(1.448f, -12.539f, 0.35f, true));
			CollisionWorld.AddCollider(new CollisionCircle(-2.478f, -9.601f, 0.55f, true));
			CollisionWorld.AddCollider(new CollisionCircle(-0.069f, 2.36f, 0.104f, true));
			CollisionWorld.AddCollider(new CollisionCircle(-0.038f, 2.538f, 0.091f, true));
			CollisionWorld.AddCollider(new CollisionCircle(-12.86f, -2.828f, 0.167f, true));
			// Four overlapping circles of radii 0.514, 0.3, 0.64 and 0.343, plus one of 0.098, run
			// from (-13.45, 10.572) to (-11.161, 12.895). This follows the wall segment from
			// (-15.133, 10.183) to (-11.542, 12.413).
			CollisionWorld.AddCollider(new CollisionCircle(-13.45f, 10.572f, 0.514f, true));
			CollisionWorld.AddCollider(new CollisionCircle(-12.787f, 11.192f, 0.3f, true));
			CollisionWorld.AddCollider(new CollisionCircle(-11.606f, 11.342f, 0.64f, true));
			CollisionWorld.AddCollider(new CollisionCircle(-11.062f, 12.363f, 0.343f, true));
			CollisionWorld.AddCollider(new CollisionCircle(-11.161f, 12.895f, 0.098f, true));
			CollisionWorld.AddCollider(new CollisionCircle(-5.016f, 17.665f, 0.199f, true));
			CollisionWorld.AddCollider(new CollisionCircle(-5.48f, 17.978f, 0.361f, true));
			// A snow renderer left from an earlier reset is taken out of Graphics before the field
			// is replaced. Repeated resets therefore keep only one snow renderer registered.
			if (SnowRenderer != null)
			{
				Graphics.RemoveRenderer(SnowRenderer);
			}
			// Built at every Time, unlike the light renderer, which exists only at Night.
			SnowRenderer = Graphics.CreateParticleRenderer(ParticleType.Snow, Resources["effect/snow.tex"]);
			SnowRenderer.Priority = LayerPriority.SnowParticleRendererPriority;
			// The index array holds 15 distinct values from 0 to 35. The two preceding count
			// arguments multiply to 6 × 6 = 36, so every index stays below that product.
			SnowRenderer.SnowParametersArray = StageUtil.CreateSnowParametersArray(-24f, -18f, 8f, 8f, 6, 6, new int[15]
			{
				0,
				1,
				4,
				5,
				11,
				18,
				23,
				24,
				27,
				28,
				29,
				30,
				33,
				34,
				35
			});
			// 400 particles. Time restarts at 0 on each reset, and UpdateCommon then adds
			// EffectSpeed / 60 per call.
			SnowRenderer.ParticleCount = 400;
			SnowRenderer.Time = 0f;
			// The particle renderers use CameraObject, not FieldCamera. FieldCamera reaches
			// rendering only through SetCamera in UpdateManual.
			SnowRenderer.Camera = CameraObject;
			Graphics.AddRenderer(SnowRenderer);
			// The previous light renderer is removed from Graphics whatever the new Time is, so
			// its particles are not kept registered across a reset into Day or Afternoon.
			if (LightRenderer != null)
			{
				Graphics.RemoveRenderer(LightRenderer);
			}
			// Only a Night reset assigns a new LightRenderer. UpdateCommon checks the field for
			// null before advancing its Time.
			if (Time == StageTime.Night)
			{
				LightRenderer = Graphics.CreateParticleRenderer(ParticleType.Light, Resources["effect/light.tex"]);
				LightRenderer.Priority = LayerPriority.LightParticleRendererPriority;
				// The 48 floats form 16 triples. By their first two values: two sit at the school
				// arm, four at the village arm at z ≈ 19.24 and 21.97, and ten form two rows of
				// five along the dormitory arm, at z ≈ 1.15 and z ≈ 3.9, from x ≈ 14.9 to x ≈
				// 24.0.
				LightRenderer.LightParametersArray = StageUtil.CreateLightParametersArray(1f, 0.96f, 0.65f, 0.5f, new float[48]
				{
					-13.164f,
					-2.708f,
					0.81f,
					-13.195f,
					-0.297f,
					0.81f,
					-8.555f,
					19.238f,
					1.05f,
					-5.79f,
					19.242f,
					1.05f,
					-8.554f,
					21.969f,
					1.05f,
					-5.803f,
					21.967f,
					1.05f,
					14.916f,
					1.153f,
					1.05f,
					17.108f,
					1.157f,
					1.05f,
					19.238f,
					1.166f,
					1.05f,
					21.479f,
					1.146f,
					1.05f,
					24.049f,
					1.163f,
					1.05f,
					14.919f,
					3.899f,
					1.05f,
					17.098f,
					3.903f,
					1.05f,
					19.234f,
					3.902f,
					1.05f,
					21.481f,
					3.854f,
					1.05f,
					24.019f,
					3.898f,
					1.05f
				});
				// Time starts at 0 here too, so the light renderer's counter restarts on every
				// night reset.
				LightRenderer.Time = 0f;
				LightRenderer.Camera = CameraObject;
				Graphics.AddRenderer(LightRenderer);
			}
			// A new floor effect renderer is built on each reset with priority 3. That value is
			// given as a plain number, not through LayerPriority as the particle renderers'
			// priorities are.
			FloorEffectRenderer = Graphics.CreateEffectRenderer();
			FloorEffectRenderer.Camera = CameraObject;
			FloorEffectRenderer.Priority = 3;
			// Ten EffectEntry objects, each built from light.tex with sizes 0.4 and 0.4. RotationX
			// is set to DegToRad(90), about 1.5708 radians.
			FloorEffect = new EffectEntry[10];
			for (int i = 0; i < 10; i++)
			{
				FloorEffect[i] = new EffectEntry(Resources["effect/light.tex"], 0.4f, 0.4f);
				FloorEffect[i].RotationX = UtilMath.DegToRad(90f);
				FloorEffectRenderer.AddEntry(FloorEffect[i]);
				FloorEffectRenderer.AddEntry(FloorEffect[i]);
			}
			// Registered while disabled. The entries stay reachable through the FloorEffect array
			// field.
			FloorEffectRenderer.Enabled = false;
			Graphics.AddRenderer(FloorEffectRenderer);
			// Callbacks are cleared at the very end of every reset. A handler set before
			// ResetObjects is lost, so the owning code must assign the callbacks after this method
			// returns.
			OnMoveToDormitoryArea = null;
			OnMoveToSchoolArea = null;
			OnMoveToForestB = null;
			OnMoveToVillage = null;
			// With EffectSpeed at 1, each UpdateCommon call adds 1 / 60 ≈ 0.0167 to the particle
			// times, so 60 calls add about 1.0.
			EffectSpeed = 1f;
		}

		/// <summary>
		/// Runs base.UpdateCommon first, then this stage's per-update work. Only characters whose
		/// Visible is true get CurrentEnvironment set to Snow, and they get it on every call. A
		/// hidden character keeps whatever environment it last had until it becomes visible again.
		/// </summary>
		public override void UpdateCommon()
		{
			base.UpdateCommon();
			foreach (Character item in Characters.Where((Character c) => c.Visible))
			{
				item.CurrentEnvironment = EnvironmentType.Snow;
			}
			// SnowRenderer is dereferenced with no null check, so this depends on ResetObjects
			// having created it. LightRenderer is tested first because only a night reset creates
			// one. With EffectSpeed 0.5, each call adds 0.5 / 60 ≈ 0.0083.
			SnowRenderer.Time += EffectSpeed / 60f;
			if (LightRenderer != null)
			{
				LightRenderer.Time += EffectSpeed / 60f;
			}
		}

		/// <summary>
		/// Places the camera over Kaede, then polls the four exit triggers. The camera fields are
		/// all written before SetCamera so it receives this update's position.
		/// </summary>
		public override void UpdateManual()
		{
			// The look-at point is Kaede's x and z at a fixed height of 1.1. The eye sits at
			// Kaede's x, height 10.5, and 5 units further along z. For Kaede at (2, 0, -3) this
			// gives an eye at (2, 10.5, 2) looking at (2, 1.1, -3). The offset is always 9.4 up
			// and 5 back, so the viewing angle stays the same as Kaede moves.
			FieldCamera.LookAtX = Kaede.PositionX;
			FieldCamera.LookAtY = 1.1f;
			FieldCamera.LookAtZ = Kaede.PositionZ;
			// Adding 0f leaves x equal to Kaede's x; only z is offset.
			FieldCamera.PositionX = Kaede.PositionX + 0f;
			FieldCamera.PositionY = 10.5f;
			FieldCamera.PositionZ = Kaede.PositionZ + 5f;
			// Near 0.1 and Far 100 are rewritten on every call along with the position.
			FieldCamera.Near = 0.1f;
			FieldCamera.Far = 100f;
			// 0.61086524 is 35° in radians (35 × π / 180).
			FieldCamera.FOV = 0.61086524f;
			SetCamera(FieldCamera, 1.8f);
			// The four checks run in sequence and independently, so more than one callback could
			// run in one update if more than one Collision[0] were true. The rectangles lie in
			// separate arms far apart. The null test comes first, so a trigger field is indexed
			// only when its handler is set.
			if (OnMoveToDormitoryArea != null && ToDormitoryAreaCollider.Collision[0])
			{
				OnMoveToDormitoryArea();
			}
			if (OnMoveToForestB != null && ToForestBCollider.Collision[0])
			{
				OnMoveToForestB();
			}
			if (OnMoveToSchoolArea != null && ToSchoolAreaCollider.Collision[0])
			{
				OnMoveToSchoolArea();
			}
			if (OnMoveToVillage != null && ToVillageCollider.Collision[0])
			{
				OnMoveToVillage();
			}
		}

		/// <summary>
		/// Every call ends in an exception. A non-null name reaches InvalidOperationException, and
		/// a null name fails at ToLower with NullReferenceException.
		/// </summary>
		public override Syouji GetSyoujiByName(string name)
		{
			name.ToLower();
			throw new InvalidOperationException();
		}

		/// <summary>
		/// Returns null for every name, so callers asking this stage for a node must handle a null
		/// result.
		/// </summary>
		public override StaticRenderingEntry GetNodeByName(string name)
		{
			return null;
		}

		/// <summary>
		/// Does nothing; no per-visit state is kept here beyond what ResetObjects rebuilds.
		/// </summary>
		public override void ResetState()
		{
		}

		/// <summary>
		/// Does nothing on exit. Renderers, colliders and callbacks stay as ResetObjects left them
		/// until it runs again.
		/// </summary>
		public override void ExitArea()
		{
		}
	}
}
