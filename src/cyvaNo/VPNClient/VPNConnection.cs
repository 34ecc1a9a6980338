using System;
using System.Diagnostics;
using System.IO;

namespace cyvaNo.VPNClient
{
    /// <summary>
    /// Runs OpenVPN with the chosen server's config; its log is what the window's status check reads.
    /// </summary>
    internal class VPNConnection
    {
        internal string OpenVPNServicePath = AppDomain.CurrentDomain.BaseDirectory + "OpenVPN";
        internal string OpenVPNServiceName = "cyvaNoVPN";
        private Process openVpn;

        internal VPNConnection()
        {
            Directory.CreateDirectory(Path.Combine(OpenVPNServicePath, "Log"));
            if (!File.Exists(LogPath))
                File.WriteAllText(LogPath, "");
        }

        private string ConfigPath
        {
            get { return Path.Combine(OpenVPNServicePath, "config", OpenVPNServiceName + ".ovpn"); }
        }

        internal string LogPath
        {
            get { return Path.Combine(OpenVPNServicePath, "Log", OpenVPNServiceName + ".log"); }
        }

        /// <summary>
        /// Writes the server's OpenVPN config, which names its remote address, as the config that Connect uses.
        /// </summary>
        internal void SetConfigWithRemoteAddress(string config)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(ConfigPath));
            File.WriteAllText(ConfigPath, config);
        }

        internal void Connect()
        {
            var startInfo = new ProcessStartInfo("openvpn", string.Format("--config \"{0}\" --log \"{1}\"", ConfigPath, LogPath));
            startInfo.UseShellExecute = false;
            openVpn = Process.Start(startInfo);
        }

        internal void Disconnect()
        {
            if (openVpn != null && !openVpn.HasExited)
            {
                openVpn.Kill();
                openVpn.WaitForExit();
            }
        }
    }
}
