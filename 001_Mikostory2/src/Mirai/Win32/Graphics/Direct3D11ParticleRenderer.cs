/*
 * Draws three kinds of GPU billboard particle effects (snow, flickering light sprites and rising
 * steam) with Direct3D 11 through SharpDX. PreInitialize compiles the three HLSL programs and
 * builds one set of buffers and pipeline states in static fields, which every instance then
 * shares. Each Render method binds that shared state, uploads view and projection matrices plus
 * ambient and fog data once, and then rewrites the per-effect parameter buffer and issues one draw
 * for each parameter set. Particle placement is computed entirely in the vertex shaders from the
 * time value and the per-vertex random values in the shared vertex buffer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SharpDX;
using SharpDX.Direct3D;
using SharpDX.Direct3D11;
using SharpDX.DXGI;
using SharpDX.D3DCompiler;
using System.Globalization;
using Mirai.Common.Graphics;
using Device = SharpDX.Direct3D11.Device;
using Buffer = SharpDX.Direct3D11.Buffer;

namespace Mirai.Win32.Graphics
{
    /// <summary>
    /// Holds only the device per instance. All GPU objects are static, so PreInitialize must have
    /// run on the same device before any Render method is called.
    /// </summary>
    public class Direct3D11ParticleRenderer : ParticleRenderer
    {
        /// <summary>
        /// Its immediate context is used for every draw, so all rendering happens on that context's
        /// thread.
        /// </summary>
        private Device device;

        /// <summary>
        /// The shader pairs, input layout, states and buffers are built once by PreInitialize and
        /// stay null until it runs.
        /// </summary>
        private static VertexShader snowVertexShader = null;
        private static PixelShader snowPixelShader = null;

        private static VertexShader lightVertexShader = null;
        private static PixelShader lightPixelShader = null;

        private static VertexShader steamVertexShader = null;
        private static PixelShader steamPixelShader = null;

        /// <summary>
        /// Shared by all three vertex shaders, which is valid only because their VS_IN structs are
        /// identical.
        /// </summary>
        private static InputLayout inputLayout = null;

        private static SamplerState samplerState = null;
        private static BlendState blendState = null;
        private static RasterizerState rasterizerState = null;
        private static DepthStencilState depthStencilState = null;

        /// <summary>
        /// worldConstantBuffer, parameterBuffer, lightingBuffer and fogBuffer map to HLSL registers
        /// b0 to b3, and their contents must follow the cbuffer field order in the shader strings.
        /// </summary>
        private static Buffer worldConstantBuffer = null;
        private static Buffer parameterBuffer = null;
        private static Buffer lightingBuffer = null;
        private static Buffer fogBuffer = null;
        private static Buffer vertexBuffer = null;

        /// <summary>
        /// Stores the device and passes the type and texture to the base class; it creates no GPU
        /// resources.
        /// </summary>
        public Direct3D11ParticleRenderer(GraphicsProvider graphicsProvider, Device device, ParticleType type, object texture)
            : base(graphicsProvider, type, texture)
        {
            this.device = device;
        }

        #region HLSL Codes
        /// <summary>
        /// The $SNOW_SIZE$, $SNOW_MOVE_PERIOD$ and $SNOW_MOVE_AMPLITUDE$ tokens are not valid HLSL
        /// and must be replaced before compiling. Each flake's x, z and starting height come from
        /// rnd.xyz inside the box, x and z sway by sin/cos of time scaled by rnd.w, and y wraps
        /// with fmod so a flake falls from box_y_max to box_y_min and reappears at the top. The
        /// quad corner is added in view space, so the sprite always faces the camera.
        /// </summary>
        private const string SnowShaderCode = @"
struct VS_IN
{
	float2 pos : POSITION;
	float4 rnd : TEXCOORD;
};

struct PS_IN
{
	float4 pos : SV_POSITION;
	float2 tex : TEXCOORD;
    float2 zw  : COLOR;
};

cbuffer World : register(b0)
{
    float4x4 view;
    float4x4 projection;
};

cbuffer Parameter : register(b1)
{
    float time;
    float reserved;
    float box_x_min;
    float box_x_max;
    float box_z_min;
    float box_z_max;
    float box_y_min;
    float box_y_max;
};

cbuffer Lighting : register(b2)
{
    float4 ambient_color;
};

cbuffer Fog : register(b3)
{
    float4 fog_data;
};

Texture2D picture;
SamplerState picture_sampler;

PS_IN VS(VS_IN input)
{
	PS_IN output;
    float size = $SNOW_SIZE$;
    float4 particle_pos = float4(
        lerp(box_x_min, box_x_max, input.rnd.x) + sin(time * input.rnd.w * $SNOW_MOVE_PERIOD$) * $SNOW_MOVE_AMPLITUDE$,
        lerp(box_y_min, box_y_max, 1.0 - fmod(input.rnd.y + time, 1.0)),
        lerp(box_z_min, box_z_max, input.rnd.z) + cos(time * input.rnd.w * $SNOW_MOVE_PERIOD$) * $SNOW_MOVE_AMPLITUDE$,
        1.0);
    float4 particle_view_pos = mul(particle_pos, view);

    float2 sized_pos = input.pos * size;
    float4 vertex_pos = float4(sized_pos.x, sized_pos.y, 0.0, 0.0);
    float4 view_pos = particle_view_pos + vertex_pos;

    float4 projected_pos = mul(view_pos, projection);

    output.pos = projected_pos;
	output.tex = (input.pos + 1.0) / 2.0;
    output.zw = projected_pos.zw;
	return output;
}

float4 PS(PS_IN input) : SV_Target
{
    float4 fog_color = float4(fog_data.xyz, 1.0);
    float fog_value = fog_data.a;
    float fog_depth = 1.0 - clamp(fog_value * (1.0 - (input.zw.x / input.zw.y)), 0.0, 1.0);
	float4 color = picture.Sample(picture_sampler, input.tex) * ambient_color;
    return lerp(color * color.aaaa, fog_color * color.a, float4(fog_depth, fog_depth, fog_depth, fog_depth));
}
";

        /// <summary>
        /// Every vertex sits at one fixed position. r is a product of three sines in -1..1, giving
        /// a size factor q in 0.88..0.92 and an alpha k in 0.85..0.95, so the sprite flickers
        /// slightly. rnd.xyz shifts each sine's frequency, which lets different particles flicker
        /// out of step.
        /// </summary>
        private const string LightShaderCode = @"
struct VS_IN
{
	float2 pos : POSITION;
	float4 rnd : TEXCOORD;
};

struct PS_IN
{
	float4 pos : SV_POSITION;
	float2 tex : TEXCOORD;
    float4 clr : COLOR0;
    float2 zw  : COLOR1;
};

cbuffer World : register(b0)
{
    float4x4 view;
    float4x4 projection;
};

cbuffer Parameter : register(b1)
{
    float time;
    float pos_x;
    float pos_z;
    float pos_y;
    float color_r;
    float color_g;
    float color_b;
    float size;
};

cbuffer Lighting : register(b2)
{
    float4 ambient_color;
};

cbuffer Fog : register(b3)
{
    float4 fog_data;
};

Texture2D picture;
SamplerState picture_sampler;

PS_IN VS(VS_IN input)
{
	PS_IN output;
    float4 particle_pos = float4(pos_x, pos_y, pos_z, 1.0);
    float4 particle_view_pos = mul(particle_pos, view);

    float r = sin(time * (7.0 + input.rnd.x)) * sin(time * (11.0 + input.rnd.y)) * sin(time * (13.0 + input.rnd.z));
    float q = r / 50.0 + 0.9;
    float k = r / 20.0 + 0.9;

    float2 sized_pos = size * (input.pos * q);
    float4 vertex_pos = float4(sized_pos.x, sized_pos.y, 0.0, 0.0);
    float4 view_pos = particle_view_pos + vertex_pos;

    float4 projected_pos = mul(view_pos, projection);

    output.pos = projected_pos;
	output.tex = (input.pos + 1.0) / 2.0;
    output.clr = float4(color_r, color_g, color_b, k);
    output.zw = projected_pos.zw;
	return output;
}

float4 PS(PS_IN input) : SV_Target
{
    float4 fog_color = float4(fog_data.xyz, 1.0);
    float fog_value = fog_data.a;
    float fog_depth = 1.0 - clamp(fog_value * (1.0 - (input.zw.x / input.zw.y)), 0.0, 1.0);
	float4 color = picture.Sample(picture_sampler, input.tex) * input.clr * ambient_color;
    return lerp(color * color.aaaa, fog_color * color.a, float4(fog_depth, fog_depth, fog_depth, fog_depth));
}
";

        /// <summary>
        /// Particles spawn in a disk around pos: the angle comes from rnd.x, and sqrt(rnd.y)
        /// spreads them evenly over the disk area rather than bunching them at the centre. y cycles
        /// from 0 to 1 every 15 time units with phase rnd.z, and max_y is larger near the centre.
        /// clr stays 1 until y reaches 2/3, then fades to 0 at the top. In the pixel shader, h is
        /// clamped to 0..1, so fragments whose world y is at or below 0 are invisible. This pixel
        /// shader applies no fog.
        /// </summary>
        private const string SteamShaderCode = @"
struct VS_IN
{
	float2 pos : POSITION;
	float4 rnd : TEXCOORD;
};

struct PS_IN
{
	float4 pos : SV_POSITION;
	float2 tex : TEXCOORD;
    float  clr : COLOR0;
    float  o_y : COLOR1;
    float2 zw  : COLOR2;
};

cbuffer World : register(b0)
{
    float4x4 view;
    float4x4 projection;
};

cbuffer Parameter : register(b1)
{
    float time;
    float pos_x;
    float pos_z;
    float pos_y;
    float radius;
    float reserved_0;
    float reserved_1;
    float reserved_2;
};

cbuffer Lighting : register(b2)
{
    float4 ambient_color;
};

cbuffer Fog : register(b3)
{
    float4 fog_data;
};

Texture2D picture;
SamplerState picture_sampler;

PS_IN VS(VS_IN input)
{
	PS_IN output;
    float t = input.rnd.x * 6.28319;
    float r = sqrt(input.rnd.y) * radius;
    float y = fmod(input.rnd.z * 15.0 + time, 15.0) / 15.0;
    float max_y = (input.rnd.w * 3.0) + 1.5 * (1.0 - input.rnd.y);
    float4 particle_pos = float4(
        pos_x + r * cos(t),
        pos_y + y * max_y,
        pos_z + r * sin(t),
        1.0);
    float4 particle_view_pos = mul(particle_pos, view);

    float2 sized_pos = input.pos;
    float4 vertex_pos = float4(sized_pos.x, sized_pos.y, 0.0, 0.0);
    float4 view_pos = particle_view_pos + vertex_pos;
    float4 noview_pos = particle_pos + vertex_pos;

    float4 projected_pos = mul(view_pos, projection);

    output.pos = projected_pos;
	output.tex = (input.pos + 1.0) / 2.0;
    output.clr = clamp((1.0 - y) * 3.0, 0.0, 1.0);
    output.o_y = noview_pos.y;
    output.zw = projected_pos.zw;
	return output;
}

float4 PS(PS_IN input) : SV_Target
{
    float h = clamp(atan((input.o_y) * 2.0) / 1.5708, 0.0, 1.0);
	float4 color = picture.Sample(picture_sampler, input.tex) * input.clr * h * ambient_color;
    return color * color.aaaa;
}
";
        #endregion

        /// <summary>
        /// Compiles the shaders and creates every shared resource. Call it once per device before
        /// any instance renders.
        /// </summary>
        public static void PreInitialize(Device device)
        {
            InitializeVertices();

            // Two matrices, view then projection, matching the World cbuffer.
            worldConstantBuffer = new Buffer(device, Utilities.SizeOf<Matrix>() * 2, ResourceUsage.Default, BindFlags.ConstantBuffer, CpuAccessFlags.None, ResourceOptionFlags.None, 0);
            // Sized from ParameterCount, while every Render method writes Parameters[0..7], which
            // match the eight floats of the Parameter cbuffer.
            parameterBuffer = new Buffer(device, Utilities.SizeOf<float>() * ParameterCount, ResourceUsage.Default, BindFlags.ConstantBuffer, CpuAccessFlags.None, ResourceOptionFlags.None, 0);
            // Only a float4 is read from the lighting and fog buffers, but one Matrix (64 bytes)
            // is allocated for each, which keeps the size a multiple of 16 as constant buffers
            // require.
            lightingBuffer = new Buffer(device, Utilities.SizeOf<Matrix>(), ResourceUsage.Default, BindFlags.ConstantBuffer, CpuAccessFlags.None, ResourceOptionFlags.None, 0);
            fogBuffer = new Buffer(device, Utilities.SizeOf<Matrix>(), ResourceUsage.Default, BindFlags.ConstantBuffer, CpuAccessFlags.None, ResourceOptionFlags.None, 0);
            // Built from the base class's Vertices array after InitializeVertices has filled it.
            // All particles of every effect come from this one buffer.
            vertexBuffer = Buffer.Create<float>(device, BindFlags.VertexBuffer, Vertices);

            {
                string snowShaderCode, buffer;
                CompilationResult snow_vertexShaderByteCode, snow_pixelShaderByteCode;
                CompilationResult light_vertexShaderByteCode, light_pixelShaderByteCode;
                CompilationResult steam_vertexShaderByteCode, steam_pixelShaderByteCode;
                InputElement[] inputElements;
                BlendStateDescription blendStateDescription;
                RasterizerStateDescription rasterizerStateDescription;
                DepthStencilStateDescription depthStencilStateDescription;

                // Floats are formatted with the invariant culture, so the decimal separator is
                // always '.'. A comma-decimal locale would otherwise produce HLSL that fails to
                // compile. Only four decimal places are kept, e.g. 0.123456 becomes 0.1235.
                buffer = SnowShaderCode.Replace("$SNOW_SIZE$", SnowSize.ToString("0.0000", CultureInfo.InvariantCulture));
                buffer = buffer.Replace("$SNOW_MOVE_PERIOD$", SnowMovePeriod.ToString("0.0000", CultureInfo.InvariantCulture));
                snowShaderCode = buffer.Replace("$SNOW_MOVE_AMPLITUDE$", SnowMoveAmplitude.ToString("0.0000", CultureInfo.InvariantCulture));
                // The light and steam sources have no tokens and are compiled as written. All six
                // programs target shader model 4.0, and a compile error surfaces here as an
                // exception.
                snow_vertexShaderByteCode = SharpDX.D3DCompiler.ShaderBytecode.Compile(snowShaderCode, "VS", "vs_4_0");
                snowVertexShader = new VertexShader(device, snow_vertexShaderByteCode);
                snow_pixelShaderByteCode = SharpDX.D3DCompiler.ShaderBytecode.Compile(snowShaderCode, "PS", "ps_4_0");
                snowPixelShader = new PixelShader(device, snow_pixelShaderByteCode);

                light_vertexShaderByteCode = SharpDX.D3DCompiler.ShaderBytecode.Compile(LightShaderCode, "VS", "vs_4_0");
                lightVertexShader = new VertexShader(device, light_vertexShaderByteCode);
                light_pixelShaderByteCode = SharpDX.D3DCompiler.ShaderBytecode.Compile(LightShaderCode, "PS", "ps_4_0");
                lightPixelShader = new PixelShader(device, light_pixelShaderByteCode);

                steam_vertexShaderByteCode = SharpDX.D3DCompiler.ShaderBytecode.Compile(SteamShaderCode, "VS", "vs_4_0");
                steamVertexShader = new VertexShader(device, steam_vertexShaderByteCode);
                steam_pixelShaderByteCode = SharpDX.D3DCompiler.ShaderBytecode.Compile(SteamShaderCode, "PS", "ps_4_0");
                steamPixelShader = new PixelShader(device, steam_pixelShaderByteCode);

                // POSITION is float2 at byte 0 and TEXCOORD is float4 at byte 8, so one vertex
                // spans 24 bytes, and VertexStride and the Vertices layout must agree with this.
                inputElements = new[]
                {
                    new InputElement("POSITION", 0, SharpDX.DXGI.Format.R32G32_Float, 0, 0),
                    new InputElement("TEXCOORD", 0, SharpDX.DXGI.Format.R32G32B32A32_Float, 8, 0)
                };
                // Validated against the snow vertex shader's signature only, then reused for the
                // light and steam shaders with their matching inputs.
                inputLayout = new InputLayout(device, SharpDX.D3DCompiler.ShaderSignature.GetInputSignature(snow_vertexShaderByteCode), inputElements);

                // Trilinear filtering with wrap addressing on all axes. LOD is allowed from mip 0
                // to 16.
                samplerState = new SamplerState(device, new SamplerStateDescription()
                {
                    Filter = Filter.MinMagMipLinear,
                    AddressU = TextureAddressMode.Wrap,
                    AddressV = TextureAddressMode.Wrap,
                    AddressW = TextureAddressMode.Wrap,
                    BorderColor = Color.Black,
                    ComparisonFunction = Comparison.Never,
                    MaximumAnisotropy = 0,
                    MipLodBias = 0f,
                    MinimumLod = 0,
                    MaximumLod = 16
                });

                // Colour uses One and InverseSourceAlpha, which expects premultiplied colour.
                // Every pixel shader supplies this by returning color * color.a, e.g. rgb 1 at
                // alpha 0.5 outputs 0.5 and keeps half of the background.
                blendStateDescription = new BlendStateDescription();
                blendStateDescription.RenderTarget[0].IsBlendEnabled = true;

                blendStateDescription.RenderTarget[0].SourceBlend = BlendOption.One;
                blendStateDescription.RenderTarget[0].DestinationBlend = BlendOption.InverseSourceAlpha;
                blendStateDescription.RenderTarget[0].BlendOperation = BlendOperation.Add;

                // Zero source and One destination alpha leave the render target's alpha channel
                // unchanged by particles.
                blendStateDescription.RenderTarget[0].SourceAlphaBlend = BlendOption.Zero;
                blendStateDescription.RenderTarget[0].DestinationAlphaBlend = BlendOption.One;
                blendStateDescription.RenderTarget[0].AlphaBlendOperation = BlendOperation.Add;

                blendStateDescription.RenderTarget[0].RenderTargetWriteMask = ColorWriteMaskFlags.All;
                blendState = new BlendState(device, blendStateDescription);

                // Culling is off, so quads draw whatever their winding. Scissor testing is on, so
                // draws are clipped to whatever scissor rectangles are bound on the context.
                rasterizerStateDescription = RasterizerStateDescription.Default();
                rasterizerStateDescription.CullMode = CullMode.None;
                rasterizerStateDescription.IsScissorEnabled = true;
                rasterizerState = new RasterizerState(device, rasterizerStateDescription);

                // The depth test stays on, so scene geometry hides particles, but depth writes are
                // off, so particles never hide one another through the depth buffer.
                depthStencilStateDescription = DepthStencilStateDescription.Default();
                depthStencilStateDescription.IsDepthEnabled = true;
                depthStencilStateDescription.DepthWriteMask = DepthWriteMask.Zero;
                depthStencilState = new DepthStencilState(device, depthStencilStateDescription);
            }
        }

        /// <summary>
        /// Applies only the projection, with no view matrix, so the incoming points must already be
        /// in camera space. Each point must have four components.
        /// </summary>
        protected override float[][] ProjectPoints(float realWidth, float realHeight, float[][] points)
        {
            var projection = Matrix.PerspectiveFovRH(Renderer.GetCalibratedFOV(Camera.FOV, realWidth, realHeight), realWidth / realHeight, Camera.Near, Camera.Far);
            // SharpDX matrices are row-major and Vector4.Transform multiplies a row vector, so the
            // projection is used as built here. Only the HLSL cbuffers in the Render methods need
            // the transpose.

            return points.Select(point =>
            {
                // With a row vector on the left, this yields clip-space coordinates.
                var p = Vector4.Transform(new Vector4(point), projection);
                // The perspective divide gives normalized device coordinates, with x and y in
                // -1..1 for visible points. Points with W = 0 give non-finite values.
                return (p / p.W).ToArray();
            }).ToArray();
        }

        /// <summary>
        /// Draws every particle once for each box in parametersArray. An empty sequence still binds
        /// the state but draws nothing.
        /// </summary>
        public override void RenderSnow(float realWidth, float realHeight, IEnumerable<SnowParameters> parametersArray)
        {
            var context = device.ImmediateContext;
            var texture = Texture as ShaderResourceView;

            var projection = Matrix.PerspectiveFovRH(Renderer.GetCalibratedFOV(Camera.FOV, realWidth, realHeight), realWidth / realHeight, Camera.Near, Camera.Far);
            var view = Matrix.LookAtRH(new Vector3(Camera.PositionX, Camera.PositionY, Camera.PositionZ), new Vector3(Camera.LookAtX, Camera.LookAtY, Camera.LookAtZ), Vector3.UnitY);
            // Transposed for the HLSL cbuffers, as noted in ProjectPoints.
            projection.Transpose();
            view.Transpose();

            context.VertexShader.Set(snowVertexShader);
            context.PixelShader.Set(snowPixelShader);

            // Uploaded once before the loop, because the camera is the same for every box.
            context.UpdateSubresource(new[] { view, projection }, worldConstantBuffer);

            context.InputAssembler.InputLayout = inputLayout;
            context.InputAssembler.PrimitiveTopology = PrimitiveTopology.TriangleList;
            // Offset 0 with VertexStride. The start vertex passed to each Draw selects particles.
            context.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(vertexBuffer, VertexStride, 0));

            context.VertexShader.SetConstantBuffer(0, worldConstantBuffer);
            context.VertexShader.SetConstantBuffer(1, parameterBuffer);

            context.PixelShader.SetSampler(0, samplerState);
            context.PixelShader.SetShaderResource(0, texture);
            context.PixelShader.SetConstantBuffer(2, lightingBuffer);
            context.PixelShader.SetConstantBuffer(3, fogBuffer);

            context.OutputMerger.BlendState = blendState;
            context.OutputMerger.DepthStencilState = depthStencilState;
            context.Rasterizer.State = rasterizerState;

            // Ambient colour and fog are also constant for the whole call, so they are uploaded
            // once rather than per box.
            context.UpdateSubresource(AmbientColor, lightingBuffer);
            context.UpdateSubresource(FogData, fogBuffer);

            foreach (var parameters in parametersArray)
            {
                // Dividing by the box height puts time in box-height units, because the shader
                // wraps y with fmod(…, 1). For example, Time 5, height 10 and SnowfallVelocity 2
                // give 1.0, which is one full fall from top to bottom.
                Parameters[0] = Time / (parameters.BoxYMax - parameters.BoxYMin) * SnowfallVelocity;
                Parameters[1] = 0;
                Parameters[2] = parameters.BoxXMin;
                Parameters[3] = parameters.BoxXMax;
                Parameters[4] = parameters.BoxZMin;
                Parameters[5] = parameters.BoxZMax;
                Parameters[6] = parameters.BoxYMin;
                Parameters[7] = parameters.BoxYMax;

                context.UpdateSubresource(Parameters, parameterBuffer);
                // The shared Parameters array can be reused each iteration, because
                // UpdateSubresource copies it into the buffer before this draw is recorded.
                context.Draw(ParticleCount * VertexCount, 0);
            }
        }

        /// <summary>
        /// Draws one flickering sprite per entry at its position, with its own colour and size.
        /// </summary>
        public override void RenderLight(float realWidth, float realHeight, IEnumerable<LightParameters> parametersArray)
        {
            var context = device.ImmediateContext;
            var texture = Texture as ShaderResourceView;

            var projection = Matrix.PerspectiveFovRH(Renderer.GetCalibratedFOV(Camera.FOV, realWidth, realHeight), realWidth / realHeight, Camera.Near, Camera.Far);
            var view = Matrix.LookAtRH(new Vector3(Camera.PositionX, Camera.PositionY, Camera.PositionZ), new Vector3(Camera.LookAtX, Camera.LookAtY, Camera.LookAtZ), Vector3.UnitY);
            projection.Transpose();
            view.Transpose();

            context.VertexShader.Set(lightVertexShader);
            context.PixelShader.Set(lightPixelShader);

            context.UpdateSubresource(new[] { view, projection }, worldConstantBuffer);

            context.InputAssembler.InputLayout = inputLayout;
            context.InputAssembler.PrimitiveTopology = PrimitiveTopology.TriangleList;
            context.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(vertexBuffer, VertexStride, 0));

            context.VertexShader.SetConstantBuffer(0, worldConstantBuffer);
            context.VertexShader.SetConstantBuffer(1, parameterBuffer);
            // The light vertex shader reads nothing from register b2, so this binding has no
            // effect on its output.
            context.VertexShader.SetConstantBuffer(2, fogBuffer);

            context.PixelShader.SetSampler(0, samplerState);
            context.PixelShader.SetShaderResource(0, texture);
            context.PixelShader.SetConstantBuffer(2, lightingBuffer);
            context.PixelShader.SetConstantBuffer(3, fogBuffer);

            context.OutputMerger.BlendState = blendState;
            context.OutputMerger.DepthStencilState = depthStencilState;
            context.Rasterizer.State = rasterizerState;

            context.UpdateSubresource(AmbientColor, lightingBuffer);
            context.UpdateSubresource(FogData, fogBuffer);

            foreach (var parameters in parametersArray)
            {
                // Parameter slots follow the light cbuffer order: time, pos_x, pos_z, pos_y, the
                // colour, then size. PosZ goes before PosY to match it.
                Parameters[0] = Time;
                Parameters[1] = parameters.PosX;
                Parameters[2] = parameters.PosZ;
                Parameters[3] = parameters.PosY;
                Parameters[4] = parameters.ColorR;
                Parameters[5] = parameters.ColorG;
                Parameters[6] = parameters.ColorB;
                Parameters[7] = parameters.Size;

                context.UpdateSubresource(Parameters, parameterBuffer);
                // Draws one particle's quad. Its start vertex is picked by ID modulo
                // ParticleCount, e.g. ID 7 with ParticleCount 5 uses particle 2, so IDs that share
                // a remainder flicker identically.
                context.Draw(VertexCount, (parameters.ID % ParticleCount) * VertexCount);
            }
        }

        /// <summary>
        /// Draws a full column of steam particles for each emitter in parametersArray.
        /// </summary>
        public override void RenderSteam(float realWidth, float realHeight, IEnumerable<SteamParameters> parametersArray)
        {
            var context = device.ImmediateContext;
            var texture = Texture as ShaderResourceView;

            var projection = Matrix.PerspectiveFovRH(Renderer.GetCalibratedFOV(Camera.FOV, realWidth, realHeight), realWidth / realHeight, Camera.Near, Camera.Far);
            var view = Matrix.LookAtRH(new Vector3(Camera.PositionX, Camera.PositionY, Camera.PositionZ), new Vector3(Camera.LookAtX, Camera.LookAtY, Camera.LookAtZ), Vector3.UnitY);
            projection.Transpose();
            view.Transpose();

            context.VertexShader.Set(steamVertexShader);
            context.PixelShader.Set(steamPixelShader);

            context.UpdateSubresource(new[] { view, projection }, worldConstantBuffer);

            context.InputAssembler.InputLayout = inputLayout;
            context.InputAssembler.PrimitiveTopology = PrimitiveTopology.TriangleList;
            context.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(vertexBuffer, VertexStride, 0));

            context.VertexShader.SetConstantBuffer(0, worldConstantBuffer);
            context.VertexShader.SetConstantBuffer(1, parameterBuffer);

            context.PixelShader.SetSampler(0, samplerState);
            context.PixelShader.SetShaderResource(0, texture);
            context.PixelShader.SetConstantBuffer(2, lightingBuffer);
            context.PixelShader.SetConstantBuffer(3, fogBuffer);

            context.OutputMerger.BlendState = blendState;
            context.OutputMerger.DepthStencilState = depthStencilState;
            context.Rasterizer.State = rasterizerState;

            context.UpdateSubresource(AmbientColor, lightingBuffer);
            context.UpdateSubresource(FogData, fogBuffer);

            foreach (var parameters in parametersArray)
            {
                // Slots 5 to 7 are the reserved floats of the steam cbuffer and are zeroed so
                // stale light or snow values do not remain.
                Parameters[0] = Time;
                Parameters[1] = parameters.PosX;
                Parameters[2] = parameters.PosZ;
                Parameters[3] = parameters.PosY;
                Parameters[4] = parameters.Radius;
                Parameters[5] = 0;
                Parameters[6] = 0;
                Parameters[7] = 0;

                context.UpdateSubresource(Parameters, parameterBuffer);
                // Every particle in the buffer belongs to this emitter, and each one's disk
                // position and rise come from its own rnd values.
                context.Draw(ParticleCount * VertexCount, 0);
            }
        }
    }
}
