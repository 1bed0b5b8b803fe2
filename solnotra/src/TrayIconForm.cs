using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using _ChatPanel.TrayControl;
using _CustomChatPanel;

namespace solnotra
{
    /// <summary>
    /// 托盘消息窗口：托盘图标闪烁时列出有未读消息的好友、群和企业机器人，点击一项进入该聊天，一项的"忽略"清除它的未读，"忽略全部"清除全部未读
    /// </summary>
    public class TrayIconForm : CCWin.SkinMain
    {
        public delegate void ClickEventHandler(object sender, About.ClickMoreItemEventArgs e);
        public event ClickEventHandler ClickSend;

        /// <summary>
        /// 一条未读会话：好友或群时RobotId为空，企业机器人时Id为企业id
        /// </summary>
        private class TrayEntry
        {
            public string Id = "";
            public string Name = "";
            public string RobotId = "";
            public string RobotName = "";
            public int Count;
        }

        private Label labeltitle;
        private TrayControl trayItems;
        private Dictionary<string, int> FriendWeiDu;
        private Dictionary<string, Dictionary<string, int>> YeWuWeiDu;
        private Converter<string, string> GetName;
        //最近一条排在最后
        private List<TrayEntry> Items = new List<TrayEntry>();

        public TrayIconForm(string name)
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.StartPosition = FormStartPosition.Manual;
            this.BackColor = Color.White;
            this.Size = new Size(240, 200);
            labeltitle = new Label();
            labeltitle.Text = name;
            labeltitle.Dock = DockStyle.Top;
            labeltitle.Height = 28;
            labeltitle.TextAlign = ContentAlignment.MiddleLeft;
            labeltitle.BackColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            labeltitle.ForeColor = Color.White;
            trayItems = new TrayControl();
            trayItems.Dock = DockStyle.Fill;
            trayItems.ClickItem += new TrayControl.ClickEventHandler(trayItems_ClickItem);
            Label labelignore = new Label();
            labelignore.Text = "忽略全部";
            labelignore.Dock = DockStyle.Bottom;
            labelignore.TextAlign = ContentAlignment.MiddleRight;
            labelignore.Cursor = Cursors.Hand;
            labelignore.MouseClick += new MouseEventHandler(delegate
            {
                this.Hide();
                if (ClickSend != null)
                {
                    ClickSend(this, new About.ClickMoreItemEventArgs(About.ClickMoreType.IngoreAll));
                }
            });
            this.Controls.Add(trayItems);
            this.Controls.Add(labeltitle);
            this.Controls.Add(labelignore);
        }

        /// <summary>
        /// 未读列表由主窗口持有，这里只读取
        /// </summary>
        public void SetWeiDu(Dictionary<string, int> friendweidu, Dictionary<string, Dictionary<string, int>> yewuweidu, Converter<string, string> getname)
        {
            FriendWeiDu = friendweidu;
            YeWuWeiDu = yewuweidu;
            GetName = getname;
            UpdateItemView();
        }

        /// <summary>
        /// 按未读列表重建显示，保留原有顺序，新的会话排在最后
        /// </summary>
        public void UpdateItemView()
        {
            List<TrayEntry> now = new List<TrayEntry>();
            if (FriendWeiDu != null)
            {
                foreach (string id in FriendWeiDu.Keys.ToList())
                {
                    if (FriendWeiDu[id] > 0)
                    {
                        now.Add(new TrayEntry { Id = id, Name = NameOf(id), Count = FriendWeiDu[id] });
                    }
                }
            }
            if (YeWuWeiDu != null)
            {
                foreach (string companyid in YeWuWeiDu.Keys.ToList())
                {
                    foreach (string robotid in YeWuWeiDu[companyid].Keys.ToList())
                    {
                        if (YeWuWeiDu[companyid][robotid] > 0)
                        {
                            now.Add(new TrayEntry { Id = companyid, Name = NameOf(companyid), RobotId = robotid, RobotName = NameOf(companyid + "|" + robotid), Count = YeWuWeiDu[companyid][robotid] });
                        }
                    }
                }
            }
            List<TrayEntry> ordered = new List<TrayEntry>();
            foreach (TrayEntry old in Items)
            {
                TrayEntry same = now.Where(item => item.Id == old.Id && item.RobotId == old.RobotId).FirstOrDefault();
                if (same != null)
                {
                    ordered.Add(same);
                    now.Remove(same);
                }
            }
            ordered.AddRange(now);
            Items = ordered;
            if (InvokeRequired)
            {
                Invoke(new EventHandler(delegate { ShowItems(); }));
            }
            else
            {
                ShowItems();
            }
        }

