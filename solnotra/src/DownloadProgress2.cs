/*
 * A WinForms dialog that downloads a queued list of files on a background thread, shows combined
 * progress, and then either unpacks an archive or hands an installer path back to the caller
 * through the ClickSend event. The download thread works through the list one file at a time: it
 * starts an asynchronous WebClient download, then blocks on evtPerDonwload until
 * OnDownloadFileCompleted or a cancel path sets it. evtDownload is the stop signal; every cancel
 * or close path calls CancelAsync and sets both events so the thread can leave its waits.
 * Cross-thread UI updates go through Invoke on the form.
 */
using System;
using System.IO;
using System.Threading;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using CL.IO.Zip;
using CCWin;


namespace solnotra
{
    public partial class DownloadProgress2 : CCWin.SkinMain
    {
        /// <summary>
        /// Describes one queued download: source URL, target name relative to the application base
        /// directory, and expected byte size; Size is summed into the total used for progress.
        /// </summary>
        public class DownloadFileInfo
        {
            public string DownloadUrl
            {
                get { return downloadUrl; }
            }
            public string FileFullName
            {
                get { return fileName; }
            }
            public string FileName
            {
                // Strips any directory part, so "sub/a.zip" gives "a.zip".
                get { return System.IO.Path.GetFileName(FileFullName); }
            }
            public string LastVer
            {
                get { return lastver; }
                set { lastver = value; }
            }
            public Int64 Size
            {
                get { return size; }
            }
            private string downloadUrl = "";
            private string fileName = "";
            private string lastver = "";
            private Int64 size;
            /// <summary>
            /// LastVer always starts empty; only its setter changes it afterwards.
            /// </summary>
            public DownloadFileInfo(string url, string name,Int64 size)
            {
                downloadUrl = url;
                fileName = name;
                this.lastver = "";
                this.size = size;
            }
        }
        /// <summary>
        /// Only Exit sets this; while it is false, closing the form asks the user to confirm.
        /// </summary>
        private bool isFinished = false;
        /// <summary>
        /// The same list object the caller passed in; the download thread takes items from the
        /// front and removes each one once its download ends.
        /// </summary>
        private List<DownloadFileInfo> downloadFileList;        //加入列表
        private System.Threading.ManualResetEvent evtDownload;  //下载线程开关
        private System.Threading.ManualResetEvent evtPerDonwload;   //每次下载的开关
        /// <summary>
        /// The client for the download in progress; it is null between downloads, which is why the
        /// cancel paths check it before calling CancelAsync.
        /// </summary>
        System.Net.WebClient clientDownload;
        private Thread t;
        /// <summary>
        /// Sum of all queued file sizes, used as the denominator for the percentage in
        /// OnDownloadProgressChanged.
        /// </summary>
        private Int64 total = 0;
        private Int64 nDownloadedTotal = 0;

        public enum DownFileType
        { 
            DownChrome,
            DownVC_redist,
            DownSetup
        }
        /// <summary>
        /// Chooses what happens after a download finishes; the default DownSetup unpacks the
        /// archive, the other two values hand an installer path to ClickSend.
        /// </summary>
        public  DownFileType m_DownChrome = DownFileType.DownSetup;

        public delegate void ClickEventHandler(object sender, About.ClickMoreItemEventArgs e);

        public DownloadProgress2()
        {
            InitializeComponent();
            SetUIFont();
        }
        /// <summary>
        /// 前台控件重设字体
        /// </summary>
        private void SetUIFont()
        {
            this.AutoScaleMode = AutoScaleMode.None;
            this.label1.Font =new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            this.label2.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            this.labelcancel.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            this.labeltitle.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            this.labelvalue.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
        }
        /// <summary>
        /// Applies label colours, centres labelvalue horizontally at a fixed height, then starts
        /// the download thread.
        /// </summary>
        private void DownloadProgress2_Load(object sender, EventArgs e)
        {
            labeltitle.ForeColor = Color.FromArgb(Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16));
            labelvalue.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            labelcancel.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            labelvalue.Location = new Point((this.Width - labelvalue.Width) / 2, 109);
            label1.ForeColor = Color.FromArgb(Convert.ToInt32("99", 16), Convert.ToInt32("99", 16), Convert.ToInt32("99", 16));
            label2.ForeColor = Color.FromArgb(Convert.ToInt32("99", 16), Convert.ToInt32("99", 16), Convert.ToInt32("99", 16));
            label1.Visible = false;
            label2.Visible = false;
            // Created signalled and immediately reset, so evtDownload.WaitOne(0) returns false and
            // the download loop runs until a cancel path sets it.
            evtDownload = new System.Threading.ManualResetEvent(true);
            evtDownload.Reset();
            Thread t = new Thread(ProcDownload);
            t.Name = "download";
            t.Start();
        }
        /// <summary>
        /// 2017-9-5   
        /// 划过
        /// </summary>
        private void label2_MouseEnter(object sender, EventArgs e)
        {
            this.panel1.BackgroundImage = Properties.Resources.xian_kuang_an_niu_2;
            this.Cursor = Cursors.Hand;
        }

