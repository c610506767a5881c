/*
 * Pairs source model data with a GPU vertex buffer that is not built until it is first read.
 * Stride and count are passed through from the base model.
 */
using System;
using Mirai.Common.Data;

namespace Mirai.Common.Graphics
{
	/// <summary>
	/// 描画用の3Dモデル。元のモデルデータと、初めて使うときに作る頂点バッファを持つ。
	/// </summary>
	public class RenderingModel
	{
		private Func<RenderingModel, object> createVertexBuffer;
		private object vertexBuffer;

		public Model BaseModel { get; private set; }

		public int VertexStride { get { return BaseModel.VertexStride; } }
		public int VertexCount { get { return BaseModel.VertexCount; } }

		/// <summary>
		/// 頂点バッファは初めて読まれたときに createVertexBuffer で作る。
		/// </summary>
		public object VertexBuffer
		{
			get
			{
				if (vertexBuffer == null)
				{
					// The factory runs on the first read and receives this model. The result is
					// cached, but a factory that returns null is called again on the next read.
					vertexBuffer = createVertexBuffer(this);
				}
				return vertexBuffer;
			}
		}

		public RenderingModel(Model baseModel, Func<RenderingModel, object> createVertexBuffer)
		{
			this.BaseModel = baseModel;
			this.createVertexBuffer = createVertexBuffer;
		}
	}
}
