/*
 * Runs GameTask's characters and stages with no drawing and no real files. A NullGraphicsProvider
 * draws nothing, and MadeResources builds empty data from each file's extension. The constructor
 * puts its own StageTask and CameraTask into GameTask's private fields and takes Game's private
 * newTasks list through reflection. Enter builds the needed resources and moves into a stage.
 * Frames steps the world part of the manual frame, and RunTasks stands in for Game's loop over the
 * unnamed tasks the stage code adds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Mikostory2.GameObjects.Characters;
using Mikostory2.GameObjects.Parts;
using Mikostory2.GameObjects.Stages;
using Mikostory2.Tasks.Game;
using Mirai.Common.Data;
using Mirai.Common.Graphics;
using Mirai.Common.Resources;
using Mirai.Common.System;
using Mirai.Win32.Graphics;

namespace Mikostory2.Tests
{
    /// <summary>
    /// 描画しない NullGraphicsProvider と、名前から中身の無いデータを作る資源で、GameTask のキャラクターとステージを動かす。
    /// GameTask.Initialize（メニューなどの GUI が要る）の代わりに StageTask と CameraTask だけを置き、
    /// 手動操作の一フレーム (GameTask.UpdateManual の世界の部分) を手で進める。音は切る。
    /// </summary>
    internal class TestWorld
    {
        public readonly GameTask Task = new GameTask(typeof(Part_01_01));
        private readonly Game game = new Game(Platform.Win32);
        private readonly MadeResources resources = new MadeResources();
        private readonly StageTask stageTask = new StageTask();
        private readonly CameraTask cameraTask = new CameraTask();
        /// <summary>
        /// This is Game's own newTasks list, so tasks the stage code adds land here.
        /// </summary>
        private readonly List<BaseTask> added;
        private readonly List<BaseTask> running = new List<BaseTask>();

        public TestWorld()
        {
            game.GraphicsProvider = new NullGraphicsProvider(1280, 720);
            game.ResourceProvider = resources;
            Task.Initialize(game);
            // Sound is turned off, since MadeResources never makes sound resources.
            Task.SoundsEnabled = false;
            stageTask.Initialize(game);
            // GameTask's stage calls then reach this StageTask instead of one built by the full
            // GameTask setup.
            typeof(GameTask).GetField("stageTask", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Task, stageTask);
            typeof(GameTask).GetField("cameraTask", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Task, cameraTask);
            added = (List<BaseTask>)typeof(Game).GetField("newTasks", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(game);
        }

        /// <summary>
        /// 資源を用意してから StageTask でステージに入る（キャラクターとステージの CreateObjects / ResetObjects）。
        /// </summary>
        public void Enter(Stage stage, StageTime time, params Character[] characters)
        {
            stage.Time = time;
            // Only the files the stage and characters ask for are made, before SetCurrentStage
            // builds objects from them.
            resources.Make(stage.GetRequiredResources().Concat(characters.SelectMany(c => c.GetRequiredResources())));
            // The completion callback is empty, and RunTasks then gives any tasks added while
            // entering one pass.
            stageTask.SetCurrentStage(stage, time, characters, () => { });
            RunTasks();
        }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                // The steps follow the world part of GameTask.UpdateManual in order, and Kaede's
                // head direction is not updated here.
                cameraTask.UpdateCamera();
                foreach (Character character in Task.Characters) character.Update();
                stageTask.UpdateCommon();
                foreach (Character character in Task.Characters.Where(c => c != Task.Kaede)) character.UpdateHeadDirection();
                stageTask.UpdateManual();
                RunTasks();
            }
        }

        /// <summary>
        /// Game の代わりに、足された無名タスク（扉の開閉、待ちなど）を一回ずつ進める。
        /// </summary>
        private void RunTasks()
        {
            // Moving the new tasks into running and clearing the list means each task is picked up
            // once. Tasks added during this pass wait in added until the next call.
            running.AddRange(added);
            added.Clear();
            foreach (BaseTask task in running.ToArray()) task.UpdateFunction();
            // A task whose UpdateFunction is null has finished and is dropped.
            running.RemoveAll(task => task.UpdateFunction == null);
        }

        /// <summary>
        /// 拡張子から、節だけのスケルトン、一コマのモーション、頂点の無いモデル、空のテクスチャを作る。音は作らない。
        /// </summary>
        private class MadeResources : ResourceProvider
        {
            /// <summary>
            /// Every made skeleton has exactly these eight nodes, each with an identity matrix.
            /// </summary>
            private static readonly string[] Nodes = { "Spine", "head", "hand_left", "hand_right", "calf_left", "calf_right", "thigh_left", "thigh_right" };

            public void Make(IEnumerable<string> names)
            {
                // Only these extensions get data, so no other request is made. Every request uses
                // ResourceType.Text, which BeginLoad ignores.
                foreach (string name in names.Where(n => new[] { ".ks", ".ka", ".km", ".sm", ".tex" }.Contains(Path.GetExtension(n))))
                {
                    AddRequest(new ResourceRequest(name, ResourceType.Text, false, null));
                }
                Update();
            }

            protected override void BeginLoad(ResourceEntry entry)
            {
                // The data is built from the extension alone and the entry is marked finished
                // right away, with no file read.
                entry.IntermediateData = Data(Path.GetExtension(entry.Name));
                FinishedLoading(entry);
            }

            private static object Data(string extension)
            {
                switch (extension)
                {
                    case ".ks":
                        // The skeleton is written as the node count, then for each node its name,
                        // an identity matrix and the int 0, then a final int 0.
                        return new Skeleton(Bytes(w =>
                        {
                            w.Write(Nodes.Length);
                            foreach (string node in Nodes) { w.Write(node); Identity(w); w.Write(0); }
                            w.Write(0);
                        }));
                    case ".ka":
                        return new Motion(Bytes(w => { w.Write(30f); w.Write(1); w.Write(0); }));
                    case ".tex":
                        return new NullTexture(0);
                    // .km, .sm and any other extension that reaches here become a model with no
                    // bones and no vertices.
                    default:
                        return new RenderingModel(new Model(Bytes(w =>
                        {
                            Identity(w);
                            w.Write(0); w.Write(0); w.Write(0);     // 骨、影響数、頂点数
                            for (int i = 0; i < 8; i++) w.Write(1f); // 環境色と拡散色
                            w.Write("");
                        })), model => null);
                }
            }

            private static void Identity(BinaryWriter w)
            {
                // Ones go at indexes 0, 5, 10 and 15, which is the diagonal of a 4×4 matrix, so it
                // writes an identity matrix.
                for (int i = 0; i < 16; i++) w.Write(i % 5 == 0 ? 1f : 0f);
            }

            private static MemoryStream Bytes(Action<BinaryWriter> write)
            {
                var stream = new MemoryStream();
                // Disposing the writer closes the stream, but ToArray still works on a closed
                // MemoryStream, and the new stream starts at position 0 ready to read.
                using (var writer = new BinaryWriter(stream)) write(writer);
                return new MemoryStream(stream.ToArray());
            }
        }
    }
}
