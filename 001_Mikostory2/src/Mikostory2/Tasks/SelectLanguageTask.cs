/*
 * Shows a language choice screen, waits for a click or tap on one of three buttons, stores the
 * choice in a static field and plays that button's animation before fading out. The task runs as a
 * chain of update functions: Initialize waits for the atlas load and GUI resources, builds a GUI
 * renderer and a black fader, fades in, then hands over to Run. A hit in ProcessInput calls a
 * Process method, which sends NotifyUpdate and swaps in the animation, so later input is ignored.
 */
using System;
using Mirai.Common.Resources;
using Mirai.Common.Util;
using Mirai.Common.Graphics;
using System.Linq;
using Mirai.Common.Input;
using Mikostory2.DataTypes.Levels;
using Mikostory2.Data;
using System.Net;

namespace Mikostory2.Tasks
{
	public class SelectLanguageTask : BaseGameTask
	{
		private CurtainRenderer faderRenderer;
		private GUIRenderer guiRenderer;

		/// <summary>
		/// Fire-and-forget GET carrying the given tag as a query parameter; the response is
		/// discarded and exceptions at creation or completion are swallowed.
		/// </summary>
		private void NotifyUpdate (string version)
		{
			try
			{
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create("https://www.update-server.example/api/mikostory2_update.php?version="+version);
				request.Method = "get";

				request.BeginGetResponse((result) =>
				{
					try
					{
						request.EndGetResponse(result);
					}
					catch (Exception)
					{
					}
				}, null);
			}
			catch (Exception)
			{
			}
		}

		public SelectLanguageTask()
		{
			CurrentSelection = LanguageSelection.Japanese;
			UpdateFunction = Initialize;
		}
		private void Initialize()
		{
			ResourceRequest guiRequest = LoadResource ("gui/subtitles.gui");
			ResourceRequest seSelect = LoadResource ("sfx/menu_ok.sfx");
			UpdateFunction = () =>
			{
				if (AtlasLoadTask.IsFinished() &&
				    guiRequest.Ready)
				{
					var resourceRequests = LoadGUIResources(Resources["gui/subtitles.gui"]);
					UpdateFunction = () =>
					{
						if (resourceRequests.All(r => r.Ready))
						{
							guiRenderer = Graphics.CreateGUIRenderer(Resources["gui/subtitles.gui"]);
							guiRenderer.Priority = 10;

							Graphics.AddRenderer(guiRenderer);
							
							faderRenderer = Graphics.CreateCurtainRenderer();
							faderRenderer.R = 0.0f;
							faderRenderer.G = 0.0f;
							faderRenderer.B = 0.0f;
							faderRenderer.A = 1.0f;
							faderRenderer.Priority = 100;

							Graphics.AddRenderer(faderRenderer);
							FadeIn(0.8f, () =>
							{
								UpdateFunction = Run;
							});
							// Idles while the fade runs; without it this lambda would run again
							// next update and build a second pair of renderers. The fade's
							// callback later installs Run.
							UpdateFunction = () => {};
						}
					};
				}
			};
		}

		private void FadeIn(float time, Action callback)
		{
			// Frame count assumes 60 updates per second: 0.8 s gives 48 frames, and alpha steps
			// from 1 down to 1 - 47/48 before the callback.
			int totalFrames = (int)(time * 60.0f);
			int currentFrame = 0;
			AddTask(() =>
			{
				faderRenderer.A = 1.0f - ((float)currentFrame / (float)totalFrames);
				currentFrame++;
				if (currentFrame >= totalFrames)
				{
					callback();
					return false;
				}
				else
				{
					return true;
				}
			});
		}

		public void FadeOut(float time, Action callback)
		{
			int totalFrames = (int)(time * 60.0f);
			int currentFrame = 0;
			AddTask(() =>
			{
				faderRenderer.A = ((float)currentFrame / (float)totalFrames);
				currentFrame++;
				if (currentFrame >= totalFrames)
				{
					faderRenderer.A = 0.0f;
					callback();
					return false;
				}
				else
				{
					return true;
				}
			});
		}

