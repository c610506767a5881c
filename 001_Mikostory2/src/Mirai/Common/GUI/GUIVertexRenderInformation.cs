/*
 * Holds one 2D GUI vertex: a position, texture coordinates relative to a source rectangle, and an
 * RGBA color. Transforms return new vertices in which only the position moves, optionally with a
 * replaced alpha. CopyIntoArray packs a vertex as eight floats, mapping its UV into the source
 * rectangle and optionally rotating that mapping.
 */
using Mirai.Common.Mathematics;

namespace Mirai.Common.GUI
{
    public struct GUIVertexRenderInformation
    {
        public float X;
        public float Y;
        /// <summary>
        /// U and V are scaled by the source width and height in CopyIntoArray, so 0 to 1 spans the
        /// source rectangle.
        /// </summary>
        public float U;
        public float V;

        public float R;
        public float G;
        public float B;
        public float A;

        /// <summary>
        /// Takes the position from point and copies the UV and color from information.
        /// </summary>
        public GUIVertexRenderInformation(ref Vector2 point, ref GUIVertexRenderInformation information)
        {
            this.X = point.X;
            this.Y = point.Y;
            this.U = information.U;
            this.V = information.V;
            this.R = information.R;
            this.G = information.G;
            this.B = information.B;
            this.A = information.A;
        }
        /// <summary>
        /// Works like the previous constructor but uses the given alpha instead of information.A.
        /// </summary>
        public GUIVertexRenderInformation(ref Vector2 point, ref GUIVertexRenderInformation information, float a)
        {
            this.X = point.X;
            this.Y = point.Y;
            this.U = information.U;
            this.V = information.V;
            this.R = information.R;
            this.G = information.G;
            this.B = information.B;
            this.A = a;
        }

        public GUIVertexRenderInformation(float x, float y, float u, float v, float r, float g, float b, float a)
        {
            this.X = x;
            this.Y = y;
            this.U = u;
            this.V = v;
            this.R = r;
            this.G = g;
            this.B = b;
            this.A = a;
        }

        /// <summary>
        /// Only the position passes through the matrix. The result is a new value, and this vertex
        /// is left unchanged.
        /// </summary>
        public GUIVertexRenderInformation ApplyTransform(ref Matrix3x2 transform)
        {
            Vector2 point = Matrix3x2.TransformPoint(transform, new Vector2(this.X, this.Y));
            return new GUIVertexRenderInformation(ref point, ref this);
        }
        public GUIVertexRenderInformation ApplyTransform(ref Matrix3x2 transform, float a)
        {
            Vector2 point = Matrix3x2.TransformPoint(transform, new Vector2(this.X, this.Y));
            return new GUIVertexRenderInformation(ref point, ref this, a);
        }

        /// <summary>
        /// Writes X, Y, U, V, R, G, B, A at start through start + 7, so the array needs at least
        /// start + 8 elements.
        /// </summary>
        public void CopyIntoArray(float[] array, int start, float sourceU, float sourceV, float sourceWidth, float sourceHeight, bool rotated)
        {
            array[start] = this.X;
            array[start + 1] = this.Y;
            if (!rotated)
            {
                // For example, with U=0.5, V=0.25 and a source at (10,20) of size 100x40, this
                // writes (60, 30).
                array[start + 2] = (this.U * sourceWidth) + sourceU;
                array[start + 3] = (this.V * sourceHeight) + sourceV;
            }
            else
            {
                // Rotated, the same vertex gives ((1-0.25)*100+10, 0.5*40+20) = (85, 40). The
                // source is sampled turned a quarter turn, with V running right to left across its
                // width.
                array[start + 2] = ((1 - this.V) * sourceWidth) + sourceU;
                array[start + 3] = (this.U * sourceHeight) + sourceV;
            }
            array[start + 4] = this.R;
            array[start + 5] = this.G;
            array[start + 6] = this.B;
            array[start + 7] = this.A;
        }
    }
}
