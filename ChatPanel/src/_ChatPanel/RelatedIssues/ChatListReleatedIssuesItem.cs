/*
 * Holds the text of one related-issue entry and wraps it into display lines for a given width.
 * GetSubString measures the content with the caller's Graphics and font, then writes the public
 * Substring array and RowNum, which callers read after the call. Each line grows one character at
 * a time from a deliberately low guess until its measured width reaches the limit. Bounds and
 * OwnerChatListBox can be read by anyone but are assigned only from inside the assembly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using _ChatPanel.RelatedIssues;

namespace _ChatPanel.RelatedIssues
{
    public class ChatListReleatedIssuesItem
    {
        private string content = "";
        private RelatedIssues ownerChatListBox;
        private Rectangle bounds;

        /// <summary>
        /// Count of wrapped lines from the last GetSubString call; after a call that finishes
        /// without an exception it equals Substring.Length.
        /// </summary>
        public int RowNum;
        private int OneLineHeight;
        /// <summary>
        /// Wrapped lines, replaced by a new array on each GetSubString call that reaches the end,
        /// so callers should read it again after wrapping rather than keep an old reference.
        /// </summary>
        public String[] Substring;

        public ChatListReleatedIssuesItem(string content1)
        {
            this.content = content1;
        }
        [Browsable(false)]
        public RelatedIssues OwnerChatListBox
        {
            get { return ownerChatListBox; }
            internal set { ownerChatListBox = value; }
        }
        public string Content
        {
            get { return content; }
            set { content = value; }
        }

        [Browsable(false)]
        public Rectangle Bounds
        {
            get { return bounds; }
            internal set { bounds = value; }
        }

        /// <summary>
        /// Wraps content like RichRextBox.GetSubString, with two differences: the starting guess is
        /// 10 characters under the estimate, and any overshoot moves the last character, unless it
        /// is the only one, to the next line.
        /// </summary>
        public void GetSubString(Graphics g, int _maxcontrolwidth, int _imagewidth, int startpos, Font font)
        {
            string[] _substring = null;
            try
            {
                //验证图片和文字加起来的宽度与控件的宽度，如果大于控件的宽度则进行截图
                SizeF textsize = g.MeasureString(content, font);
                // Stored before the zero-height fallback below, so empty content leaves
                // OneLineHeight at 0; the fallback size only feeds the width test.
                this.OneLineHeight = Convert.ToInt32(textsize.Height);
                if (textsize.Height == 0)
                {
                    textsize = g.MeasureString("我", font);
                }
                //不用切割直接显示
                if (textsize.Width < _maxcontrolwidth)
                {
                    // Content narrower than the limit is a single line. Empty content ends up here
                    // too: its zero measurement is replaced by one character's size, the width
                    // test passes, and the single line is the empty string.
                    RowNum = 1;
                    _substring = new string[1];
                    Substring = new string[1];
                    _substring[0] = content;
                    Substring[0] = content;
                }
                else
                {
                    //每行以最小单位/字符进行截取(这样计算的行数可能与文字控件的行数有子差异)
                    //为了让行数统一，需要重新计算文字
                    textsize = g.MeasureString("好", font);
                    // Starting guess of how many full-width characters fit, minus 10, so the
                    // growth loop starts under the limit. Example: width 300 with a 15-pixel
                    // character gives 20 - 10 = 10; width 150 gives 0, which the next line raises
                    // to 1.
                    int maxWordnum = Convert.ToInt32(_maxcontrolwidth / textsize.Width) - 10;
                    if (maxWordnum <= 0) maxWordnum = 1;
                    // Example: 40 characters gives 40 + 2 = 42 slots, since each line holds at least one character.
                    _substring = new string[content.Length + 2];
                    //加载列表子字符串,并计算真实高度
                    int pos = 0;
                    string substr = string.Empty;
                    RowNum = 0;
                    string lefttext = content;
                    while (lefttext.Length > 0)
                    {
                        // Each line starts from the guess, capped at the characters still left.
                        int subnum = lefttext.Length > maxWordnum ? maxWordnum : lefttext.Length;
                        int needWidth = _maxcontrolwidth;
                        do
                        {
                            substr = lefttext.Substring(0, subnum);
                            textsize = g.MeasureString(substr, font);
                            // Once the candidate reaches the end of the text, the remainder
                            // becomes the last line whatever its width, and lefttext is emptied so
                            // the outer loop ends.
                            if (subnum == lefttext.Length)
                            {
                                try
                                {
                                    _substring[RowNum] = substr;

                                    RowNum++;
                                    lefttext = lefttext.Remove(0, subnum);
                                }
                                catch
                                {
                                }
                                break;
                            }
                            else
                            {
                                //遍历，
                                if (textsize.Width < needWidth)
                                {
                                    // Still narrower than the limit, so one more character is
                                    // added and measured again; the loop stops at the first prefix
                                    // whose width reaches or passes the limit.
                                    subnum++;
                                    continue;
                                }
                                else
                                {
                                    break;
                                }
                            }
                        } while (true);
                        // After the tail has been stored lefttext is empty, so this continue
                        // leaves the while loop.
                        if (subnum == lefttext.Length || lefttext.Length == 0)
                        {
                            //不用切割了
                            continue;
                        }

                        // An exact fit keeps the whole measured prefix on this line.
                        if (textsize.Width == needWidth)
                        {
                            _substring[RowNum] = substr;
                            RowNum++;
                            lefttext = lefttext.Remove(0, subnum);
                        }
                        else
                        {
                            // The last character is returned to lefttext, so it begins the next
                            // line. A single character wider than the limit is kept as a line of
                            // its own.
                            lefttext = lefttext.Remove(0, Math.Max(subnum - 1, 1));
                            _substring[RowNum] = substr.Substring(0, Math.Max(substr.Length - 1, 1));
                            RowNum++;
                            pos = pos + subnum - 1;
                        }
                    }

                    // Trims the Length + 2 working array to the RowNum slots that were filled.
                    Substring = new string[RowNum];
                    for (int i = 0; i < RowNum; i++)
                    {
                        Substring[i] = _substring[i];
                    }
                }
            }
            catch { }
        }
    }
}