		private void Run()
		{
			// Mouse is checked before touch, and any hit returns at once, so one update selects at
			// most one language.
			if (Input.Mouse != null)
			{
				if (Input.Mouse.ButtonLeft)
				{
					if (ProcessInput(Input.Mouse.X, Input.Mouse.Y))
					{
						return;
					}
				}
			}
			if (Input.Touch != null)
			{
				foreach (TouchState touch in Input.Touch)
				{
					if (touch.Target == TouchTarget.Pointer0)
					{
						if (ProcessInput(touch.X, touch.Y))
						{
							return;
						}
					}
				}
			}
		}

		private bool ProcessInput (float rawX, float rawY)
		{
			// Input is scaled so the shorter side spans 720 units, and o is the offset from the
			// centre of the longer side. Example on 1280x720: a click at (640, 360) gives eY 360
			// and o 0, the middle button.
			if (Graphics.DeviceWidth > Graphics.DeviceHeight)
			{
				float eY = rawY * 720.0f / Graphics.DeviceHeight;
				float eX = rawX * 720.0f / Graphics.DeviceHeight;
				float w = Graphics.DeviceWidth * 720.0f / Graphics.DeviceHeight;
				float o = eX - w / 2.0f;
				if (eY >= 285.0f && eY <= 435.0f)
				{
					if (o >= -262.0f && o <= -98.0f) 
					{
						ProcessJA();
						return true;
					}
					else if (o >= -82.0f && o <= 82.0f)
					{
						ProcessEN();
						return true;
					}
					else if (o >= 98.0f && o <= 262.0f)
					{
						ProcessXX();
						return true;
					}
				}
			}
			else
			{
				// Portrait stacks the buttons vertically: on 720x1280 a tap at (357, 490) gives eX
				// 357 and o -150, the first button.
				float eX = rawX * 720.0f / Graphics.DeviceWidth;
				float eY = rawY * 720.0f / Graphics.DeviceWidth;
				float h = Graphics.DeviceHeight * 720.0f / Graphics.DeviceWidth;
				float o = eY - h / 2.0f;
				if (eX >= 276.0f && eX <= 438.0f) 
				{
					if (o >= -238.0f && o <= -90.0f)
					{
						ProcessJA();
						return true;
					}
					else if (o >= -74.0f && o <= 74.0f)
					{
						ProcessEN();
						return true;
					}
					else if (o >= 90.0f && o <= 238.0f)
					{
						ProcessXX();
						return true;
					}
				}
			}
			return false;
		}

		private void ProcessJA()
		{
			NotifyUpdate("demo_1.1_ja");
			CurrentSelection = LanguageSelection.Japanese;
			PlayAnimation(0, 35);
		}

		private void ProcessEN()
		{
			NotifyUpdate("demo_1.1_en");
			CurrentSelection = LanguageSelection.English;
			PlayAnimation(40, 75);
		}

		private void ProcessXX()
		{
			NotifyUpdate("demo_1.1_xx");
			CurrentSelection = LanguageSelection.None;
			PlayAnimation(80, 115);
		}

		/// <summary>
		/// Shows GUI frames start through end - 1, one per update (0 to 35 plays 35 frames), then
		/// fades out over 36 frames and removes both renderers.
		/// </summary>
		private void PlayAnimation(int start, int end)
		{
			Audio.PlaySFX (Resources["sfx/menu_ok.sfx"], false);
			int current = start;
			UpdateFunction = () =>
			{
				guiRenderer.Frame = current;
				if (++current >= end)
				{
					FadeOut(0.6f, () =>
					{
						Graphics.RemoveRenderer(guiRenderer);
						Graphics.RemoveRenderer(faderRenderer);
						UpdateFunction = null;
					});
					// Keeps the animation lambda from starting another fade out on each later
					// update.
					UpdateFunction = () => {};
				}
			};
		}

		public static LanguageSelection CurrentSelection = LanguageSelection.Japanese;

		public enum LanguageSelection
		{
			None,
			Japanese,
			English
		}
	}
}
