/*
 * Logs the user in by showing a QR code and polling every two seconds until the code is scanned.
 * ShowQRCode fetches a code and its image and records when the code expires. Each timer tick
 * fetches a new code when none is held or the old one has expired; otherwise it asks for the
 * scanning user's id, then an access token and user info. On success the token and info go into
 * static fields for other code to read, the calendar account is updated and saved, and
 * DialogResult is set to OK.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DesktopiCalendar.Core;
using DesktopiCalendar.Kernel;
using DesktopiCalendar.Kernel.Calendars;

namespace DesktopiCalendar
{
    /// <summary>
    /// 登录：显示微信二维码，扫码后取访问令牌和用户信息，设置账号
    /// </summary>
    public class LoginWindow : Form
    {
        public static RestClient.AccessToken AccessToken;
        public static RestClient.MeInfo MeInfo;

        private PictureBox picCode;
        private Label lblInfo;
        private Timer timer;
        private RestClient.Code code = null;
        private DateTime codeExpire;

        public LoginWindow()
        {
            InitializeComponent();
            this.Text = Languages.GetResString("formLoginText");
        }

        private void LoginWindow_Load(object sender, EventArgs e)
        {
            ShowQRCode();
            timer.Start();
        }

        //取二维码；取不到时下次轮询再取
        private void ShowQRCode()
        {
            code = RestClient.GetQRCodes();
            if (code == null)
            {
                lblInfo.Text = Languages.GetResString("formLoginFailedText");
                return;
            }
            int seconds;
            // A missing or unreadable expiry leaves seconds at 0, so the code counts as expired at
            // once and the next tick requests a new one.
            int.TryParse(code.ExpireSeconds, out seconds);
            codeExpire = DateTime.Now.AddSeconds(seconds);
            Stream stream = RestClient.GetQRCodesImage(code.Ticket);
            if (stream != null)
                picCode.Image = Image.FromStream(stream);
            lblInfo.Text = Languages.GetResString("formLoginScanText");
        }

        //轮询扫码结果，扫码后登录
        private void timer_Tick(object sender, EventArgs e)
        {
            if (code == null || DateTime.Now > codeExpire)
            {
                ShowQRCode();
                return;
            }
            RestClient.OpenID openid = RestClient.GetOpenID(code.SceneID);
            if (openid == null || string.IsNullOrEmpty(openid.ID))
                return;
            RestClient.AccessToken token = RestClient.GetAccessToken(openid.ID);
            if (token == null)
            {
                // Clearing the code makes the next tick fetch a fresh QR code instead of polling
                // this one again.
                code = null;
                return;
            }
            // Polling stops here so the login steps below run only once.
            timer.Stop();
            AccessToken = token;
            MeInfo = RestClient.GetMeInfo(token.Token);
            SetAccount(openid.ID, token.UnionID);
            this.DialogResult = DialogResult.OK;
        }

        //设置当前账号：没有时添加，没有分类时加 Default 分类，然后保存
        private static void SetAccount(string openId, string unionId)
        {
            CalendarManager manager = CalendarManager.Instance();
            // Compared before UnionId is overwritten. Only a different account clears the selected
            // calendar and reloads calendars, while the save at the end happens in every case.
            bool changed = manager.UnionId != unionId;
            manager.OpenId = openId;
            manager.UnionId = unionId;
            manager.LastLogin = DateTime.Now;
            if (manager.ListCategory == null)
            {
                Bridanex account = new Bridanex();
                account.UnionID = unionId;
                manager.ListAccount.Add(account);
            }
            if (manager.ListCategory.Count == 0)
            {
                CalendarCategory category = new CalendarCategory();
                category.Name = "Default";
                category.CategoryId = Guid.NewGuid().ToString();
                manager.ListCategory.Add(category);
            }
            if (changed)
            {
                //换了账号：加载这个账号的日历
                CalendarManager.SelectedCalendar = null;
                manager.LoadCalenar();
            }
            manager.SaveToFile();
        }

        private void InitializeComponent()
        {
            this.picCode = new PictureBox();
            this.lblInfo = new Label();
            this.timer = new Timer();
            this.SuspendLayout();
            this.picCode.Location = new Point(20, 12);
            this.picCode.Size = new Size(200, 200);
            this.picCode.SizeMode = PictureBoxSizeMode.Zoom;
            this.lblInfo.Location = new Point(12, 220);
            this.lblInfo.Size = new Size(216, 36);
            this.lblInfo.TextAlign = ContentAlignment.MiddleCenter;
            this.timer.Interval = 2000;
            this.timer.Tick += new EventHandler(this.timer_Tick);
            this.ClientSize = new Size(240, 264);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.picCode, this.lblInfo });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new EventHandler(this.LoginWindow_Load);
            this.ResumeLayout(false);
        }
    }
}
