using System.Collections.Generic;
using System.Linq;

namespace solnotra.RightPanel
{
    public partial class Chat4
    {
        #region 【方法】绘制分类操作区域状态
        private void ShowMenuStatus(MenuStatus FirstMenuStatus1, MenuStatus CurrentSecondMenuStatus1)
        {
            this.panelNoMenu.Visible = true;

            if (FirstMenuStatus1 == MenuStatus.Init)
            {
                this.labelnomenu.Visible = false;
                this.pictureBoxnomenu.Size = new System.Drawing.Size(45, 12);
                this.pictureBoxnomenu.Image = global::solnotra.Properties.Resources.san_ge_dian;
                this.pictureBoxnomenu.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
                this.panelNoMenu.Size = new System.Drawing.Size(160, 36);
                this.pictureBoxnomenu.Location = new System.Drawing.Point((this.panelNoMenu.Width - this.pictureBoxnomenu.Width) / 2, (this.panelNoMenu.Height - this.pictureBoxnomenu.Height) / 2);
                int w = (this.Height - this.panelhistory.Location.Y - this.panelhistory.Height - this.panelNoMenu.Height) / 2;
                this.panelNoMenu.Location = new System.Drawing.Point(((this)._ChatPanel1.Width - this.panelNoMenu.Width) / 2, this.panelhistory.Location.Y + this.panelhistory.Height + w);
            }

            if (FirstMenuStatus1 == MenuStatus.NoResult)
            {
                this.labelnomenu.Text = "暂无一级菜单信息";
                this.panelNoMenu.Size = new System.Drawing.Size(160, 36);
                this.labelnomenu.Size = new System.Drawing.Size(125, 20);
                this.pictureBoxnomenu.Size = new System.Drawing.Size(24, 24);
                int w = (this.Height - this.panelhistory.Location.Y - this.panelhistory.Height - this.panelNoMenu.Height) / 2;
                this.panelNoMenu.Location = new System.Drawing.Point(((this)._ChatPanel1.Width - this.panelNoMenu.Width) / 2, this.panelhistory.Location.Y + this.panelhistory.Height + w);
                this.pictureBoxnomenu.Image = global::solnotra.Properties.Resources.wu_fa_huo_qu_lie_biao_qi_ye;
                this.pictureBoxnomenu.Location = new System.Drawing.Point(0, (this.panelNoMenu.Height - this.pictureBoxnomenu.Height) / 2);
                this.labelnomenu.Location = new System.Drawing.Point(30, (this.panelNoMenu.Height - this.labelnomenu.Height) / 2);
                this.pictureBoxnomenu.Visible = true;
                this.labelnomenu.Visible = true;
            }

            if (FirstMenuStatus1 == MenuStatus.GetFailed)
            {
                this.labelnomenu.Text = "获取一级菜单失败";
                this.panelNoMenu.Size = new System.Drawing.Size(160, 36);
                this.labelnomenu.Size = new System.Drawing.Size(125, 20);
                this.pictureBoxnomenu.Size = new System.Drawing.Size(24, 24);
                int w = (this.Height - this.panelhistory.Location.Y - this.panelhistory.Height - this.panelNoMenu.Height) / 2;
                this.panelNoMenu.Location = new System.Drawing.Point(((this)._ChatPanel1.Width - this.panelNoMenu.Width) / 2, this.panelhistory.Location.Y + this.panelhistory.Height + w);
                this.pictureBoxnomenu.Image = global::solnotra.Properties.Resources.wu_fa_huo_qu_lie_biao_qi_ye;
                this.pictureBoxnomenu.Location = new System.Drawing.Point(0, (this.panelNoMenu.Height - this.pictureBoxnomenu.Height) / 2);
                this.labelnomenu.Location = new System.Drawing.Point(30, (this.panelNoMenu.Height - this.labelnomenu.Height) / 2);
                this.pictureBoxnomenu.Visible = true;
                this.labelnomenu.Visible = true;
                this.panelNoMenu.Visible = true;
            }

            if (FirstMenuStatus1 == MenuStatus.Normal)
            {

                if (CurrentSecondMenuStatus1 == MenuStatus.Init)
                {
                    this.panelNoMenu.Visible = true;
                    this.labelnomenu.Visible = false;
                    this.pictureBoxnomenu.Size = new System.Drawing.Size(45, 12);
                    this.pictureBoxnomenu.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
                    this.pictureBoxnomenu.Image = global::solnotra.Properties.Resources.san_ge_dian;
                    this.panelNoMenu.Size = new System.Drawing.Size(160, 36);
                    this.pictureBoxnomenu.Location = new System.Drawing.Point((this.panelNoMenu.Width - this.pictureBoxnomenu.Width) / 2, (this.panelNoMenu.Height - this.pictureBoxnomenu.Height) / 2);
                    int w = (this.Height - this.panelhistory.Location.Y - this.panelhistory.Height - this.panelNoMenu.Height - 40) / 2;
                    this.panelNoMenu.Location = new System.Drawing.Point(((this)._ChatPanel1.Width - this.panelNoMenu.Width) / 2, this.panelhistory.Location.Y + this.panelhistory.Height + w);
                    (this.MenuClassify1).Size = new System.Drawing.Size((this)._ChatPanel1.Width, 40);
                }

                if (CurrentSecondMenuStatus1 == MenuStatus.NoResult)
                {
                    this.labelnomenu.Text = "暂无二级菜单信息";
                    this.panelNoMenu.Size = new System.Drawing.Size(160, 36);
                    this.labelnomenu.Size = new System.Drawing.Size(125, 20);
                    this.pictureBoxnomenu.Size = new System.Drawing.Size(24, 24);
                    int w = (this.Height - this.panelhistory.Location.Y - this.panelhistory.Height - this.panelNoMenu.Height - 40) / 2;
                    this.panelNoMenu.Location = new System.Drawing.Point(((this)._ChatPanel1.Width - this.panelNoMenu.Width) / 2, this.panelhistory.Location.Y + this.panelhistory.Height + w);
                    this.pictureBoxnomenu.Image = global::solnotra.Properties.Resources.wu_fa_huo_qu_lie_biao_qi_ye;
                    this.pictureBoxnomenu.Location = new System.Drawing.Point(0, (this.panelNoMenu.Height - this.pictureBoxnomenu.Height) / 2);
                    this.labelnomenu.Location = new System.Drawing.Point(30, (this.panelNoMenu.Height - this.labelnomenu.Height) / 2);
                    this.pictureBoxnomenu.Visible = true;
                    this.labelnomenu.Visible = true;
                    this.panelNoMenu.Visible = true;
                }

                if (CurrentSecondMenuStatus1 == MenuStatus.GetFailed)
                {
                    this.labelnomenu.Text = "获取二级菜单失败";
                    this.panelNoMenu.Size = new System.Drawing.Size(160, 36);
                    this.labelnomenu.Size = new System.Drawing.Size(125, 20);
                    this.pictureBoxnomenu.Size = new System.Drawing.Size(24, 24);
                    int w = (this.Height - this.panelhistory.Location.Y - this.panelhistory.Height - this.panelNoMenu.Height - 40) / 2;
                    this.panelNoMenu.Location = new System.Drawing.Point(((this)._ChatPanel1.Width - this.panelNoMenu.Width) / 2, this.panelhistory.Location.Y + this.panelhistory.Height + w);
                    this.pictureBoxnomenu.Image = global::solnotra.Properties.Resources.wu_fa_huo_qu_lie_biao_qi_ye;
                    this.pictureBoxnomenu.Location = new System.Drawing.Point(0, (this.panelNoMenu.Height - this.pictureBoxnomenu.Height) / 2);
                    this.labelnomenu.Location = new System.Drawing.Point(30, (this.panelNoMenu.Height - this.labelnomenu.Height) / 2);
                    this.pictureBoxnomenu.Visible = true;
                    this.labelnomenu.Visible = true;
                    this.panelNoMenu.Visible = true;
                }
            }
        }
        #endregion

