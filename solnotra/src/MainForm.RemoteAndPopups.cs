using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using static solnotra.XmlHelper;
using solnotra.Tool;
using solnotra.Model;
using CCWin;
namespace solnotra
{
    public partial class MainForm : CCWin.SkinMain
    {
        /// <summary>
        /// 构建关注的企业列表
        /// </summary>
        private void ConstructDicMyConcerd(ref Dictionary<string, List<Func.MyConcerdEnterPriseInfo>> dicMyconcerd)
        {
            try
            {
                string pinyin = "";
                dicMyconcerd = new Dictionary<string, List<Func.MyConcerdEnterPriseInfo>>();
                //这个list里 面存放的是 企业名字首字母为 # 的企业信息
                List<Func.MyConcerdEnterPriseInfo> tempmyconcerList = new List<Func.MyConcerdEnterPriseInfo>();
                for (int i = 0; i < MyConcerd.Count; i++)
                {
                    solnotra.Tool.XmlHelper4.GetFirstPinYin(MyConcerd[i].pubActName, ref pinyin);
                    if (pinyin == "#")
                    {
                        tempmyconcerList.Add(MyConcerd[i]);
                    }
                    else
                    {
                        if (!dicMyconcerd.ContainsKey(pinyin))
                        {
                            dicMyconcerd.Add(pinyin, new List<Func.MyConcerdEnterPriseInfo>());
                        }
                        Func.MyConcerdEnterPriseInfo temp = new Func.MyConcerdEnterPriseInfo(MyConcerd[i]);
                        dicMyconcerd[pinyin].Add(temp);
                    }
                }
                //根据首字母排序
                dicMyconcerd = dicMyconcerd.OrderBy(item => item.Key).ToDictionary((item => item.Key), item => item.Value);
                string fengefu = "#";
                if (tempmyconcerList != null && tempmyconcerList.Count > 0)
                {
                    if (!dicMyconcerd.ContainsKey(fengefu))
                    {
                        dicMyconcerd.Add(fengefu, new List<Func.MyConcerdEnterPriseInfo>());
                    }
                    for (int i = 0; i < tempmyconcerList.Count; i++)
                    {
                        dicMyconcerd[fengefu].Add(tempmyconcerList[i]);
                    }
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   ConstructDicMyConcerd:" + ex.Message);
                }
            }
        }
        /// <summary>
        /// 获取未读角标的 标志
        /// </summary>
        private void GetWeiDuFlag(ref bool hasUnread, string pubid, string robotid)
        {
            hasUnread = false;
            //得到账号关注 和工作台
            if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxwode))
            {
                if (Func.Mylistitem.pubActId == pubid)
                {
                    if (splitContainer1.Panel2.Controls.Count > 0)
                    {
                        if (splitContainer1.Panel2.Controls[0].Name == "聊天窗口")
                        {
                            string tmppubid = "";
                            string tmprobotid = "";
                            chatListBox1.GetSelectedItem(ref tmppubid, ref tmprobotid);
                            if (tmprobotid == robotid)
                            {
                                hasUnread = true;
                            }
                        }
                    }
                }
            }
            else if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxchangyong))
            {
                //就是打开的运维窗口 或者客户端窗口
                if (NavigationIndex == panelnavigation.Controls.IndexOf(labelcommonly))
                {
                    //当前选中的左侧企业菜单
                    string tmppubid = "";
                    //当前选中的右侧对话客户 客户端
                    string tmprobotid = "";
                    chatListBox1.GetSelectedItem(ref tmppubid, ref tmprobotid);
                    if (tmppubid == Func.Mylistitem.pubActId && tmprobotid == robotid)
                    {
                        hasUnread = true;
                        return;
                    }
                }
            }
        }
        #region 构造未读角标 Dictionary<string, int> ConstructWeidu(string ppid, string mokuaiid)
        /// <summary>
        /// 构造未读角标
        /// </summary>
        private Dictionary<string, int> ConstructWeidu(string ppid, string mokuaiid)
        {
            var result = new Dictionary<string, int>();
            try
            {
                if (YeWuQuanWeiDuList.ContainsKey(ppid))
                {
                    foreach (string key in YeWuQuanWeiDuList[ppid].Keys)
                    {
                        if (result.ContainsKey(key))
                        {
                        }
                        else
                        {
                            result.Add(key, YeWuQuanWeiDuList[ppid][key]);
                        }
                    }
                }

                if (result.ContainsKey(mokuaiid))
                {
                    result[mokuaiid] = result[mokuaiid] + 1;
                }
                else
                {
                    result.Add(mokuaiid, 1);
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   ConstructWeide:" + ex.Message);
                }
            }
            return result;
        }
        #endregion

        public void Initialize()
        {
            //这是用作远程控制的
            if (Func.multimediaManager != null)
            {
                Func.multimediaManager.ConnectionInterrupted += new ESBasic.CbGeneric<System.Net.IPEndPoint>(multimediaManager_ConnectionInterrupted);
                Func.multimediaManager.ConnectionRebuildSucceed += new ESBasic.CbGeneric<System.Net.IPEndPoint>(multimediaManager_ConnectionRebuildSucceed);
            }
        }

        /// <summary>
        /// 远控链接重建成功
        /// </summary>
        private void multimediaManager_ConnectionRebuildSucceed(System.Net.IPEndPoint ipEndPoint)
        {
            if (this.InvokeRequired)
            {
                Invoke(new ESBasic.CbGeneric<System.Net.IPEndPoint>(multimediaManager_ConnectionRebuildSucceed), ipEndPoint);
                return;
            }
        }

        /// <summary>
        /// 多媒体连接断开
        /// </summary>
        private void multimediaManager_ConnectionInterrupted(System.Net.IPEndPoint ipEndPoint)
        {
            if (this.isClosing)
            {
                return;
            }

            if (this.InvokeRequired)
            {
                Invoke(new ESBasic.CbGeneric<System.Net.IPEndPoint>(multimediaManager_ConnectionInterrupted), ipEndPoint);
                return;
            }
        }

        /// <summary>
        /// 从远程退出来后 常用界面会出现bug 所有这么页面格式
        /// </summary>
        private void CloseYuanChengFormChangYong()
        {

            try
            {

                splitContainer1.Panel1.Controls.Clear();
                LeftLoading.Active = false;
                String CurrentSelectCompanyid = "";
                String tmprobotid = "";
                chatListBox1.GetSelectedItem(ref CurrentSelectCompanyid, ref tmprobotid);
                chatListBox1.Items.Clear();
                InitCommonly(Commonly);
                //常用里面用监测服务界面的panelsearch
                if (!splitContainer1.Panel1.Controls.Contains(panelsearch))
                {
                    splitContainer1.Panel1.Controls.Add(panelsearch);
                }
                //常用里面用监测服务界面的panelnavigation
                if (!splitContainer1.Panel1.Controls.Contains(panelnavigation))
                {
                    splitContainer1.Panel1.Controls.Add(panelnavigation);
                }
                InitPanelSearch();
                panelnavigation.Size = new System.Drawing.Size(splitContainer1.Panel1.Width, 36);
                panelnavigation.Location = new Point(0, 0);
                panelsearch.Location = new Point(0, 36);

                splitContainer1.Panel1.Controls.Add(chatListBox1);
                ((System.Windows.Forms.Control)(chatListBox1)).BackColor = System.Drawing.Color.FromArgb(System.Convert.ToInt32("f7", HTBOTTOMLEFT), System.Convert.ToInt32("f7", HTBOTTOMLEFT), System.Convert.ToInt32("f7", HTBOTTOMLEFT));
                ((System.Windows.Forms.Control)(chatListBox1)).Location = new System.Drawing.Point(0, panelsearch.Height + panelnavigation.Height);
                ((System.Windows.Forms.Control)(chatListBox1)).Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
                ((System.Windows.Forms.Control)(chatListBox1)).Size = new System.Drawing.Size(splitContainer1.Panel1.Width, splitContainer1.Panel1.Height - panelsearch.Height - panelnavigation.Height);

                if (string.IsNullOrEmpty(CurrentSelectCompanyid))
                {
                    System.Windows.Forms.Control control = RightPanelForm[PanelName.CompanyLogo];
                    splitContainer1.Panel2.Controls.Clear();
                    splitContainer1.Panel2.Controls.Add(control);
                    return;
                }
                else
                {
                    var qiye = MyConcerd.Where(item11 => item11.pubActId == CurrentSelectCompanyid).FirstOrDefault();
                    if (qiye != null)
                    {
                        if (qiye.ModuleStatus == (int)ComEnum.EnumReturnStatus.noPower || qiye.ModuleStatus == (int)ComEnum.EnumReturnStatus.success)
                        {
                            bool flag = false;
                            if (qiye.pubActId == Func.Mylistitem.pubActId)
                            {
                                flag = true;
                            }
                            MyCommpany info = new MyCommpany(qiye.pubActId, qiye.pubActName, qiye.Module, flag, qiye.EnableYuanCheng, qiye.FirstShortCode);
                            ((RightPanel.QuickEntry)RightPanelForm[PanelName.QuickEntry]).Init(info);
                            splitContainer1.Panel2.Controls.Clear();
                            System.Windows.Forms.Control control = RightPanelForm[PanelName.QuickEntry];
                            splitContainer1.Panel2.Controls.Add(control);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   pictureBoxchangyong_MouseClick:" + ex.Message);
                }
            }
        }
        /// <summary>
        /// 退出远程处理业务逻辑
        /// </summary>
        private void HandleYuanChengLoginOpenOrExit(object sender, bool close, string companyid, string shortcode)
        {
            if (close)
            {

                ExitRemoteControlForm();
                splitContainer1.Panel1.Controls.Clear();
                MouseEventArgs e = null;
                Func.YuanChengInIndex = -1;
                if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxwode))
                {
                    pictureBoxwode_MouseClick(sender, e);
                }
                if (SelectedIndex == panelleft.Controls.IndexOf(pictureBoxchangyong))
                {
                    CloseYuanChengFormChangYong();
                }
            }
            else
            {
                Func.ShowYuanChengTime = DateTime.Now;
                Func.YuanChengInIndex = SelectedIndex;
                if (Func.websocket == null || !Func.websocket.IsAlive)
                {
                    Func.websocket = new WebSocketSharp.WebSocket(Func.WebsocketUrl + "?user=" + companyid + "_" + shortcode + "&token=" + Func.PersonInfo.token, new string[0]);
                    formDeviceMapping.InitOnMessage(shortcode);
                    Func.websocket.OnError += (EventHandler<WebSocketSharp.ErrorEventArgs>)((sender1, e1) =>
                    {
                        MessageBox.Show("WebSocket连接发生错误");
                    });
                    Func.websocket.OnOpen += (EventHandler)((sender1, e1) =>
                    {
                    });
                    Func.websocket.Connect();
                    Func.websocket.OnClose += (EventHandler<WebSocketSharp.CloseEventArgs>)((sender1, e1) =>
                    {
                    });
                }
                remoteManager.CompanyID = companyid;
                LoadRemoteControlForm();
            }
        }


        /// <summary>
        /// 点击截图按钮 执行截图 
        /// </summary>
        private void StartCapture(bool show)
        {
            //截图工具栏只打开一个  这里不会为null 用来一个为已释放状态的非托管资源
            if (m_frmCapture == null || m_frmCapture.IsDisposed)
            {
                m_frmCapture = new solnotra.ScreenCapture.FrmCapture();
                m_frmCapture.IsCaptureCursor = false;
                //绑定 截图窗口上面的截图发送相关的按钮
                m_frmCapture.ClickSend += this.HandelClickMore;
            }
            else
            {
                m_frmCapture.Init();
            }
            m_frmCapture.Show();
            if (!show)
            {
                m_frmCapture.Hide();
            }
        }
        /// <summary>
        /// 隐藏加载框
        /// </summary>
        private void HideLoadingForm()
        {
            try
            {
                if (this.jiazai != null)
                {
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new EventHandler((a, c) =>
                        {
                            this.jiazai.Stop();
                            this.jiazai.Close();
                            this.jiazai = null;
                        }));
                        return;
                    }
                    this.jiazai.Stop();
                    this.jiazai.Close();
                    this.jiazai = null;
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   HideLoadingForm:" + ex.Message);
                }
            }
        }
        /// <summary>
        /// 显示等待加载框
        /// </summary>
        private void ShowCommonJiaZaiKuang()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler((a, c) =>
                    {
                        if (this.jiazai == null)
                        {
                            this.jiazai = new jiazaikuang();
                            Point p = new Point((this.Width - this.jiazai.Width) / 2, (this.Height - this.jiazai.Height) / 2);
                            this.jiazai.StartPosition = FormStartPosition.Manual;
                            this.jiazai.Location = PointToScreen(p);

                            this.jiazai.TopMost = true;
                            this.jiazai.Start();
                            this.jiazai.TopMost = false;
                            this.jiazai.Show();
                        }
                        else
                        {
                            this.jiazai.Start();
                            this.jiazai.Show();
                        }
                    }));
                }
                else
                {
                    if (this.jiazai == null)
                    {
                        this.jiazai = new jiazaikuang();
                        Point p = new Point((this.Width - this.jiazai.Width) / 2, (this.Height - this.jiazai.Height) / 2);
                        this.jiazai.StartPosition = FormStartPosition.Manual;
                        this.jiazai.Location = PointToScreen(p);

                        this.jiazai.TopMost = true;
                        this.jiazai.Start();
                        this.jiazai.TopMost = false;
                        this.jiazai.Show();
                    }
                    else
                    {
                        this.jiazai.Start();
                        this.jiazai.Show();
                    }
                }
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   ShowCommonJiaZaiKuang:" + ex.Message);
                }
            }
        }
        /// <summary>
        /// 隐藏全部滑动窗口
        /// </summary>
        private void HideAllSlideForm()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler((a, c) =>
                {
                    if (this.history != null && !this.history.IsDisposed)
                    {
                        this.history.Hide();
                    }

                    if (this.GroupInfo != null && !this.GroupInfo.IsDisposed)
                    {
                        this.GroupInfo.Hide();
                    }

                    if (this.GroupNoticeForm != null && !this.GroupNoticeForm.IsDisposed)
                    {
                        this.GroupNoticeForm.Hide();
                    }

                    if (this.GroupNoticeForm != null && !this.GroupNoticeForm.IsDisposed)
                    {
                        this.GroupNoticeForm.Hide();
                    }
                }));
                return;
            }

            if (this.history != null && !this.history.IsDisposed)
            {
                this.history.Hide();
            }

            if (this.GroupInfo != null && !this.GroupInfo.IsDisposed)
            {
                this.GroupInfo.Hide();
            }

            if (this.GroupNoticeForm != null && !this.GroupNoticeForm.IsDisposed)
            {
                this.GroupNoticeForm.Hide();
            }
            if (this.GroupNoticeForm != null && !this.GroupNoticeForm.IsDisposed)
            {
                this.GroupNoticeForm.Hide();
            }
        }
        /// <summary>
        /// 显示提示框
        /// </summary>
        private void ShowTiShiContent(string showcontent, bool deactivaclose = true)
        {
            if (string.IsNullOrEmpty(showcontent))
            {
                return;
            }
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler((a, c) =>
                {
                    TiShikuag tip = new TiShikuag
                    {
                        StartPosition = FormStartPosition.Manual,
                        Size = new Size(186, 34)
                    };
                    tip.SetTitle(showcontent);
                    Point offset = new Point(30, this.splitContainer1.Panel2.Height - 60);
                    Point position = new Point(this.splitContainer1.Panel1.Width + this.splitContainer1.Location.X + 1 + offset.X, this.paneltop.Height + this.paneltop.Location.Y + offset.Y);
                    tip.Location = PointToScreen(position);
                    tip.Show();

                }));

                return;
            }
            TiShikuag tip = new TiShikuag
            {
                StartPosition = FormStartPosition.Manual,
                Size = new Size(186, 34)
            };
            tip.SetTitle(showcontent);
            Point offset = new Point(30, this.splitContainer1.Panel2.Height - 60);
            Point position = new Point(this.splitContainer1.Panel1.Width + this.splitContainer1.Location.X + 1 + offset.X, this.paneltop.Height + this.paneltop.Location.Y + offset.Y);
            tip.Location = PointToScreen(position);
            tip.Show();
        }
    }
}
