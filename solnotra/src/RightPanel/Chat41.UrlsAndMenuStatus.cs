/*
 * Helpers for a chat panel control: one pulls web links out of message text, one reads the first
 * question-and-answer pair from a JSON reply, one hands a WAV to AMR conversion, and the rest lay
 * out the picture buttons and a status placeholder panel. JudgeUrl fills a list supplied by the
 * caller by repeatedly finding a link in a working copy of the text and cutting it out.
 * ShowMenuStatus sizes and places panelNoMenu, its icon and its label from a first-level and a
 * second-level MenuStatus, centering the panel in the space below panelhistory. InitPanelNoMenu
 * sets the icon-plus-label layout that the failure and no-result branches repeat.
 */
using _CustomChatPanel;
using solnotra.Model;
using solnotra.Tool;
using mibeDex;
using Microsoft.Win32.SafeHandles;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.Media;

namespace solnotra.RightPanel
{
    public partial class Chat41 : UserControl
    {
        #region 提取文本中的链接
        /// <summary>
        /// 提取文本中的链接（http://、https://、www.）
        /// </summary>
        private void JudgeUrl(string content, ref List<string> Url)
        {
            try
            {
                // The list is reset before any parsing, so on null content or any exception it
                // holds only the links found before the failure. A null reference is replaced with
                // a new list, and the ref parameter hands that list back to the caller.
                if (Url == null)
                {
                    Url = new List<string>();
                }
                else
                {
                    Url.Clear();
                }
                // This is a working copy: each link found is removed from it so that the next
                // IndexOf moves on to a later match, while content itself is left as it was.
                string tempstr = content;
                bool hasUrl = tempstr.Contains("http://") || tempstr.Contains("https://") || tempstr.Contains("www.");
                int index = -1;
                while (hasUrl)
                {
                    bool breakout = false;
                    string url = "";
                    index = tempstr.IndexOf("http://");
                    if (index != -1)
                    {
                        int count = 0;
                        int length = "http://".Length;
                        // The first character after the prefix is read before the loop. If the
                        // prefix ends the text, Substring throws, and the empty catch ends the
                        // method with the links collected so far.
                        char[] tempchar = tempstr.Substring(length + count + index, 1).ToCharArray();
                        bool isNormalChar = IsValidChar(tempchar[0]);
                        breakout = false;
                        // The first pass rereads the same character with count 0 and then counts
                        // it. When the loop stops on a character IsValidChar rejects, count is one
                        // more than the number of accepted characters. When it reaches the end of
                        // the text, count equals the number of characters after the prefix.
                        while (isNormalChar)
                        {
                            if (length + count + index < tempstr.Length)
                            {
                                tempchar = tempstr.Substring(length + count + index, 1).ToCharArray();
                                isNormalChar = IsValidChar(tempchar[0]);
                                count++;
                            }
                            else
                            {
                                breakout = true;
                                break;
                            }
                        }
                        if (breakout)
                        {
                            url = tempstr.Substring(index, length + count);
                        }
                        else
                        {
                            url = tempstr.Substring(index, length + count - 1);
                        }
                        Url.Add(url);
                        // Removing length + count characters takes out the link and the single
                        // character that ended it, or everything up to the end of the text.
                        tempstr = tempstr.Remove(index, length + count);
                        hasUrl = tempstr.Contains("http://") || tempstr.Contains("https://") || tempstr.Contains("www.");
                    }
                    else
                    {
                        index = tempstr.IndexOf("https://");
                        if (index != -1)
                        {
                            int count = 0;
                            int length = "https://".Length;
                            char[] tempchar = tempstr.Substring(length + count + index, 1).ToCharArray();
                            bool isNormalChar = IsValidChar(tempchar[0]);
                            breakout = false;
                            while (isNormalChar)
                            {
                                if (length + count + index < tempstr.Length)
                                {
                                    tempchar = tempstr.Substring(length + count + index, 1).ToCharArray();
                                    isNormalChar = IsValidChar(tempchar[0]);
                                    count++;
                                }
                                else
                                {
                                    breakout = true;
                                    break;
                                }
                            }
                            if (breakout)
                            {
                                url = tempstr.Substring(index, length + count);
                            }
                            else
                            {
                                url = tempstr.Substring(index, length + count - 1);
                            }
                            Url.Add(url);
                            tempstr = tempstr.Remove(index, length + count);
                            hasUrl = tempstr.Contains("http://") || tempstr.Contains("https://") || tempstr.Contains("www.");
                        }
                        else
                        {
                            index = tempstr.IndexOf("www.");
                            if (index != -1)
                            {
                                int count = 0;
                                int length = "www.".Length;
                                char[] tempchar = tempstr.Substring(length + count + index, 1).ToCharArray();
                                bool isNormalChar = IsValidChar(tempchar[0]);
                                breakout = false;
                                while (isNormalChar)
                                {
                                    if (length + count + index < tempstr.Length)
                                    {
                                        tempchar = tempstr.Substring(length + count + index, 1).ToCharArray();
                                        isNormalChar = IsValidChar(tempchar[0]);
                                        count++;
                                    }
                                    else
                                    {
                                        breakout = true;
                                        break;
                                    }
                                }
                                if (breakout)
                                {
                                    url = tempstr.Substring(index, length + count);
                                }
                                else
                                {
                                    url = tempstr.Substring(index, length + count - 1);
                                }
                                Url.Add(url);
                                tempstr = tempstr.Remove(index, length + count);
                                hasUrl = tempstr.Contains("http://") || tempstr.Contains("https://") || tempstr.Contains("www.");
                            }
                        }
                    }
                }
            }
            catch
            { }
        }
        #endregion

