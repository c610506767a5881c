/*
 * Holds drawing settings for one effect element: texture, source rectangle, size, rotation,
 * position, RGBA tint, and billboard and enabled flags.
 */
namespace Mirai.Common.Graphics
{
	public class EffectEntry
	{
		public object Texture { get; set; }

		public float SourceU, SourceV, SourceWidth, SourceHeight;
		public float SizeX, SizeY;
		public float RotationX, RotationY, RotationZ;
		public float PositionX, PositionY, PositionZ;
		public float ColorR, ColorG, ColorB, ColorA;
		public bool Billboard { get; set; }
		public bool Enabled { get; set; }

		public EffectEntry(object texture, float sizeX, float sizeY)
		{
			Texture = texture;
			// Source rectangle defaults to the origin with width and height 1, tint to opaque
			// white, and the entry starts enabled.
			SourceWidth = 1;
			SourceHeight = 1;
			SizeX = sizeX;
			SizeY = sizeY;
			ColorR = 1;
			ColorG = 1;
			ColorB = 1;
			ColorA = 1;
			Enabled = true;
		}
	}
}
