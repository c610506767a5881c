// Stand-in for the Direct3D 11 renderer (Mirai.Win32.Graphics.Direct3D11GraphicsProvider), which
// cannot run off Windows: a graphics provider that draws nothing. All state the game reads
// (hierarchies, hit tests, text entries, frames, skeleton poses, projections, curtain colours)
// lives in the Mirai.Common.Graphics base classes and is computed as with Direct3D. The text
// renderer prints each text entry to standard output when it is first drawn with that text.
// Built into the game only when MIRAI_NULL_GRAPHICS is defined (builds not on Windows).
using System;
using System.Collections.Generic;
using Mirai.Common.Data;
using Mirai.Common.Graphics;

namespace Mirai.Win32.Graphics
{
	/// <summary>
	/// Graphics provider that draws nothing; Loader picks it when MIRAI_NULL_GRAPHICS is defined.
	/// </summary>
	public class NullGraphicsProvider : GraphicsProvider
	{
		public NullGraphicsProvider(int deviceWidth, int deviceHeight)
			: base(deviceWidth, deviceHeight)
		{
		}

		protected override bool Prepare() { return true; }
		protected override void BeginScene() { }
		protected override void EndScene() { }
		protected override bool HandleDrawException(Exception e) { return false; }
		public override void Reset() { }

		/// <summary>
		/// Keeps only the size of the image file.
		/// </summary>
		public override object LoadTexture(object intermediateData) { return new NullTexture((intermediateData as byte[]).Length); }
		public override void UnloadTexture(object texture) { }
		public override RenderingModel LoadSkeletonModel(object intermediateData) { return new RenderingModel(intermediateData as Model, model => null); }
		public override RenderingModel LoadStaticModel(object intermediateData) { return new RenderingModel(intermediateData as Model, model => null); }
		public override void UnloadRenderingModel(object model) { }

		public override SkeletonRenderer CreateSkeletonRenderer(object skeleton) { return new NullSkeletonRenderer(this, skeleton as Skeleton); }
		public override StaticRenderer CreateStaticRenderer() { return new NullStaticRenderer(this); }
		public override CurtainRenderer CreateCurtainRenderer() { return new NullCurtainRenderer(this); }
		public override EffectRenderer CreateEffectRenderer() { return new NullEffectRenderer(this); }
		public override GUIRenderer CreateGUIRenderer(object guiFile) { return new NullGUIRenderer(this, guiFile as GUIFile); }
		public override GUIRenderer CreateTextRenderer(object fontMapping, params object[] fontTextures) { return new NullGUIRenderer(this, fontMapping as FontMapping, fontTextures); }
		public override ParticleRenderer CreateParticleRenderer(ParticleType type, object texture) { return new NullParticleRenderer(this, type, texture); }
		public override SkyboxRenderer CreateSkyboxRenderer() { return new NullSkyboxRenderer(this); }
	}

	/// <summary>
	/// Texture of the stand-in: the byte length of the image file.
	/// </summary>
	public class NullTexture
	{
		public int Length { get; private set; }

		public NullTexture(int length) { Length = length; }
	}

	/// <summary>
	/// Skeleton renderer that poses the skeleton (in the base Render) and draws nothing.
	/// </summary>
	public class NullSkeletonRenderer : SkeletonRenderer
	{
		public NullSkeletonRenderer(GraphicsProvider graphicsProvider, Skeleton skeleton) : base(graphicsProvider, skeleton) { }
		protected override void RenderModels(float realWidth, float realHeight) { }
	}

	/// <summary>
	/// Static renderer that draws nothing.
	/// </summary>
	public class NullStaticRenderer : StaticRenderer
	{
		public NullStaticRenderer(GraphicsProvider graphicsProvider) : base(graphicsProvider) { }
		public override void Render(float realWidth, float realHeight) { }
	}

	/// <summary>
	/// Curtain renderer that draws nothing.
	/// </summary>
	public class NullCurtainRenderer : CurtainRenderer
	{
		public NullCurtainRenderer(GraphicsProvider graphicsProvider) : base(graphicsProvider) { }
		public override void Render(float realWidth, float realHeight) { }
	}

	/// <summary>
	/// Effect renderer that draws nothing.
	/// </summary>
	public class NullEffectRenderer : EffectRenderer
	{
		public NullEffectRenderer(GraphicsProvider graphicsProvider) : base(graphicsProvider) { }
		public override void Render(float realWidth, float realHeight) { }
	}

	/// <summary>
	/// GUI and text renderer: the base Render lays out the sprites and glyphs, DrawSprite draws
	/// nothing, and each visible text entry is printed once per text it shows.
	/// </summary>
	public class NullGUIRenderer : GUIRenderer
	{
		private Dictionary<TextRenderingEntry, string> printed = new Dictionary<TextRenderingEntry, string>();

		public NullGUIRenderer(GraphicsProvider graphicsProvider, GUIFile guiFile) : base(graphicsProvider, guiFile) { }
		public NullGUIRenderer(GraphicsProvider graphicsProvider, FontMapping mapping, params object[] textures) : base(graphicsProvider, mapping, textures) { }

		protected override void Prepare(float virtualWidth, float virtualHeight) { }
		protected override void DrawSprite(object texture, int count) { }

		public override void Render(float realWidth, float realHeight)
		{
			base.Render(realWidth, realHeight);

			foreach (TextRenderingEntry entry in TextEntries)
			{
				string text;
				if (entry.Visible && !string.IsNullOrEmpty(entry.Text) && !(printed.TryGetValue(entry, out text) && text == entry.Text))
				{
					printed[entry] = entry.Text;
					Console.WriteLine(entry.Text);
				}
			}
		}
	}

	/// <summary>
	/// Particle renderer that draws nothing.
	/// </summary>
	public class NullParticleRenderer : ParticleRenderer
	{
		public NullParticleRenderer(GraphicsProvider graphicsProvider, ParticleType type, object texture) : base(graphicsProvider, type, texture) { }
		protected override float[][] ProjectPoints(float realWidth, float realHeight, float[][] points) { return points; }
		public override void RenderSnow(float realWidth, float realHeight, IEnumerable<SnowParameters> parametersArray) { }
		public override void RenderLight(float realWidth, float realHeight, IEnumerable<LightParameters> parametersArray) { }
		public override void RenderSteam(float realWidth, float realHeight, IEnumerable<SteamParameters> parametersArray) { }
	}

	/// <summary>
	/// Skybox renderer that draws nothing.
	/// </summary>
	public class NullSkyboxRenderer : SkyboxRenderer
	{
		public NullSkyboxRenderer(GraphicsProvider graphicsProvider) : base(graphicsProvider) { }
		public override void Render(float realWidth, float realHeight) { }
	}
}
