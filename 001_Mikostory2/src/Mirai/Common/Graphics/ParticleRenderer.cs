/*
 * Base for renderers that draw one kind of particle effect, snow, light or steam, chosen at
 * construction. Render dispatches on that type to the matching abstract method, passing the
 * corresponding parameters array for the subclass to draw. Ambient color, fog data and the vertex
 * array are static, so every particle renderer shares them. SetAmbient and SetFog change these
 * values for all instances, and InitializeVertices fills the shared array with one two-triangle
 * quad per particle slot, each carrying random per-particle values. The ParticleCount setter
 * clamps its value so it never exceeds the prepared slots.
 */
namespace Mirai.Common.Graphics
{
	using global::System;
	using global::System.Collections.Generic;
	
	/// <summary>
	/// ParticleRenderer class.
	/// </summary>
	public abstract class ParticleRenderer : WorldRenderer
	{
		protected const float SnowSize = 0.012f;
		protected const float SnowMovePeriod = 3.0f;
		protected const float SnowMoveAmplitude = 1.5f;
		protected const float SnowfallVelocity = 0.4f;
		protected const int ParameterCount = 8;
		protected const int MaximumParticleCount = 1024;
		/// <summary>
		/// Each vertex holds six floats: a corner X and Y followed by four random values.
		/// </summary>
		protected const int VertexElementCount = 6;
		/// <summary>
		/// Byte size of one vertex: 6 floats × 4 bytes = 24.
		/// </summary>
		protected const int VertexStride = VertexElementCount * 4;
		protected const int VertexCount = 6;
		/// <summary>
		/// Bytes for every vertex of every particle: 6 × 1024 × 24 = 147456.
		/// </summary>
		protected const int VertexBufferSize = VertexCount * MaximumParticleCount * VertexStride;
		/// <summary>
		/// Shared by all instances; SetAmbient replaces the whole array rather than writing into
		/// it.
		/// </summary>
		protected static float[] AmbientColor = new float[4] { 1.0f, 1.0f, 1.0f, 1.0f };
		/// <summary>
		/// Red, green, blue and a fourth factor, in the order SetFog takes r, g, b and k; shared by
		/// all instances like AmbientColor.
		/// </summary>
		protected static float[] FogData = new float[4] { 0.788f, 0.800f, 0.871f, 70.0f };
		/// <summary>
		/// Holds 6 × 1024 × 6 = 36864 floats and is shared by all instances; the reference is
		/// readonly, but InitializeVertices fills in the contents.
		/// </summary>
		protected static readonly float[] Vertices = new float[VertexCount * MaximumParticleCount * VertexElementCount];
		/// <summary>
		/// Particle parameters.
		/// </summary>
		protected float[] Parameters = new float[ParameterCount];
		/// <summary>
		/// Backing field for ParticleCount, which the setter keeps within 0 to 1023.
		/// </summary>
		private int particleCount;
		public int ParticleStart;
		
		/// <summary>
		/// Project points.
		/// </summary>
		/// <param name="realWidth">Device width.</param>
		/// <param name="realHeight">Device height.</param>
		/// <param name="points">Points.</param>
		/// <returns>Projected points.</returns>
		protected abstract float[][] ProjectPoints(float realWidth, float realHeight, float[][] points);
		
        /// <summary>
        /// Renders snow parameters array.
        /// </summary>
        /// <param name="realWidth">Device width.</param>
        /// <param name="realHeight">Device height.</param>
        /// <param name="parametersArray">Snow parameters array to render.</param>
		public abstract void RenderSnow(float realWidth, float realHeight, IEnumerable<SnowParameters> parametersArray);
		
        /// <summary>
        /// Renders ligth parameters array.
        /// </summary>
        /// <param name="realWidth">Device width.</param>
        /// <param name="realHeight">Device height.</param>
        /// <param name="parametersArray">Light parameters array to render.</param>
		public abstract void RenderLight(float realWidth, float realHeight, IEnumerable<LightParameters> parametersArray);
		
        /// <summary>
        /// Renders steam parameters array.
        /// </summary>
        /// <param name="realWidth">Device width.</param>
        /// <param name="realHeight">Device height.</param>
        /// <param name="parametersArray">Steam parameters array to render.</param>
		public abstract void RenderSteam(float realWidth, float realHeight, IEnumerable<SteamParameters> parametersArray);
		
