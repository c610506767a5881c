namespace Mirai.Common.Graphics
{
    // Text rendering anchor
	public enum TextRenderingAnchor
	{
		/// <summary>
		/// The order differs from TextRenderingAlign, so the two types cannot be cast into each
		/// other by value.
		/// </summary>
		Left,
		Right,
		Top,
		Bottom,
		Center
	}
}
