/*
 * Holds the camera position, direction vectors and projection values for frustum culling, laid out
 * in field order with 4-byte packing.
 */
using System.Runtime.InteropServices;

namespace Mirai.Common.Mathematics
{
	// Culling camera type
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public struct FrustumCameraParams
	{
		public Vector3 Position;
		public Vector3 LookAtDir;
		public Vector3 UpDir;
		public float FOV;
		public float ZNear;
		public float ZFar;
		public float AspectRatio;
	}
}