        /// <summary>
        /// Sets the ambient color.
        /// </summary>
        /// <param name="r">Red.</param>
        /// <param name="g">Green.</param>
        /// <param name="b">Blue.</param>
		public static void SetAmbient(float r, float g, float b)
		{
			// Alpha is fixed at 1.
			AmbientColor = new float[4] { r, g, b, 1.0f };
		}
		
        /// <summary>
        /// Sets the fog data.
        /// </summary>
        /// <param name="r">Red.</param>
        /// <param name="g">Green.</param>
        /// <param name="b">Blue.</param>
        /// <param name="k">Fog factor.</param>
		public static void SetFog(float r, float g, float b, float k)
		{
			FogData = new float[4] { r, g, b, k };
		}
		
		public Camera Camera { get; set; }
		protected object Texture { get; private set; }
		protected ParticleType Type { get; private set; }
		public float Time { get; set; }
		
		public int ParticleCount
		{
			get { return this.particleCount; }
			// Clamps the value to 0 through MaximumParticleCount-1: -3 becomes 0 and 500 stays
			// 500, while 1024 and 5000 both become 1023. At most 1023 of the 1024 prepared slots
			// are counted.
			set { this.particleCount = (value < 0) ? 0 : ((value >= MaximumParticleCount) ? (MaximumParticleCount - 1) : value); }
		}
		
		public SnowParameters[] SnowParametersArray { get; set; }
		public LightParameters[] LightParametersArray { get; set; }
		public SteamParameters[] SteamParametersArray { get; set; }
		
        /// <summary>
        /// Initializes vertex data.
        /// </summary>
		protected static void InitializeVertices()
		{
			// A new Random created without a fixed seed, so the values are not reproducible across
			// calls.
			Random random = new Random();
			int index = 0;
			// Each iteration writes 36 floats: six vertices forming two triangles over the square
			// from (-1,-1) to (1,1), namely (-1,-1),(1,-1),(1,1) and (-1,-1),(1,1),(-1,1). All six
			// vertices share the same r0 to r3, so every corner of a quad carries identical
			// per-particle values in [0,1).
			for (int t = 0; t < ParticleRenderer.MaximumParticleCount; ++t)
			{
				float r0 = (float)random.NextDouble();
				float r1 = (float)random.NextDouble();
				float r2 = (float)random.NextDouble();
				float r3 = (float)random.NextDouble();
				ParticleRenderer.Vertices[index++] = -1.0f; ParticleRenderer.Vertices[index++] = -1.0f; ParticleRenderer.Vertices[index++] = r0; ParticleRenderer.Vertices[index++] = r1; ParticleRenderer.Vertices[index++] = r2; ParticleRenderer.Vertices[index++] = r3;
				ParticleRenderer.Vertices[index++] =  1.0f; ParticleRenderer.Vertices[index++] = -1.0f; ParticleRenderer.Vertices[index++] = r0; ParticleRenderer.Vertices[index++] = r1; ParticleRenderer.Vertices[index++] = r2; ParticleRenderer.Vertices[index++] = r3;
				ParticleRenderer.Vertices[index++] =  1.0f; ParticleRenderer.Vertices[index++] =  1.0f; ParticleRenderer.Vertices[index++] = r0; ParticleRenderer.Vertices[index++] = r1; ParticleRenderer.Vertices[index++] = r2; ParticleRenderer.Vertices[index++] = r3;
				ParticleRenderer.Vertices[index++] = -1.0f; ParticleRenderer.Vertices[index++] = -1.0f; ParticleRenderer.Vertices[index++] = r0; ParticleRenderer.Vertices[index++] = r1; ParticleRenderer.Vertices[index++] = r2; ParticleRenderer.Vertices[index++] = r3;
				ParticleRenderer.Vertices[index++] =  1.0f; ParticleRenderer.Vertices[index++] =  1.0f; ParticleRenderer.Vertices[index++] = r0; ParticleRenderer.Vertices[index++] = r1; ParticleRenderer.Vertices[index++] = r2; ParticleRenderer.Vertices[index++] = r3;
				ParticleRenderer.Vertices[index++] = -1.0f; ParticleRenderer.Vertices[index++] =  1.0f; ParticleRenderer.Vertices[index++] = r0; ParticleRenderer.Vertices[index++] = r1; ParticleRenderer.Vertices[index++] = r2; ParticleRenderer.Vertices[index++] = r3;
			}
		}
		
