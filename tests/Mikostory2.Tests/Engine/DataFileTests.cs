/*
 * Writes small files in memory with BinaryWriter in the layout each Common/Data reader expects,
 * then loads them and checks chosen fields. Strings go through BinaryWriter.Write(string), which
 * writes a length prefix and then UTF-8 bytes. Float runs come from Floats, so each value is the
 * run's start plus its position, and the expected numbers in the asserts come from counting
 * offsets. The indentation of the writes shows which nodes are children of which.
 */
using System;
using System.IO;
using System.Linq;
using Mirai.Common.Data;
using Mirai.Common.GUI;
using Xunit;

namespace Mikostory2.Tests
{
    /// <summary>
    /// Common/Data の読み込み器が、BinaryWriter で書いた各形式のデータを正しく読むことを確かめる。
    /// </summary>
    public class DataFileTests
    {
        /// <summary>
        /// Disposing the writer also closes the stream. Its bytes are therefore copied with
        /// ToArray, which still works on a closed MemoryStream, into a new readable stream
        /// positioned at 0.
        /// </summary>
        private static MemoryStream Make(Action<BinaryWriter> write)
        {
            var stream = new MemoryStream();
            using (var writer = new BinaryWriter(stream))
            {
                write(writer);
            }
            return new MemoryStream(stream.ToArray());
        }

        private static void Floats(BinaryWriter w, float first, int count)
        {
            // Writes first, first + 1, …, first + count − 1; with first = 0.5 and count 4 that is
            // 0.5, 1.5, 2.5, 3.5.
            for (int i = 0; i < count; i++) w.Write(first + i);
        }

        [Fact]
        public void TextureAtlas_ReadsEntriesSharingTheTextureFile()
        {
            var atlas = new TextureAtlas(Make(w =>
            {
                // The layout is the texture file name, an entry count, then for each entry a name,
                // a rotated flag and four floats read as U, V, Width and Height. Every entry gets
                // the one texture file.
                w.Write("gui/atlas0.tex");
                w.Write(2);
                w.Write("button"); w.Write(false); Floats(w, 0.1f, 4);
                w.Write("ボタン"); w.Write(true); Floats(w, 0.5f, 4);
            }));

            var e = atlas.Entries["ボタン"];
            Assert.Equal(2, atlas.Entries.Count);
            Assert.Equal("gui/atlas0.tex", e.TextureFile);
            Assert.True(e.Rotated);
            Assert.Equal(new[] { 0.5f, 1.5f, 2.5f, 3.5f }, new[] { e.U, e.V, e.Width, e.Height });
            Assert.False(atlas.Entries["button"].Rotated);
        }

