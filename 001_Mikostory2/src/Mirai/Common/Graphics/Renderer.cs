using System;
using Mirai.Common.System;

namespace Mirai.Common.Graphics
{
	public abstract class Renderer
	{
		public Renderer(GraphicsProvider graphicsProvider)
		{
			this.graphicsProvider = graphicsProvider;
			Enabled = true;
		}

		// render object
		public abstract void Render(float realWidth, float realHeight);

		// whether renderer enabled
		public bool Enabled
		{
			get;
			set;
		}

		// renderer priority (ascending)
		public int Priority
		{
			get;
			set;
		}

		// renderer tag
		public object Tag
		{
			get;
			set;
		}

		// calibrates FOV
		public static float GetCalibratedFOV(float fov, float width, float height)
		{
			// is this aspect ratio odd?
			if (height <= width)
			{
				return fov;
			}

			// Scales the tangent of the half angle by height/width.
			return (float)global::System.Math.Atan(height / width * (float)global::System.Math.Tan(fov / 2.0f)) * 2.0f;
		}

		// graphics provider
		protected GraphicsProvider graphicsProvider;
	}
}
