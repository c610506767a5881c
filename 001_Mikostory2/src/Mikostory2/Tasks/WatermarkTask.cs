/*
 * Draws a watermark GUI layout with renderer priority 1000. Loading is chained through
 * UpdateFunction: request the GUI file, wait for it and for atlas loading, request its atlas
 * textures, wait for those, then add the renderer and switch to the empty Run.
 */
using System.Linq;
using System.Collections.Generic;
using Mirai.Common;
using Mirai.Common.Graphics;
using Mirai.Common.Data;
using Mirai.Common.Resources;
using Mirai.Common.System;

namespace Mikostory2.Tasks
{
    public class WatermarkTask : BaseGameTask
    {
        private GUIRenderer renderer;

        public WatermarkTask()
        {
            UpdateFunction = Initialize;
        }

        public void Initialize()
        {
            ResourceRequest guiRequest = LoadResource("gui/watermark.gui");

            UpdateFunction = delegate
            {
                // Checking IsFinished here avoids the exception LoadGUIResources throws before the
                // atlases are loaded.
                if (AtlasLoadTask.IsFinished() && guiRequest.Ready)
                {
                    IEnumerable<ResourceRequest> resourceRequests = LoadGUIResources(Resources["gui/watermark.gui"]);

                    UpdateFunction = delegate
                    {
                        if (resourceRequests.All(r => r.Ready))
                        {
                            renderer = Graphics.CreateGUIRenderer(Resources["gui/watermark.gui"]);
                            renderer.Priority = 1000;
                            Graphics.AddRenderer(renderer);

                            UpdateFunction = Run;
                        }
                    };
                }
            };
        }

        public void Run()
        {

        }
    }
}
