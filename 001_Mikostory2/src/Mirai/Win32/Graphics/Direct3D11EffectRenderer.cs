/*
 * Draws each enabled effect entry as a textured quad with Direct3D 11. PreInitialize must run once
 * before any Render, because it compiles the shaders and creates buffers and states in static
 * fields that all instances share. For each entry, Render binds that pipeline, uploads the ambient
 * and fog values, then uploads the entry's transform, texture region and color and draws.
 */
namespace Mirai.Win32.Graphics
{
	using SharpDX.D3DCompiler;
	using SharpDX.Direct3D11;


	/// <summary>
	/// Direct3Dでエフェクトを描画するレンダラーです。
	/// </summary>
	public class Direct3D11EffectRenderer : Mirai.Common.Graphics.EffectRenderer
	{
		/// <summary>
		/// UVs are mapped into the source rectangle, and color is premultiplied by alpha and then
		/// faded toward fog by depth. For example, fog 70 with z/w 0.99 gives fog_depth = 1 -
		/// clamp(70 × 0.01) = 0.3, which yields 70% sprite and 30% fog.
		/// </summary>
		private const string ShaderCode = @"
struct VS_IN
{
	float4 pos : POSITION;
	float2 tex : TEXCOORD;
};

struct PS_IN
{
	float4 pos : SV_POSITION;
	float2 tex : TEXCOORD;
    float2 zw  : COLOR;
};

cbuffer World : register(b0)
{
    float4x4 world_view_projection;
};

cbuffer SpriteInformation : register(b1)
{
    float source_u;
    float source_v;
    float source_width;
    float source_height;
};

cbuffer ColorInformation : register(b2)
{
    float4 blend_color;
};

cbuffer Lighting : register(b3)
{
    float4 ambient_color;
};

cbuffer Fog : register(b4)
{
    float4 fog_data;
};

Texture2D picture;
SamplerState picture_sampler;

PS_IN VS(VS_IN input)
{
	PS_IN output = (PS_IN)0;
    float4 projected = mul(input.pos, world_view_projection);
	output.pos = projected;
	output.tex = float2(input.tex.x * source_width + source_u, input.tex.y * source_height + source_v);
    output.zw = projected.zw;
	return output;
}

float4 PS(PS_IN input) : SV_Target
{
    float4 fog_color = float4(fog_data.xyz, 1.0);
    float fog_value = fog_data.a;
    float fog_depth = 1.0 - clamp(fog_value * (1.0 - (input.zw.x / input.zw.y)), 0.0, 1.0);
	float4 color = picture.Sample(picture_sampler, input.tex) * ambient_color;
	color.r = color.r * color.a * blend_color.r * blend_color.a;
	color.g = color.g * color.a * blend_color.g * blend_color.a;
	color.b = color.b * color.a * blend_color.b * blend_color.a;
	color.a = color.a * blend_color.a;
	return lerp(color, fog_color * color.a, float4(fog_depth, fog_depth, fog_depth, fog_depth));
}
";

		/// <summary>
		/// These fields stay null until PreInitialize runs, and every instance shares them.
		/// </summary>
		private static VertexShader vertexShader = null;
		private static PixelShader pixelShader = null;
		private static InputLayout inputLayout = null;
		private static SamplerState samplerState = null;
		private static BlendState blendState = null;
		private static RasterizerState rasterizerState = null;
		private static DepthStencilState depthStencilState = null;

		private static Buffer worldConstantBuffer;
		private static Buffer spriteBuffer;
		private static Buffer vertexBuffer;
		private static Buffer colorBuffer;
		private static Buffer lightingBuffer;
		private static Buffer fogBuffer;

		private Device device;

		public Direct3D11EffectRenderer(Mirai.Common.Graphics.GraphicsProvider graphicsProvider, Device device)
			: base(graphicsProvider)
		{
			this.device = device;
		}

