/*
 * Holds one model placed in the static renderer, with the bind matrix taken from its base model.
 * Entries start visible at scale 1, with position and rotation left at 0.
 */
namespace Mirai.Common.Graphics
{
	/// <summary>
	/// スタティックレンダラに置いた1つのモデル。位置・回転 (Y軸)・拡大率と表示の有無を持つ。
	/// </summary>
	public class StaticRenderingEntry
	{
		public RenderingModel Model { get; private set; }

		/// <summary>
		/// モデルファイルのバインド行列。(列ベクトルの並びで、描画時に転置する)
		/// </summary>
		public Matrix BindTransform { get; private set; }

		public bool Visible { get; set; }
		public float PositionX { get; set; }
		public float PositionY { get; set; }
		public float PositionZ { get; set; }
		public float Rotation { get; set; }
		public float Scaling { get; set; }

		public StaticRenderingEntry(RenderingModel model)
		{
			this.Model = model;
			this.BindTransform = model.BaseModel.BindTransform;
			this.Visible = true;
			this.Scaling = 1.0f;
		}
	}
}