        #region 【方法】根据当前触发的类型绘制面板
        private void ShowPanel()
        {
            //文本输入
            if (ShowType1 == ShowType.ShowShuru)
            {
                if (this.MenuClassify1 != null && (this.Controls.Contains((this).MenuClassify1) == true))
                {
                    this.Controls.Remove((this).MenuClassify1);
                }
                if (this.record != null && (this.Controls.Contains((this).record) == true))
                {
                    this.Controls.Remove((this).record);
                }

                if ((this.Controls.Contains((this).panelinput) == false))
                {
                    this.Controls.Add((this).panelinput);
                }
                if ((this.Controls.Contains((this).pictureBoxsend) == false))
                {
                    this.Controls.Add((this).pictureBoxsend);
                }
                this.panelNoMenu.Visible = false;
                this.panelinput.Size = new System.Drawing.Size(this.Width - ReleatedIssueWidth - 1, 72);
                this.panelinput.Location = new System.Drawing.Point(0, this.Height - 36 - panelinput.Height);
                this.pictureBoxsend.Size = new System.Drawing.Size(94, 30);
                this.pictureBoxsend.Location = new System.Drawing.Point(this.Width - ReleatedIssueWidth - 1 - 94 - 6, this.Height - 33);
                this.richTextBox1.Size = new System.Drawing.Size(panelinput.Width - 16, panelinput.Height - 16);
                this.richTextBox1.Location = new System.Drawing.Point(8, 8);
                this.richTextBox1.Margin = new System.Windows.Forms.Padding(0);
            }
            //绘制分类
            if (ShowType1 == ShowType.ShowFenlei)
            {
                if (this.Controls.Contains((this).panelinput) == true)
                {
                    this.Controls.Remove((this).panelinput);
                }
                if (this.Controls.Contains((this).pictureBoxsend) == true)
                {
                    this.Controls.Remove((this).pictureBoxsend);
                }
                if (this.record != null && (this.Controls.Contains((this).record) == true))
                {
                    this.Controls.Remove((this).record);
                }
                if (this.MenuClassify1 != null && (this.Controls.Contains((this).MenuClassify1) == true))
                {
                    this.Controls.Remove((this).MenuClassify1);
                }
                if ((this.FirstMenuStatus == MenuStatus.Init) || (this.FirstMenuStatus == MenuStatus.NoResult) || (this.FirstMenuStatus == MenuStatus.GetFailed))
                {
                    this.ShowMenuStatus(this.FirstMenuStatus, Chat4.MenuStatus.Init);
                }
                else if (this.FirstMenuStatus == MenuStatus.Normal)
                {
                    //第一个菜单对应的key
                    string FirstMenuKey = this.Menu.FirstOrDefault().Key;

                    //如果当前激活的一级菜单已经实例化了二级菜单
                    if (this.SecondMenuStatus.ContainsKey(FirstMenuKey))
                    {
                        //如果二级菜单从未获取过
                        if (SecondMenuStatus[FirstMenuKey] == Chat4.MenuStatus.Init || SecondMenuStatus[FirstMenuKey] == Chat4.MenuStatus.GetFailed)
                        {
                            List<string> StrList = new List<string>();
                            this.MenuClassify1 = new _CustomChatPanel.MenuClassify(MenuRelation, StrList);
                            (this.MenuClassify1).ClickMenu += new _CustomChatPanel.MenuClassify.ClickEmptytHandler(this.HandleClickMenu);
                            (this.MenuClassify1).Size = new System.Drawing.Size((this)._ChatPanel1.Width, 40);
                            (this.MenuClassify1).Location = new System.Drawing.Point(0, this.Height - (this.MenuClassify1).Height);
                            if ((this.Controls.Contains((this).MenuClassify1) == false))
                            {
                                this.Controls.Add((this).MenuClassify1);
                            }
                            this.panelNoMenu.Visible = true;
                            this.ShowMenuStatus(this.FirstMenuStatus, Chat4.MenuStatus.Init);
                        }
                        if (SecondMenuStatus[FirstMenuKey] == MenuStatus.NoResult)
                        {
                            List<string> StrList = new List<string>();
                            this.MenuClassify1 = new _CustomChatPanel.MenuClassify(MenuRelation, StrList);
                            (this.MenuClassify1).ClickMenu += new _CustomChatPanel.MenuClassify.ClickEmptytHandler(this.HandleClickMenu);
                            (this.MenuClassify1).Size = new System.Drawing.Size((this)._ChatPanel1.Width, 40);
                            (this.MenuClassify1).Location = new System.Drawing.Point(0, this.Height - (this.MenuClassify1).Height);
                            if ((this.Controls.Contains((this).MenuClassify1) == false))
                            {
                                this.Controls.Add((this).MenuClassify1);
                            }
                            this.panelNoMenu.Visible = true;
                            this.ShowMenuStatus(this.FirstMenuStatus, Chat4.MenuStatus.NoResult);
                        }
                        else if (SecondMenuStatus[FirstMenuKey] == MenuStatus.Normal)  //二级菜单获取成功
                        {
                            this.panelNoMenu.Visible = false;
                            List<string> StrList = new List<string>();
                            if (this.MenuRelation != null && this.MenuRelation.Count > 0)
                            {
                                if (this.Menu != null && this.Menu.Count > 0)
                                {
                                    List<MenuQuestion> QList = this.Menu.Where(item => item.Key == this.MenuRelation.FirstOrDefault().Key).FirstOrDefault().Value;
                                    if (QList != null && QList.Count > 0)
                                    {
                                        for (int question = 0; question < QList.Count; question++)
                                        {
                                            StrList.Add(QList[question].menuname);
                                        }
                                    }
                                }
                            }
                            this.MenuClassify1 = new _CustomChatPanel.MenuClassify(MenuRelation, StrList);
                            (this.MenuClassify1).ClickMenu += new _CustomChatPanel.MenuClassify.ClickEmptytHandler(this.HandleClickMenu);
                            (this.MenuClassify1).Size = new System.Drawing.Size((this)._ChatPanel1.Width, 108);
                            (this.MenuClassify1).Location = new System.Drawing.Point(0, this.Height - (this.MenuClassify1).Height);
                            if ((this.Controls.Contains((this).MenuClassify1) == false))
                            {
                                this.Controls.Add((this).MenuClassify1);
                            }
                        }
                    }
                }
            }
            //语音
            if (ShowType1 == ShowType.ShowYuYin)
            {
                if (this.Controls.Contains((this).panelinput) == true)
                {
                    this.Controls.Remove((this).panelinput);
                }
                if ((this.Controls.Contains((this).pictureBoxsend)) == true)
                {
                    this.Controls.Remove((this).pictureBoxsend);
                }
                this.panelNoMenu.Visible = false;
                if (this.MenuClassify1 != null && (this.Controls.Contains((this).MenuClassify1) == true))
                {
                    this.Controls.Remove((this).MenuClassify1);
                }

                if (this.record == null)
                {
                    record = new solnotra.CustomControl.Record(true);
                    record.ClickSend += new solnotra.CustomControl.Record.ClickEventHandler(this.HandelClickMore);
                }
                else
                {
                    record.Init();
                }

                if ((this.Controls.Contains((this).record) == false))
                {
                    this.Controls.Add((this).record);
                }
                (this.record).Size = new System.Drawing.Size((this)._ChatPanel1.Width, 108);
                (this.record).Location = new System.Drawing.Point(0, this.Height - this.record.Height);
            }
            //表情
            if (ShowType1 == ShowType.ShowBiaoQing)
            {
                if (LabelYuYinCout == null)
                {
                    this.LabelYuYinCout = new System.Windows.Forms.Label();
                    this.LabelYuYinCout.Text = "未发现录音设备或驱动未安装";
                    this.LabelYuYinCout.ForeColor = System.Drawing.Color.FromArgb(System.Convert.ToInt32("66", 16), System.Convert.ToInt32("66", 16), System.Convert.ToInt32("66", 16));
                }
                if (PictureBoxYuYin == null)
                {
                    this.PictureBoxYuYin = new System.Windows.Forms.PictureBox();
                    this.PictureBoxYuYin.Image = global::solnotra.Properties.Resources.pai_she_3;
                }
                if ((this.Controls.Contains((this).LabelYuYinCout) == false))
                {
                    this.Controls.Add((this).LabelYuYinCout);
                }
                if ((this.Controls.Contains((this).PictureBoxYuYin) == false))
                {
                    this.Controls.Add((this).PictureBoxYuYin);
                }
                this.panelNoMenu.Visible = false;
            }
        }
        #endregion

