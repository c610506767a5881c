/*
 * Runs a standalone viewer for skinned character models. It positions a camera and loads a shared
 * skeleton plus each character's meshes, textures and motion clips. After loading, it builds seven
 * skeleton renderers that all share that camera. The constructor points UpdateFunction at
 * Initialize3DTest, whose load callback replaces it with a per-frame loop; that loop spins and
 * advances every renderer and turns clicks or touches into motion changes. Only the renderer
 * indexed by active is enabled. currentMotion indexes motions and is applied to every renderer at
 * once, so they always play the same clip.
 */
using Mirai.Common.Audio;
using Mirai.Common.Debug;
using Mirai.Common.Graphics;
using Mirai.Common.Input;
using Mirai.Common.Resource;
using Mirai.Common.System;
using Mirai.Common.Util;
using Mikostory2.GameObjects.Characters;

namespace Mikostory2.Tasks
{
	public class TestTask : BaseTask
	{
		/// <summary>
		/// Loop bound for characterRenderers; it must match the array size of 7 created in the load
		/// callback, or the loops will index past the array.
		/// </summary>
		const int characters = 7;

		/// <summary>
		/// Resource keys of the selectable motions, in the order that left and right input steps
		/// through them.
		/// </summary>
		string[] motions = new string[]
		{
			"character/idle.ka",
			"character/walk.ka",
			"character/bust.ka",
			"character/disappoint.ka",
			"character/stop.ka",
			"character/surprise.ka"
		};

		SkeletonRenderer[] characterRenderers;

		Camera camera;

		/// <summary>
		/// active is an index into characterRenderers. currentMotion starts at 1, the second entry
		/// of motions.
		/// </summary>
		int active;
		int currentMotion;

		/// <summary>
		/// Held true while a mouse button or touch stays down, so each press changes the motion
		/// once rather than every frame. Mouse and touch share this flag.
		/// </summary>
		bool inClick;

		public TestTask()
		{
			camera = new Camera();

			UpdateFunction = Initialize3DTest;

			active = 0;
			currentMotion = 1;
		}

		/// <summary>
		/// Enables only the renderer at active and disables the others. characterRenderers must
		/// already exist, so this is only called from the load callback onward.
		/// </summary>
		void SetActive()
		{
			for (int i = 0; i < characters; i++)
			{
				characterRenderers[i].Enabled = i == active;
			}
		}