        #region 获取常见问题
        /// <summary>
        /// 获取常见问题
        /// </summary>
        private void InitQuestionAndAnswer(string content, ref string question, ref string answer)
        {
            // There is no catch here. Malformed JSON, a missing "status" or "param", or a "param"
            // that is not an array throws to the caller.
            JObject json = JObject.Parse(content);
            if (json["status"].ToString() == "1")
            {
                // "param" is turned back into text and parsed again. This accepts both an array
                // token and a string that holds array JSON, and the cast fails for anything that
                // is not an array.
                JArray jsonarray = (Newtonsoft.Json.Linq.JArray)JsonConvert.DeserializeObject(json["param"].ToString());
                // Only the first element is read. When status is not "1" or the array is empty,
                // question and answer keep the values the caller passed in.
                if (jsonarray.Count > 0)
                {
                    JObject jsonmessage = Newtonsoft.Json.Linq.JObject.Parse(jsonarray[0].ToString());
                    question = jsonmessage["question"].ToString();
                    answer = jsonmessage["answer"].ToString();
                }
            }
        }
        #endregion

        #region 初始化PanelNoMenu
        /// <summary>
        /// 初始化PanelNoMenu
        /// </summary>
        private void InitPanelNoMenu()
        {
            panelNoMenu.Size = new Size(132, 36);
            pictureBoxnomenu.Size = new Size(24, 24);
            // With a 36-high panel and a 24-high icon, the icon sits at y = (36 - 24) / 2 = 6. The
            // label starts at x = 30, which leaves a 6-pixel gap after the 24-wide icon.
            pictureBoxnomenu.Location = new Point(0, (panelNoMenu.Height - pictureBoxnomenu.Height) / 2);
            labelnomenu.Location = new Point(30, (panelNoMenu.Height - labelnomenu.Height) / 2);
        }
        /// <summary>
        /// WAV→AMR
        /// </summary>
        private void AudioFormatToAmr(string fileName, string targetFileName)
        {
            WavConvertToAmr wav2arm = new WavConvertToAmr();
            // The application's startup folder is passed as the first argument, together with the
            // source and target file names.
            wav2arm.ConvertToAmr(System.Windows.Forms.Application.StartupPath, fileName, targetFileName);
        }
        private void SetLastSelected(int index)  //图片按钮有新的选择，还原上一个选中的图标
        {
                // Every call sets all six picture buttons to their _1 images, whatever index is
                // passed.
                pictureBoxshuru.Image = global::solnotra.Properties.Resources.shu_ru_1;
                pictureBoxfenlei.Image = global::solnotra.Properties.Resources.fen_lei_1;
                pictureBoxpaishe.Image = global::solnotra.Properties.Resources.pai_she_1;
                pictureBoxzhaopian.Image = global::solnotra.Properties.Resources.zhao_pian_1;
                pictureBoxyuyin.Image = global::solnotra.Properties.Resources.yu_yin_1;
                pictureBoxbiaoqing.Image = global::solnotra.Properties.Resources.biao_qing_1;
        }
        #endregion

