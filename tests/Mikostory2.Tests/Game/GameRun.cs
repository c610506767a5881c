/*
 * Drives the real game from tests without its render loop. The constructor builds a Loader through
 * its non-public constructor and Initialize method, takes out the form and Game it created, and
 * shows the form. RunUntil then calls Game.Update directly, backdating the game's private frame
 * schedule so each call has frames to run, and waits for resource loading in real time between
 * calls. Console output is captured in Output from construction until Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Mikostory2.Data;
using Mikostory2.Win32;
using Mirai.Common.System;

namespace Mikostory2.Tests
{
    /// <summary>
    /// Loader が組むとおりにゲームを起こし (フォーム、プロバイダ、SystemTask、仮のアーカイブ)、
    /// RenderLoop の代わりに Game.Update を進める。キーはフォームのキーイベントで入力プロバイダに渡す。
    /// セーブはテストごとの一時フォルダに置く。
    /// </summary>
    internal sealed class GameRun : IDisposable
    {
        /// <summary>
        /// Instance and non-public flags match the private fields and methods used here, and also
        /// protected ones such as OnKeyDown.
        /// </summary>
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
        private readonly object loader;
        public readonly Form Form;
        public readonly Game Game;
        public readonly StringWriter Output = new StringWriter();
        private readonly TextWriter console = Console.Out;

        public GameRun(string storagePath = null)
        {
            // Relative data paths then resolve against the test binaries' folder, whatever the
            // current directory was.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            // This is set before Initialize runs. Passing a path from an earlier run lets a new
            // run see the saves made there.
            SaveDataLibrary.StoragePath = storagePath ?? NewStoragePath();
            Console.SetOut(Output);
            loader = Activator.CreateInstance(typeof(Loader), true);
            typeof(Loader).GetMethod("Initialize", Private).Invoke(loader, null);
            Form = (Form)typeof(Loader).GetField("gameForm", Private).GetValue(loader);
            Game = (Game)typeof(Loader).GetField("game", Private).GetValue(loader);
            Form.Show();
        }

        public static string NewStoragePath()
        {
            return Path.Combine(Path.GetTempPath(), "mikostory2-test-" + Guid.NewGuid().ToString("N"));
        }

        /// <summary>
        /// 動いているタスクの型。
        /// </summary>
        public IEnumerable<Type> Tasks
        {
            // Reads the private currentTasks list on each call, so the result reflects the tasks
            // at that moment.
            get { return ((List<BaseTask>)typeof(Game).GetField("currentTasks", Private).GetValue(Game)).Select(task => task.GetType()); }
        }

        /// <summary>
        /// 動いている T 型のタスク (なければ null)。
        /// </summary>
        public T Find<T>() where T : BaseTask
        {
            return ((List<BaseTask>)typeof(Game).GetField("currentTasks", Private).GetValue(Game)).OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// 条件が満ちるまで (最大 seconds 秒分のフレーム) 進める。待たずに 1 回で 5 フレームずつ進める (資源の読み込み中はそれを待つ)。
        /// </summary>
        public bool RunUntil(Func<bool> condition, float seconds = 60)
        {
            var nextUpdate = typeof(Game).GetField("nextUpdate", Private);
            var stopwatch = (System.Diagnostics.Stopwatch)typeof(Game).GetField("stopwatch", Private).GetValue(Game);
            long ticksPerFrame = (long)typeof(Game).GetField("ticksPerFrame", Private).GetValue(Game);
            // The loop counts 60 frames per game second, five per Update call. The default of 60
            // seconds allows 720 calls, with condition checked before each one.
            for (int frame = 0; frame < seconds * 60; frame += 5)
            {
                if (condition())
                {
                    return true;
                }
                // 資源は別のスレッドで読まれるので、読み終わるまで実時間で待ち、ゲームの時間は進めない。
                var loading = System.Diagnostics.Stopwatch.StartNew();
                // Waits at most five seconds per call, then goes on even if loading is not done.
                while (!Game.ResourceProvider.Ready && loading.ElapsedMilliseconds < 5000)
                {
                    System.Threading.Thread.Sleep(1);
                    Game.ResourceProvider.Update();
                }
                // Places the next scheduled update just under five frame lengths before the
                // current stopwatch reading, so this Update call finds that much time overdue.
                nextUpdate.SetValue(Game, stopwatch.ElapsedTicks - 5 * ticksPerFrame + 1);
                Game.Update();
                // DoEvents pumps the form's message queue so window events are handled between
                // updates.
                Application.DoEvents();
                System.Threading.Thread.Sleep(1);
            }
            // One last check after the final batch of frames.
            return condition();
        }

        public void Run(float seconds)
        {
            RunUntil(() => false, seconds);
        }

        /// <summary>
        /// キーを押して seconds 秒後に離す。
        /// </summary>
        public void Press(Keys key, float seconds = 0.2f)
        {
            // OnKeyDown and OnKeyUp are protected on Control, so they are called through
            // reflection to raise the form's key events as a real key press would.
            typeof(Control).GetMethod("OnKeyDown", Private).Invoke(Form, new object[] { new KeyEventArgs(key) });
            Run(seconds);
            typeof(Control).GetMethod("OnKeyUp", Private).Invoke(Form, new object[] { new KeyEventArgs(key) });
            // The extra frames after release let the game register the key going up before the
            // next Press.
            Run(0.2f);
        }

        public void Dispose()
        {
            Console.SetOut(console);
            // Restores the console before disposing the form, so later output reaches the original
            // writer again.
            Form.Dispose();
        }
    }
}
