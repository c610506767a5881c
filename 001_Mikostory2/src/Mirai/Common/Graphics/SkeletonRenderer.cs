/*
 * Poses a skeleton from a motion and draws the models bound to it. Each Render first calls
 * UpdateNodes, which samples the motion at Time between two neighbouring frames and writes each
 * matched node's BaseTransform. UpdateNodes then updates node matrices from the roots, blending
 * from the pose captured by SetMotion, and recomputes skinning for visible bindings. The
 * subclass's RenderModels draws after that. The projection helpers build the view and projection
 * from Camera, which must be set before Render or projection is used.
 */
using System.Collections.Generic;
using System.Linq;
using Mirai.Common.Data;
using Mirai.Common.Util;

namespace Mirai.Common.Graphics
{
	/// <summary>
	/// 骨格アニメーションするモデルのレンダラ。スケルトンの各ノードをモーションで動かし、
	/// 付けたモデルをその姿勢で描く。環境光とフォグは静的で、全インスタンスが共有する。
	/// </summary>
	public abstract class SkeletonRenderer : WorldRenderer
	{
		// Ambient color.
		protected static float[] AmbientColor = { 1.0f, 1.0f, 1.0f, 1.0f };
		public static void SetAmbient(float r, float g, float b)
		{
			// Assigning a new array replaces the shared colour for every instance. Alpha is fixed
			// at 1.
			AmbientColor = new float[] { r, g, b, 1.0f };
		}

		// Fog.
		protected static float[] FogData = { 0.788f, 0.8f, 0.871f, 70.0f };
		public static void SetFog(float r, float g, float b, float k)
		{
			// All four values are stored as given, for every instance.
			FogData = new float[] { r, g, b, k };
		}

		// Skeleton.
		private List<SkeletonNode> rootNodes;
		public Dictionary<string, SkeletonNode> SkeletonNodes { get; private set; }

		// Models.
		protected List<SkeletonModelBinding> ModelBindings { get; private set; }
		public Dictionary<string, object> TextureDictionary { get; private set; }

		// Camera.
		public Camera Camera { get; set; }

		// Placement.
		public float PositionX { get; set; }
		public float PositionY { get; set; }
		public float PositionZ { get; set; }
		public float Rotation { get; set; }
		public float Scaling { get; set; }

		// Motion.
		private Motion motion;
		private SkeletonNode[] motionNodes;
		private float blendDuration;

		/// <summary>
		/// モーションの再生時刻 (秒)。
		/// </summary>
		public float Time { get; set; }
		public bool Loop { get; set; }

		/// <summary>
		/// モーション1周の長さ (秒)。最後のフレームから最初のフレームへ戻るまでを含む。
		/// </summary>
		private float Duration
		{
			get { return motion.FrameCount / motion.Framerate; }
		}

		/// <summary>
		/// ループしないモーションが最後まで再生されたとき true。
		/// </summary>
		public bool Finished
		{
			get { return motion != null && !Loop && Time >= Duration; }
		}

		/// <summary>
		/// 再生位置を 0～1 で表したもの。ループ時は1周ごとに 0 へ戻る。
		/// </summary>
		public float NormalizedTime
		{
			get
			{
				if (motion == null)
				{
					return 0;
				}
				if (Loop)
				{
					return (Time % Duration) / Duration;
				}
				return Time >= Duration ? 1 : Time / Duration;
			}
		}

		public SkeletonRenderer(GraphicsProvider graphicsProvider, Skeleton skeleton)
			: base(graphicsProvider)
		{
			this.SkeletonNodes = new Dictionary<string, SkeletonNode>();
			// SkeletonNodes is passed into each root node while the tree is built. Motions and
			// model bindings later look nodes up by name there.
			this.rootNodes = skeleton.BaseNodes.Select(node => new SkeletonNode(node, this.SkeletonNodes)).ToList();
			this.ModelBindings = new List<SkeletonModelBinding>();
			this.TextureDictionary = new Dictionary<string, object>();
			this.Scaling = 1.0f;
			// Loop stays true until SetMotion is called with playOnce true.
			this.Loop = true;
		}

		/// <summary>
		/// モデルをスケルトンに付ける。ボーンは名前でノードに結び付く。
		/// </summary>
		public SkeletonModelBinding AttachModel(object model)
		{
			// The model is cast with as, so an object that is not a RenderingModel reaches the
			// binding as null.
			SkeletonModelBinding binding = new SkeletonModelBinding(model as RenderingModel, this.SkeletonNodes);
			binding.Visible = true;
			this.ModelBindings.Add(binding);
			return binding;
		}

		public void ClearModels()
		{
			this.ModelBindings.Clear();
		}

		/// <summary>
		/// モーションを切り替えて最初から再生する。blendDuration 秒かけて今の姿勢から移る。
		/// playOnce が true ならループせず、最後まで再生すると Finished になる。
		/// </summary>
		public void SetMotion(object motion, float blendDuration, bool playOnce = false)
		{
			foreach (SkeletonNode node in this.rootNodes)
			{
				// The pose is captured before the motion is replaced, so blending starts from what
				// is currently shown.
				node.CaptureBlendSource();
			}

			this.motion = motion as Motion;
			// This array lines up by index with motion.Samples. A sample naming a node the
			// skeleton lacks maps to null and is skipped in UpdateNodes.
			this.motionNodes = this.motion.Samples.Select(sample => this.SkeletonNodes.ContainsKey(sample.NodeName) ? this.SkeletonNodes[sample.NodeName] : null).ToArray();
			this.blendDuration = blendDuration;
			this.Loop = !playOnce;
			// Time restarts at 0 here. Advancing it is left to the caller.
			this.Time = 0;
		}

