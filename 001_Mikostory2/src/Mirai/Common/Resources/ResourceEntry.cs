namespace Mirai.Common.Resources
{
    /// <summary>
    /// One resource as the provider holds it: read by a worker into IntermediateData, then made
    /// into Data on the game thread.
    /// </summary>
    public class ResourceEntry
    {
        public ResourceEntry(ResourceRequest request)
        {
            this.Name = request.Name;
            this.Type = request.Type;
        }

        public string Name { get; private set; }

        public ResourceType Type { get; private set; }

        public object IntermediateData { get; set; }

        public object Data { get; set; }
    }
}
