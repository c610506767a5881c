/*
 * Runs UpdateCheck three times against a local address: first with nothing listening, then with an
 * HttpListener answering the current version, and then a newer one. UpdateAvailable is read after
 * each check finishes.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Mikostory2.Net;
using Xunit;

namespace Mikostory2.Tests
{
    /// <summary>
    /// UpdateCheck を 127.0.0.1 の HttpListener の答えに向け、届かない・同じ版・新しい版の順に確かめる。
    /// </summary>
    public class UpdateCheckTests
    {
        [Fact]
        public void UpdateAvailable_OnlyForANewerAnswer()
        {
            // Listening on port 0 gets a free loopback port from the system, and stopping at once
            // leaves nothing there, so the first check cannot connect.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            UpdateCheck.Address = "http://127.0.0.1:" + port + "/version.txt";

            UpdateCheck.StartCheck().Wait();
            Assert.False(UpdateCheck.UpdateAvailable);

            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                listener.Start();
                Assert.False(Check(listener, GameDefinitions.ProductVersion));
                // The answer 1.6 with a trailing newline still counts as an update.
                Assert.True(Check(listener, "1.6\n"));
            }
        }

        private static bool Check(HttpListener listener, string answer)
        {
            // The check starts before GetContext, because GetContext blocks until the request
            // arrives.
            Task check = UpdateCheck.StartCheck();
            HttpListenerContext context = listener.GetContext();
            byte[] body = Encoding.UTF8.GetBytes(answer);
            context.Response.OutputStream.Write(body, 0, body.Length);
            // Closing the response completes the reply, so the check can read the body and finish.
            context.Response.Close();
            check.Wait();
            return UpdateCheck.UpdateAvailable;
        }
    }
}
