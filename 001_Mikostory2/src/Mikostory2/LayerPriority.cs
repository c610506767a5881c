namespace Mikostory2
{
	/// <summary>
	/// 描画のレイヤーの表裏優先度。
	/// 大きいほど後ろに描画されていることになる。
	/// </summary>
	public static class LayerPriority
	{
		#region Fields
		/// <summary>
		/// BackgroundRendererの優先度。
		/// </summary>
		public const int BackgroundRendererPriority = 0;
		/// <summary>
		/// SkyboxRendererの優先度。
		/// </summary>
		public const int SkyboxRendererPriority = 1;
		/// <summary>
		/// FloorRendererの優先度。
		/// </summary>
		public const int FloorRendererPriority = 2;
		/// <summary>
		/// CharasterEffectRendererの優先度。
		/// </summary>
		public const int CharacterEffectRendererPriority = 3;
		/// <summary>
		/// StageRendererの優先度。
		/// </summary>
		public const int StageRendererPriority = 4;
		/// <summary>
		/// CharasterRendererの優先度。
		/// </summary>
		public const int CharacterRendererPriority = 5;
		/// <summary>
		/// CharactorSteamParticleRendererの優先度。
		/// </summary>
		public const int SteamParticleRendererPriority = 6;
		/// <summary>
		/// LightParticleRendererの優先度。
		/// </summary>
		public const int LightParticleRendererPriority = 7;
		/// <summary>
		/// SnowParticleRendererの優先度。
		/// </summary>
		public const int SnowParticleRendererPriority = 8;
		/// <summary>
		/// CurtainEffectRendererの優先度。
		/// </summary>
		public const int CurtainEffectRenderer = 20;
		/// <summary>
		/// TalkRendererのベース優先度。
		/// </summary>
		public const int TalkRendererPriorityBase = 101;
		/// <summary>
		/// SystemGUIRendererの優先度。
		/// </summary>
		public const int SystemGUIRendererPriority = 200;
		/// <summary>
		/// GUIRendererの優先度。
		/// </summary>
		public const int GUIRendererPriorityBase = 300;
		/// <summary>
		/// AchievementRendererの優先度。
		/// </summary>
		public const int AchievementRendererPriorityBase = 400;
		/// <summary>
		/// FadeTextRendererの優先度。
		/// </summary>
		public const int FaderRendererPriority = 1000;
		/// <summary>
		/// TalkのSubtitlesRendererの優先度。
		/// </summary>
		public const int SubtitlesRendererPriority = 1001;
		/// <summary>
		/// CreditsRendererの優先度。
		/// </summary>
		public const int CreditsRendererPriority = 1002;
		/// <summary>
		/// LoadingRendererの優先度。
		/// </summary>
		public const int LoadingRendererPriority = 2000;
		/// <summary>
		/// WatermarkRendererの優先度。
		/// </summary>
		public const int WatermarkRendererPriority = 3000;
		#endregion
	}
}
