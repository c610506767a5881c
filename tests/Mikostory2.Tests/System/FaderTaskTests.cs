/*
 * Runs FaderTask frame by frame, where each UpdateFunction call is one frame. It uses a
 * TestGraphics that builds only a curtain renderer and throws for every other member, so any other
 * graphics use fails the test. The numbers assume 60 frames per second: a 0.5-second fade takes 30
 * frames and is halfway done after 15. In the second test, a FadeOut with no length is chained to
 * a 0.5-second FadeIn, and the 60 + 30 frames cover both.
 */
using System;
using Mikostory2.Tasks.System;
using Mirai.Common.Graphics;
using Mirai.Common.System;
using Xunit;

namespace Mikostory2.Tests
{
    /// <summary>
    /// FaderTask のフェードを一フレームずつ進め、不透明度・幕の A・完了の呼び出しを確かめる。
    /// </summary>
    public class FaderTaskTests
    {
        private readonly TestGraphics graphics = new TestGraphics();
        private readonly FaderTask fader = new FaderTask();

        public FaderTaskTests()
        {
            // The fader is initialized with a Game whose GraphicsProvider is TestGraphics, so the
            // fader's curtain can be read through graphics.Curtain.
            fader.Initialize(new Game(Platform.Win32) { GraphicsProvider = graphics });
            // This frame runs before any test, so the frame counts in the tests start after it.
            fader.UpdateFunction();
        }

        private void Frames(int count)
        {
            for (int i = 0; i < count; i++) fader.UpdateFunction();
        }

        [Fact]
        public void FadeOut_CoversTheScreenOverItsFramesAndCallsBackOnce()
        {
            int calls = 0;
            // The fade lasts 0.5 seconds, or 30 frames, so each frame adds 1/30 to the opacity.
            fader.FadeOut(0.5f, () => calls++);

            Frames(15);
            // After 15 of 30 frames the opacity is 0.5, checked to three decimals, and the
            // callback has not run yet.
            Assert.Equal(0.5f, fader.Opacity, 3);
            Assert.Equal(0, calls);

            Frames(15);
            // On frame 30 the opacity reaches exactly 1, the curtain's alpha matches it, and the
            // callback runs once.
            Assert.Equal(1f, fader.Opacity);
            Assert.Equal(1f, graphics.Curtain.A);
            Assert.Equal(1, calls);

            Frames(5);
            // Frames after the end do not call the callback again.
            Assert.Equal(1, calls);
        }

        [Fact]
        public void Callback_CanStartTheNextFade()
        {
            int fadedIn = 0;
            // FadeIn is started from inside FadeOut's completion callback, so the test shows a new
            // fade can begin from that callback.
            fader.FadeOut(() => fader.FadeIn(0.5f, () => fadedIn++));

            Frames(60 + 30);
            Assert.Equal(0f, fader.Opacity);
            Assert.Equal(1, fadedIn);
        }

        /// <summary>
        /// 幕だけを作る描画プロバイダ。
        /// </summary>
        private class TestGraphics : GraphicsProvider
        {
            public CurtainRenderer Curtain;

            public TestGraphics() : base(960, 544) { }

            private class TestCurtain : CurtainRenderer
            {
                public TestCurtain(GraphicsProvider graphics) : base(graphics) { }
                /// <summary>
                /// Render does nothing, so no drawing happens.
                /// </summary>
                public override void Render(float realWidth, float realHeight) { }
            }

            /// <summary>
            /// The curtain is kept in a field so the tests can read its alpha.
            /// </summary>
            public override CurtainRenderer CreateCurtainRenderer() => Curtain = new TestCurtain(this);
            /// <summary>
            /// Every other member throws NotSupportedException, so a call the fader should not make
            /// shows up as a test failure.
            /// </summary>
            protected override bool Prepare() => throw new NotSupportedException();
            protected override void BeginScene() => throw new NotSupportedException();
            protected override void EndScene() => throw new NotSupportedException();
            protected override bool HandleDrawException(Exception e) => throw new NotSupportedException();
            public override void Reset() => throw new NotSupportedException();
            public override object LoadTexture(object intermediateData) => throw new NotSupportedException();
            public override void UnloadTexture(object texture) => throw new NotSupportedException();
            public override RenderingModel LoadSkeletonModel(object intermediateData) => throw new NotSupportedException();
            public override RenderingModel LoadStaticModel(object intermediateData) => throw new NotSupportedException();
            public override void UnloadRenderingModel(object skeletonModel) => throw new NotSupportedException();
            public override SkeletonRenderer CreateSkeletonRenderer(object skeleton) => throw new NotSupportedException();
            public override StaticRenderer CreateStaticRenderer() => throw new NotSupportedException();
            public override EffectRenderer CreateEffectRenderer() => throw new NotSupportedException();
            public override GUIRenderer CreateGUIRenderer(object guiFile) => throw new NotSupportedException();
            public override GUIRenderer CreateTextRenderer(object fontMapping, params object[] fontTextures) => throw new NotSupportedException();
            public override ParticleRenderer CreateParticleRenderer(ParticleType type, object texture) => throw new NotSupportedException();
            public override SkyboxRenderer CreateSkyboxRenderer() => throw new NotSupportedException();
        }
    }
}
