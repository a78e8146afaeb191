/*
 * Starts a license-server executable under mono on a free loopback port and points the program's
 * server URL at it. It then checks that a registration notice is refused: NotifyServer returns
 * false, LastException holds a 403 Forbidden WebException, and the stored server id stays empty.
 * Network calls, the URL and the server process are reset in finally.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using ExPrD.Communication;
using ExPrD.Database;
using Xunit;

namespace ExPrD.Tests
{
    /// <summary>
    /// The program's notices to the licence server, pointed by the server URL setting at the
    /// stand-in on this machine, which refuses every request.
    /// </summary>
    public class ServerNoticeTests
    {
        [Fact]
        public void RefusedRegistrationNoticeStoresNoServerId()
        {
            string root = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(ParserTests.ExamplePath()), "..", ".."));
            // Port 0 lets the system choose a free port. The listener is stopped at once, so the
            // server can bind that port number.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Process server = Process.Start(new ProcessStartInfo("mono",
                "\"" + Path.Combine(root, "stubs", "LicenseServer", "bin", "Debug", "LicenseServer.exe") + "\" " + port)
                { UseShellExecute = false, RedirectStandardOutput = true });
            string savedUrl = Settings.ExPrintServerURL;
            try
            {
                // This blocks until the server writes its first line, so no request is sent before
                // then.
                server.StandardOutput.ReadLine();
                Settings.ExPrintServerURL = "http://127.0.0.1:" + port;
                Settings.EnableNetworkCalls = true;
                // The id is emptied first, so the last assert shows that the refused notice stored
                // nothing.
                DBConnection.Instance.SetExPrintServerId("");

                ExPrintServerMessage msg = new ExPrintServerMessage(ExPrintMessageTypes.RegisterFreshInstallation);
                Assert.False(ExPrintServer.Instance.NotifyServer(msg));

                WebException refused = Assert.IsType<WebException>(ExPrintServer.Instance.LastException);
                Assert.Equal(HttpStatusCode.Forbidden, ((HttpWebResponse)refused.Response).StatusCode);
                Assert.Equal("", DBConnection.Instance.GetExPrintServerId());
            }
            finally
            {
                Settings.EnableNetworkCalls = false;
                Settings.ExPrintServerURL = savedUrl ?? "";
                server.Kill();
            }
        }
    }
}
