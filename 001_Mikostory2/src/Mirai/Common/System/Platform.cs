/*
 * Lists target platforms; Win32 is zero, making it the default value.
 */
namespace Mirai.Common.System
{
	// Platform
	public enum Platform
	{
		Win32,
		Android,
		iOS,
		PSM
	}
}
