using System;
using System.Collections.Generic;
using System.IO;
using Mirai.Common.Audio;
using Mirai.Common.Data;
using Mirai.Common.Graphics;
using Mirai.Common.Input;
using Mirai.Common.Resources;
using Mirai.Common.Settings;

namespace Mirai.Common.System {

    // A base class for application tasks
    public abstract class BaseTask {

        // Reference to the game instance
        protected Game Game { get; private set; }

        // Collect the required resources
        internal List<ResourceRequest> RequestedResources { get; private set; }

        // Update function callback
        public Action UpdateFunction { get; protected set; }

        // Check whether the task is running
        public bool Running => UpdateFunction != null;

        // Get/set the parent task
        public BaseTask ParentTask { get; private set; }

        // Constructor
        public BaseTask(BaseTask parentTask) {
            // Each task keeps its own request list; unloading only searches this task's list, so a
            // resource loaded by another task cannot be unloaded here.
            this.RequestedResources = new List<ResourceRequest>();
            this.ParentTask = parentTask;
            // A null update function means the task is not running, so a new task stays idle until
            // a subclass assigns one.
            this.UpdateFunction = null;
        }

        // Initialize the task
        public void Initialize(Game game) {
            // Game must be set before any provider, AddTask or LoadResource call, since all of
            // them go through it.
            this.Game = game;
        }

        // End the current task
        public virtual void End() {
            this.UpdateFunction = null;
        }

        // Add a new task to the application
        public void AddTask(BaseTask task) {
            // The child is initialized with this task's game before it is queued, so it can use
            // the providers on its first update.
            task.Initialize(this.Game);
            this.Game.AddTask(task);
        }

        // Add a new anonymous task to the application
        public void AddTask(Func<bool> task) {
            // The anonymous task records this task as its parent; the function returning true
            // keeps it running, false ends it.
            AnonymousTask anonymousTask = new AnonymousTask(task, this);
            anonymousTask.Initialize(this.Game);
            this.Game.AddTask(anonymousTask);
        }

        // Waits for resource loading
        protected void WaitForResources(Action callback) {
            // Replaces the current update function, so whatever the task was doing each frame
            // stops until the callback assigns a new one.
            this.UpdateFunction = () => {
                if (this.Resources.Ready) {
                    // The callback runs on every frame while resources are ready, so it should
                    // replace UpdateFunction or end the task to run only once.
                    callback();
                }
            };
        }

        // Load a resource
        public ResourceRequest LoadResource(string name, ResourceType type, Action callback = null) {
            ResourceRequest requestEntry = null;

            // GUI resources
            if (type == ResourceType.GUI) {
                // Declared before assignment so the lambda can capture the variable; requestEntry
                // is likewise read inside it only after it is assigned below.
                Action childCallback = null;

                // Create the callback
                childCallback = () => {
                    // The GUI file is read inside a queued task, after the request completes,
                    // because its texture list is only known once the file is loaded.
                    this.AddTask(() => {
                        GUIFile guiFile = this.Resources[name] as GUIFile;

                        // Load all required textures
                        foreach (String textureName in guiFile.RequiredTextures) {
                            // Each required texture is looked up in the atlas index and its atlas
                            // texture file is requested, so two textures sharing an atlas request
                            // the same file twice.
                            TextureAtlas.AtlasIndexEntry atlasEntry = this.Resources.FindAtlasEntry(textureName);
                            ResourceRequest childRequest = this.LoadResource(atlasEntry.TextureFile, ResourceType.Texture);
                            // Child requests are attached to the GUI request so that its Ready
                            // state and its unload also cover the textures.
                            requestEntry.ChildRequests.Add(childRequest);
                        }

                        // Callback
                        if (callback != null) {
                            Func<bool> childTask = null;

                            // Create the anonymous task
                            childTask = () => {
                                // Returning true keeps polling each frame until the GUI file and
                                // its child textures report ready.
                                if (!requestEntry.Ready) {
                                    return true;
                                }
                                callback();
                                return false;
                            };

                            // Start the task
                            this.AddTask(childTask);
                        }

                        // The texture-loading task runs once and ends immediately.
                        return false;
                    });
                };

                // Create the request entry
                requestEntry = new ResourceRequest(name, type, true, childCallback);
            }

            // Other resources
            else {
                // Non-GUI requests pass the caller's callback straight through with no children.
                requestEntry = new ResourceRequest(name, type, false, callback);
            }

            // Add to the requested resources list and return
            this.RequestedResources.Add(requestEntry);
            // Flags the game to reconcile the requested lists with what is loaded.
            this.Game.ResourcesChanged = true;
            return requestEntry;
        }

