/*
 * Opens the build's placeholder archive through Win32ResourceProvider and loads one resource of
 * each type, checking that each comes back as its parsed object. The constructor moves the working
 * folder to the test output folder and initializes the provider with a Game that uses null
 * graphics. Load queues one request and then polls the provider until it is ready. The
 * CollectionDefinition here also defines the collection that JobTests joins, so the two classes
 * never run in parallel.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using Mirai.Common.Data;
using Mirai.Common.Graphics;
using Mirai.Common.GUI;
using Mirai.Common.Resources;
using Mirai.Common.System;
using Mirai.Win32.Audio;
using Mirai.Win32.Graphics;
using Mirai.Win32.Resources;
using Xunit;

namespace Mikostory2.Tests
{
    /// <summary>
    /// ビルドが作る仮データのアーカイブを、作業フォルダを移して Win32ResourceProvider で開き、種類ごとに一つずつ読む。
    /// 作業フォルダはプロセス全体のものなので、ほかのテストと並行しない。
    /// </summary>
    [CollectionDefinition("Archive", DisableParallelization = true)]
    [Collection("Archive")]
    public class ArchiveTests : IDisposable
    {
        /// <summary>
        /// Restored in Dispose because the working folder is process-wide.
        /// </summary>
        private readonly string previousDirectory = Environment.CurrentDirectory;
        private readonly Win32ResourceProvider provider;

        public ArchiveTests()
        {
            // Set before the provider is created, so it opens the archive from the test output
            // folder.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            provider = new Win32ResourceProvider();
            var game = new Game(Platform.Win32) { GraphicsProvider = new NullGraphicsProvider(1280, 720), AudioProvider = new XAudio2AudioProvider() };
            // Initialize is non-public on MiraiProvider, so it is called by reflection with the
            // Game. With NullGraphicsProvider, textures load as NullTexture.
            typeof(MiraiProvider).GetMethod("Initialize", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(Game) }, null).Invoke(provider, new object[] { game });
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = previousDirectory;
        }

        /// <summary>
        /// Adds one request, then calls Update every 5 ms until Ready or until 5 seconds pass. The
        /// indexer is read either way, even after a timeout.
        /// </summary>
        private object Load(string name, ResourceType type)
        {
            provider.AddRequest(new ResourceRequest(name, type, false, null));
            var watch = Stopwatch.StartNew();
            while (!provider.Ready && watch.ElapsedMilliseconds < 5000)
            {
                Thread.Sleep(5);
                provider.Update();
            }
            return provider[name];
        }

        [Fact]
        public void EachKind_LoadsAsItsParsedObject()
        {
            Assert.Equal("gui/gui.tex", ((TextureAtlas)Load("gui/gui.ta", ResourceType.Atlas)).TextureFile);
            var gui = (GUIFile)Load("gui/title_gui_center.gui", ResourceType.GUI);
            Assert.IsType<GUIItemSprite>(gui.CreateHierarchy()["root/controls/start/node_en"]);
            Assert.IsType<NullTexture>(Load("gui/gui.tex", ResourceType.Texture));
            Assert.True(((FontMapping)Load("font/gothic_m.fnm", ResourceType.FontMapping)).Entries.ContainsKey('A'));
            // Subtitle entries are keyed by id, and in this archive the first text equals its id.
            Assert.Equal("01-01-001-K", ((Subtitles)Load("subtitle/game_en.st", ResourceType.Subtitles)).Entries["01-01-001-K"][0].Text);
            Assert.Contains("calf_left", ((Skeleton)Load("character/character.ks", ResourceType.Skeleton)).AllNodes.Keys);
            Assert.Equal("kaede", ((RenderingModel)Load("character/kaede_upper.km", ResourceType.SkeletonModel)).BaseModel.TextureFile);
            Assert.Equal("dormitory_komono", ((RenderingModel)Load("stage/Dormitory_komono_TV.sm", ResourceType.StaticModel)).BaseModel.TextureFile);
            Assert.Equal(2, ((Motion)Load("character/idle.ka", ResourceType.Motion)).FrameCount);
            Assert.NotEmpty(((PCMAudioData)Load("sfx/menu_ok.sfx", ResourceType.SFX)).PCMData);
            Assert.IsType<PCMAudioData>(Load("bgm/bgm_title.bgm", ResourceType.BGM));
            Assert.StartsWith("# script/02-06.s (placeholder)", (string)Load("script/02-06.s", ResourceType.Text));
        }

        [Fact]
        public void NameMissingFromArchive_ThrowsFromAddRequest()
        {
            // A name absent from the archive fails inside AddRequest itself, before any Update.
            Assert.Throws<KeyNotFoundException>(() => provider.AddRequest(new ResourceRequest("gui/none.gui", ResourceType.GUI, false, null)));
        }
    }
}
