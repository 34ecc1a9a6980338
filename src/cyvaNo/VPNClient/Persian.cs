using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using DotRas;
using System.Diagnostics;
using System.Net.NetworkInformation;
using System.Net;
using App;

namespace cyvaNo.VPNClient
{
    public class Persian : Form
    {
        public const string Version = "1.0";

        private List<VpnGateClient.ServerInfo> _datalist;
        VPNConnection VPNConnection;
        string[] ConfigPath;
        bool IsExit = false;
        NetworkInterface TunTapAdapter = null;
        string appTitle = "cyvaNo VPN";
        DateTime? lastTimeVPN = null;
        DateTime? lastValueMessageTime = null;
        private Button btnConnect;
        private ComboBox cmbVPN;
        private Button btnDisConnect;
        private Button btnInstallTools;
        private GroupBox grpStatus;
        private Label lblVPNStatus;
        private Label lblVPNStatusTitle;
        private Panel pnlConnecting;
        private ToolStrip ToolStrip1;
        private ToolStripButton tsbFacebook;
        private ToolStripButton tsbContactUs;
        private ToolStripButton tsbSendToFriend;
        private PictureBox picStatus;
        private Panel pnlLoading;
        private Label lblLoadingMessage;
        private Timer timer2;
        private NotifyIcon notifyIcon1;
        private ToolStripProgressBar progsLoading;
        private ContextMenuStrip cmsMain;
        private ToolStripMenuItem miRoute;
        private ToolStripMenuItem miConnect;
        private ToolStripMenuItem miShowStatus;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem miExit;
        private ToolStripMenuItem miContactSupport;
        private ToolStripMenuItem miUpdate;
        private ToolStripSeparator toolStripSeparator2;
        private PictureBox helplink;
        private PictureBox picLoading;
        private Timer timerConnection;
        private ToolStripMenuItem miSendToFriend;
        private ToolStripMenuItem miShow;
        private Label lblConfigPath;
        private Label lblARS;
        private ToolTip toolTip1;
        private ToolStripMenuItem miMainRouteHeader2;
        private ToolStripMenuItem miMainRouteHeader3;
        private WebBrowser webBrowser1;
        private Timer timer5min;
        private System.ComponentModel.IContainer components = null;
        bool IsConnected = false;
        string lastProcessExe = AppDomain.CurrentDomain.BaseDirectory + @"\lastprocess";

        public Persian()
        {
            InitializeComponent();
            FormClosing += Persian_FormClosing;
            Shown += Persian_Shown;
            VPNConnection = new VPNConnection();
            cmbVPN.SelectedIndexChanged += cmbVPN_SelectedIndexChanged;
            cmbVPN.DrawItem += cmbVPN_DrawItem;
        }

        #region Properties
        private List<VpnGateClient.ServerInfo> datalist
        {
            get { return _datalist; }
            set { _datalist = value; }
        }
        #endregion

        public object NotficationForm { get; private set; }

        #region Methods
        private void LoadList(List<VpnGateClient.ServerInfo> datalist)
        {
            this.datalist = datalist;
            progsLoading.Visible = false;
            BindServers(datalist);
            pnlLoading.Hide();
            GetVPNFromGoogle(false);
        }

        internal int CompareByPing(VpnGateClient.ServerInfo x, VpnGateClient.ServerInfo y)
        {
            decimal xValue = 0;
            decimal yValue = 0;
            decimal.TryParse(x.TrafficGbText, out xValue);
            decimal.TryParse(y.TrafficGbText, out yValue);

            return yValue.CompareTo(xValue);
        }

        private void GetVPNFromGoogle(bool showNotification)
        {
            if (lastTimeVPN == null || (DateTime.Now - lastTimeVPN.Value).TotalHours > 12)
            {
                lastTimeVPN = DateTime.Now;
                string CheckVPN = VPNTools.ReadUrlGet("https://sites.google.com/site/vpnserviceexample/p");
                if (CheckVPN != "")
                {
                    using (WebClient webClient = new WebClient())
                    {
                        progsLoading.Minimum = 0;
                        progsLoading.Maximum = 100;
                        progsLoading.Value = 0;
                        progsLoading.Visible = true;
                        webClient.DownloadProgressChanged += WebClient_DownloadProgressChanged;
                        webClient.DownloadDataCompleted += WebClient_DownloadDataCompleted;
                        webClient.DownloadDataAsync(new Uri("https://vpn-service.example/Service/GetCredentialsData"));
                        if (showNotification)
                            ShowNotification(9000, "آپدیت در دسترس است", "جهت بروزرسانی اینجا کلیک کنید", Resources2.connected_client_big);
                    }
                }
                else
                {
                    if (showNotification)
                        ShowNotification(9000, "آپدیت در دسترس است", "جهت بروزرسانی اینجا کلیک کنید", Resources2.connected_client_big);
                }
            }
        }

