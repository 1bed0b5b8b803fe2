/*
 * Provides a popup form that lists country and region names with their dialing codes, one
 * ChatListPhoneItem of the PhoneCombox type per entry. The constructor fills a name-to-code table
 * and adds a row for each key with its code. It then hooks the inner PhoneCombox's clicks, so
 * ClickItem can raise them again as SelectItem. It follows CompanyPanel's layout, but its rows
 * come from the built-in table rather than from a caller's list.
 */
using CCWin;
using System;
using System.Collections.Generic;
using _ChatPanel.PhoneCombox;
using _CustomChatPanel;
using System.Windows.Forms;

namespace solnotra.CustomControl
{
    public partial class PhonePanel : SkinMain
    {
        public PhonePanel()
        {
            InitializeComponent();
            // Must run before the loop, which reads AreaCode and would throw on null.
            InitAreaCode();
            foreach (var item in AreaCode.Keys)
            {
                // Each row takes the key as its name and the dictionary value as its code; for
                // example the key "日本" yields a row with "+81".
                ChatListPhoneItem cltem = new ChatListPhoneItem(item, AreaCode[item], ChatListPhoneItem.ComboxType.PhoneCombox);
                phoneCombox1.Items.Add(cltem);
            }

            // Items returns this field, which is never filled here; the rows are held by
            // phoneCombox1.Items.
            items = new List<ChatListPhoneItem>();
            phoneCombox1.ClickItem += new PhoneCombox.ClickEventHandler(ClickItem);
            // Same slider shades as CompanyPanel: ee, dd and cc parse to 238, 221 and 204 per
            // channel, replacing the designer's values.
            phoneCombox1.ScrollSliderDefaultColor = System.Drawing.Color.FromArgb(System.Convert.ToInt32("ee", 16), System.Convert.ToInt32("ee", 16), System.Convert.ToInt32("ee", 16));
            phoneCombox1.ScrollSliderInColor = System.Drawing.Color.FromArgb(System.Convert.ToInt32("dd", 16), System.Convert.ToInt32("dd", 16), System.Convert.ToInt32("dd", 16));
            phoneCombox1.ScrollSliderDownColor = System.Drawing.Color.FromArgb(System.Convert.ToInt32("cc", 16), System.Convert.ToInt32("cc", 16), System.Convert.ToInt32("cc", 16));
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
        public event PhonePanel.ClickEventHandler SelectItem;

        /// <summary>
        /// 当有选中项的时候触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void ClickItem(object sender, PhoneCombox.SelectItemEventArgs e)
        {
            // Passes the inner list's click on unchanged; when nothing has subscribed to
            // SelectItem, the click goes no further.
            if (SelectItem != null)
            {
                SelectItem(sender, e);
            }
        }

        /// <summary>
        /// Maps display name to dialing code; it is an instance field, so each PhonePanel builds
        /// its own copy.
        /// </summary>
        private Dictionary<string, string> AreaCode;

        /// <summary>
        /// Fills the table only while it is still null, so later calls leave it as it is.
        /// </summary>
        private void InitAreaCode()
        {
            if (AreaCode == null)
            {
                AreaCode = new Dictionary<string, string>();
                // Names must be unique because Dictionary.Add throws ArgumentException on a
                // repeated key. Codes may repeat: 美国 and 加拿大 both map to "+1", so each gets its
                // own row.
                AreaCode.Add("中国", "+86");
                AreaCode.Add("中国香港特别行政区", "+852");
                AreaCode.Add("中国澳门特别行政区", "+853");
                AreaCode.Add("中国－台湾", "+886");
                AreaCode.Add("美国", "+1");
                AreaCode.Add("英国", "+44");
                AreaCode.Add("日本", "+81");
                AreaCode.Add("韩国", "+82");
                AreaCode.Add("文莱", "+673");
                AreaCode.Add("阿根廷", "+54");
                AreaCode.Add("朝鲜", "+850");
                AreaCode.Add("保加利亚", "+359");
                AreaCode.Add("尼泊尔", "+977");
                AreaCode.Add("阿富汗", "+93");
                AreaCode.Add("巴巴多斯", "+1246");
                AreaCode.Add("蒙古", "+976");
                AreaCode.Add("阿鲁巴", "+297");
                AreaCode.Add("阿尔及利亚", "+213");
                AreaCode.Add("古巴", "+53");
                AreaCode.Add("法国", "+33");
                AreaCode.Add("加拿大", "+1");
                AreaCode.Add("俄罗斯", "+7");
                AreaCode.Add("孟加拉国", "+880");
                AreaCode.Add("埃及", "+20");
                AreaCode.Add("新西兰", "+64");
                AreaCode.Add("挪威", "+47");
                AreaCode.Add("毛里求斯", "+230");
                AreaCode.Add("波兰", "+48");
                AreaCode.Add("百慕大", "+1441");
                AreaCode.Add("泰国", "+66");
                AreaCode.Add("土耳其", "+90");
                AreaCode.Add("巴基斯坦", "+92");
                AreaCode.Add("瑞典", "+46");
                AreaCode.Add("阿尔巴尼亚", "+355");
                AreaCode.Add("巴拉圭", "+595");
                AreaCode.Add("罗马尼亚", "+40");
                AreaCode.Add("南非", "+27");
                AreaCode.Add("澳大利亚", "+61");
                AreaCode.Add("苏丹", "+249");
                AreaCode.Add("洪都拉斯", "+504");
                AreaCode.Add("肯尼亚", "+254");
                AreaCode.Add("祕鲁", "+51");
                AreaCode.Add("爱尔兰", "+353");
                AreaCode.Add("葡萄牙", "+351");
                AreaCode.Add("瑞士", "+41");
                AreaCode.Add("新加坡", "+65");
                AreaCode.Add("墨西哥", "+52");
                AreaCode.Add("菲律宾", "+63");
                AreaCode.Add("斯里兰卡", "+94");
                AreaCode.Add("德国", "+49");
                AreaCode.Add("比利时", "+32");
                AreaCode.Add("柬埔寨", "+855");
                AreaCode.Add("丹麦", "+45");
                AreaCode.Add("哥伦比亚", "+57");
            }
        }

        private void PhonePanel_Load(object sender, EventArgs e)
        {

        }
    }
}
