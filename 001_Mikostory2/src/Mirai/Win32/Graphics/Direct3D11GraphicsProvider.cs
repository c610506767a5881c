/*
 * Drives Direct3D 11 rendering into a SharpDX render form through SharpDX. Initialize creates the
 * device and swap chain from the base class's DeviceWidth and DeviceHeight, prepares each renderer
 * type's shared state on that device, then calls Reset. Reset rebuilds the back-buffer, depth and
 * viewport objects whenever size or window mode changes. Each frame, BeginScene binds and clears
 * those targets and EndScene presents them. The provider also turns intermediate data into GPU
 * textures and vertex buffers, and creates the renderers that draw with the same device.
 */
using System;
using System.Drawing;
using Mirai.Common;
using Mirai.Common.Graphics;
using SharpDX;
using SharpDX.Direct3D;
using SharpDX.Direct3D11;
using SharpDX.DXGI;
using Buffer = SharpDX.Direct3D11.Buffer;

namespace Mirai.Win32.Graphics
{
	public class Direct3D11GraphicsProvider : GraphicsProvider
	{
		#region Fields
		private const int BufferCount = 1;

		private SharpDX.Direct3D11.Device device;
	    private DeviceContext deviceContext;
		private SwapChain swapChain;
		private SwapChainDescription swapChainDescription;
		private Texture2D backBuffer;
		private RenderTargetView renderTargetView;
		private Texture2D depthBuffer;
		private DepthStencilView depthStencilView;
		private ViewportF viewport;
		#endregion

		#region Properties
		public SharpDX.Windows.RenderForm RenderForm
		{
			get;
			private set;
		}

		/// <summary>
		/// ウィンドウモードの場合true。
		/// </summary>
		public bool Windowed
		{
			get;
			set;
		}
		#endregion

		#region コンストラクタ
		/// <summary>
		/// The form's client size becomes the device size in the base class, and a sizable border
		/// is taken to mean windowed mode; Reset keeps that link by setting the border style back
		/// from Windowed.
		/// </summary>
		public Direct3D11GraphicsProvider(SharpDX.Windows.RenderForm renderForm)
			: base(renderForm.ClientRectangle.Width,
				renderForm.ClientRectangle.Height)
		{
			this.RenderForm = renderForm;
			this.Windowed =
				renderForm.FormBorderStyle == System.Windows.Forms.FormBorderStyle.Sizable;
		}
		#endregion

		#region 初期化
		/// <summary>
		/// 初期化を行う。
		/// </summary>
		protected override void Initialize()
		{
			// The base runs first because the swap chain description below reads DeviceWidth and
			// DeviceHeight.
			base.Initialize();

			// 描画デバイスやスワップ チェインなどを初期化
			swapChainDescription = new SwapChainDescription()
			{
				ModeDescription = new ModeDescription(
					DeviceWidth,
					DeviceHeight,
					new Rational(60, 1),
					Format.R8G8B8A8_UNorm),
				SampleDescription = new SampleDescription(1, 0),
				Usage = Usage.RenderTargetOutput,
				BufferCount = BufferCount,
				OutputHandle = RenderForm.Handle,
				IsWindowed = Windowed,
				SwapEffect = SwapEffect.Discard,
				Flags = SwapChainFlags.None
			};

			// A hardware device with the SingleThreaded flag, so device calls must stay on one
			// thread.
			SharpDX.Direct3D11.Device.CreateWithSwapChain(
				DriverType.Hardware,
				DeviceCreationFlags.SingleThreaded,
				swapChainDescription,
				out this.device,
				out this.swapChain);

			// All drawing in this class goes through the immediate context.
			this.deviceContext = device.ImmediateContext;

			// IgnoreAll stops DXGI from handling Alt+Enter and window messages itself, so
			// fullscreen changes happen only through Reset.
			SharpDX.DXGI.Factory factory = swapChain.GetParent<SharpDX.DXGI.Factory>();
			factory.MakeWindowAssociation(RenderForm.Handle,
				WindowAssociationFlags.IgnoreAll);

			// 各種レンダラを準備する。
			Direct3D11StaticRenderer.PreInitialize(device);
			// Each renderer type gets this device before any Create*Renderer call below builds an
			// instance of it.
			Direct3D11SkeletonRenderer.PreInitialize(device);
			Direct3D11EffectRenderer.PreInitialize(device);
			Direct3D11CurtainRenderer.PreInitialize(device);
			Direct3D11GUIRenderer.PreInitialize(device);
			Direct3D11ParticleRenderer.PreInitialize(device);
			Direct3D11SkyboxRenderer.PreInitialize(device);

			// Reset creates the render target, depth buffer and viewport, so nothing can be drawn
			// until it has run.
			Reset();
		}
		#endregion