        // Load a list of resources at once
        public IEnumerable<ResourceRequest> LoadResources(string[] names, Action callback = null) {
            // Counts down once per finished resource; the callback fires when the count reaches
            // zero, so an empty array never calls it.
            int resourceCount = names.Length;

            // Create a callback action
            Action childCallback = () => {
                resourceCount--;
                if (resourceCount <= 0 && callback != null) {
                    callback();
                }
            };

            // Request entries
            List<ResourceRequest> requestEntries = new List<ResourceRequest>();

            // Request each resource
            foreach (String name in names) {
                // Each name goes through the extension-based overload, so an unknown extension
                // throws before later names are requested.
                requestEntries.Add(this.LoadResource(name, childCallback));
            }

            // Return the request entries
            return requestEntries;
        }


        // Load a resource (auto type)
        public ResourceRequest LoadResource(string name, Action callback = null) {
            ResourceType type;

            // Check the file extension
            switch (Path.GetExtension(name).ToLower()) {
                case ".ks": type = ResourceType.Skeleton; break;
                case ".km": type = ResourceType.SkeletonModel; break;
                case ".ka": type = ResourceType.Motion; break;
                case ".sm": type = ResourceType.StaticModel; break;
                case ".tex": type = ResourceType.Texture; break;
                case ".sfx":
                case ".bfx":
                case ".voc": type = ResourceType.SFX; break;
                case ".bgm": type = ResourceType.BGM; break;
                case ".bin": type = ResourceType.Binary; break;
                case ".txt":
                case ".s": type = ResourceType.Text; break;
                case ".gui": type = ResourceType.GUI; break;
                case ".ta": type = ResourceType.Atlas; break;
                case ".fnm": type = ResourceType.FontMapping; break;
                case ".st": type = ResourceType.Subtitles; break;
                default: throw new InvalidOperationException();
            }
            
            // Call LoadResource with type info
            return this.LoadResource(name, type, callback);
        }

        // Unload a resource
        public void UnloadResource(string name) {

            // Find the resource
            ResourceRequest requestEntry = null;
            // Only the first entry with a matching name is removed, so a name requested twice
            // needs two unload calls.
            foreach (ResourceRequest entry in this.RequestedResources) {
                if (entry.Name == name) {
                    requestEntry = entry;
                    break;
                }
            }
            if (requestEntry != null) {

                // Check dependency
                if (!requestEntry.Ready) {
                    // Unloading a request that has not finished loading throws rather than
                    // cancelling it.
                    throw new InvalidOperationException();
                }

                // Remove from the list
                this.RequestedResources.Remove(requestEntry);

                // For each child request
                if (requestEntry.ChildRequests != null) {
                    foreach (ResourceRequest childRequestEntry in requestEntry.ChildRequests) {
                        // Children are removed from this task's list together with the parent.
                        this.RequestedResources.Remove(childRequestEntry);
                    }
                }

                // Mark resources as changed
                this.Game.ResourcesChanged = true;
            }
        }

        // Wait
        public void Wait(float time, Action callback) {
            int frames;

            // Determine the frame count
            frames = (int)(time * Game.LogicFramerate);

            // Start a anonymous task
            this.AddTask(() => {
                // Decremented before the check, so a count of 30 calls back on the 30th update.
                frames--;

                // Check if we still need to wait
                if (frames > 0) {
                    return true;
                }

                // Perform the callback
                callback();
                return false;
            });
        }

        // Resource Provider
        public ResourceProvider Resources { get { return this.Game.ResourceProvider; } }

        // Graphics Provider
        public GraphicsProvider Graphics { get { return this.Game.GraphicsProvider; } }

        // Input Provider
        public InputProvider Input { get { return this.Game.InputProvider; } }

        // Audio Provider
        public AudioProvider Audio { get { return this.Game.AudioProvider; } }

        // Settings Provider
        public SettingsProvider Settings { get { return this.Game.SettingsProvider; } }
    }
}
