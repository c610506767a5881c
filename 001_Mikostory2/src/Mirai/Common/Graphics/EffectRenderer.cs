/*
 * Holds what effect renderers share: a six-vertex quad, a global ambient color and fog setting,
 * and a list of entries for subclasses to draw.
 */
namespace Mirai.Common.Graphics
{
	using global::System.Collections.Generic;

	/// <summary>
	/// エフェクトレンダラーです。
	/// </summary>
	public abstract class EffectRenderer : WorldRenderer
	{
		/// <summary>
		/// Each vertex has six floats, four for position (x, y, z, w) and two for UV, so the stride
		/// is 6 × 4 = 24 bytes and six vertices fill 144 bytes.
		/// </summary>
		protected const int VertexElementCount = 6;
		protected const int VertexStride = 24;
		protected const int VertexCount = 6;
		protected const int VertexBufferSize = 144;

		protected static float[] AmbientColor = { 1.0f, 1.0f, 1.0f, 1.0f };
		protected static float[] FogData = { 0.788f, 0.800f, 0.871f, 70.0f };

		/// <summary>
		/// The quad is two triangles spanning -1..1 in x and y at z = 0, with UVs running from 0 to
		/// 1.
		/// </summary>
		protected static readonly float[] Vertices =
		{
			-1.0f, -1.0f, 0.0f,1.0f, 0.0f, 0.0f,
			 1.0f, -1.0f, 0.0f,1.0f, 1.0f, 0.0f,
			 1.0f,  1.0f, 0.0f,1.0f, 1.0f, 1.0f,
			-1.0f, -1.0f, 0.0f,1.0f, 0.0f, 0.0f,
			 1.0f,  1.0f, 0.0f,1.0f, 1.0f, 1.0f,
			-1.0f,  1.0f, 0.0f,1.0f, 0.0f, 1.0f
		};

		public static void SetAmbient(float r, float g, float b)
		{
			AmbientColor = new[] { r, g, b, 1.0f };
		}

		public static void SetFog(float r, float g, float b, float k)
		{
			FogData = new[] { r, g, b, k };
		}

		protected List<EffectEntry> Entries
		{
			get;
			private set;
		}

		public Camera Camera
		{
			get;
			set;
		}

		public EffectRenderer(GraphicsProvider graphicsProvider)
			: base(graphicsProvider)
		{
			this.Entries = new List<EffectEntry>();
		}

		public void AddEntry(EffectEntry entry)
		{
			this.Entries.Add(entry);
		}

		public void RemoveEntry(EffectEntry entry)
		{
			if (this.Entries.Contains(entry))
			{
				this.Entries.Remove(entry);
			}
		}

		public void ClearEntries()
		{
			this.Entries.Clear();
		}
	}
}
