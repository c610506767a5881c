/*
 * Runs the Patch routine on a fresh temporary folder for each test, then checks both the result it
 * reports and that the folder is unchanged afterwards. Each test instance makes its own uniquely
 * named folder in the constructor and deletes it recursively in Dispose, so tests never share
 * files.
 */
using System;
using System.IO;
using System.Threading;
using Mikostory2.Patch;
using Xunit;

namespace Mikostory2.Patch.Tests
{
    /// <summary>
    /// Runs Patch on a temporary game folder up to its result.
    /// </summary>
    public class PatchTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "mikostory2-patch-" + Guid.NewGuid().ToString("N"));

        public PatchTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        private PatchResult Run()
        {
            var patch = new Mikostory2.Patch.Patch();
            patch.Start(dir);
            var result = patch.Finish();
            // Start only begins the work, so Finish is polled up to 100 more times, 50 ms apart
            // (about five seconds). After that, StillRunning itself is returned and will not equal
            // the expected result.
            for (var i = 0; result == PatchResult.StillRunning && i < 100; i++)
            {
                Thread.Sleep(50);
                result = patch.Finish();
            }
            return result;
        }

        [Fact]
        public void ExeFailingTheCheckIsLeftUntouched()
        {
            File.WriteAllText(Path.Combine(dir, "mikostory2.exe"), "not the game");
            File.WriteAllText(Path.Combine(dir, "mikostory2-win32.dat"), "not the data");

            Assert.Equal(PatchResult.VerificationFailed, Run());
            Assert.Equal("not the game", File.ReadAllText(Path.Combine(dir, "mikostory2.exe")));
            Assert.Equal("not the data", File.ReadAllText(Path.Combine(dir, "mikostory2-win32.dat")));
            // Exactly two entries means nothing was added to the folder besides the two files
            // written above.
            Assert.Equal(2, Directory.GetFileSystemEntries(dir).Length);
        }

        [Fact]
        public void FolderWithoutExeEndsInErrorAndIsLeftAsItWas()
        {
            File.WriteAllText(Path.Combine(dir, "mikostory2-win32.dat"), "not the data");

            Assert.Equal(PatchResult.Error, Run());
            Assert.Equal("not the data", File.ReadAllText(Path.Combine(dir, "mikostory2-win32.dat")));
            // With no exe present, the single data file must also be the only entry left in the
            // folder.
            Assert.Single(Directory.GetFileSystemEntries(dir));
        }
    }
}
