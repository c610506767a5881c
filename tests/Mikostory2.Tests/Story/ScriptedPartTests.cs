/*
 * Runs ScriptedPart scripts by passing the script text straight to its private RunScriptText
 * through reflection. Each test instance points SaveDataLibrary at its own new temporary folder.
 * The nested TestPart writes Note arguments and each OnNextPart call into Log, so the tests can
 * read which lines ran and in what order. A Hold line stores a callback that the test calls itself
 * to let the script go on. The tests cover running line by line, skipping a script that was
 * already cleared, and the error thrown for a bad line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Mikostory2.Data;
using Mikostory2.GameObjects.Parts;
using Mikostory2.GameObjects.Stages;
using Mikostory2.Tasks.Game;
using Xunit;

namespace Mikostory2.Tests
{
    /// <summary>
    /// ScriptedPart のスクリプト（script/*.s の行形式）を、読み込み済みの本文から一行ずつ走らせる。
    /// 本文の読み込みは Game の更新が要るので、読み込んだ後の私的な入口を呼ぶ。
    /// </summary>
    [Collection("SaveDataLibrary")]
    public class ScriptedPartTests : IDisposable
    {
        /// <summary>
        /// A new Guid in the folder name keeps each instance's save files apart, and the Collection
        /// attribute stops these classes from sharing the static SaveDataLibrary at the same time.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "mikostory2-story-" + Guid.NewGuid().ToString("N"));
        private readonly GameTask task = new GameTask(typeof(Part_01_01));
        private readonly TestPart part;

        public ScriptedPartTests()
        {
            // The path is set before Initialize so the library works in the empty folder, where
            // ClearedScripts does not yet hold script/test.s.
            SaveDataLibrary.StoragePath = dir;
            SaveDataLibrary.Initialize();
            part = new TestPart(task);
        }

        public void Dispose()
        {
            // The delete is recursive, so it also removes the save files the tests wrote.
            Directory.Delete(dir, true);
        }

        private class TestPart : ScriptedPart
        {
            public readonly List<string> Log = new List<string>();
            public Action Held;

            public TestPart(GameTask task) : base(task, StageType.School, StageTime.Day)
            {
                // 操作に戻る時の元戻しはステージが要るので止める
                SupressResetWorld = true;
            }

            protected override void ConfigurePart() { }
            protected override void BeginPart() { }
            protected override void OnNextPart() { Log.Add("next"); }

            public void Note(string text) { Log.Add(text); }
            public void Hold(Action done) { Held = done; }

            public void Run(string text)
            {
                try
                {
                    // The path argument is the one that shows up in error messages and in
                    // ClearedScripts.
                    typeof(ScriptedPart).GetMethod("RunScriptText", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(this, new object[] { "script/test.s", text, false });
                }
                catch (TargetInvocationException e)
                {
                    // MethodInfo.Invoke wraps exceptions in TargetInvocationException, so the
                    // inner one is rethrown for Assert.Throws<InvalidDataException> to see its
                    // real type.
                    throw e.InnerException;
                }
            }
        }

        [Fact]
        public void Script_RunsLineByLine_WaitsOnNext_AndEndsWithOnNextPart()
        {
            // The text mixes \r\n and \n line endings and has a # line and a blank line, and only
            // the real lines must run.
            part.Run("# opening\r\nsanae AutoHeadEnabled true\n\npart Note first\npart Hold next\npart Note second\n");

            Assert.True(task.Sanae.AutoHeadEnabled);
            // The run stops at Hold, so second has not run yet.
            Assert.Equal(new[] { "first" }, part.Log);

            part.Held();
            part.Held();

            Assert.Equal(new[] { "first", "second", "next" }, part.Log);
            // Once the script has finished, its path is recorded as cleared.
            Assert.Contains("script/test.s", SaveDataLibrary.CurrentSystemData.ClearedScripts);
        }

        [Fact]
        public void Script_OnlyOnceCleared_CanBeSkipped_ToItsEnd()
        {
            part.Run("part Hold next\npart Note late");
            // On its first run the script has never been cleared, so it cannot be skipped.
            Assert.False(part.CanSkip());
            part.Held();

            part.Run("part Hold next\npart Note late");
            Assert.True(part.CanSkip());
            part.SkipPart();
            part.Held();

            // late appears only once, so the skipped second run never reached its Note line.
            Assert.Equal(new[] { "late", "next", "next" }, part.Log);
            Assert.False(part.CanSkip());
        }

        [Theory]
        [InlineData("part Note a\nnobody Note b", ":2:")]
        [InlineData("part Note a\n\npart Missing b", ":3:")]
        [InlineData("part Note a\npart Hold 1.5", ":2:")]
        [InlineData("part Note", ":1:")]
        public void BadLine_StopsTheScriptBeforeAnyLineRuns(string text, string line)
        {
            // The cases cover an unknown target, an unknown method, an argument that Hold cannot
            // take, and a missing argument, and the blank line still counts in the line number.
            var e = Assert.Throws<InvalidDataException>(() => part.Run(text));

            Assert.Contains("script/test.s" + line, e.Message);
            // An empty log shows the whole script is checked before its first line runs.
            Assert.Empty(part.Log);
        }
    }
}
