using System.IO;
using System.Windows.Forms;
using cyvaNo.VPNClient;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace App.Tests
{
    /// <summary>
    /// Parallel runs are turned off because tests share the openvpn processes, the log and files
    /// beside the program.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void StartShowsTheWindowFromItsResourcesAndFinishesLoading()
        {
            Ui.Run(() =>
            {
                using (var window = new DrogonVPN())
                {
                    window.Show();
                    var loading = Ui.Field<Panel>(window, "pnlLoading");
                    var message = Ui.Field<Label>(window, "lblLoadingMessage");
                    // Shown runs VPNInstaller, then asks for the server list, whose failure hides the panel.
                    Assert.True(Ui.WaitFor(() => message.Text == "در حال بارگیری تنظیمات" && !loading.Visible));
                    Assert.Equal("cyvaNo VPN", window.Text);
                    Assert.NotNull(window.Icon);
                    Assert.NotNull(Ui.Field<PictureBox>(window, "picLoading").Image);
                    Assert.NotNull(Ui.Field<PictureBox>(window, "picStatus").Image);
                }
            });
        }

        [Fact]
        public void GuidIdIsKeptInFirstTimeRun()
        {
            Ui.Run(() =>
            {
                string path = Path.Combine(Application.StartupPath, "firstTimeRun");
                // Deleted first, so GetGuidId must create the file. A second call must return the
                // same id from it.
                File.Delete(path);
                using (var window = new DrogonVPN())
                {
                    var id = window.GetGuidId();
                    Assert.Equal(id, window.GetGuidId());
                    Assert.Equal(id.ToString(), File.ReadAllText(path));
                }
            });
        }
    }
}
