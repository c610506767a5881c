/*
 * Places one model at several spots. Each spot in Entries carries its own transform matrix and
 * visibility flag, while all spots share Model.
 */
using System.Collections.Generic;

namespace Mirai.Common.Graphics
{
	/// <summary>
	/// 同じモデルを複数の場所に置くエントリ。置き場所ごとに変形行列と表示の有無を持つ。
	/// </summary>
	public class MultipleStaticRenderingEntry
	{
		/// <summary>
		/// 1つの置き場所。
		/// </summary>
		public class RenderingState
		{
			/// <summary>
			/// 変形行列。(列ベクトルの並びで、描画時に転置する)
			/// </summary>
			public Matrix Transform { get; set; }
			public bool Visible { get; set; }

			/// <summary>
			/// transform は16個の値を行ごとに並べたもの。(平行移動は 3, 7, 11 番目)
			/// </summary>
			public RenderingState(float[] transform, bool visible)
			{
				// The 16 row-ordered values go straight into the Matrix. Transposing for drawing
				// is left to the code that draws.
				this.Transform = new Matrix(transform);
				this.Visible = visible;
			}
		}

		public RenderingModel Model { get; private set; }
		public List<RenderingState> Entries { get; private set; }

		public MultipleStaticRenderingEntry(RenderingModel model)
		{
			this.Model = model;
			this.Entries = new List<RenderingState>();
		}
	}
}
