namespace Mirai.Common.Graphics
{
	// GUI renderer mode
	public enum GUIRendererMode
	{
		/// <summary>
		/// GUI is value 0 and is what an unset mode reads as.
		/// </summary>
		GUI,
		Text
	};
}
