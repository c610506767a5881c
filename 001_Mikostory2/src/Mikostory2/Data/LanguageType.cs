namespace Mikostory2.Data
{
	/// <summary>
	/// 言語の種類。
	/// </summary>
	public enum LanguageType
	{
		/// <summary>
		/// 日本語。
		/// </summary>
		Japanese = 0,
		/// <summary>
		/// 英語。
		/// </summary>
		English = 1,
		/// <summary>
		/// 言語設定不要な場合。
		/// </summary>
		None = 2
	}
}