        #region 显示菜单状态
        private void ShowMenuStatus(MenuStatus FirstMenuStatus1, MenuStatus CurrentSecondMenuStatus1)
        {
            // The panel is shown before any branch runs. When both statuses are Normal, no branch
            // matches, and the panel appears with whatever layout it last had.
            panelNoMenu.Visible = true;
            if (FirstMenuStatus1 == MenuStatus.None)
            {
                labelnomenu.Visible = false;
                // The dots image is stretched to 45x12 and centered in the 160x36 panel, at x =
                // (160 - 45) / 2 = 57 and y = (36 - 12) / 2 = 12.
                pictureBoxnomenu.Size = new Size(45, 12);
                pictureBoxnomenu.Image = global::solnotra.Properties.Resources.san_ge_dian;
                pictureBoxnomenu.SizeMode = PictureBoxSizeMode.StretchImage;
                panelNoMenu.Size = new Size(160, 36);
                pictureBoxnomenu.Location = new Point((panelNoMenu.Width - pictureBoxnomenu.Width) / 2, (panelNoMenu.Height - pictureBoxnomenu.Height) / 2);
                // This vertically centers the panel in the space between the bottom of
                // panelhistory and the bottom of the control. With Height 600, panelhistory at y 0
                // and 500 high, and the panel 36 high, the gap is (600 - 500 - 36) / 2 = 32, so
                // the panel's top is at 532. Horizontal centering uses _ChatPanel1's width rather
                // than this control's.
                int panelNoMenuLocationY = (this.Height - panelhistory.Location.Y - panelhistory.Height - panelNoMenu.Height) / 2;
                panelNoMenu.Location = new Point((_ChatPanel1.Width - panelNoMenu.Width) / 2, panelhistory.Location.Y + panelhistory.Height + panelNoMenuLocationY);
            }
            if (FirstMenuStatus1 == MenuStatus.NoResult)
            {
                // SizeMode is not reset here, so after a None state the 24x24 icon is still drawn
                // with StretchImage. Each failure branch resizes the label to 125x20 before the
                // label's vertical position is computed from its height.
                labelnomenu.Text = "暂无一级菜单信息";
                panelNoMenu.Size = new Size(160, 36);
                labelnomenu.Size = new Size(125, 20);
                pictureBoxnomenu.Size = new Size(24, 24);
                int panelNoMenuLocationY = (this.Height - panelhistory.Location.Y - panelhistory.Height - panelNoMenu.Height) / 2;
                panelNoMenu.Location = new Point((_ChatPanel1.Width - panelNoMenu.Width) / 2, panelhistory.Location.Y + panelhistory.Height + panelNoMenuLocationY);
                pictureBoxnomenu.Image = global::solnotra.Properties.Resources.wu_fa_huo_qu_lie_biao_qi_ye;
                pictureBoxnomenu.Location = new Point(0, (panelNoMenu.Height - pictureBoxnomenu.Height) / 2);
                labelnomenu.Location = new Point(30, (panelNoMenu.Height - labelnomenu.Height) / 2);
                pictureBoxnomenu.Visible = true;
                labelnomenu.Visible = true;
            }
            if (FirstMenuStatus1 == MenuStatus.GetFailed)
            {
                labelnomenu.Text = "获取一级菜单失败";
                panelNoMenu.Size = new Size(160, 36);
                labelnomenu.Size = new Size(125, 20);
                pictureBoxnomenu.Size = new Size(24, 24);
                int panelNoMenuLocationY = (this.Height - panelhistory.Location.Y - panelhistory.Height - panelNoMenu.Height) / 2;
                panelNoMenu.Location = new Point((_ChatPanel1.Width - panelNoMenu.Width) / 2, panelhistory.Location.Y + panelhistory.Height + panelNoMenuLocationY);
                pictureBoxnomenu.Image = global::solnotra.Properties.Resources.wu_fa_huo_qu_lie_biao_qi_ye;
                pictureBoxnomenu.Location = new Point(0, (panelNoMenu.Height - pictureBoxnomenu.Height) / 2);
                labelnomenu.Location = new Point(30, (panelNoMenu.Height - labelnomenu.Height) / 2);
                pictureBoxnomenu.Visible = true;
                labelnomenu.Visible = true;
                panelNoMenu.Visible = true;
            }
            // Only when the first-level menu loaded normally does the second-level status decide
            // the layout. The branches mirror the first-level ones but reserve room for the menu
            // bar.
            if (FirstMenuStatus1 == MenuStatus.Normal)
            {
                if (CurrentSecondMenuStatus1 == MenuStatus.None)
                {
                    panelNoMenu.Visible = true;
                    labelnomenu.Visible = false;
                    pictureBoxnomenu.Size = new Size(45, 12);
                    pictureBoxnomenu.SizeMode = PictureBoxSizeMode.StretchImage;
                    pictureBoxnomenu.Image = global::solnotra.Properties.Resources.san_ge_dian;
                    panelNoMenu.Size = new Size(160, 36);
                    pictureBoxnomenu.Location = new Point((panelNoMenu.Width - pictureBoxnomenu.Width) / 2, (panelNoMenu.Height - pictureBoxnomenu.Height) / 2);
                    // The extra 40 matches the height given to MenuClassify1 below, so the panel
                    // is centered in the space that is left. With the earlier numbers, (600 - 500
                    // - 36 - 40) / 2 = 12, which puts the panel's top at 512.
                    int panelNoMenuLocationY = (this.Height - panelhistory.Location.Y - panelhistory.Height - panelNoMenu.Height - 40) / 2;
                    panelNoMenu.Location = new Point((_ChatPanel1.Width - panelNoMenu.Width) / 2, panelhistory.Location.Y + panelhistory.Height + panelNoMenuLocationY);
                    // Only this branch sets MenuClassify1's size. Its width follows _ChatPanel1,
                    // and its height is the 40 that the centering above subtracts.
                    MenuClassify1.Size = new Size(_ChatPanel1.Width, 40);
                }
                if (CurrentSecondMenuStatus1 == MenuStatus.NoResult)
                {
                    // This uses the same icon-plus-label layout as InitPanelNoMenu, with the label
                    // text reporting that there is no second-level menu information.
                    labelnomenu.Text = "暂无二级菜单信息";
                    panelNoMenu.Size = new Size(160, 36);
                    labelnomenu.Size = new Size(125, 20);
                    pictureBoxnomenu.Size = new Size(24, 24);
                    int panelNoMenuLocationY = (this.Height - panelhistory.Location.Y - panelhistory.Height - panelNoMenu.Height - 40) / 2;
                    panelNoMenu.Location = new Point((_ChatPanel1.Width - panelNoMenu.Width) / 2, panelhistory.Location.Y + panelhistory.Height + panelNoMenuLocationY);
                    pictureBoxnomenu.Image = global::solnotra.Properties.Resources.wu_fa_huo_qu_lie_biao_qi_ye;
                    pictureBoxnomenu.Location = new Point(0, (panelNoMenu.Height - pictureBoxnomenu.Height) / 2);
                    labelnomenu.Location = new Point(30, (panelNoMenu.Height - labelnomenu.Height) / 2);
                    pictureBoxnomenu.Visible = true;
                    labelnomenu.Visible = true;
                    panelNoMenu.Visible = true;
                }
                if (CurrentSecondMenuStatus1 == MenuStatus.GetFailed)
                {
                    // This has the same layout as the no-result branch and differs only in its
                    // label text, which reports that getting the second-level menu failed.
                    labelnomenu.Text = "获取二级菜单失败";
                    panelNoMenu.Size = new Size(160, 36);
                    labelnomenu.Size = new Size(125, 20);
                    pictureBoxnomenu.Size = new Size(24, 24);
                    int panelNoMenuLocationY = (this.Height - panelhistory.Location.Y - panelhistory.Height - panelNoMenu.Height - 40) / 2;
                    panelNoMenu.Location = new Point((_ChatPanel1.Width - panelNoMenu.Width) / 2, panelhistory.Location.Y + panelhistory.Height + panelNoMenuLocationY);
                    pictureBoxnomenu.Image = global::solnotra.Properties.Resources.wu_fa_huo_qu_lie_biao_qi_ye;
                    pictureBoxnomenu.Location = new Point(0, (panelNoMenu.Height - pictureBoxnomenu.Height) / 2);
                    labelnomenu.Location = new Point(30, (panelNoMenu.Height - labelnomenu.Height) / 2);
                    pictureBoxnomenu.Visible = true;
                    labelnomenu.Visible = true;
                    panelNoMenu.Visible = true;
                }
            }


        }
        #endregion

    }
}