		public static void PreInitialize(Device device)
		{
			// Buffer sizes follow the cbuffers: 64 bytes for the matrix and 16 bytes each for the
			// sprite, color, ambient and fog data.
			worldConstantBuffer = new Buffer(device, SharpDX.Utilities.SizeOf<SharpDX.Matrix>(), ResourceUsage.Default, BindFlags.ConstantBuffer, CpuAccessFlags.None, ResourceOptionFlags.None, 0);
			spriteBuffer = new Buffer(device, SharpDX.Utilities.SizeOf<float>() * 4, ResourceUsage.Default, BindFlags.ConstantBuffer, CpuAccessFlags.None, ResourceOptionFlags.None, 0);
			colorBuffer = new Buffer(device, SharpDX.Utilities.SizeOf<SharpDX.Vector4>(), ResourceUsage.Default, BindFlags.ConstantBuffer, CpuAccessFlags.None, ResourceOptionFlags.None, 0);
			vertexBuffer = new Buffer(device, VertexBufferSize, ResourceUsage.Default, BindFlags.VertexBuffer, CpuAccessFlags.None, ResourceOptionFlags.None, 0);
			lightingBuffer = new Buffer(device, SharpDX.Utilities.SizeOf<SharpDX.Vector4>(), ResourceUsage.Default, BindFlags.ConstantBuffer, CpuAccessFlags.None, ResourceOptionFlags.None, 0);
			fogBuffer = new Buffer(device, SharpDX.Utilities.SizeOf<SharpDX.Vector4>(), ResourceUsage.Default, BindFlags.ConstantBuffer, CpuAccessFlags.None, ResourceOptionFlags.None, 0);

			// The vertex bytecode is kept so that the input layout can be checked against its
			// signature.
			var vertexShaderByteCode = ShaderBytecode.Compile(Direct3D11EffectRenderer.ShaderCode, "VS", "vs_4_0");
			vertexShader = new VertexShader(device, vertexShaderByteCode);

			var pixelShaderByteCode = ShaderBytecode.Compile(Direct3D11EffectRenderer.ShaderCode, "PS", "ps_4_0");
			pixelShader = new PixelShader(device, pixelShaderByteCode);

			// POSITION is a float4 at offset 0 and TEXCOORD a float2 at offset 16, which matches
			// the 24-byte stride.
			var inputElements = new[]
			{
				new InputElement("POSITION", 0, SharpDX.DXGI.Format.R32G32B32A32_Float, 0, 0),
				new InputElement("TEXCOORD", 0, SharpDX.DXGI.Format.R32G32_Float, 16, 0),
			};

			inputLayout = new InputLayout(device, ShaderSignature.GetInputSignature(vertexShaderByteCode), inputElements);

			samplerState = new SamplerState(device, new SamplerStateDescription()
			{
				Filter = SharpDX.Direct3D11.Filter.MinMagMipLinear,
				AddressU = SharpDX.Direct3D11.TextureAddressMode.Wrap,
				AddressV = SharpDX.Direct3D11.TextureAddressMode.Wrap,
				AddressW = SharpDX.Direct3D11.TextureAddressMode.Wrap,
				BorderColor = SharpDX.Color.Black,
				ComparisonFunction = Comparison.Never,
				MaximumAnisotropy = 0,
				MipLodBias = 0f,
				MinimumLod = 0f,
				MaximumLod = 16f
			});

			// One with InverseSourceAlpha suits the premultiplied color the pixel shader returns,
			// and the result alpha becomes the source alpha.
			var blend = new BlendStateDescription();
			blend.RenderTarget[0].IsBlendEnabled = true;
			blend.RenderTarget[0].SourceBlend = BlendOption.One;
			blend.RenderTarget[0].DestinationBlend = BlendOption.InverseSourceAlpha;
			blend.RenderTarget[0].BlendOperation = BlendOperation.Add;
			blend.RenderTarget[0].SourceAlphaBlend = BlendOption.One;
			blend.RenderTarget[0].DestinationAlphaBlend = BlendOption.Zero;
			blend.RenderTarget[0].AlphaBlendOperation = BlendOperation.Add;
			blend.RenderTarget[0].RenderTargetWriteMask = ColorWriteMaskFlags.All;

			blendState = new BlendState(device, blend);

			// With culling off, rotated quads draw from both sides, and the scissor rectangle
			// clips the output.
			var rasterizer = RasterizerStateDescription.Default();
			rasterizer.CullMode = CullMode.None;
			rasterizer.IsScissorEnabled = true;

			rasterizerState = new RasterizerState(device, rasterizer);

			// With depth testing off, entries overlap in list order.
			var depthStencil = DepthStencilStateDescription.Default();
			depthStencil.IsDepthEnabled = false;
			depthStencilState = new DepthStencilState(device, depthStencil);
		}

