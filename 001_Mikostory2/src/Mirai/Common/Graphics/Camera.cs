/*
 * Holds the eye position, look-at point, field of view in radians and near and far clip distances
 * of a 3D view. It can copy another camera, or blend two cameras field by field.
 */
using Mirai.Common.Util;

namespace Mirai.Common.Graphics
{
	/// <summary>
	/// 3D描画に使うカメラ。位置、注視点、視野角 (ラジアン)、描画範囲を持つ。
	/// </summary>
	public class Camera
	{
		public float PositionX { get; set; }
		public float PositionY { get; set; }
		public float PositionZ { get; set; }

		public float LookAtX { get; set; }
		public float LookAtY { get; set; }
		public float LookAtZ { get; set; }

		public float FOV { get; set; }
		public float Near { get; set; }
		public float Far { get; set; }

		/// <summary>
		/// 視野角を設定しないステージのカメラは35度、描画範囲は0.1～100を使う。
		/// </summary>
		public Camera()
		{
			// The 35-degree default is converted with DegToRad because FOV is stored in radians.
			FOV = UtilMath.DegToRad(35.0f);
			Near = 0.1f;
			Far = 100.0f;
		}

		/// <summary>
		/// 地面上でのカメラの向き。画面の右がX+方向のとき0で、入力の角度から引くとワールドの角度になる。
		/// </summary>
		public float Direction
		{
			// The angle runs from the look-at point toward the camera on the X-Z plane, so
			// PositionY and LookAtY play no part in it.
			get { return UtilMath.Atan2Safe(PositionX - LookAtX, PositionZ - LookAtZ); }
		}

		/// <summary>
		/// 別のカメラの値をコピーする。
		/// </summary>
		public void SetData(Camera source)
		{
			PositionX = source.PositionX;
			PositionY = source.PositionY;
			PositionZ = source.PositionZ;
			LookAtX = source.LookAtX;
			LookAtY = source.LookAtY;
			LookAtZ = source.LookAtZ;
			FOV = source.FOV;
			Near = source.Near;
			Far = source.Far;
		}

		/// <summary>
		/// 2つのカメラの間を補間する。k = 0 で from、1 で to。(緩急は呼び出し側が k に付ける)
		/// </summary>
		public void SetData(Camera from, Camera to, float k)
		{
			// Each field is blended linearly on its own, FOV included. For example, k = 0.25 with
			// PositionX 0 in from and 8 in to gives 2. Nothing clamps k, so a value outside 0 to 1
			// extrapolates past either camera.
			PositionX = from.PositionX + (to.PositionX - from.PositionX) * k;
			PositionY = from.PositionY + (to.PositionY - from.PositionY) * k;
			PositionZ = from.PositionZ + (to.PositionZ - from.PositionZ) * k;
			LookAtX = from.LookAtX + (to.LookAtX - from.LookAtX) * k;
			LookAtY = from.LookAtY + (to.LookAtY - from.LookAtY) * k;
			LookAtZ = from.LookAtZ + (to.LookAtZ - from.LookAtZ) * k;
			FOV = from.FOV + (to.FOV - from.FOV) * k;
			Near = from.Near + (to.Near - from.Near) * k;
			Far = from.Far + (to.Far - from.Far) * k;
		}
	}
}