        private void Chat_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            this.labeltitle.Size = new System.Drawing.Size(this.Width - ReleatedIssueWidth, 50);
            this.labeltitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labeltitle.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxhengshang.Size = new System.Drawing.Size(this.Width, 1);
            this.pictureBoxhengshang.Location = new System.Drawing.Point(0, 50);

            int height = this.Height - 36 - 72 - 36 - 50;
            (this)._ChatPanel1.Size = new System.Drawing.Size(this.Width - ReleatedIssueWidth - 1, height);
            (this)._ChatPanel1.Location = new System.Drawing.Point(0, 50);

            this.pictureBoxshu.Size = new System.Drawing.Size(1, this.Height - 50);
            this.pictureBoxshu.Location = new System.Drawing.Point(this._ChatPanel1.Width, 50);
            this.pictureBoxshu.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;

            this.pictureBoxmodule.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxmodule.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxmodule.Location = new System.Drawing.Point(this.Width - 40, 10);

            this.panelhistory.Size = new System.Drawing.Size(this.Width - ReleatedIssueWidth - 1, 36);
            int bottom = 72;
            this.panelhistory.Location = new System.Drawing.Point(0, this.Height - bottom - 36 - this.panelhistory.Height);

            this.pictureBoxHistorylInfor.Size = new System.Drawing.Size(24, 24);
            this.pictureBoxHistorylInfor.Location = new System.Drawing.Point(panelhistory.Width - 13 - this.pictureBoxHistorylInfor.Width, 5);
            this.pictureBoxHistorylInfor.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;

