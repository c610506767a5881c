/*
 * Adds no behavior of its own and only passes the graphics provider up to Renderer.
 */
namespace Mirai.Common.Graphics
{
	using SharpDX.Direct3D11;
	using global::System.Drawing;

	public abstract class WorldRenderer : Renderer
	{
		public WorldRenderer(GraphicsProvider graphicsProvider)
			: base(graphicsProvider)
		{
		}
	}
}
