/*
 * Entry point of a Windows Forms patcher: it asks the user to pick mikostory2.exe, then shows
 * FormPatchProgress modally with that path. Cancelling the file dialog ends the program before any
 * form opens.
 */
using System;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace Mikostory2.Patch
{
    static class Program
    {
        /// <summary>
        /// Returns the chosen full path, or null if the dialog closes without OK; the filter lists
        /// only files named mikostory2.exe.
        /// </summary>
        private static string GetPath()
        {
            using (var dialog = new OpenFileDialog())
            {
                dialog.InitialDirectory = Patch.GetDefaultDirectory();
                dialog.Filter = "巫女学校物語～楓編|mikostory2.exe";
                dialog.Title = "ゲームのファイルを選択してください";
                dialog.FileName = "mikostory2.exe";
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return null;
                }
                else
                {
                    return dialog.FileName;
                }
            }
        }

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            var exePath = GetPath();
            if (exePath == null)
            {
                return;
            }

            var progressForm = new FormPatchProgress { GameExePath = exePath };
            progressForm.ShowDialog();
        }
    }
}
