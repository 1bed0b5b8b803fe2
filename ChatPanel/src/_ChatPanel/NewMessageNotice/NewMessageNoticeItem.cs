/*
 * Paints the body of a notice item inside item.TextRect. Approval and comment notices are drawn as
 * cards from a semicolon-separated MessageContent. Plain text is drawn from the wrapped rows in
 * item.SubContent, one character at a time, with mention coloring and a selection highlight.
 * DrawText calls GetTextAtItemLocation on every paint, and that method calls GetTextLocation
 * repeatedly to rebuild item.AtItemLocation, which maps each name to a row and then to a list of
 * single-entry {startColumn: endColumn} maps. IsTextAtItem and the AtMySelf background read that
 * table, and DrawText also returns the selected text through selectedtext1.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;

namespace _ChatPanel.NewMessageNotice
{
    public partial class NewMessageNotice : Control
    {
        /// <summary>
        /// Draws an approval or comment card inside item.TextRect; rectItem is not read. The header
        /// is drawn for every item, and the body only when MessageContent splits on ';' into at
        /// least four fields, e.g. "A;B;C;D". Approval types read field 0 as the subject, 1 as the
        /// application time, 2 as the office title and 3 as the status. The comment type reads 2 as
        /// the office title and 3 as the comment text.
        /// </summary>
        private void DrawExamAnd(Graphics g, MessageNoticeItem item, Rectangle rectItem)
        {
            StringFormat DrawFormat = new StringFormat();
            DrawFormat.Alignment = StringAlignment.Near;
            // The hint is set on the shared Graphics, so it stays in effect for whatever is drawn
            // with g after this call.
            g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            //绘制审批
            int x = item.TextRect.Location.X + ContentBorderMargin;
            // The content starts ContentBorderMargin in from the left edge of TextRect and
            // ExamTopMargin down from its top.
            int y = item.TextRect.Location.Y + ExamTopMargin;

            // One brush serves the whole card, and its Color is reassigned between steps, so each
            // drawing call uses whatever color was set last.
            SolidBrush sbfont = new SolidBrush(Color.Black);

            g.DrawString("审批", FontContent, sbfont, x, y, DrawFormat);
            //审批绘制完成
            y = y + Convert.ToInt32(g.MeasureString("审批", FontContent).Height) + ExamMiddleMargin;
            // Both types share this branch and differ only in the "(已阅)" suffix added to the
            // status further down.
            if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.ExamineAndApprove || item.ContentType == MessageNoticeItem.SendOrReceiveContentType.ExamineAndHaveRead)
            {
                string[] strsubattributes = item.MessageContent.Split(';');
                // With fewer than four fields nothing below the header is drawn.
                if (strsubattributes.Length > 3)
                {
                    string firsttitle = strsubattributes[2];
                    string themetitle = strsubattributes[0];
                    string status = strsubattributes[3];
                    string applytime = strsubattributes[1];
                    //绘制办公室
                    if (item.OfficeSubTitle.Length == 1)//只有一个标题
                    {
                        // With one subtitle, the office text comes from field 2 rather than
                        // OfficeSubTitle[0], and y is not advanced here. Any other length draws no
                        // office line, yet y still advances below.
                        g.DrawString(firsttitle, FontContent, sbfont, x, y, DrawFormat);
                    }
                    else if (item.OfficeSubTitle.Length == 2)//存在两个标题
                    {
                        g.DrawString(item.OfficeSubTitle[0], FontContent, sbfont, x, y, DrawFormat);
                        // The second office line is offset by the measured height of firsttitle
                        // plus TitleMiddleMargin.
                        y = y + Convert.ToInt32(g.MeasureString(firsttitle, FontContent).Height) + TitleMiddleMargin;
                        g.DrawString(item.OfficeSubTitle[1], FontContent, sbfont, x, y, DrawFormat);
                    }

                    //绘制审批事项
                    sbfont.Color = Color.FromArgb(Convert.ToInt32("a6", 16), Convert.ToInt32("a6", 16), Convert.ToInt32("a6", 16));
                    // After the office lines, y always advances by firsttitle's height plus
                    // Examthememargin. The subject is drawn in the color set just above, built
                    // from the same hex string parsed for each channel.
                    y = y + Convert.ToInt32(g.MeasureString(firsttitle, FontContent).Height) + Examthememargin;
                    g.DrawString(themetitle, FontContent, sbfont, x, y, DrawFormat);

                    //绘制审批时间
                    y = y + Convert.ToInt32(g.MeasureString(themetitle, FontContent).Height) + ExamMiddleMargin;
                    // The label's measured width moves x so that the time starts right after the
                    // label. The brush then switches back to black for the value.
                    g.DrawString("申请时间:", FontContent, sbfont, x, y, DrawFormat);
                    int widthxy = Convert.ToInt32(g.MeasureString("申请时间:", FontContent).Width);
                    sbfont.Color = Color.Black;
                    x = x + widthxy;
                    //绘制时间
                    try
                    {
                        // A time that Convert.ToDateTime can parse under the current culture is
                        // redrawn as yyyy-MM-dd HH:mm:ss. Any parse failure lands in the catch,
                        // which draws the raw field text instead.
                        string langstimeok = Convert.ToDateTime(applytime).ToString("yyyy-MM-dd HH:mm:ss");
                        g.DrawString(langstimeok, FontContent, sbfont, x, y, DrawFormat);
                    }
                    catch
                    {
                        g.DrawString(applytime, FontContent, sbfont, x, y, DrawFormat);
                    }
                    //绘制状态块
                    Rectangle rectstate = new Rectangle(item.TextRect.X, item.TextRect.Location.Y + item.TextRect.Height - ExamApproveStateOneHeight, item.TextRect.Width, ExamApproveStateOneHeight);


                    // The status strip spans the full TextRect width, sits at its bottom and is
                    // ExamApproveStateOneHeight tall. It is handed to DrawLinkBackColor with
                    // _receivedmessageBoxcol before the status text is drawn, so the text lands on
                    // top of it.
                    Color donghuai = _receivedmessageBoxcol;

                    DrawLinkBackColor(g, rectstate, donghuai, false);

                    // The suffix is appended before measuring, so the centering below accounts for
                    // the longer text.
                    if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.ExamineAndHaveRead && status == "待审批")
                    {
                        status += "(已阅)";
                    }


                    // Centers the status in the strip. Example: TextRect.X 10, width 200, status
                    // 60 wide gives x = 10 + 140/2 = 80. A strip 30 tall with text 18 tall puts y
                    // at the strip top + 6.
                    x = item.TextRect.Location.X + (item.TextRect.Width - Convert.ToInt32(g.MeasureString(status, FontContent).Width)) / 2;
                    y = item.TextRect.Location.Y + item.TextRect.Height - ExamApproveStateOneHeight + (ExamApproveStateOneHeight - Convert.ToInt32(g.MeasureString(status, FontContent).Height)) / 2;
                    sbfont.Color = Color.FromArgb(Convert.ToInt32("16", 16), Convert.ToInt32("c3", 16), Convert.ToInt32("95", 16));
                    // The status is measured with FontContent but drawn with ExamApproveStateFont,
                    // in a color built from three hex strings.
                    g.DrawString(status, ExamApproveStateFont, sbfont, x, y, DrawFormat);
                }
            }
            // This is a separate if rather than an else. Because the approval branch is not
            // entered for this type, x and y still hold the position just below the header.
            if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.AuditCommentOrConcerd)
            {
                string[] strsubattributes = item.MessageContent.Split(';');
                // Needs four fields as well. Fields 0 and 1 are not read here.
                if (strsubattributes.Length > 3)
                {
                    string firsttitle = strsubattributes[2];
                    string content = strsubattributes[3];
                    //绘制办公室
                    if (item.OfficeSubTitle.Length == 1)//只有一个标题
                    {
                        // Uses the same office-line rules as the approval branch.
                        g.DrawString(firsttitle, FontContent, sbfont, x, y, DrawFormat);
                    }
                    else if (item.OfficeSubTitle.Length == 2)//存在两个标题
                    {
                        g.DrawString(item.OfficeSubTitle[0], FontContent, sbfont, x, y, DrawFormat);
                        y = y + Convert.ToInt32(g.MeasureString(firsttitle, FontContent).Height) + TitleMiddleMargin;
                        g.DrawString(item.OfficeSubTitle[1], FontContent, sbfont, x, y, DrawFormat);
                    }

                    //绘制评论内容
                    if (!string.IsNullOrEmpty(content))
                    {
                        // Skipped when the comment is empty, so then nothing is drawn below the
                        // office lines.
                        sbfont.Color = Color.FromArgb(Convert.ToInt32("a6", 16), Convert.ToInt32("a6", 16), Convert.ToInt32("a6", 16));
                        y = y + Convert.ToInt32(g.MeasureString(firsttitle, FontContent).Height) + Examthememargin;
                        // The label is drawn first, and x moves past its width so the comment text
                        // follows on the same line.
                        g.DrawString("评论内容:", FontContent, sbfont, x, y, DrawFormat);
                        int widthxy = Convert.ToInt32(g.MeasureString("评论内容:", FontContent).Width);
                        sbfont.Color = Color.Black;
                        x = x + widthxy;
                        string str = "评论内容:" + content;
                        // The fixed width 246, minus the border margin on both sides, bounds the
                        // label plus the comment. When that is too wide, the loop finds the first
                        // prefix whose text plus "..." overflows the room right of the label, and
                        // keeps one character fewer. Example: "abcdef" where "abc..." is the first
                        // to overflow gives "ab...". If "a..." already overflows the result is
                        // just "...", and if no prefix up to Length-1 overflows, the text stays
                        // whole.
                        if (g.MeasureString(str, FontContent).Width > 246 - ContentBorderMargin * 2)
                        {
                            string ctr = "...";
                            for (int i = 1; i < content.Length; i++)
                            {
                                string strbefore = content.Substring(0, i) + ctr;
                                if (g.MeasureString(strbefore, FontContent).Width > 246 - ContentBorderMargin * 2 - widthxy)
                                {
                                    content = content.Substring(0, i - 1) + ctr;
                                    break;
                                }
                            }
                        }
                        // Draws a single line with no wrapping; any overflow has already been cut
                        // by the loop above.
                        g.DrawString(content, FontContent, sbfont, x, y, DrawFormat);
                    }
                }
            }
        }
        /// <summary>
        /// Decides whether character xx at row i, column j belongs to a mention by rebuilding text
        /// from the nearest '@' at or before it, reaching back over earlier rows when needed. That
        /// candidate must be part of some AtItem name and, once extended forward, must contain a
        /// whole name. The result comes back through atitem. It is false when AtItem is null or
        /// empty, when no '@' precedes the character, or when any exception occurs.
        /// </summary>
        private void IsAtItem(string xx, MessageNoticeItem item, int i, int j, ref bool atitem)
        {
            try
            {
                atitem = false;
                bool flag = false;
                string substr = "";
                if (!string.IsNullOrEmpty(xx) && item.AtItem != null && item.AtItem.Count > 0)
                {
                    // A lone "@" is itself the start of the candidate, so the row text is not
                    // examined.
                    if (xx == "@")
                    {
                        flag = true;
                        substr = xx;
                    }
                    else
                    {
                        // Example: row "hi @To", j = 5, xx "o" builds "hi @To". The last '@' is at
                        // index 3, so the candidate becomes "@To".
                        string str = item.SubContent[i].Substring(0, j) + xx;
                        substr = str;
                        if (str.Contains("@"))
                        {
                            int index = str.LastIndexOf("@");
                            substr = str.Substring(index, str.Length - index);
                            flag = true;
                        }
                        else
                        {
                            // With no '@' so far on this row, whole earlier rows are prepended
                            // walking upward until a row with '@' supplies the start. If no row
                            // has one, flag stays false and the result is false.
                            for (int line = i - 1; line >= 0; line--)
                            {
                                if (item.SubContent[line].Contains("@"))
                                {
                                    int before = item.SubContent[line].LastIndexOf('@');
                                    substr = item.SubContent[line].Substring(before, item.SubContent[line].Length - before) + substr;
                                    flag = true;
                                    break;
                                }
                                else
                                {
                                    substr = item.SubContent[line] + substr;
                                }
                            }
                        }
                    }
                    // First test is a prefix test: some name must contain the candidate, e.g.
                    // "@To" inside "@Tom". The rest of row i after column j is then appended, and
                    // the test flips so the candidate must contain a whole name. Example: row "hi
                    // @Tom ok", j = 5 gives "@To" + "m ok" = "@Tom ok", which contains "@Tom".
                    if (flag && !string.IsNullOrEmpty(item.AtItem.Where(mention => mention.Contains(substr)).FirstOrDefault()))
                    {
                        if (j + 1 < item.SubContent[i].Length)
                        {
                            substr = substr + item.SubContent[i].Substring(j + 1);
                        }
                        if (!string.IsNullOrEmpty(item.AtItem.Where(mention => substr.Contains(mention)).FirstOrDefault()))
                        {
                            atitem = true;
                        }
                        else
                        {
                            // For a name wrapped onto later rows, following rows are appended one
                            // at a time until some name is contained. If none ever is, atitem
                            // stays false.
                            for (int line = i + 1; line < item.SubContent.Length; line++)
                            {
                                substr = substr + item.SubContent[line];
                                if (!string.IsNullOrEmpty(item.AtItem.Where(mention => substr.Contains(mention)).FirstOrDefault()))
                                {
                                    atitem = true;
                                    break;
                                }
                            }
                        }
                    }



                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Answers from the precomputed AtItemLocation table instead of rescanning text. It is true
        /// when the column lies within any stored span on that row, under any name, with both
        /// bounds inclusive. Example: span {2:5} on row 0 gives true for columns 2 to 5 and false
        /// for column 6. A null or empty table gives false.
        /// </summary>
        private void IsTextAtItem(MessageNoticeItem item, int rowindex, int columnindex, ref bool atitem)
        {
            atitem = false;
            if (item.AtItemLocation != null && item.AtItemLocation.Count > 0)
            {
                foreach (string t in item.AtItemLocation.Keys)
                {
                    foreach (int xx in item.AtItemLocation[t].Keys)
                    {
                        if (xx == rowindex)
                        {
                            for (int i = 0; i < item.AtItemLocation[t][xx].Count; i++)
                            {
                                // Each span map holds one start→end pair, so Last() reads that
                                // pair.
                                int startcolumnindex = item.AtItemLocation[t][xx][i].Last().Key;
                                int endcolumnindex = item.AtItemLocation[t][xx][i].Last().Value;
                                if (columnindex >= startcolumnindex && columnindex <= endcolumnindex)
                                {
                                    atitem = true;
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Finds the first occurrence of atname at or after (startrowindex, startcolumnindex),
        /// joining the SubContent rows so a name wrapped across rows is found. On success pos is
        /// replaced by one single-entry {startColumn: endColumn} map per covered row, both columns
        /// inclusive, and true is returned. It returns false when the start is out of range, the
        /// name is absent, or an exception occurs.
        /// </summary>
        private bool GetTextLocation(MessageNoticeItem item, string atname, int startrowindex, int startcolumnindex, ref Dictionary<int, List<Dictionary<int, int>>> pos)
        {
            try
            {
                if (startrowindex >= item.SubContent.Length)
                {
                    return false;
                }
                // An empty start row also fails this check, so a search that would begin on an
                // empty row returns false even if later rows hold the name. On these two early
                // returns pos is left as passed in, while later failures leave it reset.
                if (startcolumnindex >= item.SubContent[startrowindex].Length)
                {
                    return false;
                }
                pos = new Dictionary<int, List<Dictionary<int, int>>>();
                string firstjprowtext = item.SubContent[startrowindex].Substring(startcolumnindex);
                string substr = firstjprowtext;
                //计算所有文本
                for (int line = startrowindex + 1; line < item.SubContent.Length; line++)
                {
                    // Offsets into the joined text count from startcolumnindex of the first row,
                    // which is why startcolumnindex is added back below.
                    substr = substr + item.SubContent[line];
                }
                if (!substr.Contains(atname))
                {
                    return false;
                }
                int indexatname = substr.IndexOf(atname);
                // The name starts inside the first row's piece.
                if (firstjprowtext.Length > indexatname)//如果atname起始于第一行字符串内
                {
                    Dictionary<int, int> poslist = new Dictionary<int, int>();
                    if (firstjprowtext.Contains(atname))
                    {
                        // Example: row "ab@Tom xy", start column 0, atname "@Tom" gives index 2
                        // and span {2:5}.
                        poslist.Add(indexatname + startcolumnindex, indexatname + atname.Length - 1 + startcolumnindex);
                        if (!pos.ContainsKey(startrowindex))
                        {
                            pos.Add(startrowindex, new List<Dictionary<int, int>>());
                        }
                        pos[startrowindex].Add(poslist);
                    }
                    else
                    {
                        // The name runs past the end of the first row, so the first span ends at
                        // that row's last column. Following rows are then consumed until the name
                        // completes.
                        poslist.Add(indexatname + startcolumnindex, item.SubContent[startrowindex].Length - 1);
                        if (!pos.ContainsKey(startrowindex))
                        {
                            pos.Add(startrowindex, new List<Dictionary<int, int>>());
                        }
                        pos[startrowindex].Add(poslist);
                        substr = firstjprowtext.Substring(indexatname);
                        for (int line = startrowindex + 1; line < item.SubContent.Length; line++)
                        {
                            if ((substr + item.SubContent[line]).Contains(atname))
                            {
                                poslist = new Dictionary<int, int>();
                                // The end column is the name length minus the characters already
                                // covered, minus one. Example: rows "hi @To" and "m ok" give row 0
                                // {3:5}, substr "@To", and row 1 {0:0} since 4 - 3 - 1 = 0.
                                poslist.Add(0, atname.Length - substr.Length - 1);
                                if (!pos.ContainsKey(line))
                                {
                                    pos.Add(line, new List<Dictionary<int, int>>());
                                }
                                pos[line].Add(poslist);
                                break;
                            }
                            else
                            {
                                // A middle row that lies wholly inside the name is covered
                                // completely and added to substr.
                                poslist = new Dictionary<int, int>();
                                poslist.Add(0, item.SubContent[line].Length - 1);
                                if (!pos.ContainsKey(line))
                                {
                                    pos.Add(line, new List<Dictionary<int, int>>());
                                }
                                pos[line].Add(poslist);
                                substr = substr + item.SubContent[line];
                            }
                        }
                    }
                }
                else
                {
                    // The name starts on a later row. textBefore holds the text joined so far,
                    // so indexatname - textBefore.Length is the start column within the row where
                    // the name begins.
                    string textBefore = firstjprowtext;
                    // contain becomes true on the row where the name starts; every later row's
                    // span then starts at column 0.
                    bool contain = false;
                    string textThroughRow = firstjprowtext;
                    for (int line = startrowindex + 1; line < item.SubContent.Length; line++)
                    {
                        textThroughRow = textBefore + item.SubContent[line];
                        Dictionary<int, int> poslist;
                        if (!contain)
                        {
                            int startcharindex = 0;
                            int endcharindex = 0;
                            // Example: rows "abc" and "d@Tom" from (0,0) give index 4. On row 1,
                            // "abcd@Tom" is longer than 4, so start = 4 - 3 = 1 and end = 4 + 4 -
                            // 3 - 1 = 4, giving {1:4}.
                            if (textThroughRow.Length > indexatname)
                            {
                                contain = true;
                                startcharindex = indexatname - textBefore.Length;
                                poslist = new Dictionary<int, int>();
                                if (textThroughRow.Contains(atname))
                                {
                                    // The text here begins at the same point as substr, so IndexOf
                                    // returns the same first occurrence as indexatname.
                                    endcharindex = textThroughRow.IndexOf(atname) + atname.Length - textBefore.Length - 1;
                                    poslist.Add(startcharindex, endcharindex);
                                    if (!pos.ContainsKey(line))
                                    {
                                        pos.Add(line, new List<Dictionary<int, int>>());
                                    }
                                    pos[line].Add(poslist);
                                    break;
                                }
                                else
                                {
                                    // The name continues past this row, so the span runs to the
                                    // row's last column.
                                    endcharindex = item.SubContent[line].Length - 1;
                                    poslist.Add(startcharindex, endcharindex);
                                    if (!pos.ContainsKey(line))
                                    {
                                        pos.Add(line, new List<Dictionary<int, int>>());
                                    }
                                    pos[line].Add(poslist);

                                }
                            }
                            // textBefore must grow only after the current row has been checked,
                            // because the column arithmetic above subtracts the text that comes
                            // before that row.
                            textBefore = textBefore + item.SubContent[line];
                        }
                        else
                        {
                            // A continuation row starts at column 0 and ends either where the name
                            // completes or at the row's end.
                            int startcharindex = 0;
                            if (textThroughRow.Contains(atname))
                            {
                                poslist = new Dictionary<int, int>();
                                int endcharindex = textThroughRow.IndexOf(atname) + atname.Length - textBefore.Length - 1;
                                poslist.Add(startcharindex, endcharindex);
                                if (!pos.ContainsKey(line))
                                {
                                    pos.Add(line, new List<Dictionary<int, int>>());
                                }
                                pos[line].Add(poslist);
                                break;
                            }
                            else
                            {
                                poslist = new Dictionary<int, int>();
                                int endcharindex = item.SubContent[line].Length - 1;
                                poslist.Add(startcharindex, endcharindex);
                                if (!pos.ContainsKey(line))
                                {
                                    pos.Add(line, new List<Dictionary<int, int>>());
                                }
                                pos[line].Add(poslist);
                                textBefore = textBefore + item.SubContent[line];
                            }
                        }
                    }
                }
                return true;
            }
            catch
            {
                // Any exception, such as a negative Substring length, reports no match.
                return false;
            }
        }
        /// <summary>
        /// Rebuilds item.AtItemLocation by collecting, for each AtItem name, every non-overlapping
        /// occurrence in SubContent, stored under that name and row. If AtItem is null or empty the
        /// table is left exactly as it was. An exception ends the work silently and keeps the spans
        /// found so far.
        /// </summary>
        private void GetTextAtItemLocation(MessageNoticeItem item)
        {
            try
            {
                if (item.AtItem != null && item.AtItem.Count > 0)
                {
                    if (item.AtItemLocation == null)
                    {
                        item.AtItemLocation = new Dictionary<string, Dictionary<int, List<Dictionary<int, int>>>>();
                    }
                    else
                    {
                        // DrawText calls this on every paint, so clearing prevents spans from
                        // piling up across repaints.
                        item.AtItemLocation.Clear();
                    }
                    for (int i = 0; i < item.AtItem.Count; i++)
                    {
                        string atname = item.AtItem[i];
                        string searchatname = item.AtItem[i];


                        int startcolumnindex = 0;
                        int startrowindex = 0;

                        Dictionary<int, List<Dictionary<int, int>>> pos = new Dictionary<int, List<Dictionary<int, int>>>();
                        bool flag = GetTextLocation(item, searchatname, startrowindex, startcolumnindex, ref pos);
                        if (flag)
                        {
                            // The next search starts right after the match, using the end column
                            // of the last span of the last row entry in pos. If that column is the
                            // row's last character, the search moves to the next row at column 0;
                            // otherwise it stays on the same row at column + 1. Example: row "@Tom
                            // @Tom" first gives {0:3}, then the search from column 4 finds {5:8}.
                            int jprowindex = pos.Last().Key;
                            var jprow = pos.Last().Value;
                            int columnindex = jprow[jprow.Count - 1].Last().Value;
                            if (columnindex == item.SubContent[jprowindex].Length - 1)
                            {
                                startrowindex = jprowindex + 1;
                                startcolumnindex = 0;
                            }
                            else
                            {
                                startrowindex = jprowindex;
                                startcolumnindex = columnindex + 1;
                            }
                            // Each pass stores the result of the previous successful search before
                            // trying the next, so the failing call's pos is never stored. A name
                            // listed twice in AtItem adds its spans twice under the same key.
                            do
                            {
                                if (!item.AtItemLocation.ContainsKey(atname))
                                {
                                    item.AtItemLocation.Add(atname, new Dictionary<int, List<Dictionary<int, int>>>());
                                }
                                foreach (int key in pos.Keys)
                                {
                                    if (!item.AtItemLocation[atname].ContainsKey(key))
                                    {
                                        item.AtItemLocation[atname].Add(key, new List<Dictionary<int, int>>());
                                    }
                                    for (int k = 0; k < pos[key].Count; k++)
                                    {
                                        item.AtItemLocation[atname][key].Add(pos[key][k]);
                                    }
                                }
                                // A match ending at the last character of the final row sets
                                // startrowindex to the row count, so this call returns false and
                                // the loop ends.
                                flag = GetTextLocation(item, searchatname, startrowindex, startcolumnindex, ref pos);
                                if (flag)
                                {
                                    jprowindex = pos.Last().Key;
                                    jprow = pos.Last().Value;
                                    columnindex = jprow[jprow.Count - 1].Last().Value;
                                    if (columnindex == item.SubContent[jprowindex].Length - 1)
                                    {
                                        startrowindex = jprowindex + 1;
                                        startcolumnindex = 0;
                                    }
                                    else
                                    {
                                        startrowindex = jprowindex;
                                        startcolumnindex = columnindex + 1;
                                    }
                                }
                            }
                            while (flag);
                        }

                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Draws each non-empty SubContent row character by character at its own computed x, in
        /// this order: the AtMySelf background, then the selection fill, then the glyphs. Mentions
        /// are drawn in ColorFirstTitle. The selected text is built row by row into selectedtext1;
        /// rectItem is not read.
        /// </summary>
        private void DrawText(Graphics g, MessageNoticeItem item, Rectangle rectItem, ref string selectedtext1)
        {
            GetTextAtItemLocation(item);
            // The default text brush uses one hex string for all three channels. Alarm and notice
            // types replace it below.
            SolidBrush sbfont = new SolidBrush(Color.FromArgb(Convert.ToInt32("0c", 16), Convert.ToInt32("0c", 16), Convert.ToInt32("0c", 16)));
            Color textcolor = Color.Black;
            Font FontContent = this.FontContent;
            PointF pf = new PointF(item.TextRect.Location.X, item.TextRect.Location.Y);
            // Each listed type offsets the text origin. Any other type draws from the TextRect
            // origin without an offset.
            if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.ViewOutUrl)
            {
                pf.Y = pf.Y + 8;
                pf.X = pf.X + ContentMargin;
            }
            else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.NormalText || item.ContentType == MessageNoticeItem.SendOrReceiveContentType.GroupAnnouncementText)
            {
                pf.Y = pf.Y + 8;
                pf.X = pf.X + ContentMargin;
            }
            else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.ModuleAlarm || item.ContentType == MessageNoticeItem.SendOrReceiveContentType.MessageNotice)
            {
                pf.Y = pf.Y + 10;
                pf.X = pf.X + ContentMargin;
                sbfont.Color = ColorFontNoticeAndAlarm;
                textcolor = ColorFontNoticeAndAlarm;
                if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.MessageNotice)
                {
                    // Only this local shadows the FontContent property, and only for this call.
                    FontContent = TimeFont;
                }
            }
            // Reset on every call, so selectedtext1 holds only the selection of the current paint.
            selectedtext1 = "";


            StringFormat DrawFormat = new StringFormat();
            DrawFormat.Alignment = StringAlignment.Near;
            for (int line = 0; line < item.SubContent.Length; line++)
            {
                if (!string.IsNullOrEmpty(item.SubContent[line]))
                {
                    float xpos = pf.X;
                    // letterpos[k] is the left x of character k, found by adding each previous
                    // character's measured width. A quarter of the measured height is taken back
                    // for characters 5 or more wide. Example: 20 wide and 16 tall advances 16,
                    // while 4 wide advances 4.
                    float[] letterpos = new float[item.SubContent[line].Length];
                    letterpos[0] = xpos;
                    // Rows sit OneRowHeight apart by index, so empty rows still keep their slot.
                    int ypos = Convert.ToInt32(pf.Y) + line * OneRowHeight;
                    for (int i = 1; i < item.SubContent[line].Length; i++)
                    {
                        string substr = item.SubContent[line].Substring(i - 1, 1);
                        SizeF size = g.MeasureString(substr, FontContent);
                        if (size.Width < 5)
                        {
                            xpos += size.Width;
                        }
                        else
                        {
                            xpos += size.Width;
                            xpos -= size.Height * 1f / 4;
                        }
                        letterpos[i] = xpos;
                    }

                    // Only spans stored under AtMySelf get a background, drawn before the text so
                    // the glyphs stay on top. Every stored name gets colored text further down.
                    if (!string.IsNullOrEmpty(item.AtMySelf) && item.AtItemLocation.ContainsKey(item.AtMySelf))
                    {
                        if (item.AtItemLocation[item.AtMySelf].ContainsKey(line))
                        {
                            //一行里面可能出现多个标签，如：@撒地在收到@是@撒打算的啊
                            //第一@撒地row=0，column=0-1
                            //第二@撒打算row=0，column=12-16
                            var poslist = item.AtItemLocation[item.AtMySelf][line];
                            for (int j = 0; j < poslist.Count; j++)
                            {
                                // The background runs from the left of the start character to the
                                // right edge of the end character, which is letterpos[end] plus
                                // that character's measured width.
                                int startindex = poslist[j].Last().Key;
                                int endindex = poslist[j].Last().Value;
                                float endpos = letterpos[endindex];
                                if (endindex < item.SubContent[line].Length)
                                {
                                    endpos = endpos + g.MeasureString(item.SubContent[line][endindex] + "", FontContent).Width;
                                }
                                else
                                {
                                    string strend = item.SubContent[line][item.SubContent[line].Length - 1] + "";
                                    float widthend = g.MeasureString(strend, FontContent).Width;
                                    endpos = endpos + widthend;
                                }
                                RectangleF rectbackatme = new RectangleF(letterpos[startindex], ypos, endpos - letterpos[startindex], OneRowHeight);
                                // sbfont is replaced by the fill brush; the glyphs below use fresh
                                // brushes, so this does not recolor them.
                                sbfont = new SolidBrush(ColorFillAt);
                                g.FillRectangle(sbfont, rectbackatme);
                            }
                        }
                    }



                    PointF selectsatrtpnt = item.SelectStartPos;
                    PointF selectendpnt = item.SelectEndPos;
                    // A selection is drawn only for the item equal to textsleectitem, and only
                    // when start and end X differ by at least 5. A drag that keeps X within 5
                    // pixels highlights no text row.
                    if (Math.Abs(selectsatrtpnt.X - selectendpnt.X) >= 5 && item.Equals(textsleectitem))
                    {

                        bool areaend = false;
                        RectangleF rectangleF = new RectangleF();
                        string selectedtext = "";

                        // GetSelectRegin fills areaend, the rectangle and this row's selected
                        // text. They are used only when areaend is true and the rectangle is wider
                        // than 5.
                        GetSelectRegin(item, g, item.SubContent[line], letterpos, selectsatrtpnt, selectendpnt, ref areaend, ref rectangleF, ypos, ref selectedtext);
                        if (areaend)
                        {
                            if (rectangleF.Width > 5)//选中区域太小就不绘制选择块
                            {
                                SolidBrush sbselect = new SolidBrush(TextSelect);
                                g.FillRectangle(sbselect, rectangleF);
                                selectedtext1 += selectedtext;
                                // A row narrower than TextRect is taken to end at a real line
                                // break, so "\n" is appended unless it is the last row. Rows that
                                // fill the width are joined with no break.
                                if (g.MeasureString(item.SubContent[line], FontContent).Width < item.TextRect.Width && line != item.SubContent.Length - 1)//没有填满一行，换行
                                {
                                    selectedtext1 += "\n";
                                }
                            }
                        }
                    }

                    // Each character is drawn at letterpos[k], in ColorFirstTitle when
                    // IsTextAtItem places it inside any stored span and in textcolor otherwise.
                    for (int k = 0; k < item.SubContent[line].Length; k++)
                    {
                        string str = item.SubContent[line].Substring(k, 1);
                        Color fontcolor = textcolor;
                        bool atitem = false;
                        IsTextAtItem(item, line, k, ref atitem);
                        if (atitem)
                        {
                            fontcolor = ColorFirstTitle;
                        }
                        g.DrawString(str, FontContent, new SolidBrush(fontcolor), letterpos[k], ypos, DrawFormat);
                    }
                }
                else
                {
                    //绘制选择块
                    if (item.Equals(textsleectitem))
                    {
                        // An empty row counts as selected when its top y lies strictly between the
                        // start and end Y, whichever way the drag went.
                        float selectsatrtpnt = item.SelectStartPos.Y;
                        float selectendpnt = item.SelectEndPos.Y;
                        int ypos = item.TextRect.Y + line * OneRowHeight;
                        if ((ypos < selectendpnt && ypos > selectsatrtpnt) || (ypos < selectsatrtpnt && ypos > selectendpnt))
                        {
                            if (line != textsleectitem.SubContent.Length - 1)
                            {
                                selectedtext1 += "\n\n";//空白行的高度记为原来的两倍

                            }
                            else
                            {
                                selectedtext1 += "\n";//最后一行不需要换行
                            }

                            SolidBrush sbselect = new SolidBrush(TextSelect);
                            // The fill starts at pf.X and is TextRect width minus ContentMargin
                            // minus 5 wide. Its y is measured from ContentRect.Y, while the test
                            // above uses TextRect.Y.
                            RectangleF ptRcSelect = new RectangleF(pf.X, item.ContentRect.Y + line * OneRowHeight, item.TextRect.Width - ContentMargin - 5, OneRowHeight);
                            g.FillRectangle(sbselect, ptRcSelect);
                        }
                    }
                }
            }
        }
    }
}
