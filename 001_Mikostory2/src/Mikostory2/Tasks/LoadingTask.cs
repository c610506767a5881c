using System.Linq;
using Mirai.Common.System;
using Mirai.Common.Resources;
using Mirai.Common.Graphics;
using Mirai.Common.Util;
using Mirai.Common.Data;

namespace Mikostory2.Tasks {
	public class LoadingTask : BaseGameTask {
		const float LoadingAnimationSpeed = 1.2f;
		const float LoadingAnimationSpeedEnd = 2.1f;
		GUIRenderer renderer;
		public CurtainRenderer Fader { get; set; }
		public bool Ready { get; private set; }
		
		public LoadingTask() {
			Ready = false;
			UpdateFunction = Initialize;
		}
		
		/// <summary>
		/// Goes through several stages, one per update: wait for the atlases, then the GUI
		/// description, then its textures. The renderer resolves atlas entries through
		/// AtlasLoadTask, so the atlases have to be indexed first.
		/// </summary>
		public void Initialize() {
			var guiRequest = LoadResource("gui/loading.gui", null);
			UpdateFunction = delegate {
				if (AtlasLoadTask.IsFinished()) {
					if (guiRequest.Ready) {
						// dispatch request for texture bind
						var loadRequests = LoadGUIResources(Resources["gui/loading.gui"]);
						UpdateFunction = delegate {
							if (loadRequests.All(r => r.Ready)) {
								renderer = Graphics.CreateGUIRenderer(Resources["gui/loading.gui"]);
								renderer.Priority = 101;
								// Stays hidden until Run finds resources still loading.
								renderer.Enabled = false;
								Graphics.AddRenderer(renderer);
								
								Ready = true;
								UpdateFunction = Run;
							}
						};
					}
				}
			};
		}
		
		bool IsLoadingEnabled() {
			// With no fader, the indicator is always allowed. With a fader, it is allowed only
			// while its alpha is above zero.
			if(Fader == null || Fader.A > 0) {
				return true;
			}
			
			return false;
		}
		
		public void Run() {
			bool resouresAvailable = Resources.Ready;
			if(!resouresAvailable && IsLoadingEnabled()) {
				if(!renderer.Enabled) {
					renderer.Enabled = true;
					renderer.Time = 0.0f;
				} else {
					renderer.Time += 0.020000001f;
					// Loops the animation for as long as loading continues.
					while(renderer.Frame >= renderer.TotalFrames) {
						renderer.Frame -= renderer.TotalFrames;
					}
				}
			} else {
				if(renderer.Enabled) {
					// Once loading ends, finishes the current cycle faster and then hides itself.
					renderer.Time += 0.035f;
					if(renderer.Frame >= renderer.TotalFrames) {
						renderer.Enabled = false;
					}
				}
			}
		}
	}
}
