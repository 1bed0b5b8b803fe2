/*
 * Collects a company name in one text box and, when the search button is released or Enter is
 * pressed, switches the dialog to a loading state and raises SearchClick with a QueryCompany
 * argument that carries the typed text. The box holds placeholder text containing the "请输入"
 * marker. The TextChanged, MouseClick and hover handlers strip or clear that marker and recolor
 * the box. EnableFlag, set by SowLoading and TextChanged, decides whether the button reacts at
 * all. SowLoading(false) restores the placeholder and idle look, and ShowTiShiKuang pops messages
 * near the dialog's bottom, marshalling onto the UI thread when needed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using solnotra.Properties;

namespace solnotra
{
    /// <summary>
    /// Search dialog built on the CCWin skinned form; the close picture only hides it, so one
    /// instance can be shown again with its subscriptions intact.
    /// </summary>
    public class SearchCompany:CCWin.SkinMain
    {
        /// <summary>
        /// Subscribers receive the dialog as sender and an argument whose type is QueryCompany and
        /// whose content is the typed company name.
        /// </summary>
        public delegate void delegateSearchClick(object sender, About.ClickMoreItemEventArgs e);
        public event delegateSearchClick SearchClick;
        /// <summary>
        /// When false, the button ignores hover and press colors and buttonlogin_MouseUp does
        /// nothing; it is cleared while loading or when the box is empty.
        /// </summary>
        private bool EnableFlag;
        /// <summary>
        /// Shared gray shades for the input panel and text, read by the mouse handlers.
        /// </summary>
        private SearchCompany.ColourStatus Colorstatus = new SearchCompany.ColourStatus();

        /// <summary>
        /// Subscribes to the main form's query-finished event only when GetRegistered returns
        /// false, so a registered main form never pushes messages to this dialog.
        /// </summary>
        public SearchCompany(Form17 main)
        {
            // SetUIFont must run after InitializeComponent, because it overrides the designer
            // fonts.
            this.InitializeComponent();
            SetUIFont();
            // Each "aa" parses from hex to 170, giving an RGB(170,170,170) gray title.
            this.labeltitle.ForeColor = Color.FromArgb(Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16));
            SowLoading(false);
            if (!main.GetRegistered())
            {
                main.MainQueryFinish += new Form17.MainEvent(HandleMainEvent);
            }
            ShowInTaskbar = false;
            buttonlogin.Focus();
        }

        /// <summary>
        /// Switches off automatic scaling and replaces the designer fonts with fixed 14-pixel
        /// fonts, so the hard-coded control positions used elsewhere keep matching the text size.
        /// </summary>
        private void SetUIFont()
        {
            this.AutoScaleMode = AutoScaleMode.None;
            this.labeltitle.Font = new Font("微软雅黑", 14F, FontStyle.Regular,GraphicsUnit.Pixel,134 );
            this.textaccountinput.Font = new Font("微软雅黑", 14F,FontStyle.Regular, GraphicsUnit.Pixel, 134 );
            this.buttonlogin.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, 134 );
        }

        /// <summary>
        /// Same setup as the Form17 constructor, but with explicit idle colors and no event
        /// subscription.
        /// </summary>
        public SearchCompany(MainForm main)
        {
            this.InitializeComponent();
            SetUIFont();
            this.labeltitle.ForeColor = Color.FromArgb(Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16));
            this.buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            this.panelphone.BackColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            this.textaccountinput.BackColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            this.textaccountinput.ForeColor = Color.FromArgb(Convert.ToInt32("88", 16), Convert.ToInt32("88", 16), Convert.ToInt32("88", 16));
            // Putting the caret at position 0 keeps the start of the placeholder in view.
            this.textaccountinput.Select(0, 0);
            this.textaccountinput.ScrollToCaret();
            this.SowLoading(false);
            ShowInTaskbar = false;
            buttonlogin.Focus();
        }

        /// <summary>
        /// An empty message means the dialog should close; it is hidden through Invoke only when
        /// the call arrives off the UI thread. A non-empty message is shown as a popup.
        /// </summary>
        public void HandleMainEvent(object sender, string e)
        {
            if (string.IsNullOrEmpty(e))
            {
                if (base.InvokeRequired)
                {
                    base.Invoke(new EventHandler(delegate
                    {
                        Hide();
                    }));
                }
            }
            else
            {
                this.ShowTiShiKuang(e);
            }
        }

        /// <summary>
        /// Only a non-empty message has an effect: the dialog leaves the loading state first, so
        /// the input box is back when the popup appears.
        /// </summary>
        public void HandleMainEvent(object sender, Form17.MainQueryFinshArgs e)
        {
            if (!string.IsNullOrEmpty(e.TiShiContent))
            {
                this.SowLoading(false);
                this.ShowTiShiKuang(e.TiShiContent);
            }
        }

        /// <summary>
        /// Toggles between the loading look (grey disabled button, input hidden, animation shown)
        /// and the idle look (teal enabled button, placeholder restored). When called from a worker
        /// thread it re-runs the same steps through Invoke and returns.
        /// </summary>
        public void SowLoading(bool showloading)
        {
            if (base.InvokeRequired)
            {
                base.Invoke(new EventHandler(delegate
                {
                    if (showloading)
                    {
                        this.EnableFlag = false;
                        this.buttonlogin.Location = new Point(93, 215);
                        this.buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
                        this.panelphone.Visible = false;
                        this.pictureBoxLoading.Visible = true;
                        // Centers the animation horizontally; for example, a 440-pixel-wide form
                        // and the 60-pixel image give x = 190.
                        this.pictureBoxLoading.Location = new Point((base.Width - this.pictureBoxLoading.Width) / 2, 116);
                    }
                    else
                    {
                        this.EnableFlag = true;
                        this.buttonlogin.Location = new Point(93, 215);
                        this.buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                        this.panelphone.Visible = true;
                        this.pictureBoxLoading.Visible = false;
                        this.panelphone.Location = new Point(93, 104);
                        // Assigning the placeholder fires TextChanged, which paints the box in the
                        // e3/aa colors; the color lines after it then override that with the
                        // resting ee/88 colors, so they must stay after this assignment.
                        this.textaccountinput.Text = "请输入完整企业名称";
                        this.panelphone.BackColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
                        this.textaccountinput.BackColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
                        this.textaccountinput.ForeColor = Color.FromArgb(Convert.ToInt32("88", 16), Convert.ToInt32("88", 16), Convert.ToInt32("88", 16));
                        this.textaccountinput.Select(0, 0);
                        this.textaccountinput.ScrollToCaret();
                    }
                }));
                return;
            }
            if (showloading)
            {
                this.buttonlogin.Location = new Point(93, 215);
                this.EnableFlag = false;
                this.buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
                this.panelphone.Visible = false;
                this.pictureBoxLoading.Visible = true;
                // The loading branch leaves the text untouched, so buttonlogin_MouseUp can still
                // read the typed name after calling this.
                this.pictureBoxLoading.Location = new Point((base.Width - this.pictureBoxLoading.Width) / 2, 116);
                return;
            }
            this.EnableFlag = true;
            this.buttonlogin.Location = new Point(93, 215);
            this.buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            this.panelphone.Visible = true;
            this.pictureBoxLoading.Visible = false;
            this.panelphone.Location = new Point(93, 104);
            // Same ordering as the invoked branch: the colors below must follow the Text
            // assignment to undo the colors set by TextChanged.
            this.textaccountinput.Text = "请输入完整企业名称";
            this.panelphone.BackColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            this.textaccountinput.BackColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            this.textaccountinput.ForeColor = Color.FromArgb(Convert.ToInt32("88", 16), Convert.ToInt32("88", 16), Convert.ToInt32("88", 16));
            this.textaccountinput.Select(0, 0);
            this.textaccountinput.ScrollToCaret();
        }

        /// <summary>
        /// Keeps the button state in step with the text. While the marker is present, the box shows
        /// placeholder colors. If the box has focus, everything from the marker on is cut off:
        /// typing "X" in front of the placeholder gives "X请输入完整企业名称", IndexOf returns 1 and the
        /// text becomes "X". That assignment re-enters this handler through the else branch and
        /// enables the button.
        /// </summary>
        private void textaccountinput_TextChanged(object sender, EventArgs e)
        {
            if (this.textaccountinput.Text.Contains("请输入"))
            {
                this.panelphone.BackColor = Color.FromArgb(Convert.ToInt32("e3", 16), Convert.ToInt32("e3", 16), Convert.ToInt32("e3", 16));
                this.textaccountinput.BackColor = Color.FromArgb(Convert.ToInt32("e3", 16), Convert.ToInt32("e3", 16), Convert.ToInt32("e3", 16));
                this.textaccountinput.ForeColor = Color.FromArgb(Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16));
                if (this.textaccountinput.Focused)
                {
                    string accountText = this.textaccountinput.Text;
                    int length = accountText.IndexOf("请输入");
                    this.textaccountinput.Text = accountText.Substring(0, length);
                    // Moves the caret to the end of the kept text so further typing continues
                    // after it.
                    this.textaccountinput.Select(this.textaccountinput.TextLength, 0);
                    this.textaccountinput.ScrollToCaret();
                    return;
                }
            }
            else
            {
                // A non-empty, marker-free name enables the button in teal; an empty box disables
                // it in grey.
                if (!string.IsNullOrEmpty(this.textaccountinput.Text) && 
                    !this.textaccountinput.Text.Contains("请输入") && !string.IsNullOrEmpty(this.textaccountinput.Text))
				{
					this.buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
					this.EnableFlag = true;
				}
				else
				{
					this.buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
					this.EnableFlag = false;
				}
                this.textaccountinput.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// Hooked to both the panel and the text box. An unfocused box lightens to f7 on hover, and
        /// a focused one stays at the darker e3.
        /// </summary>
        private void textaccountinput_MouseEnter(object sender, EventArgs e)
        {
            if (!this.textaccountinput.Focused)
            {
                this.textaccountinput.BackColor = this.Colorstatus.ColorPanelStatus2;
                this.panelphone.BackColor = this.Colorstatus.ColorPanelStatus2;
                return;
            }
            this.textaccountinput.BackColor = this.Colorstatus.ColorPanelStatus3;
            this.panelphone.BackColor = this.Colorstatus.ColorPanelStatus3;
        }

        /// <summary>
        /// A focused box keeps its e3 focus color after the pointer leaves; only an unfocused one
        /// returns to the resting ee.
        /// </summary>
        private void textaccountinput_MouseLeave(object sender, EventArgs e)
        {
            if (!this.textaccountinput.Focused)
            {
                this.panelphone.BackColor = this.Colorstatus.ColorPanelStatus1;
                this.textaccountinput.BackColor = this.Colorstatus.ColorPanelStatus1;
            }
        }

        /// <summary>
        /// A first click on the placeholder clears it. The empty text fires TextChanged, which
        /// disables the button and sets black text, so the gray font color here is applied
        /// afterwards. A click on real text keeps it and only applies the focus colors.
        /// </summary>
        private void textaccountinput_MouseClick(object sender, MouseEventArgs e)
        {
            if (this.textaccountinput.Text.Contains("请输入"))
            {
                this.textaccountinput.Text = "";
                this.textaccountinput.BackColor = this.Colorstatus.ColorPanelStatus3;
                this.panelphone.BackColor = this.Colorstatus.ColorPanelStatus3;
                this.textaccountinput.ForeColor = this.Colorstatus.ColorFontStatus1;
                this.textaccountinput.Select(0, 0);
                this.textaccountinput.ScrollToCaret();
                return;
            }
            this.textaccountinput.BackColor = this.Colorstatus.ColorPanelStatus3;
            this.panelphone.BackColor = this.Colorstatus.ColorPanelStatus3;
            this.textaccountinput.ForeColor = Color.Black;
        }

        /// <summary>
        /// The close picture swaps between three images for hover, press and rest.
        /// </summary>
        private void pictureBox1_MouseEnter(object sender, EventArgs e)
        {
            this.pictureBox1.Image = Resources.guan_bi_5;
        }

        private void pictureBox1_MouseLeave(object sender, EventArgs e)
        {
            this.pictureBox1.Image = Resources.guan_bi_4;
        }

        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            this.pictureBox1.Image = Resources.guan_bi_6;
        }

        /// <summary>
        /// Resets to the idle state before hiding, so the next Show starts with the placeholder and
        /// an enabled button.
        /// </summary>
        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            this.pictureBox1.Image = Resources.guan_bi_4;
            this.SowLoading(false);
            base.Hide();
        }

        /// <summary>
        /// The three button color handlers act only while EnableFlag is set, so a disabled grey
        /// button keeps its grey.
        /// </summary>
        private void buttonlogin_MouseEnter(object sender, EventArgs e)
        {
            if (this.EnableFlag)
            {
                this.buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("22", 16), Convert.ToInt32("dc", 16), Convert.ToInt32("e6", 16));
            }
        }

        private void buttonlogin_MouseLeave(object sender, EventArgs e)
        {
            if (this.EnableFlag)
            {
                this.buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            }
        }

        private void buttonlogin_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.EnableFlag)
            {
                this.buttonlogin.BaseColor = Color.FromArgb(Convert.ToInt32("1a", 16), Convert.ToInt32("b4", 16), Convert.ToInt32("ce", 16));
            }
        }

        /// <summary>
        /// Creates a fresh 186x34 popup on each call and places it in screen coordinates, centered
        /// horizontally, with its bottom edge 54 pixels above the dialog's bottom. For a height of
        /// 358, y = 358 - 54 - 34 = 270. Any exception is swallowed and, when Func.LogErrorWrite is
        /// set, logged with an HH:mm:ss time.
        /// </summary>
        private void ShowTiShiKuang(string title)
		{
			try
			{
				if (base.InvokeRequired)
				{
					base.Invoke(new EventHandler(delegate
					{
						TiShikuag tiShikuag = new TiShikuag();
						tiShikuag.Size = new Size(186, 34);
						tiShikuag.SetTitle(title);
						tiShikuag.StartPosition = FormStartPosition.Manual;
						tiShikuag.Location = base.PointToScreen(new Point((base.Width - tiShikuag.Width) / 2, base.Height - 54 - 34));
						tiShikuag.TopMost = true;
						tiShikuag.Show();
					}));
				}
				else
				{
					TiShikuag tiShikuag = new TiShikuag();
					tiShikuag.Size = new Size(186, 34);
					tiShikuag.SetTitle(title);
					tiShikuag.StartPosition = FormStartPosition.Manual;
					tiShikuag.Location = base.PointToScreen(new Point((base.Width - tiShikuag.Width) / 2, base.Height - 54 - 34));
					tiShikuag.TopMost = true;
					tiShikuag.Show();
				}
			}
			catch (Exception ex)
			{
				if (Func.LogErrorWrite)
				{
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   SearchCompanyShowTiShiKuang:" + ex.Message);
				}
			}
		}

        /// <summary>
        /// Focusing the button first takes focus from the text box, so later TextChanged calls do
        /// not take the focused trimming path. A placeholder or empty text only shows a prompt.
        /// Otherwise the dialog enters the loading state before the event is raised, even when
        /// nobody subscribes.
        /// </summary>
        private void buttonlogin_MouseUp(object sender, MouseEventArgs e)
        {
            this.buttonlogin.Focus();
            if (this.EnableFlag)
            {
                if (this.textaccountinput.Text.Contains("请输入") || this.textaccountinput.TextLength == 0)
                {
                    this.ShowTiShiKuang("请输入企业名称");
                    return;
                }
                this.SowLoading(true);
                if (this.SearchClick != null)
                {
                    About.ClickMoreItemEventArgs clickMoreItemEventArgs = new About.ClickMoreItemEventArgs(About.ClickMoreType.QueryCompany, this.textaccountinput.Text);
                    // The typed text is passed to the constructor and also assigned to
                    // submitcontent.
                    clickMoreItemEventArgs.submitcontent = this.textaccountinput.Text;
                    this.SearchClick(this, clickMoreItemEventArgs);
                }
            }
        }

        /// <summary>
        /// Enter is marked handled so the text box does not process it, then the search runs as if
        /// the button were released. The null arguments are fine because buttonlogin_MouseUp reads
        /// neither.
        /// </summary>
        private void textaccountinput_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                e.Handled = true;
                this.buttonlogin_MouseUp(null, null);
            }
        }

        /// <summary>
        /// Panel shades in use: Status1 ee is resting, Status2 f7 is hover while unfocused, and
        /// Status3 e3 is focused or clicked. ColorFontStatus1 88 is the placeholder text after a
        /// click.
        /// </summary>
        public class ColourStatus
        {
            public Color ColorFontStatus1;

            public Color ColorFontStatus2;

            public Color ColorFontStatus3;

            public Color ColorPanelStatus1;

            public Color ColorPanelStatus2;

            public Color ColorPanelStatus3;

            public ColourStatus()
            {
                this.ColorFontStatus1 = Color.FromArgb(Convert.ToInt32("88", 16), Convert.ToInt32("88", 16), Convert.ToInt32("88", 16));
                this.ColorFontStatus2 = Color.FromArgb(Convert.ToInt32("66", 16), Convert.ToInt32("66", 16), Convert.ToInt32("66", 16));
                this.ColorFontStatus3 = Color.FromArgb(Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16));
                this.ColorPanelStatus1 = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
                this.ColorPanelStatus2 = Color.FromArgb(Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16));
                this.ColorPanelStatus3 = Color.FromArgb(Convert.ToInt32("e3", 16), Convert.ToInt32("e3", 16), Convert.ToInt32("e3", 16));
            }
        }


        /// <summary>
        /// Releases the designer component container, if one was created, before the base form
        /// disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a 440x30 title strip with the close picture at its right, the input
        /// panel at (93,104), the search button at (93,215), and the loading picture. SowLoading
        /// reuses these coordinates.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.pictureBox1 = new PictureBox();
            this.labeltitle = new Label();
            this.panelphone = new Panel();
            this.textaccountinput = new TextBox();
            this.buttonlogin = new CustomControl.ButtonEx();
            this.pictureBoxLoading = new PictureBox();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)this.pictureBox1).BeginInit();
            this.panelphone.SuspendLayout();
            ((ISupportInitialize)this.pictureBoxLoading).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.labeltitle);
            this.panel1.Location = new Point(0, 0);
            this.panel1.Margin = new Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(440, 30);
            this.panel1.TabIndex = 0;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = Resources.guan_bi_4;
            this.pictureBox1.Location = new Point(404, 0);
            this.pictureBox1.Margin = new Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(30, 30);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.MouseDown += new MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox1.MouseEnter += new EventHandler(this.pictureBox1_MouseEnter);
            this.pictureBox1.MouseLeave += new EventHandler(this.pictureBox1_MouseLeave);
            this.pictureBox1.MouseUp += new MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // labeltitle
            // 
            this.labeltitle.Font = new Font("微软雅黑", 10F);
            this.labeltitle.Location = new Point(0, 0);
            this.labeltitle.Margin = new Padding(0);
            this.labeltitle.Name = "labeltitle";
            this.labeltitle.Size = new Size(100, 30);
            this.labeltitle.TabIndex = 0;
            this.labeltitle.Text = "添加关注";
            this.labeltitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // panelphone
            // 
            this.panelphone.BackColor = Color.Gainsboro;
            this.panelphone.Controls.Add(this.textaccountinput);
            this.panelphone.Location = new Point(93, 104);
            this.panelphone.Margin = new Padding(0);
            this.panelphone.Name = "panelphone";
            this.panelphone.Size = new Size(254, 40);
            this.panelphone.TabIndex = 38;
            this.panelphone.MouseClick += new MouseEventHandler(this.textaccountinput_MouseClick);
            this.panelphone.MouseEnter += new EventHandler(this.textaccountinput_MouseEnter);
            this.panelphone.MouseLeave += new EventHandler(this.textaccountinput_MouseLeave);
            // 
            // textaccountinput
            // 
            this.textaccountinput.BackColor = Color.Gainsboro;
            this.textaccountinput.BorderStyle = BorderStyle.None;
            this.textaccountinput.Font = new Font("微软雅黑", 10F);
            this.textaccountinput.Location = new Point(12, 11);
            this.textaccountinput.Margin = new Padding(0);
            this.textaccountinput.Name = "textaccountinput";
            this.textaccountinput.Size = new Size(230, 18);
            this.textaccountinput.TabIndex = 1;
            this.textaccountinput.TabStop = false;
            this.textaccountinput.Text = "请输入完整企业名称";
            this.textaccountinput.MouseClick += new MouseEventHandler(this.textaccountinput_MouseClick);
            this.textaccountinput.TextChanged += new EventHandler(this.textaccountinput_TextChanged);
            this.textaccountinput.KeyPress += new KeyPressEventHandler(this.textaccountinput_KeyPress);
            this.textaccountinput.MouseEnter += new EventHandler(this.textaccountinput_MouseEnter);
            this.textaccountinput.MouseLeave += new EventHandler(this.textaccountinput_MouseLeave);
            // 
            // buttonlogin
            // 
            this.buttonlogin.BaseColor = Color.LightSeaGreen;
            this.buttonlogin.Content = "搜    索";
            this.buttonlogin.Font = new Font("微软雅黑", 12F);
            this.buttonlogin.ForeColor = Color.White;
            this.buttonlogin.Location = new Point(93, 215);
            this.buttonlogin.Margin = new Padding(0);
            this.buttonlogin.Name = "buttonlogin";
            this.buttonlogin.Size = new Size(254, 38);
            this.buttonlogin.TabIndex = 37;
            this.buttonlogin.Text = "搜索";
            this.buttonlogin.MouseDown += new MouseEventHandler(this.buttonlogin_MouseDown);
            this.buttonlogin.MouseEnter += new EventHandler(this.buttonlogin_MouseEnter);
            this.buttonlogin.MouseLeave += new EventHandler(this.buttonlogin_MouseLeave);
            this.buttonlogin.MouseUp += new MouseEventHandler(this.buttonlogin_MouseUp);
            // 
            // pictureBoxLoading
            // 
            this.pictureBoxLoading.Image = Resources.san_ge_dian;
            this.pictureBoxLoading.Location = new Point(180, 132);
            this.pictureBoxLoading.Margin = new Padding(0);
            this.pictureBoxLoading.Name = "pictureBoxLoading";
            this.pictureBoxLoading.Size = new Size(60, 16);
            this.pictureBoxLoading.TabIndex = 1;
            this.pictureBoxLoading.TabStop = false;
            // 
            // SearchCompany
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(440, 358);
            this.Controls.Add(this.pictureBoxLoading);
            this.Controls.Add(this.buttonlogin);
            this.Controls.Add(this.panelphone);
            this.Controls.Add(this.panel1);
            this.Name = "SearchCompany";
            this.Text = "SearchCompany";
            this.panel1.ResumeLayout(false);
            ((ISupportInitialize)this.pictureBox1).EndInit();
            this.panelphone.ResumeLayout(false);
            this.panelphone.PerformLayout();
            ((ISupportInitialize)this.pictureBoxLoading).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Stays null unless the designer adds components, which Dispose checks for.
        /// </summary>
        private IContainer components = null;

        private Panel panel1;

        private PictureBox pictureBox1;

        private Label labeltitle;

        /// <summary>
        /// Custom button whose BaseColor drives all the enabled and disabled coloring.
        /// </summary>
        private CustomControl.ButtonEx buttonlogin;

        private Panel panelphone;

        private TextBox textaccountinput;

        /// <summary>
        /// Loading animation, shown only while SowLoading(true) is in effect.
        /// </summary>
        private PictureBox pictureBoxLoading;
    }
}
