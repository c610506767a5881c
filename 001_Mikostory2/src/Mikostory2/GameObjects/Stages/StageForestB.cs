/*
 * Builds and runs the outdoor ForestB stage: it lists the assets each time of day needs, builds
 * the scene from them, and on each frame sets footstep surfaces, moves the camera and fires the
 * prayer and exit events. GetRequiredResources and ResetObjects both branch on Time, so every key
 * ResetObjects reads from Resources must be in the list for the same Time. ResetObjects creates
 * the trigger colliders and SnowRenderer that UpdateCommon and UpdateManual read, so it must run
 * before either update. The move and prayer callbacks are public properties for other code to
 * assign; ResetObjects clears the two move callbacks and re-arms the prayer. ExitArea stops the
 * looping river sound that ResetObjects started.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mirai.Common.Util;
using Mikostory2.Tasks.Game;
using Mikostory2.GameObjects.Characters;
using Mirai.Common.Physics;
using Mirai.Common.Graphics;

namespace Mikostory2.GameObjects.Stages
{
	/// <summary>
	/// A Stage whose scene is rebuilt from scratch on each ResetObjects call. The constructor only
	/// creates the camera, so the collider and renderer fields stay null until the first reset.
	/// </summary>
	public class StageForestB : Stage
	{
		/// <summary>
		/// Built once in the constructor and fully repositioned on every UpdateManual call, so no
		/// camera placement carries over from one frame to the next.
		/// </summary>
		private Camera FieldCamera;

		/// <summary>
		/// Set only in ResetObjects, where each is built with an extra false argument that the wall
		/// and obstacle colliders do not get. The class reads these shapes only through their
		/// per-character Collision flags.
		/// </summary>
		private CollisionShape ToForestACollider;
		/// <summary>
		/// Checked through Collision[0] in UpdateManual to invoke OnMoveToSchoolArea. It is placed
		/// at (-12, -2), inside the western corridor whose wall segments run out to x = -18.787.
		/// </summary>
		private CollisionShape ToSchoolAreaCollider;
		/// <summary>
		/// Picks the Wood footstep surface in UpdateCommon. It is checked before the entrance
		/// circles, so it wins wherever they overlap.
		/// </summary>
		private CollisionShape BridgeCollider;
		/// <summary>
		/// Entrance circles at the two ends of the bridge. Their centres (-1.722, -0.626) and
		/// (1.327, 1.273) average to (-0.1975, 0.3235), which is the bridge rectangle's position
		/// rounded, so moving the bridge means moving both circles too.
		/// </summary>
		private CollisionShape BridgeEntranceCollider1;
		private CollisionShape BridgeEntranceCollider2;
		/// <summary>
		/// Prayer trigger. UpdateManual reads only its Collision[0] entry, together with Kaede's
		/// rotation.
		/// </summary>
		private CollisionShape HondenInoriCollider;

		/// <summary>
		/// Latch that limits the prayer to one firing per ResetObjects. UpdateManual sets it when
		/// the prayer starts, and only ResetObjects clears it.
		/// </summary>
		private bool InoriDone = false;

		/// <summary>
		/// UpdateManual invokes this on every frame in which Collision[0] of the ForestA trigger is
		/// set, not only on entry, so the handler must cope with repeated calls or leave the stage.
		/// ResetObjects sets it to null, so it has to be assigned again after each reset.
		/// </summary>
		public Action OnMoveToForestA
		{
			get;
			set;
		}

		/// <summary>
		/// Same rules as OnMoveToForestA: it is invoked on each frame while the school-area trigger
		/// reports contact, and ResetObjects clears it.
		/// </summary>
		public Action OnMoveToSchoolArea
		{
			get;
			set;
		}

		public override bool IsIndoors
		{
			get { return false; }
		}

		/// <summary>
		/// Day and afternoon share the forestb track; night switches to the foresta track.
		/// </summary>
		public override String DefaultBGMFileDay
		{
			get { return "bgm/bgm_forestb.bgm"; }
		}

		public override String DefaultBGMFileAfternoon
		{
			get { return "bgm/bgm_forestb.bgm"; }
		}

		public override String DefaultBGMFileNight
		{
			get { return "bgm/bgm_foresta.bgm"; }
		}

		/// <summary>
		/// All three times of day use the same effect file, so among these defaults only the music
		/// changes with Time.
		/// </summary>
		public override String DefaultBGFXFileDay
		{
			get { return "bgfx/bgfx_outside_03.bfx"; }
		}

		public override String DefaultBGFXFileAfternoon
		{
			get { return "bgfx/bgfx_outside_03.bfx"; }
		}

		public override String DefaultBGFXFileNight
		{
			get { return "bgfx/bgfx_outside_03.bfx"; }
		}

		/// <summary>
		/// Invoked once when the prayer starts, before Kaede is stopped and locked. Unlike the two
		/// move callbacks, ResetObjects does not clear it, so a handler assigned once stays across
		/// resets.
		/// </summary>
		public Action OnInori
		{
			get;
			set;
		}

		/// <summary>
		/// Passes StageType.ForestB to the base and leaves resources, renderers and colliders to
		/// ResetObjects.
		/// </summary>
		public StageForestB(GameTask task)
			: base(task, StageType.ForestB)
		{
			FieldCamera = new Camera();
		}

		/// <summary>
		/// Returns a new list on each call: first the assets every time of day uses, then a
		/// floor/stage texture and six skybox faces chosen by Time. An unrecognised Time throws
		/// InvalidOperationException, as the three switches in ResetObjects also do, so a new
		/// StageTime value has to be handled in all four switches.
		/// </summary>
		public override List<String> GetRequiredResources()
		{
			var list = new List<String>();

			// Mesh files. The floor goes to FloorRenderer, the tree is drawn many times as one
			// multiple model, and every other mesh here is attached to StageRenderer one by one.
			list.Add(@"stage/forest_b_floor.sm");
			list.Add(@"stage/forest_b_wall.sm");
			list.Add(@"stage/forest_b_snow01.sm");
			list.Add(@"stage/forest_b_snow02.sm");
			list.Add(@"stage/forest_b_snow03.sm");
			list.Add(@"stage/forest_b_honden.sm");
			list.Add(@"stage/forest_b_isitourou_01.sm");
			list.Add(@"stage/forest_b_isitourou_02.sm");
			list.Add(@"stage/forest_b_isitourou_03.sm");
			list.Add(@"stage/forest_b_isitourou_04.sm");
			list.Add(@"stage/forest_b_isitourou_05.sm");
			list.Add(@"stage/forest_b_isitourou_06.sm");
			list.Add(@"stage/forest_b_isitourou_07.sm");
			list.Add(@"stage/forest_b_isitourou_08.sm");
			list.Add(@"stage/forest_b_kui_01.sm");
			list.Add(@"stage/forest_b_kui_02.sm");
			list.Add(@"stage/forest_b_kui_03.sm");
			list.Add(@"stage/forest_b_kui_04.sm");
			list.Add(@"stage/forest_b_kui_05.sm");
			list.Add(@"stage/forest_b_kui_06.sm");
			list.Add(@"stage/forest_b_kui_07.sm");
			list.Add(@"stage/forest_b_kui_08.sm");
			list.Add(@"stage/forest_b_kui_09.sm");
			list.Add(@"stage/forest_b_kui_10.sm");
			list.Add(@"stage/forest_b_kui_11.sm");
			list.Add(@"stage/forest_b_kui_12.sm");
			list.Add(@"stage/forest_b_kui_13.sm");
			list.Add(@"stage/forest_b_kui_14.sm");
			list.Add(@"stage/forest_b_kui_15.sm");
			list.Add(@"stage/forest_b_kui_16.sm");
			list.Add(@"stage/forest_b_kui_17.sm");
			list.Add(@"stage/forest_b_kui_18.sm");
			list.Add(@"stage/forest_b_kui_19.sm");
			list.Add(@"stage/forest_b_kui_20.sm");
			list.Add(@"stage/forest_b_kui_21.sm");
			list.Add(@"stage/forest_b_kui_22.sm");
			list.Add(@"stage/forest_b_kui_23.sm");
			list.Add(@"stage/forest_b_kui_24.sm");
			list.Add(@"stage/forest_b_rock01.sm");
			list.Add(@"stage/forest_b_rock02.sm");
			list.Add(@"stage/forest_b_rock03.sm");
			list.Add(@"stage/forest_b_rock04.sm");
			list.Add(@"stage/forest_b_rock05.sm");
			list.Add(@"stage/forest_b_rock06.sm");
			list.Add(@"stage/forest_b_rock07.sm");
			list.Add(@"stage/forest_b_rock08.sm");
			list.Add(@"stage/forest_b_torii_02.sm");
			list.Add(@"stage/forest_b_torii_01.sm");
			list.Add(@"stage/forest_b_tourou_01.sm");
			list.Add(@"stage/forest_b_tourou_02.sm");
			list.Add(@"stage/forest_b_saku_1.sm");
			list.Add(@"stage/forest_b_saku_2.sm");
			list.Add(@"stage/forest_b_tree.sm");
			// The only character file in the list; nothing in this class reads it back by key.
			list.Add(@"character/idle_inori.ka");
			// The snow texture feeds the snow particle renderer. The light texture is needed at
			// every time of day because the ten floor effect entries built in ResetObjects always
			// use it, not only the night light particles.
			list.Add("effect/snow.tex");
			list.Add("effect/light.tex");
			// Footstep sounds whose names match the Snow, Dirt and Wood surfaces that UpdateCommon
			// assigns; ResetObjects loops the river sound.
			list.Add(@"sfx/foot_snow.sfx");
			list.Add(@"sfx/foot_dirt.sfx");
			list.Add(@"sfx/foot_wood.sfx");
			list.Add(@"sfx/river.sfx");
			// Each branch adds the texture mapped to the "forest_b" name and the six skybox faces
			// that ResetObjects passes to SkyboxRenderer for the same Time.
			switch(Time)
			{
				case StageTime.Day:
					list.Add(@"stage/forest_b.tex");
					list.Add(@"skybox/fuyu_kumo_back.tex");
					list.Add(@"skybox/fuyu_kumo_front.tex");
					list.Add(@"skybox/fuyu_kumo_left.tex");
					list.Add(@"skybox/fuyu_kumo_right.tex");
					list.Add(@"skybox/fuyu_kumo_up.tex");
					list.Add(@"skybox/fuyu_kumo_down.tex");
					break;
				case StageTime.Afternoon:
					list.Add(@"stage/forest_b_evening.tex");
					list.Add(@"skybox/fuyu_kumo_afternoon_back.tex");
					list.Add(@"skybox/fuyu_kumo_afternoon_front.tex");
					list.Add(@"skybox/fuyu_kumo_afternoon_left.tex");
					list.Add(@"skybox/fuyu_kumo_afternoon_right.tex");
					list.Add(@"skybox/fuyu_kumo_afternoon_up.tex");
					list.Add(@"skybox/fuyu_kumo_afternoon_down.tex");
					break;
				case StageTime.Night:
					list.Add(@"stage/forest_b_night.tex");
					list.Add(@"skybox/fuyu_kumo_night_back.tex");
					list.Add(@"skybox/fuyu_kumo_night_front.tex");
					list.Add(@"skybox/fuyu_kumo_night_left.tex");
					list.Add(@"skybox/fuyu_kumo_night_right.tex");
					list.Add(@"skybox/fuyu_kumo_night_up.tex");
					list.Add(@"skybox/fuyu_kumo_night_down.tex");
					list.Add(@"effect/light.tex");
					break;
				default:
					throw new InvalidOperationException();
			}
			return list;
		}

		/// <summary>
		/// Rebuilds the scene in this order: background colour, fog and ambient colours, skybox,
		/// floor, stage models, tree instances, colliders, particles, floor effects, then per-reset
		/// state and the river loop. It reads Resources by key, so the assets from
		/// GetRequiredResources for the current Time must already be loaded. Models, colliders and
		/// the snow renderer are cleared or removed before being rebuilt, so calling it again
		/// replaces them instead of stacking them.
		/// </summary>
		public override void ResetObjects()
		{
			// Fixed background colour for every time of day, set before the time switch.
			BackgroundRenderer.R = 0.765f;
			BackgroundRenderer.G = 0.772f;
			BackgroundRenderer.B = 0.863f;
			BackgroundRenderer.A = 1.0f;

			// In every branch the stage ambient is 255/255 = 1.0 on all channels, so only fog,
			// particle ambient and character ambient change with Time. For example, afternoon
			// tints characters to (1.0, 0.796, 0.553) with a fourth fog argument of 110, and night
			// darkens them to (0.545, 0.571, 0.598) with 90.
			switch(Time)
			{
				case StageTime.Day:
					SetStageFog(0.788f, 0.8f, 0.871f, 70.0f);
					SetCharacterFog(0.788f, 0.8f, 0.871f, 70.0f);
					SetStageAmbientColor(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f);
					SetParticleAmbientColor(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f);
					SetCharacterAmbientColor(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f);
					// Faces go in the order left, right, up, down, front, back. This differs from
					// the order in GetRequiredResources, so only the keys have to match, not their
					// place in the list.
					SkyboxRenderer.SetTextures(
						Resources["skybox/fuyu_kumo_left.tex"], Resources["skybox/fuyu_kumo_right.tex"],
						Resources["skybox/fuyu_kumo_up.tex"], Resources["skybox/fuyu_kumo_down.tex"],
						Resources["skybox/fuyu_kumo_front.tex"], Resources["skybox/fuyu_kumo_back.tex"]);
					break;
				case StageTime.Afternoon:
					SetStageFog(0.8f, 0.637f, 0.442f, 110.0f);
					SetCharacterFog(0.8f, 0.637f, 0.442f, 110.0f);
					SetStageAmbientColor(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f);
					SetParticleAmbientColor(1.0f, 0.796f, 0.553f);
					SetCharacterAmbientColor(1.0f, 0.796f, 0.553f);
					SkyboxRenderer.SetTextures(
						Resources["skybox/fuyu_kumo_afternoon_left.tex"], Resources["skybox/fuyu_kumo_afternoon_right.tex"],
						Resources["skybox/fuyu_kumo_afternoon_up.tex"], Resources["skybox/fuyu_kumo_afternoon_down.tex"],
						Resources["skybox/fuyu_kumo_afternoon_front.tex"], Resources["skybox/fuyu_kumo_afternoon_back.tex"]);
					break;
				case StageTime.Night:
					SetStageFog(0.09f, 0.141f, 0.196f, 90.0f);
					SetCharacterFog(0.09f, 0.141f, 0.196f, 90.0f);
					SetStageAmbientColor(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f);
					SetParticleAmbientColor(0.545f, 0.571f, 0.598f);
					SetCharacterAmbientColor(0.545f, 0.571f, 0.598f);
					SkyboxRenderer.SetTextures(
						Resources["skybox/fuyu_kumo_night_left.tex"], Resources["skybox/fuyu_kumo_night_right.tex"],
						Resources["skybox/fuyu_kumo_night_up.tex"], Resources["skybox/fuyu_kumo_night_down.tex"],
						Resources["skybox/fuyu_kumo_night_front.tex"], Resources["skybox/fuyu_kumo_night_back.tex"]);
					break;
				default:
					throw new InvalidOperationException();
			}

			// The skybox renderer is added only after its textures are set for the current Time.
			Graphics.AddRenderer(SkyboxRenderer);
			// Clearing first keeps repeated resets from attaching the floor mesh twice.
			FloorRenderer.ClearModels();

			// The floor and stage renderers both map the "forest_b" name to a time-specific
			// texture, and both switches pick the same file for each Time; changing one without
			// the other would light the floor and the props differently.
			switch(Time)
			{
				case StageTime.Day:
					FloorRenderer.TextureDictionary["forest_b"] = Resources["stage/forest_b.tex"];
					break;
				case StageTime.Afternoon:
					FloorRenderer.TextureDictionary["forest_b"] = Resources["stage/forest_b_evening.tex"];
					break;
				case StageTime.Night:
					FloorRenderer.TextureDictionary["forest_b"] = Resources["stage/forest_b_night.tex"];
					break;
				default:
					throw new InvalidOperationException();
			}

			// The floor mesh is the only model attached to FloorRenderer.
			FloorRenderer.AttachModel(Resources["stage/forest_b_floor.sm"]);

			// Cleared for the same reason as the floor renderer, before the walls, snow and props
			// are attached.
			StageRenderer.ClearModels();

			switch(Time)
			{
				case StageTime.Day:
					StageRenderer.TextureDictionary["forest_b"] = Resources["stage/forest_b.tex"];
					break;
				case StageTime.Afternoon:
					StageRenderer.TextureDictionary["forest_b"] = Resources["stage/forest_b_evening.tex"];
					break;
				case StageTime.Night:
					StageRenderer.TextureDictionary["forest_b"] = Resources["stage/forest_b_night.tex"];
					break;
				default:
					throw new InvalidOperationException();
			}
			// Attached in the same order as in GetRequiredResources, leaving out the floor and
			// tree meshes.
			StageRenderer.AttachModel(Resources["stage/forest_b_wall.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_b_snow01.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_b_snow02.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_b_snow03.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_b_honden.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_b_isitourou_01.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_b_isitourou_02.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_b_isitourou_03.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_b_isitourou_04.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_b_isitourou_05.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_b_isitourou_06.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_b_isitourou_07.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_b_isitourou_08.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_b_kui_01.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_b_kui_02.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_b_kui_03.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_b_kui_04.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_b_kui_05.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_b_kui_06.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_b_kui_07.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_b_kui_08.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_b_kui_09.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_b_kui_10.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_b_kui_11.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_b_kui_12.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_b_kui_13.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_b_kui_14.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_b_kui_15.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_b_kui_16.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_b_kui_17.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_b_kui_18.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_b_kui_19.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_b_kui_20.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_b_kui_21.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_b_kui_22.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_b_kui_23.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_b_kui_24.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_b_rock01.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_b_rock02.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_b_rock03.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_b_rock04.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_b_rock05.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_b_rock06.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_b_rock07.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_b_rock08.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_b_torii_02.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_b_torii_01.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_b_tourou_01.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_b_tourou_02.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_b_saku_1.sm"]);
			StageRenderer.AttachModel(Resources["stage/forest_b_saku_2.sm"]);
			{
				// One tree mesh drawn once per RenderingState, 103 times in all. Each float array
				// is a 4x4 matrix written row by row, with the translation in the fourth column,
				// as the 0, 0, 0, 1 last row shows. Each "* 1.0f" leaves its value unchanged.
				var entry = StageRenderer.AttachMultipleModel(Resources["stage/forest_b_tree.sm"]);
				// Traced for this entry, a local point (x, y, z) maps to (0.2x + 0.027, 0.2z +
				// 0.7484, -0.2y + 6.6524). The mesh's local z becomes world height, and the tree
				// is scaled by 0.2 on every axis.
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.2f * 1.0f, 0.0f, 0.0f, 0.0270f * 1.0f, 
				0.0f, 0.0f, 0.2f * 1.0f, 0.7484f * 1.0f, 
				0.0f, -0.2f * 1.0f, 0.0f, 6.6524f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				// Rotated entries mix local x and y into both horizontal axes. Here the horizontal
				// scale is sqrt(0.1885² + 0.136²) ≈ 0.232, while height uses 0.1732, so a tree
				// need not be scaled evenly. The fourth value of row two, 0.7484 here, is the base
				// height.
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.1885f * 1.0f, -0.136f * 1.0f, 0.0f, 2.1036f * 1.0f, 
				0.0f, 0.0f, 0.1732f * 1.0f, 0.7484f * 1.0f, 
				-0.136f * 1.0f, -0.1885f * 1.0f, 0.0f, 11.2191f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.0933f * 1.0f, -0.1769f * 1.0f, 0.0f, 13.7604f * 1.0f, 
				0.0f, 0.0f, 0.2732f * 1.0f, 0.7484f * 1.0f, 
				-0.1769f * 1.0f, -0.0933f * 1.0f, 0.0f, -13.0175f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.1582f * 1.0f, 0.0774f * 1.0f, 0.0f, 3.8872f * 1.0f, 
				0.0f, 0.0f, 0.1761f * 1.0f, 0.7477f * 1.0f, 
				0.0774f * 1.0f, -0.1582f * 1.0f, 0.0f, -18.4752f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.1885f * 1.0f, -0.136f * 1.0f, 0.0f, -8.8524f * 1.0f, 
				0.0f, 0.0f, 0.1732f * 1.0f, 0.7484f * 1.0f, 
				-0.136f * 1.0f, -0.1885f * 1.0f, 0.0f, 6.3997f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.0933f * 1.0f, -0.1769f * 1.0f, 0.0f, -16.9544f * 1.0f, 
				0.0f, 0.0f, 0.2732f * 1.0f, 0.7484f * 1.0f, 
				-0.1769f * 1.0f, -0.0933f * 1.0f, 0.0f, 1.7986f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.2f * 1.0f, 0.0f, 0.0f, -12.4088f * 1.0f, 
				0.0f, 0.0f, 0.2f * 1.0f, 0.7484f * 1.0f, 
				0.0f, -0.2f * 1.0f, 0.0f, 1.5369f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				// A lower base height, 0.3249, that several entries share.
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.1582f * 1.0f, 0.0774f * 1.0f, 0.0f, -0.2213f * 1.0f, 
				0.0f, 0.0f, 0.1761f * 1.0f, 0.3249f * 1.0f, 
				0.0774f * 1.0f, -0.1582f * 1.0f, 0.0f, -11.8741f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.1885f * 1.0f, -0.136f * 1.0f, 0.0f, -1.7443f * 1.0f, 
				0.0f, 0.0f, 0.1732f * 1.0f, 0.3249f * 1.0f, 
				-0.136f * 1.0f, -0.1885f * 1.0f, 0.0f, -9.3943f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.0933f * 1.0f, -0.1769f * 1.0f, 0.0f, -7.4966f * 1.0f, 
				0.0f, 0.0f, 0.2732f * 1.0f, 0.7484f * 1.0f, 
				-0.1769f * 1.0f, -0.0933f * 1.0f, 0.0f, -9.8569f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.2f * 1.0f, 0.0f, 0.0f, -3.8208f * 1.0f, 
				0.0f, 0.0f, 0.2f * 1.0f, 0.7484f * 1.0f, 
				0.0f, -0.2f * 1.0f, 0.0f, -13.961f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.1582f * 1.0f, 0.0774f * 1.0f, 0.0f, -4.105f * 1.0f, 
				0.0f, 0.0f, 0.1761f * 1.0f, 0.3249f * 1.0f, 
				0.0774f * 1.0f, -0.1582f * 1.0f, 0.0f, -6.3408f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.1885f * 1.0f, -0.136f * 1.0f, 0.0f, 9.0165f * 1.0f, 
				0.0f, 0.0f, 0.1732f * 1.0f, 0.7484f * 1.0f, 
				-0.136f * 1.0f, -0.1885f * 1.0f, 0.0f, -9.2123f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.0933f * 1.0f, -0.1769f * 1.0f, 0.0f, 6.212f * 1.0f, 
				0.0f, 0.0f, 0.2732f * 1.0f, 0.7484f * 1.0f, 
				-0.1769f * 1.0f, -0.0933f * 1.0f, 0.0f, -12.0536f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.2f * 1.0f, 0.0f, 0.0f, 8.2313f * 1.0f, 
				0.0f, 0.0f, 0.2f * 1.0f, 0.7484f * 1.0f, 
				0.0f, -0.2f * 1.0f, 0.0f, -6.9029f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.1582f * 1.0f, 0.0774f * 1.0f, 0.0f, 4.869f * 1.0f, 
				0.0f, 0.0f, 0.1761f * 1.0f, 0.4819f * 1.0f, 
				0.0774f * 1.0f, -0.1582f * 1.0f, 0.0f, -5.7818f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.2f * 1.0f, 0.0f, 0.0f, 8.7498f * 1.0f, 
				0.0f, 0.0f, 0.2f * 1.0f, 0.7484f * 1.0f, 
				0.0f, -0.2f * 1.0f, 0.0f, -12.9263f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.1885f * 1.0f, -0.136f * 1.0f, 0.0f, 2.5911f * 1.0f, 
				0.0f, 0.0f, 0.1732f * 1.0f, 0.7484f * 1.0f, 
				-0.136f * 1.0f, -0.1885f * 1.0f, 0.0f, 13.6461f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.2f * 1.0f, 0.0f, 0.0f, 8.1601f * 1.0f, 
				0.0f, 0.0f, 0.2f * 1.0f, 0.7484f * 1.0f, 
				0.0f, -0.2f * 1.0f, 0.0f, 12.7574f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.1885f * 1.0f, -0.136f * 1.0f, 0.0f, 8.6762f * 1.0f, 
				0.0f, 0.0f, 0.1732f * 1.0f, 0.7484f * 1.0f, 
				-0.136f * 1.0f, -0.1885f * 1.0f, 0.0f, 17.3241f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.1582f * 1.0f, 0.0774f * 1.0f, 0.0f, 2.1033f * 1.0f, 
				0.0f, 0.0f, 0.1761f * 1.0f, 0.7484f * 1.0f, 
				0.0774f * 1.0f, -0.1582f * 1.0f, 0.0f, 8.5712f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.2f * 1.0f, 0.0f, 0.0f, -1.157f * 1.0f, 
				0.0f, 0.0f, 0.2f * 1.0f, 0.7484f * 1.0f, 
				0.0f, -0.2f * 1.0f, 0.0f, 9.6427f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.0933f * 1.0f, -0.1769f * 1.0f, 0.0f, 11.1357f * 1.0f, 
				0.0f, 0.0f, 0.2732f * 1.0f, 0.7484f * 1.0f, 
				-0.1769f * 1.0f, -0.0933f * 1.0f, 0.0f, 7.1519f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.1885f * 1.0f, -0.136f * 1.0f, 0.0f, -6.9821f * 1.0f, 
				0.0f, 0.0f, 0.1732f * 1.0f, 0.7484f * 1.0f, 
				-0.136f * 1.0f, -0.1885f * 1.0f, 0.0f, 4.1458f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.1885f * 1.0f, -0.136f * 1.0f, 0.0f, 14.3083f * 1.0f, 
				0.0f, 0.0f, 0.1732f * 1.0f, 0.7484f * 1.0f, 
				-0.136f * 1.0f, -0.1885f * 1.0f, 0.0f, 0.8366f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.0933f * 1.0f, -0.1769f * 1.0f, 0.0f, -0.183f * 1.0f, 
				0.0f, 0.0f, 0.2732f * 1.0f, 0.3249f * 1.0f, 
				-0.1769f * 1.0f, -0.0933f * 1.0f, 0.0f, -10.2641f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.2f * 1.0f, 0.0f, 0.0f, -15.0886f * 1.0f, 
				0.0f, 0.0f, 0.2f * 1.0f, 0.7484f * 1.0f, 
				0.0f, -0.2f * 1.0f, 0.0f, 3.1953f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				-0.1935f * 1.0f, -0.0507f * 1.0f, 0.0f, -5.4992f * 1.0f, 
				0.0f, 0.0f, 0.2732f * 1.0f, 0.7484f * 1.0f, 
				-0.0507f * 1.0f, 0.1935f * 1.0f, 0.0f, 8.0698f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				-0.1752f * 1.0f, -0.1527f * 1.0f, 0.0f, 16.2649f * 1.0f, 
				0.0f, 0.0f, 0.1732f * 1.0f, 0.7484f * 1.0f, 
				-0.1527f * 1.0f, 0.1752f * 1.0f, 0.0f, -7.776f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.0394f * 1.0f, -0.1717f * 1.0f, 0.0f, 12.6837f * 1.0f, 
				0.0f, 0.0f, 0.1761f * 1.0f, 0.7484f * 1.0f, 
				-0.1717f * 1.0f, -0.0394f * 1.0f, 0.0f, -0.565f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				-0.0454f * 1.0f, -0.1948f * 1.0f, 0.0f, 15.2461f * 1.0f, 
				0.0f, 0.0f, 0.2f * 1.0f, 0.7484f * 1.0f, 
				-0.1948f * 1.0f, 0.0454f * 1.0f, 0.0f, -2.802f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.0933f * 1.0f, -0.1769f * 1.0f, 0.0f, 11.3385f * 1.0f, 
				0.0f, 0.0f, 0.2732f * 1.0f, 0.7484f * 1.0f, 
				-0.1769f * 1.0f, -0.0933f * 1.0f, 0.0f, 5.7869f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.2f * 1.0f, 0.0f, 0.0f, 11.9004f * 1.0f, 
				0.0f, 0.0f, 0.2f * 1.0f, 0.7484f * 1.0f, 
				0.0f, -0.2f * 1.0f, 0.0f, -16.4774f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.1582f * 1.0f, 0.0774f * 1.0f, 0.0f, 8.6508f * 1.0f, 
				0.0f, 0.0f, 0.1761f * 1.0f, 0.7484f * 1.0f, 
				0.0774f * 1.0f, -0.1582f * 1.0f, 0.0f, 9.4039f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.1885f * 1.0f, -0.136f * 1.0f, 0.0f, 1.7651f * 1.0f, 
				0.0f, 0.0f, 0.1732f * 1.0f, 0.5942f * 1.0f, 
				-0.136f * 1.0f, -0.1885f * 1.0f, 0.0f, 16.3109f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.0933f * 1.0f, -0.1769f * 1.0f, 0.0f, 0.7833f * 1.0f, 
				0.0f, 0.0f, 0.2732f * 1.0f, 0.7484f * 1.0f, 
				-0.1769f * 1.0f, -0.0933f * 1.0f, 0.0f, -21.3009f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.2f * 1.0f, 0.0f, 0.0f, 4.361f * 1.0f, 
				0.0f, 0.0f, 0.2f * 1.0f, 0.7484f * 1.0f, 
				0.0f, -0.2f * 1.0f, 0.0f, -13.4056f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.1582f * 1.0f, 0.0774f * 1.0f, 0.0f, -2.7766f * 1.0f, 
				0.0f, 0.0f, 0.1761f * 1.0f, 0.7484f * 1.0f, 
				0.0774f * 1.0f, -0.1582f * 1.0f, 0.0f, 7.258f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.1885f * 1.0f, -0.136f * 1.0f, 0.0f, 12.6037f * 1.0f, 
				0.0f, 0.0f, 0.1732f * 1.0f, 0.7484f * 1.0f, 
				-0.136f * 1.0f, -0.1885f * 1.0f, 0.0f, 3.9997f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.1754f * 1.0f, -0.0166f * 1.0f, 0.0f, 15.6548f * 1.0f, 
				0.0f, 0.0f, 0.1761f * 1.0f, 0.5974f * 1.0f, 
				-0.0166f * 1.0f, -0.1754f * 1.0f, 0.0f, -11.2752f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				-0.0128f * 1.0f, -0.1996f * 1.0f, 0.0f, 3.0039f * 1.0f, 
				0.0f, 0.0f, 0.2732f * 1.0f, 0.5761f * 1.0f, 
				-0.1996f * 1.0f, 0.0128f * 1.0f, 0.0f, 19.7283f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.1885f * 1.0f, -0.136f * 1.0f, 0.0f, -15.9431f * 1.0f, 
				0.0f, 0.0f, 0.1732f * 1.0f, 0.7484f * 1.0f, 
				-0.136f * 1.0f, -0.1885f * 1.0f, 0.0f, -5.8822f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.0933f * 1.0f, -0.1769f * 1.0f, 0.0f, -17.8944f * 1.0f, 
				0.0f, 0.0f, 0.2732f * 1.0f, 0.7484f * 1.0f, 
				-0.1769f * 1.0f, -0.0933f * 1.0f, 0.0f, -3.5926f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.1582f * 1.0f, 0.0774f * 1.0f, 0.0f, -9.8162f * 1.0f, 
				0.0f, 0.0f, 0.1761f * 1.0f, 0.7484f * 1.0f, 
				0.0774f * 1.0f, -0.1582f * 1.0f, 0.0f, -6.7654f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.1582f * 1.0f, 0.0774f * 1.0f, 0.0f, -13.9392f * 1.0f, 
				0.0f, 0.0f, 0.1761f * 1.0f, 0.7484f * 1.0f, 
				0.0774f * 1.0f, -0.1582f * 1.0f, 0.0f, 1.4112f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.0933f * 1.0f, -0.1769f * 1.0f, 0.0f, 5.9174f * 1.0f, 
				0.0f, 0.0f, 0.2732f * 1.0f, 0.7484f * 1.0f, 
				-0.1769f * 1.0f, -0.0933f * 1.0f, 0.0f, -19.7758f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.1582f * 1.0f, 0.0774f * 1.0f, 0.0f, -13.7508f * 1.0f, 
				0.0f, 0.0f, 0.1761f * 1.0f, 0.7484f * 1.0f, 
				0.0774f * 1.0f, -0.1582f * 1.0f, 0.0f, -4.4056f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.0933f * 1.0f, -0.1769f * 1.0f, 0.0f, 2.5559f * 1.0f, 
				0.0f, 0.0f, 0.2732f * 1.0f, 0.5388f * 1.0f, 
				-0.1769f * 1.0f, -0.0933f * 1.0f, 0.0f, 17.9891f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.2f * 1.0f, 0.0f, 0.0f, 4.2659f * 1.0f, 
				0.0f, 0.0f, 0.2f * 1.0f, 0.7484f * 1.0f, 
				0.0f, -0.2f * 1.0f, 0.0f, -15.1716f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				-0.0741f * 1.0f, -0.2202f * 1.0f, 0.0f, 4.7696f * 1.0f, 
				0.0f, 0.0f, 0.1732f * 1.0f, 0.4618f * 1.0f, 
				-0.2202f * 1.0f, 0.0741f * 1.0f, 0.0f, -4.2663f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.0592f * 1.0f, -0.1911f * 1.0f, 0.0f, -10.0453f * 1.0f, 
				0.0f, 0.0f, 0.2f * 1.0f, 0.7484f * 1.0f, 
				-0.1911f * 1.0f, -0.0592f * 1.0f, 0.0f, 2.7233f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.1567f * 1.0f, -0.1243f * 1.0f, 0.0f, 10.8952f * 1.0f, 
				0.0f, 0.0f, 0.2f * 1.0f, 0.7484f * 1.0f, 
				-0.1243f * 1.0f, -0.1567f * 1.0f, 0.0f, 1.1439f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				-0.0369f * 1.0f, -0.1966f * 1.0f, 0.0f, 8.0325f * 1.0f, 
				0.0f, 0.0f, 0.2732f * 1.0f, 0.7484f * 1.0f, 
				-0.1966f * 1.0f, 0.0369f * 1.0f, 0.0f, 15.0593f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				-0.0369f * 1.0f, -0.1966f * 1.0f, 0.0f, 10.9882f * 1.0f, 
				0.0f, 0.0f, 0.2732f * 1.0f, 0.7484f * 1.0f, 
				-0.1966f * 1.0f, 0.0369f * 1.0f, 0.0f, -5.3687f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.1567f * 1.0f, -0.1243f * 1.0f, 0.0f, 10.3952f * 1.0f, 
				0.0f, 0.0f, 0.2f * 1.0f, 0.7484f * 1.0f, 
				-0.1243f * 1.0f, -0.1567f * 1.0f, 0.0f, 3.3763f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.0933f * 1.0f, -0.1769f * 1.0f, 0.0f, -20.8209f * 1.0f, 
				0.0f, 0.0f, 0.2732f * 1.0f, 0.7484f * 1.0f, 
				-0.1769f * 1.0f, -0.0933f * 1.0f, 0.0f, -3.8115f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.1885f * 1.0f, -0.136f * 1.0f, 0.0f, -13.3128f * 1.0f, 
				0.0f, 0.0f, 0.1732f * 1.0f, 0.7484f * 1.0f, 
				-0.136f * 1.0f, -0.1885f * 1.0f, 0.0f, -9.6783f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				-0.0369f * 1.0f, -0.1966f * 1.0f, 0.0f, -19.4396f * 1.0f, 
				0.0f, 0.0f, 0.2732f * 1.0f, 0.7484f * 1.0f, 
				-0.1966f * 1.0f, 0.0369f * 1.0f, 0.0f, 0.6872f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.1567f * 1.0f, -0.1243f * 1.0f, 0.0f, -22.0967f * 1.0f, 
				0.0f, 0.0f, 0.2f * 1.0f, 0.7484f * 1.0f, 
				-0.1243f * 1.0f, -0.1567f * 1.0f, 0.0f, 0.3632f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.1523f * 1.0f, 0.1296f * 1.0f, 0.0f, -6.2656f * 1.0f, 
				0.0f, 0.0f, 0.2f * 1.0f, 0.3249f * 1.0f, 
				0.1296f * 1.0f, -0.1523f * 1.0f, 0.0f, -6.8401f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.1523f * 1.0f, 0.1296f * 1.0f, 0.0f, 5.6911f * 1.0f, 
				0.0f, 0.0f, 0.2f * 1.0f, 0.7484f * 1.0f, 
				0.1296f * 1.0f, -0.1523f * 1.0f, 0.0f, -9.2249f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.1857f * 1.0f, -0.0743f * 1.0f, 0.0f, -6.603f * 1.0f, 
				0.0f, 0.0f, 0.2732f * 1.0f, 0.7484f * 1.0f, 
				-0.0743f * 1.0f, -0.1857f * 1.0f, 0.0f, -4.4606f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.2316f * 1.0f, 0.0186f * 1.0f, 0.0f, -0.6525f * 1.0f, 
				0.0f, 0.0f, 0.1732f * 1.0f, 0.7484f * 1.0f, 
				0.0186f * 1.0f, -0.2316f * 1.0f, 0.0f, -18.792f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.2316f * 1.0f, 0.0186f * 1.0f, 0.0f, 11.97f * 1.0f, 
				0.0f, 0.0f, 0.1732f * 1.0f, 0.7484f * 1.0f, 
				0.0186f * 1.0f, -0.2316f * 1.0f, 0.0f, -3.0775f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				// The only entry with a negative base height, -0.1021.
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.177f * 1.0f, -0.1506f * 1.0f, 0.0f, -0.1338f * 1.0f, 
				0.0f, 0.0f, 0.1732f * 1.0f, -0.1021f * 1.0f, 
				-0.1506f * 1.0f, -0.177f * 1.0f, 0.0f, -8.3194f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.1857f * 1.0f, -0.0743f * 1.0f, 0.0f, -4.5775f * 1.0f, 
				0.0f, 0.0f, 0.2732f * 1.0f, 0.3249f * 1.0f, 
				-0.0743f * 1.0f, -0.1857f * 1.0f, 0.0f, -9.4443f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.2316f * 1.0f, 0.0186f * 1.0f, 0.0f, -0.0782f * 1.0f, 
				0.0f, 0.0f, 0.1732f * 1.0f, 0.3249f * 1.0f, 
				0.0186f * 1.0f, -0.2316f * 1.0f, 0.0f, -15.0169f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.0933f * 1.0f, -0.1769f * 1.0f, 0.0f, -2.5703f * 1.0f, 
				0.0f, 0.0f, 0.2732f * 1.0f, 0.7484f * 1.0f, 
				-0.1769f * 1.0f, -0.0933f * 1.0f, 0.0f, -16.0932f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.1582f * 1.0f, 0.0774f * 1.0f, 0.0f, -8.7549f * 1.0f, 
				0.0f, 0.0f, 0.1761f * 1.0f, 0.7484f * 1.0f, 
				0.0774f * 1.0f, -0.1582f * 1.0f, 0.0f, -4.3121f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.2f * 1.0f, 0.0f, 0.0f, 5.9653f * 1.0f, 
				0.0f, 0.0f, 0.2f * 1.0f, 0.7484f * 1.0f, 
				0.0f, -0.2f * 1.0f, 0.0f, -16.1853f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.0592f * 1.0f, -0.1911f * 1.0f, 0.0f, 9.7876f * 1.0f, 
				0.0f, 0.0f, 0.2f * 1.0f, 0.7484f * 1.0f, 
				-0.1911f * 1.0f, -0.0592f * 1.0f, 0.0f, 10.9183f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				-0.0741f * 1.0f, -0.2202f * 1.0f, 0.0f, 8.7223f * 1.0f, 
				0.0f, 0.0f, 0.1732f * 1.0f, 0.7484f * 1.0f, 
				-0.2202f * 1.0f, 0.0741f * 1.0f, 0.0f, 20.5625f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.0933f * 1.0f, -0.1769f * 1.0f, 0.0f, -4.5786f * 1.0f, 
				0.0f, 0.0f, 0.2732f * 1.0f, 0.7484f * 1.0f, 
				-0.1769f * 1.0f, -0.0933f * 1.0f, 0.0f, -16.505f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.1754f * 1.0f, -0.0166f * 1.0f, 0.0f, -11.4314f * 1.0f, 
				0.0f, 0.0f, 0.1761f * 1.0f, 0.7484f * 1.0f, 
				-0.0166f * 1.0f, -0.1754f * 1.0f, 0.0f, -4.1488f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.1582f * 1.0f, 0.0774f * 1.0f, 0.0f, -3.0002f * 1.0f, 
				0.0f, 0.0f, 0.1761f * 1.0f, 0.3249f * 1.0f, 
				0.0774f * 1.0f, -0.1582f * 1.0f, 0.0f, -12.4526f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.2316f * 1.0f, 0.0186f * 1.0f, 0.0f, -8.6085f * 1.0f, 
				0.0f, 0.0f, 0.1732f * 1.0f, 0.7484f * 1.0f, 
				0.0186f * 1.0f, -0.2316f * 1.0f, 0.0f, -13.5475f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.1885f * 1.0f, -0.136f * 1.0f, 0.0f, 9.0165f * 1.0f, 
				0.0f, 0.0f, 0.1732f * 1.0f, 0.7484f * 1.0f, 
				-0.136f * 1.0f, -0.1885f * 1.0f, 0.0f, -9.2123f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.2f * 1.0f, 0.0f, 0.0f, 5.9653f * 1.0f, 
				0.0f, 0.0f, 0.2f * 1.0f, 0.7484f * 1.0f, 
				0.0f, -0.2f * 1.0f, 0.0f, -16.1853f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.2f * 1.0f, 0.0f, 0.0f, 8.7498f * 1.0f, 
				0.0f, 0.0f, 0.2f * 1.0f, 0.7484f * 1.0f, 
				0.0f, -0.2f * 1.0f, 0.0f, -12.9263f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.2f * 1.0f, 0.0f, 0.0f, 4.2659f * 1.0f, 
				0.0f, 0.0f, 0.2f * 1.0f, 0.7484f * 1.0f, 
				0.0f, -0.2f * 1.0f, 0.0f, -15.1716f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.2f * 1.0f, 0.0f, 0.0f, 4.361f * 1.0f, 
				0.0f, 0.0f, 0.2f * 1.0f, 0.7484f * 1.0f, 
				0.0f, -0.2f * 1.0f, 0.0f, -13.4056f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.0933f * 1.0f, -0.1769f * 1.0f, 0.0f, 6.212f * 1.0f, 
				0.0f, 0.0f, 0.2732f * 1.0f, 0.7484f * 1.0f, 
				-0.1769f * 1.0f, -0.0933f * 1.0f, 0.0f, -12.0536f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.1523f * 1.0f, 0.1296f * 1.0f, 0.0f, 5.6911f * 1.0f, 
				0.0f, 0.0f, 0.2f * 1.0f, 0.7484f * 1.0f, 
				0.1296f * 1.0f, -0.1523f * 1.0f, 0.0f, -9.2249f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.1885f * 1.0f, -0.136f * 1.0f, 0.0f, -16.7711f * 1.0f, 
				0.0f, 0.0f, 0.1732f * 1.0f, 0.7484f * 1.0f, 
				-0.136f * 1.0f, -0.1885f * 1.0f, 0.0f, -9.4325f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.0933f * 1.0f, -0.1769f * 1.0f, 0.0f, 2.9976f * 1.0f, 
				0.0f, 0.0f, 0.2732f * 1.0f, 0.7484f * 1.0f, 
				-0.1769f * 1.0f, -0.0933f * 1.0f, 0.0f, -19.923f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.2f * 1.0f, 0.0f, 0.0f, -18.9367f * 1.0f, 
				0.0f, 0.0f, 0.2f * 1.0f, 0.7484f * 1.0f, 
				0.0f, -0.2f * 1.0f, 0.0f, -6.6008f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				-0.0369f * 1.0f, -0.1966f * 1.0f, 0.0f, 11.2718f * 1.0f, 
				0.0f, 0.0f, 0.2732f * 1.0f, 0.7484f * 1.0f, 
				-0.1966f * 1.0f, 0.0369f * 1.0f, 0.0f, -8.1103f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.2f * 1.0f, 0.0f, 0.0f, 10.8849f * 1.0f, 
				0.0f, 0.0f, 0.2f * 1.0f, 0.7484f * 1.0f, 
				0.0f, -0.2f * 1.0f, 0.0f, -12.1014f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.1523f * 1.0f, 0.1296f * 1.0f, 0.0f, -9.9805f * 1.0f, 
				0.0f, 0.0f, 0.2f * 1.0f, 0.7484f * 1.0f, 
				0.1296f * 1.0f, -0.1523f * 1.0f, 0.0f, -9.2249f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.2f * 1.0f, 0.0f, 0.0f, 8.6118f * 1.0f, 
				0.0f, 0.0f, 0.2f * 1.0f, 0.7484f * 1.0f, 
				0.0f, -0.2f * 1.0f, 0.0f, -15.4066f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.1582f * 1.0f, 0.0774f * 1.0f, 0.0f, 13.5413f * 1.0f, 
				0.0f, 0.0f, 0.1761f * 1.0f, 0.7484f * 1.0f, 
				0.0774f * 1.0f, -0.1582f * 1.0f, 0.0f, -6.202f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.0394f * 1.0f, -0.1717f * 1.0f, 0.0f, -23.3615f * 1.0f, 
				0.0f, 0.0f, 0.1761f * 1.0f, 0.7484f * 1.0f, 
				-0.1717f * 1.0f, -0.0394f * 1.0f, 0.0f, -2.8957f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.0933f * 1.0f, -0.1769f * 1.0f, 0.0f, -5.982f * 1.0f, 
				0.0f, 0.0f, 0.2732f * 1.0f, 0.7484f * 1.0f, 
				-0.1769f * 1.0f, -0.0933f * 1.0f, 0.0f, -12.1782f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				-0.0741f * 1.0f, -0.2202f * 1.0f, 0.0f, 13.5594f * 1.0f, 
				0.0f, 0.0f, 0.1732f * 1.0f, 0.7484f * 1.0f, 
				-0.2202f * 1.0f, 0.0741f * 1.0f, 0.0f, -9.3412f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.2f * 1.0f, 0.0f, 0.0f, 10.8849f * 1.0f, 
				0.0f, 0.0f, 0.2f * 1.0f, 0.7484f * 1.0f, 
				0.0f, -0.2f * 1.0f, 0.0f, -12.1014f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.2f * 1.0f, 0.0f, 0.0f, 8.0095f * 1.0f, 
				0.0f, 0.0f, 0.2f * 1.0f, 0.7484f * 1.0f, 
				0.0f, -0.2f * 1.0f, 0.0f, -18.0565f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.2316f * 1.0f, 0.0186f * 1.0f, 0.0f, -24.6427f * 1.0f, 
				0.0f, 0.0f, 0.1732f * 1.0f, 0.7484f * 1.0f, 
				0.0186f * 1.0f, -0.2316f * 1.0f, 0.0f, -0.8114f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.1567f * 1.0f, -0.1243f * 1.0f, 0.0f, -11.5509f * 1.0f, 
				0.0f, 0.0f, 0.2f * 1.0f, 0.7484f * 1.0f, 
				-0.1243f * 1.0f, -0.1567f * 1.0f, 0.0f, -12.6652f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.1567f * 1.0f, -0.1243f * 1.0f, 0.0f, -13.4724f * 1.0f, 
				0.0f, 0.0f, 0.2f * 1.0f, 0.7484f * 1.0f, 
				-0.1243f * 1.0f, -0.1567f * 1.0f, 0.0f, -6.7886f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.1523f * 1.0f, 0.1296f * 1.0f, 0.0f, -12.6177f * 1.0f, 
				0.0f, 0.0f, 0.2f * 1.0f, 0.7484f * 1.0f, 
				0.1296f * 1.0f, -0.1523f * 1.0f, 0.0f, -8.0905f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.1754f * 1.0f, -0.0166f * 1.0f, 0.0f, -7.3426f * 1.0f, 
				0.0f, 0.0f, 0.1761f * 1.0f, 0.5974f * 1.0f, 
				-0.0166f * 1.0f, -0.1754f * 1.0f, 0.0f, -16.6462f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				0.2f * 1.0f, 0.0f, 0.0f, -7.9286f * 1.0f, 
				0.0f, 0.0f, 0.2f * 1.0f, 0.7484f * 1.0f, 
				0.0f, -0.2f * 1.0f, 0.0f, -20.0195f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
				entry.Entries.Add(new MultipleStaticRenderingEntry.RenderingState(new float[] { 
				-0.0454f * 1.0f, -0.1948f * 1.0f, 0.0f, -3.8551f * 1.0f, 
				0.0f, 0.0f, 0.2f * 1.0f, 0.7484f * 1.0f, 
				-0.1948f * 1.0f, 0.0454f * 1.0f, 0.0f, -20.9053f * 1.0f, 
				0f, 0f, 0f, 1f
				}, true));
			}

			// ClearColliders drops the previous reset's colliders, including the six trigger
			// shapes, before they are rebuilt. The 35 segments that follow chain end to end, each
			// starting where the last one ended, and the final one returns to (6.927, 17.344),
			// closing the boundary.
			CollisionWorld.ClearColliders();
			CollisionWorld.AddCollider(new CollisionSegment(6.927f, 17.344f, 6.916f, 8.521f));
			CollisionWorld.AddCollider(new CollisionSegment(6.916f, 8.521f, 8.957f, 7.352f));
			CollisionWorld.AddCollider(new CollisionSegment(8.957f, 7.352f, 9.59f, 5.85f));
			CollisionWorld.AddCollider(new CollisionSegment(9.59f, 5.85f, 9.155f, 4.352f));
			CollisionWorld.AddCollider(new CollisionSegment(9.155f, 4.352f, 8.46f, 2.777f));
			CollisionWorld.AddCollider(new CollisionSegment(8.46f, 2.777f, 8.935f, 0.84f));
			CollisionWorld.AddCollider(new CollisionSegment(8.935f, 0.84f, 10.254f, -0.537f));
			CollisionWorld.AddCollider(new CollisionSegment(10.254f, -0.537f, 11.546f, -4.004f));
			CollisionWorld.AddCollider(new CollisionSegment(11.546f, -4.004f, 10.933f, -5.669f));
			CollisionWorld.AddCollider(new CollisionSegment(10.933f, -5.669f, 9.106f, -6.821f));
			CollisionWorld.AddCollider(new CollisionSegment(9.106f, -6.821f, 7.129f, -5.598f));
			CollisionWorld.AddCollider(new CollisionSegment(7.129f, -5.598f, 5.98f, -3.982f));
			CollisionWorld.AddCollider(new CollisionSegment(5.98f, -3.982f, 5.648f, -2.537f));
			CollisionWorld.AddCollider(new CollisionSegment(5.648f, -2.537f, 2.864f, -1.321f));
			CollisionWorld.AddCollider(new CollisionSegment(2.864f, -1.321f, 1.866f, 0.589f));
			CollisionWorld.AddCollider(new CollisionSegment(1.866f, 0.589f, -1.323f, -1.369f));
			CollisionWorld.AddCollider(new CollisionSegment(-1.323f, -1.369f, -0.286f, -4.013f));
			CollisionWorld.AddCollider(new CollisionSegment(-0.286f, -4.013f, 0.298f, -5.969f));
			CollisionWorld.AddCollider(new CollisionSegment(0.298f, -5.969f, -2.02f, -6.633f));
			CollisionWorld.AddCollider(new CollisionSegment(-2.02f, -6.633f, -3.155f, -6.152f));
			CollisionWorld.AddCollider(new CollisionSegment(-3.155f, -6.152f, -4.726f, -4.547f));
			CollisionWorld.AddCollider(new CollisionSegment(-4.726f, -4.547f, -9.301f, -3.209f));
			CollisionWorld.AddCollider(new CollisionSegment(-9.301f, -3.209f, -18.787f, -3.192f));
			CollisionWorld.AddCollider(new CollisionSegment(-18.787f, -3.192f, -18.774f, -0.248f));
			CollisionWorld.AddCollider(new CollisionSegment(-18.774f, -0.248f, -9.308f, -0.266f));
			CollisionWorld.AddCollider(new CollisionSegment(-9.308f, -0.266f, -7.293f, 0.242f));
			CollisionWorld.AddCollider(new CollisionSegment(-7.293f, 0.242f, -5.744f, 1.852f));
			CollisionWorld.AddCollider(new CollisionSegment(-5.744f, 1.852f, -3.925f, 2.008f));
			CollisionWorld.AddCollider(new CollisionSegment(-3.925f, 2.008f, -2.242f, 0.004f));
			CollisionWorld.AddCollider(new CollisionSegment(-2.242f, 0.004f, 0.898f, 2.021f));
			CollisionWorld.AddCollider(new CollisionSegment(0.898f, 2.021f, 1.773f, 5.085f));
			CollisionWorld.AddCollider(new CollisionSegment(1.773f, 5.085f, 3.865f, 6.513f));
			CollisionWorld.AddCollider(new CollisionSegment(3.865f, 6.513f, 4.419f, 8.528f));
			CollisionWorld.AddCollider(new CollisionSegment(4.419f, 8.528f, 4.44f, 17.339f));
			CollisionWorld.AddCollider(new CollisionSegment(4.44f, 17.339f, 6.927f, 17.344f));
			// Small circles with radii from 0.024 to 0.287 block single points inside the
			// boundary.
			CollisionWorld.AddCollider(new CollisionCircle(-2.387f, -5.709f, 0.16f));
			CollisionWorld.AddCollider(new CollisionCircle(-1.801f, -6.227f, 0.077f));
			CollisionWorld.AddCollider(new CollisionCircle(-0.241f, -5.682f, 0.102f));
			CollisionWorld.AddCollider(new CollisionCircle(5.515f, -1.994f, 0.104f));
			CollisionWorld.AddCollider(new CollisionCircle(5.875f, -2.318f, 0.13f));
			CollisionWorld.AddCollider(new CollisionCircle(6.079f, -2.881f, 0.024f));
			CollisionWorld.AddCollider(new CollisionCircle(9.281f, -2.906f, 0.038f));
			CollisionWorld.AddCollider(new CollisionCircle(8.143f, -3.826f, 0.051f));
			CollisionWorld.AddCollider(new CollisionCircle(2.789f, 3.838f, 0.103f));
			CollisionWorld.AddCollider(new CollisionCircle(6.836f, 7.785f, 0.287f));
			CollisionWorld.AddCollider(new CollisionCircle(6.582f, 8.454f, 0.024f));
			// Four rectangles that share the size 0.5 and the angle -1.027. Their positions match
			// the first four light positions in the night LightParametersArray to within about
			// 0.03, so moving one of these colliders means moving its light too.
			CollisionWorld.AddCollider(new CollisionRectangle(7.136f, -3.253f, 0.5f, 0.5f, -1.027f));
			CollisionWorld.AddCollider(new CollisionRectangle(9.117f, -1.85f, 0.5f, 0.5f, -1.027f));
			CollisionWorld.AddCollider(new CollisionRectangle(6.155f, -1.942f, 0.5f, 0.5f, -1.027f));
			CollisionWorld.AddCollider(new CollisionRectangle(8.158f, -0.508f, 0.5f, 0.5f, -1.027f));
			// Larger rectangle next to the prayer circle at (9.475, -4.57).
			CollisionWorld.AddCollider(new CollisionRectangle(9.917f, -5.153f, 0.8f, 0.81f, -0.98f));
			// Second group of four. It matches the light positions at x -6.496 / -8.158 and z
			// -2.953 / -0.510 to within about 0.06.
			CollisionWorld.AddCollider(new CollisionRectangle(-6.552f, -2.9f, 0.5f, 0.5f, 0f));
			CollisionWorld.AddCollider(new CollisionRectangle(-8.189f, -2.961f, 0.5f, 0.5f, 0f));
			CollisionWorld.AddCollider(new CollisionRectangle(-6.491f, -0.475f, 0.5f, 0.5f, 0f));
			CollisionWorld.AddCollider(new CollisionRectangle(-8.177f, -0.509f, 0.5f, 0.5f, 0f));
			// These two circles sit at the same two depths as the rectangle rows above, about z =
			// -2.9 and z = -0.5.
			CollisionWorld.AddCollider(new CollisionCircle(-9.576f, -2.909f, 0.31f));
			CollisionWorld.AddCollider(new CollisionCircle(-9.565f, -0.495f, 0.31f));
			// Match the last two light positions, (4.589, 9.012) and (6.818, 9.017), the pair
			// whose third light value is 1.05.
			CollisionWorld.AddCollider(new CollisionRectangle(4.588f, 9.011f, 0.4f, 0.4f, -1.5f));
			CollisionWorld.AddCollider(new CollisionRectangle(6.814f, 9.012f, 0.4f, 0.4f, -1.5f));
			// Assigning inside the AddCollider call both stores the field and registers the shape.
			// (6, 11) lies in the northern corridor walled at x = 4.44 and x = 6.927, up to z =
			// 17.34.
			CollisionWorld.AddCollider(ToForestACollider = new CollisionRectangle(6f, 11f, 4f, 4f, 0f, false));
			CollisionWorld.AddCollider(ToSchoolAreaCollider = new CollisionRectangle(-12f, -2f, 4f, 4f, 0f, false));
			// The bridge rectangle's position (-0.198, 0.324) is the midpoint of the two entrance
			// circles below.
			CollisionWorld.AddCollider(BridgeCollider = new CollisionRectangle(-0.198f, 0.324f, 1.554f, 3.592f, -1.014f, false));
			CollisionWorld.AddCollider(BridgeEntranceCollider1 = new CollisionCircle(-1.722f, -0.626f, 0.777f, false));
			CollisionWorld.AddCollider(BridgeEntranceCollider2 = new CollisionCircle(1.327f, 1.273f, 0.777f, false));
			// Prayer trigger of radius 0.5, beside the rectangle at (9.917, -5.153).
			CollisionWorld.AddCollider(HondenInoriCollider = new CollisionCircle(9.475f, -4.57f, 0.5f, false));

			// The old snow renderer is removed before a new one is created, so resets never leave
			// two snow layers drawing.
			if(SnowRenderer != null)
			{
				Graphics.RemoveRenderer(SnowRenderer);
			}

			SnowRenderer = Graphics.CreateParticleRenderer(ParticleType.Snow, Resources["effect/snow.tex"]);
			SnowRenderer.Priority = LayerPriority.SnowParticleRendererPriority;
			SnowRenderer.SnowParametersArray = StageUtil.CreateSnowParametersArray(
				-19.0f, -8.0f, 8.0f, 8.0f, 4, 3,
				new int[] { 8, 9 });
			// 800 particles. Time restarts at 0 so the per-frame step in UpdateCommon starts the
			// animation over.
			SnowRenderer.ParticleCount = 800;
			SnowRenderer.Time = 0.0f;
			// Particles follow CameraObject rather than FieldCamera.
			SnowRenderer.Camera = CameraObject;
			Graphics.AddRenderer(SnowRenderer);

			// Removed at every time of day but recreated only at Night, so day and afternoon draw
			// no light particles.
			if(LightRenderer != null)
			{
				Graphics.RemoveRenderer(LightRenderer);
			}

			if(Time == StageTime.Night)
			{
				LightRenderer = Graphics.CreateParticleRenderer(ParticleType.Light, Resources["effect/light.tex"]);
				LightRenderer.Priority = LayerPriority.LightParticleRendererPriority;
				// Four shared values come first, then ten triples, one per light. The first two
				// numbers of each triple match the rectangle collider positions; the third is 0.81
				// for eight lights and 1.05 for the two at z ≈ 9.01.
				LightRenderer.LightParametersArray = StageUtil.CreateLightParametersArray(
					0.85f, 0.82f, 0.45f, 0.5f,
					new float[] {
						7.137f, -3.260f, 0.81f,
						9.134f, -1.856f, 0.81f,
						6.163f, -1.918f, 0.81f,
						8.160f, -0.512f, 0.81f,

						-6.496f, -2.953f, 0.81f,
						-8.158f, -2.953f, 0.81f,
						-6.496f, -0.510f, 0.81f,
						-8.158f, -0.510f, 0.81f,

						4.589f, 9.012f, 1.05f,
						6.818f, 9.017f, 1.05f
					});
				// Restarts at 0 like the snow renderer. UpdateCommon advances it only while
				// LightRenderer is non-null.
				LightRenderer.Time = 0.0f;
				LightRenderer.Camera = CameraObject;
				Graphics.AddRenderer(LightRenderer);
			}

			// A new floor effect renderer with priority 3 is created on every reset, following
			// CameraObject like the particles.
			FloorEffectRenderer = Graphics.CreateEffectRenderer();
			FloorEffectRenderer.Camera = CameraObject;
			FloorEffectRenderer.Priority = 3;

			FloorEffect = new EffectEntry[10];
			// Each of the ten entries uses light.tex with size arguments 0.4, 0.4. Each is rotated
			// by DegToRad(90) ≈ 1.5708 radians about X and is fully opaque.
			for(int i = 0; i < 10; ++i)
			{
				FloorEffect[i] = new EffectEntry(Resources["effect/light.tex"], 0.4f, 0.4f);
				FloorEffect[i].RotationX = UtilMath.DegToRad(90.0f);
				FloorEffect[i].ColorA = 1.0f;
				FloorEffectRenderer.AddEntry(FloorEffect[i]);
			}
			// Added disabled. This class never sets Enabled back to true, and it gives the entries
			// no positions.
			FloorEffectRenderer.Enabled = false;
			Graphics.AddRenderer(FloorEffectRenderer);

			// Clears both move callbacks so no handler from before the reset can fire. Code that
			// wants the transitions must assign them again after ResetObjects.
			OnMoveToForestA = null;
			OnMoveToSchoolArea = null;

			// Re-arms the prayer trigger. With EffectSpeed 1.0 the particle clocks advance by 1/60
			// on each UpdateCommon call, reaching 1.0 after 60 calls.
			InoriDone = false;
			EffectSpeed = 1.0f;

			// A loop still playing from an earlier reset is stopped first, so only one river loop
			// plays.
			if(sfxRiverPlayer != null)
				StopAudio(sfxRiverPlayer);

			// Started on every reset and set to volume 0.40; ExitArea stops it when the area is
			// left.
			sfxRiverPlayer = LoopAudio(@"sfx/river.sfx", -0.26f, 0.34f, 0.0f);
			SetAudioVolume(sfxRiverPlayer, 0.40f);
		}

		/// <summary>
		/// Handle returned by LoopAudio and passed back to StopAudio and SetAudioVolume. It is null
		/// before the first reset and after ExitArea.
		/// </summary>
		private object sfxRiverPlayer;

		/// <summary>
		/// Runs the base update first, then sets each visible character's footstep surface and
		/// advances the particle clocks. Characters with Visible false are skipped and keep the
		/// surface they last had.
		/// </summary>
		public override void UpdateCommon()
		{
			base.UpdateCommon();

			foreach(var character in Characters.Where(c => c.Visible))
			{
				// The integer value of the character's type indexes every Collision array, so each
				// collider keeps one flag per character type.
				int index = (int)character.Type;

				// In every case, one of the three branches below overwrites this.
				character.CurrentEnvironment = EnvironmentType.Snow;

				// The bridge is checked first, then the entrances, then snow: a character inside
				// both the bridge rectangle and an entrance circle gets Wood.
				if(BridgeCollider.Collision[index])
				{
					character.CurrentEnvironment = EnvironmentType.Wood;
				}
				else if(BridgeEntranceCollider1.Collision[index] || BridgeEntranceCollider2.Collision[index])
				{
					character.CurrentEnvironment = EnvironmentType.Dirt;
				}
				else
				{
					character.CurrentEnvironment = EnvironmentType.Snow;
				}
			}

			// Uses SnowRenderer, which only ResetObjects creates; before the first reset this
			// dereferences null and throws NullReferenceException.
			SnowRenderer.Time += EffectSpeed / 60.0f;
			if(LightRenderer != null)
			{
				LightRenderer.Time += EffectSpeed / 60.0f;
			}
		}

		/// <summary>
		/// Aims the camera at Kaede each frame, then checks the prayer trigger and the two exit
		/// triggers, in that order. Each trigger is read only at Collision[0], the entry for the
		/// character type whose value is 0.
		/// </summary>
		public override void UpdateManual()
		{
			// The camera looks at (x, 1.1, z) from (x, 8.5, z + 5). That is 7.4 units higher and 5
			// units behind along z, a view tilted atan(7.4 / 5) ≈ 56° below horizontal. The FOV of
			// 0.61086524 radians is 35°.
			FieldCamera.LookAtX = Kaede.PositionX;
			FieldCamera.LookAtY = 1.1f;
			FieldCamera.LookAtZ = Kaede.PositionZ;
			// Adding 0.0f leaves x unchanged, so the camera stays straight behind Kaede along z.
			FieldCamera.PositionX = Kaede.PositionX + 0.0f;
			FieldCamera.PositionY = 8.5f;
			FieldCamera.PositionZ = Kaede.PositionZ + 5.0f;
			FieldCamera.Near = 0.1f;
			FieldCamera.Far = 100.0f;
			FieldCamera.FOV = 0.61086524f;
			SetCamera(FieldCamera, 1.8f);

			// Fires once per reset, and only while Kaede is inside the prayer circle with Rotation
			// strictly between -1.4684 and -0.6684. That window is 0.8 radians wide and centred on
			// -1.0684 (about -61°): a Rotation of -1.0 passes, while -0.5 or -1.5 does not.
			if(HondenInoriCollider.Collision[0] &&
				Kaede.Rotation < -0.6684f &&
				Kaede.Rotation > -1.4684f &&
				InoriDone == false)
			{
				// The callback is optional; the prayer action still plays when it is null.
				if(OnInori != null)
				{
					OnInori.Invoke();
				}

				// Set before the action starts, so later frames where Kaede is still in the circle
				// and facing the same way do not start the prayer again.
				InoriDone = true;

				// Kaede is stopped before the lock and the Inori action are applied.
				Kaede.Stop();
				Kaede.MovementLocked = true;
				// Movement stays locked until the prayer (Inori) action finishes and its callback
				// switches to IdleLoop and unlocks. If that callback never runs, Kaede cannot move
				// again.
				Kaede.SetAction(IdleAction.Inori, () =>
				{
					Kaede.SetAction(IdleAction.IdleLoop);
					Kaede.MovementLocked = false;
				});
			}

			// Not latched: this is called on every frame while contact lasts, with the same null
			// check as OnInori.
			if(OnMoveToForestA != null && ToForestACollider.Collision[0])
			{
				OnMoveToForestA.Invoke();
			}

			// Checked after the ForestA trigger, so if both reported contact in one frame, the
			// ForestA handler would run first.
			if(OnMoveToSchoolArea != null && ToSchoolAreaCollider.Collision[0])
			{
				OnMoveToSchoolArea.Invoke();
			}
		}

		/// <summary>
		/// Always throws InvalidOperationException; this stage resolves no Syouji by name. The
		/// ToLower result is discarded, but a null name throws NullReferenceException there first.
		/// </summary>
		public override Syouji GetSyoujiByName(string name)
		{
			name.ToLower();

			throw new InvalidOperationException();
		}

		/// <summary>
		/// Returns null for every name, including null.
		/// </summary>
		public override StaticRenderingEntry GetNodeByName(string name)
		{
			return null;
		}

		/// <summary>
		/// Empty; the per-reset state is set in ResetObjects.
		/// </summary>
		public override void ResetState()
		{
		}

		/// <summary>
		/// Stops the river loop and clears the handle, so a later ResetObjects does not try to stop
		/// it again. Colliders, renderers and callbacks are left as they are.
		/// </summary>
		public override void ExitArea()
		{
			if(sfxRiverPlayer != null)
			{
				StopAudio(sfxRiverPlayer);
				sfxRiverPlayer = null;
			}
		}
	}
}
