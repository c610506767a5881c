/*
 * Draws the models of one skeleton with shared shaders and states. RenderModels builds a single
 * world-view-projection matrix from the camera and the renderer's position, Y rotation and scale,
 * then binds the five constant buffers, the sampler and the states. For each visible model binding
 * it then uploads the bone matrices and an influence mask, picks the input layout for that model's
 * influence count, and draws. The vertex shader blends up to four bone transforms per vertex. The
 * pixel shader tints the texture by the ambient colour, multiplies colour by alpha, discards alpha
 * under 0.4 and mixes in fog by depth.
 */
using Mirai.Common.Data;
using Mirai.Common.Graphics;
using SharpDX;
using SharpDX.Direct3D11;
using SharpDX.Direct3D;
using SharpDX.D3DCompiler;
using SharpDX.DXGI;
using Buffer = SharpDX.Direct3D11.Buffer;
using Device = SharpDX.Direct3D11.Device;

namespace Mirai.Win32.Graphics
{
	/// <summary>
	/// Direct3D 11 back end of SkeletonRenderer; skinning runs in the vertex shader. Shaders, buffers
	/// and states are static and shared by all instances, so PreInitialize must run once before any
	/// Render.
	/// </summary>
	public class Direct3D11SkeletonRenderer : SkeletonRenderer
	{
		// Bone matrices one model may use.
		private const int MaximumBoneCount = 256;
		// Bone influences per vertex the input layouts support.
		private const int MaximumInterpolationCount = 4;

		// Constant buffers.
		private static Buffer worldConstantBuffer;
		private static Buffer lightingBuffer;
		private static Buffer fogBuffer;
		private static Buffer boneBuffer;
		private static Buffer weightMaskBuffer;
		/// <summary>
		/// Staging array shared by all instances, so each upload can copy a full 256-matrix block.
		/// Entries past the current model's BindMatrixCount still hold matrices from the model
		/// drawn before it.
		/// </summary>
		private static Matrix[] boneTransforms = new Matrix[MaximumBoneCount];

		// Programs.
		private static VertexShader vertexShader = null;
		private static PixelShader pixelShader = null;
		/// <summary>
		/// Indexed by influence count 1 to 4; element 0 stays null.
		/// </summary>
		private static InputLayout[] inputLayouts = null;
		private static SamplerState samplerState = null;
		private static BlendState blendState = null;
		private static RasterizerState rasterizerState = null;
		private static DepthStencilState depthStencilState = null;

		// Class references.
		private Device device;

		// Constructors.
		public Direct3D11SkeletonRenderer(GraphicsProvider graphicsProvider, Device device, Skeleton skeleton) : base(graphicsProvider, skeleton) { this.device = device; }

		// Static Direct3D shader code. Bone matrices are uploaded as stored (column-vector layout),
		// which the default column-major cbuffer packing reads transposed, so mul(pos, bone) fits.
		private const string ShaderCode = @"
struct VS_IN
{
	float4 pos     : POSITION;
	float4 nml     : NORMAL;
	float2 tex     : TEXCOORD;
	float4 indices : BLENDINDICES;
	float4 weights : BLENDWEIGHT;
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

cbuffer Lighting : register(b1)
{
    float4 ambient_color;
};

cbuffer Fog : register(b2)
{
    float4 fog_data;
};

cbuffer Bones : register(b3)
{
    float4x4 bones[256];
};

cbuffer WeightMask : register(b4)
{
    float4 weight_mask;
};

Texture2D picture;
SamplerState picture_sampler;

PS_IN VS(VS_IN input)
{
	PS_IN output = (PS_IN)0;

    float4 weights = input.weights * weight_mask;
    float4 skinned = mul(input.pos, bones[(int)input.indices.x]) * weights.x
                   + mul(input.pos, bones[(int)input.indices.y]) * weights.y
                   + mul(input.pos, bones[(int)input.indices.z]) * weights.z
                   + mul(input.pos, bones[(int)input.indices.w]) * weights.w;
    float4 projected = mul(skinned, world_view_projection);

	output.pos = projected;
	output.tex = input.tex;
    output.zw = projected.zw;

	return output;
}

float4 PS(PS_IN input) : SV_Target
{
    float4 fog_color = float4(fog_data.xyz, 1.0);
    float fog_value = fog_data.a;
    float fog_depth = 1.0 - clamp(fog_value * (1.0 - (input.zw.x / input.zw.y)), 0.0, 1.0);
    float4 texture_sample = picture.Sample(picture_sampler, input.tex) * ambient_color;
    texture_sample = texture_sample * float4(texture_sample.aaa, 1);
    clip(texture_sample.a < 0.4 ? -1 : 1);
	return lerp(texture_sample, fog_color, float4(fog_depth, fog_depth, fog_depth, fog_depth));
}
";

