/*
 * Drives the QR-code sign-in window. On load or refresh it asks Service for a uuid, turns the uuid
 * into a QR bitmap shown in panel1, and then polls the server with that uuid on every timer tick
 * until the scan is confirmed, the code expires or a time limit passes. One callback, GetUUID,
 * handles both the uuid reply and the polling replies, told apart by the content tag, and it
 * switches to the UI thread through Invoke when needed. CurrentState and lasttime are shared
 * between that callback and timer1_Tick: each phase change resets lasttime, and the tick measures
 * elapsed seconds against a limit for each phase. A confirmed scan copies the user record into
 * Func, writes local settings and database files, refreshes company module data over HTTP when it
 * is unknown, then hides the form and sets the phone login form's DialogResult to OK.
 */
using solnotra.Tool;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using static solnotra.SearchCompany;

namespace solnotra
{
    public partial class ScanForm : CCWin.SkinMain
    {
        /// <summary>
        /// Screen position the form was opened at. zhanghao_MouseClick refreshes it from the
        /// current Left and Top before placing phoneLogin there, so switching forms keeps the
        /// window in the same place.
        /// </summary>
        private System.Drawing.Point ShowPos = new System.Drawing.Point(0, 0);
        /// <summary>
        /// 调用登录界面
        /// </summary>
        private phoneInputForm phoneLogin;
        /// <summary>
        /// Supplies the normal, hover and leave colours of the account-login tab label.
        /// </summary>
        private SearchCompany.ColourStatus Colorstatus;

        /// <summary>
        /// Start of the current waiting period. Every entry into GettingQRCode, WaitingForTheScan
        /// or ShowLoadLogining resets it, and timer1_Tick compares against it: 5 s for a uuid, 250
        /// s for a scan and 30 s for the login step.
        /// </summary>
        private DateTime lasttime = DateTime.Now;
        /// <summary>
        /// Uuid from the latest successful GetUUID reply. It is embedded in the QR link and sent
        /// with every poll, so a refresh replaces it and the older code is no longer polled.
        /// </summary>
        private string currentuuid = "";

        /// <summary>
        /// Phase the timer acts on. Each SetShow call is paired with setting this field.
        /// WaitingForTheScan and the final Init after login are set without a SetShow call.
        /// </summary>
        private ShowState CurrentState;
        /// <summary>
        /// Set by timer1_Tick when the login step passes 30 s. GetUUID reads it once login data
        /// arrives to pick which completion path runs, and only the non-timeout path resets it to
        /// false.
        /// </summary>
        private bool timeout = false;

        /// <summary>
        /// Screen phases. SetShow maps each one to a set of visible controls, and timer1_Tick
        /// applies a time limit to three of them.
        /// </summary>
        private enum ShowState
        {
            /// <summary>
            /// Idle: the expired-code background with no message and the spinner hidden. The timer
            /// does nothing in this phase.
            /// </summary>
            Init,
            /// <summary>
            /// Waiting for the uuid reply, with the spinner running in the middle of panel1.
            /// </summary>
            GettingQRCode,
            GetQRCodeFailed,
            /// <summary>
            /// QR code shown and polled on every tick.
            /// </summary>
            WaitingForTheScan,
            QRCodeInvalid,
            /// <summary>
            /// Scan confirmed and login data being loaded. Only the dots image below the split bar
            /// is visible.
            /// </summary>
            ShowLoadLogining,
        }

        /// <summary>
        /// Order matters here. InitializeComponent creates the controls, SetUIFont replaces the
        /// designer fonts, and the spinner settings below replace the designer's preset, radii and
        /// spoke count. Designer edits to these properties are therefore overwritten at run time.
        /// </summary>
        public ScanForm(phoneInputForm phoneLogin1, System.Drawing.Point showpos)
        {
            InitializeComponent();
            SetUIFont();
            ShowInTaskbar = true;
            // Manual start position makes the Location assignment take effect instead of the
            // system placement.
            StartPosition = FormStartPosition.Manual;
            this.Location = showpos;
            ShowPos = showpos;
            phoneLogin = phoneLogin1;
            Colorstatus = new SearchCompany.ColourStatus();
            InitStyle();
            // The hex text pairs build the accent colour RGB(30, 201, 213), which is also used for
            // labelsaoma and labelregister.
            labelrefresh.ForeColor = System.Drawing.Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));

            // The spinner starts hidden and inactive. SetShow(GettingQRCode) turns it on and
            // centres it whenever a uuid request goes out.
            loadingCircle1.Size = new System.Drawing.Size(30, 30);
            loadingCircle1.StylePreset = CustomControl.LoadingCircle.StylePresets.IE7;
            loadingCircle1.OuterCircleRadius = 10;
            loadingCircle1.NumberSpoke = 10;
            loadingCircle1.InnerCircleRadius = 8;
            loadingCircle1.Visible = false;
            loadingCircle1.Active = false;
            // RGB(85, 85, 85), the same grey given to label1 and label2 below.
            loadingCircle1.Color = System.Drawing.Color.FromArgb(Convert.ToInt32("55", 16), Convert.ToInt32("55", 16), Convert.ToInt32("55", 16));

            label1.ForeColor = System.Drawing.Color.FromArgb(Convert.ToInt32("55", 16), Convert.ToInt32("55", 16), Convert.ToInt32("55", 16));
            label2.ForeColor = System.Drawing.Color.FromArgb(Convert.ToInt32("55", 16), Convert.ToInt32("55", 16), Convert.ToInt32("55", 16));

