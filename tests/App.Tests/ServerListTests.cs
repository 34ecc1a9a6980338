using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using cyvaNo.VPNClient;
using Xunit;

namespace App.Tests
{
    public class ServerListTests
    {
        [Fact]
        public void BindServersListsByPingAndTheTrayPicksTheSameServer()
        {
            Ui.Run(() =>
            {
                using (var window = new DrogonVPN())
                {
                    // Korea's traffic text "Error" keeps it out of the lists. The others sort by
                    // that number, highest first: 20, 5, 0.
                    var servers = new List<VpnGateClient.ServerInfo>
                    {
                        new VpnGateClient.ServerInfo { CountryName = "Japan", TrafficGbText = "5" },
                        new VpnGateClient.ServerInfo { CountryName = "Korea", TrafficGbText = "Error", OpenVPNConfig = "Korea" },
                        new VpnGateClient.ServerInfo { CountryName = "Iran", TrafficGbText = "20" },
                        new VpnGateClient.ServerInfo { CountryName = "Turkey", TrafficGbText = "0", OpenVPNConfig = "Turkey" },
                    };
                    window.BindServers(servers);

                    var list = Ui.Field<ComboBox>(window, "cmbVPN");
                    var route = Ui.Field<ToolStripMenuItem>(window, "miRoute");
                    Assert.Equal(new[] { "Iran(ping: 20)", "Japan(ping: 5)", "Turkey(ping: 0)" }, list.Items.Cast<object>().Select(i => i.ToString()));
                    Assert.Equal(new[] { "Iran(ping: 20)", "Japan(ping: 5)", "Turkey(ping: 0)" }, route.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
                    Assert.Equal(0, list.SelectedIndex);
                    // The box is owner drawn: its handler paints each item's own title.
                    Assert.NotEqual(Paint(list, 0), Paint(list, 1));

                    route.DropDownItems[1].PerformClick();
                    Assert.Equal(1, list.SelectedIndex);
                    // servers[1] being Japan means BindServers reorders the passed list itself to
                    // match the box.
                    Assert.Equal("Japan", servers[list.SelectedIndex].CountryName);
                    // The chosen tray item is shown bold.
                    Assert.True(route.DropDownItems[1].Font.Bold);

                    // Connect takes the chosen server, though an errored one sorts among the list's servers.
                    typeof(Persian).GetProperty("datalist", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(window, servers);
                    route.DropDownItems[2].PerformClick();
                    typeof(Persian).GetMethod("btnConnect_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window, new object[] { null, null });
                    // Expects a new VPNConnection to use the same ConfigPath, holding the chosen
                    // server's config.
                    Assert.Equal("Turkey", File.ReadAllText((string)typeof(VPNConnection).GetProperty("ConfigPath", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(new VPNConnection())));
                }
            });
        }

        /// <summary>
        /// Renders one item through the protected OnDrawItem, returning PNG bytes as Base64 so two
        /// renderings compare as strings.
        /// </summary>
        private static string Paint(ComboBox list, int index)
        {
            using (var bitmap = new Bitmap(list.Width, list.ItemHeight))
            using (var graphics = Graphics.FromImage(bitmap))
            using (var png = new MemoryStream())
            {
                var args = new DrawItemEventArgs(graphics, list.Font, new Rectangle(0, 0, bitmap.Width, bitmap.Height), index, DrawItemState.None, list.ForeColor, list.BackColor);
                typeof(ComboBox).GetMethod("OnDrawItem", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { args });
                bitmap.Save(png, ImageFormat.Png);
                return Convert.ToBase64String(png.ToArray());
            }
        }

        [Fact]
        public void ServerCsvFieldsAreDecodedAndLineBreaksNormalized()
        {
            // Holds a non-ASCII digit and a CRLF; decoding must return both unchanged.
            string config = "remote ۱.example 1194\r\nproto udp\n";
            Assert.Equal(config, ConfigDecoder.Decode(Convert.ToBase64String(Encoding.UTF8.GetBytes(config))));
            // "\r\n" counts as one break, not two; "\r" and "\n" alone each count as one.
            Assert.Equal("a|b|c|d", TextNormalizer.NormalizeLineBreaks("a\r\nb\rc\nd", "|"));
        }
    }
}
