/*
 * Tracks game resources by name through a load pipeline: AddRequest starts a load for a name not
 * yet present, the subclass's BeginLoad fetches it and hands the raw result to FinishedLoading,
 * possibly from another thread, and Update, called each frame, converts it into usable data and
 * fires waiting callbacks. Only the hand-off list is guarded by a lock; the loaded and pending
 * dictionaries are used by Update, AddRequest and TrimUnused without one.
 */
namespace Mirai.Common.Resources
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using Mirai.Common.Data;
    using Mirai.Common.System;

    /// <summary>
    /// Prepares game resources for use by loading them from a source.
    /// </summary>
    public abstract class ResourceProvider : MiraiProvider
    {
        /// <summary>
        /// Guards NewReadyResources, the only state shared with loader callbacks.
        /// </summary>
        private object NewReadyResourcesLock;

        public ResourceProvider()
        {
            this.CurrentResources = new Dictionary<string, ResourceEntry>();
            this.PendingRequests = new Dictionary<string, List<ResourceRequest>>();
            this.NewReadyResources = new List<ResourceEntry>();
            this.NewReadyResourcesLock = new object();
            this.AtlasDictionary = new Dictionary<string, TextureAtlas>();
        }

        /// <summary>
        /// Acquires the resource of the specified name.
        /// </summary>
        public object this[string name]
        {
            get
            {
                // Names that are unknown, or requested but not yet moved in by Update, yield null
                // rather than throwing.
                if (!this.CurrentResources.ContainsKey(name))
                {
                    return null;
                }

                return this.CurrentResources[name].Data;
            }
        }

        /// <summary>
        /// Gets whether the requested resources have been loaded successfully.
        /// </summary>
        public bool Ready
        {
            get
            {
                // A name leaves PendingRequests only when Update processes it, so Ready stays
                // false until an Update call has handled every finished load, not merely when the
                // background read ends.
                return this.PendingRequests.Count == 0;
            }
        }

        /// <summary>
        /// Places newly loaded resources into the usable <see cref="ResourceProvider"/>
        /// stream, and should be called every frame.
        /// </summary>
        public void Update()
        {
            List<ResourceEntry> newResources = null;
            string name;

            lock (this.NewReadyResourcesLock)
            {
                if (this.NewReadyResources.Count == 0)
                {
                    return;
                }

                // The batch is copied and cleared inside the lock so loaders can keep adding while
                // the slower conversion below runs outside it.
                newResources = this.NewReadyResources.ToList();
                this.NewReadyResources.Clear();
            }

            foreach (var entry in newResources)
            {
                name = entry.Name;

                // Conversion happens on the Update caller, not in the loader; the intermediate
                // form is then disposed if disposable and dropped, so only the final data stays in
                // the entry.
                entry.Data = this.ProcessResource(entry.IntermediateData, entry.Type);

                if (entry.IntermediateData is IDisposable)
                {
                    (entry.IntermediateData as IDisposable).Dispose();
                }

                entry.IntermediateData = null;
                this.CurrentResources.Add(name, entry);
                // Every request queued for the name is marked ready and its callback run; removing
                // the pending list afterwards is what lets Ready turn true.
                foreach (var request in this.PendingRequests[name])
                {
                    request.Ready = true;
                    if (request.Callback != null)
                    {
                        request.Callback();
                    }
                }

                this.PendingRequests.Remove(name);
            }
        }

        /// <summary>
        /// Marks a previously loaded resource as loaded.
        /// </summary>
        protected void FinishedLoading(ResourceEntry entry)
        {
            lock (this.NewReadyResourcesLock)
            {
                this.NewReadyResources.Add(entry);
            }
        }

        public void AddRequest(ResourceRequest request)
        {
            // Ready requests are ignored. A name already loaded completes at once: the request is
            // marked ready and its callback, if any, runs immediately.
            if (request.Ready)
            {
                return;
            }

            if (this.CurrentResources.ContainsKey(request.Name))
            {
                request.Ready = true;
                if (request.Ready && request.Callback != null)
                {
                    request.Callback();
                    return;
                }
            }
            else
            {
                // Only the first request for a name creates the pending list and starts a load,
                // and the list exists before BeginLoad so Update can find it; later requests join
                // that list, and a request object already in it is not added twice.
                if (!this.PendingRequests.ContainsKey(request.Name))
                {
                    this.PendingRequests.Add(request.Name, new List<ResourceRequest>());
                    var entry = new ResourceEntry(request);
                    this.BeginLoad(entry);
                }

                if (!this.PendingRequests[request.Name].Contains(request))
                {
                    this.PendingRequests[request.Name].Add(request);
                }
            }
        }

        public void TrimUnused(IEnumerable<string> currentResources)
        {
            // ToArray takes the names up front because removing from the dictionary while
            // enumerating its keys would throw. Example: loaded {a, b, c} with wanted {a, c}
            // unloads only b; pending loads are untouched.
            var toTrim = this.CurrentResources.Keys.Except(currentResources).ToArray();
            foreach (var name in toTrim)
            {
                this.Unload(this.CurrentResources[name]);
                this.CurrentResources.Remove(name);
            }
        }

        protected abstract void BeginLoad(ResourceEntry entry);

        /// <summary>
        /// Gets a dictionary mapping of resource names to resource entry instances.
        /// </summary>
        private Dictionary<string, ResourceEntry> CurrentResources { get; set; }

        private Dictionary<string, List<ResourceRequest>> PendingRequests { get; set; }

        /// <summary>
        /// Gets a list of newly loaded resource entries that are waiting to be incorporated
        /// into the <see cref="ResourceProvider"/> stream.
        /// </summary>
        private List<ResourceEntry> NewReadyResources { get; set; }

        /// <summary>
        /// Textures, audio and models become platform objects through the graphics or audio
        /// provider; the listed data-only types pass through as they are, and any other type throws
        /// NotSupportedException.
        /// </summary>
        private object ProcessResource(object intermediateData, ResourceType type)
        {
            switch (type)
            {
                case ResourceType.Texture:
                    return this.Game.GraphicsProvider.LoadTexture(intermediateData);

                case ResourceType.BGM:
                    return this.Game.AudioProvider.LoadBGM(intermediateData);

                case ResourceType.SFX:
                    return this.Game.AudioProvider.LoadSFX(intermediateData);

                case ResourceType.SkeletonModel:
                    return this.Game.GraphicsProvider.LoadSkeletonModel(intermediateData);

                case ResourceType.StaticModel:
                    return this.Game.GraphicsProvider.LoadStaticModel(intermediateData);

                case ResourceType.Text:
                case ResourceType.Skeleton:
                case ResourceType.Motion:
                case ResourceType.GUI:
                case ResourceType.Atlas:
                case ResourceType.FontMapping:
                case ResourceType.Subtitles:
                case ResourceType.Binary:
                    return intermediateData;
            }

            throw new NotSupportedException();
        }

        private void Unload(ResourceEntry entry)
        {
            // Mirrors ProcessResource: provider-backed types are released through their provider,
            // data-only types just drop their reference, unknown types throw, and in every handled
            // case Data ends up null.
            switch (entry.Type)
            {
                case ResourceType.Texture:
                    this.Game.GraphicsProvider.UnloadTexture(entry.Data);
                    break;

                case ResourceType.BGM:
                    this.Game.AudioProvider.UnloadBGM(entry.Data);
                    break;

                case ResourceType.SFX:
                    this.Game.AudioProvider.UnloadSFX(entry.Data);
                    break;

                case ResourceType.SkeletonModel:
                case ResourceType.StaticModel:
                    this.Game.GraphicsProvider.UnloadRenderingModel(entry.Data);
                    break;

                case ResourceType.Text:
                case ResourceType.Skeleton:
                case ResourceType.Motion:
                case ResourceType.GUI:
                case ResourceType.Atlas:
                case ResourceType.FontMapping:
                case ResourceType.Subtitles:
                case ResourceType.Binary:
                    entry.Data = null;
                    return;

                default:
                    throw new NotSupportedException();
            }

            entry.Data = null;
        }

        private Dictionary<string, TextureAtlas> AtlasDictionary;

        public void AddAtlasEntry(string textureName, TextureAtlas atlas)
        {
            // Dictionary.Add throws if the texture name is already registered.
            this.AtlasDictionary.Add(textureName, atlas);
        }

        public TextureAtlas.AtlasIndexEntry FindAtlasEntry(string textureName)
        {
            // Both lookups use the texture name, so the atlas must hold an entry under the name it
            // was registered with; a name never passed to AddAtlasEntry throws
            // KeyNotFoundException.
            var atlas = this.AtlasDictionary[textureName];
            return atlas.Entries[textureName];
        }
    }
}
