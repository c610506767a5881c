/*
 * Loads a glyph table from a binary stream into a character-keyed dictionary, tracking page count
 * and tallest glyph as each record is read. The stream holds a padding byte and a 16-bit record
 * count. Each record then has a 16-bit code unit, a page byte, 16-bit x and y, and byte width and
 * height.
 */
using System.Collections.Generic;
using System.Text;
using System.IO;

using Mirai.Common.Mathematics;

namespace Mirai.Common.Data
{
	public class FontMapping
	{
		public const float FontMapWidth = 1024;
		public const float FontMapHeight = 1024;

		public class GlyphEntry
		{
			public int Page, X, Y, Width, Height;

			public GlyphEntry(byte page, ushort x, ushort y, byte width, byte height)
			{
				this.Page = page;
				this.X = x;
				this.Y = y;
				this.Width = width;
				this.Height = height;
			}
		}

		public Dictionary<char, GlyphEntry> Entries { get; private set; }
		public int PageCount { get; private set; }
		public float LineHeight { get; private set; }
		public float Padding { get; private set; }

		public FontMapping(Stream stream)
		{
			PageCount = 0;
			LineHeight = 0;

			Entries = new Dictionary<char, GlyphEntry>();

			using (var reader = new BinaryReader(stream, Encoding.UTF8))
			{
				Padding = reader.ReadByte();
				var count = reader.ReadUInt16();
				for (var i = 0; i < (int)count; i++)
				{
					var unicode = (char)reader.ReadUInt16();
					var page = reader.ReadByte();
					var x = reader.ReadUInt16();
					var y = reader.ReadUInt16();
					var w = reader.ReadByte();
					var h = reader.ReadByte();
					var entry = new GlyphEntry(page, x, y, w, h);

					// Pages are zero-based, so a glyph on page 2 makes PageCount at least 3.
					if (entry.Page+1 > PageCount) PageCount = entry.Page+1;
					if (entry.Height > LineHeight) LineHeight = entry.Height;
					
					// Add throws on a duplicate character, which aborts the whole load.
					Entries.Add(unicode, entry);
				}
			}
		}
	}
}
