using System;
using System.IO;
using System.Windows.Forms;
using Mirai.Common.Util;
using Mikostory2.Data;
using Mikostory2.Tasks.Game;
using Mikostory2.Tasks.System;

namespace Mikostory2
{
	// program executable entry
	public static class Program
	{
		[STAThread]
		public static void Main(string[] args)
		{
#if !DEBUG
			try
			{
#endif
				var frmGame = new FormGame();
				frmGame.Run();
#if !DEBUG
			}
			catch (Exception ex)
			{
				try
				{
					UtilIO.Log  = Path.Combine(ProductInfo.UserStoragePath, "exception.log");

					UtilIO.LogText("An exception has occurred.");
					UtilIO.LogText("---");
					UtilIO.LogText(ex.ToString());
					UtilIO.LogText("---");

					try
					{
						if (TaskMaster.LastGameTask != null)
						{
							ScriptPart script = TaskMaster.LastGameTask.Part as ScriptPart;

							if (script != null)
							{
								UtilIO.LogText("Last Script State");
								UtilIO.LogText(string.Format("Script Path: {0}", script.LoadedScriptPath));
								UtilIO.LogText(string.Format("Script Line: {0}", script.ScriptTask.CurrentLine));
								UtilIO.LogText("---");
							}
						}
					}
					catch (Exception ex2)
					{
						try
						{
							UtilIO.LogText("Failed to log");
							UtilIO.LogText(ex2.ToString());
							UtilIO.LogText("---");
						}
						catch
						{
						}
					}

					MessageBox.Show("An unexpected error has occurred.\nPlease check last exception log to find out about the problem.", "Error");
				}
				catch
				{
				}

				Environment.Exit(1);
			}
#endif
		}

		// used to check if version is deprecated
		public static bool IsVersionDeprecated(Version version)
		{
#if !DEBUG
			return version.CompareTo(new Version(1, 2, 0, 0)) < 0;
#else
			return false;
#endif
		}

		public static bool KeepWindowSize
		{
			get
			{
#if KEEP_WINDOW_SIZE
				return true;
#else
				return false;
#endif
			}
		}
	}
}
