/*
 * Shows a bilingual notice on screen, holds it, then clears itself. Initialize loads a font and
 * its texture, and once they are ready builds a text renderer and a black fader. A fade in, a hold
 * counter and a fade out then run as tasks, each started by the previous one's callback. When the
 * fade out ends both renderers are removed and UpdateFunction is set to null.
 */
using System;
using Mirai.Common.Graphics;
using Mirai.Common.System;
using Mirai.Common.Util;

namespace Mikostory2.Tasks
{
	public class WarningTask : BaseTask
	{
		private GUIRenderer warningRenderer;
		private CurtainRenderer faderRenderer;

		public WarningTask()
			: base(null)
		{
			UpdateFunction = Initialize;
		}

		private void Initialize()
		{
			// Both font files must be loaded before CreateTextRenderer, which reads them from
			// Resources.
			LoadResources (new[] {"font/gothic_m.fnm",
			              "font/gothic_m_0.tex"});
			WaitForResources(delegate
			{
				warningRenderer = Graphics.CreateTextRenderer (Resources["font/gothic_m.fnm"],
				                                               Resources["font/gothic_m_0.tex"]);
				warningRenderer.Priority = 6;
				// Entries are centred at x 0 and placed from y 250 down to -250: three Japanese
				// lines above zero, three English lines below, with a gap between the groups.
				warningRenderer.TextEntries.Add (new TextRenderingEntry ("注意",
				                                                        new PointF (0.0f, 250.0f),
				                                                        0.0f,
				                                                        TextRenderingAnchor.Center,
				                                                        TextRenderingAlign.Center));
				warningRenderer.TextEntries.Add (new TextRenderingEntry ("本体験版は制作中につき、完全版と",
				                                                        new PointF (0.0f, 160.0f),
				                                                        0.0f,
				                                                        TextRenderingAnchor.Center,
				                                                        TextRenderingAlign.Center));
				warningRenderer.TextEntries.Add (new TextRenderingEntry ("仕様が異なる場合があります。",
				                                                        new PointF (0.0f, 100.0f),
				                                                        0.0f,
				                                                        TextRenderingAnchor.Center,
				                                                        TextRenderingAlign.Center));
				warningRenderer.TextEntries.Add (new TextRenderingEntry ("Warning",
				                                                        new PointF (0.0f, -100.0f),
				                                                        0.0f,
				                                                        TextRenderingAnchor.Center,
				                                                        TextRenderingAlign.Center));
				warningRenderer.TextEntries.Add (new TextRenderingEntry ("This is an alpha version.",
				                                                        new PointF (0.0f, -190.0f),
				                                                        0.0f,
				                                                        TextRenderingAnchor.Center,
				                                                        TextRenderingAlign.Center));
				warningRenderer.TextEntries.Add (new TextRenderingEntry ("Contents are not final.",
				                                                        new PointF (0.0f, -250.0f),
				                                                        0.0f,
				                                                        TextRenderingAnchor.Center,
				                                                        TextRenderingAlign.Center));
				Graphics.AddRenderer (warningRenderer);
				faderRenderer = Graphics.CreateCurtainRenderer();
				faderRenderer.R = 0.0f;
				faderRenderer.G = 0.0f;
				faderRenderer.B = 0.0f;
				faderRenderer.A = 1.0f;
				faderRenderer.Priority = 100;
				Graphics.AddRenderer (faderRenderer);
				FadeIn(0.8f, () =>
				 {
					// Hold counter: the task returns true 120 times while counting k down, and on
					// the next call starts the fade out.
					int k = 120;
					AddTask(() =>
					{
						if (k <= 0)
						{
							FadeOut(0.8f, () =>
							{
								Graphics.RemoveRenderer (warningRenderer);
								Graphics.RemoveRenderer (faderRenderer);
								UpdateFunction = null;
							});
							return false;
						}
						else
						{
							k--;
							return true;
						}
					});
				});
				// After setup the update function idles; from here on, progress comes only from
				// the added tasks.
				UpdateFunction = () => { };
			});
		}

		private void FadeIn(float time, Action callback)
		{
			// At 60 updates per second 0.8 s is 48 frames; alpha steps from 1 down to 1 - 47/48
			// before the callback.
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
				// Unlike the language screen's version, alpha is not reset at the end; the last
				// value set is 47/48 for 0.8 s before the callback removes the renderers.
				faderRenderer.A = ((float)currentFrame / (float)totalFrames);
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
	}
}
