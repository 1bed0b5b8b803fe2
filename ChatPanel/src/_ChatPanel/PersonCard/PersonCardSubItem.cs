/*
 * Models one entry inside a person-card section and turns its left title into display lines that
 * fit a given pixel width. GetSubString is the entry point: it picks GetSubString2 when the title
 * holds line breaks, either real or written as backslash-n, and GetSubString1 otherwise. Both
 * measure text with the supplied Graphics and font, grow each line one character at a time until
 * it reaches the width, and store the result in SubContent for drawing code to read. Bounds and
 * ClickRect are set by code in the same assembly, and RedrawSubItem repaints only Bounds on the
 * owning card.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
namespace _ChatPanel.PersonCard {
    public class PersonCardSubItem : IComparable {
        #region 属性
        public enum SubItemContentType {
            /// <summary>
            /// 分割线
            /// </summary>
            SplitLine = 0,
            /// <summary>
            /// 标题
            /// </summary>
            Title = 1,
            /// <summary>
            /// 添加好友消息
            /// </summary>
            FriendInstruction = 2,
            /// <summary>
            /// 公司名称（公司消息）
            /// </summary>
            CompanyNameInstruction = 3,
            /// <summary>
            /// 常规消息
            /// </summary>
            Normal = 4,
            /// <summary>
            ///网址
            /// </summary>
            WebSite = 5,
            /// <summary>
            ///备注
            /// </summary>
            BeiZhu = 6,
            /// <summary>
            /// 机器人介绍
            /// </summary>
            RobotIntroduce = 7
        }

        private int m_ListHeight;
        private String m_lefttitle;
        private String m_titlename;
        private int m_topmargin = 0;
        private Rectangle bounds;
        /// <summary>
        /// Defaults to Normal, though the constructor always overwrites it with its argument.
        /// </summary>
        private SubItemContentType m_subItemType = SubItemContentType.Normal;
        private PersonCardItem ownerListItem;
        private Rectangle m_ClickRect;
        /// <summary>
        /// Wrapped display lines of the left title; this stays null until GetSubString runs on a
        /// non-empty title.
        /// </summary>
        private string[] m_SubContent = null;
        /// <summary>
        /// 重新绘制
        /// </summary>
        private void RedrawSubItem() {
            // Needs both the owner section and its card, and does nothing without either; only the
            // Bounds area is invalidated rather than the whole card.
            if (ownerListItem != null && ownerListItem.OwnerPersonCard != null) {
                ownerListItem.OwnerPersonCard.Invalidate(bounds);
            }
        }
        #endregion
        #region 方法
        /// <summary>
        /// Bounds, ClickRect and the owner stay unset here, and SubContent stays null until
        /// GetSubString is called.
        /// </summary>
        public PersonCardSubItem(String lefttitle1, String titlename1, int m_ListHight1, int topmargin1, SubItemContentType subItemType1)
        {
            this.m_lefttitle = lefttitle1;
            this.m_titlename = titlename1;
            this.m_ListHeight = m_ListHight1;
            this.m_topmargin = topmargin1;
            this.SubItemType = subItemType1;
        }
        public int ListHeight
        {
            get { return this.m_ListHeight; }
            set { this.m_ListHeight = value; }
        }
        public string LeftTitle
        {
            get { return this.m_lefttitle; }
            set { this.m_lefttitle = value; }
        }
        public string TitleValue
        {
            get { return this.m_titlename; }
            set { this.m_titlename = value; }
        }

        public int Topmargin
        {
            get { return this.m_topmargin; }
            set { this.m_topmargin = value; }
        }
        public SubItemContentType SubItemType
        {
            get { return m_subItemType; }
            set { m_subItemType = value; }
        }
        /// <summary>
        /// Get the Bounds of the sub item.
        /// </summary>
        [Browsable(false)]
        public Rectangle Bounds
        {
            get { return bounds; }
            internal set { bounds = value; }
        }


        [Browsable(false)]
        public Rectangle ClickRect {
            get { return this.m_ClickRect; }
            internal set { this.m_ClickRect = value; }
        }
        /// <summary>
        /// Gets the list item that this sub item belong to.
        /// </summary>
        [Browsable(false)]
        public PersonCardItem OwnerListItem
        {
            get { return ownerListItem; }
            internal set { ownerListItem = value; }
        }
        /// <summary>
        /// Wraps a title that has no line breaks. A first guess at characters per line comes from
        /// the width of one CJK character: with maxtextwidth 300 and that character 12 wide, 300/12
        /// = 25, minus 10 gives 15. The lines array then gets content.Length / 15 + 2 slots, so 40
        /// characters give 4. The guess only sets the starting length, which is then widened one
        /// character at a time against the measured width.
        /// </summary>
        private void GetSubString1(Graphics g, string content, int maxtextwidth, Font font) {
            int returnCount = 0;
            string[] lines = null;
            try {
                // Null or empty content returns before the trim at the end, so SubContent keeps
                // whatever it held before.
                if (string.IsNullOrEmpty(content))
                    return;
                SizeF size = g.MeasureString(content, font);
                // Text that already fits becomes a single line and also returns before the trim
                // below.
                if (size.Width < maxtextwidth) {  //如果够长，说明不需要换行，直接返回
                    this.m_SubContent = new string[] { content };
                    return;
                }
                size = g.MeasureString("好", font);   //一个汉字的长度
                int MaxCountOneLine = Convert.ToInt32(maxtextwidth / size.Width) - 10;  //最大换行数
                // A narrow width or a wide font makes the guess zero or negative, and forcing it
                // to 1 keeps Substring and the loop valid.
                if (MaxCountOneLine <= 0) {
                    MaxCountOneLine = 1;
                }
                lines = new string[Convert.ToInt32(content.Length / MaxCountOneLine) + 2]; //把content每行写到lines数组
                int CompleteWidthCount = 0;
                string tempLine = string.Empty; //每行的临时变量
                returnCount = 0;
                string s = content;
                while (s.Length > 0) {
                    int lineCount = s.Length > MaxCountOneLine ? MaxCountOneLine : s.Length;  //判断要要写入是否已到最后行
                    bool lastLine = false;
                    // Grows the candidate until its measured width reaches maxtextwidth or it
                    // takes the rest of s; taking the rest of s makes it the last line whatever
                    // its width.
                    while (true) {
                        tempLine = s.Substring(0, lineCount);
                        size = g.MeasureString(tempLine, font);//计算该行所占的长度
                        if (lineCount == s.Length)
                        {
                            try {
                                if (returnCount >= lines.Length) {
                                    this.m_SubContent = lines;
                                }
                                lines[returnCount] = tempLine;
                                returnCount++;
                                s = s.Remove(0, lineCount);   //删除已写入串
                            } catch {
                            }
                            lastLine = true;
                            break;
                        } else if (size.Width >= maxtextwidth)  //如果刚好
                        {
                            break;
                        }
                        lineCount++;  //如果没有超出界限则多写入一个字符再判断
                    }
                    if (lastLine) {
                        continue;
                    }
                    // There are three outcomes once the width is reached: an exact fit keeps every
                    // character; more than 2.5 pixels over drops the last character, which stays
                    // in s to start the next line; 2.5 pixels or less over is tolerated and the
                    // whole candidate is kept.
                    if (size.Width == maxtextwidth)  //换行
                    {
                        lines[returnCount] = tempLine;
                        returnCount++;
                        s = s.Remove(0, lineCount);
                    } else if (size.Width - maxtextwidth > 2.5)  //如果一个字符超出了就回退一个字符并换行
                    {
                        s = s.Remove(0, lineCount - 1);
                        if (returnCount >= lines.Length) {
                            this.m_SubContent = lines;
                        }
                        lines[returnCount] = tempLine.Substring(0, tempLine.Length - 1);
                        returnCount++;
                        CompleteWidthCount = CompleteWidthCount + lineCount - 1;
                    } else  //如果只超出一点点直接换行
                    {
                        s = s.Remove(0, lineCount);
                        if (returnCount >= lines.Length) {
                            this.m_SubContent = lines;
                        }
                        lines[returnCount] = tempLine.Substring(0, tempLine.Length);
                        returnCount++;
                        CompleteWidthCount = CompleteWidthCount + lineCount;
                    }
                }
            } catch (Exception e) {
            }
            //调整数组大小，只保留写入行
            string[] newLines = new string[returnCount];
            // Exceptions in the loop are swallowed above, so only the returnCount lines written so
            // far are copied out and the unused slots are dropped.
            Array.Copy(lines, 0, newLines, 0, returnCount);
            this.m_SubContent = newLines;
        }
        public string[] SubContent { get { return m_SubContent; } set { m_SubContent = value; } }
        /// <summary>
        /// Wraps text that contains line breaks by handling each '\n'-separated segment on its own,
        /// so explicit breaks are preserved. Empty segments become empty strings to keep blank
        /// lines, and segments narrower than maxtextwidth pass through unchanged. Longer segments
        /// use the same grow-until-full search as GetSubString1, with the slot estimate based on
        /// the whole content's length.
        /// </summary>
        private void GetSubString2(Graphics g, string content, int maxtextwidth, Font font) {
            string[] contetns = content.Split('\n');
            string line = "";
            int returnCount = 0;
            List<string> subcontentlist = new List<string>();
            if(contetns==null)
            {
                return;
            }
            for (int i = 0; i < contetns.Length; i++)
            {
                line = contetns[i];
                SizeF linesize = new SizeF(0, 0);
                if (string.IsNullOrEmpty(line)) {
                    subcontentlist.Add("");
                    continue;
                }
                linesize = g.MeasureString(line, font);
                if (linesize.Width < maxtextwidth) {  //如果够长，说明不需要换行，直接返回
                    subcontentlist.Add(line);
                    continue;
                }
                linesize = g.MeasureString("好", font);   //一个汉字的长度
                int MaxCountOneLine = Convert.ToInt32(maxtextwidth / linesize.Width) - 10;  //最大换行数
                if (MaxCountOneLine <= 0) {
                    MaxCountOneLine = 1;
                }
                string[] lines = new string[Convert.ToInt32(content.Length / MaxCountOneLine) + 2]; //把content每行写到lines数组
                int CompleteWidthCount = 0;
                string tempLine = string.Empty; //每行的临时变量
                returnCount = 0;
                string s = line;
                while (s.Length > 0) {
                    int lineCount = s.Length > MaxCountOneLine ? MaxCountOneLine : s.Length;  //判断要要写入是否已到最后行
                    bool lastLine = false;
                    while (true) {
                        tempLine = s.Substring(0, lineCount);
                        linesize = g.MeasureString(tempLine, font);//计算该行所占的长度
                        if (lineCount == s.Length)
                        {
                            lines[returnCount] = tempLine;
                            returnCount++;
                            s = s.Remove(0, lineCount);   //删除已写入串
                            lastLine = true;
                            break;
                        }
                        if (linesize.Width >= maxtextwidth)  //如果刚好
                        {
                            break;
                        }
                        lineCount++;  //如果没有超出界限则多写入一个字符再判断
                    }
                    if (lastLine)
                    {
                        continue;
                    }
                    if (linesize.Width == maxtextwidth)  //换行
                    {
                        lines[returnCount] = tempLine;
                        returnCount++;
                        s = s.Remove(0, lineCount);
                    } else //如果一个字符超出了就回退一个字符并换行
                    {
                        // Unlike GetSubString1, any overshoot drops the last character, but a
                        // single-character line is kept so each pass removes at least one
                        // character from s.
                        int keepCount = lineCount > 1 ? lineCount - 1 : lineCount;
                        s = s.Remove(0, keepCount);
                        if (returnCount >= lines.Length)
                        {
                            this.m_SubContent = lines;
                        }
                        lines[returnCount] = tempLine.Substring(0, keepCount);
                        returnCount++;
                        CompleteWidthCount = CompleteWidthCount + keepCount;
                    }
                }

                // Copies only the filled slots, because the array is larger than needed and
                // unwritten entries are null.
                for (int j = 0; j < lines.Length; j++)
                {
                    if (!string.IsNullOrEmpty(lines[j]))
                    {
                        subcontentlist.Add(lines[j]);
                    }
                }
            }
            returnCount = subcontentlist.Count;
            // Replaces SubContent with one flat list of display lines across all segments, blank
            // lines included.
            m_SubContent = subcontentlist.ToArray();
        }
        /// <summary>
        /// Wraps LeftTitle, not TitleValue, to _maxcontrolwidth. For example, "a\nb" typed as a
        /// backslash followed by n is turned into a real newline and then split into "a" and "b". A
        /// null or empty title leaves SubContent as it was.
        /// </summary>
        public void GetSubString(Graphics g,int _maxcontrolwidth, Font font)
        {
            if (!string.IsNullOrEmpty(m_lefttitle))
            {
                if (m_lefttitle.Contains("\n"))
                {
                    GetSubString2(g, m_lefttitle, _maxcontrolwidth, font);
                }
                else if (m_lefttitle.Contains("\\n"))
                {
                    // Rewrites the stored title itself, so LeftTitle returns the converted text
                    // afterward and a later call takes the real-newline branch.
                    m_lefttitle = m_lefttitle.Replace(@"\n", "\n");
                    GetSubString2(g, m_lefttitle, _maxcontrolwidth, font);
                }
                else
                {
                    GetSubString1(g, m_lefttitle, _maxcontrolwidth, font);
                }
            }
        }
        #region IComparable 成员
        /// <summary>
        /// Returns 1 for any PersonCardSubItem argument, so no two entries ever compare as equal;
        /// any other argument throws NotImplementedException.
        /// </summary>
        int IComparable.CompareTo(object obj) {
            if (!(obj is PersonCardSubItem)) {
                throw new NotImplementedException("obj is not ChatListSubItem");
            }
            return 1;
        }
        #endregion
    }
    #endregion
}
