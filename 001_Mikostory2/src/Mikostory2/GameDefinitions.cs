/*
 * Holds the game's fixed identity strings: display name, code, version and vendor.
 */
namespace Mikostory2
{
	
	public static class GameDefinitions
	{
		#region Fields
		public const string ProductName = "巫女学校物語～楓編";
		public const string ProductCode = "mikostory2";
		public const string ProductVersion = "1.5";
		public const string Vendor = "taltalin";
		#endregion
	}
}
