/*
 * Draws 2D sprites in a virtual space whose short side is 720 units. It draws either a GUI
 * hierarchy or lines of text. Render sizes the virtual space and calls Prepare. It then turns each
 * hierarchy rectangle, or each glyph of each visible text entry, into a sprite through AddSprite.
 * AddSprite packs sprites into Vertices and hands them to DrawSprite in batches that share one
 * texture, and a final Flush draws the remainder. IsHitTest uses the same mapping from device
 * pixels to virtual space and the same hierarchy transform, so a hit lines up with what was drawn.
 */
using System.Collections.Generic;
using Mirai.Common.Data;
using Mirai.Common.GUI;

namespace Mirai.Common.Graphics
{
	/// <summary>
	/// 2D描画のレンダラ。GUIファイルの階層 (GUIモード) か、フォントで描く文字列 (テキストモード) を描く。
	/// 座標は短い辺を720とする仮想空間で、画面中央が原点、上がY+。
	/// </summary>
	public abstract class GUIRenderer : Renderer
	{
		/// <summary>
		/// 仮想空間の短い辺の長さ。
		/// </summary>
		private const float VirtualShortSide = 720.0f;

		/// <summary>
		/// 1回の DrawSprite で描けるスプライト数。1つは6頂点 (2つの三角形)、1頂点は8個の float (位置2, UV2, 色4)。
		/// </summary>
		private const int MaximumSpriteCount = 1024;
		/// <summary>
		/// Each sprite takes 6 vertices of 8 floats, which is 48 floats. The buffer is therefore
		/// 1024 × 48 × 4 = 196,608 bytes.
		/// </summary>
		private const int SpriteElementCount = 6 * 8;
		protected const int VertexBufferSize = MaximumSpriteCount * SpriteElementCount * sizeof(float);

		/// <summary>
		/// DrawSprite に渡す頂点。
		/// </summary>
		protected float[] Vertices = new float[MaximumSpriteCount * SpriteElementCount];

		/// <summary>
		/// The constructor used decides the mode. Only GUI mode sets Hierarchy and TotalFrames, and
		/// only text mode sets fontMapping and fontTextures.
		/// </summary>
		private GUIRendererMode mode;
		private FontMapping fontMapping;
		private object[] fontTextures;

		// Current batch.
		private object batchTexture;
		/// <summary>
		/// Counts the sprites written into Vertices but not yet drawn. All of them use
		/// batchTexture.
		/// </summary>
		private int batchCount;

		public GUIHierarchy Hierarchy { get; private set; }
		public List<TextRenderingEntry> TextEntries { get; private set; }
		public int TotalFrames { get; private set; }

		/// <summary>
		/// 整数のフレームを設定した直後に同じ値が読めるように、時刻は double で持つ。
		/// </summary>
		private double time;

		/// <summary>
		/// アニメーションの時刻 (秒)。
		/// </summary>
		public float Time
		{
			get { return (float)time; }
			set { time = value; }
		}

		/// <summary>
		/// 時刻を GUIHierarchy.GUIFramerate で数えたフレーム。
		/// </summary>
		public int Frame
		{
			// The small epsilon keeps truncation from falling one frame short. Setting Frame to 7
			// stores 7 / GUIFramerate, and multiplying back can give 6.9999999, which would
			// truncate to 6 without it.
			get { return (int)(time * GUIHierarchy.GUIFramerate + 1e-6); }
			set { time = value / (double)GUIHierarchy.GUIFramerate; }
		}

		/// <summary>
		/// GUIファイルを描くレンダラ。
		/// </summary>
		protected GUIRenderer(GraphicsProvider graphicsProvider, GUIFile guiFile)
			: base(graphicsProvider)
		{
			this.mode = GUIRendererMode.GUI;
			this.Hierarchy = guiFile.CreateHierarchy();
			this.TotalFrames = guiFile.FrameCount;
			this.TextEntries = new List<TextRenderingEntry>();
		}

		/// <summary>
		/// 文字列を描くレンダラ。textures はフォントのページ順。
		/// </summary>
		protected GUIRenderer(GraphicsProvider graphicsProvider, FontMapping fontMapping, params object[] textures)
			: base(graphicsProvider)
		{
			this.mode = GUIRendererMode.Text;
			this.fontMapping = fontMapping;
			this.fontTextures = textures;
			this.TextEntries = new List<TextRenderingEntry>();
		}

		/// <summary>
		/// 描画の準備をする。仮想空間の大きさが渡される。
		/// </summary>
		protected abstract void Prepare(float virtualWidth, float virtualHeight);

		/// <summary>
		/// Vertices の先頭 count 個のスプライトを texture で描く。
		/// </summary>
		protected abstract void DrawSprite(object texture, int count);

		private static void GetVirtualSize(float realWidth, float realHeight, out float virtualWidth, out float virtualHeight)
		{
			if (realWidth >= realHeight)
			{
				// The short side becomes 720 and the long side keeps the aspect ratio. For
				// example, 1920×1080 gives 1280×720, and 1080×1920 gives 720×1280.
				virtualWidth = realWidth * VirtualShortSide / realHeight;
				virtualHeight = VirtualShortSide;
			}
			else
			{
				virtualWidth = VirtualShortSide;
				virtualHeight = realHeight * VirtualShortSide / realWidth;
			}
		}

