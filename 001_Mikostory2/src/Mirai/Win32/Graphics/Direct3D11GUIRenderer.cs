/*
 * Draws GUI sprites with Direct3D 11 through a pipeline that all instances share. PreInitialize
 * builds the static pieces once: shaders compiled at run time from the embedded HLSL, the vertex
 * layout, the sampler, blend, rasterizer and depth states, a constant buffer for the projection,
 * and a vertex buffer of VertexBufferSize bytes. Each instance keeps only its device. Prepare
 * binds the shared pipeline on that device's immediate context and uploads an orthographic
 * projection, and DrawSprite binds one texture, uploads the base class's Vertices and draws them.
 * PreInitialize must run before any drawing, and Prepare must run before DrawSprite, because
 * DrawSprite sets no other state.
 */
using System;
using Mirai.Common.Data;
using Mirai.Common.Graphics;
using SharpDX;
using SharpDX.D3DCompiler;
using SharpDX.Direct3D;
using SharpDX.DXGI;
using SharpDX.Direct3D11;
using Buffer = SharpDX.Direct3D11.Buffer;
using Device = SharpDX.Direct3D11.Device;

namespace Mirai.Win32.Graphics
{
    /// <summary>Represents a Direct3D 11 renderer for GUI files.</summary>
    public class Direct3D11GUIRenderer : GUIRenderer
    {
        /// <summary>
        /// Shared by every instance and null until PreInitialize creates them.
        /// </summary>
        private static VertexShader vertexShader = null;
        private static PixelShader pixelShader = null;
        private static InputLayout inputLayout = null;
        private static SamplerState samplerState = null;
        private static BlendState blendState = null;
        private static RasterizerState rasterizerState = null;
        private static DepthStencilState depthStencilState = null;
        private static Buffer worldConstantBuffer = null;
        private static Buffer vertexBuffer = null;
        /// <summary>
        /// Per-instance device whose immediate context receives all state and draw calls; it has to
        /// be the device the static objects were created on.
        /// </summary>
        private Device device;

        /// <summary>
        /// The pixel shader multiplies the colour by the texture alpha and the tint alpha, giving
        /// premultiplied output that matches the One / InverseSourceAlpha blend below. Alpha comes
        /// out as texture alpha times tint alpha.
        /// </summary>
        private const string ShaderCode = @"
struct VS_IN
{
	float2 pos : POSITION;
	float2 tex : TEXCOORD;
    float4 color : BLEND_COLOR;
};

struct PS_IN
{
	float4 pos : SV_POSITION;
	float2 tex : TEXCOORD;
    float4 color : BLEND_COLOR;
};

cbuffer World : register(b0)
{
    float4x4 projection;
};

Texture2D picture;
SamplerState picture_sampler;

PS_IN VS(VS_IN input)
{
	PS_IN output = (PS_IN)0;
    float4 position = float4(input.pos.x, input.pos.y, 0, 1);

	output.pos = mul(position, projection);
	output.tex = input.tex;
    output.color = input.color;
	return output;
}

float4 PS(PS_IN input) : SV_Target
{
	float4 color = picture.Sample(picture_sampler, input.tex);
    return float4(
	    color.r * color.a * input.color.r * input.color.a,
	    color.g * color.a * input.color.g * input.color.a,
	    color.b * color.a * input.color.b * input.color.a,
	    color.a * input.color.a);
}
";
        /// <summary>Initializes a new instance of the <see cref="Direct3D11GUIRenderer" /> class.</summary>
        /// <param name="graphicsProvider">The graphics provider.</param>
        /// <param name="device">The device.</param>
        /// <param name="guiFile">The GUI file.</param>
        public Direct3D11GUIRenderer(GraphicsProvider graphicsProvider, Device device, GUIFile guiFile)
            : base(graphicsProvider, guiFile)
        {
            this.device = device;
        }

        /// <summary>Initializes a new instance of the <see cref="Direct3D11GUIRenderer" /> class.</summary>
        /// <param name="graphicsProvider">The graphics provider.</param>
        /// <param name="device">The device.</param>
        /// <param name="mapping">The font mapping.</param>
        /// <param name="textures">The textures.</param>
        public Direct3D11GUIRenderer(GraphicsProvider graphicsProvider, Device device, FontMapping mapping, params object[] textures)
            : base(graphicsProvider, mapping, textures)
        {
            this.device = device;
        }

