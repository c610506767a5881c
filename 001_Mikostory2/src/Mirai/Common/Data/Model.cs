/*
 * Reads a mesh from a binary stream in a fixed order: a bind matrix, then named bones each
 * carrying an inverse bind matrix. Interleaved vertex floats follow, then ambient and diffuse RGBA
 * colors and a texture file name. Every field is read sequentially, so the stream layout must
 * match this order exactly.
 */
using System.Text;
using System.IO;

using Mirai.Common.Mathematics;

namespace Mirai.Common.Data
{
	public class ModelBone
	{
		public readonly string Name;
		public readonly Matrix InverseBindTransform;

		public ModelBone(BinaryReader reader)
		{
			Name = reader.ReadString();
			// Sixteen floats fill the matrix through its indexer in stream order.
			for (int i = 0; i < 16; i++)
				InverseBindTransform[i] = reader.ReadSingle();
		}
	}

	public class Model
	{
		public readonly Matrix BindTransform;
		public readonly int VertexCount;
		public readonly ModelBone[] Bones;
		public readonly float[] Vertices;
		public readonly int InterpolationCount;
		public readonly int VertexSize;
		public readonly int VertexStride;
		public readonly float[] AmbientColor;
		public readonly float[] DiffuseColor;
		public readonly string TextureFile;

		public Model(Stream stream)
		{
			using (var reader = new BinaryReader(stream, Encoding.UTF8))
			{
				for (int i = 0; i < 16; i++)
					BindTransform[i] = reader.ReadSingle();

				int boneCount = reader.ReadInt32();
				Bones = new ModelBone[boneCount];
				for (int i = 0; i < boneCount; i++)
					Bones[i] = new ModelBone(reader);

				InterpolationCount = reader.ReadInt32();
				VertexCount = reader.ReadInt32();

				// Each vertex holds a position with w=1, a second xyz triple with 1 appended, two
				// more floats, then InterpolationCount ints converted to floats, then as many
				// floats. With 2 interpolations that is 4+4+2+4 = 14 floats, a 56-byte stride.
				VertexSize = 4 + 4 + 2 + InterpolationCount * 2;
				VertexStride = VertexSize * 4;
				Vertices = new float[VertexCount * VertexSize];
				int j = 0;

				for (int i = 0; i < VertexCount; i++ )
				{
					Vertices[j++] = reader.ReadSingle();
					Vertices[j++] = reader.ReadSingle();
					Vertices[j++] = reader.ReadSingle();
					Vertices[j++] = 1.0f;
					Vertices[j++] = reader.ReadSingle();
					Vertices[j++] = reader.ReadSingle();
					Vertices[j++] = reader.ReadSingle();
					Vertices[j++] = 1.0f;
					Vertices[j++] = reader.ReadSingle();
					Vertices[j++] = reader.ReadSingle();
					for (int k = 0; k < InterpolationCount; k++)
						Vertices[j++] = reader.ReadInt32();
					for (int k = 0; k < InterpolationCount; k++)
						Vertices[j++] = reader.ReadSingle();
				}

				AmbientColor = new float[4];
				for (int i = 0; i < 4; i++)
					AmbientColor[i] = reader.ReadSingle();
				DiffuseColor = new float[4];
				for (int i = 0; i < 4; i++)
					DiffuseColor[i] = reader.ReadSingle();

				TextureFile = reader.ReadString();
			}
		}
	}
}