		#region Reset
		/// <summary>
		/// デバイスをリセットする。
		/// </summary>
		public override void Reset()
		{
			// Every view and texture on the back buffer is released first, because DXGI refuses
			// ResizeBuffers while references to the old buffers remain.
			if (backBuffer != null)
				backBuffer.Dispose();
			backBuffer = null;
			if (renderTargetView != null)
				renderTargetView.Dispose();
			renderTargetView = null;
			if (depthBuffer != null)
				depthBuffer.Dispose();
			depthBuffer = null;
			if (depthStencilView != null)
				depthStencilView.Dispose();
			depthStencilView = null;
			
			// Resize the back buffer
			swapChain.ResizeBuffers(BufferCount,
				DeviceWidth,
				DeviceHeight,
				Format.Unknown,
				SwapChainFlags.None);

			// Fullscreen follows Windowed; changing Windowed has no effect until Reset is called
			// again.
			swapChain.SetFullscreenState(!Windowed, null);
			RenderForm.FormBorderStyle = Windowed ? System.Windows.Forms.FormBorderStyle.Sizable : System.Windows.Forms.FormBorderStyle.None;
			// The client area is set to the device size, for example 1280x720 for a 1280x720
			// device, so the back buffer maps one to one onto the window.
			RenderForm.ClientSize = new Size(DeviceWidth, DeviceHeight);

			// Get the backbuffer from the swapchain
			backBuffer = Texture2D.FromSwapChain<Texture2D>(swapChain, 0);

			// Renderview on the backbuffer
			renderTargetView = new RenderTargetView(device, backBuffer);

			// Create the depth buffer
			depthBuffer = new Texture2D(device, new Texture2DDescription()
			{
				Format = Format.D32_Float_S8X24_UInt,
				ArraySize = 1,
				MipLevels = 1,
				Width = DeviceWidth,
				Height = DeviceHeight,
				SampleDescription = new SampleDescription(1, 0),
				Usage = ResourceUsage.Default,
				BindFlags = BindFlags.DepthStencil,
				CpuAccessFlags = CpuAccessFlags.None,
				OptionFlags = ResourceOptionFlags.None
			});

			// Create the depth buffer view
			depthStencilView = new DepthStencilView(device, depthBuffer);

			// The viewport covers the whole device with the standard 0 to 1 depth range.
			viewport = new ViewportF(0, 0, DeviceWidth, DeviceHeight, 0.0f, 1.0f);
		}
		#endregion

		#region 描画
		/// <summary>
		/// 描画時の例外発生時の処理。
		/// 描画処理関数内で呼ばれる。
		/// </summary>
		/// <param name="e">例外。</param>
		/// <returns>リセットを必要とする例外(ロストデバイス)の場合はtrue。</returns>
		protected override bool HandleDrawException(Exception e)
		{
			// Always false, so no draw exception is treated as a lost device that needs a reset.
			return false;
		}

		/// <summary>
		/// 描画を準備する。
		/// 描画処理関数内で呼ばれる。
		/// </summary>
		/// <returns>準備できた場合はtrue。</returns>
		protected override bool Prepare()
		{
			// No per-frame setup is needed here, so drawing always proceeds.
			return true;
		}