        #region Data classes

        /// <summary>
        /// Represents snow particle parameters.
        /// </summary>
        public class SnowParameters
        {
            public float BoxXMin { get; set; }
            public float BoxXMax { get; set; }
            public float BoxZMin { get; set; }
            public float BoxZMax { get; set; }
            public float BoxYMin { get; set; }
            public float BoxYMax { get; set; }

            /// <summary>
            /// The argument order is X min and max, Z min and max, then Y min and max; callers must
            /// follow this order, not X, Y, Z.
            /// </summary>
            public SnowParameters(float boxXMin, float boxXMax, float boxZMin, float boxZMax, float boxYMin, float boxYMax)
            {
                this.BoxXMin = boxXMin;
                this.BoxXMax = boxXMax;
                this.BoxZMin = boxZMin;
                this.BoxZMax = boxZMax;
                this.BoxYMin = boxYMin;
                this.BoxYMax = boxYMax;
            }
        }

        /// <summary>
        /// Represents light particle parameters.
        /// </summary>
        public class LightParameters
        {
            public int ID { get; set; }
            public float PosX { get; set; }
            public float PosZ { get; set; }
            public float PosY { get; set; }
            public float ColorR { get; set; }
            public float ColorG { get; set; }
            public float ColorB { get; set; }
            public float Size { get; set; }
            
            /// <summary>
            /// Position is passed as X, Z, Y, in that order.
            /// </summary>
            public LightParameters(int id, float posX, float posZ, float posY, float colorR, float colorG, float colorB, float size)
            {
                this.ID = id;
                this.PosX = posX;
                this.PosZ = posZ;
                this.PosY = posY;
                this.ColorR = colorR;
                this.ColorG = colorG;
                this.ColorB = colorB;
                this.Size = size;
            }
        }

        /// <summary>
        /// Represents steam particle parameters.
        /// </summary>
        public class SteamParameters
        {
            public float PosX { get; set; }
            public float PosZ { get; set; }
            public float PosY { get; set; }
            public float Radius { get; set; }
            
            /// <summary>
            /// Position is passed as X, Z, Y, in that order.
            /// </summary>
            public SteamParameters(float posX, float posZ, float posY, float radius)
            {
                this.PosX = posX;
                this.PosZ = posZ;
                this.PosY = posY;
                this.Radius = radius;
            }
        }
        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="Mirai.Common.Graphics.ParticleRenderer"/> class.
        /// </summary>
        /// <param name="graphicsProvider">Graphics provider.</param>
        /// <param name="type">Type.</param>
        /// <param name="texture">Texture.</param>
        public ParticleRenderer(GraphicsProvider graphicsProvider, ParticleType type, object texture) : base(graphicsProvider)
        {
            // Type and Texture have private setters and are set only here, so Render always takes
            // the same branch for one renderer.
            this.Type = type;
            this.Texture = texture;
            // Starts at the clamped maximum, 1023.
            this.ParticleCount = MaximumParticleCount - 1;
        }

        /// <summary>
        /// Renders 3D world.
        /// </summary>
        /// <param name="realWidth">Device width.</param>
        /// <param name="realHeight">Device height.</param>
		public override void Render(float realWidth, float realHeight)
		{
			// Any ParticleType other than Snow, Light or Steam throws NotSupportedException. The
			// parameters array is passed as it is, so it is null if it was never assigned.
			switch (this.Type)
			{
				case ParticleType.Snow:
					this.RenderSnow(realWidth, realHeight, this.SnowParametersArray);
					break;
				case ParticleType.Light:
					this.RenderLight(realWidth, realHeight, this.LightParametersArray);
					break;
				case ParticleType.Steam:
					this.RenderSteam(realWidth, realHeight, this.SteamParametersArray);
					break;
                default:
                    throw new NotSupportedException();
			}
		}
    }
}
