/*
 * Loads every atlas listed by Files.GetAtlasList and registers each image name in it against its
 * atlas in Resources, then waits until every load callback has run.
 */
using Mirai.Common.Data;
using Mirai.Common.System;
using Mikostory2.Data;
namespace Mikostory2.Tasks.System
{
	public class AtlasLoadTask : BaseTask
	{
		public AtlasLoadTask()
			: base(null)
		{
			UpdateFunction = LoadAtlases;
		}

		public void LoadAtlases()
		{
			int pendingTasks = 0;

			foreach (string atlasName in Files.GetAtlasList())
			{
				var tempAtlasName = atlasName;
				pendingTasks++;
				LoadResource(tempAtlasName, () =>
				{
					var atlas = Resources[tempAtlasName] as TextureAtlas;
					foreach (string imageName in atlas.Entries.Keys)
					{
						Resources.AddAtlasEntry(imageName, atlas);
					}
					pendingTasks--;
				});
			}

			// Checks the counter on each update and clears UpdateFunction once it is back to zero.
			UpdateFunction = () =>
			{
				if (pendingTasks == 0)
				{
					UpdateFunction = null;
				}
			};
		}
	}
}