            this.pictureBoxshuru.Location = new System.Drawing.Point(12, 4);
            pictureBoxfenlei.Location = new System.Drawing.Point(49, 4);
            pictureBoxzhaopian.Size = new System.Drawing.Size(26, 26);
            pictureBoxzhaopian.Location = new System.Drawing.Point(86, 4);
            pictureBoxpaishe.Size = new System.Drawing.Size(26, 26);
            pictureBoxpaishe.Location = new System.Drawing.Point(123, 4);
            pictureBoxyuyin.Location = new System.Drawing.Point(160, 4);
            pictureBoxbiaoqing.Location = new System.Drawing.Point(197, 4);
            pictureBoxjietu.Location = new System.Drawing.Point(234, 4);
            this.pictureBoxheng.Size = new System.Drawing.Size(this.panelhistory.Width, 1);
            this.pictureBoxheng.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxheng.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;

            int releatedIssuesHeight = (this.Height - 50 - 2) / 2;
            this.relatedIssues1.Size = new System.Drawing.Size(ReleatedIssueWidth, releatedIssuesHeight);
            this.relatedIssues1.Location = new System.Drawing.Point((this.Width - this.relatedIssues1.Width), 51);

            this.pictureBoxhengyou.Size = new System.Drawing.Size(ReleatedIssueWidth, 1);
            this.pictureBoxhengyou.Location = new System.Drawing.Point((this.Width - this.relatedIssues1.Width), this.relatedIssues1.Height + this.relatedIssues1.Location.Y);
            this.relatedIssues2.Size = new System.Drawing.Size(225, (this.Height - 1 - 50 - this.relatedIssues1.Height));
            this.relatedIssues2.Location = new System.Drawing.Point((this.Width - this.relatedIssues2.Width), pictureBoxhengyou.Location.Y + pictureBoxhengyou.Height);