		/// <summary>
		/// 3D描画の準備を行う。
		/// </summary>
		protected override void BeginScene()
		{
			//上下左右に余白がある場合の対策
			int x1 = (DeviceWidth - DeviceWidth) / 2;
			// With x1 at 0, the scissor spans the full device, for example (0,0)-(1280,720) for
			// 1280x720.
			int x2 = x1 + DeviceWidth;
			int y1 = (DeviceHeight - DeviceHeight) / 2;
			int y2 = y1 + DeviceHeight;

			// Viewport, scissor and targets are set again every frame before anything is drawn.
			deviceContext.Rasterizer.SetViewport(viewport);
			deviceContext.Rasterizer.SetScissorRectangle(x1, y1, x2, y2);
			
			deviceContext.OutputMerger.SetTargets(depthStencilView, renderTargetView);

			// Depth is reset to 1.0, the far plane, so every new fragment can pass a less-than
			// test; the stencil is not cleared.
			deviceContext.ClearDepthStencilView(depthStencilView, DepthStencilClearFlags.Depth, 1.0f, 0);
			deviceContext.ClearRenderTargetView(renderTargetView, new Color4(this.BackgroundColor));
		}

		/// <summary>
		/// 3D描画の後始末を行う。
		/// </summary>
		protected override void EndScene()
		{
			// A sync interval of 1 waits for one vertical blank, which caps presentation at the
			// refresh rate.
			swapChain.Present(1, PresentFlags.None);
		}
		#endregion

		#region リソースの管理
		/// <summary>
		/// テクスチャを読み込む。
		/// 描画処理関数内で呼ばれる。
		/// </summary>
		/// <param name="intermediateData">メモリ中の転送用データ。</param>
		/// <returns>読み込まれた、テクスチャやリソースを管理するオブジェクト。</returns>
		public override object LoadTexture(object intermediateData)
		{
			// The byte array is read as an image file in memory; the returned view owns the only
			// reference the caller keeps, so UnloadTexture must free both.
			// SharpDX 4 has no D3DX loader, so the image is decoded by System.Drawing into BGRA pixels.
			using (var bitmap = new Bitmap(new System.IO.MemoryStream(intermediateData as byte[])))
			{
				// Format32bppArgb stores each pixel in memory as B, G, R, A on little-endian
				// machines, which matches the B8G8R8A8_UNorm texture format below.
				var pixels = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
				// An immutable texture can only get its contents at creation, so the locked pixels
				// are passed in as initial data.
				var resource = new Texture2D(device, new Texture2DDescription()
				{
					Width = bitmap.Width,
					Height = bitmap.Height,
					MipLevels = 1,
					ArraySize = 1,
					Format = Format.B8G8R8A8_UNorm,
					SampleDescription = new SampleDescription(1, 0),
					Usage = ResourceUsage.Immutable,
					BindFlags = BindFlags.ShaderResource,
					CpuAccessFlags = CpuAccessFlags.None,
					OptionFlags = ResourceOptionFlags.None
				}, new DataRectangle(pixels.Scan0, pixels.Stride));
				// The pixels are unlocked only after the texture has been created from them.
				bitmap.UnlockBits(pixels);
				// Callers receive only the view; UnloadTexture finds the texture again through the
				// view's Resource.
				return new ShaderResourceView(device, resource);
			}
		}

		/// <summary>
		/// テクスチャを解放する。
		/// 描画処理関数内で呼ばれる。
		/// </summary>
		/// <param name="texture">テクスチャ。</param>
		public override void UnloadTexture(object texture)
		{
			// The resource is taken from the view before the view is disposed, so both can then be
			// released.
			var tex = texture as ShaderResourceView;
			var resource = tex.Resource;
			tex.Dispose();
			resource.Dispose();
		}