		/// <summary>
		/// Camera must be set, and a realHeight of zero makes the aspect ratio infinite.
		/// </summary>
		public override void Render(float realWidth, float realHeight)
		{
			DeviceContext context = this.device.ImmediateContext;
			SharpDX.Matrix projection = SharpDX.Matrix.PerspectiveFovRH(GetCalibratedFOV(Camera.FOV, realWidth, realHeight), (realWidth / realHeight), Camera.Near, Camera.Far);
			SharpDX.Matrix view = SharpDX.Matrix.LookAtRH(new SharpDX.Vector3(Camera.PositionX, Camera.PositionY, Camera.PositionZ), new SharpDX.Vector3(Camera.LookAtX, Camera.LookAtY, Camera.LookAtZ), SharpDX.Vector3.UnitY);

			context.InputAssembler.InputLayout = inputLayout;
			context.InputAssembler.PrimitiveTopology = SharpDX.Direct3D.PrimitiveTopology.TriangleList;
			context.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(vertexBuffer, VertexStride, 0));

			context.VertexShader.Set(vertexShader);
			// These slots must match register(b0) through register(b4) in the shader.
			context.VertexShader.SetConstantBuffer(0, worldConstantBuffer);
			context.VertexShader.SetConstantBuffer(1, spriteBuffer);
			context.PixelShader.Set(pixelShader);
			context.PixelShader.SetSampler(0, samplerState);
			context.PixelShader.SetConstantBuffer(2, colorBuffer);
			context.PixelShader.SetConstantBuffer(3, lightingBuffer);
			context.PixelShader.SetConstantBuffer(4, fogBuffer);

			context.OutputMerger.BlendState = blendState;
			context.OutputMerger.DepthStencilState = depthStencilState;
			context.Rasterizer.State = rasterizerState;

			// Ambient and fog apply to every entry, so they are uploaded once, before the loop.
			context.UpdateSubresource(AmbientColor, lightingBuffer);
			context.UpdateSubresource(FogData, fogBuffer);

			foreach (Mirai.Common.Graphics.EffectEntry entry in this.Entries)
			{
				if (entry.Enabled)
				{
					// A texture that is not a ShaderResourceView becomes null.
					var texture = entry.Texture as ShaderResourceView;
					var color = new SharpDX.Vector4(entry.ColorR, entry.ColorG, entry.ColorB, entry.ColorA);
					// SharpDX multiplies row vectors, so this order scales, rotates about X, Y and
					// then Z, and translates last.
					var mWorld = SharpDX.Matrix.Scaling(entry.SizeX, entry.SizeY, 1.0f) * SharpDX.Matrix.RotationX(entry.RotationX) * SharpDX.Matrix.RotationY(entry.RotationY) * SharpDX.Matrix.RotationZ(entry.RotationZ) * SharpDX.Matrix.Translation(entry.PositionX, entry.PositionY, entry.PositionZ);
					var worldViewProjection = mWorld * view * projection;

					// HLSL reads constant-buffer matrices column-major by default, while SharpDX
					// stores them row-major.
					worldViewProjection.Transpose();

					context.PixelShader.SetShaderResource(0, texture);

					context.UpdateSubresource(ref worldViewProjection, worldConstantBuffer);
					// For example, SourceU 0.5 with SourceWidth 0.5 maps u from 0..1 to 0.5..1,
					// which is the right half.
					context.UpdateSubresource(new[] { entry.SourceU, entry.SourceV, entry.SourceWidth, entry.SourceHeight }, spriteBuffer);
					context.UpdateSubresource(ref color, colorBuffer);
					context.UpdateSubresource(Vertices, vertexBuffer);

					context.Draw(VertexCount, 0);
				}
			}
		}
	}
}