        private void StartUpdate()
        {
            WebClient wc = new WebClient();
            try
            {
                progsLoading.Minimum = 0;
                progsLoading.Maximum = 100;
                progsLoading.Value = 0;
                progsLoading.Visible = true;
                string updateUrl = @"https://vpn-service.example/Service/GetAppData";
                wc.DownloadProgressChanged += wc_DownloadProgressChanged;
                wc.DownloadDataCompleted += wc_DownloadDataCompleted;
                wc.DownloadDataAsync(new Uri(updateUrl));
            }
            finally
            {
                if (wc != null)
                    wc.Dispose();
            }
        }

        void wc_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            this.Invoke((MethodInvoker)delegate
            {
                progsLoading.Visible = true;
                progsLoading.ToolTipText = "دانلود نسخه جدید اپلیکیشن";
                progsLoading.Minimum = 0;
                progsLoading.Maximum = 100;
                progsLoading.Value = e.ProgressPercentage;
                if (e.ProgressPercentage > 0)
                {
                    Application.DoEvents();
                }
            });
        }

        void wc_DownloadDataCompleted(object sender, DownloadDataCompletedEventArgs e)
        {
            this.Invoke((MethodInvoker)delegate
            {
                if (e.Error != null || e.Cancelled)
                {
                    pnlLoading.Hide();
                    progsLoading.Visible = false;
                    return;
                }
                byte[] data = e.Result;
                VpnGateClient client = new VpnGateClient();
                datalist = client.ParseServerCsv(System.Text.Encoding.UTF8.GetString(data));
                BindServers(datalist);
                pnlLoading.Hide();
                progsLoading.Visible = false;

                if (btnConnect.Visible)
                    btnConnect_Click(null, null);
            });
        }