        [Fact]
        public void GUIFile_ReadsAnchorsFramesAndEveryNodeType()
        {
            var gui = new GUIFile(Make(w =>
            {
                // Two anchor bytes (landscape, then portrait) and a short frame count come first.
                // Nodes then follow depth-first: name, type byte (0 single, 1 double, 2 sprite, 3
                // animation, per the casts below), data for that type, and a child count followed
                // by the children.
                w.Write((byte)1); w.Write((byte)3); w.Write((short)2);
                w.Write("root"); w.Write((byte)0); Floats(w, 0, 12); w.Write(2);
                    w.Write("double"); w.Write((byte)1); Floats(w, 100, 24); w.Write(1);
                        w.Write("sprite"); w.Write((byte)2); w.Write("spr"); w.Write(64f); w.Write(32f); Floats(w, 200, 14); w.Write(0);
                    w.Write("anim"); w.Write((byte)3); w.Write("ani"); w.Write(8f); w.Write(4f); Floats(w, 300, 76); w.Write(0);
            }));

            Assert.Equal(GUIAnchor.Left, gui.AnchorLandscape);
            Assert.Equal(GUIAnchor.Top, gui.AnchorPortrait);
            Assert.Equal(2, gui.FrameCount);
            var root = (GUIItemSingle)gui.RootNode;
            Assert.Equal("root", root.Name);
            // 一フレーム 6 値は M11, M21, M31, M12, M22, M32 の順。
            Assert.Equal(new[] { 6f, 7f, 8f, 9f, 10f, 11f }, new[] { root.Transform[1].M11, root.Transform[1].M21, root.Transform[1].M31, root.Transform[1].M12, root.Transform[1].M22, root.Transform[1].M32 });
            // The double node stores 12 values per frame, six landscape then six portrait. Frame 1
            // therefore starts at offset 12: landscape M11 is 100 + 12, and portrait M32, the
            // frame's last value, is 100 + 23.
            var dbl = (GUIItemDouble)root["double"];
            Assert.Equal(112f, dbl.LandscapeTransform[1].M11);
            Assert.Equal(123f, dbl.PortraitTransform[1].M32);
            // A sprite frame holds seven values, the six transform values and then A. Frame 1's
            // M11 is at offset 7 (207) and its A at offset 13 (213).
            var sprite = (GUIItemSprite)dbl["sprite"];
            Assert.Equal(new object[] { "spr", 64f, 32f, 213f, 207f }, new object[] { sprite.SpriteName, sprite.Width, sprite.Height, sprite.A[1], sprite.Transform[1].M11 });
            // An animation frame holds 38 values (76 / 2). Vertex0's X sits at offset 6 of frame
            // 1, 338 + 6 = 344, and Vertex3's A is the frame's last value, 338 + 37 = 375.
            var anim = (GUIItemAnimation)root["anim"];
            Assert.Equal("ani", anim.SpriteName);
            Assert.Equal(344f, anim.Vertex0[1].X);
            Assert.Equal(375f, anim.Vertex3[1].A);
            // Texture names are collected in node order: the sprite under the double node comes
            // before the animation.
            Assert.Equal(new[] { "spr", "ani" }, gui.RequiredTextures);
        }

        [Fact]
        public void FontMapping_ReadsGlyphs_PageCountAndLineHeight()
        {
            var font = new FontMapping(Make(w =>
            {
                // A padding byte and a glyph count come first. Each glyph then has its character,
                // a page byte, X and Y as ushort, and width and height as bytes.
                w.Write((byte)2); w.Write((ushort)2);
                w.Write((ushort)'あ'); w.Write((byte)0); w.Write((ushort)10); w.Write((ushort)20); w.Write((byte)24); w.Write((byte)30);
                w.Write((ushort)'A'); w.Write((byte)2); w.Write((ushort)1000); w.Write((ushort)40); w.Write((byte)12); w.Write((byte)28);
            }));

            var glyph = font.Entries['A'];
            Assert.Equal(2f, font.Padding);
            Assert.Equal(new[] { 2, 1000, 40, 12, 28 }, new[] { glyph.Page, glyph.X, glyph.Y, glyph.Width, glyph.Height });
            Assert.Equal(10, font.Entries['あ'].X);
            // Pages 0 and 2 give PageCount 3, one more than the highest page index rather than the
            // two distinct pages. LineHeight 30 equals the taller of the two glyphs.
            Assert.Equal(3, font.PageCount);
            Assert.Equal(30f, font.LineHeight);
        }

        [Fact]
        public void Subtitles_ReadsRowsPerVoice()
        {
            var subtitles = new Subtitles(Make(w =>
            {
                // A voice count comes first, then for each voice a name and a row count; each row
                // is a start, a duration and the text. End is derived as Start + Duration, 120 +
                // 45 = 165.
                w.Write(2);
                w.Write("voice01"); w.Write(2);
                w.Write(0); w.Write(60); w.Write("おはよう");
                w.Write(120); w.Write(45); w.Write("二行目");
                w.Write("voice02"); w.Write(0);
            }));

            var rows = subtitles.Entries["voice01"];
            Assert.Equal(2, rows.Length);
            Assert.Equal(new object[] { 120, 45, 165, "二行目" }, new object[] { rows[1].Start, rows[1].Duration, rows[1].End, rows[1].Text });
            Assert.Equal("おはよう", rows[0].Text);
            // A voice written with zero rows is still present, with an empty array rather than
            // missing.
            Assert.Empty(subtitles.Entries["voice02"]);
        }