            //语音
            if (ShowType1 == ShowType.ShowYuYin)
            {
                if (this.Controls.Contains((this).record) == true)
                {
                    (this.record).Size = new System.Drawing.Size((this)._ChatPanel1.Width, 108);
                    (this.record).Location = new System.Drawing.Point(0, this.Height - this.record.Height);
                    this.record.Refresh();
                }
            }
            //文本输入
            if (ShowType1 == ShowType.ShowShuru)
            {
                this.panelinput.Size = new System.Drawing.Size(this.Width - ReleatedIssueWidth - 1, 72);
                this.panelinput.Location = new System.Drawing.Point(0, this.Height - 36 - this.panelinput.Height);
                this.pictureBoxsend.Size = new System.Drawing.Size(94, 30);
                this.pictureBoxsend.Location = new System.Drawing.Point(this.Width - ReleatedIssueWidth - 1 - 94 - 6, this.Height - 33);
                this.richTextBox1.Size = new System.Drawing.Size(panelinput.Width - 16, panelinput.Height - 16);
                this.richTextBox1.Location = new System.Drawing.Point(8, 8);
                this.richTextBox1.Margin = new System.Windows.Forms.Padding(0);
            }
            //表情
            if (ShowType1 == ShowType.ShowBiaoQing)
            {
            }
            //分类
            if (ShowType1 == ShowType.ShowFenlei)
            {
                if (FirstMenuStatus == MenuStatus.Normal)
                {
                    if (this.panelNoMenu.Visible == true)
                    {
                        this.panelNoMenu.Size = new System.Drawing.Size(160, 36);
                        int w = (this.Height - this.panelhistory.Location.Y - this.panelhistory.Height - this.panelNoMenu.Height - 40) / 2;
                        this.panelNoMenu.Location = new System.Drawing.Point(((this)._ChatPanel1.Width - this.panelNoMenu.Width) / 2, this.panelhistory.Location.Y + this.panelhistory.Height + w);
                        (this.MenuClassify1).Size = new System.Drawing.Size((this)._ChatPanel1.Width, 40);
                    }
                    else
                    {
                        (this.MenuClassify1).Size = new System.Drawing.Size((this)._ChatPanel1.Width, 108);
                    }
                }
                else  //显示无一级菜单
                {
                    if (this.panelNoMenu.Visible == true)
                    {
                        this.panelNoMenu.Size = new System.Drawing.Size(160, 36);
                        int w = (this.Height - this.panelhistory.Location.Y - this.panelhistory.Height - this.panelNoMenu.Height) / 2;
                        this.panelNoMenu.Location = new System.Drawing.Point(((this)._ChatPanel1.Width - this.panelNoMenu.Width) / 2, this.panelhistory.Location.Y + this.panelhistory.Height + w);
                    }
                }
            }
        }

