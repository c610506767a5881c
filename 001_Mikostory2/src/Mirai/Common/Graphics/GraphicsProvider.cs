using System;
using System.Collections.Generic;
using Mirai.Common.System;
using Mirai.Common.Util;

namespace Mirai.Common.Graphics
{
	/// <summary>
	/// グラフィックプロバイダの基盤.
	/// </summary>
	public abstract class GraphicsProvider : MiraiProvider
	{
		/// <summary>
		/// 最高画質で描画する.
		/// </summary>
		public static bool HighQuality = true;

		/// <summary>
		/// 幅.
		/// </summary>
		public int DeviceWidth { get; set; }

		/// <summary>
		/// 高さ.
		/// </summary>
		public int DeviceHeight { get; set; }

		/// <summary>
		/// 背景色.
		/// </summary>
		public uint BackgroundColor { get; set; }

		/// <summary>
		/// 表示されているオブジェクトの一覧.
		/// </summary>
		private List<Renderer> Renderers { get; set; }

		/// <summary>
		/// 描画準備処理.
		/// </summary>
		/// <returns></returns>
		protected abstract bool Prepare();

		/// <summary>
		/// 描画開始処理.
		/// </summary>
		protected abstract void BeginScene();

		/// <summary>
		/// 描画終了処理.
		/// </summary>
		protected abstract void EndScene();

		/// <summary>
		/// 描画に失敗したときの処理.
		/// 
		/// 描画して良ければtrueを、描画してはいけない時にfalseを返す。
		/// </summary>
		protected abstract bool HandleDrawException(Exception e);

		/// <summary>
		/// プロバイダの初期化.
		/// </summary>
		public GraphicsProvider(int deviceWidth, int deviceHeight)
		{
			// The background defaults to opaque black until it is set.
			BackgroundColor = UtilMath.GetColor256(0, 0, 0, 255);

			Renderers = new List<Renderer>();

			DeviceWidth = deviceWidth;
			DeviceHeight = deviceHeight;
		}

		/// <summary>
		/// プロバイダをリセットする. (サイズ変更時などに呼ばれる)
		/// </summary>
		public abstract void Reset();

		public void Clear()
		{
		}

		/// <summary>
		/// 描画を行う。
		/// </summary>
		public void Update()
		{
			// When Prepare returns false, nothing is drawn this frame and BeginScene/EndScene are
			// never called.
			if (!Prepare())
			{
				return;
			}

			try
			{
				BeginScene();
				foreach (Renderer renderer in Renderers)
				{
					// Disabled renderers keep their place in the list but are skipped this frame.
					if (renderer.Enabled)
					{
						renderer.Render(DeviceWidth, DeviceHeight);
					}
				}
				EndScene();
			}
			catch (Exception e)
			{
				// The subclass decides whether a failed frame is ignored (true) or the original
				// exception is rethrown (false). An exception after BeginScene can skip EndScene.
				if (!HandleDrawException(e))
				{
					throw;
				}
			}
		}

		/// <summary>
		/// テクスチャを読み込んでテクスチャデータを返す。
		/// </summary>
		public abstract object LoadTexture(object intermediateData);

		/// <summary>
		/// 指定されたテクスチャを破棄する。
		/// </summary>
		public abstract void UnloadTexture(object texture);

		/// <summary>
		/// 骨格アニメーション3Dモデルを読み込む。
		/// </summary>
		public abstract RenderingModel LoadSkeletonModel(object intermediateData);

		/// <summary>
		/// スタティック3Dモデルを読み込む。
		/// </summary>
		public abstract RenderingModel LoadStaticModel(object intermediateData);

		/// <summary>
		/// 指定された3Dモデルを破棄する。
		/// </summary>
		public abstract void UnloadRenderingModel(object model);

		/// <summary>
		/// オブジェクト描画用のスケルトンを生成して返す。
		/// </summary>
		public abstract SkeletonRenderer CreateSkeletonRenderer(object skeleton);

		/// <summary>
		/// オブジェクト描画用のスタティックを生成して返す。
		/// </summary>
		public abstract StaticRenderer CreateStaticRenderer();

		/// <summary>
		/// カーテン描画用のレンダラを生成して返す。
		/// </summary>
		public abstract CurtainRenderer CreateCurtainRenderer();

		/// <summary>
		/// エフェクト描画用のレンダラを生成して返す。
		/// </summary>
		public abstract EffectRenderer CreateEffectRenderer();
		
		/// <summary>
		/// メニュー描画用のレンダラを生成して返す。
		/// </summary>
		public abstract GUIRenderer CreateGUIRenderer(object guiFile);

		/// <summary>
		/// テキスト描画用のレンダラを生成して返す。
		/// </summary>
		public abstract GUIRenderer CreateTextRenderer(object fontMapping, params object[] fontTextures);

		/// <summary>
		/// パーティクル描画用のレンダラを生成して返す。
		/// </summary>
		public abstract ParticleRenderer CreateParticleRenderer(ParticleType type, object texture);

		/// <summary>
		/// スカイボックス描画用のレンダラを生成して返す。
		/// </summary>
		public abstract SkyboxRenderer CreateSkyboxRenderer();

		/// <summary>
		/// レンダラを追加する。
		/// </summary>
		public void AddRenderer(Renderer renderer)
		{
			Renderers.Add(renderer);
			// Keeps Renderers in ascending Priority order, so lower priorities draw first and
			// higher ones draw on top. The sort runs on every add; subtracting priorities assumes
			// their difference fits in an int.
			Renderers.Sort(delegate(Renderer x, Renderer y) { return x.Priority - y.Priority; });
		}

		/// <summary>
		/// レンダラを削除する。
		/// </summary>
		public void RemoveRenderer(Renderer renderer)
		{
			// Removing a renderer leaves the order of the rest unchanged, so no re-sort is needed.
			Renderers.Remove(renderer);
		}
	}
}
