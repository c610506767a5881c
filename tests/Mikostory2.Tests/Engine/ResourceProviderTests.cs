/*
 * Exercises the request cycle of DirectResourceProvider over two text files written to a fresh
 * temporary folder. A request is marked Ready and called back only when Update runs, and the
 * indexer returns the loaded text or null. UpdateUntilReady is the only place Update is called, so
 * each test controls when completion can be seen.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Mirai.Common.Resources;
using Mirai.Win32.Resources;
using Xunit;

namespace Mikostory2.Tests
{
    /// <summary>
    /// ResourceProvider の要求・完了・コールバックと破棄を、一時フォルダの実ファイルを読む DirectResourceProvider で確かめる。
    /// Text 型は Game の描画・音声プロバイダを使わないので、Game なしで動く。
    /// </summary>
    public class ResourceProviderTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "mikostory2-res-" + Guid.NewGuid().ToString("N"));
        private readonly DirectResourceProvider provider;

        public ResourceProviderTests()
        {
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "a.txt"), "みこ A");
            File.WriteAllText(Path.Combine(dir, "b.txt"), "B");
            provider = new DirectResourceProvider(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        private void UpdateUntilReady()
        {
            // Polls Update every 5 ms until the provider reports Ready. It gives up with
            // TimeoutException after five seconds, so a load that never finishes fails the test
            // instead of hanging it.
            var watch = Stopwatch.StartNew();
            do
            {
                provider.Update();
                if (provider.Ready) return;
                Thread.Sleep(5);
            } while (watch.ElapsedMilliseconds < 5000);
            throw new TimeoutException();
        }

        [Fact]
        public void Request_IsReadyAndCalledBackOnlyAfterUpdate()
        {
            int calls = 0;
            var request = new ResourceRequest("a.txt", ResourceType.Text, false, () => calls++);

            provider.AddRequest(request);
            // The pause leaves time for the load to finish, so the asserts below show that nothing
            // is marked ready, called back or readable until Update runs.
            Thread.Sleep(50);

            Assert.False(provider.Ready);
            Assert.False(request.Ready);
            Assert.Equal(0, calls);
            Assert.Null(provider["a.txt"]);

            UpdateUntilReady();

            Assert.True(request.Ready);
            Assert.Equal(1, calls);
            Assert.Equal("みこ A", provider["a.txt"]);
        }

        [Fact]
        public void RequestsForPendingName_ShareOneLoad_AndEachIsCalledBackOnce()
        {
            int first = 0, second = 0;
            var r1 = new ResourceRequest("a.txt", ResourceType.Text, false, () => first++);
            var r2 = new ResourceRequest("a.txt", ResourceType.Text, false, () => second++);

            provider.AddRequest(r1);
            provider.AddRequest(r2);
            // r1 is added a second time while its load is pending; the test expects this not to
            // produce a second callback.
            provider.AddRequest(r1);
            UpdateUntilReady();

            Assert.True(r1.Ready && r2.Ready);
            Assert.Equal(1, first);
            Assert.Equal(1, second);
        }

        [Fact]
        public void RequestForLoadedName_CompletesAtOnce()
        {
            // A request with a null callback is accepted.
            provider.AddRequest(new ResourceRequest("a.txt", ResourceType.Text, false, null));
            UpdateUntilReady();

            int calls = 0;
            var again = new ResourceRequest("a.txt", ResourceType.Text, false, () => calls++);
            // For a name already loaded, AddRequest completes the request and runs its callback at
            // once, without Update, and the provider stays Ready.
            provider.AddRequest(again);

            Assert.True(again.Ready);
            Assert.Equal(1, calls);
            Assert.True(provider.Ready);
        }

        [Fact]
        public void RequestWithChildren_IsReadyOnlyOnceChildrenAre()
        {
            var parent = new ResourceRequest("a.txt", ResourceType.Text, true, null);
            var child = new ResourceRequest("b.txt", ResourceType.Text, false, null);
            // The true argument goes with a request that has children. The parent's own file
            // loading is not enough, and the child is not requested automatically, so the parent
            // stays not Ready until the child is added and loaded.
            parent.ChildRequests.Add(child);

            provider.AddRequest(parent);
            UpdateUntilReady();
            Assert.False(parent.Ready);

            provider.AddRequest(child);
            UpdateUntilReady();
            Assert.True(parent.Ready);
        }

        [Fact]
        public void TrimUnused_DropsOnlyNamesNotKept_AndATrimmedNameLoadsAgain()
        {
            provider.AddRequest(new ResourceRequest("a.txt", ResourceType.Text, false, null));
            provider.AddRequest(new ResourceRequest("b.txt", ResourceType.Text, false, null));
            UpdateUntilReady();

            // Names in the list are kept and every other loaded name is dropped, so b.txt reads as
            // null afterwards.
            provider.TrimUnused(new[] { "a.txt" });

            Assert.Equal("みこ A", provider["a.txt"]);
            Assert.Null(provider["b.txt"]);

            var reload = new ResourceRequest("b.txt", ResourceType.Text, false, null);
            provider.AddRequest(reload);
            // A trimmed name is loaded again from the file instead of completing at once as a
            // loaded name would.
            Assert.False(reload.Ready);
            UpdateUntilReady();
            Assert.Equal("B", provider["b.txt"]);
        }

        [Fact]
        public void RequestForMissingFile_ThrowsFromAddRequest()
        {
            int calls = 0;
            var request = new ResourceRequest("none.txt", ResourceType.Text, false, () => calls++);

            // AddRequest reports the missing file immediately, and the request is left not Ready
            // with its callback never run.
            Assert.Throws<FileNotFoundException>(() => provider.AddRequest(request));
            Assert.False(request.Ready);
            Assert.Equal(0, calls);
        }
    }
}
