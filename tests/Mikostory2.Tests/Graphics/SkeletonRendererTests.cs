/*
 * Builds a two-node skeleton and short motions in memory and renders them with a SkeletonRenderer
 * from NullGraphicsProvider at chosen times. Each test reads a node's x offset from
 * ResultTransform.M14 to check interpolation, looping, playing once and blending. The last test
 * checks that projecting to the screen and unprojecting back round-trip through a Camera.
 */
using System;
using System.IO;
using Mirai.Common.Data;
using Mirai.Common.Graphics;
using Mirai.Common.Util;
using Mirai.Win32.Graphics;
using Xunit;

namespace Mikostory2.Tests
{
    /// <summary>
    /// SkeletonRenderer のモーション再生 (時刻・ループ・終了・ブレンド) と、カメラを通した投影と逆投影を確かめる。
    /// </summary>
    public class SkeletonRendererTests
    {
        /// <summary>
        /// Disposing the writer closes the stream, but ToArray still works on it; the copy is
        /// returned at position 0.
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

        // 平行移動の行列 (列ベクトルの並び: 16 値の 3 番目が x、7 番目が y)。
        private static void Translation(BinaryWriter w, float x, float y)
        {
            for (int i = 0; i < 16; i++)
            {
                // Indexes 3 and 7 take the offset, and indexes 0, 5, 10 and 15 form the diagonal,
                // set to 1.
                w.Write(i == 3 ? x : i == 7 ? y : i % 5 == 0 ? 1f : 0f);
            }
        }

        // hips の子に 1 上の head。
        private static SkeletonRenderer Renderer()
        {
            var skeleton = new Skeleton(Make(w =>
            {
                w.Write(1);
                w.Write("hips"); Translation(w, 0, 0); w.Write(1);
                    w.Write("head"); Translation(w, 0, 1); w.Write(0);
                w.Write(0);
            }));
            return new NullGraphicsProvider(1280, 720).CreateSkeletonRenderer(skeleton);
        }

        // 10 fps・2 フレームの hips のモーション (1 周 0.2 秒)。
        private static Motion Motion(float x0, float x1)
        {
            return new Motion(Make(w =>
            {
                w.Write(10f); w.Write(2); w.Write(1);
                w.Write("hips"); Translation(w, x0, 0); Translation(w, x1, 0);
            }));
        }

        /// <summary>
        /// Sets the time and renders, so node transforms are recomputed for that time. Returns the
        /// x translation of hips.
        /// </summary>
        private static float HipsX(SkeletonRenderer renderer, float time)
        {
            renderer.Time = time;
            renderer.Render(1280, 720);
            return renderer.SkeletonNodes["hips"].ResultTransform.M14;
        }

        [Fact]
        public void Render_PosesNodesAtTheMotionTime()
        {
            var renderer = Renderer();
            renderer.SetMotion(Motion(0, 2), 0);

            // 0.05 s at 10 fps is frame 0.5, halfway from x 0 to x 2, which gives 1.
            Assert.Equal(1f, HipsX(renderer, 0.05f), 4);    // フレーム 0.5
            // 子は親の変形に続く。
            Assert.Equal(1f, renderer.SkeletonNodes["head"].ResultTransform.M14, 4);
            Assert.Equal(1f, renderer.SkeletonNodes["head"].ResultTransform.M24, 4);
        }

        [Fact]
        public void Loop_WrapsTheMotion()
        {
            var renderer = Renderer();
            renderer.SetMotion(Motion(0, 2), 0);

            // 0.25 s wraps to 0.05 s in the 0.2 s loop. NormalizedTime counts the loop, and 0.05 /
            // 0.2 gives 0.25.
            Assert.Equal(1f, HipsX(renderer, 0.25f), 4);    // 1 周 0.2 秒の後のフレーム 0.5
            Assert.Equal(0.25f, renderer.NormalizedTime, 4);
            Assert.False(renderer.Finished);
        }

        [Fact]
        public void PlayOnce_HoldsTheLastFrameAndFinishes()
        {
            var renderer = Renderer();
            // The third argument makes the motion play once instead of looping.
            renderer.SetMotion(Motion(0, 2), 0, true);

            HipsX(renderer, 0.1f);
            Assert.False(renderer.Finished);
            // Past the end, the pose holds the last frame's x of 2, and NormalizedTime stops at 1.
            Assert.Equal(2f, HipsX(renderer, 0.25f), 4);
            Assert.True(renderer.Finished);
            Assert.Equal(1f, renderer.NormalizedTime);
        }

        [Fact]
        public void SetMotion_BlendsFromThePreviousPose()
        {
            var renderer = Renderer();
            renderer.SetMotion(Motion(2, 2), 0);
            HipsX(renderer, 0);

            // Switching with a blend time of 0.4 starts from the pose held at x 2.
            renderer.SetMotion(Motion(0, 0), 0.4f);

            // After 0.1 of 0.4 s the result is 2 - 2 × 1/4 = 1.5; at 0.4 s the new pose x 0 has
            // fully taken over.
            Assert.Equal(1.5f, HipsX(renderer, 0.1f), 4);   // 0.4 秒のうち 1/4
            Assert.Equal(0f, HipsX(renderer, 0.4f), 4);
        }

        [Fact]
        public void ProjectPosition_AndUnprojectPointAtPlanes_RoundTrip()
        {
            var renderer = Renderer();
            renderer.Camera = new Camera { PositionX = 0, PositionY = 10, PositionZ = 10 };
            renderer.PositionX = 1;
            renderer.PositionZ = -2;

            // 注視点は画面の中央 (ピクセル、左上が原点)。
            PointF center = renderer.ProjectPosition(1280, 720, 0, 0, 0);
            Assert.Equal(640f, center.X, 2);
            Assert.Equal(360f, center.Y, 2);

            // A higher point shows higher on screen, so its pixel Y is smaller.
            PointF feet = renderer.ProjectPosition(1280, 720, 0);
            PointF head = renderer.ProjectPosition(1280, 720, 1.5f);
            Assert.True(head.Y < feet.Y);
            // Returns one point per plane height given. Unprojecting the feet point on the
            // height-0 plane gives back the renderer position (1, -2), with world X and Z in the
            // point's X and Y.
            PointF[] ground = renderer.UnprojectPointAtPlanes(feet, 1280, 720, 0, 1.5f);
            Assert.Equal(1f, ground[0].X, 3);
            Assert.Equal(-2f, ground[0].Y, 3);
            // The head point, unprojected on its own plane at height 1.5, also lands on (1, -2).
            PointF above = renderer.UnprojectPointAtPlanes(head, 1280, 720, 1.5f)[0];
            Assert.Equal(1f, above.X, 3);
            Assert.Equal(-2f, above.Y, 3);
        }
    }
}
