using Mirai.Common.Graphics;
using Mirai.Common.System;
using Mirai.Common.Util;
using Mirai.Win32.Audio;
using Mirai.Win32.Graphics;
using Mirai.Win32.Input;
using Mirai.Win32.Resources;
using Mirai.Win32.Settings;
using Mikostory2.Tasks;
using System;
using System.Drawing;
using System.Windows.Forms;
using SharpDX.Windows;

namespace Mikostory2.Win32
{
	/// <summary>
	/// ゲームのエントリーポイント。
	/// </summary>
	public class Loader
	{
		/// <summary>
		/// ゲーム本体.
		/// </summary>
		private Game game;

		/// <summary>
		/// ゲーム画面.
		/// </summary>
		private Mikostory2Form gameForm;

		private Loader()
		{
		}

		/// <summary>
		/// 初期化.
		/// </summary>
		private void Initialize()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(Mikostory2Form));
			var provider = new RegistrySettingsProvider("taltalin", "mikostory2");
			provider.Load();

			var width = provider.GetInt("Width");
			var height = provider.GetInt("Height");
			// Any non-zero value means windowed. Full screen uses a borderless form sized to the
			// saved client size.
			var windowed = provider.GetInt("Windowed") != 0;
			Net.UpdateCheck.Address = provider.GetString(RegistrySettingsProvider.WindowsKeys.UpdateAddress);

			/* フォーム作成 */
			gameForm = new Mikostory2Form();
			gameForm.Text = "巫女学校物語～楓編";
			gameForm.StartPosition = FormStartPosition.CenterScreen;
			gameForm.FormBorderStyle = windowed ? FormBorderStyle.Sizable : FormBorderStyle.None;
			gameForm.ClientSize = new Size(width, height);
			var assembly = System.Reflection.Assembly.GetExecutingAssembly();
			var iconStream = assembly.GetManifestResourceStream("Mikostory2.Win32.Publish.mikostory2.ico");
			gameForm.Icon = new Icon(iconStream);

			// Exposes the form title to code that cannot see the form. It stays null until
			// Initialize runs.
			Loader.ChangeWindowTitle = delegate(string title)
			{
				gameForm.Text = title;
			};

			/* ゲーム初期化 */
			game = new Game(Platform.Win32);
			game.SettingsProvider = provider;
#if MIRAI_NULL_GRAPHICS
			game.GraphicsProvider = new NullGraphicsProvider(gameForm.ClientSize.Width, gameForm.ClientSize.Height);
#else
			game.GraphicsProvider = new Direct3D11GraphicsProvider(gameForm);
#endif
			game.AudioProvider = new XAudio2AudioProvider();
			game.InputProvider = new DirectInputInputProvider(gameForm);
			game.ResourceProvider = new Win32ResourceProvider();
			// Every provider must be assigned before Initialize, which receives SystemTask as its
			// starting task.
			game.Initialize(new SystemTask());

			SetupEvents();
		}

		/// <summary>
		/// ゲーム画面の各イベントハンドラを作成する。
		/// </summary>
		private void SetupEvents()
		{
			var minimized = false;
			var resizing = false;
			// 画面のリサイズ処理
			Action resize = delegate()
			{
				int deviceWidth, deviceHeight;
				deviceWidth = gameForm.ClientSize.Width;
				deviceHeight = gameForm.ClientSize.Height;
				
				game.GraphicsProvider.DeviceWidth = deviceWidth;
				game.GraphicsProvider.DeviceHeight = deviceHeight;
				game.GraphicsProvider.Reset();

				// ゲーム画面の幅と高さを保存
				game.SettingsProvider.SetValue("Width", deviceWidth);
				game.SettingsProvider.SetValue("Height", deviceHeight);
				game.SettingsProvider.Save();
			};

			// フォアグラウンドになったらゲームを再生。
			gameForm.Deactivate += delegate(object sender, EventArgs e)
			{
			};
			gameForm.Activated += delegate(object sender, EventArgs e)
			{
				// Resumes on every activation. Deactivate does nothing, so the game keeps running
				// in the background.
				game.Resume();
			};

			// メニューが表示されたときにゲームを停止、非表示になったときにゲームを再生。
			gameForm.MenuStart += delegate(object sender, EventArgs e)
			{
				game.Pause();
			};
			gameForm.MenuComplete += delegate(object sender, EventArgs e)
			{
				game.Resume();
			};

			// サイズ変更の開始・終了に合わせてゲームを止める。
			gameForm.ResizeBegin += delegate(object sender, EventArgs e)
			{
				resizing = true;
				game.Pause();
			};
			gameForm.ResizeEnd += delegate(object sender, EventArgs e)
			{
				// The new size is applied and saved before resuming, so the game never draws one
				// frame at the old device size.
				resize();
				resizing = false;
				game.Resume();
			};

			// サイズ変更時にデバイスやレンダラをリセットしてレスポンスを変更。
			gameForm.Resize += delegate(object sender, EventArgs e)
			{
					// A minimise also raises Resize with a tiny client area; returning here keeps
					// the device from being reset to that size.
					if (gameForm.WindowState == FormWindowState.Minimized)
					{
						// 最小化されたらゲーム停止
						minimized = true;
						game.Pause();
						return;
					}

					// On restore, the device is reset to the current client size because the
					// minimised state never did so.
					if (minimized)
					{
						// 最小化状態から戻ったら処理を再開。
						minimized = false;
						resize();
						game.Resume();
						return;
					}

					// While a drag is in progress, Resize fires on every step. Those events are
					// skipped and the single reset happens in ResizeEnd. Maximise and other
					// changes made outside a drag are handled here.
					if (!resizing)
					{
						// サイズ変更後の処理。
						// デバイスとレンダラーのリセット。
						resizing = true;
						game.Pause();
						resize();
						resizing = false;
						game.Resume();
					}
			};
		}

		/// <summary>
		/// ゲームのメインループを実行。
		/// </summary>
		private void Run()
		{
			RenderLoop.Run(gameForm,
				delegate
				{
					// A false return from Update ends the game by closing the form, which also
					// stops RenderLoop.
					if (!game.Update())
					{
						gameForm.Close();
					}
				}
			);
		}

		/// <summary>
		/// Crash Info
		/// </summary>
		[STAThread]
		public static void Main(string[] args)
		{
			try
			{
				var loader = new Loader();
				loader.Initialize();
				loader.Run();
			}
			catch (Exception e)
			{
				// Any exception thrown during initialisation or the loop is reported here, and the
				// process then exits.
				CrashReport.Report(e, "mikostory2", "1.5", Platform.Win32);
			}
		}

		public static Action<String> ChangeWindowTitle;
	}
}
