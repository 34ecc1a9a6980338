using System.Drawing;
using System.Windows.Forms;

namespace cyvaNo.VPNClient
{
    /// <summary>
    /// A small topmost window at the bottom right of the screen that closes itself after a while.
    /// </summary>
    internal class NotificationForm : Form
    {
        private PictureBox picIcon;
        private Label lblTitle;
        private Label lblMessage;
        private Timer timerClose;

        /// <summary>
        /// Private, so ShowNotification is the only way in, and the timer starts only after Show.
        /// time is the Timer interval in milliseconds and must be at least 1, or the Interval
        /// setter throws.
        /// </summary>
        private NotificationForm(string title, string message, Image icon, bool rightToLeft, int time)
        {
            this.picIcon = new System.Windows.Forms.PictureBox();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblMessage = new System.Windows.Forms.Label();
            this.timerClose = new System.Windows.Forms.Timer();
            // 
            // picIcon
            // 
            this.picIcon.Image = icon;
            // The icon takes the right 64 pixels, so the title's 236 width is the 300-wide client
            // area less the icon.
            this.picIcon.Dock = System.Windows.Forms.DockStyle.Right;
            this.picIcon.Size = new System.Drawing.Size(64, 80);
            this.picIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // lblTitle
            // 
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTitle.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblTitle.Size = new System.Drawing.Size(236, 24);
            this.lblTitle.Text = title;
            // 
            // lblMessage
            // 
            this.lblMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMessage.Text = message;
            // 
            // timerClose
            // 
            this.timerClose.Interval = time;
            this.timerClose.Tick += new System.EventHandler(this.timerClose_Tick);
            // 
            // NotificationForm
            // 
            this.ClientSize = new System.Drawing.Size(300, 80);
            // Docking runs from the last-added control back to the first. So the icon docks right,
            // then the title docks top, and the message fills what is left. Reordering these Adds
            // changes the layout.
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.picIcon);
            this.Font = new System.Drawing.Font("Tahoma", 8F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.RightToLeft = rightToLeft ? System.Windows.Forms.RightToLeft.Yes : System.Windows.Forms.RightToLeft.No;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;
            // This uses the working area, so the taskbar is excluded, and only the primary screen.
            // With no border, Width and Height equal the 300x80 client size.
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            this.Location = new System.Drawing.Point(area.Right - this.Width, area.Bottom - this.Height);
        }

        internal static void ShowNotification(string title, string message, Image icon, bool rightToLeft, int time)
        {
            NotificationForm form = new NotificationForm(title, message, icon, rightToLeft, time);
            form.Show();
            form.timerClose.Start();
        }

        private void timerClose_Tick(object sender, System.EventArgs e)
        {
            // Stops first so no second Tick arrives while the form closes. Closing a modeless form
            // also disposes it.
            timerClose.Stop();
            Close();
        }
    }
}
