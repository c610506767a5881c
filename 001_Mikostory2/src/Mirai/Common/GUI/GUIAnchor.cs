/*
 * Lists anchor positions for GUI elements; Center is zero and the default.
 */
namespace Mirai.Common.GUI
{
	// GUI anchor
	public enum GUIAnchor
	{
		Center,
		Left,
		Right,
		Top,
		Bottom
	}
}
