/*
 * Draws static models with Direct3D 11. PreInitialize runs once, before any Render: it creates
 * three constant buffers and compiles the embedded HLSL into a vertex and a pixel shader. It also
 * builds the input layout and the pipeline states, all held in static fields that every instance
 * shares. Render needs Camera to be set. It binds the shared state, uploads ambient colour and
 * fog, then draws each visible single entry with a world matrix built from its bind transform,
 * rotation, scale and position. Multi-instance entries bind their vertex buffer and texture once,
 * then draw each visible instance with its own transform. Textures come from TextureDictionary,
 * keyed by the model's texture file name.
 */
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
	public class Direct3D11StaticRenderer : StaticRenderer
	{
		// Constant buffers.
		private static Buffer worldConstantBuffer;
		/// <summary>
		/// The lighting and fog buffers each hold one float4, matching the four-float AmbientColor
		/// and FogData arrays; the world buffer holds one 4x4 matrix.
		/// </summary>
		private static Buffer lightingBuffer;
		private static Buffer fogBuffer;

		// Programs.
		private static VertexShader vertexShader = null;
		/// <summary>
		/// These states are created once, for the device passed to PreInitialize, and are reused by
		/// every renderer instance.
		/// </summary>
		private static PixelShader pixelShader = null;
		private static InputLayout inputLayout = null;
		private static SamplerState samplerState = null;
		private static BlendState blendState = null;
		private static RasterizerState rasterizerState = null;
		/// <summary>
		/// The default depth state keeps depth testing and depth writes on, with a less-than
		/// comparison.
		/// </summary>
		private static DepthStencilState depthStencilState = null;
		
		// Class references.
		private Device device;

		// Constructors.
		public Direct3D11StaticRenderer(GraphicsProvider graphicsProvider, Device device) : base(graphicsProvider) { this.device = device; }

		// Static Direct3D shader code.
		private const string ShaderCode = "\r\n" +
"struct VS_IN\r\n" +
"{\r\n" +
"\tfloat4 pos                               : POSITION;\r\n" +
"\tfloat4 nml                               : NORMAL;\r\n" +
"\tfloat2 tex                               : TEXCOORD;\r\n" +
"};\r\n" +
"\r\n" +
"struct PS_IN\r\n" +
"{\r\n" +
"\tfloat4 pos : SV_POSITION;\r\n" +
"\tfloat2 tex : TEXCOORD;\r\n" +
"    float2 zw  : COLOR;\r\n" +
"};\r\n" +
"\r\n" +
"cbuffer World : register(b0)\r\n" +
"{\r\n" +
"    float4x4 world_view_projection;\r\n" +
"};\r\n" +
"\r\n" +
"cbuffer Lighting : register(b1)\r\n" +
"{\r\n" +
"    float4 ambient_color;\r\n" +
"};\r\n" +
"\r\n" +
"cbuffer Fog : register(b2)\r\n" +
"{\r\n" +
"    float4 fog_data;\r\n" +
"};\r\n" +
"\r\n" +
"Texture2D picture;\r\n" +
"SamplerState picture_sampler;\r\n" +
"\r\n" +
"PS_IN VS(VS_IN input)\r\n" +
"{\r\n" +
"\tPS_IN output = (PS_IN)0;\r\n" +
"\r\n" +
"    float4 projected = mul(input.pos, world_view_projection);\r\n" +
"\r\n" +
"\toutput.pos = projected;\r\n" +
"\toutput.tex = input.tex;\r\n" +
"    output.zw = projected.zw;\r\n" +
"\t\r\n" +
"\treturn output;\r\n" +
"}\r\n" +
"\r\n" +
"float4 PS(PS_IN input) : SV_Target\r\n" +
"{\r\n" +
"    float4 fog_color = float4(fog_data.xyz, 1.0);\r\n" +
"    float fog_value = fog_data.a;\r\n" +
"    float fog_depth = 1.0 - clamp(fog_value * (1.0 - (input.zw.x / input.zw.y)), 0.0, 1.0);\r\n" +
"    float4 texture_sample = picture.Sample(picture_sampler, input.tex) * ambient_color;\r\n" +
"    texture_sample = texture_sample * float4(texture_sample.aaa, 1);\r\n" +
"    clip(texture_sample.a < 0.4 ? -1 : 1);\r\n" +
"\treturn lerp(texture_sample, fog_color, float4(fog_depth, fog_depth, fog_depth, fog_depth));\r\n" +
"}\r\n";

		// Load programs.
		public static void PreInitialize(Device device)
		{
			// Check whether initializing before post-initializing.
            if (vertexShader != null || pixelShader != null) { throw new System.InvalidOperationException(); }

            // Default.
            worldConstantBuffer = new Buffer(device, Utilities.SizeOf<Matrix>(), ResourceUsage.Default, BindFlags.ConstantBuffer, CpuAccessFlags.None, ResourceOptionFlags.None, 0);
            // Sixteen bytes each, which matches the size of one float4 cbuffer.
            lightingBuffer = new Buffer(device, Utilities.SizeOf<Vector4>(), ResourceUsage.Default, BindFlags.ConstantBuffer, CpuAccessFlags.None, ResourceOptionFlags.None, 0);
            fogBuffer = new Buffer(device, Utilities.SizeOf<Vector4>(), ResourceUsage.Default, BindFlags.ConstantBuffer, CpuAccessFlags.None, ResourceOptionFlags.None, 0);

            // Build the shaders.
            CompilationResult vertexShaderByteCode = ShaderBytecode.Compile(ShaderCode, "VS", "vs_4_0");
            // Both stages compile from the same source, with entry points VS and PS at shader
            // model 4.0.
            vertexShader = new VertexShader(device, vertexShaderByteCode);
            // In the pixel shader, fog_depth = 1 − clamp(k · (1 − z/w)). For example, with k = 70
            // and z/w = 0.99, 70 · 0.01 = 0.7, so fog_depth is 0.3 and the pixel keeps 70% of its
            // own colour. The sample is multiplied by the ambient colour, its rgb is then
            // multiplied by its alpha, and pixels with alpha below 0.4 are discarded before
            // blending.
            CompilationResult pixelShaderByteCode = ShaderBytecode.Compile(ShaderCode, "PS", "ps_4_0");
            pixelShader = new PixelShader(device, pixelShaderByteCode);

            // Establish vertex input layout.
            InputElement[] inputLayoutDesc = new[]
            {
                new InputElement("POSITION", 0, Format.R32G32B32A32_Float, 0, 0),
                new InputElement("NORMAL", 0, Format.R32G32B32A32_Float, 16, 0),
                new InputElement("TEXCOORD", 0, Format.R32G32_Float, 32, 0)
            };
            // Vertices carry a float4 position at offset 0, a float4 normal at 16 and a float2
            // texture coordinate at 32, so each vertex needs at least 40 bytes; the layout is
            // checked against the vertex shader's input signature.
            inputLayout = new InputLayout(device, ShaderSignature.GetInputSignature(vertexShaderByteCode), inputLayoutDesc);

            // Establish the sampler state.
            samplerState = new SamplerState(device, new SamplerStateDescription()
            {
                Filter = Filter.MinMagMipPoint,
                AddressU = TextureAddressMode.Border,
                AddressV = TextureAddressMode.Border,
                AddressW = TextureAddressMode.Border,
                BorderColor = Color.Black,
                ComparisonFunction = Comparison.Never,
                MaximumAnisotropy = 0,
                MipLodBias = 0,
                MinimumLod = 0,
                MaximumLod = 16
            });

            // Blending.
            BlendStateDescription blenddesc = new BlendStateDescription();
            // Colour blending gives src · srcAlpha + dst · (1 − srcAlpha), so a fragment with
            // alpha 0.6 contributes 60% over 40% of what lies behind it. Alpha accumulates as
            // srcAlpha² + dstAlpha.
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
            // Back faces are culled, and because scissoring is on, drawing is limited to the
            // scissor rectangle bound on the context.
            rasterizerDesc.CullMode = CullMode.Back;
            rasterizerDesc.IsScissorEnabled = true;
            rasterizerState = new RasterizerState(device, rasterizerDesc);

            // Depth/stencil.
            depthStencilState = new DepthStencilState(device, DepthStencilStateDescription.Default());
		}

		// Render.
		public override void Render(float realWidth, float realHeight)
		{
            // Get the context object.
            DeviceContext context = device.ImmediateContext;

            // Projection matrix.
            Matrix perspective = Matrix.PerspectiveFovRH(Renderer.GetCalibratedFOV(Camera.FOV, realWidth, realHeight), realWidth / realHeight, Camera.Near, Camera.Far);

            // View matrix.
            Matrix cameraViewMatrix = Matrix.LookAtRH(new Vector3(Camera.PositionX, Camera.PositionY, Camera.PositionZ), new Vector3(Camera.LookAtX, Camera.LookAtY, Camera.LookAtZ), Vector3.UnitY);

            // Setup.
            context.InputAssembler.InputLayout = inputLayout;
            // With a triangle list, each model's VertexCount must be three per triangle.
            context.InputAssembler.PrimitiveTopology = PrimitiveTopology.TriangleList;
            context.VertexShader.Set(vertexShader);
            // Slots 0, 1 and 2 match the register(b0), (b1) and (b2) cbuffers in the shader; the
            // world matrix is used only by the vertex stage, and lighting and fog only by the
            // pixel stage.
            context.VertexShader.SetConstantBuffer(0, worldConstantBuffer);
            context.PixelShader.SetConstantBuffer(1, lightingBuffer);
            context.PixelShader.SetConstantBuffer(2, fogBuffer);
            context.PixelShader.Set(pixelShader);
            // Slot 0 pairs with picture_sampler, and the texture set later in slot 0 pairs with
            // picture.
            context.PixelShader.SetSampler(0, samplerState);
            context.OutputMerger.BlendState = blendState;
            context.OutputMerger.DepthStencilState = depthStencilState;
            context.Rasterizer.State = rasterizerState;

            // Ambient color.
            context.UpdateSubresource(AmbientColor, lightingBuffer);

            // Fog.
            context.UpdateSubresource(FogData, fogBuffer);

            // Foreach model.
            foreach (StaticRenderingEntry entry in this.ModelEntries)
            {
                // Check the visibility.
                if (entry.Visible)
                {
                    // Model information.
                    ShaderResourceView modelTexture = this.TextureDictionary[entry.Model.BaseModel.TextureFile] as ShaderResourceView;
                    // A model's texture file key must already be registered, as CharacterAmi does
                    // with "ami"; the dictionary indexer throws on a missing key.
                    Buffer modelVertexBuffer = entry.Model.VertexBuffer as Buffer;

                    // World matrix.
                    Matrix transformationMatrix = new Matrix(entry.BindTransform.M11, entry.BindTransform.M21, entry.BindTransform.M31, entry.BindTransform.M41,
                                                             entry.BindTransform.M12, entry.BindTransform.M22, entry.BindTransform.M32, entry.BindTransform.M42,
                                                             entry.BindTransform.M13, entry.BindTransform.M23, entry.BindTransform.M33, entry.BindTransform.M43,
                                                             entry.BindTransform.M14, entry.BindTransform.M24, entry.BindTransform.M34, entry.BindTransform.M44);
                    // transformationMatrix holds BindTransform with rows and columns swapped. With
                    // SharpDX's row-vector convention, the product applies left to right: bind
                    // transform, then rotation about Y, uniform scale and translation.
                    Matrix characterTransform = Matrix.RotationY(entry.Rotation) * Matrix.Scaling(entry.Scaling) * Matrix.Translation(entry.PositionX, entry.PositionY, entry.PositionZ);
                    // Adds view and projection; the camera matrices are built once per Render call
                    // and shared by every entry.
                    Matrix wvp = transformationMatrix * characterTransform * cameraViewMatrix * perspective;
                    // Transposed before upload so that mul(pos, world_view_projection) in the
                    // shader yields the same row-vector result under HLSL's default column-major
                    // cbuffer packing.
                    wvp.Transpose();

                    // Buffers.
                    context.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(modelVertexBuffer, entry.Model.VertexStride, 0));

                    // Texture.
                    context.PixelShader.SetShaderResource(0, modelTexture);

                    // Constant update.
                    context.UpdateSubresource(ref wvp, worldConstantBuffer);

                    // Draw.
                    context.Draw(entry.Model.VertexCount, 0);
                }
            }

            // Foreach (multiple) model.
            foreach (MultipleStaticRenderingEntry multipleEntry in this.MultipleModelEntries)
            {
                // Model information.
                ShaderResourceView modelTexture = this.TextureDictionary[multipleEntry.Model.BaseModel.TextureFile] as ShaderResourceView;
                // All instances of one multi-instance model share this buffer and texture, so they
                // are bound once, outside the instance loop.
                Buffer modelVertexBuffer = multipleEntry.Model.VertexBuffer as Buffer;

                // Bind model information only once.
                context.InputAssembler.SetVertexBuffers(0, new VertexBufferBinding(modelVertexBuffer, multipleEntry.Model.VertexStride, 0));
                // Inside the loop, only the world constant buffer changes from one instance to the
                // next.
                context.PixelShader.SetShaderResource(0, modelTexture);

                // Foreach entry.
                foreach (MultipleStaticRenderingEntry.RenderingState entry in multipleEntry.Entries)
                {
                    // Check the visibility.
                    if (entry.Visible)
                    {
                        // World matrix.
                        Matrix transformationMatrix = new Matrix(entry.Transform.M11, entry.Transform.M21, entry.Transform.M31, entry.Transform.M41,
                                                                 entry.Transform.M12, entry.Transform.M22, entry.Transform.M32, entry.Transform.M42,
                                                                 entry.Transform.M13, entry.Transform.M23, entry.Transform.M33, entry.Transform.M43,
                                                                 entry.Transform.M14, entry.Transform.M24, entry.Transform.M34, entry.Transform.M44);
                        // Unlike single entries, no rotation, scale or position is added: the
                        // transposed Transform alone places the instance in the world.
                        Matrix wvp = transformationMatrix * cameraViewMatrix * perspective;
                        // Transposed for the same cbuffer packing reason as for single entries.
                        wvp.Transpose();
                       
                        // Constant update.
                        context.UpdateSubresource(ref wvp, worldConstantBuffer);

                        // Draw.
                        context.Draw(multipleEntry.Model.VertexCount, 0);
                    }
                }
            }
		}
	}
}
