/*
 * Draws one quad named by SpriteName, with a transform and an alpha for each animation frame.
 * GetTransform picks the values for the frame and stores the alpha, multiplied by LocalA, in
 * currentA. Render reads that stored value when it emits the four transformed corners through the
 * callback, so the two must run in that order, as RecursiveRender runs them.
 */
using System.Linq;
using Mirai.Common.Graphics;
using Mirai.Common.Mathematics;

namespace Mirai.Common.GUI
{
    public class GUIItemSprite : GUIItem
    {
        public Matrix3x2[] Transform { get; set; }
        public float[] A { get; set; }
        public GUIVertexRenderInformation Vertex0 { get; set; }
        public GUIVertexRenderInformation Vertex1 { get; set; }
        public GUIVertexRenderInformation Vertex2 { get; set; }
        public GUIVertexRenderInformation Vertex3 { get; set; }

        public string SpriteName { get; set; }

        public float LocalA { get; set; }

        public float Width;

        public float Height;

        /// <summary>
        /// Alpha kept between GetTransform and Render; it is 1 until GetTransform is first called.
        /// </summary>
        private float currentA;

        /// <summary>
        /// Copy constructor for GUIItemSprite
        /// </summary>
        public GUIItemSprite(GUIItemSprite item)
        {
            Width = item.Width;
            Height = item.Height;
            Transform = item.Transform.ToArray();
            A = item.A.ToArray();
            Vertex0 = item.Vertex0;
            Vertex1 = item.Vertex1;
            Vertex2 = item.Vertex2;
            Vertex3 = item.Vertex3;
            // The copy starts with LocalA and the stored alpha at 1 instead of the source's
            // values. The four vertex values are assigned straight from the source.
            currentA = 1;
            LocalA = 1;
            SpriteName = item.SpriteName;
        }

        public GUIItemSprite(int frameCount, string spriteName, float width, float height)
        {
            Width = width;
            Height = height;
            Transform = new Matrix3x2[frameCount];
            A = new float[frameCount];
            // The quad is centred on the origin. For width 100 and height 50 the corners are
            // (-50,-25), (50,-25), (-50,25) and (50,25). The third and fourth arguments pair 0 or
            // 1 with the left or right edge, and 1 or 0 with the lower or upper y row.
            Vertex0 = new GUIVertexRenderInformation(-width / 2, -height / 2, 0, 1, 1, 1, 1, 1);
            Vertex1 = new GUIVertexRenderInformation((width / 2), -height / 2, 1, 1, 1, 1, 1, 1);
            Vertex2 = new GUIVertexRenderInformation(-width / 2, (height / 2), 0, 0, 1, 1, 1, 1);
            Vertex3 = new GUIVertexRenderInformation((width / 2), (height / 2), 1, 0, 1, 1, 1, 1);

            for (int i = 0; i < frameCount; i++)
            {
                Transform[i] = Matrix3x2.Identity;
                A[i] = 1;
            }

            currentA = 1;
            LocalA = 1;

            SpriteName = spriteName;
        }

        public override GUIItem Clone()
        {
            return new GUIItemSprite(this);
        }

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

            // With A[frame] of 0.5 and LocalA of 0.8, the quad is drawn with alpha 0.4.
            currentA = A[frame] * LocalA;

            return Transform[frame];
        }

        protected override void Render(Matrix3x2 transform, global::System.Action<GUIRectRenderInformation> renderCallback)
        {
            renderCallback(new GUIRectRenderInformation(SpriteName,
                                                        Vertex0.ApplyTransform(ref transform, currentA),
                                                        Vertex1.ApplyTransform(ref transform, currentA),
                                                        Vertex2.ApplyTransform(ref transform, currentA),
                                                        Vertex3.ApplyTransform(ref transform, currentA)));
        }
    }
}