        /// <summary>
        /// 某个会话已读后刷新，没有未读会话时返回true
        /// </summary>
        public bool UpdateItemView(string id, string robotid)
        {
            UpdateItemView();
            return Items.Count == 0;
        }

        /// <summary>
        /// 最近一条未读会话；好友或群时OrganId为空
        /// </summary>
        public void GetLatest(ref string CurrentQunId, ref string OrganId, ref string organName, ref string oemId, ref Dictionary<string, int> cmdR, ref Dictionary<string, Dictionary<string, int>> botR)
        {
            cmdR = FriendWeiDu;
            botR = YeWuWeiDu;
            if (Items.Count == 0)
            {
                return;
            }
            TrayEntry latest = Items[Items.Count - 1];
            CurrentQunId = latest.Id;
            OrganId = latest.RobotId;
            organName = latest.Name;
            oemId = latest.RobotName;
        }

        private string NameOf(string id)
        {
            string name = GetName == null ? null : GetName(id);
            return string.IsNullOrEmpty(name) ? id : name;
        }

        private void ShowItems()
        {
            List<TrayItem> rows = new List<TrayItem>();
            for (int i = Items.Count - 1; i >= 0; i--)
            {
                TrayEntry entry = Items[i];
                bool robot = !string.IsNullOrEmpty(entry.RobotId);
                TrayItem row = new TrayItem(null, entry.Name, "", entry.Count.ToString(), robot ? TrayItem.MessageTye.Robot : TrayItem.MessageTye.Single, entry.Id, false, entry.Name, entry.RobotName);
                row.RobotId = entry.RobotId;
                rows.Add(row);
            }
            trayItems.SetItems(rows);
        }

        private void trayItems_ClickItem(object sender, TrayControl.TrayClickEventArgs e)
        {
            TrayEntry entry = Items.Where(item => item.Id == e.Item.Memid && item.RobotId == e.Item.RobotId).FirstOrDefault();
            if (entry == null || ClickSend == null)
            {
                return;
            }
            if (e.Ingore)
            {
                // 忽略这一个会话；它是最后一个未读会话时托盘图标也停止闪烁
                About.ClickMoreItemEventArgs ingore = new About.ClickMoreItemEventArgs(About.ClickMoreType.IngoreSingle, Items.Count == 1);
                ingore.companyid = string.IsNullOrEmpty(entry.RobotId) ? "" : entry.Id;
                ingore.memid = string.IsNullOrEmpty(entry.RobotId) ? entry.Id : entry.RobotId;
                ClickSend(this, ingore);
                if (UpdateItemView(ingore.companyid, ingore.memid))
                {
                    this.Hide();
                }
                return;
            }
            About.ClickMoreItemEventArgs args = new About.ClickMoreItemEventArgs(About.ClickMoreType.TrayIconFriendChat);
            if (string.IsNullOrEmpty(entry.RobotId))
            {
                args.memid = entry.Id;
                args.companyid = "";
            }
            else
            {
                args.companyid = entry.Id;
                args.companyname = entry.Name;
                args.robotid = entry.RobotId;
                args.robotname = entry.RobotName;
            }
            args.FriendWeidu = FriendWeiDu;
            args.YeWuWeidu = YeWuWeiDu;
            this.Hide();
            ClickSend(this, args);
        }
    }
}