            // Centres the register label horizontally. If the form is 372 wide, the 90-wide label
            // gets x = (372 - 90) / 2 = 141.
            this.labelregister.Location = new System.Drawing.Point((this.Width - this.labelregister.Width) / 2, 339);
            // Puts the screen in the idle layout before Load starts the first request.
            SetShow(ShowState.Init);
            CurrentState = ShowState.Init;
        }

        /// <summary>
        /// GraphicsUnit.Pixel fixes the text at 14 or 16 pixels instead of the point sizes set in
        /// the designer. The two tab labels get the larger 16-pixel size.
        /// </summary>
        private void SetUIFont()
        {
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            label1.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, (byte)134);
            label2.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, (byte)134);
            label5.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, (byte)134);
            labelrefresh.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, (byte)134);
            labelregister.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, (byte)134);
            labelsaoma.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, (byte)134);
            labelzhanghao.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, (byte)134);
        }
        /// <summary>
        /// 设置颜色样式
        /// </summary>
        private void InitStyle()
        {
            // The account tab starts in Colorstatus's first colour, while labelsaoma, the current
            // tab, takes the accent colour. label5 becomes grey RGB(136, 136, 136).
            this.labelzhanghao.ForeColor = Colorstatus.ColorFontStatus1;
            this.labelsaoma.ForeColor = System.Drawing.Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            this.labelregister.ForeColor = System.Drawing.Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            label5.ForeColor = System.Drawing.Color.FromArgb(Convert.ToInt32("88", 16), Convert.ToInt32("88", 16), Convert.ToInt32("88", 16));
        }
        /// <summary>
        /// 二维码界面状态按照参数设置
        /// </summary>
        /// <param name="state"></param>
        private void SetShow(ShowState state)
        {
            // GetUUID, which Service calls back, also calls this method, so the switch is
            // marshalled to the UI thread when needed. Both branches set the same properties,
            // except that the direct GetQRCodeFailed case leaves panel1's image and visibility as
            // they were.
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(delegate
                {
                    switch (state)
                    {
                        case ShowState.Init:
                            label1.Visible = false;
                            label2.Visible = false;
                            pictureBoxlogin.Visible = false;
                            loadingCircle1.Active = false;
                            loadingCircle1.Visible = false;
                            panel1.Visible = true;
                            // Each state that shows the panel resets its background to the
                            // expired-code image, so the previous QR bitmap does not stay on
                            // screen.
                            panel1.BackgroundImage = Properties.Resources.er_wei_ma_shi_xiao_2;
                            labelregister.Visible = true;
                            label5.Visible = true;
                            pictureBoxrefresh.Visible = true;
                            labelrefresh.Visible = true;
                            break;
                        case ShowState.GetQRCodeFailed:
                            label1.Text = "连接服务器异常";
                            // Centres the message in panel1. For the 178×178 panel and a label 120
                            // wide and 19 high, the point is ((178 - 120) / 2, (178 - 19) / 2) =
                            // (29, 79).
                            label1.Location = new System.Drawing.Point((this.panel1.Width - label1.Width) / 2,
                                                                       (this.panel1.Height - label1.Height) / 2);
                            label1.Visible = true;
                            loadingCircle1.Active = false;
                            loadingCircle1.Visible = false;
                            label2.Visible = false;
                            pictureBoxlogin.Visible = false;
                            panel1.BackgroundImage = Properties.Resources.er_wei_ma_shi_xiao_2;
                            panel1.Visible = true;
                            labelregister.Visible = true;
                            label5.Visible = true;
                            pictureBoxrefresh.Visible = true;
                            labelrefresh.Visible = true;
                            break;
                        case ShowState.QRCodeInvalid:
                            label1.Text = "您的二维码已经失效";
                            label1.Visible = true;
                            label2.Text = "请点击下方的刷新按钮";
                            label2.Visible = true;

                            // The two lines are stacked at fixed heights of 70 and 90 inside
                            // panel1, and each is centred horizontally by its own width.
                            label1.Location = new System.Drawing.Point((this.panel1.Width - this.label1.Width) / 2,
                                                                       70);
                            label2.Location = new System.Drawing.Point((this.panel1.Width - this.label2.Width) / 2,
                                                                       90);
                            // Resets label5's grey in case the colour was changed while the code
                            // was in use.
                            label5.ForeColor = System.Drawing.Color.FromArgb(Convert.ToInt32("88", 16), Convert.ToInt32("88", 16), Convert.ToInt32("88", 16));
                            loadingCircle1.Visible = false;
                            loadingCircle1.Active = false;
                            pictureBoxlogin.Visible = false;
                            panel1.BackgroundImage = Properties.Resources.er_wei_ma_shi_xiao_2;
                            panel1.Visible = true;
                            labelregister.Visible = true;
                            label5.Visible = true;
                            pictureBoxrefresh.Visible = true;
                            labelrefresh.Visible = true;
                            break;
                        case ShowState.GettingQRCode:
                            label1.Visible = false;
                            label2.Visible = false;
                            pictureBoxlogin.Visible = false;

                            loadingCircle1.Visible = true;
                            // Centres the 30×30 spinner in panel1: (178 - 30) / 2 = 74 on both
                            // axes.
                            loadingCircle1.Location = new System.Drawing.Point((this.panel1.Width - loadingCircle1.Width) / 2,
                                                                        (this.panel1.Height - loadingCircle1.Height) / 2);
                            loadingCircle1.Active = true;
                            panel1.BackgroundImage = Properties.Resources.er_wei_ma_shi_xiao_2;
                            panel1.Visible = true;

                            labelregister.Visible = true;
                            label5.Visible = true;
                            pictureBoxrefresh.Visible = true;
                            labelrefresh.Visible = true;
                            break;
                        case ShowState.ShowLoadLogining:
                            label1.Visible = false;
                            label2.Visible = false;
                            loadingCircle1.Visible = false;
                            loadingCircle1.Active = false;
                            // Hides the whole QR panel and the footer controls, so only the
                            // progress image remains.
                            panel1.Visible = false;

                            pictureBoxlogin.Visible = true;
                            // Centres the image in the area below the split bar, which ends at y
                            // 74 (the bar sits at 70 and is 4 high). For a 372×373 form and the
                            // 60×16 image this gives x = (372 - 60) / 2 = 156 and y = (373 - 74 -
                            // 16) / 2 + 74 = 215.
                            pictureBoxlogin.Location = new System.Drawing.Point((this.Width - this.pictureBoxlogin.Width) / 2,
                                                                                ((this.Height - 74) - this.pictureBoxlogin.Height) / 2 + 74);
                            labelregister.Visible = false;
                            label5.Visible = false;
                            pictureBoxrefresh.Visible = false;
                            labelrefresh.Visible = false;
                            break;
                        // No layout change here. GetUUID swaps in the QR bitmap and hides the
                        // spinner itself.
                        case ShowState.WaitingForTheScan:
                            break;

                    }
                }));
            }
            else
            {
                switch (state)
                {
                    case ShowState.Init:
                        label1.Visible = false;
                        label2.Visible = false;
                        pictureBoxlogin.Visible = false;
                        loadingCircle1.Active = false;
                        loadingCircle1.Visible = false;
                        panel1.Visible = true;
                        panel1.BackgroundImage = Properties.Resources.er_wei_ma_shi_xiao_2;
                        labelregister.Visible = true;
                        label5.Visible = true;
                        pictureBoxrefresh.Visible = true;
                        labelrefresh.Visible = true;
                        break;
                    case ShowState.GetQRCodeFailed:
                        label1.Text = "连接服务器异常";
                        label1.Location = new System.Drawing.Point((this.panel1.Width - label1.Width) / 2,
                                                                   (this.panel1.Height - label1.Height) / 2);
                        label1.Visible = true;
                        loadingCircle1.Active = false;
                        loadingCircle1.Visible = false;
                        label2.Visible = false;
                        pictureBoxlogin.Visible = false;
                        labelregister.Visible = true;
                        label5.Visible = true;
                        pictureBoxrefresh.Visible = true;
                        labelrefresh.Visible = true;
                        break;
                    case ShowState.QRCodeInvalid:
                        label1.Text = "您的二维码已经失效";
                        label1.Visible = true;
                        label2.Text = "请点击下方的刷新按钮";
                        label2.Visible = true;

                        label1.Location = new System.Drawing.Point((this.panel1.Width - this.label1.Width) / 2,
                                                                   70);
                        label2.Location = new System.Drawing.Point((this.panel1.Width - this.label2.Width) / 2,
                                                                   90);
                        label5.ForeColor = System.Drawing.Color.FromArgb(Convert.ToInt32("88", 16), Convert.ToInt32("88", 16), Convert.ToInt32("88", 16));
                        loadingCircle1.Visible = false;
                        loadingCircle1.Active = false;
                        pictureBoxlogin.Visible = false;
                        panel1.BackgroundImage = Properties.Resources.er_wei_ma_shi_xiao_2;
                        panel1.Visible = true;
                        labelregister.Visible = true;
                        label5.Visible = true;
                        pictureBoxrefresh.Visible = true;
                        labelrefresh.Visible = true;
                        break;
                    case ShowState.GettingQRCode:
                        label1.Visible = false;
                        label2.Visible = false;
                        pictureBoxlogin.Visible = false;

                        loadingCircle1.Visible = true;
                        loadingCircle1.Location = new System.Drawing.Point((this.panel1.Width - loadingCircle1.Width) / 2,
                                                                    (this.panel1.Height - loadingCircle1.Height) / 2);
                        loadingCircle1.Active = true;
                        panel1.BackgroundImage = Properties.Resources.er_wei_ma_shi_xiao_2;
                        panel1.Visible = true;

                        labelregister.Visible = true;
                        label5.Visible = true;
                        pictureBoxrefresh.Visible = true;
                        labelrefresh.Visible = true;
                        break;
                    case ShowState.ShowLoadLogining:
                        label1.Visible = false;
                        label2.Visible = false;
                        loadingCircle1.Visible = false;
                        loadingCircle1.Active = false;
                        panel1.Visible = false;

                        pictureBoxlogin.Visible = true;
                        pictureBoxlogin.Location = new System.Drawing.Point((this.Width - this.pictureBoxlogin.Width) / 2,
                                                                            ((this.Height - 74) - this.pictureBoxlogin.Height) / 2 + 74);
                        labelregister.Visible = false;
                        label5.Visible = false;
                        pictureBoxrefresh.Visible = false;
                        labelrefresh.Visible = false;
                        break;
                    case ShowState.WaitingForTheScan:
                        break;

                }
            }
        }

        /// <summary>
        /// 获取二维码的图片方法,返回图片
        /// </summary>
        /// <returns></returns>
        private System.Drawing.Bitmap GetDimensionalCode(string link)
        {
            // Stays null when encoding throws. The caller then assigns null to panel1's
            // background, and the panel shows no image.
            System.Drawing.Bitmap res = null;
            try
            {
                ThoughtWorks.QRCode.Codec.QRCodeEncoder qRCode = new ThoughtWorks.QRCode.Codec.QRCodeEncoder();
                // Byte mode encodes the link text as raw bytes. Version 7 fixes the symbol at
                // 45×45 modules, and scale 4 draws each module 4 pixels wide, so the symbol spans
                // 180 pixels, about the size of panel1's 178-pixel square. Level M sets the
                // error-correction share, which together with the fixed version limits how many
                // bytes fit.
                qRCode.QRCodeEncodeMode = ThoughtWorks.QRCode.Codec.QRCodeEncoder.ENCODE_MODE.BYTE;
                qRCode.QRCodeScale = 4;
                qRCode.QRCodeVersion = 7;
                qRCode.QRCodeErrorCorrect = ThoughtWorks.QRCode.Codec.QRCodeEncoder.ERROR_CORRECTION.M;
                res = qRCode.Encode(link);
            }
            catch (Exception ex)
            {
                //记录日志
                if (Func.LogErrorWrite)
                {
                    // Errors are logged only when Func.LogErrorWrite is on. Otherwise the
                    // exception is swallowed.
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetDimensionalCode:" + ex.Message);
                }
            }
            return res;
        }

        /// <summary>
        /// Wired to mouse-up on both the refresh icon and its label. It repeats ScanForm_Load's
        /// start sequence: register the callback, enter GettingQRCode, reset lasttime, start the
        /// timer, then send the uuid request. Registering first means the handler is in place
        /// whenever the reply arrives.
        /// </summary>
        private void pictureBoxrefresh_MouseUp(object sender, MouseEventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
            pictureBoxrefresh.Image = Properties.Resources.shua_xin_1;
            // Restores the icon and labelregister's colour that the MouseDown and MouseEnter
            // handlers changed.
            this.labelregister.ForeColor = System.Drawing.Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            // A fresh id from Func.GuidTo16String goes with each uuid request. The polling
            // requests pass an empty string in this position.
            string processid = Func.GuidTo16String();
            Service.RegisterAckCallBackFun("GetUUID", GetUUID);
            CurrentState = ShowState.GettingQRCode;
            lasttime = DateTime.Now;
            timer1.Enabled = true;
            panel1.BackgroundImage = Properties.Resources.er_wei_ma_shi_xiao_2;
            SetShow(ShowState.GettingQRCode);
            // The uuid request body is an empty JSON object. The UTF-8 text GetUUID is sent as the
            // tag, matching the callback key registered above.
            string ask = "{}";
            var encodedBytes = System.Text.Encoding.UTF8.GetBytes(ask);
            var bytes = System.Text.Encoding.UTF8.GetBytes("GetUUID");
            Service.Request(4, "LoginApp.MemberQRCodeProduceUUID", bytes, processid, encodedBytes);
        }

        /// <summary>
        /// 当用户刷新时，获取网络数据响应的方法
        /// </summary>
        /// <param name="content"></param>
        /// <param name="messsage"></param>
        public void GetUUID(string content, string messsage)
        {
            // One callback serves two replies: content is GetUUID for the new-code request and
            // PollingByUUID for each poll. Both messages are parsed as JSON, and only an info
            // value of 成功 (success) moves the flow on. Any other reply is ignored here, and the
            // timer's limits take over.
            if (content == "GetUUID")//获取uuid是否成功
            {
                JObject jo = JObject.Parse(messsage);
                if (jo["info"].ToString() == "成功")
                {
                    // The params value is itself parsed as a JSON object to reach the uuid.
                    JObject jo2 = JObject.Parse(jo["params"].ToString());
                    currentuuid = jo2["uuid"].ToString();
                    // The QR payload is a link that carries the uuid as a query value, so each new
                    // uuid yields a different code.
                    string line = "http://a.app.qq.com/o/simple.jsp?pkgname=com.intelligent.robot&uuid=" + currentuuid + "&type=QRLogin";
                    System.Drawing.Bitmap mapObj = GetDimensionalCode(line);

                    // This method may run off the UI thread, so control changes go through Invoke.
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new EventHandler(delegate
                        {
                            panel1.BackgroundImage = mapObj;
                        }));
                    }
                    else
                    {
                        panel1.BackgroundImage = mapObj;
                    }

                    // Restarts the clock for the 250-second scan window.
                    lasttime = DateTime.Now;
                    // Polling replies come back to this same method under the PollingByUUID key.
                    // Setting WaitingForTheScan makes the next timer tick send the first poll.
                    Service.RegisterAckCallBackFun("PollingByUUID", GetUUID);
                    CurrentState = ShowState.WaitingForTheScan;
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new EventHandler(delegate
                        {
                            loadingCircle1.Visible = false;
                            loadingCircle1.Active = false;
                        }));
                    }
                    else
                    {
                        loadingCircle1.Visible = false;
                        loadingCircle1.Active = false;
                    }
                }
            }
            if (content == "PollingByUUID")
            {
                JObject jo = JObject.Parse(messsage);
                // A success reply means the scan was confirmed. Resetting lasttime starts the
                // 30-second login limit, and the screen switches to the progress image before the
                // slower work below.
                if (jo["info"].ToString() == "成功")
                {
                    lasttime = DateTime.Now;

                    SetShow(ShowState.ShowLoadLogining);
                    CurrentState = ShowState.ShowLoadLogining;
                    // Builds the user record from the full poll reply. A state of 0 is the only
                    // path that completes login; any other value goes to the else branch, which
                    // shows danren.info.
                    DataType.PersonInfo danren = new DataType.PersonInfo(messsage, true);
                    if (danren.state == "0")
                    {
                        // Keys 0 to 13 map to the local table names passed to CreatChatFile. Keys
                        // 12 and 13 carry the same name.
                        Dictionary<string, string> tableContent = new Dictionary<string, string>();
                        tableContent.Add("0", Func.robottabelname);
                        tableContent.Add("1", Func.persontabelname);
                        tableContent.Add("2", Func.grouptabelname);
                        tableContent.Add("3", Func.Deletetabelname);
                        tableContent.Add("4", Func.Emojiabelname);
                        tableContent.Add("5", Func.MyConcerdCompanyTabelName);
                        tableContent.Add("6", Func.PersonCompanyInfoTabelName);
                        tableContent.Add("7", Func.GroupAndPersonInfoTabelName);
                        tableContent.Add("8", Func.GroupAndCompanyMemberInfo);
                        tableContent.Add("9", Func.CompanyAddressMemberInfoTabelName);
                        tableContent.Add("10", Func.UpdatedDataTabel);
                        tableContent.Add("11", Func.LoginTableName);
                        tableContent.Add("12", Func.FavoriteExpression);
                        tableContent.Add("13", Func.FavoriteExpression);

                        // The record is copied into Func twice, with a 1.5-second pause between.
                        // The password is then copied separately, and the phone and password
                        // become the auto-login credentials.
                        Func.CopyPersonInfo(danren);
                        Thread.Sleep(1500);

                        Func.CopyPersonInfo(danren);
                        Func.PersonInfo.password = danren.password;

                        Func.AutoLoginPara1.username = Func.PersonInfo.phone;
                        Func.AutoLoginPara1.password = Func.PersonInfo.password;

                        string programVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

                        programVersion = programVersion + ".5";
                        XmlHelper.SetAutoLoginFlag(Func.SettingTablename, Func.databasecfg, Func.AutoLoginPara1, programVersion);
                        // The user's Documents folder (SpecialFolder.Personal) is passed with the
                        // exe path to CreatChatFile, which fills Func.database by reference.
                        string MyDocpath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

                        XmlHelper4.CreatChatFile(Func.SOLNOTRAExePath, MyDocpath, ref Func.database, tableContent, Func.AutoLoginPara1.LastVersion);

                        Func.filetemppath = System.IO.Path.Combine(Func.FileRecv, "tempfile");
                        if (Func.Mylistitem == null)
                        {
                            // Created when absent so that GetMyCommapny has an object to fill by
                            // reference.
                            Func.Mylistitem = new Func.CloudSearch();
                        }
                        XmlHelper4.GetMyCommapny(Func.MyConcerdCompanyTabelName, Func.database, ref Func.Mylistitem);
                        // ModuleStatus -1 means the local database does not know the company
                        // module state. Any other value skips the HTTP chain below after a
                        // one-second pause.
                        if (Func.Mylistitem.ModuleStatus != -1)
                        {
                            Thread.Sleep(1000);
                        }
                        //如果本地数据库的模块状态不知道，去webPP
                        if (Func.Mylistitem.ModuleStatus == -1)
                        {
                            // This default is stored with the modules when the first reply has no
                            // isUse field.
                            string statuscode = "-1";
                            //获取个人单位web端的服务态状态

                            string Campanyweb = Func.Search + "/webPP/api/cloud/module/FindPayLast";
                            // The HTTP calls below run one after another. Each runs only if the
                            // previous reply was non-empty and not a 需要登录 (login required) reply.
                            // An empty reply sets ModuleStatus back to -1 and ends the chain, and
                            // the module list is replaced only when the module query gets a usable
                            // reply.
                            Dictionary<object, object> hp1 = new Dictionary<object, object>();
                            hp1.Add("memId", Convert.ToInt32(Func.PersonInfo.memId));
                            hp1.Add("ppId", Func.Mylistitem.pubActId);

                            hp1.Add("token", Func.PersonInfo.token);
                            string json = Newtonsoft.Json.JsonConvert.SerializeObject(hp1);
                            string reply = http.HttpPost(Campanyweb, json);
                            if (string.IsNullOrEmpty(reply))
                            {
                                Func.Mylistitem.ModuleStatus = -1;
                            }
                            else
                            {
                                if (!reply.Contains("需要登录"))
                                {
                                    if (reply.Contains("isUse"))
                                    {
                                        // The isUse flag sits inside the params object, so the
                                        // reply is narrowed to params before the flag is read.
                                        reply = JObject.Parse(reply)["params"].ToString();
                                        statuscode = JObject.Parse(reply)["isUse"].ToString();
                                    }

                                    // The role-list call acts as a gate: only a reply with state 0
                                    // lets the module query run, and its content is not kept.
                                    string urlgetrole = Func.Search + "/webPP/api/getMemRoleList";
                                    hp1.Clear();
                                    hp1.Add("memId", Convert.ToInt32(danren.memId));
                                    hp1.Add("ppId", Convert.ToInt32(Func.Mylistitem.pubActId));
                                    hp1.Add("token", danren.token);
                                    hp1.Add("solnotraId", Func.PersonInfo.memId);

                                    json = Newtonsoft.Json.JsonConvert.SerializeObject(hp1);
                                    reply = http.HttpPost(urlgetrole, json);
                                    if (string.IsNullOrEmpty(reply))
                                    {
                                        Func.Mylistitem.ModuleStatus = -1;
                                    }
                                    else
                                    {
                                        //判断网络连接是否可用
                                        if (!reply.Contains("需要登录") && JObject.Parse(reply)["state"].ToString() == "0")
                                        {
                                            string moduleurl = Func.Search + "/webPP/module/selectModuleList";
                                            hp1.Clear();
                                            hp1.Add("memId", Convert.ToInt32(danren.memId));
                                            hp1.Add("ppId", Convert.ToInt32(Func.Mylistitem.pubActId));
                                            hp1.Add("token", danren.token);
                                            hp1.Add("solnotraId", danren.memId);

                                            json = Newtonsoft.Json.JsonConvert.SerializeObject(hp1);
                                            string moduleReply = http.HttpPost(moduleurl, json);
                                            if (string.IsNullOrEmpty(moduleReply))
                                            {
                                                Func.Mylistitem.ModuleStatus = -1;
                                            }
                                            else
                                            {
                                                if (moduleReply.Contains("需要登录"))
                                                {
                                                    Func.Mylistitem.ModuleStatus = -1;
                                                }
                                                else
                                                {
                                                    // The existing module list is cleared in place, or
                                                    // created if absent, before the new entries are
                                                    // copied in.
                                                    if (Func.Mylistitem.Module != null)
                                                    {
                                                        Func.Mylistitem.Module.Clear();
                                                    }
                                                    else
                                                    {
                                                        Func.Mylistitem.Module = new List<Func.ModuleResult>();
                                                    }
                                                    List<Func.ModuleResult> allWFM = new List<Func.ModuleResult>();

                                                    // Parses the module reply into entries. An empty
                                                    // list sets ModuleStatus to 0; otherwise it is set
                                                    // to 2 and the entries are sorted by order_id, so
                                                    // the stored list keeps that order.
                                                    allWFM = Func.InitModuleResult(moduleReply, "", false);

                                                    if (allWFM.Count == 0)
                                                    {
                                                        Func.Mylistitem.ModuleStatus = 0;
                                                    }
                                                    else
                                                    {
                                                        Func.Mylistitem.ModuleStatus = 2;
                                                        if (allWFM != null && allWFM.Count > 0)
                                                        {
                                                            allWFM = allWFM.OrderBy(item => item.order_id).ToList();
                                                        }
                                                    }
                                                    for (int j = 0; j < allWFM.Count; j++)
                                                    {
                                                        // Each entry is copied through the ModuleResult copy
                                                        // constructor before it is added.
                                                        Func.ModuleResult module = new Func.ModuleResult(allWFM[j]);
                                                        Func.Mylistitem.Module.Add(module);
                                                    }
                                                    //获取远程体验
                                                    string materiaurl = Func.Search + "/mtc/tMtcMaterial/getPage2";
                                                    // The material query reuses hp1 with the session
                                                    // token and asks for page 1 with at most 20 items.
                                                    hp1.Clear();
                                                    hp1.Add("memId", Convert.ToInt32(Func.PersonInfo.memId));
                                                    hp1.Add("ppId", Convert.ToInt32(Func.Mylistitem.pubActId));
                                                    hp1.Add("token", Func.PersonInfo.token);
                                                    //用途类型：0技术文档，2远程体验，3更新日志，4培训资料
                                                    hp1.Add("usages", 0);
                                                    //访问类型：2远程体验
                                                    hp1.Add("accessType", 2);
                                                    hp1.Add("page", 1);
                                                    hp1.Add("pageSize", 20);


                                                    json = Newtonsoft.Json.JsonConvert.SerializeObject(hp1);
                                                    reply = http.HttpPost(materiaurl, json);
                                                    if (string.IsNullOrEmpty(reply))
                                                    {
                                                        Func.Mylistitem.ModuleStatus = -1;
                                                    }
                                                    else
                                                    {
                                                        //判断网络连接是否可用
                                                        if (reply.Contains("需要登录"))
                                                        {
                                                            Func.Mylistitem.ModuleStatus = -1;
                                                        }
                                                        else
                                                        {
                                                            // Every level of the reply is null-checked. Only a
                                                            // non-empty list turns on EnableYuanChengTioshi and
                                                            // takes the first item's shortCode; otherwise
                                                            // shortCode stays empty. The UpdateModule call that
                                                            // follows writes the modules, the flag, statuscode
                                                            // and shortCode to the company table either way.
                                                            Model.DeviceResponseInfo randevice = JsonConvert.DeserializeObject<Model.DeviceResponseInfo>(reply);
                                                            string shortCode = "";
                                                            if (randevice != null)
                                                            {
                                                                if (randevice.@params != null)
                                                                {
                                                                    if (randevice.@params.pageInfo != null)
                                                                    {
                                                                        if (randevice.@params.pageInfo.list != null && randevice.@params.pageInfo.list.Length > 0)
                                                                        {
                                                                            Func.Mylistitem.EnableYuanChengTioshi = true;
                                                                            shortCode = randevice.@params.pageInfo.list[0].shortCode;
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            //获取远程体验的二维码Url
                                                            XmlHelper4.UpdateModule(Func.MyConcerdCompanyTabelName, Func.database, Func.Mylistitem.pubActId, Func.Mylistitem.Module, Func.Mylistitem.EnableYuanChengTioshi, statuscode, shortCode);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }


                        // Login work is done. Both paths below stop the timer, hide the form,
                        // record the login with SetHaveLogin and set phoneLogin.DialogResult to
                        // OK.
                        CurrentState = ShowState.Init;
                        // If the 30-second limit already fired, the screen was reset to Init and
                        // an error tip was shown, but the late data is still accepted. This path
                        // leaves timeout set.
                        if (timeout)
                        {
                            if (this.InvokeRequired)
                            {
                                this.Invoke(new EventHandler(delegate
                                {
                                    timer1.Enabled = false;
                                    this.Hide();
                                    XmlHelper.SetHaveLogin(Func.SettingTablename, Func.databasecfg, Func.PersonInfo.memId, Func.PersonInfo.phone);
                                    phoneLogin.DialogResult = System.Windows.Forms.DialogResult.OK;
                                }));
                            }
                            else
                            {
                                timer1.Enabled = false;
                                this.Hide();
                                XmlHelper.SetHaveLogin(Func.SettingTablename, Func.databasecfg, Func.PersonInfo.memId, Func.PersonInfo.phone);
                                phoneLogin.DialogResult = System.Windows.Forms.DialogResult.OK;
                            }
                        }
                        else
                        {
                            // The normal path also cancels the Login callback registration and
                            // clears timeout before hiding the form.
                            Service.CancelAckCallBackFun("Login");
                            timer1.Enabled = false;
                            timeout = false;
                            if (this.InvokeRequired)
                            {
                                this.Invoke(new EventHandler(delegate
                                {
                                    this.Hide();
                                    timer1.Enabled = false;
                                    XmlHelper.SetHaveLogin(Func.SettingTablename, Func.databasecfg, Func.PersonInfo.memId, Func.PersonInfo.phone);
                                    phoneLogin.DialogResult = System.Windows.Forms.DialogResult.OK;
                                }));
                            }
                            else
                            {
                                this.Hide();
                                timer1.Enabled = false;
                                XmlHelper.SetHaveLogin(Func.SettingTablename, Func.databasecfg, Func.PersonInfo.memId, Func.PersonInfo.phone);
                                phoneLogin.DialogResult = System.Windows.Forms.DialogResult.OK;
                            }
                        }
                    }
                    else
                    {
                        // The server refused the login. The screen returns to the idle layout with
                        // the server's info text in a tip, and disabling the timer stops polling.
                        SetShow(ShowState.Init);
                        CurrentState = ShowState.Init;
                        ShowTiShiKuang(danren.info);
                        timer1.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Shows a transient tip window over this form. It is 186×34, centred horizontally on the
        /// form and placed 14 pixels above label5's row, so with label5 at y 300 its top is the
        /// form's Top + 286. TopMost keeps it above the form, and any exception is logged rather
        /// than thrown.
        /// </summary>
        private void ShowTiShiKuang(string title)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate
                    {
                        TiShikuag tishi = new TiShikuag();
                        tishi.Size = new System.Drawing.Size(186, 34);
                        tishi.SetTitle(title);
                        tishi.StartPosition = FormStartPosition.Manual;
                        tishi.Location = new System.Drawing.Point(this.Left + (this.Width - tishi.Width) / 2, this.Top + label5.Location.Y - 14);
                        tishi.TopMost = true;
                        tishi.Show();
                    }));
                }
                else
                {
                    TiShikuag tishi = new TiShikuag();
                    tishi.Size = new System.Drawing.Size(186, 34);
                    tishi.SetTitle(title);
                    tishi.StartPosition = FormStartPosition.Manual;
                    tishi.Location = new System.Drawing.Point(this.Left + (this.Width - tishi.Width) / 2, this.Top + label5.Location.Y - 14);
                    tishi.TopMost = true;
                    tishi.Show();
                }
            }
            catch (Exception x1)
            {
                //记录日志
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   PhoneInputFormShowTiShiKuang:" + x1.Message);
                }
            }
        }

        /// <summary>
        /// Switches to account login. phoneLogin is placed at this form's current screen position
        /// and shown, then this form closes.
        /// </summary>
        private void zhanghao_MouseClick(object sender, MouseEventArgs e)
        {
            ShowPos = new System.Drawing.Point(this.Left, this.Top);
            phoneLogin.Location = ShowPos;
            phoneLogin.Show();
            this.Close();
        }

        private void zhanghao_MouseEnter(object sender, EventArgs e)
        {
            // On hover, the cursor becomes a hand and the label takes Colorstatus's second colour.
            // Leaving restores the arrow and applies the third colour.
            this.Cursor = this.Cursor = System.Windows.Forms.Cursors.Hand;
            Label la = (Label)sender;
            la.ForeColor = Colorstatus.ColorFontStatus2;
        }


        private void zhanghao_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
            Label la = (Label)sender;
            la.ForeColor = Colorstatus.ColorFontStatus3;
        }

        /// <summary>
        /// Closes the account login form as well as this one, with Func.GetIfLogin called in
        /// between.
        /// </summary>
        private void pictureBoxClose_MouseClick(object sender, MouseEventArgs e)
        {
            phoneLogin.Close();
            Func.GetIfLogin();
            this.Close();
        }

        /// <summary>
        /// The close icon cycles through three images: guan_bi_4 when idle, guan_bi_5 on hover and
        /// guan_bi_6 when pressed.
        /// </summary>
        private void pictureBoxClose_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            pictureBoxClose.Image = Properties.Resources.guan_bi_5;
        }

        private void pictureBoxClose_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
            pictureBoxClose.Image = Properties.Resources.guan_bi_4;
        }

        /// <summary>
        /// Hovering over the refresh icon or its label swaps the icon image and gives labelregister
        /// the lighter accent RGB(75, 211, 221). Leave and mouse-up restore RGB(30, 201, 213).
        /// </summary>
        private void pictureBoxrefresh_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            pictureBoxrefresh.Image = Properties.Resources.shua_xin_2;
            this.labelregister.ForeColor = System.Drawing.Color.FromArgb(Convert.ToInt32("4b", 16), Convert.ToInt32("d3", 16), Convert.ToInt32("dd", 16));
        }

        private void pictureBoxrefresh_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
            pictureBoxrefresh.Image = Properties.Resources.shua_xin_1;
            this.labelregister.ForeColor = System.Drawing.Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
        }

        /// <summary>
        /// Pressed look: the third icon image, and the darker RGB(26, 180, 193) on labelregister.
        /// MouseUp undoes both.
        /// </summary>
        private void pictureBoxrefresh_MouseDown(object sender, MouseEventArgs e)
        {
            pictureBoxrefresh.Image = Properties.Resources.shua_xin_3;
            this.labelregister.ForeColor = System.Drawing.Color.FromArgb(Convert.ToInt32("1a", 16), Convert.ToInt32("b4", 16), Convert.ToInt32("c1", 16));
        }
        private void labelregister_MouseEnter(object sender, EventArgs e)
        {
            // The register label uses the same lighter accent on hover as the refresh controls do.
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelregister.ForeColor = System.Drawing.Color.FromArgb(Convert.ToInt32("4b", 16), Convert.ToInt32("d3", 16), Convert.ToInt32("dd", 16));
        }

        private void labelregister_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.labelregister.ForeColor = System.Drawing.Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
        }

        private void labelregister_MouseClick(object sender, MouseEventArgs e)
        {
            ShowPos = new System.Drawing.Point(this.Left, this.Top);
        }


        private void pictureBoxClose_MouseDown(object sender, MouseEventArgs e)
        {
            pictureBoxClose.Image = Properties.Resources.guan_bi_6;
        }

        /// <summary>
        /// Runs every 2 seconds once Load sets the interval, and applies the limit for the current
        /// phase, measured from lasttime. For a uuid request, the ticks at 2 and 4 s pass and the
        /// tick at 6 s shows the server error. In WaitingForTheScan, each tick under 250 s sends
        /// one poll, about 125 polls per code, after which the code is marked expired.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            DateTime now = DateTime.Now;
            double ds = (DateTime.Now - lasttime).TotalSeconds;

            if (CurrentState == ShowState.GettingQRCode)
            {
                // Five seconds without a successful GetUUID reply counts as a connection failure.
                // The timer keeps running, but no branch matches GetQRCodeFailed, so nothing more
                // happens until refresh.
                if (ds >= 5)
                {
                    SetShow(ShowState.GetQRCodeFailed);
                    CurrentState = ShowState.GetQRCodeFailed;
                }
            }
            if (CurrentState == ShowState.WaitingForTheScan)
            {
                if (ds > 250)
                {
                    // Once expired, the phase no longer matches any branch, so polling stops until
                    // the user refreshes.
                    CurrentState = ShowState.QRCodeInvalid;
                    SetShow(ShowState.QRCodeInvalid);
                }
                else
                {
                    // The poll body carries the current uuid, deviceToken 0 and Func.LoginType.
                    // Its reply arrives in GetUUID under the PollingByUUID tag.
                    string json = JsonConvert.SerializeObject(new Dictionary<object, object> { { "uuid", currentuuid }, { "deviceToken", 0 }, { "type", Func.LoginType } });
                    var encodedBytes = System.Text.Encoding.UTF8.GetBytes(json);
                    var bytes = System.Text.Encoding.UTF8.GetBytes("PollingByUUID");
                    Service.Request(4, "LoginApp.MemberQRCodePollingByUUID", bytes, "", encodedBytes);
                }
            }
            if (CurrentState == ShowState.ShowLoadLogining)
            {
                // If login data takes more than 30 s, timeout is set and the idle screen returns
                // with a connection-failure tip. GetUUID may still finish the login later and
                // reads timeout at that point.
                if (ds > 30)
                {
                    timeout = true;
                    SetShow(ShowState.Init);
                    CurrentState = ShowState.Init;
                    ShowTiShiKuang("连接远程服务器失败");
                }
            }
        }

        /// <summary>
        /// Sends the first QR request as soon as the form loads. It runs the same sequence as the
        /// refresh handler, plus the timer interval, which stays set for later refreshes.
        /// </summary>
        private void ScanForm_Load(object sender, EventArgs e)
        {
            string processid = Func.GuidTo16String();
            Service.RegisterAckCallBackFun("GetUUID", GetUUID);
            CurrentState = ShowState.GettingQRCode;
            lasttime = DateTime.Now;
            timer1.Enabled = true;
            // The interval is set after enabling the timer. The tick measures real elapsed time
            // through lasttime, so the interval only controls how often polls go out and how late
            // each limit is detected.
            timer1.Interval = 2000;
            SetShow(ShowState.GettingQRCode);
            string ask = "{}";
            var encodedBytes = System.Text.Encoding.UTF8.GetBytes(ask);
            var bytes = System.Text.Encoding.UTF8.GetBytes("GetUUID");
            Service.Request(4, "LoginApp.MemberQRCodeProduceUUID", bytes, processid, encodedBytes);
        }
    }
}
