/*
 * Checks three behaviours of the graphics layer using NullGraphicsProvider: renderers draw in
 * ascending Priority, curtain colours given as 0 to 255 become floats from 0 to 1, and
 * Camera.Direction follows from the camera position alone.
 */
using System.Collections.Generic;
using Mirai.Common.Graphics;
using Mirai.Win32.Graphics;
using Xunit;

namespace Mikostory2.Tests
{
    /// <summary>
    /// GraphicsProvider の描画順、カーテンの色、カメラの向きを確かめる。
    /// </summary>
    public class RendererTests
    {
        /// <summary>
        /// Appends its Priority to a shared list each time it is drawn, so the list shows the
        /// drawing order.
        /// </summary>
        private class RecordingRenderer : Renderer
        {
            private List<int> order;

            public RecordingRenderer(GraphicsProvider graphicsProvider, List<int> order, int priority) : base(graphicsProvider)
            {
                this.order = order;
                Priority = priority;
            }

            public override void Render(float realWidth, float realHeight)
            {
                order.Add(Priority);
            }
        }

        [Fact]
        public void Update_RendersInAscendingPriority()
        {
            var provider = new NullGraphicsProvider(640, 480);
            var order = new List<int>();
            foreach (int priority in new[] { 301, 5, 1001, 3 })
            {
                provider.AddRenderer(new RecordingRenderer(provider, order, priority));
            }

            provider.Update();

            // Renderers were added in the order 301, 5, 1001, 3; drawing sorts them by priority.
            Assert.Equal(new[] { 3, 5, 301, 1001 }, order);
        }

        [Fact]
        public void SetColor255_ScalesToOneAndIsOpaqueWithoutAlpha()
        {
            var curtain = new NullGraphicsProvider(640, 480).CreateCurtainRenderer();

            curtain.SetColor255(255, 51, 0);
            // Each channel is divided by 255, so 51 gives 0.2. With no alpha argument, A is 1.
            Assert.Equal(new[] { 1f, 0.2f, 0f, 1f }, new[] { curtain.R, curtain.G, curtain.B, curtain.A });
            curtain.SetColor255(99, 106, 137, 0);
            Assert.Equal(0f, curtain.A);
        }

        [Theory]
        [InlineData(0, 10, 0f)]         // -Z を向く: 画面の右は +X
        [InlineData(-10, 0, -1.5707964f)] // +X を向く: 画面の右は +Z (角度 0 - (-90°) = 90°)
        public void Direction_IsTheGroundAngleOfTheScreenRight(float x, float z, float expected)
        {
            // Only the camera position is set; Direction is computed from it. The second expected
            // value is -π/2 as a float.
            var camera = new Camera { PositionX = x, PositionY = 5, PositionZ = z };

            Assert.Equal(expected, camera.Direction, 5);
        }
    }
}
