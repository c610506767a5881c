/*
 * Wraps a rendered model whose bones are bound to named nodes of a skeleton, and computes one
 * skinning matrix per bone from those nodes' current transforms. Vertex data and settings are
 * passed through from the base model.
 */
using System.Collections.Generic;
using System.Linq;
using Mirai.Common.Data;
using Mirai.Common.Mathematics;
using Mirai.Common.Util;
namespace Mirai.Common.Graphics
{
	public class SkeletonModelBinding
	{
		private Model baseModel;
		private Binding[] boundNodes;
		private readonly Matrix bindTransform;

		public RenderingModel SkeletonModel { get; private set; }
		public int BindMatrixCount { get { return boundNodes.Length; } }
		public Matrix[] SkinningTransforms { get; private set; }
		public bool Visible { get; set; }

		public int InterpolationCount { get { return baseModel.InterpolationCount; } }
		public string TextureFile { get { return baseModel.TextureFile; } }
		public int VertexStride { get { return baseModel.VertexStride; } }
		public int VertexCount { get { return baseModel.VertexCount; } }
		public object VertexBuffer { get { return SkeletonModel.VertexBuffer; } }

		public SkeletonModelBinding(RenderingModel skeletonModel, Dictionary<string, SkeletonNode> skeletonNodes)
		{
			SkeletonModel = skeletonModel;
			baseModel = skeletonModel.BaseModel;
			bindTransform = baseModel.BindTransform;
			// Each bone name must be a key in skeletonNodes, or the indexer throws
			// KeyNotFoundException; the bindings keep the order of baseModel.Bones.
			boundNodes = baseModel.Bones.Select(bone => new Binding(skeletonNodes[bone.Name], bone.InverseBindTransform)).ToArray();
			SkinningTransforms = new Matrix[boundNodes.Length];
		}

		public void UpdateSkinning()
		{
			int i;
			for (i = 0; i < boundNodes.Length; i++)
				SkinningTransforms[i] = boundNodes[i].SkeletonNode.ResultTransform * boundNodes[i].InverseBindTransform * bindTransform;
			for (; i < SkinningTransforms.Length / 16; i++)
				SkinningTransforms[i] = Matrix.Identity;
		}


		private class Binding
		{
			public SkeletonNode SkeletonNode;
			public readonly Matrix InverseBindTransform;

			public Binding(SkeletonNode skeletonNode, Matrix inverseBindTransform)
			{
				SkeletonNode = skeletonNode;
				InverseBindTransform = inverseBindTransform;
			}
		}
	}
}