        private void Chat_Resize(object sender, System.EventArgs e)
        {

        }

        #region 【事件】富文本单击事件
        private void richTextBox1_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            richTextBox1.Focus();
            if (this.ClickSend != null)
                this.ClickSend(null, new solnotra.About.ClickMoreItemEventArgs(solnotra.About.ClickMoreType.MouseClick));
        }
        #endregion

        #region 【事件】富文本按键事件
        private void richTextBox1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r') //回车键的ASSIC码是00001101      
            {
                e.Handled = true;//必须，否则还是会输入个回车

                if (!string.IsNullOrEmpty(this.richTextBox1.Text))
                {
                    this.pictureBoxsend_MouseUp(null, null);
                }
            }
        }
        #endregion

        #region 【方法】绘制图片高亮
        private void BrightnessP(System.Drawing.Bitmap bitmap, int valBrightness)
        {
            for (int j = 0; j < bitmap.Height; ++j)
            {
                for (int i = 0; i < bitmap.Width; ++i)
                {
                    //取出每一个像素点的颜色。
                    System.Drawing.Color defaul = bitmap.GetPixel(i, j);
                    int r = ((defaul.R + valBrightness > 255 ? 255 : defaul.R + valBrightness) < 0 ? 0 : ((defaul.R + valBrightness) > 255 ? 255 : defaul.R + valBrightness));
                    int b = ((defaul.B + valBrightness > 255 ? 255 : defaul.B + valBrightness) < 0 ? 0 : ((defaul.B + valBrightness) > 255 ? 255 : defaul.B + valBrightness));
                    int g = ((defaul.G + valBrightness > 255 ? 255 : defaul.G + valBrightness) < 0 ? 0 : ((defaul.G + valBrightness) > 255 ? 255 : defaul.G + valBrightness));
                    //重新设置取出的指定像素点。
                    System.Drawing.Color correct = System.Drawing.Color.FromArgb(defaul.A, r, g, b);
                    bitmap.SetPixel(i, j, correct);

                }
            }
        }
        #endregion

        #region 【方法】处理圆角图片
        /// <summary>
        /// 将图片处理为圆角图像
        /// </summary>
        /// <param name="img1"></param>
        /// <param name="col11"></param>
        /// <returns></returns>
        private System.Drawing.Image HandleImage(System.Drawing.Image img1, System.Drawing.Color col11)
        {
            System.Drawing.Image image1 = (System.Drawing.Image)img1.Clone();
            image1 = _CUSTOM_CONTROLS.ImageOperation1.CreateRoundedCorner(image1, _CUSTOM_CONTROLS.ImageOperation1.RoundRectanglePosition.TopLeft, 1, col11);
            image1 = _CUSTOM_CONTROLS.ImageOperation1.CreateRoundedCorner(image1, _CUSTOM_CONTROLS.ImageOperation1.RoundRectanglePosition.TopRight, 1, col11);
            image1 = _CUSTOM_CONTROLS.ImageOperation1.CreateRoundedCorner(image1, _CUSTOM_CONTROLS.ImageOperation1.RoundRectanglePosition.BottomLeft, 1, col11);
            image1 = _CUSTOM_CONTROLS.ImageOperation1.CreateRoundedCorner(image1, _CUSTOM_CONTROLS.ImageOperation1.RoundRectanglePosition.BottomRight, 1, col11);
            return image1;
        }
        #endregion

        #region 【事件】鼠标移入模块市场按钮
        private void pictureBoxmodule_MouseEnter(object sender, System.EventArgs e)
        {
            try
            {
                //如果背景图片是默认的
                if (defaultnimage)
                {
                    this.pictureBoxmodule.Image = global::solnotra.Properties.Resources.mo_reng_mo_kuai_2_icon;
                }
                else
                {
                    System.Windows.Forms.ImageList imagelist1 = new System.Windows.Forms.ImageList();
                    imagelist1.ImageSize = new System.Drawing.Size(30, 30);
                    imagelist1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
                    imagelist1.Images.Add("0", moduleimage);
                    System.Drawing.Image _im = imagelist1.Images["0"];
                    _im = HandleImage(_im, System.Drawing.Color.White);
                    System.Drawing.Bitmap bimap1 = new System.Drawing.Bitmap(_im);
                    int _valBrightness = 20;
                    BrightnessP(bimap1, _valBrightness);
                    this.pictureBoxmodule.Visible = true;
                    this.pictureBoxmodule.Image = (System.Drawing.Image)bimap1;
                    this.Cursor = System.Windows.Forms.Cursors.Hand;
                }
            }
            catch
            {
            }
        }
        #endregion


        #region 【事件】鼠标移出模块市场按钮
        private void pictureBoxmodule_MouseLeave(object sender, System.EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
            //如果背景图片是默认的
            if (defaultnimage)
            {
                this.pictureBoxmodule.Image = global::solnotra.Properties.Resources.mo_reng_mo_kuai_1_icon;
            }
            else
            {
                System.Windows.Forms.ImageList imagelist1 = new System.Windows.Forms.ImageList();
                imagelist1.ImageSize = new System.Drawing.Size(30, 30);
                imagelist1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
                imagelist1.Images.Add("0", moduleimage);
                System.Drawing.Image _im = imagelist1.Images["0"];
                _im = HandleImage(_im, System.Drawing.Color.White);
                this.pictureBoxmodule.Image = _im;
            }
        }
        #endregion

        #region 【事件】鼠标按下模块市场按钮
        private void pictureBoxmodule_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            //如果背景图片是默认的
            if (defaultnimage)
            {
                this.pictureBoxmodule.Image = global::solnotra.Properties.Resources.mo_reng_mo_kuai_3_icon;
            }
            else
            {
                System.Windows.Forms.ImageList imagelist1 = new System.Windows.Forms.ImageList();
                imagelist1.ImageSize = new System.Drawing.Size(30, 30);
                imagelist1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
                imagelist1.Images.Add("0", moduleimage);
                System.Drawing.Image _im = imagelist1.Images["0"];
                _im = HandleImage(_im, System.Drawing.Color.White);
                System.Drawing.Bitmap bimap1 = new System.Drawing.Bitmap(_im);
                int _valBrightness = -20;
                BrightnessP(bimap1, _valBrightness);
                this.pictureBoxmodule.Visible = true;
                this.pictureBoxmodule.Image = (System.Drawing.Image)bimap1;
            }
        }
        #endregion

        #region 【方法】URL访问请求
        public void QueryUrl(UrlQueryPara task)
        {
            System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(task.url + ((task.para == "") ? "" : "?") + task.para);
            string content = http.HttpGet(task.url, task.para, request);
            if (string.IsNullOrEmpty(content))
            {
                task.SearchResult = -1;
            }
            else
            {
                if (content.Contains("需要登录"))
                {
                    task.SearchResult = -1;
                }
                else
                {
                    Newtonsoft.Json.Linq.JObject jObject = Newtonsoft.Json.Linq.JObject.Parse(content);
                    task.code = jObject["code"].ToString();
                    task.SearchResult = 2;
                }
            }
        }
        #endregion

        #region 【事件】鼠标抬起模块市场按钮
        private void pictureBoxmodule_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            //如果背景图片是默认的
            if (defaultnimage)
            {
                this.pictureBoxmodule.Image = global::solnotra.Properties.Resources.mo_reng_mo_kuai_1_icon;
            }
            else
            {
                System.Windows.Forms.ImageList imagelist1 = new System.Windows.Forms.ImageList();
                imagelist1.ImageSize = new System.Drawing.Size(30, 30);
                imagelist1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
                imagelist1.Images.Add("0", moduleimage);
                System.Drawing.Image _im = imagelist1.Images["0"];
                _im = HandleImage(_im, System.Drawing.Color.White);
                this.pictureBoxmodule.Visible = true;
                this.pictureBoxmodule.Image = _im;
            }

            string moduleParam = ModuleUrl + "," + companyid + "," + Func.PersonInfo.memId + "," + robotid;
            Task task = new Task(TaskType.GetModule, moduleParam);


            Question.Enqueue(task);
        }
        #endregion
    }
}