        /// <summary>
        /// Creates every static pipeline object on the given device; calling it again replaces the
        /// statics with new objects.
        /// </summary>
        public static void PreInitialize(Device device)
        {
            // Sized for one 4x4 float matrix. Default usage with no CPU access means it can only
            // be filled through UpdateSubresource, which Prepare does.
            worldConstantBuffer = new Buffer(
                device,
                Utilities.SizeOf<Matrix>(),
                ResourceUsage.Default,
                BindFlags.ConstantBuffer,
                CpuAccessFlags.None,
                ResourceOptionFlags.None,
                0);
            vertexBuffer = new Buffer(
                device,
                VertexBufferSize,
                ResourceUsage.Default,
                BindFlags.VertexBuffer,
                CpuAccessFlags.None,
                ResourceOptionFlags.None,
                0);

            // vs_4_0 and ps_4_0 are shader model 4 profiles; the vertex bytecode is kept because
            // the input layout is matched against its input signature.
            CompilationResult vertexShaderByteCode = ShaderBytecode.Compile(ShaderCode, "VS", "vs_4_0");
            vertexShader = new VertexShader(device, vertexShaderByteCode);
            CompilationResult pixelShaderByteCode = ShaderBytecode.Compile(ShaderCode, "PS", "ps_4_0");
            pixelShader = new PixelShader(device, pixelShaderByteCode);

            // Each vertex is 32 bytes: a float2 position at offset 0, a float2 texture coordinate
            // at 8 and a float4 colour at 16. The semantic names must match VS_IN, and the total
            // size must match the stride of 32 bound in Prepare.
            InputElement[] elements = new[] 
            {
                new InputElement("POSITION", 0, Format.R32G32_Float, 0, 0),
                new InputElement("TEXCOORD", 0, Format.R32G32_Float, 8, 0),
                new InputElement("BLEND_COLOR", 0, Format.R32G32B32A32_Float, 16, 0)
            };
            inputLayout = new InputLayout(
                device,
                ShaderSignature.GetInputSignature(vertexShaderByteCode),
                elements);

            // Linear filtering with clamped addressing, so sampling near a sprite's edge repeats
            // the edge texel instead of wrapping to the opposite side of the texture.
            samplerState = new SamplerState(device, new SamplerStateDescription()
            {
                Filter = Filter.MinMagMipLinear,
                AddressU = TextureAddressMode.Clamp,
                AddressV = TextureAddressMode.Clamp,
                AddressW = TextureAddressMode.Clamp,
                BorderColor = SharpDX.Color.Black,
                ComparisonFunction = Comparison.Never,
                MaximumAnisotropy = 0,
                MipLodBias = 0.0f,
                MinimumLod = 0,
                MaximumLod = 16
            });

            // Premultiplied alpha: result = source + destination * (1 - source alpha). A texel (1,
            // 0, 0, 0.5) with tint alpha 1 leaves the shader as (0.5, 0, 0, 0.5), and over blue
            // (0, 0, 1) it gives (0.5, 0, 0.5). Target alpha is replaced by the source alpha
            // rather than accumulated.
            BlendStateDescription blendStateDescription = new BlendStateDescription();
            blendStateDescription.RenderTarget[0].IsBlendEnabled = true;
            blendStateDescription.RenderTarget[0].SourceBlend = BlendOption.One;
            blendStateDescription.RenderTarget[0].DestinationBlend = BlendOption.InverseSourceAlpha;
            blendStateDescription.RenderTarget[0].BlendOperation = BlendOperation.Add;
            blendStateDescription.RenderTarget[0].SourceAlphaBlend = BlendOption.One;
            blendStateDescription.RenderTarget[0].DestinationAlphaBlend = BlendOption.Zero;
            blendStateDescription.RenderTarget[0].AlphaBlendOperation = BlendOperation.Add;
            blendStateDescription.RenderTarget[0].RenderTargetWriteMask = ColorWriteMaskFlags.All;
            blendState = new BlendState(device, blendStateDescription);

            // With culling off, quads of either winding are drawn, and the scissor test clips
            // output to the scissor rectangle bound on the context.
            RasterizerStateDescription rasterizerStateDescription = RasterizerStateDescription.Default();
            rasterizerStateDescription.CullMode = CullMode.None;
            rasterizerStateDescription.IsScissorEnabled = true;
            rasterizerState = new RasterizerState(device, rasterizerStateDescription);

            // With depth testing off, sprites are never hidden by depth values and overlap only in
            // draw order.
            DepthStencilStateDescription depthStencilStateDesc = DepthStencilStateDescription.Default();
            depthStencilStateDesc.IsDepthEnabled = false;
            depthStencilState = new DepthStencilState(device, depthStencilStateDesc);

            return;
        }

        /// <summary>Prepares rendering for a new batch.</summary>
        protected override void Prepare(float virtualWidth, float virtualHeight)
        {
            DeviceContext context = device.ImmediateContext;

            // OrthoLH centres the view on the origin: with a virtual width of 1280, x runs from
            // -640 to 640 across the target. The depth range of -100 to 100 covers the z of 0 that
            // the shader writes.
            Matrix orthogonal = Matrix.OrthoLH(virtualWidth, virtualHeight, -100, 100);

            context.InputAssembler.InputLayout = inputLayout;
            context.InputAssembler.PrimitiveTopology = PrimitiveTopology.TriangleList;
            // A stride of 32 matches the layout above, and offset 0 means drawing starts at the
            // front of the buffer.
            context.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(vertexBuffer, 32, 0));
            context.VertexShader.Set(vertexShader);
            context.VertexShader.SetConstantBuffer(0, worldConstantBuffer);
            context.PixelShader.Set(pixelShader);
            context.PixelShader.SetSampler(0, samplerState);
            context.OutputMerger.BlendState = blendState;
            context.OutputMerger.DepthStencilState = depthStencilState;
            context.Rasterizer.State = rasterizerState;
            // Uploaded on every batch because the virtual size can differ between calls.
            context.UpdateSubresource(ref orthogonal, worldConstantBuffer);
        }

        protected override void DrawSprite(object texture, int count)
        {
            DeviceContext context = device.ImmediateContext;

            // A texture that is not a ShaderResourceView becomes null through the as cast, which
            // leaves slot 0 with no texture bound.
            context.PixelShader.SetShaderResource(0, texture as ShaderResourceView);

            // The base class's Vertices are copied into the GPU buffer, and only the first 6 *
            // count vertices are drawn.
            context.UpdateSubresource(Vertices, vertexBuffer);

            // Six vertices per sprite form two triangles of the triangle list, so 3 sprites draw
            // 18 vertices.
            context.Draw(6 * count, 0);
        }
    }
}
