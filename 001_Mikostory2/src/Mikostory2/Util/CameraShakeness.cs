namespace Mikostory2.Util
{
	// Camera shakiness
	public static class CameraShakiness
	{
		public const float None = 0.0f;
		/// <summary>
		/// Default is 5e-5, far smaller than the 0.6 amplitude default below.
		/// </summary>
		public const float Default = 0.0000500f;
	};

	// Camera shakiness amplitude
	public static class CameraShakinessAmplitude
	{
		public const float None = 0.0f;
		public const float Default = 0.6f;
	};

	// Camera shakiness resistance
	public static class CameraShakinessResistance
	{
		/// <summary>
		/// There is no None constant here, unlike the two classes above.
		/// </summary>
		public const float Default = 1.06f;
	};

	// Camera shakiness type for every character
	public enum CameraShakinessType
	{
		/// <summary>
		/// None is value 0 and is what an unset field of this type reads as.
		/// </summary>
		None,
		Small,
	}
}
