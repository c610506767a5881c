/*
 * Draws a skybox as a fixed list of triangles coloured from six face textures. PreInitialize
 * builds the GPU objects once, in static fields shared by every instance, and must run before any
 * Render. Render uploads a view-projection that only rotates, binds the shaders, states and
 * textures, and issues a single draw. In the pixel shader, three blend pairs on each vertex weight
 * the six texture samples before they are summed, so the weights decide which face texture shows.
 */
using Mirai.Common.Graphics;
using SharpDX;
using SharpDX.D3DCompiler;
using SharpDX.Direct3D;
using SharpDX.Direct3D11;
using SharpDX.DXGI;
using Device = SharpDX.Direct3D11.Device;

namespace Mirai.Win32.Graphics
{
    public class Direct3D11SkyboxRenderer : SkyboxRenderer
    {
        /// <summary>
        /// The vertex shader only transforms the position. The pixel shader samples all six
        /// textures at the same coordinate and adds them, weighting left and front by blend_a,
        /// right and back by blend_b, and up and down by blend_c. A vertex with blend_a = (0,1) and
        /// the other pairs zero shows only the front texture.
        /// </summary>
        const string ShaderCode = @"
struct VS_IN
{
	float4 pos : POSITION;
	float2 tex : TEXCOORDS;
	float2 blend_a : TEXBLENDA;
	float2 blend_b : TEXBLENDB;
	float2 blend_c : TEXBLENDC;
};

struct PS_IN
{
	float4 pos : SV_POSITION;
	float2 tex : TEXCOORDS;
	float2 blend_a : TEXBLENDA;
	float2 blend_b : TEXBLENDB;
	float2 blend_c : TEXBLENDC;
};

cbuffer World : register(b0)
{
    float4x4 view_projection;
};

Texture2D picture_left;
Texture2D picture_front;
Texture2D picture_right;
Texture2D picture_back;
Texture2D picture_up;
Texture2D picture_down;
SamplerState picture_sampler;

PS_IN VS(VS_IN input)
{
	PS_IN output = (PS_IN)0;

	output.pos = mul(input.pos, view_projection);
	output.tex = input.tex;
    output.blend_a = input.blend_a;
    output.blend_b = input.blend_b;
    output.blend_c = input.blend_c;
	
	return output;
}

float4 PS(PS_IN input) : SV_Target
{
    float4 texture_left_sample  = picture_left.Sample(picture_sampler, input.tex)  * input.blend_a.x;
    float4 texture_front_sample = picture_front.Sample(picture_sampler, input.tex) * input.blend_a.y;
    float4 texture_right_sample = picture_right.Sample(picture_sampler, input.tex) * input.blend_b.x;
    float4 texture_back_sample  = picture_back.Sample(picture_sampler, input.tex)  * input.blend_b.y;
    float4 texture_up_sample    = picture_up.Sample(picture_sampler, input.tex)    * input.blend_c.x;
    float4 texture_down_sample  = picture_down.Sample(picture_sampler, input.tex)  * input.blend_c.y;

	return texture_left_sample + texture_front_sample +
           texture_right_sample + texture_back_sample +
           texture_up_sample + texture_down_sample;
}
";

        #region Shader variables

        /// <summary>
        /// Shared by every instance and created by PreInitialize on the device passed there, so
        /// instances should be built with that same device.
        /// </summary>
        static VertexShader vertexShader;

        static PixelShader pixelShader;

        static InputLayout inputLayout;

        static SamplerState samplerState;

        static BlendState blendState;

        static RasterizerState rasterizerState;

        static DepthStencilState depthStencilState;

        static Buffer vertexBuffer;

        static Buffer worldConstantBuffer;

        #endregion

        Device device;

        public Direct3D11SkyboxRenderer(GraphicsProvider graphicsProvider, Device device)
            : base(graphicsProvider)
        {
            this.device = device;
        }

