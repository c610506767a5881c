namespace Mikostory2.GameObjects
{
	/// <summary>
	/// ゲームモード。
	/// </summary>
	public enum GameMode
	{
		/// <summary>
		/// Automatic。キャラクターを見たり、自動で進行する。
		/// </summary>
		Automatic,

		/// <summary>
		/// Manual。楓を自由に楽しめる。
		/// </summary>
		Manual
	}
}
