/*
 * Groups the relative asset paths of the English and Japanese subtitle files as compile-time
 * string constants.
 */
namespace Mikostory2
{
	/// <summary>
	/// GameAsset のファイルパス定義
	/// </summary>
	public static partial class Files
	{
		#region Subtitle

		public static class Subtitle
		{
			#region Static fields

			// 字幕ファイルパス
			public const string ST_GameEn = "subtitle/game_en.st";
			/// <summary>
			/// Both paths share the subtitle folder and differ only in their language suffix.
			/// </summary>
			public const string ST_GameJa = "subtitle/game_ja.st";

			#endregion
		}

		#endregion
	}
}
