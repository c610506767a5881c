/*
 * Turns a loaded GUI file into load requests for the atlas textures it needs. Each texture name
 * the file lists is looked up in the shared atlas registry, and that atlas's own texture file is
 * requested.
 */
using System;
using System.Collections.Generic;
using Mirai.Common.System;
using Mirai.Common;
using Mirai.Common.Resources;
using Mirai.Common.Data;

namespace Mikostory2.Tasks
{
	public abstract class BaseGameTask : BaseTask
	{
		
        protected IEnumerable<ResourceRequest> LoadGUIResources(object guiFileObject)
        {
            // Atlas lookups need finished atlas loading, so callers must wait for it before
            // calling this.
            if (!AtlasLoadTask.IsFinished())
            {
                throw new InvalidOperationException();
            }
            
            GUIFile guiFile = guiFileObject as GUIFile;
            List<ResourceRequest> resourceRequests = new List<ResourceRequest>();
            
            foreach (string textureFile in guiFile.RequiredTextures)
            {
                TextureAtlas atlas = AtlasLoadTask.FindAtlas(textureFile);
                
                resourceRequests.Add(LoadResource(atlas.TextureFile));
            }
            
            return resourceRequests;
        }
	}
}