		// Load programs.
		public static void PreInitialize(Device device)
		{
			worldConstantBuffer = new Buffer(device, Utilities.SizeOf<Matrix>(), ResourceUsage.Default, BindFlags.ConstantBuffer, CpuAccessFlags.None, ResourceOptionFlags.None, 0);
			lightingBuffer = new Buffer(device, Utilities.SizeOf<Vector4>(), ResourceUsage.Default, BindFlags.ConstantBuffer, CpuAccessFlags.None, ResourceOptionFlags.None, 0);
			// fog_data holds the fog colour in xyz and a strength in w. The fog amount is 1 -
			// clamp(strength * (1 - z/w)), so with strength 10 a fragment at depth 0.95 gets half
			// fog and one at depth 0.5 gets none. A strength of 0 fogs everything fully.
			fogBuffer = new Buffer(device, Utilities.SizeOf<Vector4>(), ResourceUsage.Default, BindFlags.ConstantBuffer, CpuAccessFlags.None, ResourceOptionFlags.None, 0);
			// 256 matrices of 64 bytes, 16384 bytes in all, the size of the Bones cbuffer that the
			// shader indexes with each vertex's blend indices.
			boneBuffer = new Buffer(device, Utilities.SizeOf<Matrix>() * MaximumBoneCount, ResourceUsage.Default, BindFlags.ConstantBuffer, CpuAccessFlags.None, ResourceOptionFlags.None, 0);
			weightMaskBuffer = new Buffer(device, Utilities.SizeOf<Vector4>(), ResourceUsage.Default, BindFlags.ConstantBuffer, CpuAccessFlags.None, ResourceOptionFlags.None, 0);

			// Build the shaders.
			CompilationResult vertexShaderByteCode = ShaderBytecode.Compile(ShaderCode, "VS", "vs_4_0");
			vertexShader = new VertexShader(device, vertexShaderByteCode);
			CompilationResult pixelShaderByteCode = ShaderBytecode.Compile(ShaderCode, "PS", "ps_4_0");
			pixelShader = new PixelShader(device, pixelShaderByteCode);

			// One input layout per influence count: after position, normal and texcoord (40 bytes),
			// a model vertex holds that many indices, then that many weights (Model.cs).
			Format[] formats = { Format.R32_Float, Format.R32G32_Float, Format.R32G32B32_Float, Format.R32G32B32A32_Float };
			inputLayouts = new InputLayout[MaximumInterpolationCount + 1];
			for (int count = 1; count <= MaximumInterpolationCount; count++)
			{
				InputElement[] inputLayoutDesc = new[]
				{
					new InputElement("POSITION", 0, Format.R32G32B32A32_Float, 0, 0),
					new InputElement("NORMAL", 0, Format.R32G32B32A32_Float, 16, 0),
					new InputElement("TEXCOORD", 0, Format.R32G32_Float, 32, 0),
					new InputElement("BLENDINDICES", 0, formats[count - 1], 40, 0),
					new InputElement("BLENDWEIGHT", 0, formats[count - 1], 40 + 4 * count, 0)
				};
				// For count 3, the indices are three floats at bytes 40 to 51 and the weights are
				// three floats from byte 52 to byte 64.
				inputLayouts[count] = new InputLayout(device, ShaderSignature.GetInputSignature(vertexShaderByteCode), inputLayoutDesc);
			}

			// Establish the sampler state.
			samplerState = new SamplerState(device, new SamplerStateDescription()
			{
				Filter = Filter.MinMagMipLinear,
				AddressU = TextureAddressMode.Wrap,
				AddressV = TextureAddressMode.Wrap,
				AddressW = TextureAddressMode.Wrap,
				BorderColor = Color.Black,
				ComparisonFunction = Comparison.Never,
				MaximumAnisotropy = 0,
				MipLodBias = 0,
				MinimumLod = 0,
				MaximumLod = 16
			});

			// Blending.
			BlendStateDescription blenddesc = new BlendStateDescription();
			blenddesc.RenderTarget[0].IsBlendEnabled = true;
			blenddesc.RenderTarget[0].SourceBlend = BlendOption.SourceAlpha;
			blenddesc.RenderTarget[0].DestinationBlend = BlendOption.InverseSourceAlpha;
			blenddesc.RenderTarget[0].BlendOperation = BlendOperation.Add;
			blenddesc.RenderTarget[0].SourceAlphaBlend = BlendOption.SourceAlpha;
			blenddesc.RenderTarget[0].DestinationAlphaBlend = BlendOption.One;
			blenddesc.RenderTarget[0].AlphaBlendOperation = BlendOperation.Add;
			blenddesc.RenderTarget[0].RenderTargetWriteMask = ColorWriteMaskFlags.All;
			blendState = new BlendState(device, blenddesc);

			// Rasterizer.
			RasterizerStateDescription rasterizerDesc = RasterizerStateDescription.Default();
			// Triangles wound the other way are culled, and scissoring limits drawing to the
			// rectangle set on the context.
			rasterizerDesc.CullMode = CullMode.Back;
			rasterizerDesc.IsScissorEnabled = true;
			rasterizerState = new RasterizerState(device, rasterizerDesc);

			// Depth/stencil.
			depthStencilState = new DepthStencilState(device, DepthStencilStateDescription.Default());
		}

