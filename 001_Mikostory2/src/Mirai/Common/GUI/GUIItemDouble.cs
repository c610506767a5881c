using System.Linq;
using Mirai.Common.Mathematics;

namespace Mirai.Common.GUI
{
    /// <summary>
    /// Item with separate per-frame transforms for landscape and portrait screens and no drawing of
    /// its own; it groups and positions its children.
    /// </summary>
    public class GUIItemDouble : GUIItem
    {
        public Matrix3x2[] LandscapeTransform { get; set; }
        public Matrix3x2[] PortraitTransform { get; set; }

        public GUIItemDouble(GUIItemDouble item)
        {
            LandscapeTransform = item.LandscapeTransform.ToArray();
            PortraitTransform = item.PortraitTransform.ToArray();
        }

        public GUIItemDouble(int frameCount)
        {
            LandscapeTransform = Enumerable.Repeat(Matrix3x2.Identity, frameCount).ToArray();
            PortraitTransform = Enumerable.Repeat(Matrix3x2.Identity, frameCount).ToArray();
        }

        public override GUIItem Clone()
        {
            return new GUIItemDouble(this);
        }

        /// <summary>
        /// Frames are clamped to the valid range, as in GUIItemSingle.
        /// </summary>
        public override Matrix3x2 GetTransform(int frame, bool landscape)
        {
            var transform = landscape ? LandscapeTransform : PortraitTransform;
            frame = frame < 0 ? 0 : (frame >= transform.Length ? transform.Length - 1 : frame);
            return transform[frame];
        }
    }
}
