/*
 * Provides the borderless popup form, based on CCWin's SkinMain, that hosts one PhoneCombox docked
 * to fill it and lists company names as ChatListPhoneItem rows of the CompanyCombox type. The list
 * constructor turns a string list, with optional images and flags, into rows. The parameterless
 * constructor leaves the list empty. Clicks in the inner list reach ClickItem, which raises them
 * again as SelectItem. The height and margin helpers hand their calls straight to the inner
 * control, so the owner can size the form from the row height.
 */
using CCWin;
using System;
using System.Collections.Generic;
using _ChatPanel.PhoneCombox;
using _CustomChatPanel;
using System.Drawing;
using System.Windows.Forms;

namespace solnotra.CustomControl
{
    public partial class CompanyPanel : SkinMain
    {
        /// <summary>
        /// Builds an empty popup; unlike the list constructor it does not set ShowInTaskbar.
        /// </summary>
        public CompanyPanel()
        {
            InitializeComponent();
            items = new List<ChatListPhoneItem>();
            phoneCombox1.ClickItem += new PhoneCombox.ClickEventHandler(ClickItem);
            phoneCombox1.ScrollSliderDefaultColor = System.Drawing.Color.FromArgb(System.Convert.ToInt32("ee", 16), System.Convert.ToInt32("ee", 16), System.Convert.ToInt32("ee", 16));
            phoneCombox1.ScrollSliderInColor = System.Drawing.Color.FromArgb(System.Convert.ToInt32("dd", 16), System.Convert.ToInt32("dd", 16), System.Convert.ToInt32("dd", 16));
            phoneCombox1.ScrollSliderDownColor = System.Drawing.Color.FromArgb(System.Convert.ToInt32("cc", 16), System.Convert.ToInt32("cc", 16), System.Convert.ToInt32("cc", 16));
            // The form cannot be made smaller than 20 by 20 pixels, so a computed height of 0 ends
            // up as 20.
            this.MinimumSize = new Size(20, 20);
        }
        /// <summary>
        /// Returns the inner list's GetListHeight, which CompanyCombox multiplies by a row count to
        /// get the form height.
        /// </summary>
        public int GetListHeight()
        {
            return phoneCombox1.GetListHeight();
        }
        public void SetListItemHeight(int ItemHeight1)
        {
            phoneCombox1.SetListItemHeight(ItemHeight1);
        }
        public void SetLeftMargin(int leftmargin, Font font1)
        {
            phoneCombox1.SetLeftMargin(leftmargin, font1);
        }

        /// <summary>
        /// showfuhao1 goes to the inner control's ShowFuHao. When listImage or show is non-null and
        /// non-empty it is indexed at the same position as ListInfo, so it must be at least as long
        /// or the loop throws ArgumentOutOfRangeException. A null image entry leaves that row's
        /// HeadImg unset.
        /// </summary>
        public CompanyPanel(List<string> ListInfo, bool showfuhao1 = false, List<Image> listImage = null, List<bool> show = null)
        {
            InitializeComponent();
            this.ShowInTaskbar = false;
            this.MinimumSize = new Size(20, 20);
            phoneCombox1.ShowFuHao = showfuhao1;
            // A null or empty list still shows one row, "不显示企业信息", with an empty second value.
            if (ListInfo == null || ListInfo.Count == 0)
            {
                ChatListPhoneItem item = new ChatListPhoneItem("不显示企业信息", "", ChatListPhoneItem.ComboxType.CompanyCombox);
                phoneCombox1.Items.Add(item);
            }
            else
            {
                for (int i = 0; i < ListInfo.Count; i++)
                {
                    ChatListPhoneItem item = new ChatListPhoneItem(ListInfo[i], "", ChatListPhoneItem.ComboxType.CompanyCombox);
                    if (listImage != null && listImage.Count > 0 && listImage[i] != null)
                    {
                        item.HeadImg = listImage[i];
                    }
                    if (show != null && show.Count > 0)
                    {
                        item.DrawImg = show[i];
                    }
                    phoneCombox1.Items.Add(item);
                }
            }

            // Items returns this field, which neither constructor fills; the rows shown live in
            // phoneCombox1.Items.
            items = new List<ChatListPhoneItem>();
            // Both constructors hook the inner list's clicks and set the same slider shades,
            // overriding the designer's values: ee, dd and cc parse to 238, 221 and 204 per
            // channel.
            phoneCombox1.ClickItem += new PhoneCombox.ClickEventHandler(ClickItem);
            phoneCombox1.ScrollSliderDefaultColor = System.Drawing.Color.FromArgb(System.Convert.ToInt32("ee", 16), System.Convert.ToInt32("ee", 16), System.Convert.ToInt32("ee", 16));
            phoneCombox1.ScrollSliderInColor = System.Drawing.Color.FromArgb(System.Convert.ToInt32("dd", 16), System.Convert.ToInt32("dd", 16), System.Convert.ToInt32("dd", 16));
            phoneCombox1.ScrollSliderDownColor = System.Drawing.Color.FromArgb(System.Convert.ToInt32("cc", 16), System.Convert.ToInt32("cc", 16), System.Convert.ToInt32("cc", 16));
        }
        public void SetSize(int width, int height)
        {
            this.phoneCombox1.Size = new Size(width, height);
        }

        private List<ChatListPhoneItem> items;

        /// <summary>
        /// 数据集合
        /// </summary>
        public List<ChatListPhoneItem> Items
        {
            get
            {
                // Creates an empty list if the field is null, so Items never returns null.
                if (items == null)
                {
                    items = new List<ChatListPhoneItem>();
                }
                return items;
            }
        }

        public delegate void ClickEventHandler(object sender, PhoneCombox.SelectItemEventArgs e);
        /// <summary>
        /// 选中点击事件选项
        /// </summary>
        public event CompanyPanel.ClickEventHandler SelectItem;

        /// <summary>
        /// 当有选中项的时候触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ClickItem(object sender, PhoneCombox.SelectItemEventArgs e)
        {
            // Passes the inner list's sender and arguments on unchanged; with no subscriber the
            // click goes no further.
            if (SelectItem != null)
            {
                SelectItem(sender, e);
            }
        }

        private void PhonePanel_Load(object sender, EventArgs e)
        {
        }
    }
}
