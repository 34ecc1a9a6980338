using System.Windows.Forms;

namespace cyvaNo.VPNClient
{
    /// <summary>
    /// Shows the program's address to copy and send to a friend.
    /// </summary>
    internal class SendToFriend : Form
    {
        private Label lblMessage;
        private TextBox txtAddress;
        private Button btnClose;

        public SendToFriend()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The address box is read-only but still selectable for copying, and stays left-to-right
        /// inside the right-to-left dialog.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblMessage = new System.Windows.Forms.Label();
            this.txtAddress = new System.Windows.Forms.TextBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Location = new System.Drawing.Point(12, 12);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Text = "آدرس برنامه را برای دوستان خود بفرستید:";
            // 
            // txtAddress
            // 
            this.txtAddress.Location = new System.Drawing.Point(12, 36);
            this.txtAddress.Name = "txtAddress";
            this.txtAddress.ReadOnly = true;
            this.txtAddress.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtAddress.Size = new System.Drawing.Size(296, 20);
            this.txtAddress.Text = "http://vpn-service.example";
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Location = new System.Drawing.Point(12, 66);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 25);
            this.btnClose.Text = "بستن";
            // 
            // SendToFriend
            // 
            this.AcceptButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(320, 103);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.txtAddress);
            this.Controls.Add(this.btnClose);
            this.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SendToFriend";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ارسال به دوستان";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
