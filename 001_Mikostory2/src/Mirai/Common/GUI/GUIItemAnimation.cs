/*
 * Draws one sprite as a quad whose transform and four corner vertices can differ per frame, kept
 * in five parallel arrays indexed by frame. GetTransform clamps the requested frame into range,
 * stores it in CurrentFrame and returns that frame's matrix. Render then reads CurrentFrame to
 * pick the vertices. Both therefore use the frame chosen by the latest GetTransform call, or frame
 * 0 before any call.
 */
using System;
using System.Linq;
using Mirai.Common.Mathematics;
namespace Mirai.Common.GUI
{
    /// <summary>
    /// アニメーション付きの画像を表示します。
    /// </summary>
	public class GUIItemAnimation : GUIItem
	{
		/// <summary>
        /// フレームごとの変形状態を設定または取得します。
        /// </summary>
		public Matrix3x2[] Transform { get; set; }
        
        /// <summary>
		/// 左上の座標のフレームごとの頂点情報を設定または取得します。
		/// </summary>
		public GUIVertexRenderInformation[] Vertex0 { get; set; }
		/// <summary>
        /// 右上の座標のフレームごとの頂点情報を設定または取得します。
        /// </summary>
        public GUIVertexRenderInformation[] Vertex1 { get; set; }
		/// <summary>
		/// 左下の座標のフレームごとの頂点情報を設定または取得します。
		/// </summary>
        public GUIVertexRenderInformation[] Vertex2 { get; set; }
        /// <summary>
        /// 右下の座標のフレームごとの頂点情報を設定または取得します。
        /// </summary>
        public GUIVertexRenderInformation[] Vertex3 { get; set; }

        /// <summary>
        /// 表示するスプライトの名前を設定または取得します。
        /// </summary>
        public string SpriteName { get; set; }

        /// <summary>
        /// 現在表示しているフレームを設定または取得します。
        /// </summary>
        private int CurrentFrame { get; set; }
        
        /// <summary>
        /// GUIItemAnimation クラスの新しいインスタンスを初期化します。
        /// </summary>
		/// <param name="item">
        /// コピー元の GUIItemAnimation のインスタンス。
        /// </param>
        public GUIItemAnimation(GUIItemAnimation item)
        {
            // ToArray gives the copy its own arrays, so replacing an element in one instance
            // leaves the other unchanged; a null array in the source throws here.
            Transform = item.Transform.ToArray();
            Vertex0 = item.Vertex0.ToArray();
            Vertex1 = item.Vertex1.ToArray();
            Vertex2 = item.Vertex2.ToArray();
            Vertex3 = item.Vertex3.ToArray();
            SpriteName = item.SpriteName;
            // The playback position is not copied, so a copy starts at frame 0.
            CurrentFrame = 0;
        }
        
        /// <summary>
        /// GUIItemAnimation クラスの新しいインスタンスを初期化します。
        /// </summary>
		/// <param name="frameCount">フレーム数</param>
		/// <param name="spriteName">スプライト名</param>
		/// <param name="width">横幅</param>
		/// <param name="height">縦幅</param>
		public GUIItemAnimation(int frameCount, string spriteName, float width, float height)
		{
			// All five arrays get frameCount as their length, which the shared frame index depends
			// on; a negative count throws here.
			Transform = new Matrix3x2[frameCount];
            Vertex0 = new GUIVertexRenderInformation[frameCount];
            Vertex1 = new GUIVertexRenderInformation[frameCount];
            Vertex2 = new GUIVertexRenderInformation[frameCount];
            Vertex3 = new GUIVertexRenderInformation[frameCount];
            for (int i = 0; i < frameCount; i++)
            {
                // Every frame starts with the same untransformed quad; the arrays are public, so
                // per-frame values can be replaced after construction.
                Transform[i] = Matrix3x2.Identity;
				// Corners are centred on the origin: for width 100 and height 50 they sit at x =
				// ±50 and y = ±25.
				Vertex0[i] = new GUIVertexRenderInformation(-width / 2F,-height/2F,0F,1F,1F,1F,1F,1F);
				Vertex1[i] = new GUIVertexRenderInformation(width / 2F, -height/2F,1F,1F,1F,1F,1F,1F);
				Vertex2[i] = new GUIVertexRenderInformation(-width / 2F, height/2F,0F,0F,1F,1F,1F,1F);
				Vertex3[i] = new GUIVertexRenderInformation(width / 2F, height/2F,1F,0F,1F,1F,1F,1F);
			}
            SpriteName = spriteName;
            CurrentFrame = 0;
        }
		
        /// <summary>
        /// コピーした GUIItemAnimation の新しいインスタンスを返します。
        /// </summary>
        /// <returns>コピーした新しい GUIItemAnimation のインスタンス。</returns>
        public override GUIItem Clone()
        {
            // Goes through the copy constructor, so the clone owns separate frame arrays and
            // restarts at frame 0.
            return new GUIItemAnimation(this);
        }
		
		/// <summary>
        /// フレーム数に基づいた座標、回転量、大きさを調整する変形行列を取得します。
        /// </summary>
        /// <param name="frame">
        /// 再生したフレーム数。
        /// </param>
        /// <param name="landscape">
        /// アスペクト比が1.0より大きいならば true、それ以外ならば false
        /// </param>
        /// <returns>
        /// 変形行列のインスタンス。
        /// </returns>
		public override Matrix3x2 GetTransform(int frame,bool landscape)
		{
			// Out-of-range frames clamp rather than wrap: with 10 frames, -3 selects frame 0 and
			// 15 selects frame 9, so a finished animation holds its last frame.
			if(frame < 0)
			{
				CurrentFrame = 0;
			}
			else if(frame >= Transform.Length)
			{
				CurrentFrame = Transform.Length - 1;
			}
			else
			{
				CurrentFrame = frame;
			}
			// CurrentFrame is stored as a side effect because Render takes no frame argument.
			return Transform[CurrentFrame];
		}
		
        /// <summary>
        /// 階層構造に基づいた情報を描画フレームワークが必要とする情報へ変換（レンダリング）します。
        /// </summary>
        /// <param name="transform">
        /// レンダリングに使用する変形行列
        /// </param>
        /// <param name="renderCallback">
        /// レンダリングした情報を受け取るコールバック
        /// </param>
        protected override void Render(Matrix3x2 transform, Action<GUIRectRenderInformation> renderCallback)
        {
			// Each corner of the current frame is transformed by the matrix passed in, and the
			// four results go to the callback together with the sprite name as one rectangle.
			renderCallback(
				new GUIRectRenderInformation(SpriteName,
					Vertex0[CurrentFrame].ApplyTransform(ref transform),
					Vertex1[CurrentFrame].ApplyTransform(ref transform),
					Vertex2[CurrentFrame].ApplyTransform(ref transform),
					Vertex3[CurrentFrame].ApplyTransform(ref transform))
			);
		}
    }
}