		/// <summary>
		/// The camera sits 2.5 units out along z at height 1.2 and looks at height 1.0 on the z = 0
		/// plane.
		/// </summary>
		void Initialize3DTest()
		{
			camera.PositionX = 0.0f;
			camera.PositionY = 1.2f;
			camera.PositionZ = 2.5f;
			camera.LookAtY = 1.0f;
			camera.LookAtZ = 0.0f;

			camera.Near = 0.3f;
			camera.Far = 100.0f;

			AddTask(() =>
				{
					LoadResource(Path.Model + "kaede.tex");
					LoadResource(Path.Model + "kaede.tex");				
					
					return true;
				});

			AddTask(() =>
				{
					LoadResource(Path.Model + "kaede.tex");
					LoadResource(Path.Model + "kaede.tex");				
					
					return true;
				});
			// Requests the shared skeleton character.ks, then a texture and part meshes for each
			// character (with a megane mesh for all but honoka and kiki), then the six motion
			// clips.
			LoadResources(
				Path.Model + "character.ks",

				Path.Model + "honoka.tex",
				Path.Model + "honoka_face_01.km",
				Path.Model + "honoka_hand.km",
				Path.Model + "honoka_lower.km",
				Path.Model + "honoka_upper.km",

				Path.Model + "kaede.tex",
				Path.Model + "kaede_face_01.km",
				Path.Model + "kaede_hand.km",
				Path.Model + "kaede_lower.km",
				Path.Model + "kaede_megane.km",
				Path.Model + "kaede_upper.km",

				Path.Model + "sanae.tex",
				Path.Model + "sanae_face_01.km",
				Path.Model + "sanae_hand.km",
				Path.Model + "sanae_lower.km",
				Path.Model + "sanae_megane.km",
				Path.Model + "sanae_upper.km",

				Path.Model + "tsukasa_f.tex",
				Path.Model + "tsukasa_f_face_01.km",
				Path.Model + "tsukasa_f_hand.km",
				Path.Model + "tsukasa_f_lower.km",
				Path.Model + "tsukasa_f_megane.km",
				Path.Model + "tsukasa_f_upper.km",

				Path.Model + "yuu.tex",
				Path.Model + "yuu_face_01.km",
				Path.Model + "yuu_hand.km",
				Path.Model + "yuu_lower.km",
				Path.Model + "yuu_megane.km",
				Path.Model + "yuu_upper.km",

				Path.Model + "kiki.tex",
				Path.Model + "kiki_face_01.km",
				Path.Model + "kiki_hand.km",
				Path.Model + "kiki_lower.km",
				Path.Model + "kiki_upper.km",

				Path.Model + "tama.tex",
				Path.Model + "tama_face_01.km",
				Path.Model + "tama_hand.km",
				Path.Model + "tama_lower.km",
				Path.Model + "tama_megane.km",
				Path.Model + "tama_upper.km",

				Path.Model + "idle.ka",
				Path.Model + "walk.ka",
				Path.Model + "bust.ka",
				Path.Model + "disappoint.ka",
				Path.Model + "stop.ka",
				Path.Model + "surprise.ka"
			);
			WaitForResources(() =>
				{
					// Every renderer is built from the same character.ks skeleton, attaches its
					// character's part meshes, and stores its texture under the character's name.
					// Index order is kaede, sanae, yuu, tsukasa_f, honoka, tama, kiki, and active
					// selects from this order.
					characterRenderers = new SkeletonRenderer[7];

					characterRenderers[0] = Graphics.CreateSkeletonRenderer(Resources[Path.Model + "character.ks"]);
					characterRenderers[0].Camera = camera;
					characterRenderers[0].AttachModel(Resources[Path.Model + "kaede_lower.km"]);
					characterRenderers[0].AttachModel(Resources[Path.Model + "kaede_upper.km"]);
					characterRenderers[0].AttachModel(Resources[Path.Model + "kaede_hand.km"]);
					characterRenderers[0].AttachModel(Resources[Path.Model + "kaede_megane.km"]);
					characterRenderers[0].AttachModel(Resources[Path.Model + "kaede_face_01.km"]);
					characterRenderers[0].TextureDictionary["kaede"] = Resources[Path.Model + "kaede.tex"];
					Graphics.AddRenderer(characterRenderers[0]);

					characterRenderers[1] = Graphics.CreateSkeletonRenderer(Resources[Path.Model + "character.ks"]);
					characterRenderers[1].Camera = camera;
					characterRenderers[1].AttachModel(Resources[Path.Model + "sanae_lower.km"]);
					characterRenderers[1].AttachModel(Resources[Path.Model + "sanae_upper.km"]);
					characterRenderers[1].AttachModel(Resources[Path.Model + "sanae_hand.km"]);
					characterRenderers[1].AttachModel(Resources[Path.Model + "sanae_megane.km"]);
					characterRenderers[1].AttachModel(Resources[Path.Model + "sanae_face_01.km"]);
					characterRenderers[1].TextureDictionary["sanae"] = Resources[Path.Model + "sanae.tex"];
					Graphics.AddRenderer(characterRenderers[1]);

					characterRenderers[2] = Graphics.CreateSkeletonRenderer(Resources[Path.Model + "character.ks"]);
					characterRenderers[2].Camera = camera;
					characterRenderers[2].AttachModel(Resources[Path.Model + "yuu_lower.km"]);
					characterRenderers[2].AttachModel(Resources[Path.Model + "yuu_upper.km"]);
					characterRenderers[2].AttachModel(Resources[Path.Model + "yuu_hand.km"]);
					characterRenderers[2].AttachModel(Resources[Path.Model + "yuu_megane.km"]);
					characterRenderers[2].AttachModel(Resources[Path.Model + "yuu_face_01.km"]);
					characterRenderers[2].TextureDictionary["yuu"] = Resources[Path.Model + "yuu.tex"];
					Graphics.AddRenderer(characterRenderers[2]);

					characterRenderers[3] = Graphics.CreateSkeletonRenderer(Resources[Path.Model + "character.ks"]);
					characterRenderers[3].Camera = camera;
					characterRenderers[3].AttachModel(Resources[Path.Model + "tsukasa_f_lower.km"]);
					characterRenderers[3].AttachModel(Resources[Path.Model + "tsukasa_f_upper.km"]);
					characterRenderers[3].AttachModel(Resources[Path.Model + "tsukasa_f_hand.km"]);
					characterRenderers[3].AttachModel(Resources[Path.Model + "tsukasa_f_megane.km"]);
					characterRenderers[3].AttachModel(Resources[Path.Model + "tsukasa_f_face_01.km"]);
					characterRenderers[3].TextureDictionary["tsukasa_f"] = Resources[Path.Model + "tsukasa_f.tex"];
					Graphics.AddRenderer(characterRenderers[3]);

					characterRenderers[4] = Graphics.CreateSkeletonRenderer(Resources[Path.Model + "character.ks"]);
					characterRenderers[4].Camera = camera;
					characterRenderers[4].AttachModel(Resources[Path.Model + "honoka_lower.km"]);
					characterRenderers[4].AttachModel(Resources[Path.Model + "honoka_upper.km"]);
					characterRenderers[4].AttachModel(Resources[Path.Model + "honoka_hand.km"]);
					characterRenderers[4].AttachModel(Resources[Path.Model + "honoka_face_01.km"]);
					characterRenderers[4].TextureDictionary["honoka"] = Resources[Path.Model + "honoka.tex"];
					Graphics.AddRenderer(characterRenderers[4]);

					characterRenderers[5] = Graphics.CreateSkeletonRenderer(Resources[Path.Model + "character.ks"]);
					characterRenderers[5].Camera = camera;
					characterRenderers[5].AttachModel(Resources[Path.Model + "tama_lower.km"]);
					characterRenderers[5].AttachModel(Resources[Path.Model + "tama_upper.km"]);
					characterRenderers[5].AttachModel(Resources[Path.Model + "tama_hand.km"]);
					characterRenderers[5].AttachModel(Resources[Path.Model + "tama_megane.km"]);
					characterRenderers[5].AttachModel(Resources[Path.Model + "tama_face_01.km"]);
					characterRenderers[5].TextureDictionary["tama"] = Resources[Path.Model + "tama.tex"];
					Graphics.AddRenderer(characterRenderers[5]);

					characterRenderers[6] = Graphics.CreateSkeletonRenderer(Resources[Path.Model + "character.ks"]);
					characterRenderers[6].Camera = camera;
					characterRenderers[6].AttachModel(Resources[Path.Model + "kiki_lower.km"]);
					characterRenderers[6].AttachModel(Resources[Path.Model + "kiki_upper.km"]);
					characterRenderers[6].AttachModel(Resources[Path.Model + "kiki_hand.km"]);
					characterRenderers[6].AttachModel(Resources[Path.Model + "kiki_face_01.km"]);
					characterRenderers[6].TextureDictionary["kiki"] = Resources[Path.Model + "kiki.tex"];
					Graphics.AddRenderer(characterRenderers[6]);

					// The first motion is set with 0 as the second argument; ChangeMotion later
					// passes 0.2f.
					for (int i = 0; i < characters; i++)
					{
						characterRenderers[i].SetMotion(Resources[motions[currentMotion]], 0);
					}
					SetActive();

					// From here on this lambda is the task's per-frame update.
					UpdateFunction = () =>
					{
						for (int i = 0; i < characters; i++)
						{
							characterRenderers[i].Rotation += 0.01f;
							// Each frame adds 0.01 to Rotation and 1/70 to Time on every renderer,
							// including the disabled ones.
							characterRenderers[i].Time +=  0.0142857142857f;
						}

						if (Input.Mouse != null)
						{
							if (Input.Mouse.ButtonLeft)
							{
								// Acts only on the press edge. inClick stays true until the button
								// is released, so holding it does nothing further.
								if(!inClick)
								{
									// The left half of the screen steps back and the right half
									// steps forward. For example, with DeviceWidth 1280, an X of
									// 400 is below 640 and selects the previous motion.
									if (Input.Mouse.X < Graphics.DeviceWidth / 2)
									{
										ChangeData(-1);
									}
									else
									{
										ChangeData(+1);
									}
									SetActive();
								}
								inClick = true;
							}
							else
							{
								inClick = false;
							}
						}

						if (Input.Touch != null)
						{
							bool touch = false;
							// Any touch counts as held. Only the first touch of a press acts,
							// because it sets inClick before the rest are checked.
							foreach (TouchState ts in Input.Touch)
							{
								touch = true;
								if(!inClick)
								{
									if (ts.X < Graphics.DeviceWidth / 2)
									{
										ChangeData(-1);
									}
									else
									{
										ChangeData(+1);
									}
									SetActive();
								}
								inClick = true;
							}

							// inClick clears only when the collection holds no touches.
							if(!touch)
								inClick = false;
						}
					};
				}
			);
		}

