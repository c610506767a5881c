/*
 * Base for renderers that hold a list of single models, a list of multi-instance models, a texture
 * table and a camera, which subclasses draw from. Ambient colour and fog are static arrays, so one
 * setting applies to every renderer.
 */
using System.Collections.Generic;

namespace Mirai.Common.Graphics
{
	public abstract class StaticRenderer : WorldRenderer
	{
		// Ambient color.
		protected static float[] AmbientColor = { 1.0f, 1.0f, 1.0f, 1.0f };
		/// <summary>
		/// Alpha is fixed at 1, and the new array replaces the shared one for all instances.
		/// </summary>
		public static void SetAmbient(float r, float g, float b)
		{
			AmbientColor = new float[] { r, g, b, 1.0f };
		}

		// Fog.
		protected static float[] FogData = { 0.788f, 0.8f, 0.871f, 70.0f };
		/// <summary>
		/// The fourth component k is the fog strength; in the Direct3D 11 shader it scales how fast
		/// fog rises with depth.
		/// </summary>
		public static void SetFog(float r, float g, float b, float k)
		{
			FogData = new float[] { r, g, b, k };
		}

		// Entries.
		public List<StaticRenderingEntry> ModelEntries { get; private set; }
		public List<MultipleStaticRenderingEntry> MultipleModelEntries { get; private set; }
		public Dictionary<string, object> TextureDictionary { get; private set; }

		// Camera.
		public Camera Camera { get; set; }

		// Constructors.
		public StaticRenderer(GraphicsProvider graphicsProvider) : base(graphicsProvider)
		{
			// Every collection starts empty, and Camera must be set before a subclass renders,
			// because Render reads it directly.
			this.ModelEntries = new List<StaticRenderingEntry>();
			this.MultipleModelEntries = new List<MultipleStaticRenderingEntry>();
			this.TextureDictionary = new Dictionary<string, object>();
			this.Camera = null;
		}

		// Models.
		public StaticRenderingEntry AttachModel(object model) { StaticRenderingEntry entry = new StaticRenderingEntry(model as RenderingModel); this.ModelEntries.Add(entry); return entry; }
		/// <summary>
		/// The model is cast with as, so an object that is not a RenderingModel produces an entry
		/// built with null.
		/// </summary>
		public MultipleStaticRenderingEntry AttachMultipleModel(object model) { MultipleStaticRenderingEntry entry = new MultipleStaticRenderingEntry(model as RenderingModel); this.MultipleModelEntries.Add(entry); return entry; }
		/// <summary>
		/// Only single-model entries are cleared; multi-instance entries stay attached.
		/// </summary>
		public void ClearModels() { this.ModelEntries.Clear(); }
	}
}
