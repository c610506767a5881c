/*
 * Builds small GUI and font files in memory with BinaryWriter and feeds them either to renderers
 * made by NullGraphicsProvider or to a subclass that records draw calls. The tests then check path
 * lookup in the hierarchy, hit tests in device pixels, frame choice from time, and where text
 * vertices land. Make and Translation write the binary pieces, and Button builds the one-button
 * layout that several tests share.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Mirai.Common.Data;
using Mirai.Common.Graphics;
using Mirai.Common.GUI;
using Mirai.Common.Util;
using Mirai.Win32.Graphics;
using Xunit;

namespace Mikostory2.Tests
{
    /// <summary>
    /// GUIRenderer の階層の参照、当たり判定、アニメーションのフレーム、文字の配置を確かめる。
    /// </summary>
    public class GUIRendererTests
    {
        /// <summary>
        /// Disposing the writer closes the stream, but ToArray still works on a closed
        /// MemoryStream. The copy starts at position 0, ready for the reader.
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

        // 一フレームの平行移動 (M11, M21, M31, M12, M22, M32)。
        private static void Translation(BinaryWriter w, float x, float y)
        {
            w.Write(1f); w.Write(0f); w.Write(x); w.Write(0f); w.Write(1f); w.Write(y);
        }

        // 横長は下端、縦長は中央に置く GUI: root/button (100, 50) の下に 200x100 のスプライト node。
        private static GUIRenderer Button(int deviceWidth, int deviceHeight)
        {
            var gui = new GUIFile(Make(w =>
            {
                w.Write((byte)4); w.Write((byte)0); w.Write((short)1);
                w.Write("root"); w.Write((byte)0); Translation(w, 0, 0); w.Write(1);
                    w.Write("button"); w.Write((byte)0); Translation(w, 100, 50); w.Write(1);
                        w.Write("node"); w.Write((byte)2); w.Write("spr"); w.Write(200f); w.Write(100f); Translation(w, 0, 0); w.Write(1f); w.Write(0);
            }));
            // The device size given here is the pixel space that IsHitTest measures in.
            return new NullGraphicsProvider(deviceWidth, deviceHeight).CreateGUIRenderer(gui);
        }

        [Fact]
        public void Hierarchy_FindsItemsByPath()
        {
            var renderer = Button(1280, 720);

            Assert.Equal("spr", ((GUIItemSprite)renderer.Hierarchy["root/button/node"]).SpriteName);
            // An unknown path throws rather than returning null.
            Assert.Throws<InvalidOperationException>(() => renderer.Hierarchy["root/missing"]);
        }

        [Theory]
        [InlineData(1280, 720, 740, 670, true)]     // 下端から 50-360 = -310 → 画面の y = 360+310
        [InlineData(1280, 720, 835, 625, true)]     // 矩形の角の内側
        [InlineData(1280, 720, 850, 670, false)]    // 右へ半幅 100 を越える
        [InlineData(1280, 720, 740, 610, false)]    // 上へ半高 50 を越える
        [InlineData(2560, 1440, 1480, 1340, true)]  // 倍の解像度では 1 単位 = 2 ピクセル
        public void IsHitTest_TakesDevicePixels(int deviceWidth, int deviceHeight, float x, float y, bool expected)
        {
            Assert.Equal(expected, Button(deviceWidth, deviceHeight).IsHitTest("root/button/node", x, y));
        }

        [Fact]
        public void Time_SelectsTheFrameAtThirtyPerSecond()
        {
            // node はフレーム 0 で中央、フレーム 1 で右へ 300。
            var gui = new GUIFile(Make(w =>
            {
                w.Write((byte)0); w.Write((byte)0); w.Write((short)2);
                w.Write("root"); w.Write((byte)0); Translation(w, 0, 0); Translation(w, 0, 0); w.Write(1);
                    w.Write("node"); w.Write((byte)2); w.Write("spr"); w.Write(100f); w.Write(100f);
                    Translation(w, 0, 0); w.Write(1f); Translation(w, 300, 0); w.Write(1f); w.Write(0);
            }));
            var renderer = new NullGraphicsProvider(1280, 720).CreateGUIRenderer(gui);

            // At frame 0 the 100x100 node covers the centre (640, 360). Setting Time to 1/30
            // selects frame 1, which shifts the node right by 300 to x 940, so the centre misses
            // and 940 hits.
            Assert.True(renderer.IsHitTest("root/node", 640, 360));
            renderer.Time = 1 / 30f;
            Assert.Equal(1, renderer.Frame);
            Assert.False(renderer.IsHitTest("root/node", 640, 360));
            Assert.True(renderer.IsHitTest("root/node", 940, 360));
            Assert.Equal(2, renderer.TotalFrames);
        }

        [Fact]
        public void Frame_SetsTimeAndReadsBackTheSameFrame()
        {
            var renderer = Button(1280, 720);

            renderer.Frame = 123;   // 123 / 30.0 * 30 は 122.99… になる
            Assert.Equal(123, renderer.Frame);
            // Time is 123 / 30 = 4.1, and reading Frame back must still give 123 despite the float
            // error.
            Assert.Equal(4.1f, renderer.Time, 5);
        }

        /// <summary>
        /// Records, for each DrawSprite call, the texture and the first count*48 vertex floats.
        /// Prepare does nothing so no device is needed, and the GUI file is null because only
        /// TextEntries are drawn.
        /// </summary>
        private class RecordingTextRenderer : GUIRenderer
        {
            public List<Tuple<object, float[]>> Draws = new List<Tuple<object, float[]>>();

            public RecordingTextRenderer(FontMapping mapping, params object[] textures) : base(null, mapping, textures) { }

            protected override void Prepare(float virtualWidth, float virtualHeight) { }

            protected override void DrawSprite(object texture, int count)
            {
                Draws.Add(Tuple.Create(texture, Vertices.Take(count * 48).ToArray()));
            }
        }

        [Fact]
        public void Render_LaysOutTextEntriesWithTheFontGlyphs()
        {
            // 余白 2 の文字 A (ページ 0, 20x30) と B (ページ 1, (100, 200) の 24x30)。
            var font = new FontMapping(Make(w =>
            {
                w.Write((byte)2); w.Write((ushort)2);
                w.Write((ushort)'A'); w.Write((byte)0); w.Write((ushort)0); w.Write((ushort)0); w.Write((byte)20); w.Write((byte)30);
                w.Write((ushort)'B'); w.Write((byte)1); w.Write((ushort)100); w.Write((ushort)200); w.Write((byte)24); w.Write((byte)30);
            }));
            object page0 = "page0", page1 = "page1";
            var renderer = new RecordingTextRenderer(font, page0, page1);
            var entry = new TextRenderingEntry("AB\r\nA", new PointF(10, 100), 0, TextRenderingAnchor.Left, TextRenderingAlign.Right);
            entry.Size = 0.5f;
            entry.Red = 0.25f;
            renderer.TextEntries.Add(entry);

            renderer.Render(1280, 720);

            // 送り幅は 0.5 倍の幅から余白 2x1: A 8, B 10。右揃えで 1 行目 "AB" は左端 (-640+10) の 18 左から始まる。
            Assert.Equal(new[] { page0, page1, page0 }, renderer.Draws.Select(d => d.Item1));
            var b = renderer.Draws[1].Item2;
            // 頂点 0 は左下 (x, y, u, v, r, …)、頂点 3 (16 番目から) は右上。字の枠は余白 1 だけはみ出す。
            Assert.Equal(new[] { -641f, 86f, 100 / 1024f, 230 / 1024f, 0.25f }, b.Take(5));
            Assert.Equal(new[] { -629f, 101f, 124 / 1024f, 200 / 1024f }, b.Skip(16).Take(4));
            // 2 行目はフォントの行の高さ 30 だけ下。
            Assert.Equal(new[] { -639f, 56f }, renderer.Draws[2].Item2.Take(2));
        }
    }
}