		// Render.
		protected override void RenderModels(float realWidth, float realHeight)
		{
			// Get the context object.
			DeviceContext context = device.ImmediateContext;

			// Projection matrix.
			Matrix perspective = Matrix.PerspectiveFovRH(Renderer.GetCalibratedFOV(Camera.FOV, realWidth, realHeight), realWidth / realHeight, Camera.Near, Camera.Far);

			// View matrix.
			Matrix cameraViewMatrix = Matrix.LookAtRH(new Vector3(Camera.PositionX, Camera.PositionY, Camera.PositionZ), new Vector3(Camera.LookAtX, Camera.LookAtY, Camera.LookAtZ), Vector3.UnitY);

			// World matrix, in the same order as the static renderer.
			Matrix characterTransform = Matrix.RotationY(this.Rotation) * Matrix.Scaling(this.Scaling) * Matrix.Translation(this.PositionX, this.PositionY, this.PositionZ);
			// SharpDX multiplies row vectors, so a vertex goes through world, then view, then
			// projection.
			Matrix wvp = characterTransform * cameraViewMatrix * perspective;
			// Uploaded transposed so that the default column-major cbuffer packing reads back the
			// row-major matrix for mul(skinned, world_view_projection).
			wvp.Transpose();

			// Setup.
			context.InputAssembler.PrimitiveTopology = PrimitiveTopology.TriangleList;
			context.VertexShader.Set(vertexShader);
			// Slots match the register(bN) declarations: world, bones and mask go to the vertex
			// stage, and lighting and fog go to the pixel stage.
			context.VertexShader.SetConstantBuffer(0, worldConstantBuffer);
			context.VertexShader.SetConstantBuffer(3, boneBuffer);
			context.VertexShader.SetConstantBuffer(4, weightMaskBuffer);
			context.PixelShader.SetConstantBuffer(1, lightingBuffer);
			context.PixelShader.SetConstantBuffer(2, fogBuffer);
			context.PixelShader.Set(pixelShader);
			context.PixelShader.SetSampler(0, samplerState);
			context.OutputMerger.BlendState = blendState;
			context.OutputMerger.DepthStencilState = depthStencilState;
			context.Rasterizer.State = rasterizerState;

			// World, lighting and fog are the same for every model, so they are uploaded once,
			// before the loop.
			context.UpdateSubresource(ref wvp, worldConstantBuffer);
			context.UpdateSubresource(AmbientColor, lightingBuffer);
			context.UpdateSubresource(FogData, fogBuffer);

			// Foreach model.
			foreach (SkeletonModelBinding binding in this.ModelBindings)
			{
				// Hidden bindings skip their uploads as well as their draw.
				if (binding.Visible)
				{
					ShaderResourceView modelTexture = this.TextureDictionary[binding.TextureFile] as ShaderResourceView;
					Buffer modelVertexBuffer = binding.VertexBuffer as Buffer;

					// Bones: the upload always copies the whole buffer, so it goes through a full-size array.
					System.Array.Copy(binding.SkinningTransforms, boneTransforms, binding.BindMatrixCount);
					// The copy above throws an ArgumentException when BindMatrixCount exceeds 256,
					// the length of boneTransforms.
					context.UpdateSubresource(boneTransforms, boneBuffer);

					// Weights beyond the model's influence count are not read.
					int count = binding.InterpolationCount;
					// Needed because a layout with fewer than four components fills the missing w
					// of the indices and the weights with 1. Without the mask (1,1,0,0), every
					// vertex of a count-2 model would also add bones[1] at weight 1.
					Vector4 weightMask = new Vector4(count >= 1 ? 1 : 0, count >= 2 ? 1 : 0, count >= 3 ? 1 : 0, count >= 4 ? 1 : 0);
					context.UpdateSubresource(ref weightMask, weightMaskBuffer);

					// Picks the layout whose index and weight formats match this model's vertices;
					// the stride comes from the binding.
					context.InputAssembler.InputLayout = inputLayouts[count];
					context.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(modelVertexBuffer, binding.VertexStride, 0));
					context.PixelShader.SetShaderResource(0, modelTexture);

					// Draw.
					context.Draw(binding.VertexCount, 0);
				}
			}
		}
	}
}