		/// <summary>
		/// 画面上の点 (ピクセル、左上が原点) が、path の項目 (スプライトかアニメーション) の矩形の中にあれば true。
		/// 表示の有無や透明度は見ない。
		/// </summary>
		public bool IsHitTest(string path, float x, float y)
		{
			float realWidth = graphicsProvider.DeviceWidth;
			float realHeight = graphicsProvider.DeviceHeight;
			float virtualWidth, virtualHeight;
			GetVirtualSize(realWidth, realHeight, out virtualWidth, out virtualHeight);

			GUIItem item = Hierarchy[path];
			GUIVertexRenderInformation[] corners;
			if (item is GUIItemSprite)
			{
				var sprite = item as GUIItemSprite;
				// Vertex2 and Vertex3 are swapped so the four corners go around the quad in turn,
				// which the edge test below relies on.
				corners = new[] { sprite.Vertex0, sprite.Vertex1, sprite.Vertex3, sprite.Vertex2 };
			}
			else if (item is GUIItemAnimation)
			{
				var animation = item as GUIItemAnimation;
				// The frame is clamped to the animation's vertex arrays, so a Frame past the end
				// uses the last frame's corners.
				int frame = Frame < 0 ? 0 : (Frame >= animation.Vertex0.Length ? animation.Vertex0.Length - 1 : Frame);
				corners = new[] { animation.Vertex0[frame], animation.Vertex1[frame], animation.Vertex3[frame], animation.Vertex2[frame] };
			}
			else
			{
				return false;
			}

			// Device pixels to the virtual space (origin at the centre, Y up).
			float px = x * virtualWidth / realWidth - virtualWidth / 2.0f;
			float py = virtualHeight / 2.0f - y * virtualHeight / realHeight;

			// Inside when the point is on the same side of all four edges (corners in turn order).
			Matrix3x2 transform = Hierarchy.GetTransform(path, Frame, virtualWidth, virtualHeight);
			for (int i = 0; i < 4; i++)
			{
				// The corners are moved by the item's hierarchy transform at the current Frame, so
				// they sit where the item is drawn.
				corners[i] = corners[i].ApplyTransform(ref transform);
			}
			int positive = 0, negative = 0;
			for (int i = 0; i < 4; i++)
			{
				var a = corners[i];
				var b = corners[(i + 1) % 4];
				// The sign of this cross product tells which side of edge a→b the point lies on. A
				// point exactly on an edge gives 0 and counts for neither side.
				float cross = (b.X - a.X) * (py - a.Y) - (b.Y - a.Y) * (px - a.X);
				if (cross > 0) positive++;
				else if (cross < 0) negative++;
			}
			// Accepting all positive or all negative makes the test work whichever way the corners
			// wind. A point lying on an edge is not counted as inside.
			return positive == 4 || negative == 4;
		}

		/// <summary>
		/// 階層かテキストを頂点にして、テクスチャごとに DrawSprite を呼ぶ。
		/// </summary>
		public override void Render(float realWidth, float realHeight)
		{
			float virtualWidth, virtualHeight;
			GetVirtualSize(realWidth, realHeight, out virtualWidth, out virtualHeight);

			// Prepare runs before any DrawSprite in this pass.
			Prepare(virtualWidth, virtualHeight);

			if (mode == GUIRendererMode.GUI)
			{
				var resources = graphicsProvider.Game.ResourceProvider;
				// The hierarchy reports one rectangle per sprite at the current Frame. The atlas
				// entry named by the rectangle gives the texture file and the source UV rectangle,
				// along with whether the image is stored rotated.
				Hierarchy.Render(virtualWidth, virtualHeight, Frame, rect =>
				{
					TextureAtlas.AtlasIndexEntry entry = resources.FindAtlasEntry(rect.TextureName);
					AddSprite(resources[entry.TextureFile], rect, entry.U, entry.V, entry.Width, entry.Height, entry.Rotated);
				});
			}
			else
			{
				// Entries are drawn in list order, and entries with Visible false are skipped.
				foreach (TextRenderingEntry entry in TextEntries)
				{
					if (entry.Visible)
					{
						AddText(entry, virtualWidth, virtualHeight);
					}
				}
			}

			// This draws the last, partly filled batch. Without it, the final sprites of the pass
			// would never reach DrawSprite.
			Flush();
		}

		/// <summary>
		/// 1行に並ぶ文字。
		/// </summary>
		private class TextLine
		{
			public List<FontMapping.GlyphEntry> Glyphs = new List<FontMapping.GlyphEntry>();
			public float Width;
		}

