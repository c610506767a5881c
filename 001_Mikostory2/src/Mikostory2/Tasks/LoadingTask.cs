using System.Linq;
using Mirai.Common.System;
using Mirai.Common.Resources;
using Mirai.Common.Graphics;
using Mirai.Common.Util;
using Mirai.Common.Data;
using Mikostory2.Tasks.System;

namespace Mikostory2.Tasks {
	public class LoadingTask : BaseTask {
		const float LoadingAnimationSpeed = 1.2f;
		const float LoadingAnimationSpeedEnd = 2.1f;
		GUIRenderer renderer;
		public FaderTask Fader { get; set; }
		public bool Ready { get; private set; }
		
		public LoadingTask() : base(null) {
			Ready = false;
			UpdateFunction = Initialize;
		}
		
		public void SetTasks(FaderTask faderTask) {
			Fader = faderTask;
		}
		
		/// <summary>
		/// Loads the GUI description. The engine requests its textures through the atlas index that
		/// AtlasLoadTask fills before this task is added, and calls back once all of them are ready.
		/// </summary>
		public void Initialize() {
			LoadResource("gui/loading.gui", delegate {
				renderer = Graphics.CreateGUIRenderer(Resources["gui/loading.gui"]);
				renderer.Priority = LayerPriority.LoadingRendererPriority;
				// Stays hidden until Run finds resources still loading.
				renderer.Enabled = false;
				Graphics.AddRenderer(renderer);
				
				Ready = true;
				UpdateFunction = Run;
			});
			UpdateFunction = delegate { };
		}
		
		bool IsLoadingEnabled() {
			// With no fader, the indicator is always allowed. With a fader, it is allowed only
			// while its opacity is above zero.
			if(Fader == null || Fader.Opacity > 0) {
				return true;
			}
			
			return false;
		}
		
		public void Run() {
			if(!Resources.Ready && IsLoadingEnabled()) {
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
