namespace Mirai.Common.Resources
{
    using global::System;
    using global::System.Collections.Generic;

    /// <summary>
    /// A task's request for one named resource. A GUI request also owns the requests for the
    /// textures its file names, and is ready only once they are.
    /// </summary>
    public class ResourceRequest
    {
        private bool ready;

        public ResourceRequest(string name, ResourceType type, bool hasChildren, Action callback)
        {
            this.Name = name;
            this.Type = type;
            this.Callback = callback;
            this.ChildRequests = hasChildren ? new List<ResourceRequest>() : null;
        }

        public string Name { get; private set; }

        public ResourceType Type { get; private set; }

        public Action Callback { get; private set; }

        public List<ResourceRequest> ChildRequests { get; private set; }

        /// <summary>
        /// Set by the provider when the resource itself is loaded.
        /// </summary>
        public bool Ready
        {
            get
            {
                return this.ready && (this.ChildRequests == null || this.ChildRequests.TrueForAll(child => child.Ready));
            }

            set
            {
                this.ready = value;
            }
        }
    }
}