		/// <summary>
		/// Input funnels through here; only the motion changes, while active keeps its value.
		/// </summary>
		void ChangeData(int d)
		{
			ChangeMotion(d);
		}
		
		/// <summary>
		/// Steps currentMotion with wrap-around. From 0 with d = -1 it becomes motions.Length - 1,
		/// which is 5; from 5 with +1 it becomes 0. A d of 0 keeps the index but still restarts the
		/// motion on every renderer.
		/// </summary>
		void ChangeMotion(int d)
		{
			if (d < 0)
			{
				currentMotion--;
				if (currentMotion < 0)
				{
					currentMotion = motions.Length - 1;
				}
			}
			else if (d > 0)
			{
				currentMotion++;
				if (currentMotion >= motions.Length)
				{
					currentMotion = 0;
				}
			}

			for (int i = 0; i < characters; i++)
			{
				characterRenderers[i].SetMotion(Resources[motions[currentMotion]], 0.2f);
				// Time is reset to 0 so the newly set clip starts from its beginning on every
				// renderer.
				characterRenderers[i].Time = 0;
			}
		}
		
		/// <summary>
		/// Uses the same wrap rule as ChangeMotion, over 0 to characters - 1. It only updates
		/// active, so SetActive must run afterwards for a different renderer to be shown.
		/// </summary>
		void ChangeCharacter(int d)
		{
			if (d < 0)
			{
				active--;
				if (active < 0)
				{
					active = characters - 1;
				}
			}
			else if (d > 0)
			{
				active++;
				if (active >= characters)
				{
					active = 0;
				}
			}
		}

		void Update()
		{
      
		}
	}
}
