/*
 * Drives the whole game through a GameRun harness the way a player would: it presses keys, steps
 * until a condition holds, then checks the live tasks, the printed subtitle ids, the autosave file
 * and the registry. Each test gets a fresh storage folder from Storage, and Dispose deletes every
 * such folder. The constructor snapshots the settings key and Dispose restores it, so registry
 * writes made by a test or by the game do not carry into later tests. Most tests enter through
 * Title and then pick title rows by a fixed number of Down presses, so these counts follow the
 * order of the title menu.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Win32;
using Mikostory2.Data;
using Mikostory2.Tasks;
using Mikostory2.Tasks.Game;
using Mikostory2.Tasks.System;
using Mikostory2.Win32;
using Mirai.Common.Graphics;
using Mirai.Win32.Settings;
using Xunit;

namespace Mikostory2.Tests
{
    /// <summary>
    /// プレイヤーがするとおりにゲームの仕事を一つずつ通す: 起動からタイトル、新しいゲーム、歩いて話す、エンディング、
    /// メニュー (セーブ・ロード・実績)、アップデートの知らせ、クラッシュレポート、ウィンドウ。
    /// セーブの静的な状態、作業フォルダ、レジストリを使うので、ほかのテストと並行しない。
    /// </summary>
    [Collection("Archive")]
    public class JobTests : IDisposable
    {
        /// <summary>
        /// Key under HKEY_CURRENT_USER that the tests write through SetSetting. The game also
        /// writes it, for example the window size that the Window test reads back.
        /// </summary>
        private const string SettingsKey = @"Software\taltalin\mikostory2";
        /// <summary>
        /// Every folder handed out by Storage, in order; Dispose deletes those that exist.
        /// </summary>
        private readonly List<string> storagePaths = new List<string>();
        /// <summary>
        /// Values under SettingsKey before the test, or null when the key did not exist. Only the
        /// key's own values are kept, not its subkeys.
        /// </summary>
        private readonly Dictionary<string, object> savedSettings;

        /// <summary>
        /// Snapshots the settings before any test step runs, so Dispose has something to put back.
        /// </summary>
        public JobTests()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(SettingsKey))
            {
                savedSettings = key == null ? null : key.GetValueNames().ToDictionary(name => name, name => key.GetValue(name));
            }
        }

        public void Dispose()
        {
            // Deleting the whole key first drops any values a test added. The false argument keeps
            // this from throwing when the key is absent. When savedSettings is null, no key is
            // recreated.
            Registry.CurrentUser.DeleteSubKeyTree(SettingsKey, false);
            if (savedSettings != null)
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(SettingsKey))
                {
                    foreach (var pair in savedSettings)
                    {
                        key.SetValue(pair.Key, pair.Value);
                    }
                }
            }
            // A folder from Storage() with partID 0 exists only if the game created it, hence the
            // Directory.Exists filter.
            foreach (string path in storagePaths.Where(Directory.Exists))
            {
                Directory.Delete(path, true);
            }
        }

        /// <summary>
        /// Gets a new folder path from GameRun and records it for cleanup. With a nonzero partID it
        /// also creates the folder and writes auto.dat holding a SaveData with that CurrentPartID,
        /// so Continue resumes that part; for example, 9110 is used to start near Yuu. With 0 the
        /// folder is only recorded, so the run starts without a save.
        /// </summary>
        private string Storage(int partID = 0)
        {
            string path = GameRun.NewStoragePath();
            storagePaths.Add(path);
            if (partID != 0)
            {
                Directory.CreateDirectory(path);
                File.WriteAllBytes(Path.Combine(path, "auto.dat"), new SaveData { CurrentPartID = partID }.Write());
            }
            return path;
        }

        /// <summary>
        /// Writes one value under SettingsKey, creating the key when needed; Dispose later undoes
        /// it.
        /// </summary>
        private static void SetSetting(string name, object value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(SettingsKey))
            {
                key.SetValue(name, value);
            }
        }

        /// <summary>
        /// 起動してロゴを待ち、タイトルの入力が始まるまで進める。
        /// </summary>
        private GameRun Title(string storagePath = null)
        {
            var run = new GameRun(storagePath ?? Storage());
            // The second wait only means something after the first one: before the logo appears,
            // Find<LogoTask>() is already null.
            Assert.True(run.RunUntil(() => run.Find<LogoTask>() != null, 20));
            Assert.True(run.RunUntil(() => run.Find<LogoTask>() == null, 10));
            // Fourteen more steps after the logo; Start_LoadingLogoTitle checks that by this point
            // the fader opacity has reached 0.
            run.Run(14);
            return run;
        }

        /// <summary>
        /// Sends the keys strictly in the given order, one run.Press call each.
        /// </summary>
        private static void Press(GameRun run, params Keys[] keys)
        {
            foreach (Keys key in keys)
            {
                run.Press(key);
            }
        }

        /// <summary>
        /// Reads auto.dat from the storage path the current run uses. File.ReadAllBytes throws if
        /// the game has not written it, so callers use this only where the file already exists:
        /// either written by Storage or by an autosave they have already seen.
        /// </summary>
        private static int AutoSavedPart()
        {
            var data = new SaveData();
            data.Read(File.ReadAllBytes(Path.Combine(SaveDataLibrary.StoragePath, "auto.dat")));
            return data.CurrentPartID;
        }

        /// <summary>
        /// Counts output lines that equal text after trimming, so an id inside a longer line does
        /// not count. For example, after a new game and then a load of its save, "01-01-001-K"
        /// counts 2.
        /// </summary>
        private static int Count(GameRun run, string text)
        {
            return run.Output.ToString().Split('\n').Count(line => line.Trim() == text);
        }

        /// <summary>
        /// ゲーム中に Escape、確認で Left (はい)、Return。
        /// </summary>
        private static void QuitToMenu(GameRun run)
        {
            Press(run, Keys.Escape, Keys.Left, Keys.Return);
            Assert.True(run.RunUntil(() => run.Find<GameTask>() == null, 2));
            // Gives the title a couple of steps after GameTask is gone, before the caller sends
            // more keys.
            run.Run(2);
        }

        [Fact]
        public void Start_LoadingLogoTitle_AndTheLanguageRowIsKept()
        {
            string storage = Storage();
            using (var run = new GameRun(storage))
            {
                Assert.True(run.RunUntil(() => run.Find<LogoTask>() != null, 20));
                Assert.NotNull(run.Find<LoadingTask>());
                Assert.True(run.RunUntil(() => run.Find<LogoTask>() == null, 10));
                run.Run(14);
                Assert.Equal(0, run.Find<FaderTask>().Opacity);

                // セーブがないので Start の下が字幕の行。
                Press(run, Keys.Down, Keys.Down, Keys.Left, Keys.Left);
                // With no save, Down, Down reaches the subtitle row, where Left twice leaves
                // Japanese; each Right then steps on to None and then English.
                Assert.Equal(LanguageType.Japanese, SaveDataLibrary.CurrentSystemData.Language);
                run.Press(Keys.Right);
                Assert.Equal(LanguageType.None, SaveDataLibrary.CurrentSystemData.Language);
                run.Press(Keys.Right);
                Assert.Equal(LanguageType.English, SaveDataLibrary.CurrentSystemData.Language);
                // Up goes back to Start, and Return starts the game with English chosen.
                Press(run, Keys.Up, Keys.Return);
                Assert.True(run.RunUntil(() => run.Find<GameTask>() != null, 5));
            }
            // Overwriting the in-memory value means the check in the next run passes only if
            // English was stored in the folder and read back on start.
            SaveDataLibrary.CurrentSystemData.Language = LanguageType.Japanese;
            using (new GameRun(storage))
            {
                Assert.Equal(LanguageType.English, SaveDataLibrary.CurrentSystemData.Language);
            }
        }

        [Fact]
        public void NewGame_FirstPartSpeaks_AndThePartChangeAutosaves()
        {
            using (var run = Title())
            {
                // Without a save, one Down from the first title row reaches Start.
                Press(run, Keys.Down, Keys.Return);
                Assert.True(run.RunUntil(() => run.Output.ToString().Contains("01-01-001-K"), 10));
                // Entering the first part writes the autosave as part 1010.
                Assert.Equal(1010, AutoSavedPart());

                // 確認を開いたままパートが替わると、暗転で確認は閉じ、次のパートでも歩ける。
                run.Press(Keys.Escape);
                Assert.True(run.RunUntil(() => AutoSavedPart() == 1020, 20));
                GameTask game = run.Find<GameTask>();
                // Walking is tested only after the fade has cleared and Kaede's movement is
                // unlocked.
                Assert.True(run.RunUntil(() => game.Fader.Opacity == 0 && !game.Kaede.MovementLocked, 20));
                float x = game.Kaede.PositionX;
                // Holds Left for 1 (in the units run.Press takes) and requires Kaede to move left
                // by more than 0.3.
                run.Press(Keys.Left, 1f);
                Assert.True(game.Kaede.PositionX < x - 0.3f);
            }
        }

        [Fact]
        public void Continue_WalkKaedeToYuu_AndTalkToHer()
        {
            using (var run = Title(Storage(9110)))
            {
                // With the 9110 save present, Down, Down and Return reach Continue and resume that
                // part.
                Press(run, Keys.Down, Keys.Down, Keys.Return);
                Assert.True(run.RunUntil(() => run.Find<GameTask>() != null, 5));
                GameTask game = run.Find<GameTask>();
                Assert.True(run.RunUntil(() => game.Fader.Opacity == 0 && !game.Kaede.MovementLocked, 20));
                // Distance on the ground plane only, using X and Z; height is ignored.
                Func<double> distance = () => Math.Sqrt(Math.Pow(game.Kaede.PositionX - game.Yuu.PositionX, 2) + Math.Pow(game.Kaede.PositionZ - game.Yuu.PositionZ, 2));
                double start = distance();

                // 何も近くにいないところでは Space は何もしない。
                run.Press(Keys.Space);
                float x = game.Kaede.PositionX;
                run.Press(Keys.Left, 0.5f);
                Assert.True(game.Kaede.PositionX < x - 0.3f);
                run.Press(Keys.Right, 0.5f);
                run.Press(Keys.Up, 3f);
                Assert.True(distance() < start - 1.5f);
                // Still 9110: neither the early Space nor the walk moved the game on to another
                // part.
                Assert.Equal(9110, AutoSavedPart());

                // Space near Yuu starts the talk, which moves the autosave on to part 9120. The
                // subtitle id must then stand on exactly two whole output lines.
                run.Press(Keys.Space);
                Assert.True(run.RunUntil(() => AutoSavedPart() == 9120, 20));
                Assert.Equal(2, Count(run, "09-11-001-K"));
            }
        }

        [Fact]
        public void Ending_ShowsTheEndScreen_AndReturnsToTheTitle()
        {
            using (var run = Title(Storage(10100)))
            {
                Press(run, Keys.Down, Keys.Down, Keys.Return);
                Assert.True(run.RunUntil(() => run.Find<EndTask>() != null, 30));
                // Reaching the end marks ending 1 as cleared and rewrites the autosave as part
                // 10090, not the 10100 the run started from.
                Assert.Contains(1, SaveDataLibrary.CurrentSystemData.ClearedEndings);
                Assert.Equal(10090, AutoSavedPart());
                Assert.True(run.RunUntil(() => run.Find<EndTask>() == null, 10));
                // The end text is checked in whichever language the system data holds.
                Assert.Contains(SaveDataLibrary.CurrentSystemData.Language == LanguageType.English ? "Ending 1" : "エンディング 1", run.Output.ToString());

                // After the end the title comes back, and Down, Down, Return opens a game again.
                run.Run(14);
                Press(run, Keys.Down, Keys.Down, Keys.Return);
                Assert.True(run.RunUntil(() => run.Find<GameTask>() != null, 5));
            }
        }

        [Fact]
        public void Menu_SaveToASlot_LoadAnEmptyOne_ThenTheSavedOne()
        {
            using (var run = Title())
            {
                Press(run, Keys.Down, Keys.Return);
                Assert.True(run.RunUntil(() => run.Output.ToString().Contains("01-01-001-K"), 10));
                QuitToMenu(run);

                // Continue の下の Save、スロット 1 を選んで Save を 2 度。
                Press(run, Keys.Down, Keys.Down, Keys.Return);
                run.Run(1);
                // 後ろはタイトルのときと同じく暗いカーテンで暗くなる。
                const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
                // Reads private members by reflection: TitleTask's darkCurtainRenderer field and
                // GraphicsProvider's Renderers list, so renaming either breaks this test. The
                // curtain must be registered for drawing and set to alpha 0.6.
                var curtain = (CurtainRenderer)typeof(TitleTask).GetField("darkCurtainRenderer", Private).GetValue(run.Find<TitleTask>());
                Assert.Contains(curtain, (List<Renderer>)typeof(GraphicsProvider).GetProperty("Renderers", Private).GetValue(run.Game.GraphicsProvider));
                Assert.Equal(0.6f, curtain.A);
                Press(run, Keys.Right, Keys.Return, Keys.Return);
                Assert.True(File.Exists(Path.Combine(SaveDataLibrary.StoragePath, "slot01.dat")));
                // Both the slot file and the in-memory library entry for slot 1 hold part 1010,
                // the part that was playing.
                Assert.Equal(1010, SaveDataLibrary.SavedLibrary[1].CurrentPartID);
                Press(run, Keys.Escape, Keys.Escape);
                run.Run(1);

                // Load: スロット 0, 1, 2 と進み、空の 2 を読もうとしても何も起きない。
                Press(run, Keys.Down, Keys.Return);
                run.Run(1);
                Press(run, Keys.Right, Keys.Right, Keys.Right, Keys.Return, Keys.Return);
                run.Run(3);
                Assert.Null(run.Find<GameTask>());

                Press(run, Keys.Escape, Keys.Left, Keys.Return, Keys.Return);
                // One line came from the first new game, so a count of 2 shows that loading slot 1
                // restarted part 1010.
                Assert.True(run.RunUntil(() => Count(run, "01-01-001-K") == 2, 10));
            }
        }

        [Fact]
        public void Menu_Achievements_Continue_AndContinueAfterARestart()
        {
            string storage = Storage();
            using (var run = Title(storage))
            {
                Press(run, Keys.Down, Keys.Return);
                Assert.True(run.RunUntil(() => run.Output.ToString().Contains("01-01-001-K"), 10));

                // 次のパート (自由に歩ける) に入ってから。No (Right) では遊び続ける。
                Assert.True(run.RunUntil(() => AutoSavedPart() == 1020 && run.Find<FaderTask>().Opacity == 0, 20));
                Press(run, Keys.Escape, Keys.Right, Keys.Return);
                run.Run(1);
                Assert.NotNull(run.Find<GameTask>());
                QuitToMenu(run);

                // Four Downs from the first title row reach the achievements screen. The text for
                // achievement 0 must be printed after the Right press.
                Press(run, Keys.Down, Keys.Down, Keys.Down, Keys.Down, Keys.Return);
                run.Run(1);
                run.Press(Keys.Right);
                Assert.Contains(run.Find<AchievementsTask>().GetAchievementString(0), run.Output.ToString());
                run.Press(Keys.Escape);
                run.Run(1);

                // Three Ups go back to Continue.
                Press(run, Keys.Up, Keys.Up, Keys.Up, Keys.Return);
                Assert.True(run.RunUntil(() => run.Find<GameTask>() != null, 5));
            }
            // A new run on the same folder resumes from the autosave, which still holds 1020, the
            // part reached before quitting.
            using (var run = Title(storage))
            {
                Press(run, Keys.Down, Keys.Down, Keys.Return);
                Assert.True(run.RunUntil(() => run.Find<GameTask>() != null, 5));
                Assert.Equal(1020, SaveDataLibrary.CurrentData.CurrentPartID);
            }
        }

        /// <summary>
        /// Each call launches a fresh run up to the title with a new storage folder. It reports
        /// whether the English update notice was printed, which depends on how the UpdateAddress
        /// setting was answered.
        /// </summary>
        private bool TitleShowsUpdateNotice()
        {
            using (var run = Title())
            {
                return run.Output.ToString().Contains("An update is available!");
            }
        }

        private static HttpListener Serve(int port, string answer)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Task.Run(() =>
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext context = listener.GetContext();
                        byte[] body = Encoding.UTF8.GetBytes(answer);
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                }
                catch (Exception) { }
            });
            return listener;
        }

        [Fact]
        public void UpdateNotice_OnlyWhenTheServerAnswersANewerVersion()
        {
            // Binding to port 0 lets the OS pick a free port. It is released at once so that Serve
            // can listen on it later.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            SetSetting(RegistrySettingsProvider.WindowsKeys.UpdateAddress, "http://127.0.0.1:" + port + "/version.txt");

            using (Serve(port, GameDefinitions.ProductVersion))
            {
                // The server answers with the game's own version, so no notice is shown.
                Assert.False(TitleShowsUpdateNotice());
            }
            // No server is listening here; the failed request shows no notice either.
            Assert.False(TitleShowsUpdateNotice());
            using (Serve(port, "9.9\n"))
            {
                // An answer with a newer version makes the notice appear.
                Assert.True(TitleShowsUpdateNotice());
            }
        }

        [Fact]
        public void Crash_WithoutTheArchive_IsReportedAndMainReturns()
        {
            // 報告は 127.0.0.1 の代理に向け、外へは何も出さない。代理は最初の行を読んで切る。
            var proxy = new TcpListener(IPAddress.Loopback, 0);
            proxy.Start();
            IWebProxy previousProxy = WebRequest.DefaultWebProxy;
            // Sends all WebRequest traffic through the local proxy. An HTTPS request through a
            // proxy opens with a CONNECT line naming the host and port 443, which is what the task
            // reads.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)proxy.LocalEndpoint).Port);
            Task<string> request = Task.Run(() =>
            {
                using (TcpClient client = proxy.AcceptTcpClient())
                {
                    return new StreamReader(client.GetStream()).ReadLine();
                }
            });
            string folder = Storage();
            // An empty working folder holds no archive, so Main fails while loading, reports the
            // crash and then returns.
            Directory.CreateDirectory(folder);
            Directory.SetCurrentDirectory(folder);
            try
            {
                Loader.Main(new string[0]);
            }
            finally
            {
                // Restored in finally because the working folder and the default proxy are
                // process-wide and would affect later tests.
                Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
                WebRequest.DefaultWebProxy = previousProxy;
                proxy.Stop();
            }
            // request.Result blocks until the proxy has received the first line.
            Assert.StartsWith("CONNECT www.crash-reports.example:443", request.Result);
        }

        [Fact]
        public void Window_ResizeAndSystemMenu_PauseAndResume_AndTheSettingsAreKept()
        {
            // Windowed 0 with 800x480 in the registry must give a borderless form with exactly
            // that client area.
            SetSetting(RegistrySettingsProvider.WindowsKeys.Windowed, 0);
            SetSetting(RegistrySettingsProvider.WindowsKeys.Width, 800);
            SetSetting(RegistrySettingsProvider.WindowsKeys.Height, 480);
            using (var run = new GameRun(Storage()))
            {
                Assert.Equal(FormBorderStyle.None, run.Form.FormBorderStyle);
                Assert.Equal(new Size(800, 480), run.Form.ClientSize);
                run.Run(1);
                // Game's private stopwatch, read by reflection; the test treats its running state
                // as the game not being paused.
                var stopwatch = (Stopwatch)typeof(Mirai.Common.System.Game).GetField("stopwatch", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(run.Game);
                // Invokes Form's protected event handlers by reflection, since the test cannot
                // drag a real frame or open a real system menu.
                Action<string> raise = name => typeof(Form).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(run.Form, new object[] { EventArgs.Empty });
                Assert.True(stopwatch.IsRunning);

                // 最小化と復元は Xvfb (ウィンドウマネージャなし) では Mono が状態を変えないので、ここでは通せない。
                // 枠のドラッグ: 始まりで止まり、途中の大きさは飛ばし、終わりで新しい大きさにして再開する。
                raise("OnResizeBegin");
                Assert.False(stopwatch.IsRunning);
                run.Form.ClientSize = new Size(900, 500);
                Assert.False(stopwatch.IsRunning);
                // While a drag is in progress, the new size is not applied; the device width stays
                // 800 until OnResizeEnd.
                Assert.Equal(800, run.Game.GraphicsProvider.DeviceWidth);
                raise("OnResizeEnd");
                Assert.True(stopwatch.IsRunning);
                Assert.Equal(900, run.Game.GraphicsProvider.DeviceWidth);

                // システムメニューの間は止まる。
                raise("OnMenuStart");
                Assert.False(stopwatch.IsRunning);
                raise("OnMenuComplete");
                Assert.True(stopwatch.IsRunning);

                // ドラッグでない大きさの変更 (最大化など) はその場で当てる。
                run.Form.ClientSize = new Size(1000, 560);
                Assert.True(stopwatch.IsRunning);
                Assert.Equal(560, run.Game.GraphicsProvider.DeviceHeight);
            }
            // After the run is disposed, the last applied size 1000x560 and the windowed flag 0
            // are read back from the registry, as the game left them.
            var settings = new RegistrySettingsProvider("taltalin", "mikostory2");
            settings.Load();
            Assert.Equal(1000, settings.GetInt(RegistrySettingsProvider.WindowsKeys.Width));
            Assert.Equal(560, settings.GetInt(RegistrySettingsProvider.WindowsKeys.Height));
            Assert.Equal(0, settings.GetInt(RegistrySettingsProvider.WindowsKeys.Windowed));
        }
    }
}
