/*
 * Handles the send-card dialog's button visuals, its dismissal, and a loading overlay that locks
 * the lists while work runs. ShowCommonJiaZaiKuang disables the controls and shows one shared
 * overlay held in jiazai. HideCommonJiaZaiKuang re-enables the controls, then closes and clears
 * the overlay, so calls pair up as show then hide. These two, the enable and disable helpers and
 * ShowTiShiKuang all marshal onto the UI thread with Invoke when called from another thread. The
 * static fields hold the page size and cached company and department data shared by every
 * instance, and exceptions in the overlay and notice helpers are only logged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using solnotra;
using solnotra.Properties;
using static solnotra.Func;

using Newtonsoft.Json;

namespace solnotra
{
    public partial class BuildGroup : CCWin.SkinMain
    {
        
        /// <summary>
        /// 查询好友的站位
        /// </summary>
        static int GetMyFriendFlag = 0;
        /// <summary>
        /// 查询群的站位
        /// </summary>
        static int GetMyGroupFlag = 0;
        /// <summary>
        /// 查询特别关心的站位
        /// </summary>
        static int GetMySpecialConcerdFlag = 0;


        /// <summary>
        /// 一次最多获取多少条数据
        /// </summary>
        static int pageSize = 50;
        //存储本公司的信息
        static List<PersonInAllCompany> AllCompanyInfo = null;
        /// <summary>
        /// Static, so the department flags are shared by every BuildGroup instance and persist
        /// after the dialog is hidden.
        /// </summary>
        static Dictionary<String, bool> GetDepartment = new Dictionary<string, bool>();

        private void pictureBoxclose_MouseUp(object sender, MouseEventArgs e)
        {

             // The overlay is closed before the form hides, so no owned loading form is left
             // spinning over a hidden dialog.
             HideCommonJiaZaiKuang();
            // Listeners are told the dialog was dismissed with an empty payload, as opposed to a
            // confirmed send.
            if (ClickSend != null)
            {
                // Handlers run synchronously before Hide, so they still see the form visible.
                ClickSend(this, new About.ClickMoreItemEventArgs(About.ClickMoreType.FormVeilClick, ""));
            }
            // The form is hidden, not closed, so it and its static caches can be shown again.
            this.Hide();


        }

        private void label1_MouseEnter(object sender, EventArgs e)
        {
            // The cursor is set on the form, so it shows over every child without a cursor of its
            // own until MouseLeave restores the arrow.
            this.Cursor = Cursors.Hand;
        }

        private void label1_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        private void panelsend_MouseEnter(object sender, EventArgs e)
        {
            // The send button uses three images: 1 at rest, 2 on hover, 3 while pressed. The label
            // inside shares these handlers so hovering the text behaves like hovering the panel.
            panelsend.BackgroundImage = Resources.fa_song_ti_jiao_2;
            // Hover switches both the image and the cursor, while MouseDown changes only the image
            // and keeps the hand cursor.
            this.Cursor = Cursors.Hand;
        }

        private void panelsend_MouseDown(object sender, MouseEventArgs e)
        {
            // Image 3 stays until MouseLeave resets it to image 1.
            panelsend.BackgroundImage = Resources.fa_song_ti_jiao_3;
        }

        private void panelsend_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            panelsend.BackgroundImage = Resources.fa_song_ti_jiao_1;
        }

        private void pictureBoxclose_MouseEnter(object sender, EventArgs e)
        {
            // The close button follows the same pattern with images 4 at rest, 5 on hover and 6
            // while pressed.
            pictureBoxclose.Image = Resources.guan_bi_5;
            this.Cursor = Cursors.Hand;
        }

        private void pictureBoxclose_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            pictureBoxclose.Image = Resources.guan_bi_4;
        }

        private void pictureBoxclose_MouseDown(object sender, MouseEventArgs e)
        {
            pictureBoxclose.Image = Resources.guan_bi_6;
        }

        #region 显示加载框
        /// <summary>
        /// 显示加载框
        /// </summary>
        private void ShowCommonJiaZaiKuang()
        {
            // Disables the lists before the overlay exists, so a call that throws while building
            // the overlay still leaves the controls locked until HideCommonJiaZaiKuang runs.
            try
            {
                DisabledControl();
                // Invoke blocks the calling thread until the delegate finishes on the UI thread,
                // so the overlay exists by the time this method returns.
                if (this.InvokeRequired)
                {
                    // The EventHandler signature only satisfies Invoke; its sender and arguments
                    // are unused.
                    this.Invoke(new EventHandler(delegate
                    {
                        // Only one overlay is kept. A second call while it is showing restarts and
                        // reshows the same instance instead of stacking a new one.
                        if (jiazai == null)
                        {
                            // Reached only on the first call, or after HideCommonJiaZaiKuang has
                            // cleared the field.
                            jiazai = new jiazaikuang();
                            // Centres the overlay on this form in client coordinates before
                            // converting to screen. Example: form width 602 and overlay width 100
                            // give x = 251.
                            Point p = new Point((this.Width - jiazai.Width) / 2, (this.Height - jiazai.Height) / 2);
                            // Manual placement makes Show keep the Location set next instead of
                            // letting Windows choose a position.
                            jiazai.StartPosition = FormStartPosition.Manual;
                            jiazai.Location = this.PointToScreen(p);
                            // Owning the overlay keeps it above this form and ties its lifetime to
                            // the form's.
                            jiazai.Owner = this;
                            jiazai.Start();
                            // Show rather than ShowDialog keeps this method from blocking. The
                            // lists stay locked through DisabledControl, not through modality.
                            jiazai.Show();
                        }
                        else
                        {
                            // A reused overlay keeps the position computed when it was created, so
                            // it is not re-centred if the form has moved since then.
                            jiazai.Start();
                            jiazai.Show();
                        }
                    }));
                }
                else
                {
                    // Same steps as the marshalled branch, run directly because this is already
                    // the UI thread.
                    if (jiazai == null)
                    {
                        jiazai = new jiazaikuang();
                        Point p = new Point((this.Width - jiazai.Width) / 2, (this.Height - jiazai.Height) / 2);
                        jiazai.StartPosition = FormStartPosition.Manual;
                        jiazai.Location = this.PointToScreen(p);
                        jiazai.Owner = this;
                        jiazai.Start();
                        jiazai.Show();
                    }
                    else
                    {
                        jiazai.Start();
                        jiazai.Show();
                    }
                }

            }
            catch (Exception ex)
            {
                // Failures here are only logged, and only when error logging is on. The UI is left
                // as it was at the moment of the exception.
                if (Func.LogErrorWrite == true)
                {
                    // Each entry is a 24-hour time stamp, three spaces, a tag naming this method,
                    // and the exception message.
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   BuildGroupShowCommonJiaZaiKuang:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// 不操作控件
        /// </summary>
        private void DisabledControl()
        {
            // Enabled must be changed on the UI thread, so a call from another thread is rerouted
            // through Invoke.
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(delegate
                {
                    pathExpandControl1.Enabled = false;
                    this.companyCombox1.Enabled = false;
                    this.chatListBox1.Enabled = false;
                    this.selectedListBox1.Enabled = false;
           
                }));
                // Without this return, the same four assignments would also run on the calling
                // thread after Invoke finishes.
                return;
            }
            pathExpandControl1.Enabled = false;
            this.companyCombox1.Enabled = false;
            this.chatListBox1.Enabled = false;
            this.selectedListBox1.Enabled = false;
          
        }

        /// <summary>
        /// 操作控件
        /// </summary>
        private void EnabledControl()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(delegate
                {
                    // Turns back on the same four controls that DisabledControl turns off.
                    pathExpandControl1.Enabled = true;
                    this.companyCombox1.Enabled = true;
                    this.chatListBox1.Enabled = true;
                    this.selectedListBox1.Enabled = true;
              
                    // The search box is re-enabled here though DisabledControl never disables it,
                    // so it stays usable while loading.
                    this.textBoxsearch.Enabled = true;
                }));
                // Returns for the same reason as in DisabledControl.
                return;
            }
            pathExpandControl1.Enabled = true;
            this.companyCombox1.Enabled = true;
            this.chatListBox1.Enabled = true;
            
            this.selectedListBox1.Enabled = true;
            
            this.textBoxsearch.Enabled = true;
        }
        /// <summary>
        /// 隐藏加载框
        /// </summary>
        private void HideCommonJiaZaiKuang()
        {
            // Controls are re-enabled before the overlay is closed, and even when no overlay
            // exists, so a hide without a matching show still unlocks the lists.
            try
            {
                EnabledControl();
                if (jiazai != null)
                {
                    // The marshalled branch stops and closes the overlay on the UI thread that
                    // created it.
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new EventHandler(delegate
                        {
                            jiazai.Stop();
                            jiazai.Close();
                            // Clearing the field lets the next ShowCommonJiaZaiKuang build a fresh
                            // overlay, because a closed form cannot be shown again.
                            jiazai = null;
                        }));
                    }
                    else
                    {
                        // Same sequence as the marshalled branch: stop, close, clear.
                        jiazai.Stop();
                        jiazai.Close();
                        jiazai = null;
                    }
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite == true)
                {
                    // Each helper writes its own tag, so a log entry shows which of show, hide or
                    // notice failed.
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   BuildGroupHideCommonJiaZaiKuang:" + ex.Message);
                }
            }
        }

        /// <summary>
        /// 显示提示框
        /// </summary>
        private void ShowTiShiKuang(string title)
        {
            // Unlike the overlay helpers, this touches no controls, so it neither locks nor
            // unlocks anything.
            try
            {

                if (this.InvokeRequired)
                {
                    // Building the notice inside the delegate creates it on the UI thread, so it
                    // belongs to that thread's message loop.
                    this.Invoke(new EventHandler(delegate
                    {
                        // A new notice form is built on every call and not tracked, so repeated
                        // calls show overlapping notices.
                        TiShikuag tsk = new TiShikuag();
                        // The notice has a fixed 186 by 34 size whatever the title length. On a
                        // form 602 wide it lands at x = (602 - 186) / 2 = 208.
                        tsk.Size = new System.Drawing.Size(186, 34);
                        tsk.SetTitle(title);
                        tsk.StartPosition = FormStartPosition.Manual;
                        tsk.Location = this.PointToScreen(new Point((this.Width - tsk.Width) / 2, (this.Height - tsk.Height) / 2));
                        // TopMost keeps the notice visible even though it has no Owner, unlike the
                        // loading overlay.
                        tsk.TopMost = true;
                        // Show, not ShowDialog, returns at once, so the caller keeps running while
                        // the notice is up.
                        tsk.Show();
                    }));
                }
                else
                {

                    TiShikuag tsk = new TiShikuag();
                    tsk.Size = new System.Drawing.Size(186, 34);
                    tsk.SetTitle(title);
                    tsk.StartPosition = FormStartPosition.Manual;
                    tsk.Location = this.PointToScreen(new Point((this.Width - tsk.Width) / 2, (this.Height - tsk.Height) / 2));
                    tsk.TopMost = true;
                    tsk.Show();

                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite == true)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   BuildGroupShowTiShiKuang:" + ex.Message);
                }
            }
        }
        #endregion

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // components holds the ImageList created in InitializeComponent. Child controls are
            // disposed by the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base call runs even when components is null.
            base.Dispose(disposing);
        }

        #region 代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BuildGroup));
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.labeltitle = new System.Windows.Forms.Label();
            this.panelsearch = new System.Windows.Forms.Panel();
            this.panelsearchsub = new System.Windows.Forms.Panel();
            this.textBoxsearch = new System.Windows.Forms.TextBox();
            this.pictureBoxsearch = new System.Windows.Forms.PictureBox();
            this.panelsend = new System.Windows.Forms.Panel();
            this.labelsend = new System.Windows.Forms.Label();
            this.pictureBoxclose = new System.Windows.Forms.PictureBox();
            this.Loading = new solnotra.CustomControl.LoadingCircle();
            this.pathExpandControl1 = new _ChatPanel.PathExpand.PathExpandControl();
            this.chatListBox1 = new _CUSTOM_CONTROLS.ChatListBox();
            this.companyCombox1 = new solnotra.CustomControl.CompanyCombox();
            this.selectedListBox1 = new _ChatPanel.HaveSelectedItem.SelectedListBox();
            this.labelselect = new System.Windows.Forms.Label();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panelsearch.SuspendLayout();
            this.panelsearchsub.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsearch)).BeginInit();
            this.panelsend.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxclose)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.label1.Location = new System.Drawing.Point(201, 109);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(149, 20);
            this.label1.TabIndex = 56;
            this.label1.Text = "暂无子部门或人员信息";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Location = new System.Drawing.Point(307, 360);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(34, 50);
            this.pictureBox1.TabIndex = 55;
            this.pictureBox1.TabStop = false;
            // 
            // labeltitle
            // 
            this.labeltitle.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labeltitle.Location = new System.Drawing.Point(19, 0);
            this.labeltitle.Margin = new System.Windows.Forms.Padding(0);
            this.labeltitle.Name = "labeltitle";
            this.labeltitle.Size = new System.Drawing.Size(400, 30);
            this.labeltitle.TabIndex = 52;
            this.labeltitle.Text = "发送名片";
            this.labeltitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelsearch
            // 
            this.panelsearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelsearch.Controls.Add(this.panelsearchsub);
            this.panelsearch.Location = new System.Drawing.Point(19, 75);
            this.panelsearch.Margin = new System.Windows.Forms.Padding(0);
            this.panelsearch.Name = "panelsearch";
            this.panelsearch.Size = new System.Drawing.Size(322, 28);
            this.panelsearch.TabIndex = 50;
            // 
            // panelsearchsub
            // 
            this.panelsearchsub.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelsearchsub.BackColor = System.Drawing.Color.White;
            this.panelsearchsub.Controls.Add(this.textBoxsearch);
            this.panelsearchsub.Controls.Add(this.pictureBoxsearch);
            this.panelsearchsub.Location = new System.Drawing.Point(13, 0);
            this.panelsearchsub.Margin = new System.Windows.Forms.Padding(0);
            this.panelsearchsub.Name = "panelsearchsub";
            this.panelsearchsub.Size = new System.Drawing.Size(296, 24);
            this.panelsearchsub.TabIndex = 0;
            // 
            // textBoxsearch
            // 
            this.textBoxsearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxsearch.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxsearch.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.textBoxsearch.Location = new System.Drawing.Point(31, 1);
            this.textBoxsearch.Margin = new System.Windows.Forms.Padding(0);
            this.textBoxsearch.Name = "textBoxsearch";
            this.textBoxsearch.Size = new System.Drawing.Size(252, 18);
            this.textBoxsearch.TabIndex = 2;
            this.textBoxsearch.Text = "搜索";
            this.textBoxsearch.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxsearch_MouseClick);
            this.textBoxsearch.TextChanged += new System.EventHandler(this.textBoxsearch_TextChanged);
            this.textBoxsearch.MouseEnter += new System.EventHandler(this.textBoxsearch_MouseEnter);
            this.textBoxsearch.MouseLeave += new System.EventHandler(this.textBoxsearch_MouseLeave);
            // 
            // pictureBoxsearch
            // 
            this.pictureBoxsearch.Image = global::solnotra.Properties.Resources.fang_da_jing;
            this.pictureBoxsearch.Location = new System.Drawing.Point(13, 5);
            this.pictureBoxsearch.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxsearch.Name = "pictureBoxsearch";
            this.pictureBoxsearch.Size = new System.Drawing.Size(13, 14);
            this.pictureBoxsearch.TabIndex = 1;
            this.pictureBoxsearch.TabStop = false;
            // 
            // panelsend
            // 
            this.panelsend.BackgroundImage = global::solnotra.Properties.Resources.fa_song_ti_jiao_1;
            this.panelsend.Controls.Add(this.labelsend);
            this.panelsend.Location = new System.Drawing.Point(205, 503);
            this.panelsend.Margin = new System.Windows.Forms.Padding(0);
            this.panelsend.Name = "panelsend";
            this.panelsend.Size = new System.Drawing.Size(94, 30);
            this.panelsend.TabIndex = 49;
            this.panelsend.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelsend_MouseDown);
            this.panelsend.MouseEnter += new System.EventHandler(this.panelsend_MouseEnter);
            this.panelsend.MouseLeave += new System.EventHandler(this.panelsend_MouseLeave);
            this.panelsend.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panelsend_MouseUp);
            // 
            // labelsend
            // 
            this.labelsend.BackColor = System.Drawing.Color.Transparent;
            this.labelsend.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelsend.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelsend.ForeColor = System.Drawing.Color.White;
            this.labelsend.Location = new System.Drawing.Point(0, 0);
            this.labelsend.Margin = new System.Windows.Forms.Padding(0);
            this.labelsend.Name = "labelsend";
            this.labelsend.Size = new System.Drawing.Size(94, 30);
            this.labelsend.TabIndex = 0;
            this.labelsend.Text = "确定";
            this.labelsend.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelsend.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelsend_MouseDown);
            this.labelsend.MouseEnter += new System.EventHandler(this.panelsend_MouseEnter);
            this.labelsend.MouseLeave += new System.EventHandler(this.panelsend_MouseLeave);
            this.labelsend.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panelsend_MouseUp);
            // 
            // pictureBoxclose
            // 
            this.pictureBoxclose.Image = global::solnotra.Properties.Resources.guan_bi_4;
            this.pictureBoxclose.Location = new System.Drawing.Point(566, 0);
            this.pictureBoxclose.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxclose.Name = "pictureBoxclose";
            this.pictureBoxclose.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxclose.TabIndex = 48;
            this.pictureBoxclose.TabStop = false;
            this.pictureBoxclose.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxclose_MouseDown);
            this.pictureBoxclose.MouseEnter += new System.EventHandler(this.pictureBoxclose_MouseEnter);
            this.pictureBoxclose.MouseLeave += new System.EventHandler(this.pictureBoxclose_MouseLeave);
            this.pictureBoxclose.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxclose_MouseUp);
            // 
            // Loading
            // 
            this.Loading.Active = false;
            this.Loading.BackColor = System.Drawing.Color.Transparent;
            this.Loading.Color = System.Drawing.Color.DarkGray;
            this.Loading.InnerCircleRadius = 5;
            this.Loading.Location = new System.Drawing.Point(307, 311);
            this.Loading.Margin = new System.Windows.Forms.Padding(0);
            this.Loading.Name = "Loading";
            this.Loading.NumberSpoke = 12;
            this.Loading.OuterCircleRadius = 11;
            this.Loading.RotationSpeed = 100;
            this.Loading.Size = new System.Drawing.Size(34, 23);
            this.Loading.SpokeThickness = 2;
            this.Loading.StylePreset = solnotra.CustomControl.LoadingCircle.StylePresets.MacOSX;
            this.Loading.TabIndex = 54;
            this.Loading.Text = "Loading";
            // 
            // pathExpandControl1
            // 
            this.pathExpandControl1.Companyid = "";
            this.pathExpandControl1.DrawSplitLine = true;
            this.pathExpandControl1.FirstFlag = true;
            this.pathExpandControl1.ImageNext = null;
            this.pathExpandControl1.ListHeight = 22;
            this.pathExpandControl1.Location = new System.Drawing.Point(19, 109);
            this.pathExpandControl1.Margin = new System.Windows.Forms.Padding(0);
            this.pathExpandControl1.Name = "pathExpandControl1";
            this.pathExpandControl1.Size = new System.Drawing.Size(75, 23);
            this.pathExpandControl1.TabIndex = 53;
            this.pathExpandControl1.Text = "pathExpandControl1";
            this.pathExpandControl1.TopMargin = 13;
            // 
            // chatListBox1
            // 
            this.chatListBox1.Add1 = null;
            this.chatListBox1.Add2 = null;
            this.chatListBox1.Add3 = null;
            this.chatListBox1.Agree1 = null;
            this.chatListBox1.Agree2 = null;
            this.chatListBox1.Agree3 = null;
            this.chatListBox1.BackColor = System.Drawing.Color.White;
            this.chatListBox1.ColorLetterFore = System.Drawing.Color.Gainsboro;
            this.chatListBox1.ColorLineetter = System.Drawing.Color.FromArgb(((int)(((byte)(140)))), ((int)(((byte)(140)))), ((int)(((byte)(140)))));
            this.chatListBox1.DoNotConcerd = null;
            this.chatListBox1.ForeColor = System.Drawing.Color.DarkOrange;
            this.chatListBox1.Guanzhu1 = null;
            this.chatListBox1.GuanZhu2 = null;
            this.chatListBox1.GuanZhu3 = null;
            this.chatListBox1.HaveAdded = null;
            this.chatListBox1.HaveConcerd = null;
            this.chatListBox1.HaveSended = null;
            this.chatListBox1.ImageChatTop = null;
            this.chatListBox1.ImageDepartment = null;
            this.chatListBox1.ImageNotDisturb = null;
            this.chatListBox1.ImageSpecial = null;
            this.chatListBox1.ItemColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.chatListBox1.ItemMouseDownColor = System.Drawing.Color.Empty;
            this.chatListBox1.ItemMouseOnColor = System.Drawing.Color.FromArgb(((int)(((byte)(206)))), ((int)(((byte)(243)))), ((int)(((byte)(246)))));
            this.chatListBox1.ItemSelectColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(233)))), ((int)(((byte)(238)))));
            this.chatListBox1.LeaveEnabled = true;
            this.chatListBox1.Location = new System.Drawing.Point(19, 138);
            this.chatListBox1.Name = "chatListBox1";
            this.chatListBox1.ScrollBackColor = System.Drawing.Color.Empty;
            this.chatListBox1.ScrollChannelColor = System.Drawing.Color.White;
            this.chatListBox1.ScrollSliderDefaultColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            this.chatListBox1.ScrollSliderDownColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(219)))), ((int)(((byte)(219)))));
            this.chatListBox1.ScrollSliderInColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.chatListBox1.Size = new System.Drawing.Size(210, 358);
            this.chatListBox1.SlectedStatus1 = null;
            this.chatListBox1.SlectedStatus2 = null;
            this.chatListBox1.SlectedStatus3 = null;
            this.chatListBox1.SlectedStatus4 = null;
            this.chatListBox1.SlectedStatus5 = null;
            this.chatListBox1.SlectedStatus6 = null;
            this.chatListBox1.TabIndex = 51;
            this.chatListBox1.Text = "chatListBox1";
            // 
            // companyCombox1
            // 
            this.companyCombox1.BackColor = System.Drawing.Color.White;
            this.companyCombox1.Content = "示例公司";
            this.companyCombox1.ImageDropDown1 = ((System.Drawing.Image)(resources.GetObject("companyCombox1.ImageDropDown1")));
            this.companyCombox1.ImageDropDown2 = ((System.Drawing.Image)(resources.GetObject("companyCombox1.ImageDropDown2")));
            this.companyCombox1.ImageDropDown3 = ((System.Drawing.Image)(resources.GetObject("companyCombox1.ImageDropDown3")));
            this.companyCombox1.Items = ((System.Collections.Generic.List<string>)(resources.GetObject("companyCombox1.Items")));
            this.companyCombox1.LeftMargin = 10;
            this.companyCombox1.Location = new System.Drawing.Point(20, 37);
            this.companyCombox1.Margin = new System.Windows.Forms.Padding(0);
            this.companyCombox1.Name = "companyCombox1";
            this.companyCombox1.RightMargin = 0;
            this.companyCombox1.Size = new System.Drawing.Size(320, 28);
            this.companyCombox1.SizeDropDown = new System.Drawing.Size(28, 28);
            this.companyCombox1.TabIndex = 45;
            // 
            // selectedListBox1
            // 
            this.selectedListBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(247)))), ((int)(((byte)(247)))));
            this.selectedListBox1.Location = new System.Drawing.Point(360, 62);
            this.selectedListBox1.Margin = new System.Windows.Forms.Padding(0);
            this.selectedListBox1.Name = "selectedListBox1";
            this.selectedListBox1.QingchuStatus1 = null;
            this.selectedListBox1.QingchuStatus2 = null;
            this.selectedListBox1.QingchuStatus3 = null;
            this.selectedListBox1.ScrollBackColor = System.Drawing.Color.Empty;
            this.selectedListBox1.ScrollChannelColor = System.Drawing.Color.White;
            this.selectedListBox1.ScrollSliderDefaultColor = System.Drawing.Color.Empty;
            this.selectedListBox1.ScrollSliderDownColor = System.Drawing.Color.Empty;
            this.selectedListBox1.ScrollSliderInColor = System.Drawing.Color.Gray;
            this.selectedListBox1.Size = new System.Drawing.Size(229, 428);
            this.selectedListBox1.TabIndex = 47;
            this.selectedListBox1.Text = "selectedListBox1";
            // 
            // labelselect
            // 
            this.labelselect.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.labelselect.Location = new System.Drawing.Point(360, 30);
            this.labelselect.Margin = new System.Windows.Forms.Padding(0);
            this.labelselect.Name = "labelselect";
            this.labelselect.Size = new System.Drawing.Size(229, 32);
            this.labelselect.TabIndex = 57;
            this.labelselect.Text = "已选择：12/1000";
            this.labelselect.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(30, 30);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // BuildGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(602, 542);
            this.Controls.Add(this.labelselect);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.Loading);
            this.Controls.Add(this.pathExpandControl1);
            this.Controls.Add(this.labeltitle);
            this.Controls.Add(this.chatListBox1);
            this.Controls.Add(this.panelsearch);
            this.Controls.Add(this.companyCombox1);
            this.Controls.Add(this.panelsend);
            this.Controls.Add(this.pictureBoxclose);
            this.Controls.Add(this.selectedListBox1);
            this.Name = "BuildGroup";
            this.Text = "BuildGroup";
            this.Load += new System.EventHandler(this.BuildGroup_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.BuildGroup_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panelsearch.ResumeLayout(false);
            this.panelsearchsub.ResumeLayout(false);
            this.panelsearchsub.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsearch)).EndInit();
            this.panelsend.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxclose)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
