/*
 * Shows an enterprise card as a user control with three views: a spinning loading indicator, a
 * failure picture with a hint, and a detail sheet (logo, name, id, verification badge, intro,
 * address, phones, website, enter button). The constructor and Init turn the card's state code
 * into a ShowState, call InitUI to switch visibility, then fill the fields. The Load and Paint
 * handlers position every control from scratch, stacking the detail rows downward from the intro
 * height measured into DetailHeight. Args and ClickItemEventArgse keep the card data that the two
 * click paths send out through ClickDetail, and GetQuerying reports the current view back to
 * callers as a code.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using solnotra.CustomControl;
using _CUSTOM_CONTROLS._ChatListBox;
using _ChatPanel.RichTextBoxEX;
using static solnotra.Func;
namespace solnotra
{
    public partial class EnterpriseProfile : UserControl
    {
        /// <summary>
        /// Created lazily by InitUI the first time the loading view is entered, then reused; it
        /// stays null until then, which is why Paint and Load check it before positioning.
        /// </summary>
        private LoadingCircle Loading = null;
        /// <summary>
        /// Side length in pixels of the square loading circle; Paint and Load reapply it and centre
        /// the circle from it, e.g. on a 600x542 control the circle lands at (287, 258).
        /// </summary>
        private int LoadingSize = 25;
        /// <summary>
        /// Current view, set from the card's state in the constructor and Init; InitUI, Paint,
        /// GetQuerying and the layout all branch on it.
        /// </summary>
        private ShowState UIState = ShowState.Normal;
        private ToolTip tooltip1 = new ToolTip();
        /// <summary>
        /// Measured from the rich box once its content is final; in the layout it is the height of
        /// the intro row, so every row below the intro moves down by it.
        /// </summary>
        private int DetailHeight; //详情RTF的高度
        #region 构造方法
        /// <summary>
        /// Card whose data is on show; GetQuerying compares its pubActId and the enter button
        /// forwards its id and name. Init replaces it only for loading cards and accepted results,
        /// so while loading it keeps the id being waited for.
        /// </summary>
        EnterpriseCard Args;
        /// <summary>
        /// The order inside matters: InitUI's normal branch hides both intro controls, and the
        /// intro branch after it then shows exactly one, so filling fields before InitUI would have
        /// their visibility overwritten.
        /// </summary>
        public EnterpriseProfile(EnterpriseCard e1)
        {
            InitializeComponent();
            tooltip1.AutoPopDelay = 10000;
            tooltip1.IsBalloon = false;
            tooltip1.SetToolTip(pictureBoxfasongmingpian, "发送企业名片");
            SetUIFont();
            // Paint moves child controls on every repaint, so double buffering with all painting
            // in WM_PAINT cuts flicker, and ResizeRedraw makes each resize repaint and therefore
            // re-lay out.
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
           
            #region 主UI
            // The failure picture gets its 88x88 size and a different image than the designer set;
            // the centring in Paint and Load relies on that size.
            this.pictureBoxhuoqu.Size = new Size(88, 88);
            pictureBoxhuoqu.Image = solnotra.Properties.Resources.zan_wu_jie_guo_wu_zi;//zan_wu_jie_guo_wu_zi
             // State codes: negative means still loading, zero means the query failed, anything
             // above zero shows the detail sheet; e.g. -1 shows the spinner and 1 the details.
             if (e1.state < 0)//正在获取
             {
                 UIState = ShowState.Loading;
             }
            else if (e1.state==0)//获取失败
            {
                UIState = ShowState.GetFailed;
            }
            else
            {
                UIState = ShowState.Normal;
            }
            InitUI();
            if (UIState == ShowState.Normal)
            {
                // A card without an image falls back to the default enterprise icon.
                if (e1.img == null)
                {
                    pictureBox1.Image = Properties.Resources.qi_ye_icon_big;
                }
                else
                {
                    pictureBox1.Image = e1.img;
                }

                textBox1.Text = e1.pubActName;
                labelid.Text = e1.pubActId;


                // The three channels are parsed from the same hex text, so the id is drawn in a
                // grey.
                labelid.ForeColor = Color.FromArgb(Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16));

                // Verification code "2" and "1" each pick their own badge; any other value, null
                // included, gets the third badge.
                if (e1.verified == "2")
                {
                    pictureBoxrenzheng.Image = Properties.Resources.yi_reng_zheng_icon;//yi_reng_zheng_icon
                }
                else if (e1.verified == "1")
                {
                    pictureBoxrenzheng.Image = Properties.Resources.reng_zheng_zhong_icon;//reng_zheng_zhong_icon
                }
                else
                {
                    pictureBoxrenzheng.Image = Properties.Resources.wei_reng_zheng_icon;//wei_reng_zheng_icon
                }
                // A null or empty intro shows the placeholder "空" in the one-line label;
                // MessageContent gets the same text so DetailHeight is measured for the
                // placeholder rather than for an earlier intro.
                if (string.IsNullOrEmpty(e1.intro))
                {
                    richRextBox1.MessageContent = "空";
                    labeldetail.Visible = true;
                    labeldetail.Text = "空";
                    this.richRextBox1.Visible = false;
                }
                else
                {
                    // Line feeds are removed before the text is measured, so the intro flows as
                    // one paragraph.
                    string s = e1.intro.Replace("\n", "");
                    richRextBox1.MessageContent = s;
                    int a1 = 0;
                    // GetActureHeight writes a value into a1; when it comes back as 1 the intro
                    // goes into the plain label and the rich box is hidden, any other value shows
                    // the rich box instead.
                    richRextBox1.GetActureHeight(ref a1);
                    if (a1==1)
                    {
                        labeldetail.Visible = true;
                        labeldetail.Text = s;
                        this.richRextBox1.Visible = false;
                    }
                    else
                    {
                        labeldetail.Visible = false;
                        this.richRextBox1.Visible = true;
                    }
                }
                // Address, mobile, landline and website each fall back to "空" when null or empty;
                // the website handlers test for this exact placeholder to avoid treating it as a
                // link.
                labeladdress.Text = "空";
                if (!string.IsNullOrEmpty(e1.addr))
                {
                    labeladdress.Text = e1.addr;
                }
                if (string.IsNullOrEmpty(e1.telephone))
                {
                    labelphone.Text = "空";
                }
                else
                {
                    labelphone.Text = e1.telephone;
                }
                if (string.IsNullOrEmpty(e1.tel))
                {
                    labelzuoji.Text = "空";
                }
                else
                {
                    labelzuoji.Text = e1.tel;
                }
                if (string.IsNullOrEmpty(e1.website))
                {
                    labelurl.Text = "空";
                }
                else
                {
                    labelurl.Text = e1.website;
                }
            }
            // Resting colour of the enter button; MouseLeave and MouseUp restore the same value,
            // so a change here must be repeated there.
            buttonenterapply.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            // Both the sharing card and the displayed card start as the constructor's card,
            // whatever its state.
            ClickItemEventArgse = e1;
            Args = e1;
            // Set outside the normal branch, so the name is present even in the loading or failed
            // view, where the text box stays hidden.
            textBox1.Text = e1.pubActName;
            // Puts the caret at the start of the read-only name with no text selected.
            textBox1.Select(0, 0);


            // Scrollbar slider colours for resting, hover and pressed states; these replace the
            // designer values.
            richRextBox1.ScrollSliderDefaultColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            richRextBox1.ScrollSliderInColor = Color.FromArgb(Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16));
            richRextBox1.ScrollSliderDownColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
            int len = 0;
            // Measured after MessageContent is final; the value written into len is not used, only
            // the returned height is kept for the layout.
            DetailHeight =richRextBox1.GetActureHeight(ref len);

            #endregion
        }
        #endregion
        /// <summary>
        /// While the view is loading, a success or failure result is accepted only if its pubActId
        /// equals the held card's, so a late reply for an earlier request does not replace the
        /// pending one. Example: loading for id A, a success for B arrives, the view stays loading
        /// and Args stays A; the success for A then switches to the detail sheet and Args becomes
        /// that card.
        /// </summary>
        public void Init(EnterpriseCard e1)
        {
            int State = e1.state;
            if (State < 0)//正在获取
            {
                UIState = ShowState.Loading;
            }
            else if (State == 0)//获取失败
            {
                // With no held card or no held id there is nothing to match against, so the
                // failure is taken as is.
                if (Args == null||string.IsNullOrEmpty(Args.pubActId))
                {
                    UIState = ShowState.GetFailed;
                }
                else
                {
                    // Accepted when the view is not loading or the ids match; otherwise the view
                    // stays loading.
                    if (UIState != ShowState.Loading || Args.pubActId == e1.pubActId)
                    {
                        UIState = ShowState.GetFailed;
                    }
                    else
                    {
                        UIState = ShowState.Loading;
                    }
                }

            }
            else//获取成功
            {
                // Same acceptance rule as for a failure, applied to a successful result.
                if (Args == null || string.IsNullOrEmpty(Args.pubActId))
                {
                    UIState = ShowState.Normal;
                }
                else
                {
                    if (UIState != ShowState.Loading || Args.pubActId == e1.pubActId)
                    {
                        UIState = ShowState.Normal;
                    }
                    else
                    {
                        UIState = ShowState.Loading;
                    }
                }
            }
            // Args changes for every loading card and every accepted result; a result that was not
            // accepted leaves it on the pending id, so GetQuerying and the enter button keep using
            // that id.
            if (State < 0 || UIState != ShowState.Loading)
            {
                Args = e1;
            }
            // Visibility is reset before the fields are filled, for the same reason as in the
            // constructor.
            InitUI();
            if (UIState == ShowState.Normal)
            {
                if (e1.img == null)
                {
                    pictureBox1.Image = Properties.Resources.qi_ye_icon_big;
                }
                else
                {
                    pictureBox1.Image = e1.img;
                }

                textBox1.Text = e1.pubActName;
                labelid.Text = e1.pubActId;


                labelid.ForeColor = Color.FromArgb(Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16));

                if (e1.verified == "2")
                {
                    pictureBoxrenzheng.Image = Properties.Resources.yi_reng_zheng_icon;//yi_reng_zheng_icon
                }
                else if (e1.verified == "1")
                {
                    pictureBoxrenzheng.Image = Properties.Resources.reng_zheng_zhong_icon;//reng_zheng_zhong_icon
                }
                else
                {
                    pictureBoxrenzheng.Image = Properties.Resources.wei_reng_zheng_icon;//wei_reng_zheng_icon
                }
                if (string.IsNullOrEmpty(e1.intro))
                {
                    richRextBox1.MessageContent = "空";
                    labeldetail.Visible = true;
                    labeldetail.Text = "空";
                    this.richRextBox1.Visible = false;
                }
                else
                {
                    string s = e1.intro.Replace("\n", "");
                    richRextBox1.MessageContent = s;
                    int a1 = 0;
                    richRextBox1.GetActureHeight(ref a1);
                    if (a1==1)
                    {
                        labeldetail.Visible = true;
                        labeldetail.Text = s;
                        this.richRextBox1.Visible = false;
                    }
                    else
                    {
                        labeldetail.Visible = false;
                        this.richRextBox1.Visible = true;
                    }
                }
                labeladdress.Text = "空";
                if (!string.IsNullOrEmpty(e1.addr))
                {
                    labeladdress.Text = e1.addr;
                }
                if (string.IsNullOrEmpty(e1.telephone))
                {
                    labelphone.Text = "空";
                }
                else
                {
                    labelphone.Text = e1.telephone;
                }
                if (string.IsNullOrEmpty(e1.tel))
                {
                    labelzuoji.Text = "空";
                }
                else
                {
                    labelzuoji.Text = e1.tel;
                }
                if (string.IsNullOrEmpty(e1.website))
                {
                    labelurl.Text = "空";
                }
                else
                {
                    labelurl.Text = e1.website;
                }
            }
            buttonenterapply.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            // Unlike Args, the sharing card is replaced on every call, including results that were
            // not accepted.
            ClickItemEventArgse = e1;
            textBox1.Text = e1.pubActName;
            textBox1.Select(0, 0);


            richRextBox1.ScrollSliderDefaultColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            richRextBox1.ScrollSliderInColor = Color.FromArgb(Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16));
            richRextBox1.ScrollSliderDownColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
            int len = 0;
            // DetailHeight is measured again for the new intro, and Refresh forces a repaint so
            // Paint re-lays the rows with it and centres the loading circle.
            DetailHeight =richRextBox1.GetActureHeight(ref len);
            this.Refresh();
        }
        /// <summary>
        /// Pixel-unit fonts and fixed sizes are set here, and AutoScaleMode is switched to None so
        /// the control does not auto-scale, keeping the hard-coded pixel coordinates computed in
        /// Paint and Load consistent.
        /// </summary>
        private void SetUIFont()
        {
            // Width 326 matches the value labels; Paint keeps this width when it sets the rich box
            // height.
            richRextBox1.Width = 326;
            this.AutoScaleMode = AutoScaleMode.None;
            pictureBox1.Size = new Size(52, 52);


            //应用名称
            textBox1.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));

            //ID
            labelid.Font = new Font("微软雅黑", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            //联系方式
            labelphone.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            labelphone1.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            //座机
            labelzuoji.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            labelzuoji1.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            //单位详情
            labeldetail.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            labeldetail1.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            //认证
            labelrenzheng.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            // The chained assignment gives the enter button and the verification label the same
            // Font instance.
            buttonenterapply.Font = labelrenzheng.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            //单位地址
            labeladdress.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            labeladdress1.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            //进入应用

            buttonenterapply.Size = new Size(118, 30);
            //已认证

            pictureBoxrenzheng.Size = new Size(71, 22);



            //加载失败
            labeltishi.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            // Equal hex channels give the failure hint a grey colour.
            labeltishi.ForeColor = Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));
        }

        /// <summary>
        /// 按当前状态显示或隐藏界面
        /// </summary>
        public void InitUI()
        {
            // Loading view: every detail control and both failure controls are hidden, then the
            // spinner is shown.
            if (UIState == ShowState.Loading)
            {
                pictureBoxfasongmingpian.Visible = false;
                pictureBox1.Visible = false;
                textBox1.Visible = false;
                labelid.Visible = false;
                pictureBoxsplitrenzheng.Visible = false;
                labelrenzheng.Visible = false;
                pictureBoxrenzheng.Visible = false;
                pictureBoxsplitdetail.Visible = false;
                labeldetail1.Visible = false;
                labeldetail.Visible = false;
                this.richRextBox1.Visible = false;
                pictureBoxsplitaddress.Visible = false;
                labeladdress1.Visible = false;
                labeladdress.Visible = false;
                pictureBoxsplitphone.Visible = false;
                labelphone1.Visible = false;
                labelphone.Visible = false;
                pictureBoxsplitzuoji.Visible = false;
                labelzuoji1.Visible = false;
                labelzuoji.Visible = false;
                pictureBoxspliturl.Visible = false;
                labelurl1.Visible = false;
                labelurl.Visible = false;
                pictureBox2.Visible = false;
                buttonenterapply.Visible = false;
                pictureBoxhuoqu.Visible = false;
                labeltishi.Visible = false;
                // The circle is created once and added to Controls; its position is not set here
                // but in Paint and Load, so a Refresh or a Load must follow for it to be centred.
                if (Loading == null)
                {
                    //创建正在获取图
                    Loading = new LoadingCircle();
                    Loading.Size = new Size(LoadingSize, LoadingSize);
                    Loading.StylePreset = LoadingCircle.StylePresets.IE7;
                    Loading.OuterCircleRadius = 10;
                    Loading.NumberSpoke = 10;
                    Loading.InnerCircleRadius = 8;
                    this.Controls.Add(Loading);
                }
                // Active and Visible are set together on entering the loading view; both other
                // views clear them when the circle exists.
                Loading.Active = true;
                Loading.Visible = true;


            }
            else if (UIState == ShowState.GetFailed)
            {
                // Failure view: the same detail controls are hidden and only the failure picture
                // and its hint are shown.
                pictureBoxfasongmingpian.Visible = false;
                pictureBox1.Visible = false;
                textBox1.Visible = false;
                labelid.Visible = false;
                pictureBoxsplitrenzheng.Visible = false;
                labelrenzheng.Visible = false;
                pictureBoxrenzheng.Visible = false;
                pictureBoxsplitdetail.Visible = false;
                labeldetail1.Visible = false;
                labeldetail.Visible = false;
                this.richRextBox1.Visible = false;
                pictureBoxsplitaddress.Visible = false;
                labeladdress1.Visible = false;
                labeladdress.Visible = false;
                pictureBoxsplitphone.Visible = false;
                labelphone1.Visible = false;
                labelphone.Visible = false;
                pictureBoxsplitzuoji.Visible = false;
                labelzuoji1.Visible = false;
                labelzuoji.Visible = false;
                pictureBoxspliturl.Visible = false;
                labelurl1.Visible = false;
                labelurl.Visible = false;
                pictureBox2.Visible = false;
                buttonenterapply.Visible = false;

                pictureBoxhuoqu.Visible = true;
                labeltishi.Visible = true;
                if (Loading != null)
                {
                    Loading.Active = false;
                    Loading.Visible = false;


                }
            }
            else if (UIState == ShowState.Normal)
            {
                // Normal view: the detail rows are shown, but both intro controls stay hidden; the
                // caller then shows one of them from the intro measurement.
                pictureBoxfasongmingpian.Visible = true;
                pictureBox1.Visible = true;
                textBox1.Visible = true;
                labelid.Visible = true;
                pictureBoxsplitrenzheng.Visible = true;
                labelrenzheng.Visible = true;
                pictureBoxrenzheng.Visible = true;
                pictureBoxsplitdetail.Visible = true;
                labeldetail1.Visible = true;
                labeldetail.Visible = false;
                this.richRextBox1.Visible = false;
                pictureBoxsplitaddress.Visible = true;
                labeladdress1.Visible = true;
                labeladdress.Visible = true;
                pictureBoxsplitphone.Visible = true;
                labelphone1.Visible = true;
                labelphone.Visible = true;
                pictureBoxsplitzuoji.Visible = true;
                labelzuoji1.Visible = true;
                labelzuoji.Visible = true;
                pictureBoxspliturl.Visible = true;
                labelurl1.Visible = true;
                labelurl.Visible = true;
                pictureBox2.Visible = true;
                buttonenterapply.Visible = true;


                pictureBoxhuoqu.Visible = false;
                labeltishi.Visible = false;
                if (Loading != null)
                {
                    Loading.Active = false;
                    Loading.Visible = false;


                }
            }
        }
        /// <summary>
        /// 获取状态
        /// </summary>
        /// <param name="pubid"></param>
        /// <returns>-1正在加载 0 加载失败 1 加载完成</returns>
        public int GetQuerying(string pubid)
        {
            // Codes match the card states: loading gives -1, failed gives 0. In the normal view it
            // gives 1 only when the shown card has the asked id, otherwise -1, so a caller asking
            // about another enterprise is told it is not loaded.
            if (UIState == ShowState.Loading)
            {
                return -1;
            }
            else if (UIState == ShowState.GetFailed)
            {
                return 0;
            }
            else
            {
                if (Args.pubActId == pubid)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
        }
        //绘制
        private void EnterpriseProfile1_Paint(object sender, PaintEventArgs e)
        {
            // This handler positions child controls instead of drawing; with ResizeRedraw it runs
            // after each resize, so the layout follows the control's width and height.
            if (UIState == ShowState.Loading)
            {
                if (Loading != null)
                {
                    Loading.Size = new Size(LoadingSize, LoadingSize);
                    Loading.Location = new Point((this.Width - Loading.Width) / 2, (this.Height - Loading.Height) / 2);
                }

            }
            else if (UIState == ShowState.GetFailed)
            {
                // Picture and hint form one block centred vertically with a 7-pixel gap: on
                // 600x542 with a 20-pixel hint the picture lands at (256, 213) and the hint top at
                // 213+88+7 = 308.
                int marging = 7;
                this.pictureBoxhuoqu.Size = new Size(88, 88);
                pictureBoxhuoqu.Location = new Point((this.Width - pictureBoxhuoqu.Width) / 2, (this.Height - pictureBoxhuoqu.Height - labeltishi.Height - marging) / 2);
              

                labeltishi.Location = new Point((this.Width - labeltishi.Width) / 2, pictureBoxhuoqu.Location.Y + marging + pictureBoxhuoqu.Height);
            }
            else if (UIState == ShowState.Normal)
            {
                // Logo centred 36 pixels from the top; on a 600-wide control it sits at x 274, and
                // the send-card icon goes 10 pixels to its right with bottoms aligned, at (336,
                // 48).
                pictureBox1.Size = new Size(52, 52);
                pictureBox1.Location = new Point((this.Width - pictureBox1.Width) / 2, 36);
                pictureBoxfasongmingpian.Location = new Point(pictureBox1.Location.X + pictureBox1.Width + 10, pictureBox1.Location.Y + pictureBox1.Height - pictureBoxfasongmingpian.Height);
                textBox1.Location = new Point((this.Width - textBox1.Width) / 2, 102);
                labelid.Size = new Size(308, 18);
                labelid.Location = new Point((this.Width - labelid.Width) / 2, 124);

                // Rows fill a 450-pixel band centred horizontally; on a 600-wide control the side
                // margin is 75 and each divider spans 450. DetailTop walks downward, adding 1 for
                // each divider and MarSpace 8 on either side of each row.
                int DetailMarLeft = (this.Width - 450) / 2;
                int DetailTop = 166;
                int MarSpace = 8;
                pictureBoxsplitrenzheng.Size = new Size(this.Width - DetailMarLeft * 2, 1);
                pictureBoxsplitrenzheng.Location = new Point(DetailMarLeft, DetailTop);
                DetailTop = DetailTop + 1 + MarSpace;

                labelrenzheng.Size = new Size(80, 22);
                labelrenzheng.Location = new Point(DetailMarLeft, DetailTop);
                pictureBoxrenzheng.Size = new Size(71, 22);
                // The badge is right-aligned 2 pixels inside the band: 600-75-71-2 = 452.
                pictureBoxrenzheng.Location = new Point((this.Width - DetailMarLeft - pictureBoxrenzheng.Width - 2), DetailTop);

                DetailTop = DetailTop + MarSpace + labelrenzheng.Height;

                pictureBoxsplitdetail.Size = new Size(this.Width - DetailMarLeft * 2, 1);
                pictureBoxsplitdetail.Location = new Point(DetailMarLeft, DetailTop);

                DetailTop = DetailTop + 1 + MarSpace;



                this.labeldetail1.Size = new Size(80, 22);
                 // The rich box starts 16 pixels further right than a right-aligned 326-wide value
                 // would (x 215 rather than 199 on a 600-wide control) and is DetailHeight tall;
                 // the caption is centred against it, e.g. DetailHeight 60 gives caption top
                 // 214+19 = 233.
                 if (this.richRextBox1.Visible)
                 {
                     this.richRextBox1.Location = new Point((this.Width - DetailMarLeft - this.richRextBox1.Width + 16), DetailTop);
                     this.richRextBox1.Size = new Size(326, DetailHeight);
                     this.labeldetail1.Location = new Point(DetailMarLeft,  DetailTop + ((DetailHeight - labeldetail1.Height) / 2));

                 }
                 else
                 {
                     labeldetail1.Location = new Point(DetailMarLeft, DetailTop);

                     labeldetail.Size = new Size(326, 22);
                     labeldetail.Location = new Point((this.Width - DetailMarLeft - labeldetail.Width), DetailTop);
                 }


                // The row advances by DetailHeight whichever intro control is showing. Traced with
                // DetailHeight 22 at width 600: address divider 244, address row 253, phone
                // divider 283, phone row 292, landline divider 322, row 331, website divider 361,
                // row 370, bottom divider 400.
                DetailTop = DetailTop + MarSpace + DetailHeight;



                pictureBoxsplitaddress.Size = new Size(this.Width - 2 * DetailMarLeft, 1);
                pictureBoxsplitaddress.Location = new Point(DetailMarLeft, DetailTop);

                DetailTop = DetailTop + 1 + MarSpace;




                labeladdress1.Size = new Size(80, 22);

                labeladdress1.Location = new Point(DetailMarLeft, DetailTop);

                labeladdress.Size = new Size(326, 22);
                labeladdress.Location = new Point((this.Width - DetailMarLeft - labeladdress.Width), DetailTop);
                DetailTop = DetailTop + MarSpace + labeladdress.Height;

                pictureBoxsplitphone.Size = new Size(this.Width - 2 * DetailMarLeft, 1);
                pictureBoxsplitphone.Location = new Point(DetailMarLeft, DetailTop);

                DetailTop = DetailTop + 1 + MarSpace;



                labelphone1.Size = new Size(80, 22);

                labelphone1.Location = new Point(DetailMarLeft, DetailTop);

                labelphone.Size = new Size(326, 22);
                labelphone.Location = new Point((this.Width - DetailMarLeft - labelphone.Width), DetailTop);





                DetailTop = DetailTop + labelphone1.Height + MarSpace;

                pictureBoxsplitzuoji.Size = new Size(this.Width - 2 * DetailMarLeft, 1);
                pictureBoxsplitzuoji.Location = new Point(DetailMarLeft, DetailTop);

                DetailTop = DetailTop + 1 + MarSpace;




                labelzuoji1.Size = new Size(80, 22);

                labelzuoji1.Location = new Point(DetailMarLeft, DetailTop);

                labelzuoji.Size = new Size(326, 22);
                labelzuoji.Location = new Point((this.Width - DetailMarLeft - labelzuoji.Width), DetailTop);
                DetailTop = DetailTop + labelzuoji1.Height + MarSpace;

                pictureBoxspliturl.Size = new Size(this.Width - 2 * DetailMarLeft, 1);
                pictureBoxspliturl.Location = new Point(DetailMarLeft, DetailTop);

                DetailTop = DetailTop + 1 + MarSpace;



                labelurl1.Location = new Point(DetailMarLeft, DetailTop);

                // The website value keeps its designer size and is right-aligned to the band like
                // the other values.
                labelurl.Location = new Point((this.Width - DetailMarLeft - labelurl.Width), DetailTop);



                DetailTop = DetailTop + labelzuoji1.Height + MarSpace;

                pictureBox2.Size = new Size(this.Width - 2 * DetailMarLeft, 1);
                pictureBox2.Location = new Point(DetailMarLeft, DetailTop);



                buttonenterapply.Size = new Size(118, 30);
                // The enter button is centred 36 pixels below the bottom divider, at (241, 436) in
                // the trace above.
                buttonenterapply.Location = new Point((this.Width - buttonenterapply.Width) / 2, (DetailTop + 36));
            }
        }
        #region 事件
        /// <summary>
        /// 进入企业点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonenterapply_MouseEnter(object sender, EventArgs e)
        {
            // Hover colour and a hand cursor on the whole control; MouseLeave restores both.
            buttonenterapply.BaseColor = Color.FromArgb(Convert.ToInt32("22", 16), Convert.ToInt32("dc", 16), Convert.ToInt32("e6", 16));
            this.Cursor = Cursors.Hand;
        }
        private void buttonenterapply_MouseLeave(object sender, EventArgs e)
        {
            buttonenterapply.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            this.Cursor = Cursors.Arrow;
        }
        private void buttonenterapply_MouseUp(object sender, MouseEventArgs e)
        {
            // The resting colour comes back first, then ClickDetail is raised with the held card's
            // id and name, typed as entering the application; with no handler attached nothing is
            // raised.
            buttonenterapply.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));

            if (ClickDetail != null)
            {
                ClickItemEventArgs _ClickEvent = new ClickItemEventArgs();
                _ClickEvent.EnterInfo = new EnterpriseInfo();
                _ClickEvent.EnterInfo.pubActId = Args.pubActId;
                _ClickEvent.EnterInfo.pubActName = Args.pubActName;
                _ClickEvent.Type = ClickType.进入企业应用;
                ClickDetail(sender, _ClickEvent);
            }
        }
        private void buttonenterapply_MouseDown(object sender, MouseEventArgs e)
        {
            // Pressed colour, which stays until MouseUp or MouseLeave resets it.
            buttonenterapply.BaseColor = Color.FromArgb(Convert.ToInt32("1a", 16), Convert.ToInt32("b4", 16), Convert.ToInt32("ce", 16));
        }
        /// <summary>
        /// 链接事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void labelurl_MouseEnter(object sender, EventArgs e)
        {
            // The hand cursor appears only when the label holds a real value, not the empty
            // placeholder.
            if (!string.IsNullOrEmpty(labelurl.Text) && labelurl.Text != "空")
            {
                this.Cursor = Cursors.Hand;
            }
        }
        private void labelurl_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }
        private void labelurl_MouseClick(object sender, MouseEventArgs e)
        {
            if (!string.IsNullOrEmpty(labelurl.Text) && labelurl.Text != "空")
            {
                string url = this.labelurl.Text.Trim();
                if (!url.Contains("://"))
                {
                    url = "http://" + url;
                }
                Uri uri;
                if (Uri.TryCreate(url, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                {
                    System.Diagnostics.Process.Start(uri.AbsoluteUri);
                }
            }
        }


        #endregion

        /// <summary>
        /// 界面显示状态
        /// </summary>
        private enum ShowState
        {
            /// <summary>
            /// Views are chosen from state codes by explicit comparisons, not by casting, so these
            /// numbers need not match the codes; loading is negative on the card but 2 here.
            /// </summary>
            GetFailed=0,
            Normal=1,
            Loading=2
        }

        /// <summary>
        /// Lays out all three views once, whatever the state, using the same formulas as Paint, so
        /// a position change must be made in both. Unlike Paint it also gives the send-card icon
        /// its 40x40 size before placing it beside the logo.
        /// </summary>
        private void EnterpriseProfile1_Load(object sender, EventArgs e)
        {
            if (Loading != null)
            {
                Loading.Size = new Size(LoadingSize, LoadingSize);
                Loading.Location = new Point((this.Width - Loading.Width) / 2, (this.Height - Loading.Height) / 2);

            }
            int marging = 7;
            this.pictureBoxhuoqu.Size = new Size(88, 88);
            pictureBoxhuoqu.Location = new Point((this.Width - pictureBoxhuoqu.Width) / 2, (this.Height - pictureBoxhuoqu.Height - labeltishi.Height - marging) / 2);
          

            labeltishi.Location = new Point((this.Width - labeltishi.Width) / 2, pictureBoxhuoqu.Location.Y + marging + pictureBoxhuoqu.Height);
            pictureBox1.Size = new Size(52, 52);
            pictureBox1.Location = new Point((this.Width - pictureBox1.Width) / 2, 36);
            pictureBoxfasongmingpian.Size = new Size(40, 40);
            pictureBoxfasongmingpian.Location = new Point(pictureBox1.Location.X + pictureBox1.Width + 10, pictureBox1.Location.Y + pictureBox1.Height - pictureBoxfasongmingpian.Height);
            textBox1.Location = new Point((this.Width - textBox1.Width) / 2, 102);
            labelid.Size = new Size(308, 18);
            labelid.Location = new Point((this.Width - labelid.Width) / 2, 124);

            int DetailMarLeft = (this.Width - 450) / 2;
            int DetailTop = 166;
            int MarSpace = 8;
            pictureBoxsplitrenzheng.Size = new Size(this.Width - DetailMarLeft * 2, 1);
            pictureBoxsplitrenzheng.Location = new Point(DetailMarLeft, DetailTop);
            DetailTop = DetailTop + 1 + MarSpace;

            labelrenzheng.Size = new Size(80, 22);
            labelrenzheng.Location = new Point(DetailMarLeft, DetailTop);
            pictureBoxrenzheng.Size = new Size(71, 22);
            pictureBoxrenzheng.Location = new Point((this.Width - DetailMarLeft - pictureBoxrenzheng.Width - 2), DetailTop);

            DetailTop = DetailTop + MarSpace + labelrenzheng.Height;

            pictureBoxsplitdetail.Size = new Size(this.Width - DetailMarLeft * 2, 1);
            pictureBoxsplitdetail.Location = new Point(DetailMarLeft, DetailTop);

            DetailTop = DetailTop + 1 + MarSpace;



            this.labeldetail1.Size = new Size(80, 22);

            if (this.richRextBox1.Visible)
            {
                this.richRextBox1.Location = new Point((this.Width - DetailMarLeft - this.richRextBox1.Width + 16), DetailTop);
                this.richRextBox1.Size = new Size(326, DetailHeight);
                this.labeldetail1.Location = new Point(DetailMarLeft, DetailTop + ((DetailHeight - labeldetail1.Height) / 2));

            }
            else
            {
                labeldetail1.Location = new Point(DetailMarLeft, DetailTop);

                labeldetail.Size = new Size(326, 22);
                labeldetail.Location = new Point((this.Width - DetailMarLeft - labeldetail.Width), DetailTop);
            }

            DetailTop = DetailTop + MarSpace + DetailHeight;



            pictureBoxsplitaddress.Size = new Size(this.Width - 2 * DetailMarLeft, 1);
            pictureBoxsplitaddress.Location = new Point(DetailMarLeft, DetailTop);

            DetailTop = DetailTop + 1 + MarSpace;




            labeladdress1.Size = new Size(80, 22);

            labeladdress1.Location = new Point(DetailMarLeft, DetailTop);

            labeladdress.Size = new Size(326, 22);
            labeladdress.Location = new Point((this.Width - DetailMarLeft - labeladdress.Width), DetailTop);
            DetailTop = DetailTop + MarSpace + labeladdress.Height;

            pictureBoxsplitphone.Size = new Size(this.Width - 2 * DetailMarLeft, 1);
            pictureBoxsplitphone.Location = new Point(DetailMarLeft, DetailTop);

            DetailTop = DetailTop + 1 + MarSpace;



            labelphone1.Size = new Size(80, 22);

            labelphone1.Location = new Point(DetailMarLeft, DetailTop);

            labelphone.Size = new Size(326, 22);
            labelphone.Location = new Point((this.Width - DetailMarLeft - labelphone.Width), DetailTop);





            DetailTop = DetailTop + labelphone1.Height + MarSpace;

            pictureBoxsplitzuoji.Size = new Size(this.Width - 2 * DetailMarLeft, 1);
            pictureBoxsplitzuoji.Location = new Point(DetailMarLeft, DetailTop);

            DetailTop = DetailTop + 1 + MarSpace;




            labelzuoji1.Size = new Size(80, 22);

            labelzuoji1.Location = new Point(DetailMarLeft, DetailTop);

            labelzuoji.Size = new Size(326, 22);
            labelzuoji.Location = new Point((this.Width - DetailMarLeft - labelzuoji.Width), DetailTop);
            DetailTop = DetailTop + labelzuoji1.Height + MarSpace;

            pictureBoxspliturl.Size = new Size(this.Width - 2 * DetailMarLeft, 1);
            pictureBoxspliturl.Location = new Point(DetailMarLeft, DetailTop);

            DetailTop = DetailTop + 1 + MarSpace;


            labelurl1.Location = new Point(DetailMarLeft, DetailTop);

            labelurl.Location = new Point((this.Width - DetailMarLeft - labelurl.Width), DetailTop);



            DetailTop = DetailTop + labelzuoji1.Height + MarSpace;

            pictureBox2.Size = new Size(this.Width - 2 * DetailMarLeft, 1);
            pictureBox2.Location = new Point(DetailMarLeft, DetailTop);


          
            buttonenterapply.Size = new Size(118, 30);
            buttonenterapply.Location = new Point((this.Width - buttonenterapply.Width) / 2, (DetailTop + 36));
        }

        /// <summary>
        /// Hovering shows the second icon; leaving and releasing restore the first, and pressing
        /// shows the third.
        /// </summary>
        private void pictureBoxfasongmingpian_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
            pictureBoxfasongmingpian.Image = solnotra.Properties.Resources.fa_song_ming_pian_icon_2;
        }

        private void pictureBoxfasongmingpian_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            pictureBoxfasongmingpian.Image = solnotra.Properties.Resources.fa_song_ming_pian_icon_1;
        }

        private void pictureBoxfasongmingpian_MouseDown(object sender, MouseEventArgs e)
        {
            pictureBoxfasongmingpian.Image = solnotra.Properties.Resources.fa_song_ming_pian_icon_3;
        }
        /// <summary>
        /// Card sent out when sharing; Init updates it on every call, while Args changes only for
        /// accepted cards.
        /// </summary>
        private EnterpriseCard ClickItemEventArgse;
        private void pictureBoxfasongmingpian_MouseUp(object sender, MouseEventArgs e)
        {
            // ClickDetail is raised with this control as sender, carrying the sharing card's id,
            // name and avatar, RobotID "0", and the type for sharing a card.
            pictureBoxfasongmingpian.Image = solnotra.Properties.Resources.fa_song_ming_pian_icon_1;
            if (ClickDetail != null)
            {
                ClickItemEventArgs _ClickEvent = new ClickItemEventArgs();
                _ClickEvent.EnterInfo = new EnterpriseInfo();
                _ClickEvent.EnterInfo.pubActId = ClickItemEventArgse.pubActId;
                _ClickEvent.EnterInfo.pubActName = ClickItemEventArgse.pubActName;
                _ClickEvent.RobotID = "0";
                _ClickEvent.avatr = ClickItemEventArgse.avatar;

                _ClickEvent.Type = ClickType.分享企业名片;
                ClickDetail(this, _ClickEvent);
            }
        }
       #region 事件
        /// <summary>
        /// Handler type for ClickDetail; its two raise points set Type so the listener can tell
        /// entering the application from sharing the card.
        /// </summary>
        public delegate void ClickEventHandler(object sender, ClickItemEventArgs e);
        /// <summary>
        /// 点击详情
        /// </summary>
        public event ClickEventHandler ClickDetail;
        #endregion

    }
}
