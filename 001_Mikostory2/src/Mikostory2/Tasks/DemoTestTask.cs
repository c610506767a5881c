/*
 * Shows a demo title screen made of an opaque white curtain and three GUI layouts, then fades it
 * in. Loading runs as a chain of UpdateFunction delegates: request the three GUI files, wait for
 * them, request the atlas textures each one lists, wait for those, then set ready. Show queues a
 * task that waits for ready, creates the renderers, picks English or Japanese text in the bottom
 * layout and starts a fade, while Hide removes the renderers. The fades animate the alpha of the
 * Fader curtain assigned from outside, not the curtain created here.
 */
using Mirai.Common;
using Mirai.Common.Graphics;
using Mirai.Common.Resources;
using System.Linq;
using System.Collections.Generic;
using Mirai.Common.System;

namespace Mikostory2.Tasks
{
    public class DemoTestTask : BaseGameTask
    {
        private CurtainRenderer curtainRenderer;
        private GUIRenderer centerRenderer;
        private GUIRenderer bottomRenderer;
        private GUIRenderer topLeftRenderer;

        /// <summary>
        /// Set once every GUI file and its atlas textures report Ready; the task that Show queues
        /// waits on it.
        /// </summary>
        private bool ready;
        /// <summary>
        /// True while the renderers exist, which turns a repeated Show or Hide into a no-op.
        /// </summary>
        private bool visible;

        /// <summary>
        /// Curtain whose alpha FadeIn and FadeOut animate. Both dereference it on every frame, so
        /// it must be assigned before a fade starts.
        /// </summary>
        public CurtainRenderer Fader
        {
            get;
            set;
        }

        public DemoTestTask()
        {
            visible = false;
            ready = false;

            UpdateFunction = Initialize;
        }

        public void Initialize()
        {
            ResourceRequest[] requests = new[]{
                LoadResource("gui/demotitle_center.gui"),
                LoadResource("gui/demotitle_bottom.gui"),
                LoadResource("gui/demotitle_topleft.gui")
            };

            UpdateFunction = delegate
            {
                if (requests.All(r => r.Ready))
                {
                    List<ResourceRequest> resourceRequests = new List<ResourceRequest>();

                    // LoadGUIResources throws unless atlas loading has finished by the time the
                    // GUI files are ready.
                    resourceRequests.AddRange(LoadGUIResources(Resources["gui/demotitle_center.gui"]));
                    resourceRequests.AddRange(LoadGUIResources(Resources["gui/demotitle_bottom.gui"]));
                    resourceRequests.AddRange(LoadGUIResources(Resources["gui/demotitle_topleft.gui"]));

                    UpdateFunction = delegate
                    {
                        if (resourceRequests.All(r => r.Ready))
                        {
                            ready = true;
                            // An empty delegate stops further polling once loading is done.
                            UpdateFunction = delegate { };
                        }
                    };
                }
            };
        }

        public void Show()
        {
            if (visible)
            {
                return;
            }

            AddTask(delegate
            {
                // Returning true keeps the task queued, so it is retried until loading completes;
                // returning false ends it after one build.
                if (!ready)
                {
                    return true;
                }

                curtainRenderer = Graphics.CreateCurtainRenderer();

                curtainRenderer.R = 1.0f;
                curtainRenderer.G = 1.0f;
                curtainRenderer.B = 1.0f;
                curtainRenderer.A = 1.0f;
                // Priorities 10 to 13 give the curtain and the three layouts a fixed order
                // relative to each other.
                curtainRenderer.Priority = 10;
                Graphics.AddRenderer(curtainRenderer);

                centerRenderer = Graphics.CreateGUIRenderer(Resources["gui/demotitle_center.gui"]);
                centerRenderer.Priority = 11;
                Graphics.AddRenderer(centerRenderer);

                bottomRenderer = Graphics.CreateGUIRenderer(Resources["gui/demotitle_bottom.gui"]);
                bottomRenderer.Priority = 12;
                Graphics.AddRenderer(bottomRenderer);

                topLeftRenderer = Graphics.CreateGUIRenderer(Resources["gui/demotitle_topleft.gui"]);
                topLeftRenderer.Priority = 13;
                Graphics.AddRenderer(topLeftRenderer);

                // Any selection other than English shows the Japanese text.
                if (SelectLanguageTask.CurrentSelection == SelectLanguageTask.LanguageSelection.English)
                {
                    bottomRenderer.Hierarchy["text/en"].Enabled = true;
                    bottomRenderer.Hierarchy["text/ja"].Enabled = false;
                }
                else
                {
                    bottomRenderer.Hierarchy["text/en"].Enabled = false;
                    bottomRenderer.Hierarchy["text/ja"].Enabled = true;
                }

                visible = true;

                // 1.5 seconds becomes 90 frames in FadeIn.
                FadeIn(1.5f);

                UpdateFunction = delegate { };

                return false;
            });
        }

        public void Hide()
        {
            if (!visible)
            {
                return;
            }

            // Fader is left untouched; only the renderers this task created are removed.
            Graphics.RemoveRenderer(curtainRenderer);
            curtainRenderer = null;

            Graphics.RemoveRenderer(centerRenderer);
            centerRenderer = null;

            Graphics.RemoveRenderer(bottomRenderer);
            bottomRenderer = null;

            Graphics.RemoveRenderer(topLeftRenderer);
            topLeftRenderer = null;

            visible = false;
        }

        private void FadeIn(float time)
        {
            // Assumes 60 updates per second and truncates the result, e.g. 1.5 s gives 90 frames.
            int totalFrames = (int)(time * 60);
            int currentFrame = 0;

            AddTask(delegate
            {
                // In a 90-frame fade, alpha runs 1, 89/90 and so on down to 1/90 on the last
                // frame, because the task stops once currentFrame reaches totalFrames.
                Fader.A = 1.0f - ((float)currentFrame / totalFrames);
                currentFrame++;

                if (currentFrame >= totalFrames)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            });
        }

        public void FadeOut(float time, System.Action callback)
        {
            int totalFrames = (int)(time * 60);
            int currentFrame = 0;

            AddTask(delegate
            {
                // Alpha rises from 0 to (totalFrames - 1) / totalFrames. The callback runs in the
                // same update as that last value, just before the task ends.
                Fader.A = (float)currentFrame / totalFrames;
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
