/*
 * Reports an exception by sending one HTTP GET request. Its query string carries the product, a
 * platform tag, the version and the Base64 form of the exception text and stack trace. Report
 * never throws to its caller: any failure inside is caught and ignored.
 */
using System;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace Mirai.Common.System
{
    /// <summary>
    /// 極めて簡易なクラッシュレポート機能を提供します。
    /// </summary>
    public static class CrashReport
    {
        /// <summary>
        /// 指定された例外を報告します。
        /// </summary>
        /// <param name="e">報告する例外。</param>
        /// <param name="product">プロジェクト名。</param>
        /// <param name="version">プロジェクトのバージョン。</param>
        /// <param name="platform">アプリケーションのプラットフォーム。</param>
        public static void Report(Exception e, string product, string version, Platform platform)
        {
            try
            {
                string plat;

                // Any platform not listed here is sent as "unknown".
                if (platform == Platform.Win32)
                {
                    plat = "win32";
                }
                else if (platform == Platform.Android)
                {
                    plat = "android";
                }
                else if (platform == Platform.iOS)
                {
                    plat = "ios";
                }
                else if (platform == Platform.PSM)
                {
                    plat = "psm";
                }
                else
                {
                    plat = "unknown";
                }

                // 例外をUTF8バイナリ表記にしてBase64でエンコードする
                byte[] encBytes = Encoding.UTF8.GetBytes(e.ToString() + "\n" + e.StackTrace);
                // A literal + in a query string is read as a space, so it is sent as %2B to keep
                // the Base64 intact.
                string encString = Convert.ToBase64String(encBytes).Replace("+", "%2B");

                // 例外を指定されたWebへ送信
                string uri = "https://www.crash-reports.example/api/bug_report.php" +
                   "?product=" + product +
                   "&platform=" + plat +
                   "&version=" + version +
                   "&report=" + encString;
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(uri);
                req.Method = "get";
                // GetResponse is what sends the request. The returned response is not read.
                req.GetResponse();
            }
            catch (Exception) { }
        }
    }
}
