using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using cyvaNo.VPNClient;
using DotRas;
using Xunit;

namespace App.Tests
{
    public class ConnectionTests
    {
        /// <summary>
        /// Port 0 lets the OS pick a free port. It is released before the caller uses it, so it is
        /// free only when checked.
        /// </summary>
        private static int FreeUdpPort()
        {
            using (var client = new UdpClient(0))
                return ((IPEndPoint)client.Client.LocalEndPoint).Port;
        }

        /// <summary>
        /// Output is read to the end before WaitForExit; in the other order a full pipe buffer can
        /// block both processes.
        /// </summary>
        private static string Run(string fileName, string arguments)
        {
            var info = new ProcessStartInfo(fileName, arguments) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process process = Process.Start(info))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        /// <summary>
        /// FileShare.ReadWrite lets the read succeed while openvpn still holds the log open for
        /// writing.
        /// </summary>
        private static string ReadShared(string path)
        {
            using (var stream = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream))
                return reader.ReadToEnd();
        }

        /// <summary>
        /// Counts every openvpn process on the machine, not only the program's.
        /// </summary>
        private static bool OpenVpnRuns()
        {
            return Process.GetProcessesByName("openvpn").Length > 0;
        }

        [Fact]
        public void ConnectRunsOpenVpnWithTheConfigAndDisconnectStopsIt()
        {
            var connection = new VPNConnection();
            // dev null needs no tunnel adapter. Nothing listens on the free port, so openvpn runs
            // and logs the remote but never connects.
            connection.SetConfigWithRemoteAddress("dev null\nproto udp\nnobind\nremote 127.0.0.1 " + FreeUdpPort() + "\nverb 3\n");
            connection.Connect();
            try
            {
                Assert.True(Ui.WaitFor(() => OpenVpnRuns() && ReadShared(connection.LogPath).Contains("127.0.0.1")));
            }
            finally
            {
                connection.Disconnect();
            }
            // Fails if any other openvpn process is running at this point.
            Assert.False(OpenVpnRuns());
        }

        [Fact]
        public void RasManagerTellsAConnectedEntryFromOneThatIsNot()
        {
            // Entries are added only when missing, so later runs reuse the ones already in the
            // phone book.
            var book = new RasPhoneBook();
            book.Open();
            foreach (string name in new[] { "First", "Second" })
                if (!book.Entries.Contains(name))
                    book.Entries.Add(RasEntry.CreateVpnEntry(name, "vpn.example", RasVpnStrategy.PptpOnly, null));
            var manager = new VpnConnectionManager();
            manager.Connect("First", "vpn.example", "user", "password");
            Assert.True(manager.IsConnected("First"));
            Assert.False(manager.IsConnected("Second"));
            // Disconnecting an entry that is not connected must leave the connected one up.
            manager.DisconnectEntry("Second");
            Assert.True(manager.IsConnected("First"));
            manager.DisconnectEntry("First");
            Assert.False(manager.IsConnected("First"));
        }

        [Fact]
        public void StatusFollowsTheOpenVpnLogAndProcess()
        {
            // A TLS peer on this machine, so that the program's openvpn logs "Initial packet from".
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            string cert = Path.Combine(folder, "cert.pem"), key = Path.Combine(folder, "key.pem");
            // One self-signed EC key pair serves both ends. Each end pins the other by this
            // SHA-256 fingerprint, and dh none is allowed with it.
            Run("openssl", $"req -x509 -newkey ec -pkeyopt ec_paramgen_curve:prime256v1 -nodes -subj /CN=test -days 1 -keyout \"{key}\" -out \"{cert}\"");
            // Output has the form "sha256 Fingerprint=AA:BB:..."; the part after '=' is the
            // fingerprint.
            string fingerprint = Run("openssl", $"x509 -noout -fingerprint -sha256 -in \"{cert}\"").Split('=')[1].Trim();
            string common = $"dev null\nproto udp\nverb 3\npeer-fingerprint {fingerprint}\n<cert>\n{File.ReadAllText(cert)}</cert>\n<key>\n{File.ReadAllText(key)}</key>\n";
            int port = FreeUdpPort();
            File.WriteAllText(Path.Combine(folder, "peer.ovpn"), common + $"tls-server\ndh none\nlport {port}\n");
            Process peer = Process.Start(new ProcessStartInfo("openvpn", $"--config \"{Path.Combine(folder, "peer.ovpn")}\" --log \"{Path.Combine(folder, "peer.log")}\"") { UseShellExecute = false });
            try
            {
                Ui.Run(() =>
                {
                    // Removes the log first, so the status is read only from this run's log. Every
                    // VPNConnection is expected to share one LogPath.
                    File.Delete(new VPNConnection().LogPath);
                    using (var window = new DrogonVPN())
                    {
                        window.Show();
                        var loading = Ui.Field<Panel>(window, "pnlLoading");
                        var status = Ui.Field<Label>(window, "lblVPNStatus");
                        var connect = Ui.Field<Button>(window, "btnConnect");
                        var disconnect = Ui.Field<Button>(window, "btnDisConnect");
                        Assert.True(Ui.WaitFor(() => !loading.Visible && connect.Visible));

                        // A disconnect before any connection finishes too: the log was made with the window.
                        typeof(Persian).GetMethod("btnDisConnect_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window, new object[] { null, null });
                        Assert.True(loading.Visible);
                        Assert.True(Ui.WaitFor(() => !loading.Visible));

                        var server = new App.VpnGateClient.ServerInfo { CountryName = "Local", TrafficGbText = "1", OpenVPNConfig = common + $"tls-client\nnobind\nremote 127.0.0.1 {port}\n" };
                        var servers = new List<App.VpnGateClient.ServerInfo> { server };
                        typeof(Persian).GetProperty("datalist", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(window, servers);
                        window.BindServers(servers);
                        connect.PerformClick();
                        // "On" is expected only after the handshake with the local peer.
                        Assert.True(Ui.WaitFor(() => status.Text == "On" && disconnect.Visible && !connect.Visible));

                        disconnect.PerformClick();
                        // The peer is killed so no connection can return. The expected text is the
                        // program's "disconnected" status.
                        peer.Kill();
                        Assert.True(Ui.WaitFor(() => status.Text == "قطع است" && connect.Visible && !loading.Visible));
                    }
                });
            }
            finally
            {
                // The peer may already be killed. Kill on an exited process throws.
                if (!peer.HasExited)
                    peer.Kill();
                Directory.Delete(folder, true);
            }
        }
    }
}
