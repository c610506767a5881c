namespace Mikostory2.GameObjects.Characters
{
	/// <summary>
	/// アクションの種類。
	/// </summary>
	public enum ActionType
	{
		/// <summary>
		/// なにもしないアクション。
		/// </summary>
		None,
		/// <summary>
		/// IdleAction。
		/// </summary>
		Idle,
		/// <summary>
		/// WalkAction。
		/// </summary>
		Walk,
		/// <summary>
		/// RunAction。
		/// </summary>
		Run,

		/// <summary>
		/// Posture and motion actions after Run carry no summaries; order sets their numeric
		/// values.
		/// </summary>
		Onnasuwari,
		Agura,
		Seiza,
		Isusuwari,
		Neru,
		Syagami,
		SippoCopter
	}
}