		/// <summary>
		/// 文字列を並べる。Location は Anchor の点 (画面の中央・左端・右端・上端・下端の中点) からの位置で、
		/// Y は1行目の上端、X は Align に従い行の左端・中央・右端になる。Width が0より大きければその幅で折り返す。
		/// 文字は Size 倍、行の間隔はフォントの行の高さの LineHeight 倍。
		/// </summary>
		private void AddText(TextRenderingEntry entry, float virtualWidth, float virtualHeight)
		{
			// The font's padding is scaled by Size, just as the glyph boxes are.
			float padding = fontMapping.Padding * entry.Size;

			var lines = new List<TextLine> { new TextLine() };
			foreach (char c in entry.Text)
			{
				// A newline starts a new line. A character missing from the font is dropped
				// entirely and adds no width.
				if (c == '\n')
				{
					lines.Add(new TextLine());
					continue;
				}
				if (!fontMapping.Entries.ContainsKey(c))
				{
					continue;
				}

				var glyph = fontMapping.Entries[c];
				// For example, a glyph 40 wide at Size 1 with padding 4 advances the pen by 40 − 8
				// = 32.
				float advance = glyph.Width * entry.Size - 2 * padding;
				var line = lines[lines.Count - 1];
				// A line breaks only when it already holds a glyph. A single glyph wider than
				// Width therefore still gets placed on its own line. Breaks fall between
				// characters, not between words.
				if (entry.Width > 0 && line.Glyphs.Count > 0 && line.Width + advance > entry.Width)
				{
					line = new TextLine();
					lines.Add(line);
				}
				line.Glyphs.Add(glyph);
				line.Width += advance;
			}

			float anchorX = 0, anchorY = 0;
			// The centre anchor and any anchor not listed stay at (0, 0). Left and Right move only
			// X, and Top and Bottom move only Y.
			switch (entry.Anchor)
			{
				case TextRenderingAnchor.Left: anchorX = -virtualWidth / 2.0f; break;
				case TextRenderingAnchor.Right: anchorX = virtualWidth / 2.0f; break;
				case TextRenderingAnchor.Top: anchorY = virtualHeight / 2.0f; break;
				case TextRenderingAnchor.Bottom: anchorY = -virtualHeight / 2.0f; break;
			}

			// Y grows upward, so each following line moves down by subtracting from top.
			float top = anchorY + entry.Location.Y;
			foreach (var line in lines)
			{
				float x = anchorX + entry.Location.X;
				if (entry.Align == TextRenderingAlign.Center)
				{
					x -= line.Width / 2.0f;
				}
				else if (entry.Align == TextRenderingAlign.Right)
				{
					x -= line.Width;
				}

				foreach (var glyph in line.Glyphs)
				{
					// The padded glyph box overhangs the advance by the padding on every side.
					float left = x - padding;
					// The glyph box is wider than its advance by the padding on each side, which
					// is why left starts one padding before x.
					float right = left + glyph.Width * entry.Size;
					float glyphTop = top + padding;
					float bottom = glyphTop - glyph.Height * entry.Size;
					var rect = new GUIRectRenderInformation(null,
						new GUIVertexRenderInformation(left, bottom, 0, 1, entry.Red, entry.Green, entry.Blue, entry.Alpha),
						new GUIVertexRenderInformation(right, bottom, 1, 1, entry.Red, entry.Green, entry.Blue, entry.Alpha),
						new GUIVertexRenderInformation(left, glyphTop, 0, 0, entry.Red, entry.Green, entry.Blue, entry.Alpha),
						new GUIVertexRenderInformation(right, glyphTop, 1, 0, entry.Red, entry.Green, entry.Blue, entry.Alpha));
					// The glyph's pixel rectangle in its font page is divided by the page size to
					// give UVs from 0 to 1.
					AddSprite(fontTextures[glyph.Page], rect,
						glyph.X / FontMapping.FontMapWidth, glyph.Y / FontMapping.FontMapHeight,
						glyph.Width / FontMapping.FontMapWidth, glyph.Height / FontMapping.FontMapHeight, false);
					// The pen moves by the same advance used when measuring line.Width, so
					// alignment matches what is drawn.
					x += glyph.Width * entry.Size - 2 * padding;
				}

				// Lines are spaced by the font's line height times the entry's LineHeight.
				top -= entry.LineHeight * fontMapping.LineHeight;
			}
		}

		/// <summary>
		/// スプライトを1つ頂点に加える。テクスチャが変わるか一杯になれば、それまでの分を描く。
		/// </summary>
		private void AddSprite(object texture, GUIRectRenderInformation rect, float sourceU, float sourceV, float sourceWidth, float sourceHeight, bool rotated)
		{
			// A batch is flushed when the texture changes or when it reaches 1024 sprites. This
			// keeps draw order intact, but sprites that alternate between textures cost one
			// DrawSprite call each.
			if (batchCount > 0 && (texture != batchTexture || batchCount == MaximumSpriteCount))
			{
				Flush();
			}

			batchTexture = texture;
			// The sprite is written at offset batchCount × 48 floats.
			rect.CopyIntoArray(Vertices, batchCount * SpriteElementCount, sourceU, sourceV, sourceWidth, sourceHeight, rotated);
			batchCount++;
		}

		private void Flush()
		{
			// An empty batch makes no DrawSprite call.
			if (batchCount > 0)
			{
				DrawSprite(batchTexture, batchCount);
				batchCount = 0;
			}
		}
	}
}