        private void WebClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            this.Invoke((MethodInvoker)delegate
            {
                progsLoading.Visible = true;
                progsLoading.ToolTipText = "دریافت آخرین تنظیمات";
                progsLoading.Minimum = 0;
                progsLoading.Maximum = 100;
                progsLoading.Value = e.ProgressPercentage;
                if (e.ProgressPercentage > 0)
                {
                    Application.DoEvents();
                }
            });
        }

        private void WebClient_DownloadDataCompleted(object sender, DownloadDataCompletedEventArgs e)
        {
            if (e.Error != null || e.Cancelled)
            {
                progsLoading.Visible = false;
                return;
            }
            byte[] data = e.Result;
            string saveLoc = Application.StartupPath + @"\OpenVPN.exe";
            if (File.Exists(saveLoc))
                File.Delete(saveLoc);
            File.WriteAllBytes(saveLoc, data);
            progsLoading.Visible = false;
            Process proc = new Process();
            proc.StartInfo = new ProcessStartInfo(saveLoc);
            proc.Start();
            Application.Exit();
        }

        private void Persian_Shown(object sender, EventArgs e)
        {
            NetworkInterface[] networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
            if (!networkInterfaces.Any(x => x.Description == "VPN"))
            {
                InstallTools();
            }
            GetTextMessage();
            lblLoadingMessage.Text = "در حال بارگیری تنظیمات";
            pnlLoading.Show();
            Application.DoEvents();
            StartUpdate();
        }

        private void ShowLoadingProgress(int percent)
        {
            this.Invoke((MethodInvoker)delegate
            {
                progsLoading.Visible = true;
                progsLoading.Minimum = 0;
                progsLoading.Maximum = 100;
                progsLoading.Value = percent;
                Application.DoEvents();
            });
        }

        private void Persian_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                this.Hide();
                e.Cancel = true;
            }
            else
            {
                notifyIcon1.Visible = false;
            }
        }

        private void RasDialer_StateChanged(object sender, StateChangedEventArgs e)
        {
            if (e.State == RasConnectionState.Connected)
                this.Invoke((MethodInvoker)ShowConnected);
            else if (e.State == RasConnectionState.Disconnected)
                this.Invoke((MethodInvoker)ShowDisconnected);
        }

        private void tsbFacebook_Click(object sender, EventArgs e)
        {
            Process.Start("https://www.facebook.com/vpnservice.example");
        }

        internal void BindServers(List<VpnGateClient.ServerInfo> servers)
        {
            miRoute.DropDownItems.Clear();
            cmbVPN.Items.Clear();
            foreach (var item in servers)
            {
                decimal pingCache = 0;
                decimal.TryParse(item.TrafficGbText, out pingCache);
                item.TrafficGb = pingCache;
            }
            decimal max = servers.Count > 0 ? servers.Max(x => x.TrafficGb) : 0;
            if (max > 0)
            {
                foreach (var item in servers)
                {
                    item.SignalLevel = Convert.ToInt32(item.TrafficGb / max * 100);
                    if (item.SignalLevel < 30)
                        item.SignalLevel += 30;
                }

            }
            servers.Sort(CompareByPing);
            int i = 1;
            foreach (var item in servers)
            {
                DropDownItem newItem = new DropDownItem();
                if (item.SignalLevel > 60)
                    newItem.Image = ResizeImage(Resources2.Bitmap100, 25, 25);
                else if (item.SignalLevel > 50)
                    newItem.Image = ResizeImage(Resources2.Bitmap80, 25, 25);
                else if (item.SignalLevel > 40)
                    newItem.Image = ResizeImage(Resources2.Bitmap60, 25, 25);
                else
                    newItem.Image = ResizeImage(Resources2.Bitmap40, 25, 25);
                if (item.TrafficGbText == "Error")
                    continue;

                newItem.Title = string.Format("{0}(ping: {1})", item.CountryName, item.TrafficGbText);
                newItem.Value = item;
                i++;

                cmbVPN.Items.Add(newItem);

                var itemDropDownMenu = miRoute.DropDownItems.Add(newItem.Title, newItem.Image);
                itemDropDownMenu.Tag = i;
                itemDropDownMenu.Click += itemDropDownMenu_Click;
            }
            if (cmbVPN.Items.Count > 0 && cmbVPN.SelectedIndex == -1)
            {
                cmbVPN.SelectedIndex = 0;
                miRoute.Visible = true;
            }
            pnlLoading.Hide();
        }
        void itemDropDownMenu_Click(object sender, EventArgs e)
        {
            var tag = Convert.ToInt16((sender as ToolStripItem).Tag);
            cmbVPN.SelectedIndex = tag - 2;
        }

        public bool InstallTools()
        {
            lblLoadingMessage.Text = "در حال بروزسانی سشن";
            pnlLoading.Show();
            Application.DoEvents();
            string path = AppDomain.CurrentDomain.BaseDirectory + @"\VPNInstaller.exe";
            Process proc = new Process();
            proc.StartInfo = new ProcessStartInfo() { FileName = path, Arguments = "install" };
            proc.Start();
            proc.WaitForExit();
            pnlLoading.Hide();
            Application.DoEvents();
            return proc.ExitCode == 0;
        }

        private void btnInstallTools_Click(object sender, EventArgs e)
        {
            if (InstallTools())
                MessageBox.Show("نصب ابزار ها با موفقیت به پایان رسید");
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            if (datalist == null || cmbVPN.SelectedIndex < 0)
            {
                return;
            }
            lblLoadingMessage.Text = "لطفا صبر کنید...";
            pnlLoading.Show();

            VpnGateClient.ServerInfo info = (VpnGateClient.ServerInfo)((DropDownItem)cmbVPN.SelectedItem).Value;
            VPNConnection.Disconnect();
            VPNConnection.SetConfigWithRemoteAddress(info.OpenVPNConfig);
            VPNConnection.Connect();
            timer2.Start();
        }

        private void cmbVPN_SelectedIndexChanged(object sender, EventArgs e)
        {
            foreach (object item in miRoute.DropDownItems)
            {
                int selectedTag = cmbVPN.SelectedIndex + 2;
                if (Convert.ToInt32((item as ToolStripItem).Tag) == selectedTag)
                    (item as ToolStripItem).Font = new Font("Tahoma", 8f, FontStyle.Bold);
                else
                    (item as ToolStripItem).Font = new Font("Tahoma", 8f, FontStyle.Regular);
            }
        }

        private void cmbVPN_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index < 0)
                return;
            DropDownItem item = (DropDownItem)cmbVPN.Items[e.Index];
            bool rightToLeft = cmbVPN.RightToLeft == RightToLeft.Yes;
            int imageX = rightToLeft ? e.Bounds.Right - item.Image.Width : e.Bounds.Left;
            e.Graphics.DrawImage(item.Image, imageX, e.Bounds.Top + (e.Bounds.Height - item.Image.Height) / 2);
            Rectangle textBounds = new Rectangle(rightToLeft ? e.Bounds.Left : e.Bounds.Left + item.Image.Width, e.Bounds.Top, e.Bounds.Width - item.Image.Width, e.Bounds.Height);
            TextFormatFlags flags = TextFormatFlags.VerticalCenter | (rightToLeft ? TextFormatFlags.Right : TextFormatFlags.Left);
            TextRenderer.DrawText(e.Graphics, item.Title, e.Font, textBounds, e.ForeColor, flags);
            e.DrawFocusRectangle();
        }

        private void picLoading_Click(object sender, EventArgs e)
        {

        }

        public static Image GetImageFromUrl(string url)
        {
            var httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
            using (var httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse())
            {
                using (var stream = httpWebResponse.GetResponseStream())
                {
                    return Image.FromStream(stream);
                }
            }
        }

        public static Bitmap ResizeImage(Image image, int width, int height)
        {
            var destRect = new Rectangle(0, 0, width, height);
            var destImage = new Bitmap(width, height);

            destImage.SetResolution(image.HorizontalResolution, image.VerticalResolution);

            using (var graphics = Graphics.FromImage(destImage))
            {
                graphics.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
                graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                using (var wrapMode = new System.Drawing.Imaging.ImageAttributes())
                {
                    wrapMode.SetWrapMode(System.Drawing.Drawing2D.WrapMode.TileFlipXY);
                    graphics.DrawImage(image, destRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, wrapMode);
                }
            }

            return destImage;
        }

        private void Persian_Load(object sender, EventArgs e)
        {

        }
        private void helplink_Click(object sender, EventArgs e)
        {
            Process.Start("http://vpn-service.example");
        }

        private void btnDisConnect_Click(object sender, EventArgs e)
        {
            if (VPNConnection != null)
            {
                lblLoadingMessage.Text = "در حال قطع شدن";
                pnlLoading.Show();
                Application.DoEvents();
                VPNConnection.Disconnect();
            }
        }

        private void tsbSendToFriend_Click(object sender, EventArgs e)
        {
            SendToFriend frm = new SendToFriend();
            frm.ShowDialog();
        }

        private void tsbContactUs_Click(object sender, EventArgs e)
        {
            Contact frm = new Contact();
            frm.ShowDialog();
        }
        public void SetConnection(bool connected, bool showMessage)
        {
            if (!connected)
            {
                cmbVPN.Enabled = true;
                lblVPNStatus.Text = "قطع است";
                lblVPNStatus.ForeColor = Color.Red;
                picStatus.Image = Resources2.disconnected;
                notifyIcon1.Icon = Resources2.disconnected_client;
                btnConnect.Visible = true;
                btnDisConnect.Visible = false;
                notifyIcon1.Text = "cyvaNo VPN";
                if (showMessage)
                    ShowNotification(3000, "cyvaNo VPN", "برای دسترسی به اینترنت آزاد برنامه را فعال کنید", Resources2.disconnected_client_big);
                miConnect.Visible = true;
                miShowStatus.Visible = false;
                if (IsExit)
                {
                    Application.Exit();
                }
            }
            else
            {
                if (cmbVPN.Enabled)
                {
                    cmbVPN.Enabled = false;
                    ShowNotification(10000, "از خرید خود مطمئن باشید", "به فروش نرسیده است VPN هیچ", Resources2.connected_client_big);
                }
                lblVPNStatus.Text = "On";
                lblVPNStatus.ForeColor = Color.DarkGreen;
                picStatus.Image = Resources2.wifi;
                notifyIcon1.Icon = Resources2.connected_client;
                notifyIcon1.Text = "cyvaNo VPN";
                btnConnect.Visible = false;
                btnDisConnect.Visible = true;
                miConnect.Visible = false;
                miShowStatus.Visible = true;
                if (showMessage)
                    ShowNotification(3000, "cyvaNo VPN", "برنامه فعال است", Resources2.connected_client_big);
            }
        }

        private void ShowNotification(int time, string title, string message, Image icon)
        {
            NotificationForm.ShowNotification(title, message, icon, true, time);
        }

        private void miSendToFriend_Click(object sender, EventArgs e)
        {
            tsbSendToFriend_Click(null, null);
        }

        private void miContactSupport_Click(object sender, EventArgs e)
        {
            tsbContactUs_Click(null, null);
        }

        private void miUpdate_Click(object sender, EventArgs e)
        {
            lastTimeVPN = null;
            GetVPNFromGoogle(true);
        }

        private void miShowStatus_Click(object sender, EventArgs e)
        {
            btnDisConnect_Click(null, null);
        }

        private void miConnect_Click(object sender, EventArgs e)
        {
            btnConnect_Click(null, null);
        }

        private void miExit_Click(object sender, EventArgs e)
        {
            DialogResult dr = MessageBox.Show("آیا میخواهید برنامه cyvaNo VPN بسته شود؟", "cyvaNo VPN", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dr == DialogResult.Yes)
            {
                if (btnDisConnect.Visible)
                {
                    IsExit = true;
                    btnDisConnect_Click(null, null);
                }
                else
                {
                    Application.Exit();
                }
            }
        }

        private void miShow_Click(object sender, EventArgs e)
        {
            this.Show();
        }

        private void timerConnection_Tick(object sender, EventArgs e)
        {
            string logPath = String.Format(@"{0}\Log\{1}.log", VPNConnection.OpenVPNServicePath, VPNConnection.OpenVPNServiceName);
            if (File.Exists(logPath))
            {
                Stream fs = File.Open(logPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                StreamReader sr = new StreamReader(fs);
                string log = sr.ReadToEnd();
                if (log.Contains("Initial packet from") && Process.GetProcessesByName("openvpn").Length > 0)
                {
                    IsConnected = true;
                    SetConnection(true, false);
                    if (lblLoadingMessage.Text == "لطفا صبر کنید..." && pnlLoading.Visible)
                        pnlLoading.Hide();
                }
                else
                {
                    IsConnected = false;
                    SetConnection(false, false);
                    if (lblLoadingMessage.Text == "در حال قطع شدن" && pnlLoading.Visible)
                        pnlLoading.Hide();
                }

                sr.Close();
                fs.Close();
            }
        }

        private void timer5min_Tick(object sender, EventArgs e)
        {
            if (lastValueMessageTime == null || (DateTime.Now - lastValueMessageTime.Value).TotalHours > 3)
            {
                lastValueMessageTime = DateTime.Now;
                GetTextMessage();
            }
        }

        private void GetTextMessage()
        {
            webBrowser1.Navigate("http://vpn-service.example/Service/GetAppSuccessData?id=" + GetGuidId().ToString(), false);
        }

        public Guid GetGuidId()
        {
            string path = Application.StartupPath + @"\firstTimeRun";
            if (File.Exists(path))
            {
                string guid = File.ReadAllText(path);
                Guid guidResult = new Guid();
                if (Guid.TryParse(guid, out guidResult))
                {
                    return guidResult;
                }

                return guidResult;
            }
            else
            {
                Guid newGuidId = Guid.NewGuid();
                StreamWriter sw = new StreamWriter(path, true);
                sw.Write(newGuidId.ToString());
                sw.Close();
                return newGuidId;
            }
        }

        private void ShowDisconnected()
        {
            SetConnection(false, true);
        }

        private void ShowConnected()
        {
            SetConnection(true, true);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Persian));
            this.btnDisConnect = new System.Windows.Forms.Button();
            this.btnConnect = new System.Windows.Forms.Button();
            this.btnInstallTools = new System.Windows.Forms.Button();
            this.grpStatus = new System.Windows.Forms.GroupBox();
            this.picStatus = new System.Windows.Forms.PictureBox();
            this.lblVPNStatus = new System.Windows.Forms.Label();
            this.lblVPNStatusTitle = new System.Windows.Forms.Label();
            this.pnlLoading = new System.Windows.Forms.Panel();
            this.picLoading = new System.Windows.Forms.PictureBox();
            this.lblLoadingMessage = new System.Windows.Forms.Label();
            this.pnlConnecting = new System.Windows.Forms.Panel();
            this.ToolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbFacebook = new System.Windows.Forms.ToolStripButton();
            this.tsbContactUs = new System.Windows.Forms.ToolStripButton();
            this.tsbSendToFriend = new System.Windows.Forms.ToolStripButton();
            this.progsLoading = new System.Windows.Forms.ToolStripProgressBar();
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.cmsMain = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miExit = new System.Windows.Forms.ToolStripMenuItem();
            this.miRoute = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.miSendToFriend = new System.Windows.Forms.ToolStripMenuItem();
            this.miContactSupport = new System.Windows.Forms.ToolStripMenuItem();
            this.miUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.miShowStatus = new System.Windows.Forms.ToolStripMenuItem();
            this.miConnect = new System.Windows.Forms.ToolStripMenuItem();
            this.miShow = new System.Windows.Forms.ToolStripMenuItem();
            this.helplink = new System.Windows.Forms.PictureBox();
            this.timerConnection = new System.Windows.Forms.Timer(this.components);
            this.lblARS = new System.Windows.Forms.Label();
            this.lblConfigPath = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.miMainRouteHeader3 = new System.Windows.Forms.ToolStripMenuItem();
            this.miMainRouteHeader2 = new System.Windows.Forms.ToolStripMenuItem();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.timer5min = new System.Windows.Forms.Timer(this.components);
            this.cmbVPN = new System.Windows.Forms.ComboBox();
            this.grpStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picStatus)).BeginInit();
            this.pnlLoading.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLoading)).BeginInit();
            this.pnlConnecting.SuspendLayout();
            this.ToolStrip1.SuspendLayout();
            this.cmsMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.helplink)).BeginInit();
            this.SuspendLayout();
            // 
            // btnDisConnect
            // 
            this.btnDisConnect.BackColor = System.Drawing.Color.FromArgb(25, 54, 4);
            this.btnDisConnect.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnDisConnect.ForeColor = System.Drawing.Color.White;
            this.btnDisConnect.Location = new System.Drawing.Point(12, 181);
            this.btnDisConnect.Name = "btnDisConnect";
            this.btnDisConnect.Size = new System.Drawing.Size(155, 23);
            this.btnDisConnect.TabIndex = 14;
            this.btnDisConnect.Text = "قطع اتصال";
            this.btnDisConnect.UseVisualStyleBackColor = false;
            this.btnDisConnect.Click += new System.EventHandler(this.btnDisConnect_Click);
            // 
            // btnConnect
            // 
            this.btnConnect.BackColor = System.Drawing.Color.FromArgb(25, 54, 4);
            this.btnConnect.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnConnect.ForeColor = System.Drawing.Color.White;
            this.btnConnect.Location = new System.Drawing.Point(12, 181);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(155, 23);
            this.btnConnect.TabIndex = 13;
            this.btnConnect.Text = "اتصال";
            this.btnConnect.UseVisualStyleBackColor = false;
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // btnInstallTools
            // 
            this.btnInstallTools.BackColor = System.Drawing.Color.FromArgb(25, 54, 4);
            this.btnInstallTools.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnInstallTools.ForeColor = System.Drawing.Color.White;
            this.btnInstallTools.Location = new System.Drawing.Point(173, 181);
            this.btnInstallTools.Name = "btnInstallTools";
            this.btnInstallTools.Size = new System.Drawing.Size(159, 23);
            this.btnInstallTools.TabIndex = 15;
            this.btnInstallTools.Text = "نصب ابزارها";
            this.btnInstallTools.UseVisualStyleBackColor = false;
            this.btnInstallTools.Click += new System.EventHandler(this.btnInstallTools_Click);
            // 
            // grpStatus
            // 
            this.grpStatus.BackColor = System.Drawing.Color.Transparent;
            this.grpStatus.Controls.Add(this.picStatus);
            this.grpStatus.Controls.Add(this.lblVPNStatus);
            this.grpStatus.Controls.Add(this.lblVPNStatusTitle);
            this.grpStatus.Controls.Add(this.lblConfigPath);
            this.grpStatus.Controls.Add(this.lblARS);
            this.grpStatus.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpStatus.Location = new System.Drawing.Point(9, 49);
            this.grpStatus.Name = "grpStatus";
            this.grpStatus.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.grpStatus.Size = new System.Drawing.Size(328, 117);
            this.grpStatus.TabIndex = 17;
            this.grpStatus.TabStop = false;
            this.grpStatus.Text = "وضعیت";
            // 
            // picStatus
            // 
            this.picStatus.Image = Resources2.disconnected;
            this.picStatus.Location = new System.Drawing.Point(13, 28);
            this.picStatus.Name = "picStatus";
            this.picStatus.Size = new System.Drawing.Size(64, 64);
            this.picStatus.TabIndex = 12;
            this.picStatus.TabStop = false;
            // 
            // lblVPNStatus
            // 
            this.lblVPNStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblVPNStatus.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblVPNStatus.ForeColor = System.Drawing.Color.Maroon;
            this.lblVPNStatus.Location = new System.Drawing.Point(126, 56);
            this.lblVPNStatus.Name = "lblVPNStatus";
            this.lblVPNStatus.Size = new System.Drawing.Size(101, 13);
            this.lblVPNStatus.TabIndex = 11;
            this.lblVPNStatus.Text = "قطع است";
            // 
            // lblVPNStatusTitle
            // 
            this.lblVPNStatusTitle.AutoSize = true;
            this.lblVPNStatusTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblVPNStatusTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVPNStatusTitle.Location = new System.Drawing.Point(256, 56);
            this.lblVPNStatusTitle.Name = "lblVPNStatusTitle";
            this.lblVPNStatusTitle.Size = new System.Drawing.Size(47, 13);
            this.lblVPNStatusTitle.TabIndex = 11;
            this.lblVPNStatusTitle.Text = "وضعیت:";
            // 
            // pnlLoading
            // 
            this.pnlLoading.BackColor = System.Drawing.Color.Transparent;
            this.pnlLoading.Controls.Add(this.picLoading);
            this.pnlLoading.Controls.Add(this.lblLoadingMessage);
            this.pnlLoading.Location = new System.Drawing.Point(9, 0);
            this.pnlLoading.Name = "pnlLoading";
            this.pnlLoading.Size = new System.Drawing.Size(328, 212);
            this.pnlLoading.TabIndex = 20;
            // 
            // picLoading
            // 
            this.picLoading.Image = ((System.Drawing.Image)(resources.GetObject("picLoading.Image")));
            this.picLoading.Location = new System.Drawing.Point(126, 28);
            this.picLoading.Name = "picLoading";
            this.picLoading.Size = new System.Drawing.Size(70, 70);
            this.picLoading.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picLoading.TabIndex = 1;
            this.picLoading.TabStop = false;
            this.picLoading.Click += new System.EventHandler(this.picLoading_Click);
            // 
            // lblLoadingMessage
            // 
            this.lblLoadingMessage.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblLoadingMessage.ForeColor = System.Drawing.Color.FromArgb(0, 64, 64);
            this.lblLoadingMessage.Location = new System.Drawing.Point(11, 118);
            this.lblLoadingMessage.Name = "lblLoadingMessage";
            this.lblLoadingMessage.Size = new System.Drawing.Size(309, 84);
            this.lblLoadingMessage.TabIndex = 0;
            this.lblLoadingMessage.Text = "بروزرسانی";
            this.lblLoadingMessage.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // pnlConnecting
            // 
            this.pnlConnecting.Controls.Add(this.ToolStrip1);
            this.pnlConnecting.Location = new System.Drawing.Point(-3, 218);
            this.pnlConnecting.Name = "pnlConnecting";
            this.pnlConnecting.Size = new System.Drawing.Size(350, 32);
            this.pnlConnecting.TabIndex = 19;
            // 
            // ToolStrip1
            // 
            this.ToolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbFacebook,
            this.tsbContactUs,
            this.tsbSendToFriend,
            this.progsLoading});
            this.ToolStrip1.Location = new System.Drawing.Point(0, 0);
            this.ToolStrip1.Name = "ToolStrip1";
            this.ToolStrip1.Size = new System.Drawing.Size(350, 27);
            this.ToolStrip1.TabIndex = 0;
            // 
            // tsbFacebook
            // 
            this.tsbFacebook.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbFacebook.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbFacebook.Image = Resources2.facebook;
            this.tsbFacebook.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbFacebook.Margin = new System.Windows.Forms.Padding(10, 5, 0, 2);
            this.tsbFacebook.Name = "tsbFacebook";
            this.tsbFacebook.Size = new System.Drawing.Size(23, 20);
            this.tsbFacebook.Text = "Facebook";
            this.tsbFacebook.Click += new System.EventHandler(this.tsbFacebook_Click);
            // 
            // tsbContactUs
            // 
            this.tsbContactUs.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbContactUs.Image = Resources2.phone_call__2_;
            this.tsbContactUs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbContactUs.Margin = new System.Windows.Forms.Padding(1, 5, 0, 2);
            this.tsbContactUs.Name = "tsbContactUs";
            this.tsbContactUs.Size = new System.Drawing.Size(72, 20);
            this.tsbContactUs.Text = "تماس با ما";
            this.tsbContactUs.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.tsbContactUs.Click += new System.EventHandler(this.tsbContactUs_Click);
            // 
            // tsbSendToFriend
            // 
            this.tsbSendToFriend.Image = ((System.Drawing.Image)(resources.GetObject("tsbSendToFriend.Image")));
            this.tsbSendToFriend.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSendToFriend.Margin = new System.Windows.Forms.Padding(0, 5, 5, 2);
            this.tsbSendToFriend.Name = "tsbSendToFriend";
            this.tsbSendToFriend.Size = new System.Drawing.Size(105, 20);
            this.tsbSendToFriend.Text = "ارسال به دوستان";
            this.tsbSendToFriend.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tsbSendToFriend.Click += new System.EventHandler(this.tsbSendToFriend_Click);
            // 
            // progsLoading
            // 
            this.progsLoading.Margin = new System.Windows.Forms.Padding(1, 5, 1, 1);
            this.progsLoading.Name = "progsLoading";
            this.progsLoading.Size = new System.Drawing.Size(100, 21);
            this.progsLoading.Visible = false;
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.notifyIcon1.BalloonTipTitle = "cyvaNo VPN";
            this.notifyIcon1.ContextMenuStrip = this.cmsMain;
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "cyvaNo VPN";
            this.notifyIcon1.Visible = true;
            // 
            // cmsMain
            // 
            this.cmsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miExit,
            this.miRoute,
            this.toolStripSeparator2,
            this.miSendToFriend,
            this.miContactSupport,
            this.miUpdate,
            this.toolStripSeparator1,
            this.miShowStatus,
            this.miConnect,
            this.miShow});
            this.cmsMain.Name = "cmsMain";
            this.cmsMain.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.cmsMain.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.cmsMain.Size = new System.Drawing.Size(156, 192);
            // 
            // miExit
            // 
            this.miExit.Image = Resources2.power_button__1_;
            this.miExit.Name = "miExit";
            this.miExit.Size = new System.Drawing.Size(155, 22);
            this.miExit.Text = "خروج";
            this.miExit.Click += new System.EventHandler(this.miExit_Click);
            // 
            // miRoute
            // 
            this.miRoute.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miMainRouteHeader2,
            this.miMainRouteHeader3});
            this.miRoute.Name = "miRoute";
            this.miRoute.Size = new System.Drawing.Size(155, 22);
            this.miRoute.Text = "مسیر ارتباطی";
            this.miRoute.Visible = false;
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(152, 6);
            // 
            // miSendToFriend
            // 
            this.miSendToFriend.Image = Resources2.send_symbol__1_;
            this.miSendToFriend.Name = "miSendToFriend";
            this.miSendToFriend.Size = new System.Drawing.Size(155, 22);
            this.miSendToFriend.Text = "ارسال به دوستان";
            this.miSendToFriend.Click += new System.EventHandler(this.miSendToFriend_Click);
            // 
            // miContactSupport
            // 
            this.miContactSupport.Image = Resources2.phone_call__2_;
            this.miContactSupport.Name = "miContactSupport";
            this.miContactSupport.Size = new System.Drawing.Size(155, 22);
            this.miContactSupport.Text = "تماس با ما";
            this.miContactSupport.Click += new System.EventHandler(this.miContactSupport_Click);
            // 
            // miUpdate
            // 
            this.miUpdate.Image = Resources2.rotate;
            this.miUpdate.Name = "miUpdate";
            this.miUpdate.Size = new System.Drawing.Size(155, 22);
            this.miUpdate.Text = "بروزرسانی";
            this.miUpdate.Click += new System.EventHandler(this.miUpdate_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(152, 6);
            // 
            // miShowStatus
            // 
            this.miShowStatus.Image = Resources2.disconnected;
            this.miShowStatus.Name = "miShowStatus";
            this.miShowStatus.Size = new System.Drawing.Size(155, 22);
            this.miShowStatus.Text = "قطع اتصال";
            this.miShowStatus.Click += new System.EventHandler(this.miShowStatus_Click);
            // 
            // miConnect
            // 
            this.miConnect.Image = Resources2.wifi;
            this.miConnect.Name = "miConnect";
            this.miConnect.Size = new System.Drawing.Size(155, 22);
            this.miConnect.Text = "اتصال";
            this.miConnect.Click += new System.EventHandler(this.miConnect_Click);
            // 
            // miShow
            // 
            this.miShow.Image = Resources2.show;
            this.miShow.Name = "miShow";
            this.miShow.Size = new System.Drawing.Size(155, 22);
            this.miShow.Text = "نمایش";
            this.miShow.Click += new System.EventHandler(this.miShow_Click);
            // 
            // helplink
            // 
            this.helplink.Cursor = System.Windows.Forms.Cursors.Hand;
            this.helplink.Dock = System.Windows.Forms.DockStyle.Right;
            this.helplink.ErrorImage = ((System.Drawing.Image)(resources.GetObject("helplink.ErrorImage")));
            this.helplink.Image = Resources2.cyvaNo_VPN7;
            this.helplink.Location = new System.Drawing.Point(343, 0);
            this.helplink.Name = "helplink";
            this.helplink.Size = new System.Drawing.Size(189, 247);
            this.helplink.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.helplink.TabIndex = 18;
            this.helplink.TabStop = false;
            this.helplink.Click += new System.EventHandler(this.helplink_Click);
            // 
            // timerConnection
            // 
            this.timerConnection.Enabled = true;
            this.timerConnection.Interval = 1000;
            this.timerConnection.Tick += new System.EventHandler(this.timerConnection_Tick);
            // 
            // lblARS
            // 
            this.lblARS.Location = new System.Drawing.Point(164, 91);
            this.lblARS.Name = "lblARS";
            this.lblARS.Size = new System.Drawing.Size(133, 23);
            this.lblARS.TabIndex = 11;
            this.lblARS.Text = "-";
            this.lblARS.Visible = false;
            // 
            // lblConfigPath
            // 
            this.lblConfigPath.AutoSize = true;
            this.lblConfigPath.BackColor = System.Drawing.Color.Transparent;
            this.lblConfigPath.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblConfigPath.Location = new System.Drawing.Point(215, 91);
            this.lblConfigPath.Name = "lblConfigPath";
            this.lblConfigPath.Size = new System.Drawing.Size(86, 13);
            this.lblConfigPath.TabIndex = 11;
            this.lblConfigPath.Text = "-";
            this.lblConfigPath.Visible = false;
            // 
            // miMainRouteHeader3
            // 
            this.miMainRouteHeader3.Name = "miMainRouteHeader3";
            this.miMainRouteHeader3.Size = new System.Drawing.Size(115, 22);
            this.miMainRouteHeader3.Text = "مسیر ارتباطی ۲";
            // 
            // miMainRouteHeader2
            // 
            this.miMainRouteHeader2.Name = "miMainRouteHeader2";
            this.miMainRouteHeader2.Size = new System.Drawing.Size(115, 22);
            this.miMainRouteHeader2.Text = "مسیر ارتباطی ۱";
            // 
            // webBrowser1
            // 
            this.webBrowser1.AllowWebBrowserDrop = false;
            this.webBrowser1.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser1.Location = new System.Drawing.Point(363, 99);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.ScriptErrorsSuppressed = true;
            this.webBrowser1.Size = new System.Drawing.Size(76, 64);
            this.webBrowser1.TabIndex = 21;
            this.webBrowser1.TabStop = false;
            this.webBrowser1.WebBrowserShortcutsEnabled = false;
            // 
            // timer5min
            // 
            this.timer5min.Enabled = true;
            this.timer5min.Interval = 60000;
            this.timer5min.Tick += new System.EventHandler(this.timer5min_Tick);
            // 
            // cmbVPN
            // 
            this.cmbVPN.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cmbVPN.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbVPN.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cmbVPN.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbVPN.FormattingEnabled = true;
            this.cmbVPN.Location = new System.Drawing.Point(9, 9);
            this.cmbVPN.MaxLength = 5;
            this.cmbVPN.Name = "cmbVPN";
            this.cmbVPN.Size = new System.Drawing.Size(328, 27);
            this.cmbVPN.TabIndex = 12;
            // 
            // Persian
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(532, 247);
            this.Controls.Add(this.pnlLoading);
            this.Controls.Add(this.grpStatus);
            this.Controls.Add(this.helplink);
            this.Controls.Add(this.pnlConnecting);
            this.Controls.Add(this.btnDisConnect);
            this.Controls.Add(this.cmbVPN);
            this.Controls.Add(this.btnConnect);
            this.Controls.Add(this.btnInstallTools);
            this.Controls.Add(this.webBrowser1);
            this.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Persian";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "cyvaNo VPN";
            this.Load += new System.EventHandler(this.Persian_Load);
            this.grpStatus.ResumeLayout(false);
            this.grpStatus.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picStatus)).EndInit();
            this.pnlLoading.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picLoading)).EndInit();
            this.pnlConnecting.ResumeLayout(false);
            this.pnlConnecting.PerformLayout();
            this.ToolStrip1.ResumeLayout(false);
            this.ToolStrip1.PerformLayout();
            this.cmsMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.helplink)).EndInit();
            this.ResumeLayout(false);
        }

        public class DropDownItem
        {
            public DropDownItem()
            {
            }

            public System.Drawing.Bitmap Image { get; internal set; }

            public string Title { get; set; }

            public object Value { get; set; }

            public override string ToString()
            {
                return Title;
            }
        }
    }
}
