/*
 * Shows a logo screen: a full-screen curtain with a GUI drawn on top, faded in, held, then faded
 * out. The first update loads the GUI file, and the load callback BeginPart builds both renderers
 * and chains fade-in (1 s), wait (3 s) and fade-out (1 s), for about 5 s after loading. The last
 * callback removes the renderers and clears UpdateFunction. Fader must be assigned before the
 * first update, because InitializePart uses it straight away.
 */
using Mirai.Common;
using Mirai.Common.Graphics;
using Mirai.Common.GUI;
using Mirai.Common.System;
using Mirai.Common.Util;

namespace Mikostory2.Tasks.System
{
    public class LogoTask : BaseTask
    {
        private CurtainRenderer curtainRenderer;
        private GUIRenderer taltalinRenderer;

        public FaderTask Fader { get; set; }

        public LogoTask()
            : base(null)
        {
            // The first update runs InitializePart, and that method then replaces itself.
            UpdateFunction = InitializePart;
        }

        protected void InitializePart()
        {
            // Fader is used here without a null check, so it must already be set.
            Fader.Opacity = 1f;
            LoadResources(new[] { "gui/menu_taltalin.gui" }, BeginPart);

            // A no-op replaces InitializePart so the load is requested only once while the
            // callback is pending.
            UpdateFunction = () => { };
        }

        protected void DestroyPart()
        {
            // Both checks let DestroyPart run even if BeginPart never created the renderers.
            if (curtainRenderer != null) Graphics.RemoveRenderer(curtainRenderer);
            if (taltalinRenderer != null) Graphics.RemoveRenderer(taltalinRenderer);
        }

        private void BeginPart()
        {
            curtainRenderer = Graphics.CreateCurtainRenderer();
            // 300 for the curtain and 301 for the logo keep the logo one priority step above the
            // curtain.
            curtainRenderer.Priority = 300;
            // All four colour components are set to 1.
            curtainRenderer.SetColor(1, 1, 1, 1);
            Graphics.AddRenderer(curtainRenderer);

            taltalinRenderer = Graphics.CreateGUIRenderer(Resources["gui/menu_taltalin.gui"]);
            taltalinRenderer.Priority = 301;
            Graphics.AddRenderer(taltalinRenderer);

            // Each step starts inside the previous step's completion callback, so the order is
            // fade-in, 3 s hold, fade-out.
            Fader.FadeIn(1f, () =>
            {
                Wait(3f, () =>
                {
                    Fader.FadeOut(1f, () =>
                    {
                        DestroyPart();
                        // Clearing the update function comes after the renderers are removed, so
                        // the task stops updating with nothing left on screen.
                        UpdateFunction = null;
                    });
                });
            });
        }
    }
}
