using System.Windows.Forms;

namespace cyvaNo.VPNClient
{
    /// <summary>
    /// Shows the addresses of the site and of the Facebook page.
    /// </summary>
    internal class Contact : Form
    {
        private Label lblSite;
        private TextBox txtSite;
        private Label lblFacebook;
        private TextBox txtFacebook;
        private Button btnClose;

        public Contact()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Close sets DialogResult OK, which ends ShowDialog; as AcceptButton, Enter presses it
        /// too.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblSite = new System.Windows.Forms.Label();
            this.txtSite = new System.Windows.Forms.TextBox();
            this.lblFacebook = new System.Windows.Forms.Label();
            this.txtFacebook = new System.Windows.Forms.TextBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblSite
            // 
            this.lblSite.AutoSize = true;
            this.lblSite.Location = new System.Drawing.Point(12, 12);
            this.lblSite.Name = "lblSite";
            this.lblSite.Text = "وب سایت:";
            // 
            // txtSite
            // 
            this.txtSite.Location = new System.Drawing.Point(12, 32);
            this.txtSite.Name = "txtSite";
            this.txtSite.ReadOnly = true;
            this.txtSite.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtSite.Size = new System.Drawing.Size(296, 20);
            this.txtSite.Text = "http://vpn-service.example";
            // 
            // lblFacebook
            // 
            this.lblFacebook.AutoSize = true;
            this.lblFacebook.Location = new System.Drawing.Point(12, 62);
            this.lblFacebook.Name = "lblFacebook";
            this.lblFacebook.Text = "فیسبوک:";
            // 
            // txtFacebook
            // 
            this.txtFacebook.Location = new System.Drawing.Point(12, 82);
            this.txtFacebook.Name = "txtFacebook";
            this.txtFacebook.ReadOnly = true;
            this.txtFacebook.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtFacebook.Size = new System.Drawing.Size(296, 20);
            this.txtFacebook.Text = "https://www.facebook.com/vpnservice.example";
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Location = new System.Drawing.Point(12, 112);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 25);
            this.btnClose.Text = "بستن";
            // 
            // Contact
            // 
            this.AcceptButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(320, 149);
            this.Controls.Add(this.lblSite);
            this.Controls.Add(this.txtSite);
            this.Controls.Add(this.lblFacebook);
            this.Controls.Add(this.txtFacebook);
            this.Controls.Add(this.btnClose);
            this.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Contact";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "تماس با ما";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
