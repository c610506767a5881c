/*
 * A GUI item that draws nothing itself and only supplies one transform per animation frame, which
 * RecursiveRender passes on to its children.
 */
using System.Linq;
using Mirai.Common.Mathematics;

namespace Mirai.Common.GUI
{
    public class GUIItemSingle : GUIItem
    {
        public Matrix3x2[] Transform { get; set; }

        /// <summary>
        /// Copy constructor for GUIItemSingle
        /// </summary>
        public GUIItemSingle(GUIItemSingle item)
        {
            Transform = item.Transform.ToArray();
        }

        public GUIItemSingle(int frameCount)
        {
            Transform = new Matrix3x2[frameCount];

            for (int i = 0; i < frameCount; i++)
            {
                Transform[i] = Matrix3x2.Identity;
            }
        }

        public override GUIItem Clone()
        {
            return new GUIItemSingle(this);
        }

        /// <summary>
        /// Out-of-range frames clamp to the ends. With 5 frames, frame -3 uses index 0 and frame 9
        /// uses index 4. At least one frame is needed for the clamp to give a valid index.
        /// </summary>
        public override Matrix3x2 GetTransform(int frame, bool landscape)
        {
            // Adjust for frame extents.
            if (frame < 0)
            {
                frame = 0;
            }
            else if (frame >= Transform.Length)
            {
                frame = Transform.Length - 1;
            }

            return Transform[frame];
        }
    }
}
