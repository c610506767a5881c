using System;
using Mirai.Common.Graphics;
using Mirai.Common.System;

namespace Mikostory2.Tasks.System
{
    /// <summary>
    /// Covers the whole screen with a black curtain: Opacity 0 is clear and 1 fully covered.
    /// Added once at boot and shared by the logo, title, ending and game tasks. A fade started
    /// while another runs replaces it.
    /// </summary>
    public class FaderTask : BaseTask
    {
        /// <summary>
        /// Length in seconds of a fade that gives none.
        /// </summary>
        private const float DefaultFadeTime = 1f;

        private CurtainRenderer curtainRenderer;
        private float opacity;
        private float targetOpacity;
        private float opacityStep;
        private int framesLeft;
        private Action fadeCallback;

        /// <summary>
        /// Gets or sets how much the curtain covers the screen, from 0 to 1.
        /// </summary>
        public float Opacity
        {
            get { return opacity; }
            set
            {
                opacity = value;
                // Written through at once, so a value set by another task is drawn this frame.
                if (curtainRenderer != null) curtainRenderer.A = value;
            }
        }

        public FaderTask()
            : base(null)
        {
            UpdateFunction = InitializeFader;
        }

        /// <summary>
        /// Fades the curtain away (Opacity to 0), then calls done.
        /// </summary>
        public void FadeIn(float seconds, Action done)
        {
            Fade(0f, seconds, done);
        }

        /// <summary>
        /// Fades the curtain in (Opacity to 1), then calls done.
        /// </summary>
        public void FadeOut(float seconds, Action done)
        {
            Fade(1f, seconds, done);
        }

        public void FadeIn(Action done = null)
        {
            FadeIn(DefaultFadeTime, done);
        }

        public void FadeOut(Action done)
        {
            FadeOut(DefaultFadeTime, done);
        }

        private void InitializeFader()
        {
            curtainRenderer = Graphics.CreateCurtainRenderer();
            curtainRenderer.Priority = LayerPriority.FaderRendererPriority;
            curtainRenderer.SetColor(0, 0, 0, opacity);
            Graphics.AddRenderer(curtainRenderer);
            UpdateFunction = RunFader;
        }

        private void Fade(float target, float seconds, Action done)
        {
            // Counted in whole frames at 60 per second, as Wait counts them; at least one frame.
            framesLeft = Math.Max(1, (int)(seconds * 60));
            targetOpacity = target;
            opacityStep = (target - opacity) / framesLeft;
            fadeCallback = done;
        }

        private void RunFader()
        {
            if (framesLeft == 0)
            {
                return;
            }

            framesLeft--;
            // The last frame lands exactly on the target.
            Opacity = framesLeft == 0 ? targetOpacity : opacity + opacityStep;
            if (framesLeft == 0 && fadeCallback != null)
            {
                // Cleared before the call, since the callback may start the next fade.
                Action done = fadeCallback;
                fadeCallback = null;
                done();
            }
        }
    }
}