        /// <summary>
        /// 离开
        /// </summary>
        private void labelcancel_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            this.panel1.BackgroundImage = Properties.Resources.xian_kuang_an_niu_1;
        }

        private void labelcancel_MouseDown(object sender, MouseEventArgs e)
        {
            this.panel1.BackgroundImage = Properties.Resources.xian_kuang_an_niu_3;
        }

        /// <summary>
        /// The list must be non-null before the form loads, because ProcDownload enumerates it at
        /// once.
        /// </summary>
        public DownloadProgress2(List<DownloadFileInfo> downloadFileList)
        {
            InitializeComponent();
            SetUIFont();
            this.downloadFileList = downloadFileList;
        }

        /// <summary>
        /// When isFinished is false and the user answers No, the close is cancelled and the
        /// download continues untouched.
        /// </summary>
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            if (!isFinished && DialogResult.No == MessageBox.Show("当前正在更新，是否取消？", "自动升级", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                e.Cancel = true;
                return;
            }
            if (clientDownload != null)
                clientDownload.CancelAsync();

            // Setting both events lets the download thread leave its per-file wait and its loop;
            // without this it would stay blocked after the form is gone.
            evtDownload.Set();
            evtPerDonwload.Set();
        }

        /// <summary>
        /// Starts the download thread in the same way as DownloadProgress2_Load, keeping it in the
        /// field t so that ClearResource can reach it.
        /// </summary>
        private void OnFormLoad(object sender, EventArgs e)
        {
            evtDownload = new System.Threading.ManualResetEvent(true);
            evtDownload.Reset();
            t = new System.Threading.Thread(ProcDownload);
            t.Name = "download";
            t.Start();
        }

        /// <summary>
        /// Runs on the download thread. Any exception is only logged when Func.LogErrorWrite is
        /// set, so a failure here leaves the UI untouched.
        /// </summary>
        private void ProcDownload()
        {
            try
            {
                // Created here, non-signalled, before any download begins; each iteration resets
                // it before starting a download.
                evtPerDonwload = new ManualResetEvent(false);
                foreach (DownloadFileInfo file in downloadFileList)
                   total += file.Size;
                
                // WaitOne(0) only polls the stop event, so the loop ends when a cancel path sets
                // evtDownload or the list becomes empty.
                while(!evtDownload.WaitOne(0))
                {
                    if (downloadFileList.Count == 0)
                    {
                        break;
                    }
                    DownloadFileInfo file = downloadFileList[0];
                    clientDownload = new System.Net.WebClient();
                    clientDownload.DownloadProgressChanged += OnDownloadProgressChanged;
                    clientDownload.DownloadFileCompleted += OnDownloadFileCompleted;
                    evtPerDonwload.Reset();
                    // The file is passed as user state and read back as e.UserState in
                    // OnDownloadFileCompleted; the target path is the application base directory
                    // joined with FileFullName.
                    clientDownload.DownloadFileAsync(new Uri(file.DownloadUrl), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file.FileFullName), file);
                    // Blocks until the completion handler or a cancel path sets the event; only
                    // then is the client disposed and the file removed from the queue.
                    evtPerDonwload.WaitOne();
                    clientDownload.Dispose();
                    clientDownload = null;
                    downloadFileList.Remove(file);
                }
                // Files still queued here mean the loop stopped early, so the stop event is set
                // for any code that waits on it.
                if (downloadFileList.Count != 0)
                {
                    evtDownload.Set();
                }
            }
            catch (Exception ex)
            {
                //==============================  写日志 =========================
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   OnDownloadFileCompleted:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// The setter always shows the same title text, whatever value is assigned, and marshals
        /// the change to the UI thread when needed.
        /// </summary>
        public DownFileType DownChrome
        {
            get 
            {
                return m_DownChrome;
            }
            set
            {
                m_DownChrome = value;
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate { labeltitle.Text = "正在下载安装包"; }));
                }
                else
                    labeltitle.Text = "正在下载安装包";
            }
        }
        
        public event DownloadProgress2.ClickEventHandler ClickSend;


        /// <summary>
        /// Runs once per finished, failed or cancelled download. Errors raise ClickSend with
        /// AbortDownload; on success DownSetup unpacks the archive, and the other types hide the
        /// form, report the installer path and close.
        /// </summary>
        private void OnDownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            DownloadFileInfo file = e.UserState as DownloadFileInfo;
            try
            {
                nDownloadedTotal = nDownloadedTotal + file.Size;   
                // Released first so the download thread can dispose the client and dequeue the
                // file while the rest of this handler runs.
                evtPerDonwload.Set();
                if (e.Error != null)
                {
                    // Both branches raise AbortDownload; only an error whose message lacks this
                    // text is also logged.
                    if (e.Error.Message.Contains("中止"))
                    {
                        if (ClickSend != null)
                            ClickSend(null, new About.ClickMoreItemEventArgs(About.ClickMoreType.AbortDownload));
                    }
                    else
                    {
                        if (ClickSend != null)
                            ClickSend(null, new About.ClickMoreItemEventArgs(About.ClickMoreType.AbortDownload));
                        if (Func.LogErrorWrite)
                        {
                            Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   OnDownloadFileCompleted:" + e.Error.Message);
                        }
                    }
                    return;
                }

                // Unpacks Func.SetUppath into its own directory; the unzip progress callback
                // drives add, which covers the last 10% of the bar.
                if (m_DownChrome == DownFileType.DownSetup)
                {
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new EventHandler(delegate { labeltitle.Text = "正在解压缩"; labelvalue.Text = "90%"; }));
                    }
                    else
                    {
                        labeltitle.Text = "正在解压缩";
                        labelvalue.Text = "90%";
                    }
                    ZipHandler zipHandler = ZipHandler.GetInstance();

                    string str_path = Path.GetDirectoryName(Func.SetUppath);
                    zipHandler.UnpackAll(Func.SetUppath, str_path, new ZipHandler.ProcessChange((double num) =>
                    {
                        add(num);
                    }));
                }
                else
                {
                    // The installer file name depends on the download type, and its full path
                    // under Func.SOLNOTRAExePath goes to ClickSend as submitcontent with the type
                    // name as robotid.
                    string ChromeExe="";
                    if( m_DownChrome == DownFileType.DownChrome)
                    {
                        ChromeExe="ChromeSetup.exe";
                    }
                    else if (m_DownChrome == DownFileType.DownVC_redist)
                    {
                        ChromeExe = "vcredist_x86.exe";
                    }
                    ChromeExe = Path.Combine(Func.SOLNOTRAExePath,ChromeExe);
                    //=======================通知下载完成
 
                    About.ClickMoreItemEventArgs args = new About.ClickMoreItemEventArgs(About.ClickMoreType.DownFinished);
                    args.IsRobot = false;
                    args.robotid = m_DownChrome.ToString();
                    args.submitcontent = ChromeExe;
                    if (this.InvokeRequired)
                    {
                        //这里必须先执行隐藏，否则关闭对话框状态为false
                        this.Invoke(new EventHandler(delegate { this.DialogResult = DialogResult.OK; this.Hide(); }));
                    }
                    else
                    {
                        this.Hide();
                    }
                    ClickSend(this, args);
                    // Also checks IsHandleCreated, because the form may already have been hidden
                    // or torn down by the time ClickSend returns.
                    if (this.InvokeRequired && this.IsHandleCreated)
                    {
                        this.Invoke(new EventHandler(delegate { labelvalue.Text = "100%"; this.Close(); }));
                    }
                    else
                    {
                        labelvalue.Text = "100%";
                        this.Close();
                    }
                }

            }
            catch (Exception ex)
            {
                if (ClickSend != null)
                    ClickSend(null, new About.ClickMoreItemEventArgs(About.ClickMoreType.AbortDownload));
                //==============================  写日志 =========================
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   OnDownloadFileCompleted:" + ex.Message);
                }
            }
        }
        /// <summary>
        /// 取消下载并退出
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
            // Ends the whole application, not just this dialog.
            Application.Exit();
        }
        /// <summary>
        /// 此窗关闭时自动释放内容
        /// </summary>
        private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Forces a full collection and waits for finalizers once the form has closed.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        //========================== 进度条动画 at 2010-12-06
        public void add(double tt)
        {
            // Maps unzip progress tt, expected from 0 to 100, onto 90 to 100 percent; when called
            // off the UI thread it reruns the same logic inside Invoke and returns.
            if (this.InvokeRequired)
            {
                // Same mapping as the direct path: tt = 50 shows "95.0%" and sets the bar to 0.95.
                this.Invoke(new EventHandler(delegate { labelvalue.Text = (tt * 0.1 + 90).ToString("F1") + "%"; customProgressBar1.SetProgressValue(tt * 0.001 + 0.9);

                if (tt >= 100)
                {
                    string path = Func.SOLNOTRAExePath;
                    string cap_download_exe = Func.DowindUrl;
                    // Takes the last URL segment and drops its extension, so "a/b/app.zip" becomes
                    // "app", then joins it with the exe directory.
                    cap_download_exe = cap_download_exe.Substring(cap_download_exe.LastIndexOf('/') + 1);
               
                    cap_download_exe = cap_download_exe.Substring(0, cap_download_exe.LastIndexOf('.'));
                    cap_download_exe = Path.Combine(path, cap_download_exe);
                    // A comma-separated argument string of version path, exe directory, unpacked
                    // name and exe directory again, sent with the updater path through ClickSend.
                    string updateArgs = Func.VersionPath + "," + path + "," + cap_download_exe + "," + path;//新版升级
                    //替换文件
                    String upFileName;
                    //更新文件
                    upFileName = Path.Combine(Func.SOLNOTRAExePath, "UpdateFile.exe");
                    if (ClickSend != null)
                    {
                        //执行聊天室消息回传
                        About.ClickMoreItemEventArgs args = new About.ClickMoreItemEventArgs(About.ClickMoreType.DownFinished);
                        args.url = updateArgs;
                        args.submitcontent = upFileName;
                        ClickSend(this, args);
                    }
                } }));
                return;
            }
            // For example tt = 100 gives "100.0%" and a bar value of 0.001 * 100 + 0.9 = 1.0.
            labelvalue.Text = (tt * 0.1 + 90).ToString("F1") + "%";
            customProgressBar1.SetProgressValue(tt * 0.001 + 0.9);

            // Only at 100 or above is DownFinished raised, carrying the updater executable path
            // and its arguments.
            if (tt >= 100)
            {
                string path = Func.SOLNOTRAExePath;
                string cap_download_exe = Func.DowindUrl;
                cap_download_exe = cap_download_exe.Substring(cap_download_exe.LastIndexOf('/') + 1);
               
                cap_download_exe = cap_download_exe.Substring(0, cap_download_exe.LastIndexOf('.'));
                cap_download_exe = Path.Combine(path, cap_download_exe);
                string updateArgs = Func.VersionPath + "," + path + "," + cap_download_exe + "," + path;//新版升级
                //替换文件
                String upFileName;
                //更新文件
                upFileName = Path.Combine(Func.SOLNOTRAExePath, "UpdateFile.exe");
                if (ClickSend != null)
                {
                    //执行聊天室消息回传
                    About.ClickMoreItemEventArgs args = new About.ClickMoreItemEventArgs(About.ClickMoreType.DownFinished);
                    args.url = updateArgs;
                    args.submitcontent = upFileName;
                    ClickSend(this, args);
                }
            }
        }
        /// <summary>
        /// Progress is BytesReceived divided by the total of all queued sizes, not by the current
        /// file's size. Any exception is logged rather than passed on, so a bad value never stops
        /// the download.
        /// </summary>
        private void OnDownloadProgressChanged(object sender, System.Net.DownloadProgressChangedEventArgs e)
        {
            try
            {
                // With total = 2,000,000 and 1,000,000 bytes received, dValue is 0.5: DownSetup
                // shows "45.0%", the installer types show "50.0%", and the bar is 0.45 in both.
                double dValue = Convert.ToDouble(e.BytesReceived) / total;
                String strValue = (dValue * 100 * 0.9).ToString("F1");
                if ((m_DownChrome == DownFileType.DownChrome) || (m_DownChrome == DownFileType.DownVC_redist))
                {
                    strValue = (dValue * 100).ToString("F1");
                }

                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler(delegate { labelvalue.Text = strValue + "%"; customProgressBar1.SetProgressValue(dValue * 0.9); }));
                }
                else
                {
                    labelvalue.Text = strValue + "%";
                    customProgressBar1.SetProgressValue(dValue * 0.9);
                }
            }
            catch (Exception ex)
            {
                //==============================  写日志 =========================
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   OnDownloadProgressChanged:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// Aborts the thread stored by OnFormLoad and swallows any exception; the thread started by
        /// DownloadProgress2_Load is local and never reached here.
        /// </summary>
        public void ClearResource()
        {
            try
            {
                if (t != null)
                {
                    t.Abort();
                }
            }
            catch
            {
            }
        }

        private delegate void ExitCallBack(bool success);

        /// <summary>
        /// Re-invokes itself on the UI thread when needed, then records success so that closing
        /// skips the confirmation prompt, and sets DialogResult.
        /// </summary>
        private void Exit(bool success)
        {
            if (this.InvokeRequired)
            {
                ExitCallBack ec = new ExitCallBack(Exit);
                this.Invoke(ec, new object[] { success });
                return;
            }
            isFinished = success;
            this.DialogResult = success ? DialogResult.OK : DialogResult.Cancel;
        }

        /// <summary>
        /// 取消
        /// </summary>
        private void labelcancel_MouseUp(object sender, MouseEventArgs e)
        {
            // Acts only while the label shows exactly its cancel caption, spaces included; it then
            // cancels the download, releases both events and closes the form.
            if (labelcancel.Text == "取    消")
            {
                this.panel1.BackgroundImage = Properties.Resources.xian_kuang_an_niu_1;
                if (clientDownload != null)
                    clientDownload.CancelAsync();
                evtDownload.Set();
                evtPerDonwload.Set();
                this.Close();
            }
        }

        /// <summary>
        /// 划过动画
        /// </summary>
        private void pictureBoxclose_MouseEnter(object sender, EventArgs e)
        {
            pictureBoxclose.Image = Properties.Resources.guan_bi_5;
            this.Cursor = Cursors.Hand;
        }

        private void pictureBoxclose_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            pictureBoxclose.Image = Properties.Resources.guan_bi_4;
        }

        private void pictureBoxclose_MouseDown(object sender, MouseEventArgs e)
        {
            pictureBoxclose.Image = Properties.Resources.guan_bi_6;
        }

        /// <summary>
        /// Cancels like the cancel label, but with no caption check; closing still runs
        /// OnFormClosing and its confirmation prompt.
        /// </summary>
        private void pictureBoxclose_MouseUp(object sender, MouseEventArgs e)
        {
            pictureBoxclose.Image = Properties.Resources.guan_bi_4;
            if (clientDownload != null)
                clientDownload.CancelAsync();
            evtDownload.Set();
            evtPerDonwload.Set();
            this.Close();
        }

        private void pictureBoxMin_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
            pictureBoxMin.Image = Properties.Resources.hei_zui_xiao_hua_2;
        }

        private void pictureBoxMin_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            pictureBoxMin.Image = Properties.Resources.hei_zui_xiao_hua_1;
        }

        private void pictureBoxMin_MouseDown(object sender, MouseEventArgs e)
        {
            pictureBoxMin.Image = Properties.Resources.hei_zui_xiao_hua_3;
        }

        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            pictureBoxMin.Image = Properties.Resources.hei_zui_xiao_hua_1;
            // Minimises the window and keeps it in the taskbar so it can be restored.
            this.WindowState = WindowState = FormWindowState.Minimized;
            //确实处于最小化状态
            this.ShowInTaskbar = true;
        }
    }
}