        public static void PreInitialize(Device device)
        {
            // A second call throws InvalidOperationException instead of recreating the shared
            // objects.
            if (vertexShader != null ||
                pixelShader != null)
            {
                throw new System.InvalidOperationException();
            }

            // Initialize input buffers
            worldConstantBuffer = new Buffer(device, Utilities.SizeOf<Matrix>(), ResourceUsage.Default, BindFlags.ConstantBuffer, CpuAccessFlags.None, ResourceOptionFlags.None, 0);
            // Vertices must hold 36 vertices of 12 floats each, matching the stride bound in
            // Render and the Draw(VertexCount, 0) count.
            vertexBuffer = Buffer.Create(device, BindFlags.VertexBuffer, Vertices);

            // Load shader code
            CompilationResult vsByteCode = ShaderBytecode.Compile(ShaderCode, "VS", "vs_4_0");
            // The vertex bytecode is kept for the input layout below, which is checked against the
            // shader's input signature.
            vertexShader = new VertexShader(device, vsByteCode);
            CompilationResult psByteCode = ShaderBytecode.Compile(ShaderCode, "PS", "ps_4_0");
            pixelShader = new PixelShader(device, psByteCode);

            // Setup input layout
            InputElement[] inputElements = new InputElement[]
            {
                new InputElement("POSITION", 0, Format.R32G32B32A32_Float, 0, 0),
                new InputElement("TEXCOORDS", 0, Format.R32G32_Float, sizeof(float) * 4, 0),
                new InputElement("TEXBLENDA", 0, Format.R32G32_Float, sizeof(float) * 6, 0),
                new InputElement("TEXBLENDB", 0, Format.R32G32_Float, sizeof(float) * 8, 0),
                new InputElement("TEXBLENDC", 0, Format.R32G32_Float, sizeof(float) * 10, 0)
            };
            // Offsets are in bytes. Position takes four floats at 0, texture coordinates two at
            // 16, and each blend pair two at 24, 32 and 40, for a 48-byte vertex of 12 floats.
            inputLayout = new InputLayout(device, ShaderSignature.GetInputSignature(vsByteCode), inputElements);

            // Create sampling state
            var samplerStateDescription = new SamplerStateDescription
            {
                Filter = Filter.MinMagMipLinear,
                AddressU = TextureAddressMode.Clamp,
                AddressV = TextureAddressMode.Clamp,
                AddressW = TextureAddressMode.Clamp,
                BorderColor = Color.Black,
                ComparisonFunction = Comparison.Never,
                MaximumAnisotropy = 0,
                MipLodBias = 0,
                MinimumLod = 0,
                MaximumLod = 16
            };
            // Clamp addressing keeps samples near a face's edge from wrapping to the opposite edge
            // of the texture.
            samplerState = new SamplerState(device, samplerStateDescription);

            // Create blend state
            BlendStateDescription blendStateDescription = BlendStateDescription.Default();
            // The default description leaves blending off, so the summed colour replaces what is
            // already in the target.
            blendState = new BlendState(device, blendStateDescription);

            // Create rasterizer state
            RasterizerStateDescription rasterizerStateDescription = RasterizerStateDescription.Default();
            rasterizerStateDescription.CullMode = CullMode.Back;
            // With scissor testing on, only pixels inside the scissor rectangles bound on the
            // context are drawn.
            rasterizerStateDescription.IsScissorEnabled = true;
            rasterizerState = new RasterizerState(device, rasterizerStateDescription);

            // Create depth stencil state
            DepthStencilStateDescription depthStencilStateDescription = DepthStencilStateDescription.Default();
            // Depth testing and writing are both off, so the sky never hides anything by depth and
            // anything drawn afterwards lands on top.
            depthStencilStateDescription.IsDepthEnabled = false;
            depthStencilState = new DepthStencilState(device, depthStencilStateDescription);
        }

        public override void Render(float realWidth, float realHeight)
        {
            DeviceContext context = device.ImmediateContext;
            Vector3 cameraPosition = new Vector3(Camera.PositionX, Camera.PositionY, Camera.PositionZ);
            Vector3 cameraLookAt = new Vector3(Camera.LookAtX, Camera.LookAtY, Camera.LookAtZ);
            Vector3 cameraDirection = cameraLookAt - cameraPosition;

            // Render perspective
            Matrix perspective = Matrix.PerspectiveFovRH(Renderer.GetCalibratedFOV(Camera.FOV, realWidth, realHeight), realWidth / realHeight, 0.01f, Camera.Far);
            // The eye sits at the origin and only the look direction is used, so moving the camera
            // turns the sky without shifting it.
            Matrix lookAt = Matrix.LookAtRH(Vector3.Zero, cameraDirection, Vector3.UnitY);
            Matrix viewProjection = lookAt * perspective;
            // SharpDX matrices are row-major, while HLSL cbuffers use column-major packing by
            // default. Transposing lets mul(input.pos, view_projection) apply the same matrix.
            viewProjection.Transpose();

            // Modifies resources from GPU
            context.UpdateSubresource(ref viewProjection, worldConstantBuffer);

            // Setup pipeline
            context.InputAssembler.InputLayout = inputLayout;
            context.InputAssembler.PrimitiveTopology = PrimitiveTopology.TriangleList;
            // VertexStride must match the 48-byte layout built in PreInitialize.
            context.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(vertexBuffer, VertexStride, 0));
            context.VertexShader.Set(vertexShader);
            context.VertexShader.SetConstantBuffer(0, worldConstantBuffer);
            context.PixelShader.Set(pixelShader);
            context.PixelShader.SetSampler(0, samplerState);
            // Slots 0 to 5 follow the order in which the shader declares its textures: left,
            // front, right, back, up, down.
            context.PixelShader.SetShaderResource(0, TextureLeft as ShaderResourceView);
            context.PixelShader.SetShaderResource(1, TextureFront as ShaderResourceView);
            context.PixelShader.SetShaderResource(2, TextureRight as ShaderResourceView);
            context.PixelShader.SetShaderResource(3, TextureBack as ShaderResourceView);
            context.PixelShader.SetShaderResource(4, TextureUp as ShaderResourceView);
            context.PixelShader.SetShaderResource(5, TextureDown as ShaderResourceView);
            context.OutputMerger.BlendState = blendState;
            context.OutputMerger.DepthStencilState = depthStencilState;
            context.Rasterizer.State = rasterizerState;

            // Send draw call
            context.Draw(VertexCount, 0);
        }
    }
}
