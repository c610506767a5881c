/*
 * Holds one textured quad as a texture name and four corner vertices, and writes it into a float
 * array as two triangles by passing each corner to its own vertex's CopyIntoArray with the same
 * source rectangle and rotation flag.
 */
namespace Mirai.Common.GUI
{
	/// <summary>
	/// GUIオブジェクトの矩形情報.
	/// </summary>
	public struct GUIRectRenderInformation
	{
		public string TextureName;

		public GUIVertexRenderInformation Vertex0;

		public GUIVertexRenderInformation Vertex1;

		public GUIVertexRenderInformation Vertex2;

		public GUIVertexRenderInformation Vertex3;

		public GUIRectRenderInformation(string textureName, GUIVertexRenderInformation vertex0, GUIVertexRenderInformation vertex1, GUIVertexRenderInformation vertex2, GUIVertexRenderInformation vertex3)
		{
			TextureName = textureName;
			Vertex0 = vertex0;
			Vertex1 = vertex1;
			Vertex2 = vertex2;
			Vertex3 = vertex3;
		}

		public void CopyIntoArray(float[] array, int start, float sourceU, float sourceV, float sourceWidth, float sourceHeight, bool rotated)
		{
			// The first triangle uses corners 0, 1, 3. Vertex slots are 8 floats apart, so start
			// 48 writes its six vertices at 48, 56, 64, 72, 80 and 88.
			Vertex0.CopyIntoArray(array, start + 0, sourceU, sourceV, sourceWidth, sourceHeight, rotated);
			Vertex1.CopyIntoArray(array, start + 8, sourceU, sourceV, sourceWidth, sourceHeight, rotated);
			Vertex3.CopyIntoArray(array, start + 16, sourceU, sourceV, sourceWidth, sourceHeight, rotated);

			// The second triangle, 0, 3, 2, reuses the 0–3 diagonal so the two triangles cover the
			// quad.
			Vertex0.CopyIntoArray(array, start + 24, sourceU, sourceV, sourceWidth, sourceHeight, rotated);
			Vertex3.CopyIntoArray(array, start + 32, sourceU, sourceV, sourceWidth, sourceHeight, rotated);
			Vertex2.CopyIntoArray(array, start + 40, sourceU, sourceV, sourceWidth, sourceHeight, rotated);
		}
	}
}
