using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using cyvaNo.VPNClient;
using Xunit;

namespace App.Tests
{
    public class ToolsTests
    {
        [Fact]
        public void ReadUrlGetGivesTheTextAtTheAddressOrEmpty()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "نسخه 2");
            try
            {
                // A file: address lets the read be checked without a server.
                Assert.Equal("نسخه 2", VPNTools.ReadUrlGet(new Uri(path).AbsoluteUri));
            }
            finally
            {
                File.Delete(path);
            }

            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // Nothing listens on the freed port, so the refused request must give "" rather than
            // throw.
            listener.Stop();
            Assert.Equal("", VPNTools.ReadUrlGet("http://localhost:" + port + "/p"));
        }

        [Fact]
        public void NotificationShowsTitleAndMessageThenClosesItself()
        {
            Ui.Run(() =>
            {
                NotificationForm.ShowNotification("عنوان", "پیام", new Bitmap(16, 16), true, 300);
                // Last, since notifications from earlier runs may still be open.
                Form shown = Application.OpenForms.OfType<NotificationForm>().Last();
                Assert.True(shown.TopMost);
                Assert.Equal(RightToLeft.Yes, shown.RightToLeft);
                Assert.Contains(shown.Controls.Cast<Control>(), c => c.Text == "عنوان");
                Assert.Contains(shown.Controls.Cast<Control>(), c => c.Text == "پیام");
                // The 300 ms interval should close and dispose the form well within the 5000 ms
                // limit.
                Assert.True(Ui.WaitFor(() => shown.IsDisposed, 5000));
            });
        }
    }
}
