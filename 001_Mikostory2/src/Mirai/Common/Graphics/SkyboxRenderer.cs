/*
 * Abstract base for skybox renderers that holds six face textures, an optional camera and a shared
 * static vertex table with its size constants, while the drawing is left to a concrete Render
 * override. Callers hand textures in through SetTextures. Derived classes read them through
 * protected getters and size their buffers from Vertices and the constants below.
 */
using System.Drawing;
using Mirai.Common.System;
using Mirai.Common.Graphics;

namespace Mirai.Common.Graphics
{
	public abstract class SkyboxRenderer : Renderer
	{
		/// <summary>
		/// Null until a caller assigns it, because the constructor sets it explicitly.
		/// </summary>
		public Camera Camera { get; set; }

		public SkyboxRenderer(GraphicsProvider graphicsProvider) : base(graphicsProvider)
		{
			Camera = null;
		}

		// set textures
		public void SetTextures(object left, object right, object up, object down, object front, object back)
		{
			// Textures are stored as plain object with no checks, so their concrete type is
			// whatever the derived renderer expects; all six stay null until this is called.
			this.TextureLeft = left;
			this.TextureRight = right;
			this.TextureUp = up;
			this.TextureDown = down;
			this.TextureFront = front;
			this.TextureBack = back;
		}

		// textures
		protected object TextureLeft { get; private set; }
		protected object TextureRight { get; private set; }
		protected object TextureUp { get; private set; }
		protected object TextureDown { get; private set; }
		protected object TextureFront { get; private set; }
		protected object TextureBack { get; private set; }

		/// <summary>
		/// Holds 36 rows of 12 floats each, grouped in threes, matching VertexCount and
		/// VertexElementCount. Adding or removing rows or columns means changing those constants
		/// too.
		/// </summary>
		protected static readonly float[] Vertices =
		{
			+1.0f, -1.0f, +1.0f, 1.0f, 1.0f, 1.0f, 1.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f,
			-1.0f, +1.0f, +1.0f, 1.0f, 0.0f, 0.0f, 1.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f,
			-1.0f, -1.0f, +1.0f, 1.0f, 0.0f, 1.0f, 1.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f,

			+1.0f, -1.0f, +1.0f, 1.0f, 1.0f, 1.0f, 1.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f,
			+1.0f, +1.0f, +1.0f, 1.0f, 1.0f, 0.0f, 1.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f,
			-1.0f, +1.0f, +1.0f, 1.0f, 0.0f, 0.0f, 1.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f,

			+1.0f, -1.0f, -1.0f, 1.0f, 1.0f, 1.0f, 0.0f, 1.0f, 0.0f, 0.0f, 0.0f, 0.0f,
			+1.0f, +1.0f, +1.0f, 1.0f, 0.0f, 0.0f, 0.0f, 1.0f, 0.0f, 0.0f, 0.0f, 0.0f,
			+1.0f, -1.0f, +1.0f, 1.0f, 0.0f, 1.0f, 0.0f, 1.0f, 0.0f, 0.0f, 0.0f, 0.0f,

			+1.0f, -1.0f, -1.0f, 1.0f, 1.0f, 1.0f, 0.0f, 1.0f, 0.0f, 0.0f, 0.0f, 0.0f,
			+1.0f, +1.0f, -1.0f, 1.0f, 1.0f, 0.0f, 0.0f, 1.0f, 0.0f, 0.0f, 0.0f, 0.0f,
			+1.0f, +1.0f, +1.0f, 1.0f, 0.0f, 0.0f, 0.0f, 1.0f, 0.0f, 0.0f, 0.0f, 0.0f,

			-1.0f, -1.0f, -1.0f, 1.0f, 1.0f, 1.0f, 0.0f, 0.0f, 1.0f, 0.0f, 0.0f, 0.0f,
			+1.0f, +1.0f, -1.0f, 1.0f, 0.0f, 0.0f, 0.0f, 0.0f, 1.0f, 0.0f, 0.0f, 0.0f,
			+1.0f, -1.0f, -1.0f, 1.0f, 0.0f, 1.0f, 0.0f, 0.0f, 1.0f, 0.0f, 0.0f, 0.0f,

			-1.0f, -1.0f, -1.0f, 1.0f, 1.0f, 1.0f, 0.0f, 0.0f, 1.0f, 0.0f, 0.0f, 0.0f,
			-1.0f, +1.0f, -1.0f, 1.0f, 1.0f, 0.0f, 0.0f, 0.0f, 1.0f, 0.0f, 0.0f, 0.0f,
			+1.0f, +1.0f, -1.0f, 1.0f, 0.0f, 0.0f, 0.0f, 0.0f, 1.0f, 0.0f, 0.0f, 0.0f,

			-1.0f, -1.0f, +1.0f, 1.0f, 1.0f, 1.0f, 0.0f, 0.0f, 0.0f, 1.0f, 0.0f, 0.0f,
			-1.0f, +1.0f, -1.0f, 1.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 1.0f, 0.0f, 0.0f,
			-1.0f, -1.0f, -1.0f, 1.0f, 0.0f, 1.0f, 0.0f, 0.0f, 0.0f, 1.0f, 0.0f, 0.0f,

			-1.0f, -1.0f, +1.0f, 1.0f, 1.0f, 1.0f, 0.0f, 0.0f, 0.0f, 1.0f, 0.0f, 0.0f,
			-1.0f, +1.0f, +1.0f, 1.0f, 1.0f, 0.0f, 0.0f, 0.0f, 0.0f, 1.0f, 0.0f, 0.0f,
			-1.0f, +1.0f, -1.0f, 1.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 1.0f, 0.0f, 0.0f,

			+1.0f, +1.0f, +1.0f, 1.0f, 1.0f, 1.0f, 0.0f, 0.0f, 0.0f, 0.0f, 1.0f, 0.0f,
			-1.0f, +1.0f, -1.0f, 1.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 1.0f, 0.0f,
			-1.0f, +1.0f, +1.0f, 1.0f, 0.0f, 1.0f, 0.0f, 0.0f, 0.0f, 0.0f, 1.0f, 0.0f,

			+1.0f, +1.0f, +1.0f, 1.0f, 1.0f, 1.0f, 0.0f, 0.0f, 0.0f, 0.0f, 1.0f, 0.0f,
			+1.0f, +1.0f, -1.0f, 1.0f, 1.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 1.0f, 0.0f,
			-1.0f, +1.0f, -1.0f, 1.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 1.0f, 0.0f,

			+1.0f, -1.0f, -1.0f, 1.0f, 1.0f, 1.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 1.0f,
			-1.0f, -1.0f, +1.0f, 1.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 1.0f,
			-1.0f, -1.0f, -1.0f, 1.0f, 0.0f, 1.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 1.0f,

			+1.0f, -1.0f, -1.0f, 1.0f, 1.0f, 1.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 1.0f,
			+1.0f, -1.0f, +1.0f, 1.0f, 1.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 1.0f,
			-1.0f, -1.0f, +1.0f, 1.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 0.0f, 1.0f
		};

		protected const int VertexElementCount = 12;
		/// <summary>
		/// Byte stride per vertex: 12 floats × 4 bytes = 48.
		/// </summary>
		protected const int VertexStride = VertexElementCount * sizeof(float);
		protected const int VertexCount = 36;
		/// <summary>
		/// Total byte size of Vertices: 36 × 48 = 1728, which equals Vertices.Length (432) ×
		/// sizeof(float).
		/// </summary>
		protected const int VertexBufferSize = VertexCount * VertexStride;
	}
}