        [Fact]
        public void Skeleton_ReadsNodesDepthFirst_AndModelNames()
        {
            var skeleton = new Skeleton(Make(w =>
            {
                // A count of top-level nodes comes first, then each node's name, 16 floats and
                // child count, with children following their parent. After the tree come a count
                // of model names and the names.
                w.Write(2);
                w.Write("hips"); Floats(w, 0, 16); w.Write(1);
                    w.Write("head"); Floats(w, 100, 16); w.Write(0);
                w.Write("prop"); Floats(w, 200, 16); w.Write(0);
                w.Write(2); w.Write("body.km"); w.Write("hair.km");
            }));

            Assert.Equal(new[] { "hips", "prop" }, skeleton.BaseNodes.Select(n => n.Name));
            // The child is reachable both through its parent and by name, and AllNodes holds
            // children as well as base nodes.
            Assert.Same(skeleton.AllNodes["head"], skeleton.BaseNodes[0].Children[0]);
            Assert.Equal(3, skeleton.AllNodes.Count);
            // 16 値は行優先 (M11, M12, …, M44)。
            Assert.Equal(101f, skeleton.AllNodes["head"].Transform.M12);
            Assert.Equal(215f, skeleton.AllNodes["prop"].Transform.M44);
            Assert.Equal(new[] { "body.km", "hair.km" }, skeleton.ModelNames);
        }

        [Fact]
        public void Motion_ReadsFramesPerNode()
        {
            var motion = new Motion(Make(w =>
            {
                // Framerate comes first, then two counts that are both 2 here, then for each node
                // a name and 16 floats per frame. Frame 1 begins at offset 16, so its M11 is 16
                // and the second node's last value is 100 + 31 = 131.
                w.Write(30f); w.Write(2); w.Write(2);
                w.Write("hips"); Floats(w, 0, 32);
                w.Write("head"); Floats(w, 100, 32);
            }));

            Assert.Equal(30f, motion.Framerate);
            Assert.Equal(2, motion.FrameCount);
            Assert.Equal(new[] { "hips", "head" }, motion.Samples.Select(s => s.NodeName));
            Assert.Equal(16f, motion.Samples[0].Samples[1].M11);
            Assert.Equal(0f, motion.Samples[0].Samples[0].M11);
            Assert.Equal(131f, motion.Samples[1].Samples[1].M44);
        }

        [Fact]
        public void Model_ReadsBonesAndPadsVertices()
        {
            var model = new Model(Make(w =>
            {
                // The order is the bind transform, a bone count with each bone's name and inverse
                // bind transform, two counts that are both 2 here, the vertices, four ambient then
                // four diffuse floats, and the texture file.
                Floats(w, 0, 16);
                w.Write(1); w.Write("hips"); Floats(w, 50, 16);
                w.Write(2); w.Write(2);
                for (int v = 0; v < 2; v++)
                {
                    Floats(w, v * 10, 8);      // 位置 3, 法線 3, UV 2
                    w.Write(3); w.Write(5);     // 影響インデックス
                    w.Write(0.25f); w.Write(0.75f);
                }
                Floats(w, 0.1f, 4); Floats(w, 0.2f, 4);
                w.Write("chara.tex");
            }));

            Assert.Equal(15f, model.BindTransform.M44);
            Assert.Equal("hips", model.Bones.Single().Name);
            Assert.Equal(51f, model.Bones[0].InverseBindTransform.M12);
            // Each vertex grows from 12 written values (8 floats, 2 indices, 2 weights) to 14
            // floats. The stride is therefore 14 × 4 = 56 bytes, and Skip(14) lands on the second
            // vertex.
            Assert.Equal(2, model.VertexCount);
            Assert.Equal(14, model.VertexSize);
            Assert.Equal(56, model.VertexStride);
            // 位置と法線は w = 1 で四つ目を埋め、インデックスは float で入る。
            Assert.Equal(new[] { 10f, 11f, 12f, 1f, 13f, 14f, 15f, 1f, 16f, 17f, 3f, 5f, 0.25f, 0.75f }, model.Vertices.Skip(14));
            // Ambient runs from 0.1 to 3.1 and diffuse from 0.2 to 3.2. The tolerance of five
            // places absorbs float rounding in 0.1f + i.
            Assert.Equal(1.1f, model.AmbientColor[1], 5);
            Assert.Equal(3.2f, model.DiffuseColor[3], 5);
            Assert.Equal("chara.tex", model.TextureFile);
        }
    }
}
