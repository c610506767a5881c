/*
 * Names camera heights rising from Floor at 0.1 to Top at 7.0; Default at 0.7 lies between Bust
 * and Eye.
 */
namespace Mikostory2.Util
{
	// Camera height
	public static class CameraHeight
	{
		public const float Default = 0.7f;
		public const float Floor = 0.1f;
		public const float Knee = 0.3f;
		public const float Bust = 0.6f;
		public const float Eye = 1.0f;
		public const float AboveHead = 1.2f;
		public const float Ceiling = 2.1f;
		public const float SecondFloor = 3.6f;
		public const float ThirdFloor = 5.1f;
		public const float Top = 7.0f;
	};
}
