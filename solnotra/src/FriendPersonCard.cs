/*
 * Shows one contact's profile card as a fixed-size window and reports every action the user takes
 * on it through the single ClickSend event. The constructor copies a MyFriendInfo record and
 * optional company details into the labels, then calls InitVisible, which hides empty rows, picks
 * the set of action buttons and counts the rows in each panel. On Load, SetInitLocation stacks the
 * visible rows from those counts, and PersonCard_Load places the buttons. The add-friend button
 * swaps the info area for the request form. The fields state, special, xiugai and the two row
 * counts are shared state that decide what later handlers draw and send.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using solnotra;
using solnotra.Tool;

namespace solnotra
{
    /// <summary>
    /// 添加好友
    /// </summary>
    public partial class FriendPersonCard : CCWin.SkinMain
    {
        /// <summary>
        /// Every user action on the card is reported through this one event. The ClickMoreType in
        /// the arguments tells subscribers which action it is.
        /// </summary>
        public delegate void ClickEventHandler(object sender, About.ClickMoreItemEventArgs e);
        /// <summary>
        /// Every raise site checks for null first. With no subscriber, the handlers still update
        /// their own images and labels, and the ones that call Close still close the card.
        /// </summary>
        public event FriendPersonCard.ClickEventHandler ClickSend;
        /// <summary>
        /// Only Departmen and NotRegister have layout branches of their own, and Normal is tested
        /// only to fix the personal panel at y 150. NormalShowDepartment is never named, so it
        /// follows the Normal paths except that its personal panel is placed below the hidden
        /// company panel.
        /// </summary>
        public enum CardState
        {
            Normal = 0,
            Departmen = 1,
            NormalShowDepartment = 2,
            NotRegister = 3,
        }
        /// <summary>
        /// Both fields are filled only when a Departmen card gets company details.
        /// labelconcerd_MouseClick sends them with the follow request, and companyname holds
        /// CompanyInfo1.deptName.
        /// </summary>
        private string companyid = "";//企业id
        private string companyname = "";//企业名称
        /// <summary>
        /// Read once in PersonCard_Load. When true, the card opens straight into the friend-request
        /// form.
        /// </summary>
        private bool HaveClickSend;
        /// <summary>
        /// Only matters together with state Departmen. For a non-friend, that pair selects the
        /// instant-message plus add-friend buttons in InitVisible and their two-slot placement in
        /// PersonCard_Load.
        /// </summary>
        public bool IsDepartment;
        /// <summary>
        /// The constructor writes note into this record, and InitVisible sets IsFriend on the
        /// user's own card. Later handlers read memId, phone, NickName and note from it when
        /// building event arguments.
        /// </summary>
        private Func.MyFriendInfo personinfo;
        /// <summary>
        /// Holds the hover hints for the favourite and share icons; the constructor sets them once.
        /// </summary>
        System.Windows.Forms.ToolTip tooltip1 = new System.Windows.Forms.ToolTip();
        /// <summary>
        /// Set from the constructor before InitVisible runs, because InitVisible, SetInitLocation,
        /// labeladd_MouseUp and the share handler all branch on it.
        /// </summary>
        public FriendPersonCard.CardState state;
        /// <summary>
        /// Rows in panelperosnal; multiplied by 22 to give its height in SetInitLocation, and above
        /// 3 it makes labeladd_MouseUp clip that panel to 80 px.
        /// </summary>
        private int ShowPersonalNum;//个人信息显示
        /// <summary>
        /// Rows in panelcompany including its header; multiplied by 22 for the panel height, and
        /// above 3 it makes labeladd_MouseUp clip the panel to 80 px.
        /// </summary>
        private int DepartMentShowNum;//部门信息显示
        /// <summary>
        /// Supplies the normal, hover and focus colours used by the request-note box handlers.
        /// </summary>
        private SearchCompany.ColourStatus Colorstatus;
        /// <summary>
        /// Current favourite flag. The constructor and InitVisible set it, and
        /// pictureBoxtebie_MouseUp flips it. Each pictureBoxtebie handler uses it to choose between
        /// the favourite and plain icon sets.
        /// </summary>
        private bool special;
        /// <summary>
        /// Only pictureBoxxiugai_MouseUp reads this. It must equal the 22 px row height (itemy)
        /// used in SetInitLocation, or the edit icon will not be vertically centred on the remark
        /// row.
        /// </summary>
        private int itemheight = 22;

        /// <summary>
        /// These keep the record's own values from construction. nickname is sent with SendMessage
        /// even when the header shows a remark, and avatr is sent with the share-card request.
        /// </summary>
        private string nickname = "";
        private string note = "";
        private string avatr = "";
        /// <summary>
        /// Layout is not computed here; only content, colours and visibility are set. Sizes and
        /// positions wait for Load, when the form has its final size.
        /// </summary>
        public FriendPersonCard(Func.MyFriendInfo ss, List<string> Companyname, CardState state1, Func.PersonInOneCompany CompanyInfo1, bool HaveClickSend1, string notename, bool isdepartment, Image img)
        {
            // Creates every control, so it must come before any line that touches a control.
            this.InitializeComponent();
            // Fonts are replaced before any content is set. SetInitLocation later gives every
            // label an explicit pixel size, so those sizes are not recomputed from the designer
            // fonts.
            SetUIFont();
            // 10000 ms keeps each hint up for ten seconds.
            tooltip1.AutoPopDelay = 10000;
            tooltip1.IsBalloon = false;
            // The two hints read "special attention" and "send business card".
            tooltip1.SetToolTip(this.pictureBoxtebie, "特别关注");
            tooltip1.SetToolTip(this.pictureBoxfasongmingpian, "发送名片");

            personinfo = ss;
            IsDepartment = isdepartment;
            // A null or empty remark is stored as "", so later code can compare the note with ""
            // without a null check.
            if (notename != ""&&notename!=null)
            {
                personinfo.note = notename;
            }
            else
            {
                personinfo.note = "";
            }
            // Must be stored before InitVisible, which branches on state.
            this.state = state1;
            Colorstatus = new SearchCompany.ColourStatus();
            // The remark starts in view mode, so the first click on the edit icon opens the edit
            // box.
            xiugai = false;

            // The card is a child popup and gets no taskbar button of its own.
            this.ShowInTaskbar = false;
            // A remark takes the place of the nickname in the header. Without one, the remark row
            // shows "暂无备注" ("no remark yet"), and labelsendmessage_MouseUp turns that text back
            // into an empty note.
            if (notename != "" && notename != null)
            {
                this.labelnickname.Text = notename;
                this.labelbeizhu1.Text = notename;
            }
            else
            {
                this.labelnickname.Text = ss.NickName;
                this.labelbeizhu1.Text = "暂无备注";
            }
            // Preset request note built from the name shown in the header.
            textBoxshuoming.Text = "我是" + labelnickname.Text;
            this.pictureBoxtouxiang.Image = img;
            // Only the string "0" selects the xing_bie_nv image. Any other value, including null
            // or empty, gets xing_bie_nan.
            if (ss.sex == "0")
            {
                this.pictureBoxsex.Image = Properties.Resources.xing_bie_nv;
            }
            else
            {
                this.pictureBoxsex.Image = Properties.Resources.xing_bie_nan;
            }
            // Icon _4 marks a favourite and _1 a plain contact. The hover handler switches these
            // to _5 or _2 and the press handler to _6 or _3.
            if (ss.Special)
            {
                this.pictureBoxtebie.Image = Properties.Resources.te_bie_guan_zhu_icon_4;
            }
            else
            {
                this.pictureBoxtebie.Image = Properties.Resources.te_bie_guan_zhu_icon_1;
            }
            special = ss.Special;
            nickname = ss.NickName;
            note = ss.note;
            avatr = ss.avatar;

         
            // Hex "ee" is 238, so the remark edit box gets a light grey (238, 238, 238)
            // background.
            this.textBoxbeuizhu.BackColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            this.textBoxbeuizhu.Width = 116;
            // This replaces the width just set. With the 140 px panelxiugai it gives 140 - 24 =
            // 116, the same value, leaving 12 px on each side.
            this.textBoxbeuizhu.Width = panelxiugai.Width - 24;
            // Centres the box vertically in its panel. With the designer heights of 22 and 18 the
            // y is (22 - 18) / 2 = 2.
            this.textBoxbeuizhu.Location = new System.Drawing.Point(12, (this.panelxiugai.Height - this.textBoxbeuizhu.Height) / 2);//20
            // Outside this branch the company labels keep their designer sample text. That text is
            // never seen, because SetInitLocation or InitVisible hides panelcompany in every other
            // state.
            if (state1 == CardState.Departmen && CompanyInfo1 != null)
            {
                companyid = CompanyInfo1.companyid;
                companyname = CompanyInfo1.deptName;
                this.labelqiyeinfo.Text = CompanyInfo1.deptName;
                // Hex "bb" is 187, the grey used for captions and headers across the card.
                this.labelqiyeinfo.ForeColor = Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));
                this.labelname1.Text = CompanyInfo1.name;
                // Only the first department in the list is shown. A null or empty list leaves the
                // sample text, but InitVisible hides that row.
                if (CompanyInfo1.tdeptName != null && CompanyInfo1.tdeptName.Count > 0)
                {
                    this.labeldepartment1.Text = CompanyInfo1.tdeptName[0];
                }
                this.labelposition1.Text = CompanyInfo1.jobLevel;
                this.labeladdress1.Text = CompanyInfo1.detailedAddr;
                this.labeltelephone1.Text = CompanyInfo1.tel;
                this.labelcompanyphone1.Text = CompanyInfo1.phone;
                // The website label uses the accent colour (30, 201, 213) because
                // labelwww1_MouseClick opens it as a link.
                this.labelwww1.Text = CompanyInfo1.website;
                this.labelwww1.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                // Only "2", "1" and "0" are handled. Any other value leaves the designer's badge
                // image and text in place.
                if (CompanyInfo1.verified == "2")
                {
                    this.panelyirenzheng.BackgroundImage = Properties.Resources.yi_ren_zheng_di_kuang;
                    this.labelrenzheng.Text = "已认证";
                }
                else if (CompanyInfo1.verified == "1")
                {
                    this.panelyirenzheng.BackgroundImage = Properties.Resources.wei_ren_zheng_di_kuang;
                    this.labelrenzheng.Text = "认证中";
                }
                else if (CompanyInfo1.verified == "0")
                {
                    this.panelyirenzheng.BackgroundImage = Properties.Resources.wei_ren_zheng_di_kuang;
                    this.labelrenzheng.Text = "未认证";
                }
                // The verification text is centred in its badge, shifted 1 px right.
                this.labelrenzheng.Location = new System.Drawing.Point((this.panelyirenzheng.Width - this.labelrenzheng.Width) / 2 + 1, (this.panelyirenzheng.Height - this.labelrenzheng.Height) / 2);
                // Only "0" counts as not followed; any other value, including null, shows the
                // company as already followed.
                if (CompanyInfo1.isConcern == "0")
                {
                    this.labelconcerd.Text = "关注";
                    this.labelconcerd.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
                }
                else
                {
                    this.labelconcerd.Text = "已关注";
                    this.labelconcerd.ForeColor = Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));
                }
            }
            // These four personal values are copied even when empty. InitVisible then hides the
            // email, phone and area rows by their data. The member id row is hidden only on
            // NotRegister cards.
            this.labeldianzirenhao1.Text = ss.memId;
            this.labelemail1.Text = ss.email;
            this.labelpersonphone1.Text = ss.phone;
            this.labelpersonarea1.Text = ss.addr;
            // This overrides the "我是"+nickname text set above. The request note defaults to the
            // signed-in user's own name, not the name shown on the card.
            textBoxshuoming.Text = "我是"+Func.PersonInfo.name;
            // Hex "f7" is 247, giving the header band a very light grey.
            paneltop.BackColor = Color.FromArgb(Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16), Convert.ToInt32("f7", 16));
            this.labelpersoninfo.ForeColor = Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));
            this.labelshuoming.ForeColor = Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));
            this.labelqiyeshuoming.ForeColor = Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));
            this.labelshophone.ForeColor = Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16), Convert.ToInt32("bb", 16));
            this.panelshuoming.BackColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            // The preset note starts in mid grey (136, 136, 136). The note box handlers switch it
            // to black once the text no longer contains "我是".
            this.textBoxshuoming.ForeColor = Color.FromArgb(Convert.ToInt32("88", 16), Convert.ToInt32("88", 16), Convert.ToInt32("88", 16));
            this.textBoxshuoming.BackColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            // The green-blue accent is shared by the cancel, add and message buttons. Delete uses
            // red (252, 48, 48), and labeldeletefriend's hover handlers restore it.
            this.labelcancel.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            this.labeladdfriend.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            this.labelsendmessage.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            this.labeldeletefriend.ForeColor = Color.FromArgb(Convert.ToInt32("fc", 16), Convert.ToInt32("30", 16), Convert.ToInt32("30", 16));

            // The request form stays hidden until labeladd_MouseUp shows it.
            this.panel1.Visible = false;
            // Needs personinfo, state and IsDepartment already set, since every visibility choice
            // is made from them.
            InitVisible(ss, CompanyInfo1);
            HaveClickSend = HaveClickSend1;
            // Clears the designer's resource list so only the caller's companies appear.
            this.companyCombox1.Items.Clear();
            // The first company is preselected. With no companies, the fallback text means company
            // details are hidden, and labelsend_MouseUp tests for that exact string.
            if (Companyname != null && Companyname.Count > 0)
            {
                this.companyCombox1.Content = Companyname[0];
                // The loop starts at 0, so the preselected first company is also an entry in the
                // list.
                for (int a = 0; a < Companyname.Count; a++)
                {
                    this.companyCombox1.Items.Add(Companyname[a]);
                }
            }
            else
            {
                this.companyCombox1.Content = "不显示企业信息";
            }
        }
        /// <summary>
        /// AutoScaleMode is turned off and the sizes are given in pixels, so text keeps the size
        /// assumed by the fixed pixel layout regardless of system DPI.
        /// </summary>
        private void SetUIFont()
        {

            this.AutoScaleMode = AutoScaleMode.None;
            // Only the verification badge uses 10 px text to fit its 41×16 box; everything else is
            // 14 px. Charset 134 is GDI's GB2312 set, used for the Chinese labels.
            this.labelrenzheng.Font = new System.Drawing.Font("微软雅黑", 10F, FontStyle.Regular, GraphicsUnit.Pixel, (byte)134);
            this.labelnickname.Font = new System.Drawing.Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, (byte)134);
            this.labeladdfriend.Font = new System.Drawing.Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, (byte)134);
            this.labeladdress.Font = new System.Drawing.Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, (byte)134);
            this.labeladdress1.Font = new System.Drawing.Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, (byte)134);
            this.labelbeizhu.Font = new System.Drawing.Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, (byte)134);
            this.labelbeizhu1.Font = new System.Drawing.Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, (byte)134);
            this.labelcancel.Font = new System.Drawing.Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, (byte)134);
            this.labelcompanyphone.Font = new System.Drawing.Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, (byte)134);
            this.labelcompanyphone1.Font = new System.Drawing.Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, (byte)134);
            this.labelconcerd.Font = new System.Drawing.Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, (byte)134);
            this.labeldeletefriend.Font = new System.Drawing.Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, (byte)134);
            this.labeldepartment.Font = new System.Drawing.Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, (byte)134);
            this.labeldepartment1.Font = new System.Drawing.Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, (byte)134);
            this.labeldianzirenhao.Font = new System.Drawing.Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, (byte)134);
            this.labeldianzirenhao1.Font = new System.Drawing.Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, (byte)134);
            this.labelemail.Font = new System.Drawing.Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, (byte)134);
            this.labelemail1.Font = new System.Drawing.Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, (byte)134);
            this.labelname.Font = new System.Drawing.Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, (byte)134);
            this.labelname1.Font = new System.Drawing.Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, (byte)134);
            this.labelpersonarea.Font = new System.Drawing.Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, (byte)134);
            this.labelpersonarea1.Font = new System.Drawing.Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, (byte)134);
            this.labelpersoninfo.Font = new System.Drawing.Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, (byte)134);
            this.labelpersonphone.Font = new System.Drawing.Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, (byte)134);
            this.labelpersonphone1.Font = new System.Drawing.Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, (byte)134);
            this.labelposition.Font = new System.Drawing.Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, (byte)134);
            this.labelposition1.Font = new System.Drawing.Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, (byte)134);
            this.labelqiyeinfo.Font = new System.Drawing.Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, (byte)134);
            this.labelqiyeshuoming.Font = new System.Drawing.Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, (byte)134);
            this.labelsend.Font = new System.Drawing.Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, (byte)134);
            this.labelsendmessage.Font = new System.Drawing.Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, (byte)134);
            this.labelshophone.Font = new System.Drawing.Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, (byte)134);
            this.labelshuoming.Font = new System.Drawing.Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, (byte)134);
            this.labeltelephone.Font = new System.Drawing.Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, (byte)134);
            this.labeltelephone1.Font = new System.Drawing.Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, (byte)134);
            this.labelwww.Font = new System.Drawing.Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, (byte)134);
            this.labelwww1.Font = new System.Drawing.Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, (byte)134);
            this.textBoxbeuizhu.Font = new System.Drawing.Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, (byte)134);
            this.textBoxshuoming.Font = new System.Drawing.Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, (byte)134);
        }

        /// <summary>
        /// Decides which rows and buttons are visible and counts the rows each panel needs.
        /// SetInitLocation stacks only visible rows at 22 px each, so the checks here must stay in
        /// step with the layout order there.
        /// </summary>
        public void InitVisible(Func.MyFriendInfo ss, Func.PersonInOneCompany CompanyInfo1)
        {
            // Starts at 1 for the company header row; each non-empty company field adds one. For
            // example, a record with only a name and a website gives 3 rows, so panelcompany is 66
            // px high.
            DepartMentShowNum = 1;
            // A NotRegister card hides every action button and all fields except the phone. It
            // returns before the personal row count is set, so SetInitLocation fixes that count to
            // 3 itself.
            if (state == CardState.NotRegister)
            {
               
                this.panelcompany.Visible = false;
                this.labelemail.Visible = false;
                this.labelemail1.Visible = false;
                this.labeldianzirenhao.Visible = false;
                this.labeldianzirenhao1.Visible = false;
                this.labelpersonarea.Visible = false;
                this.labelpersonarea1.Visible = false;
                this.paneladdfriend.Visible = false;
                this.panelsend.Visible = false;
                this.panelcancel.Visible = false;
                this.panelsendmessage.Visible = false;
                this.paneldelete.Visible = false;
                // On a NotRegister card the phone row depends only on a non-empty number;
                // ShowPhone is not read on this path.
                if (string.IsNullOrEmpty(personinfo.phone))
                {
                    this.labelpersonphone1.Visible = false;
                    this.labelpersonphone.Visible = false;
                }
                return;
            }
            else if (state == CardState.Departmen && CompanyInfo1 != null)
            {
                // Each caption is hidden together with its value label, because SetInitLocation
                // decides whether to place a row by the caption's Visible alone.
                if (string.IsNullOrEmpty(CompanyInfo1.name))
                {
                    this.labelname.Visible = false;
                    this.labelname1.Visible = false;
                }
                else
                {
                    DepartMentShowNum++;
                }
                // Tested as a list, not a string: null and an empty list both count as no
                // department.
                if (CompanyInfo1.tdeptName == null || CompanyInfo1.tdeptName.Count == 0)
                {
                    this.labeldepartment.Visible = false;
                    this.labeldepartment1.Visible = false;
                }
                else
                {
                    DepartMentShowNum++;
                }
                if (string.IsNullOrEmpty(CompanyInfo1.jobLevel))
                {
                    this.labelposition.Visible = false;
                    this.labelposition1.Visible = false;
                }
                else
                {
                    DepartMentShowNum++;
                }

                if (string.IsNullOrEmpty(CompanyInfo1.detailedAddr))
                {
                    this.labeladdress.Visible = false;
                    this.labeladdress1.Visible = false;
                }
                else
                {
                    DepartMentShowNum++;
                }
                if (string.IsNullOrEmpty(CompanyInfo1.tel))
                {
                    this.labeltelephone.Visible = false;
                    this.labeltelephone1.Visible = false;
                }
                else
                {
                    DepartMentShowNum++;
                }
                if (string.IsNullOrEmpty(CompanyInfo1.phone))
                {
                    this.labelcompanyphone.Visible = false;
                    this.labelcompanyphone1.Visible = false;
                }
                else
                {
                    DepartMentShowNum++;
                }
                if (string.IsNullOrEmpty(CompanyInfo1.website))
                {
                    this.labelwww.Visible = false;
                    this.labelwww1.Visible = false;
                }
                else
                {
                    DepartMentShowNum++;
                }
            }
            // The base personal row count is 2 on the user's own card and 3 otherwise, before
            // optional fields are added. Email, a shown phone and an area each add one row.
            if (personinfo.memId == solnotra.Func.PersonInfo.memId)
            {
                // The base of 3 covers the header, remark and member-id rows, none of which has an
                // emptiness check. The user's own card hides the remark row below, leaving 2.
                ShowPersonalNum = 2;
            }
            else
            {
                ShowPersonalNum = 3;
            }
            // Repeats the constructor's icon choice, so a later call to this public method with a
            // fresh record refreshes the favourite icon too.
            if (ss.Special)
            {
                this.pictureBoxtebie.Image = Properties.Resources.te_bie_guan_zhu_icon_4;
            }
            else
            {
                this.pictureBoxtebie.Image = Properties.Resources.te_bie_guan_zhu_icon_1;
            }
            special = ss.Special;
            if (string.IsNullOrEmpty(ss.email))
            {
                this.labelemail1.Visible = false;
                this.labelemail.Visible = false;
            }
            else
            {
                ShowPersonalNum++;
            }
            // The phone row appears only when a number exists and ShowPhone allows it.
            if (string.IsNullOrEmpty(ss.phone)||(!ss.ShowPhone))
            {
                this.labelpersonphone1.Visible = false;
                this.labelpersonphone.Visible = false;
            }
            else
            {
                ShowPersonalNum++;
            }
            if (string.IsNullOrEmpty(ss.addr))
            {
                this.labelpersonarea1.Visible = false;
                this.labelpersonarea.Visible = false;
            }
            else
            {
                ShowPersonalNum++;
            }
            // On the user's own card, friend actions and remark editing are hidden. IsFriend is
            // forced true so PersonCard_Load takes the friend button layout.
            if (personinfo.memId == solnotra.Func.PersonInfo.memId)
            {
                this.paneldelete.Visible = false;
                this.paneladdfriend.Visible = false;
                this.panelsend.Visible = false;
                this.pictureBoxtebie.Visible = false;
                this.labelbeizhu.Visible = false;
                this.labelbeizhu1.Visible = false;
                this.pictureBoxxiugai.Visible = false;
                this.panelxiugai.Visible = false;
                personinfo.IsFriend = true;
                return;
            }
            else if (ss.IsFriend)
            {
                // A friend gets send-message and delete. The badge and follow label are not
                // touched here, so they keep whatever visibility they already had.
                this.paneldelete.Visible = true;
                this.panelsendmessage.Visible = true;
                this.panelcancel.Visible = false;
                this.paneladdfriend.Visible = false;
                this.panelsend.Visible = false;
                return;
            }
            else
            {
                // A colleague in the same company who is not a friend gets the "即时消息" (instant
                // message) button as well as add-friend. labelsendmessage_MouseUp detects this
                // case by that text.
                if (state == CardState.Departmen && IsDepartment)
                {
                    this.panelsendmessage.Visible = true;
                    this.labelsendmessage.Text = "即时消息";
                    this.paneladdfriend.Visible = true;
                    this.panelcancel.Visible = false;
                    this.paneldelete.Visible = false;
                    this.panelsend.Visible = false;
                    this.panelyirenzheng.Visible = true;
                    this.labelconcerd.Visible = true;
                }
                else
                {
                    // A plain stranger or non-colleague sees only the add-friend button, and the
                    // company badge and follow label are hidden.
                    this.panelyirenzheng.Visible = false;
                    this.labelconcerd.Visible = false;
                    this.paneldelete.Visible = false;
                    this.panelsendmessage.Visible = false;
                    this.panelcancel.Visible = false;
                    this.paneladdfriend.Visible = true;
                    this.panelsend.Visible = false;
                }
            }
        }
        /// <summary>
        /// Lays out every panel in pixels from the visibility and row counts set by InitVisible. It
        /// must run after InitVisible and after the form has its final Width.
        /// </summary>
        public void SetInitLocation()
        {
            // The header band always spans the full form width and 120 px of height.
            paneltop.Size = new Size(this.Width, 120);
            paneltop.Location = new System.Drawing.Point(0, 0);
            // Moves the caret to the end of the preset note so its tail is in view in the narrow
            // box.
            textBoxshuoming.Select(textBoxshuoming.TextLength, 0);
            textBoxshuoming.ScrollToCaret();
            // Leaves 13 px on each side inside the grey panel; the x below matches that margin.
            textBoxshuoming.Size = new Size(panelshuoming.Width - 26, 14);
            textBoxshuoming.Location = new System.Drawing.Point(13, (panelshuoming.Height - textBoxshuoming.Height) / 2);

            pictureBoxtouxiang.Location = new System.Drawing.Point(82, 34);
            labelnickname.Location = new Point(143, 41);
            // Bottom-aligns the gender icon 4 px above the avatar's bottom edge. With a 52 px
            // avatar at y 34 and a 17 px icon, y is 34 + 52 - 4 - 17 = 65.
            pictureBoxsex.Location = new Point(147, pictureBoxtouxiang.Location.Y + pictureBoxtouxiang.Height - 4 - pictureBoxsex.Height);
            pictureBoxtebie.Location = new System.Drawing.Point(273, 42);
            pictureBoxfasongmingpian.Location = new System.Drawing.Point(318, 42);
            // Pins the close button 6 px from the right edge: with a 440 px form and 30 px icon, x
            // is 404.
            pictureBoxclose.Location = new System.Drawing.Point(paneltop.Width - pictureBoxclose.Width-6, 0);

            // itemx is the caption column's x. deltax, despite its name, is the running y offset
            // of the next row inside the current panel.
            int itemx = 82;
            int itemy = 22;//一个label的高度22
            int deltax = 0;
            int labelqianwidth = 168;
            // Sized before the state branch so panelcompany has a height even when it is hidden.
            // The else path below reads that height when placing the personal panel.
            panelcompany.Size = new Size(this.Width,DepartMentShowNum * 22);
            // Value column x = Width - 82 - 168. With the 440 px form this is 190, so values end
            // 82 px from the right edge, mirroring the 82 px left margin of the captions.
            int labelqianx = panelcompany.Width - itemx - labelqianwidth;
            if (state == CardState.NotRegister)
            {
                deltax = 0;
                // NotRegister returns from InitVisible before setting ShowPersonalNum, so the
                // count is fixed here at header plus remark plus phone.
                ShowPersonalNum = 3;
                this.panelperosnal.Size = new Size(this.Width, ShowPersonalNum * 22);
                // 150 leaves a 30 px gap under the 120 px header band; the Departmen company panel
                // and the Normal personal panel use the same y.
                this.panelperosnal.Location = new Point(0,150);
                this.labelpersoninfo.Size = new System.Drawing.Size(85, itemy);
                this.labelpersoninfo.Location = new Point(itemx, deltax);

                // Only the remark row and the phone row are positioned here; the other NotRegister
                // rows are hidden by InitVisible.
                if (this.labelbeizhu.Visible == true)
                {
                    deltax = deltax + itemy;
                    this.labelbeizhu.Size = new System.Drawing.Size(65, itemy);
                    this.labelbeizhu.Location = new Point(itemx, deltax);
                    this.labelbeizhu1.Size = new Size(labelqianwidth, itemy);
                    this.labelbeizhu1.Location = new Point(labelqianx, deltax);
                    // The edit icon sits 6 px right of the value column. On a 440 px form that is
                    // 190 + 168 + 6 = 364.
                    this.pictureBoxxiugai.Location = new System.Drawing.Point(this.labelbeizhu1.Location.X + 6 + labelbeizhu1.Width, deltax + (itemy - pictureBoxxiugai.Height) / 2);

                    // The edit box stays hidden until pictureBoxxiugai_MouseUp opens it; only its
                    // size is prepared here.
                    this.panelxiugai.Visible = false;
                    this.panelxiugai.Size = new System.Drawing.Size(140, itemy);
                    
                    deltax = deltax + itemy;
                    this.labelpersonphone.Size = new System.Drawing.Size(65, itemy);
    
                    this.labelpersonphone.Location = new Point(itemx, deltax);

                    this.labelpersonphone1.Size = new Size(labelqianwidth, itemy);
                    this.labelpersonphone1.Location = new Point(labelqianx, deltax);
                    
                }
                // Returning here skips the personal block below and the request-form layout, so
                // NotRegister cards never lay out panel1.
                return;
            }
            else if (state == CardState.Departmen)
            {
                panelcompany.Size = new Size(this.Width, DepartMentShowNum * 22);
                // Repeats the size set before the branch and fixes the company block at the same y
                // of 150 used by the other first panels.
                panelcompany.Location = new Point(0, 150);
                this.labelqiyeinfo.Location = new Point(itemx, deltax);
                this.panelyirenzheng.Size = new Size(41, 16);
                // The badge sits 4 px after the company header text and is centred on the header's
                // height, so a longer header pushes it right.
                this.panelyirenzheng.Location = new Point(this.labelqiyeinfo.Location.X + this.labelqiyeinfo.Width+4, labelqiyeinfo.Location.Y + (labelqiyeinfo.Height - panelyirenzheng.Height) / 2);
                this.labelconcerd.Size = new Size(51, itemy);
                // Right-aligns the follow label on the 82 px margin: 440 - 82 - 51 = 307 on the
                // standard form.
                this.labelconcerd.Location = new Point(panelcompany.Width-itemx - labelconcerd.Width, deltax);
                // Each company row below adds 22 px only if its caption is visible, in the same
                // order InitVisible counted them, so the last row ends exactly at
                // DepartMentShowNum × 22.
                if (labelname.Visible == true)
                {
                    deltax = deltax + itemy;
                    this.labelname.Size = new System.Drawing.Size(65, itemy);
                    this.labelname.Location = new Point(itemx, deltax);
                    this.labelname1.Size = new Size(labelqianwidth, itemy);
                    this.labelname1.Location = new Point(labelqianx, deltax);
                }
               
                if (labeldepartment.Visible == true)
                {
                    deltax = deltax + itemy;
                    this.labeldepartment.Size = new System.Drawing.Size(65, itemy);
                    this.labeldepartment.Location = new Point(itemx, deltax);
                    this.labeldepartment1.Size = new Size(labelqianwidth, itemy);
                    this.labeldepartment1.Location = new Point(labelqianx, deltax);
                }
                if (labelposition.Visible == true)
                {
                    deltax = deltax + itemy;
                    this.labelposition.Size = new System.Drawing.Size(65, itemy);
                    this.labelposition.Location = new Point(itemx, deltax);
                    this.labelposition1.Size = new Size(labelqianwidth, itemy);
                    this.labelposition1.Location = new Point(labelqianx, deltax);
                }
            
                if (labeladdress.Visible == true)
                {
                    deltax = deltax + itemy;
                    this.labeladdress.Size = new System.Drawing.Size(65, itemy);
                    this.labeladdress.Location = new Point(itemx, deltax);
                    this.labeladdress1.Size = new Size(labelqianwidth, itemy);
                    this.labeladdress1.Location = new Point(labelqianx, deltax);
                }
                if (labeltelephone.Visible == true)
                {
                    deltax = deltax + itemy;
                    this.labeltelephone.Size = new System.Drawing.Size(65, itemy);
                    this.labeltelephone.Location = new Point(itemx, deltax);
                    this.labeltelephone1.Size = new Size(labelqianwidth, itemy);
                    this.labeltelephone1.Location = new Point(labelqianx, deltax);
                }
                if (labelcompanyphone.Visible == true)
                {
                    deltax = deltax + itemy;
                    this.labelcompanyphone.Size = new System.Drawing.Size(65, itemy);
                    this.labelcompanyphone.Location = new Point(itemx, deltax);
                    this.labelcompanyphone1.Size = new Size(labelqianwidth, itemy);
                    this.labelcompanyphone1.Location = new Point(labelqianx, deltax);
                }
                if (this.labelwww.Visible == true)
                {
                    deltax = deltax + itemy;
                    this.labelwww.Size = new System.Drawing.Size(65, itemy);
                    this.labelwww.Location = new Point(itemx, deltax);
                    this.labelwww1.Size = new Size(labelqianwidth, itemy);
                    this.labelwww1.Location = new Point(labelqianx, deltax);
                }
            }
            else
            {
                // Normal, NormalShowDepartment and any other state show no company block at all.
                this.panelcompany.Visible = false;
            }
            // Restarts the row offset, since personal rows are placed relative to panelperosnal,
            // not to the form.
            deltax = 0;
            this.panelperosnal.Size = new Size(this.Width, ShowPersonalNum * 22);
            // Normal state has no company panel, so the personal block starts at the fixed y of
            // 150. Otherwise it sits 22 px below the company panel.
            if (state == CardState.Normal)
            {
                this.panelperosnal.Location = new Point(0, 150);
            }
            else
            {
                // For example, a Departmen card with 3 company rows puts the personal panel at 150
                // + 66 + 22 = 238.
                this.panelperosnal.Location = new Point(0, panelcompany.Location.Y + panelcompany.Height+22);
            }
             // The header row always takes row 0 and is never hidden, which is why it is in every
             // base count.
             labelpersoninfo.Size = new System.Drawing.Size(65, itemy);
             labelpersoninfo.Location = new Point(itemx, deltax);
            if (this.labelbeizhu.Visible == true)
            {
                deltax = deltax + itemy;
                this.labelbeizhu.Size = new System.Drawing.Size(65, itemy);
                this.labelbeizhu.Location = new Point(itemx, deltax);
               

                this.labelbeizhu1.Size = new Size(labelqianwidth, itemy);
                this.labelbeizhu1.Location = new Point(labelqianx, deltax);

                this.pictureBoxxiugai.Location = new System.Drawing.Point(this.labelbeizhu1.Location.X + 6 + labelbeizhu1.Width, deltax+ (itemy - pictureBoxxiugai.Height) / 2);

                // Ends in view mode, whatever state the remark editor was left in.
                this.panelxiugai.Visible = false;
                this.panelxiugai.Size = new System.Drawing.Size(140, itemy);
            }
            // The remaining personal rows follow the same pattern: a 22 px step for each visible
            // caption, in the order email, phone, member id, area.
            if (labelemail.Visible == true)
            {
                deltax = deltax + itemy;
                this.labelemail.Size = new System.Drawing.Size(65, itemy);
                this.labelemail.Location = new Point(itemx, deltax);
                this.labelemail1.Size = new Size(labelqianwidth, itemy);
                this.labelemail1.Location = new Point(labelqianx, deltax);
            }
            if (labelpersonphone.Visible == true)
            {
                deltax = deltax + itemy;
                this.labelpersonphone.Size = new System.Drawing.Size(65, itemy);
                this.labelpersonphone.Location = new Point(itemx, deltax);
                this.labelpersonphone1.Size = new Size(labelqianwidth, itemy);
                this.labelpersonphone1.Location = new Point(labelqianx, deltax);
            }
            if (labeldianzirenhao.Visible == true)
            {
                deltax = deltax + itemy;
                // The member-id caption is 85 px wide, not 65, because its text is four
                // characters.
                this.labeldianzirenhao.Size = new System.Drawing.Size(85, itemy);
                this.labeldianzirenhao.Location = new Point(itemx, deltax);
                this.labeldianzirenhao1.Size = new Size(labelqianwidth, itemy);
                this.labeldianzirenhao1.Location = new Point(labelqianx, deltax);
            }
            if (labelpersonarea.Visible == true)
            {
                deltax = deltax + itemy;
                this.labelpersonarea.Size = new System.Drawing.Size(65, itemy);
                this.labelpersonarea.Location = new Point(itemx, deltax);
                this.labelpersonarea1.Size = new Size(labelqianwidth, itemy);
                this.labelpersonarea1.Location = new Point(labelqianx, deltax);
            }
            // Below here is the friend-request form (panel1), laid out top to bottom with fixed
            // gaps. The first gap is 23 px, each label is 32 px, each input 40 px, and the space
            // between groups is 27 px.
            deltax = 0;
            // The request form uses a 40 px left margin instead of the 82 px info-column margin.
            itemx = 40;
            // 255 px holds the whole stack: the phone caption starts at 23 + 32 + 40 + 27 + 32 +
            // 40 + 27 = 221 and ends at 253.
            this.panel1.Size = new System.Drawing.Size(this.Width, 255);
            pictureBoxfengexian.Size = new Size(this.Width, 1);
            pictureBoxfengexian.Location = new Point(0, 0);
            this.labelshuoming.Size = new System.Drawing.Size(158, 32);
            deltax = deltax + 23;
            this.labelshuoming.Location = new Point(itemx - 4, deltax);
            deltax = deltax + 32;
            // Width minus 80 leaves 40 px on each side: a 440 px form gives a 360 px note box, and
            // the company chooser below uses the same width.
            this.panelshuoming.Size = new Size(panel1.Width-80, 40);//设置文本框的大小
            this.panelshuoming.Location = new Point(itemx, deltax);
            deltax = deltax + 40 + 27;
            this.labelqiyeshuoming.Size = new System.Drawing.Size(169, 32);
            this.labelqiyeshuoming.Location = new Point(itemx - 4, deltax);
            deltax = deltax + 32;
            this.companyCombox1.Size = new System.Drawing.Size(panel1.Width - 80, 40);
            this.companyCombox1.Location = new Point(itemx, deltax);

            deltax = deltax + 27 + 40;
            this.labelshophone.Size = new Size(155, 32);
            this.labelshophone.Location = new Point(itemx-4, deltax);
            this.danXuanKuang1.Size = new Size(18, 18);
            // The check box sits right after the phone caption, offset 7 px down so its 18 px box
            // is centred on the 32 px label.
            this.danXuanKuang1.Location = new Point(labelshophone.Location.X+labelshophone.Width,deltax+7);
        }
        /// <summary>
        /// Switches the card into the request form. The info panel is clipped to 80 px when it has
        /// more than 3 rows so panel1 fits above the buttons. Send and Cancel then replace the
        /// other action buttons.
        /// </summary>
        private void labeladd_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (state == CardState.Departmen)
            {
                if (this.DepartMentShowNum > 3)
                {
                    // 80 px shows three full 22 px rows plus part of a fourth, so the rest of the
                    // company rows are cut off while the form is open.
                    panelcompany.Size = new Size(this.Width, 80);
                }
                // The personal panel is hidden on Departmen cards because the request form goes
                // directly under the company block and would otherwise overlap it.
                panelperosnal.Visible = false;
                this.panel1.Visible = true;
                this.panel1.BringToFront();
                // For example, a clipped company panel at y 150 puts the form at 150 + 80 = 230.
                this.panel1.Location = new Point(0, panelcompany.Location.Y + panelcompany.Height);
                

            }
            else
            {
                // Here the personal panel stays visible and only shrinks; panel1 is brought to the
                // front and placed right under it.
                if (this.ShowPersonalNum > 3)
                {
                    panelperosnal.Size = new Size(this.Width, 80);
                }
                this.panel1.BringToFront();
                this.panel1.Visible = true;
                this.panel1.Location = new Point(0, panelperosnal.Location.Y + panelperosnal.Height);
            }
            // From here on only Send and Cancel are visible, whatever buttons InitVisible chose
            // before.
            this.panelsend.Visible = true;
             this.panelcancel.Visible = true;
             this.panelsendmessage.Visible = false;
             this.paneldelete.Visible = false;
            this.paneladdfriend.Visible = false;
            // 188 is two 94 px buttons and 24 is the gap between them. On a 440 px form this gives
            // Send at x=114 and Cancel at 114+94+24=232, so the pair is centred.
            this.panelsend.Location = new Point((this.Width -188- 24) / 2, this.Height - 20 - panelsend.Height);

            // Cancel is 24 px right of Send on the same baseline, 20 px above the bottom of the
            // form.
            this.panelcancel.Location = new Point(panelsend.Location.X+panelsend.Width+24,this.Height - 20 - panelsend.Height);
        }
     

        private void PersonCard_Load2(object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// SetInitLocation must run before button placement, because the buttons are placed against
        /// panel sizes it computes.
        /// </summary>
        private void PersonCard_Load(object sender, System.EventArgs e)
        {
            SetInitLocation();

            // IsFriend is also true on the user's own card, since InitVisible forces it there, so
            // that card uses this layout too.
            if (personinfo.IsFriend)//如果是好友那么
            {
                // x=114 and x=236 place two 94 px buttons roughly centred on the 440 px form.
                this.panelsendmessage.Location = new Point(114, this.Height - panelsend.Height - 20);
                // On the user's own card delete is hidden while cancel keeps its designer
                // visibility, so that card shows send-message and cancel. A friend's card hides
                // cancel and shows delete.
                if (this.paneldelete.Visible)
                {
                    this.paneldelete.Location = new Point(236, panelsendmessage.Location.Y);
                }
                if (this.panelcancel.Visible)
                {
                    this.panelcancel.Location = new Point(236, this.panelsendmessage.Location.Y);
                }
            }
            else if (state == CardState.Departmen && IsDepartment)
            {
                // Same two slots as the friend layout, with add-friend in the right slot instead
                // of delete.
                this.panelsendmessage.Location = new Point(114, this.Height - panelsend.Height - 20);
                this.paneladdfriend.Location = new Point(236, this.panelsendmessage.Location.Y);
            }
            else
            {
                // The single add-friend button is centred: on a 440 px form, (440 - 94) / 2 = 173.
                this.paneladdfriend.Location = new Point((this.Width - paneladdfriend.Width) / 2, this.Height - panelsend.Height - 20);
            }
            // When the caller reports that the user had already pressed send, the card opens
            // straight into the request form.
            if (HaveClickSend)//如果已经点击过发送，那么直接显示发送请求的界面
            {
                // Passing null for both arguments is harmless because the handler reads neither.
                this.labeladd_MouseUp(null, null);
            }
        }

        /// <summary>
        /// guan_bi_4, _5 and _6 are the normal, hover and pressed close images; the close handlers
        /// switch between them.
        /// </summary>
        private void pictureBoxclose_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
            this.pictureBoxclose.Image = Properties.Resources.guan_bi_5;
        }

        private void pictureBoxclose_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            this.pictureBoxclose.Image = Properties.Resources.guan_bi_4;
        }

        private void pictureBoxclose_MouseDown(object sender, MouseEventArgs e)
        {
            this.pictureBoxclose.Image = Properties.Resources.guan_bi_6;
        }

        private void pictureBoxclose_MouseUp(object sender, MouseEventArgs e)
        {
            this.pictureBoxclose.Image = Properties.Resources.guan_bi_5;
            // Closes on button release, so pressing and then moving off the icon before releasing
            // still closes once MouseUp fires on this control.
            this.Close();
        }

        
        /// <summary>
        /// Wired to both the send panel and its docked label, so hovering either swaps the panel
        /// image.
        /// </summary>
        private void labelsend_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
            panelsend.BackgroundImage = Properties.Resources.fa_song_ti_jiao_2;
        }

        private void labelsend_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            panelsend.BackgroundImage = Properties.Resources.fa_song_ti_jiao_1;
        }

        private void labelsend_MouseDown(object sender, MouseEventArgs e)
        {
            panelsend.BackgroundImage = Properties.Resources.fa_song_ti_jiao_3;
        }
        #region 点击发送的部分
        /// <summary>
        /// Raises one AddFriendRequest event carrying the note, the chosen company and the phone
        /// choice. It also records the request locally first, so the local record exists before any
        /// subscriber reacts.
        /// </summary>
        private void labelsend_MouseUp(object sender, MouseEventArgs e)
        {
            // Resets the pressed image to the normal one even if no one is subscribed.
            panelsend.BackgroundImage = Properties.Resources.fa_song_ti_jiao_1;
            if (ClickSend != null)
            {//触发添加好友请求
                string tt = textBoxshuoming.Text;
                // The placeholder text is never sent as the note; the user's own name is sent in
                // its place.
                if (tt == "请输入好友请求说明")
                {
                    tt = "我是" + Func.PersonInfo.name;
                }
                // Either a real company name picked in the chooser or the fallback text meaning
                // "do not show company information".
                string comname = companyCombox1.Content;
               
                About.ClickMoreItemEventArgs ss = new About.ClickMoreItemEventArgs(About.ClickMoreType.AddFriendRequest, tt, comname, personinfo.memId, labelnickname.Text, "");
                
                // The check box after the phone caption decides whether the phone is shared with
                // the request.
                ss.personinfo.ShowPhone =danXuanKuang1.GetSelected();

                // This string must match the fallback set in the constructor exactly. Any other
                // Content is treated as a real company name to reveal.
                if (comname == "不显示企业信息")
                {
                    ss.personinfo.showppid = "";
                    ss.personinfo.showppname = "";
                    ss.personinfo.ShowPPID = false;
                }
                else//显示企业信息
                {
                    ss.personinfo.ShowPPID = true;
                    ss.personinfo.showppname = comname;
                }

                // The arguments are the table name, database, target member id, shown name and
                // final note text.
                XmlHelper4.SendAddFriendRequest(Func.GroupAndPersonInfoTabelName,Func.database,personinfo.memId,labelnickname.Text,tt);
                // The card stays open after this; no Close follows the send.
                ClickSend.Invoke(this, ss);
            }
        }
        #endregion

        #region 点击取消的部分
        /// <summary>
        /// The cancel handlers are shared by the cancel, send-message and add-friend buttons, each
        /// wired on both the panel and its label. The sender is either the panel itself or the
        /// label whose parent is that panel, and all three buttons use the qu_xiao images.
        /// </summary>
        private void labelcancel_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
            (sender as Panel ?? (Panel)((Control)sender).Parent).BackgroundImage = Properties.Resources.qu_xiao_2;
        }

        private void labelcancel_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            (sender as Panel ?? (Panel)((Control)sender).Parent).BackgroundImage = Properties.Resources.qu_xiao_1;
        }

        private void labelcancel_MouseDown(object sender, MouseEventArgs e)
        {
            (sender as Panel ?? (Panel)((Control)sender).Parent).BackgroundImage = Properties.Resources.qu_xiao_3;
        }

        /// <summary>
        /// Only the cancel button uses this MouseUp; send-message and add-friend use their own
        /// MouseUp handlers.
        /// </summary>
        private void labelcancel_MouseUp(object sender, MouseEventArgs e)
        {
            (sender as Panel ?? (Panel)((Control)sender).Parent).BackgroundImage = Properties.Resources.qu_xiao_1;
            this.Close();
        }
        #endregion
        private void textBoxshuoming_MouseClick(object sender, MouseEventArgs e)
        {
            // Any text containing "我是" is treated as the untouched preset. A first click clears it
            // so the user starts typing on an empty box.
            if (textBoxshuoming.Text.Contains("我是"))
            {
                textBoxshuoming.Text = "";
                // The box and its panel are painted with the focus colour together, so the grey
                // frame looks like one field.
                this.textBoxshuoming.BackColor = Colorstatus.ColorPanelStatus3;
                this.panelshuoming.BackColor = Colorstatus.ColorPanelStatus3;
                this.textBoxshuoming.ForeColor = Colorstatus.ColorFontStatus1;
                textBoxshuoming.Select(0, 0);
                textBoxshuoming.ScrollToCaret();
            }
            else
            {
                // Custom text keeps its content; only the colours switch to the focus look.
                this.textBoxshuoming.BackColor = Colorstatus.ColorPanelStatus3;
                this.panelshuoming.BackColor =Colorstatus.ColorPanelStatus3;
                textBoxshuoming.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// Hover shows status colour 2 only when the box is not focused. A focused box keeps the
        /// focus colour 3.
        /// </summary>
        private void textBoxshuoming_MouseEnter(object sender, EventArgs e)
        {
            if (this.textBoxshuoming.Focused == false)
            {
                this.textBoxshuoming.BackColor = this.Colorstatus.ColorPanelStatus2;
                this.panelshuoming.BackColor = this.Colorstatus.ColorPanelStatus2;

            }
            else
            {
                this.textBoxshuoming.BackColor = Colorstatus.ColorPanelStatus3;
                this.panelshuoming.BackColor = Colorstatus.ColorPanelStatus3;
            }
        }

        /// <summary>
        /// Leaving while focused changes nothing, so the box keeps its focus colour until focus
        /// moves elsewhere.
        /// </summary>
        private void textBoxshuoming_MouseLeave(object sender, EventArgs e)
        {
            if (this.textBoxshuoming.Focused == false)
            {
                this.panelshuoming.BackColor = Colorstatus.ColorPanelStatus1;
                this.textBoxshuoming.BackColor = Colorstatus.ColorPanelStatus1;
                    
            }
        }

        private void textBoxshuoming_TextChanged(object sender, EventArgs e)
        {
            // This also runs on the constructor's two Text assignments. The box is not focused
            // then, so only the colours change and the preset survives.
            if (textBoxshuoming.Text.Contains("我是"))
            {
                this.panelshuoming.BackColor = Colorstatus.ColorPanelStatus3;
                this.textBoxshuoming.BackColor = Colorstatus.ColorPanelStatus3;
                this.textBoxshuoming.ForeColor = Colorstatus.ColorFontStatus3;
                textBoxshuoming.Select(0, 0);
                // The caret-position truncation runs only while the box has focus. If the user
                // types in front of the preset "我是…" text, everything from "我是" onwards is cut
                // away and the caret moves to the end. For example, "你好我是张三" becomes "你好".
                if (textBoxshuoming.Focused == true)
                {
                    string ss = textBoxshuoming.Text;
                    int aa = ss.IndexOf("我是");
                    // Setting Text here raises TextChanged again. The shortened text no longer
                    // contains "我是", so that call takes the else branch and turns the text black.
                    // If "我是" is at index 0, the box is emptied.
                    textBoxshuoming.Text = ss.Substring(0, aa);
                    textBoxshuoming.Select(textBoxshuoming.TextLength, 0);
                    textBoxshuoming.ScrollToCaret();
                }
            }
            else
            {
                textBoxshuoming.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// _5 is the hover image for a favourite and _2 for a plain contact.
        /// </summary>
        private void pictureBoxtebie_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
            if (special)
            {
                this.pictureBoxtebie.Image = Properties.Resources.te_bie_guan_zhu_icon_5;
            }
            else
            {
                this.pictureBoxtebie.Image = Properties.Resources.te_bie_guan_zhu_icon_2;
            }
        }

        private void pictureBoxtebie_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            if (special)
            {
                this.pictureBoxtebie.Image = Properties.Resources.te_bie_guan_zhu_icon_4;
            }
            else
            {
                this.pictureBoxtebie.Image = Properties.Resources.te_bie_guan_zhu_icon_1;
            }
        }

        /// <summary>
        /// _6 is the pressed image for a favourite and _3 for a plain contact.
        /// </summary>
        private void pictureBoxtebie_MouseDown(object sender, MouseEventArgs e)
        {
            if (special)
            {
                this.pictureBoxtebie.Image = Properties.Resources.te_bie_guan_zhu_icon_6;
            }
            else
            {
                this.pictureBoxtebie.Image = Properties.Resources.te_bie_guan_zhu_icon_3;
            }
        }

        /// <summary>
        /// Flips the favourite flag and the icon right away, then tells the subscriber with
        /// AddSpecial or CancelSpecial. The icon does not wait for any result.
        /// </summary>
        private void pictureBoxtebie_MouseUp(object sender, MouseEventArgs e)
        {
            if (special)
            {
                this.pictureBoxtebie.Image = Properties.Resources.te_bie_guan_zhu_icon_1;
                special = false;
                    if (ClickSend != null)
                    {
                        About.ClickMoreItemEventArgs ss = new About.ClickMoreItemEventArgs(About.ClickMoreType.CancelSpecial, personinfo.memId, personinfo.phone);
                        // Unlike AddSpecial, CancelSpecial keeps memid as "-1" for an account with
                        // no member id, and the phone still goes in robotid.
                        if (personinfo.memId == "-1")
                        {
                            ss.memid = "-1";
                            ss.submitcontent = personinfo.NickName;
                            ss.robotname = personinfo.note;
                            ss.robotid = personinfo.phone;
                            ss.Imagename = "-1";
                        }
                        else
                        {
                            // A normal contact sends its member id as both memid and Imagename.
                            // NickName, note and phone travel in submitcontent, robotname and
                            // robotid.
                            ss.memid = personinfo.memId;
                            ss.submitcontent = personinfo.NickName;
                            ss.robotname = personinfo.note;
                            ss.robotid = personinfo.phone;
                            ss.Imagename = personinfo.memId;
                        }
                        ClickSend.Invoke(this, ss);
                    }
            }
            else
            {
                special = true;
                this.pictureBoxtebie.Image = Properties.Resources.te_bie_guan_zhu_icon_4;
                if (ClickSend != null)
                {
                    About.ClickMoreItemEventArgs ss = new About.ClickMoreItemEventArgs(About.ClickMoreType.AddSpecial, personinfo.memId, personinfo.phone);
                    // A memId of "-1" marks an account with no member id. In this branch the phone
                    // fills memid and robotid, and Imagename is "-1".
                    if (personinfo.memId == "-1")
                    {//不存在这个好友  发送账号是个机器人账号
                        ss.memid = personinfo.phone;

                        ss.submitcontent = personinfo.NickName;
                        ss.robotname = personinfo.note;
                        ss.robotid = personinfo.phone;
                        ss.Imagename = "-1";
                    }
                    else
                    {
                        ss.memid = personinfo.memId;
                        ss.submitcontent = personinfo.NickName;
                        ss.robotname = personinfo.note;
                        ss.robotid = personinfo.phone;
                        ss.Imagename = personinfo.memId;
                    }
                    ClickSend.Invoke(this, ss);
                }
            }
        }

        /// <summary>
        /// Clicking the form background moves focus to the edit icon, taking it away from both text
        /// boxes.
        /// </summary>
        private void AddFriendPersonCard_MouseClick(object sender, MouseEventArgs e)
        {
            this.pictureBoxxiugai.Focus();
        }

        #region  备注相关的代码
        /// <summary>
        /// True while the remark edit box is open. The edit-icon handlers then use the
        /// bei_zhu_que_reng images instead of bei_zu_an_niu.
        /// </summary>
        bool xiugai = false;
        /// <summary>
        /// In view mode the icon image never changes on hover or press; only the cursor changes.
        /// </summary>
        private void pictureBoxxiugai_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
            if (xiugai == true)
            {
                this.pictureBoxxiugai.Image = Properties.Resources.bei_zhu_que_reng_2;
            }
        }

        private void pictureBoxxiugai_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            if (xiugai == true)
            {
                this.pictureBoxxiugai.Image = Properties.Resources.bei_zhu_que_reng_1;
            }
        }

        private void pictureBoxxiugai_MouseDown(object sender, MouseEventArgs e)
        {
            if (xiugai == true)
            {
                this.pictureBoxxiugai.Image = Properties.Resources.bei_zhu_que_reng_3;
            }
        }

        /// <summary>
        /// The same button toggles remark editing. The first click opens the edit box prefilled
        /// with the current note; the second click commits it.
        /// </summary>
        private void pictureBoxxiugai_MouseUp(object sender, MouseEventArgs e)
        {
            
            if (xiugai == true)
            {
                // Shrinks the icon back from the 24×22 edit size to its 15×14 view size.
                this.pictureBoxxiugai.Size = new Size(15, 14);
                this.labelbeizhu1.Visible = true;
                // The fixed y of 22 assumes the remark is the second row of panelperosnal, right
                // under the header.
                this.pictureBoxxiugai.Location = new Point(labelbeizhu1.Location.X + 6 + labelbeizhu1.Width, 22 + (itemheight - pictureBoxxiugai.Height) / 2);
                // The label first takes the typed text. If that text is empty, the else branch
                // below puts the old note back.
                labelbeizhu1.Text = textBoxbeuizhu.Text;
                panelxiugai.Visible = false;
                this.pictureBoxxiugai.Image = Properties.Resources.bei_zu_an_niu;
                pictureBoxxiugai.SizeMode = PictureBoxSizeMode.StretchImage;
                xiugai = false;
               
                // An empty edit keeps the previous note instead of clearing it.
                if (textBoxbeuizhu.Text != null && textBoxbeuizhu.Text != "")
                {
                    // A saved remark also replaces the header name, just as the constructor shows
                    // a remark instead of the nickname.
                    this.labelnickname.Text = textBoxbeuizhu.Text;

                    personinfo.note = textBoxbeuizhu.Text;
                }
                else
                {
                    this.labelnickname.Text = personinfo.note;
                    labelbeizhu1.Text = personinfo.note;
                }
                // ModifyFriendNote is raised only for registered contacts and only for a non-empty
                // remark. The remark text travels in companyname and the member id in companyid.
                if (this.state != CardState.NotRegister)
                {
                    if (ClickSend != null && textBoxbeuizhu.Text != "")
                    {
                        About.ClickMoreItemEventArgs ss = new About.ClickMoreItemEventArgs(About.ClickMoreType.ModifyFriendNote, personinfo.memId);
                        ss.companyid = personinfo.memId;
                        ss.companyname = textBoxbeuizhu.Text;
                        ClickSend.Invoke(this, ss);
                    }
                }
            }
            else
            {
                // The confirm icon is larger, 24×22, so it fills a whole 22 px row next to the
                // edit box.
                this.pictureBoxxiugai.Size = new Size(24, 22);
                this.pictureBoxxiugai.Image = Properties.Resources.bei_zhu_que_reng_1;
                // The edit box is right-aligned with the same 82 px margin as the value column,
                // and sits on the remark row.
                this.panelxiugai.Location= new System.Drawing.Point(panelperosnal.Width-82- panelxiugai.Width, labelbeizhu.Location.Y);
                // The icon goes 6 px right of the box. On a 440 px form the box is at 440 - 82 -
                // 140 = 218, so the icon lands at 364, the same x as in view mode.
                this.pictureBoxxiugai.Location = new System.Drawing.Point(panelxiugai.Location.X + panelxiugai.Width + 6, labelbeizhu.Location.Y);
                this.panelxiugai.Visible = true;
                panelxiugai.Size = new System.Drawing.Size(140, 22);
                xiugai = true;
                this.labelbeizhu1.Visible = false;
                // Both the label and the edit box are reset to the stored note, so text typed in
                // an earlier, cancelled session does not carry over.
                this.labelbeizhu1.Text = personinfo.note;
                this.textBoxbeuizhu.Text = personinfo.note;
            }
        }
        #endregion

        /// <summary>
        /// Wired to the send-message panel and label, whatever their caption. The card closes
        /// afterwards even when no one is subscribed.
        /// </summary>
        private void labelsendmessage_MouseUp(object sender, MouseEventArgs e)
        {
            if (ClickSend != null)
            {
                    About.ClickMoreItemEventArgs ee = new About.ClickMoreItemEventArgs(About.ClickMoreType.SendMessage, "", "", personinfo.memId, labelnickname.Text, "");
                    // "即时" appears only when InitVisible relabelled the button for a non-friend
                    // colleague, and it marks the chat as temporary.
                    if (this.labelsendmessage.Text.Contains("即时"))
                    {
                        ee.IsTemp = true;
                    }
                    // This local note shadows the note field and is read from the label, so it
                    // carries any remark saved during this session.
                    string note = labelbeizhu1.Text;
                    // This label text means there is no remark, so an empty note is sent instead
                    // of the label text.
                    if (note == "暂无备注")
                    {
                        note = "";
                    }
                    // Sends the nickname captured at construction, not the header text, which may
                    // show the remark.
                    ee.personinfo.NickName = nickname;
                    ee.personinfo.note = note;
                    ClickSend.Invoke(this, ee);
            }
            this.Close();
           
        }

        /// <summary>
        /// The text colour stays red (252, 48, 48) on hover. Only the pressed state lightens it to
        /// (253, 151, 151).
        /// </summary>
        private void labeldeletefriend_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
            this.paneldelete.BackgroundImage = Properties.Resources.hong_xian_an_niu_2;
            this.labeldeletefriend.ForeColor = Color.FromArgb(Convert.ToInt32("fc", 16), Convert.ToInt32("30", 16), Convert.ToInt32("30", 16));
        }

        private void labeldeletefriend_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            this.paneldelete.BackgroundImage = Properties.Resources.hong_xian_an_niu_1;
            this.labeldeletefriend.ForeColor = Color.FromArgb(Convert.ToInt32("fc", 16), Convert.ToInt32("30", 16), Convert.ToInt32("30", 16));
        }

        private void labeldeletefriend_MouseDown(object sender, MouseEventArgs e)
        {
            this.paneldelete.BackgroundImage = Properties.Resources.hong_xian_an_niu_3;
            this.labeldeletefriend.ForeColor = Color.FromArgb(Convert.ToInt32("fd", 16), Convert.ToInt32("97", 16), Convert.ToInt32("97", 16));
        }

        /// <summary>
        /// Only asks the subscriber to show a delete confirmation; the card closes whether or not
        /// deletion follows.
        /// </summary>
        private void labeldeletefriend_MouseUp(object sender, MouseEventArgs e)
        {
            this.paneldelete.BackgroundImage = Properties.Resources.hong_xian_an_niu_1;
            this.labeldeletefriend.ForeColor = Color.FromArgb(Convert.ToInt32("fc", 16), Convert.ToInt32("30", 16), Convert.ToInt32("30", 16));
            if (ClickSend != null)//弹出确认删除的提示框
            {
                // The prompt text asks "Are you sure you want to delete this friend?"; the member
                // id travels in the same arguments.
                ClickSend.Invoke(this, new About.ClickMoreItemEventArgs(About.ClickMoreType.OpenCommonTiShiKuang, "", personinfo.memId, false, "确定删除好友吗?",1));
            }
            
            this.Close();
        }

        /// <summary>
        /// fa_song_ming_pian_icon_1, _2 and _3 are the normal, hover and pressed share-card images.
        /// </summary>
        private void pictureBoxfasongmingpian_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
            this.pictureBoxfasongmingpian.Image = Properties.Resources.fa_song_ming_pian_icon_2;
        }

        private void pictureBoxfasongmingpian_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            this.pictureBoxfasongmingpian.Image = Properties.Resources.fa_song_ming_pian_icon_1;
        }

        private void pictureBoxfasongmingpian_MouseDown(object sender, MouseEventArgs e)
        {
            this.pictureBoxfasongmingpian.Image = Properties.Resources.fa_song_ming_pian_icon_3;
        }

        /// <summary>
        /// The card stays open after raising the share-card request.
        /// </summary>
        private void pictureBoxfasongmingpian_MouseUp(object sender, MouseEventArgs e)
        {
            this.pictureBoxfasongmingpian.Image = Properties.Resources.fa_song_ming_pian_icon_1;
                if (ClickSend != null)
                {
                    // Fields are reused for the share request: companyid holds the member id,
                    // companyname the nickname, and robotname the avatar. The phone is added only
                    // for NotRegister cards.
                    About.ClickMoreItemEventArgs ss = new About.ClickMoreItemEventArgs(About.ClickMoreType.OpenSendBussinessCard, "");
                    ss.companyid = personinfo.memId;
                    ss.companyname = personinfo.NickName;
                    if (state == CardState.NotRegister)
                    {
                        ss.robotid = personinfo.phone;
                    }
                    ss.robotname = avatr;
                    ClickSend.Invoke(this, ss);
                }
        }

        #region 打开公司网址的代码
        /// <summary>
        /// Only the cursor changes; the link colour is set once in the constructor.
        /// </summary>
        private void labelwww1_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void labelwww1_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }
        #endregion

        /// <summary>
        /// The hand cursor appears only while the label reads "关注", matching the only state in
        /// which a click acts.
        /// </summary>
        private void labelconcerd_MouseEnter(object sender, EventArgs e)
        {
            if (this.labelconcerd.Text == "关注")
            {
                this.Cursor = Cursors.Hand;
            }
        }

        private void labelconcerd_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Acts only while the label reads "关注" (follow). An already-followed company ignores the
        /// click, and the card closes after the request is raised.
        /// </summary>
        private void labelconcerd_MouseClick(object sender, MouseEventArgs e)
        {
            if (this.labelconcerd.Text == "关注")
            {
                if (ClickSend != null)
                {
                    // companyid is passed to the constructor and also set on the field;
                    // companyname carries the deptName stored by the constructor.
                    About.ClickMoreItemEventArgs ee = new About.ClickMoreItemEventArgs(About.ClickMoreType.ClickConcerd, companyid);
                    ee.companyid = companyid;
                    ee.companyname = companyname;
                    ClickSend.Invoke(this, ee);
                }
                // Close is inside the "关注" branch, so clicking an already-followed label neither
                // raises anything nor closes the card.
                Close();
            }
        }

        private void labelwww1_MouseClick(object sender, MouseEventArgs e)
        {
           string website = (labelwww1.Text ?? "").Trim();
           Uri uri;
           if (!Uri.TryCreate(website, UriKind.Absolute, out uri) || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
           {
               if (!Uri.TryCreate("http://" + website, UriKind.Absolute, out uri) || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
               {
                   return;
               }
           }
           // Hands the absolute URL string to Process.Start; no result is checked.
           System.Diagnostics.Process.Start(uri.AbsoluteUri);
           
        }

        /// <summary>
        /// Clicking the remark box gives it keyboard focus.
        /// </summary>
        private void textBoxbeuizhu_MouseClick(object sender, MouseEventArgs e)
        {
            this.textBoxbeuizhu.Focus();
        }
    }
}