		/// <summary>
		/// スケルトンモデルの3Dモデルを読み込む。
		/// </summary>
		/// <param name="intermediateData"></param>
		/// <returns></returns>
		public override Mirai.Common.Graphics.RenderingModel LoadSkeletonModel(object intermediateData)
		{
			// The factory builds a vertex buffer on this device from the model's base vertices;
			// static models use the same factory, and UnloadRenderingModel disposes that buffer.
			return new Mirai.Common.Graphics.RenderingModel(intermediateData as Mirai.Common.Data.Model,
				model => 
				{
					var vertices = model.BaseModel.Vertices;
					return Buffer.Create(device, BindFlags.VertexBuffer, vertices);
				});
		}

		/// <summary>
		/// スタティックモデルの3Dモデルを読み込む。
		/// </summary>
		/// <param name="intermediateData"></param>
		/// <returns></returns>
		public override RenderingModel LoadStaticModel(object intermediateData)
		{
			return new Mirai.Common.Graphics.RenderingModel(intermediateData as Mirai.Common.Data.Model,
				model => 
				{
					var vertices = model.BaseModel.Vertices;
					return Buffer.Create(device, BindFlags.VertexBuffer, vertices);
				});
		}

		/// <summary>
		/// ３Dモデルを解放する。
		/// </summary>
		/// <param name="model"></param>
		public override void UnloadRenderingModel(object model)
		{
			(((model as Mirai.Common.Graphics.RenderingModel).VertexBuffer) as Buffer).Dispose();
		}
		#endregion

		#region 各種レンダラの作成
		/// <summary>
		/// スケルトンレンダラを作成する。
		/// </summary>
		/// <param name="skeleton">スケルトンファイル</param>
		/// <returns></returns>
		public override Common.Graphics.SkeletonRenderer CreateSkeletonRenderer(object skeleton)
		{
			// Every renderer gets this provider and the shared device; the untyped argument is
			// cast to the data type the renderer expects.
			return new Direct3D11SkeletonRenderer(this, device,
				skeleton as Common.Data.Skeleton);
		}

		/// <summary>
		/// スタティックレンダラを作成する。
		/// </summary>
		/// <returns></returns>
		public override Common.Graphics.StaticRenderer CreateStaticRenderer()
		{
			return new Direct3D11StaticRenderer(this, device);
		}

		/// <summary>
		/// カーテンレンダラを作成する。
		/// </summary>
		/// <returns></returns>
		public override Common.Graphics.CurtainRenderer CreateCurtainRenderer()
		{
			return new Direct3D11CurtainRenderer(this, device);
		}

		/// <summary>
		/// エフェクトレンダラを作成する。
		/// </summary>
		/// <returns></returns>
		public override Common.Graphics.EffectRenderer CreateEffectRenderer()
		{
			return new Direct3D11EffectRenderer(this, device);
		}

		/// <summary>
		/// GUIレンダラを作成する。
		/// </summary>
		/// <returns></returns>
		public override Common.Graphics.GUIRenderer CreateGUIRenderer(object guiFile)
		{
			// Builds a GUI renderer from a GUI file.
			return new Direct3D11GUIRenderer(this, device, guiFile as Common.Data.GUIFile);
		}

		/// <summary>
		/// テキストレンダラを作成する。
		/// </summary>
		/// <returns></returns>
		public override Common.Graphics.GUIRenderer CreateTextRenderer(object fontMapping, params object[] fontTextures)
		{
			// Text uses the same GUI renderer class, built from a font mapping and its font
			// textures instead of a GUI file.
			return new Direct3D11GUIRenderer(this, device, fontMapping as Common.Data.FontMapping, fontTextures);
		}

		/// <summary>
		/// パーティクルレンダラを作成する。
		/// </summary>
		/// <returns></returns>
		public override Common.Graphics.ParticleRenderer CreateParticleRenderer(ParticleType type, object texture)
		{
			// The particle type and texture are passed through unchanged.
			return new Direct3D11ParticleRenderer(this, device, type, texture);
		}

		/// <summary>
		/// スカイボックスレンダラを作成する。
		/// </summary>
		/// <returns></returns>
		public override Common.Graphics.SkyboxRenderer CreateSkyboxRenderer()
		{
			return new Direct3D11SkyboxRenderer(this, device);
		}
		#endregion
	}
}
