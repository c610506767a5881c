/*
 * Loads four GUI texture atlases and builds one static index, shared by every instance, from each
 * texture name to the atlas that holds it. The first update starts the loads and swaps in a
 * polling delegate. That delegate indexes each atlas as it becomes ready, and when none remain it
 * clears the update function and sets Finished.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Mirai.Common.System;
using Mirai.Common.Resources;
using Mirai.Common.Graphics;
using Mirai.Common.Data;

namespace Mikostory2.Tasks {
	public class AtlasLoadTask : BaseTask {
		static Dictionary<string, TextureAtlas> AtlasDictionary = new Dictionary<string, TextureAtlas>();
		static bool Finished = false;
		public AtlasLoadTask() {
			UpdateFunction = LoadAtlases;
		}
		
		public static void ConfigureRendererCallback() {
			GUIRenderer.GetAtlasEntryCallback = new Func<string, TextureAtlas.AtlasIndexEntry>(texture => {
				return AtlasDictionary[texture].Entries[texture];
			});
		}
	
		public void LoadAtlases() {
			var requests = LoadResources(new string[] {
				"gui/gui_loading.ta",
				"gui/gui_demotext.ta",
				"gui/gui_demotitle.ta",
				"gui/gui_subtitles.ta",
			}).ToArray();
			
			UpdateFunction = delegate {
				int remaining = 0;
				for(int i = 0; i < requests.Length; i++) {
					if(requests[i] != null) {
						if(requests[i].Ready) {
							var atlas = Resources[requests[i].Name] as TextureAtlas;
							foreach(string key in atlas.Entries.Keys) {
								// Add throws if two atlases share an entry name, so names must be
								// unique across all four files.
								AtlasDictionary.Add(key, atlas);
							}
							requests[i] = null;
						} else {
							remaining++;
						}
					}
				}
				if(remaining == 0) {
					UpdateFunction = null;
					Finished = true;
				}
			};
		}
		
		public static bool IsFinished() {
			return Finished;
		}
		
		public static TextureAtlas FindAtlas(string texture) {
			return AtlasDictionary[texture];
		}
	}
}
