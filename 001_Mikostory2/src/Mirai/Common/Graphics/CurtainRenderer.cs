/*
 * A full-screen layer of one colour, with each channel kept as a float from 0 to 1. Because the
 * class is abstract, a subclass does the drawing.
 */
namespace Mirai.Common.Graphics
{
	/// <summary>
	/// 画面全体を1色で塗るレンダラ。色は0～1で、A を増減してフェードに使う。
	/// </summary>
	public abstract class CurtainRenderer : Renderer
	{
		public float R { get; set; }
		public float G { get; set; }
		public float B { get; set; }
		public float A { get; set; }

		/// <summary>
		/// 初めは不透明な黒。
		/// </summary>
		public CurtainRenderer(GraphicsProvider graphicsProvider)
			: base(graphicsProvider)
		{
			SetColor(0, 0, 0, 1);
		}

		public void SetColor(float r, float g, float b, float a)
		{
			R = r;
			G = g;
			B = b;
			A = a;
		}

		/// <summary>
		/// 0～255で色を設定する。A は不透明になる。
		/// </summary>
		public void SetColor255(int r, int g, int b)
		{
			SetColor255(r, g, b, 255);
		}

		public void SetColor255(int r, int g, int b, int a)
		{
			// Dividing by 255.0f keeps the result fractional, so 128 becomes about 0.502. Values
			// outside 0 to 255 are not clamped.
			SetColor(r / 255.0f, g / 255.0f, b / 255.0f, a / 255.0f);
		}
	}
}
