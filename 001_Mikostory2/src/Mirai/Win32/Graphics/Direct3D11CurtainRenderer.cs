/*
 * Fills the whole render target with one colour whose opacity can be set. PreInitialize compiles
 * the shaders and builds the vertex buffer, the colour constant buffer and the pipeline states
 * into static fields that every instance shares, so it must run on the device before any Render.
 * Render binds all of that again on the immediate context, writes the current R, G, B and A into
 * the constant buffer, and draws the two triangles. The size arguments go unused because the
 * vertices are already in clip space.
 */
namespace Mirai.Win32.Graphics
{
	using SharpDX.D3DCompiler;
	using SharpDX.Direct3D11;
	using Buffer = SharpDX.Direct3D11.Buffer;


	/// <summary>
	/// Direct3Dで画面全体を1色で塗るレンダラーです。
	/// </summary>
	public class Direct3D11CurtainRenderer : Mirai.Common.Graphics.CurtainRenderer
	{
		/// <summary>
		/// 頂点はクリップ空間の位置そのままで、色は定数バッファから取る。
		/// </summary>
		private const string ShaderCode = @"
struct VS_IN
{
	float4 pos : POSITION;
};

struct PS_IN
{
	float4 pos : SV_POSITION;
};

cbuffer ColorInformation : register(b0)
{
    float4 curtain_color;
};

PS_IN VS(VS_IN input)
{
	PS_IN output = (PS_IN)0;
	output.pos = input.pos;
	return output;
}

float4 PS(PS_IN input) : SV_Target
{
	return curtain_color;
}
";

		/// <summary>
		/// 画面全体を覆う2つの三角形。1頂点は4個の float。
		/// </summary>
		private static readonly float[] Vertices =
		{
			-1.0f, -1.0f, 0.0f, 1.0f,
			-1.0f,  1.0f, 0.0f, 1.0f,
			 1.0f,  1.0f, 0.0f, 1.0f,
			-1.0f, -1.0f, 0.0f, 1.0f,
			 1.0f,  1.0f, 0.0f, 1.0f,
			 1.0f, -1.0f, 0.0f, 1.0f
		};
		/// <summary>
		/// Four floats of four bytes each, matching the R32G32B32A32_Float position element built
		/// in PreInitialize.
		/// </summary>
		private const int VertexStride = 16;
		/// <summary>
		/// Six vertices, one per row of Vertices; this must change together with that array.
		/// </summary>
		private const int VertexCount = 6;

		private static VertexShader vertexShader = null;
		private static PixelShader pixelShader = null;
		private static InputLayout inputLayout = null;
		private static BlendState blendState = null;
		private static RasterizerState rasterizerState = null;
		private static DepthStencilState depthStencilState = null;

		private static Buffer vertexBuffer;
		private static Buffer colorBuffer;

		private Device device;

		public Direct3D11CurtainRenderer(Mirai.Common.Graphics.GraphicsProvider graphicsProvider, Device device)
			: base(graphicsProvider)
		{
			this.device = device;
		}

		public static void PreInitialize(Device device)
		{
			vertexBuffer = Buffer.Create(device, BindFlags.VertexBuffer, Vertices);
			// Sixteen bytes, one float4, which also meets Direct3D's rule that constant buffer
			// sizes are multiples of 16. With Default usage and no CPU access, it can only be
			// filled through UpdateSubresource.
			colorBuffer = new Buffer(device, SharpDX.Utilities.SizeOf<SharpDX.Vector4>(), ResourceUsage.Default, BindFlags.ConstantBuffer, CpuAccessFlags.None, ResourceOptionFlags.None, 0);

			var vertexShaderByteCode = ShaderBytecode.Compile(Direct3D11CurtainRenderer.ShaderCode, "VS", "vs_4_0");
			vertexShader = new VertexShader(device, vertexShaderByteCode);

			var pixelShaderByteCode = ShaderBytecode.Compile(Direct3D11CurtainRenderer.ShaderCode, "PS", "ps_4_0");
			pixelShader = new PixelShader(device, pixelShaderByteCode);

			var inputElements = new[]
			{
				new InputElement("POSITION", 0, SharpDX.DXGI.Format.R32G32B32A32_Float, 0, 0),
			};

			inputLayout = new InputLayout(device, ShaderSignature.GetInputSignature(vertexShaderByteCode), inputElements);

			// Plain alpha blending: A is the opacity of the curtain.
			var blend = new BlendStateDescription();
			blend.RenderTarget[0].IsBlendEnabled = true;
			// Colour is source times A plus destination times 1 - A, so a white pixel under a
			// black curtain with A = 0.25 keeps 0.75 of its brightness.
			blend.RenderTarget[0].SourceBlend = BlendOption.SourceAlpha;
			blend.RenderTarget[0].DestinationBlend = BlendOption.InverseSourceAlpha;
			blend.RenderTarget[0].BlendOperation = BlendOperation.Add;
			blend.RenderTarget[0].SourceAlphaBlend = BlendOption.One;
			blend.RenderTarget[0].DestinationAlphaBlend = BlendOption.Zero;
			blend.RenderTarget[0].AlphaBlendOperation = BlendOperation.Add;
			blend.RenderTarget[0].RenderTargetWriteMask = ColorWriteMaskFlags.All;

			blendState = new BlendState(device, blend);

			var rasterizer = RasterizerStateDescription.Default();
			// With no culling the winding of the triangles does not matter. Scissoring is on, so
			// the fill is limited to whatever scissor rectangle is set on the context.
			rasterizer.CullMode = CullMode.None;
			rasterizer.IsScissorEnabled = true;

			rasterizerState = new RasterizerState(device, rasterizer);

			var depthStencil = DepthStencilStateDescription.Default();
			// Depth testing is off, so the curtain covers everything already drawn whatever the
			// depth buffer holds.
			depthStencil.IsDepthEnabled = false;
			depthStencilState = new DepthStencilState(device, depthStencil);
		}

		public override void Render(float realWidth, float realHeight)
		{
			DeviceContext context = this.device.ImmediateContext;

			// Every state is bound again on each call because other renderers, such as the
			// skeleton renderer, leave their own layouts, shaders and states on the same immediate
			// context.
			context.InputAssembler.InputLayout = inputLayout;
			context.InputAssembler.PrimitiveTopology = SharpDX.Direct3D.PrimitiveTopology.TriangleList;
			context.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(vertexBuffer, VertexStride, 0));

			context.VertexShader.Set(vertexShader);
			context.PixelShader.Set(pixelShader);
			context.PixelShader.SetConstantBuffer(0, colorBuffer);

			context.OutputMerger.BlendState = blendState;
			context.OutputMerger.DepthStencilState = depthStencilState;
			context.Rasterizer.State = rasterizerState;

			var color = new SharpDX.Vector4(this.R, this.G, this.B, this.A);
			context.UpdateSubresource(ref color, colorBuffer);

			context.Draw(VertexCount, 0);
		}
	}
}
