/*
 * Holds one node of a skeleton hierarchy and computes transforms for it and its descendants. The
 * constructor builds the tree recursively from a Skeleton.Node and registers every node by name in
 * a shared dictionary. UpdateMatrix walks the tree from a parent transform. It can blend each
 * node's pose from a snapshot taken by CaptureBlendSource towards its BaseTransform, and it stores
 * the combined product in each node's ResultTransform.
 */
using System.Collections.Generic;
using System.Linq;
using Mirai.Common.Data;
using static Mirai.Common.Data.Skeleton;
using Mirai.Common.Mathematics;
using Mirai.Common.Util;
namespace Mirai.Common.Graphics
{
	public class SkeletonNode
	{
		/// <summary>
		/// Shared counter that gives nodes sequential IDs in construction order; a parent takes its
		/// ID before its children are built.
		/// </summary>
		private static int id;
		public int ID;

		public Matrix BaseTransform;
		public Matrix LocalTransform;
		private Vector3 BlendSourceScaling;
		private Vector3 BlendSourceTranslation;
		private Quaternion BlendSourceRotation;
		public Matrix ResultTransform;

		public string Name { get; private set; }
		public bool UseLocalTransform { get; set; }
		public List<SkeletonNode> Children { get; private set; }

		public SkeletonNode(Node skeletonNode, Dictionary<string, SkeletonNode> skeletonNodes)
		{
			ID = id;
			id++;
			Name = skeletonNode.Name;
			BaseTransform = skeletonNode.Transform;
			// Children are built and registered before this node, so descendants enter the
			// dictionary first; for a repeated name, the node registered last is kept.
			Children = skeletonNode.Children.Select(x => new SkeletonNode(x, skeletonNodes)).ToList();
			skeletonNodes[Name] = this;

			LocalTransform = Matrix.Identity;
			BlendSourceScaling = Vector3.One;
			BlendSourceTranslation = Vector3.Zero;
			BlendSourceRotation = Quaternion.Identity;
			UseLocalTransform = false;
		}

		/// <summary>
		/// With blend false, BaseTransform is used as is. With blend set, factor 0 gives the
		/// captured source pose, and any other factor mixes source and BaseTransform by scale,
		/// rotation and translation. Factor 0.25 keeps three quarters of the source, and factor 1
		/// gives the base pose.
		/// </summary>
		public void UpdateMatrix(ref Matrix parentTransform, bool blend, float blendFactor)
		{
			Matrix transform;
			if (blend)
			{
				if (blendFactor == 0)
				{
					Matrix scale, translation, rotation;
					Matrix.Scaling(ref BlendSourceScaling, out scale);
					Matrix.RotationQuaternion(ref BlendSourceRotation, out rotation);
					Matrix.Translation(ref BlendSourceTranslation, out translation);

					Matrix matrix;
					Matrix.Multiply(ref scale, ref rotation, out matrix);
					Matrix.Multiply(ref matrix, ref translation, out matrix);
					Matrix.Transpose(ref matrix, out transform);
				}
				else
				{
					// Interpolate
					Vector3 baseScaling, baseTranslation;
					Quaternion baseRotation;
					// Transposed into the layout that Decompose reads; the rebuilt matrix is
					// transposed back below.
					Matrix baseTransformTransposed = Matrix.Transpose(BaseTransform);
					baseTransformTransposed.Decompose(out baseScaling, out baseRotation, out baseTranslation);

					Vector3 interpolatedScaling, interpolatedTranslation;
					Quaternion interpolatedRotation;
					Vector3.Lerp(ref BlendSourceScaling, ref baseScaling, blendFactor, out interpolatedScaling);
					Quaternion.Slerp(ref BlendSourceRotation, ref baseRotation, blendFactor, out interpolatedRotation);
					Vector3.Lerp(ref BlendSourceTranslation, ref baseTranslation, blendFactor, out interpolatedTranslation);

					Matrix scale, translation, rotation;
					Matrix.Scaling(ref interpolatedScaling, out scale);
					Matrix.RotationQuaternion(ref interpolatedRotation, out rotation);
					Matrix.Translation(ref interpolatedTranslation, out translation);

					Matrix matrix;
					Matrix.Multiply(ref scale, ref rotation, out matrix);
					Matrix.Multiply(ref matrix, ref translation, out matrix);
					Matrix.Transpose(ref matrix, out transform);
				}
			}
			else
			{
				transform = BaseTransform;
			}

			// LocalTransform sits between the parent transform and the node's own transform.
			if (UseLocalTransform)
			{
				Matrix localParentTransform;
				Matrix.Multiply(ref parentTransform, ref LocalTransform, out localParentTransform);
				Matrix.Multiply(ref localParentTransform, ref transform, out ResultTransform);
			}
			else
			{
				Matrix.Multiply(ref parentTransform, ref transform, out ResultTransform);
			}

			foreach (var child in Children)
			{
				child.UpdateMatrix(ref ResultTransform, blend, blendFactor);
			}
		}

		/// <summary>
		/// Element-wise lerp between two frame matrices, done without decomposing them.
		/// </summary>
		public static void InterpolateFrames(ref Matrix frame0, ref Matrix frame1, float factor, out Matrix result)
		{
			Matrix.Lerp(ref frame0, ref frame1, factor, out result);
		}

		/// <summary>
		/// Snapshots the current BaseTransform of this node and all its descendants as the starting
		/// pose for later blended UpdateMatrix calls.
		/// </summary>
		public void CaptureBlendSource()
		{
			Matrix.Transpose(BaseTransform).Decompose(out BlendSourceScaling, out BlendSourceRotation, out BlendSourceTranslation);

			foreach (var child in Children)
			{
				child.CaptureBlendSource();
			}
		}
	}
}
