using System;
using System.Net;
using System.Threading.Tasks;

namespace Mikostory2.Net
{
    /// <summary>
    /// アップデートの有無を確認する。Address の答え (最新の版数を書いたテキスト) を裏で取得し、
    /// GameDefinitions.ProductVersion より新しければ UpdateAvailable を立てる。
    /// </summary>
    public static class UpdateCheck
    {
        /// <summary>
        /// 最新の版数を返すアドレス。Loader が設定から読み込む。
        /// </summary>
        public static string Address { get; set; }

        /// <summary>
        /// 新しい版があれば true。確認を始めると false に戻り、取得に失敗したときは false のまま。
        /// </summary>
        public static bool UpdateAvailable { get; private set; }

        /// <summary>
        /// 確認を裏で開始する。
        /// </summary>
        public static Task StartCheck()
        {
            UpdateAvailable = false;
            return Task.Run(() =>
            {
                try
                {
                    using (var client = new WebClient())
                    {
                        string answer = client.DownloadString(Address);
                        UpdateAvailable = new Version(answer.Trim()) > new Version(GameDefinitions.ProductVersion);
                    }
                }
                catch (Exception) { }
            });
        }
    }
}