		/// <summary>
		/// 現在の時刻の姿勢を計算してから、モデルを描く。
		/// </summary>
		public override void Render(float realWidth, float realHeight)
		{
			UpdateNodes();
			RenderModels(realWidth, realHeight);
		}

		/// <summary>
		/// 姿勢を計算済みのモデル (ModelBindings の SkinningTransforms) を描く。
		/// </summary>
		protected abstract void RenderModels(float realWidth, float realHeight);

		private void UpdateNodes()
		{
			if (this.motion != null)
			{
				// Frame position: wraps when looping, holds the last frame otherwise.
				int frameCount = this.motion.FrameCount;
				// For example, with 30 frames at 30 per second and Time 1.25, frame is 37.5.
				// Looping wraps it to 7.5, giving frames 7 and 8 with factor 0.5. Without looping
				// it clamps to 29.
				float frame = this.Time * this.motion.Framerate;
				if (this.Loop)
				{
					frame %= frameCount;
				}
				else if (frame > frameCount - 1)
				{
					frame = frameCount - 1;
				}
				int frame0 = (int)frame;
				// On the last frame, a looping motion blends toward frame 0, while a non-looping
				// one repeats the last frame.
				int frame1 = frame0 + 1 < frameCount ? frame0 + 1 : (this.Loop ? 0 : frame0);
				float factor = frame - frame0;

				for (int i = 0; i < this.motionNodes.Length; i++)
				{
					if (this.motionNodes[i] != null)
					{
						Matrix[] samples = this.motion.Samples[i].Samples;
						SkeletonNode.InterpolateFrames(ref samples[frame0], ref samples[frame1], factor, out this.motionNodes[i].BaseTransform);
					}
				}
			}

			// The blend weight rises linearly. For example, with blendDuration 0.2 and Time 0.05
			// the weight is 0.25. With a blendDuration of 0, no blending happens at all.
			bool blend = this.Time < this.blendDuration;
			Matrix identity = Matrix.Identity;
			foreach (SkeletonNode node in this.rootNodes)
			{
				// Roots start from the identity matrix as their parent.
				node.UpdateMatrix(ref identity, blend, blend ? this.Time / this.blendDuration : 1);
			}

			foreach (SkeletonModelBinding binding in this.ModelBindings)
			{
				if (binding.Visible)
				{
					// Hidden bindings are not skinned, which saves the work for models that will
					// not be drawn.
					binding.UpdateSkinning();
				}
			}
		}

		// Projection.
		private Matrix GetViewProjection(float realWidth, float realHeight)
		{
			// The view is right-handed with Y up, built from Camera's position and look-at point.
			Matrix view = Matrix.LookAtRH(new Vector3(Camera.PositionX, Camera.PositionY, Camera.PositionZ), new Vector3(Camera.LookAtX, Camera.LookAtY, Camera.LookAtZ), Vector3.UnitY);
			// The aspect ratio is width over height in device pixels.
			Matrix projection = Matrix.PerspectiveFovRH(GetCalibratedFOV(Camera.FOV, realWidth, realHeight), realWidth / realHeight, Camera.Near, Camera.Far);
			return view * projection;
		}

		/// <summary>
		/// このモデルの位置から height だけ上の点の、画面上の位置 (ピクセル、左上が原点) を返す。
		/// </summary>
		public PointF ProjectPosition(float realWidth, float realHeight, float height)
		{
			// The arguments follow this class's x, z, y order. For example, height 1.5 projects
			// the point 1.5 above PositionY.
			return ProjectPosition(realWidth, realHeight, PositionX, PositionZ, PositionY + height);
		}

		/// <summary>
		/// ワールド座標 (x, y, z) の画面上の位置 (ピクセル、左上が原点) を返す。
		/// </summary>
		public PointF ProjectPosition(float realWidth, float realHeight, float x, float z, float y)
		{
			// The viewport covers the whole device with depth from 0 to 1, so X and Y come out in
			// pixels.
			Vector3 projected = Vector3.Project(new Vector3(x, y, z), 0, 0, realWidth, realHeight, 0, 1, GetViewProjection(realWidth, realHeight));
			return new PointF(projected.X, projected.Y);
		}

		/// <summary>
		/// 画面上の点 (ピクセル) を通る視線が、高さ planeHeights の各水平面と交わる点 (X, Z) を返す。
		/// </summary>
		public PointF[] UnprojectPointAtPlanes(PointF screen, float realWidth, float realHeight, params float[] planeHeights)
		{
			Matrix viewProjection = GetViewProjection(realWidth, realHeight);
			Vector3 near = Vector3.Unproject(new Vector3(screen.X, screen.Y, 0), 0, 0, realWidth, realHeight, 0, 1, viewProjection);
			Vector3 far = Vector3.Unproject(new Vector3(screen.X, screen.Y, 1), 0, 0, realWidth, realHeight, 0, 1, viewProjection);

			return planeHeights.Select(height =>
			{
				// t is the fraction of the way from the near point to the far point at which the
				// ray reaches the plane. For example, near.Y 10, far.Y −90 and height 0 give t =
				// 0.1.
				float t = (height - near.Y) / (far.Y - near.Y);
				return new PointF(near.X + (far.X - near.X) * t, near.Z + (far.Z - near.Z) * t);
			}).ToArray();
		}
	}
}
