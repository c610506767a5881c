namespace Mirai.Common.Graphics
{
	// Text rendering align
	public enum TextRenderingAlign
	{
		/// <summary>
		/// Left is value 0 here, while in TextRenderingAnchor Center comes last at 4.
		/// </summary>
		Left,
		Center,
		Right,
		Fill
	}
}
