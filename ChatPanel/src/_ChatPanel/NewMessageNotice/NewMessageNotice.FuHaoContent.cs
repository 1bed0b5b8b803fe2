/*
 * Draws the content rows of a chat message notice item: text, inline emoji images, fills behind
 * mentions of the current user, and the mouse text selection. It also shortens titles and file or
 * folder names with an ellipsis to fit a width. DrawMessageFuHaoContent walks item.SubContent row
 * by row with a running rowTop. FuHaoJudge splits rows holding emoji tags into pieces laid out on
 * a slot array, plain rows get one left x per character, and empty rows only advance and may add
 * line breaks. Each non-empty row paints the mention fill, then the selection fill, then the
 * glyphs. Selected text builds up in the ref string across rows, and the slot counter cout is a
 * field, not a local, so it is reset before each pass.
 */
using System.Linq;

namespace _ChatPanel.NewMessageNotice
{
    public partial class NewMessageNotice : System.Windows.Forms.Control
    {
        /// <summary>
        /// Paints one item's content rows from item.ContentRect.Y downward. selectedtext1 is only
        /// ever appended to, so a caller that passes the same string for several items collects
        /// their selections in drawing order. Emoji rows advance rowTop by a fixed 22, while plain
        /// and empty rows advance by OneRowHeight.
        /// </summary>
        private void DrawMessageFuHaoContent(System.Drawing.Graphics g,
            MessageNoticeItem item, System.Drawing.Rectangle rectItem, ref string selectedtext1)
        {
            // Runs before any row is read; the mention steps below look up item.AtItemLocation by
            // AtMySelf and then by row index.
            GetTextAtItemLocation(item);
            // The hex text 0c parses to 12, so the default text colour is RGB(12,12,12), a
            // near-black grey.
            System.Drawing.Color color = System.Drawing.Color.FromArgb(
                System.Convert.ToInt32("0c", 16), System.Convert.ToInt32("0c", 16),
                System.Convert.ToInt32("0c", 16));
            // Near alignment makes each one-character string start exactly at the x passed to
            // DrawString.
            System.Drawing.StringFormat format = new System.Drawing.StringFormat
            {
                Alignment = System.Drawing.StringAlignment.Near
            };
            // Set before any MeasureString call, so the widths used for layout come from the same
            // rendering mode as the drawn glyphs.
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            // rowTop is the top y of the current row; a row's position depends on the heights of
            // every row above it.
            float rowTop = item.ContentRect.Y;
            // rowIndex is the key used in AtItemLocation and IsTextAtItem, and it decides whether
            // a row counts as the item's last.
            for (int rowIndex = 0; rowIndex < item.SubContent.Length; rowIndex++)
            {
                int columnIndex = 0;
                // Null or empty rows go to the last else branch, which only advances rowTop and
                // handles selection line breaks.
                if (!string.IsNullOrEmpty(item.SubContent[rowIndex]))
                {
                    // A row is an emoji row when the tag opening text appears anywhere in it; the
                    // drawing pass expects each tag to be that opening, an image index and one
                    // closing character.
                    if (item.SubContent[rowIndex].Contains("[表情符号"))
                    {
                        // slotX is the running left edge. Every emoji tag and every text character
                        // gets one slot, so slotLeft is indexed by visual position, not by raw
                        // string index.
                        float slotX = item.TextRect.X + ContentMargin;
                        System.Collections.Generic.List<string> pieceList =
                            new System.Collections.Generic.List<string>();
                        int slotCount = 0;
                        // FuHaoJudge fills pieceList with pieces that are either whole emoji tags
                        // or runs of text, in row order, and sets slotCount, the size of the slot
                        // array.
                        FuHaoJudge(item.SubContent[rowIndex],
                            ref pieceList, ref slotCount);
                        float[] slotLeft = new float[slotCount];
                        // Slot 0 gets the row's start x; the layout pass below writes the same
                        // value there again.
                        slotLeft[0] = slotX;
                        // cout is shared with other code as a field, so it must start at 0 before
                        // the layout pass fills slotLeft.
                        cout = 0;
                        for (int pieceIndex = 0; pieceIndex < pieceList.Count;
                            pieceIndex++)
                        {
                            if (pieceList[pieceIndex].Contains("[表情符号"))
                            {
                                slotLeft[cout] = slotX;
                                // An emoji tag takes one slot of fixed width 22, matching the 22
                                // by 22 rectangle its image is drawn into.
                                slotX += 22;
                                ++cout;
                            }
                            else
                            {
                                for (int charIndex = 0;
                                    charIndex < pieceList[pieceIndex].Length;
                                    ++charIndex)
                                {
                                    slotLeft[cout] = slotX;
                                    string str = pieceList[pieceIndex]
                                        .Substring(charIndex, 1);
                                    System.Drawing.SizeF oneSize = g.MeasureString(
                                        str, FontContent);
                                    // MeasureString pads its result, so characters 5 or more wide
                                    // are narrowed by a quarter of their measured height. Narrower
                                    // characters keep their full width. For example, a character
                                    // measuring 16 wide and 20 high moves slotX by 16 - 5 = 11.
                                    if (oneSize.Width < 5)
                                    {
                                        slotX += oneSize.Width;
                                    }
                                    else
                                    {
                                        slotX += oneSize.Width;
                                        slotX -= oneSize.Height * 1f / 4;
                                        // The last character of a text run gets 4 pixels back,
                                        // which leaves a gap before the following emoji.
                                        if (charIndex ==
                                            pieceList[pieceIndex].Length - 1)
                                        {
                                            slotX += 4;
                                        }
                                    }
                                    ++cout;
                                }
                            }
                        }
                        // The mention fill runs only when the current user's name has recorded
                        // positions on this row. Each list entry is a dictionary whose last pair
                        // holds the raw start and end character index of one mention.
                        if (!string.IsNullOrEmpty(item.AtMySelf) &&
                            item.AtItemLocation.ContainsKey(item.AtMySelf) &&
                            item.AtItemLocation[item.AtMySelf].ContainsKey(rowIndex))
                        {
                            System.Collections.Generic.List<System.Collections.Generic.
                                Dictionary<int, int>> at_list =
                                item.AtItemLocation[item.AtMySelf][rowIndex];
                            for (int atIndex = 0; atIndex < at_list.Count; atIndex++)
                            {
                                int at_start = at_list[atIndex].Last().Key;
                                int at_end = at_list[atIndex].Last().Value;
                                // The two walks below turn raw row indices, which count a tag at
                                // its full length, into slot indices, which count a tag as one.
                                // start is the raw offset where the piece begins, and lable_count
                                // is the number of slots used so far. Inside a text piece, slot =
                                // raw - start + lable_count. Take pieces ab, a 7-character tag and
                                // cd, with raw index 10 (the d). After ab, start is 2 and the
                                // count is 2; after the tag, start is 9 and the count is 3. In cd,
                                // 11 > 10, so slot = 10 - 9 + 3 = 4.
                                int start_row_index = 0, end_row_index = 0;
                                int start = 0, end = 0, lable_count = 0;
                                for (int fuhaoIndex = 0; fuhaoIndex < pieceList.Count;
                                    fuhaoIndex++)
                                {
                                    int temp = start + pieceList[fuhaoIndex].Length;
                                    if (!pieceList[fuhaoIndex].Contains("[表情符号"))
                                    {
                                        // A text piece matches once its raw end passes the sought
                                        // index, that is, once the index lies inside it.
                                        if (temp > at_start)
                                        {
                                            start_row_index = at_start - start +
                                                lable_count;
                                            break;
                                        }
                                        else
                                        {
                                            lable_count += pieceList[
                                                fuhaoIndex].Length;
                                        }
                                    }
                                    else
                                    {
                                        // Tag pieces are never tested against the index; they only
                                        // add one slot while start still moves by their full raw
                                        // length.
                                        lable_count++;
                                    }
                                    start = start + pieceList[fuhaoIndex].Length;
                                }
                                // Both counters go back to zero so that the end index is mapped by
                                // the same walk from the row start.
                                start = 0;
                                lable_count = 0;
                                for (int fuhaoIndex = 0; fuhaoIndex < pieceList.Count;
                                    fuhaoIndex++)
                                {
                                    int temp = start + pieceList[fuhaoIndex].Length;
                                    if (!pieceList[fuhaoIndex].Contains("[表情符号"))
                                    {
                                        if (temp > at_end)
                                        {
                                            end_row_index = at_end - start +
                                                lable_count;
                                            break;
                                        }
                                        else
                                        {
                                            lable_count += pieceList[
                                                fuhaoIndex].Length;
                                        }
                                    }
                                    else
                                    {
                                        lable_count++;
                                    }
                                    start = start + pieceList[fuhaoIndex].Length;
                                }
                                // Despite its name, this holds the fill's right edge: the left x
                                // of the end slot plus the width of one character. The width is
                                // measured on the raw row character at that same index, or on the
                                // last character when the index is past the row.
                                float pieceIndex = slotLeft[end_row_index];
                                if (end_row_index < item.SubContent[rowIndex].Length)
                                {
                                    pieceIndex += (
                                        g.MeasureString(item.SubContent[rowIndex][
                                        end_row_index].ToString(), FontContent)).Width;
                                }
                                else
                                {
                                    string endstring = item.SubContent[rowIndex][
                                        item.SubContent[rowIndex].Length - 1].ToString();
                                    float lastwidth = (g.MeasureString(endstring,
                                        FontContent)).Width;
                                    pieceIndex += lastwidth;
                                }
                                // The fill spans from the start slot's left edge to that right
                                // edge and is OneRowHeight tall at rowTop. It is painted before
                                // the glyphs, so the text stays visible on top.
                                System.Drawing.RectangleF rect = new System.Drawing.RectangleF(
                                    slotLeft[start_row_index], rowTop,
                                    pieceIndex - slotLeft[start_row_index],
                                    OneRowHeight);
                                System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(ColorFillAt);
                                g.FillRectangle(brush, rect);
                            }
                        }
                        // textsleectitem is a field holding the item under selection. Only that
                        // item paints a selection, and a drag narrower than 5 pixels on X counts
                        // as no selection.
                        if (item.Equals(textsleectitem))
                        {
                            System.Drawing.PointF ptLeftTop = item.SelectStartPos;
                            System.Drawing.PointF ptRightBotoom = item.SelectEndPos;
                            if (System.Math.Abs(ptLeftTop.X - ptRightBotoom.X) >= 5)
                            {
                                bool selectItem = false;
                                System.Drawing.RectangleF selectRect =
                                    new System.Drawing.RectangleF(
                                        0, 0, 0, 0);
                                string rowSelectedText = "";
                                // GetFuHaoSelectRegin receives this row's pieces and slot
                                // positions. It reports through its ref arguments whether the row
                                // is hit, the rectangle to fill and the row's selected text.
                                GetFuHaoSelectRegin(item, g, pieceList, slotLeft,
                                    ptLeftTop, ptRightBotoom, ref selectItem, ref selectRect,
                                    (int)rowTop, ref rowSelectedText);
                                // Hits no wider than 5 pixels are dropped, so only rows that are
                                // actually filled add their text to selectedtext1.
                                if (selectItem && selectRect.Width > 5)
                                {
                                    System.Drawing.SolidBrush selectBrush = new
                                        System.Drawing.SolidBrush(TextSelect);
                                    g.FillRectangle(selectBrush, selectRect);
                                    selectedtext1 += rowSelectedText;
                                }
                            }
                        }
                        // In the drawing pass, cout walks slotLeft again from 0, so each piece
                        // lands on the x the layout pass gave it.
                        cout = 0;
                        for (int pieceIndex = 0; pieceIndex < pieceList.Count;
                            pieceIndex++)
                        {
                            if (pieceList[pieceIndex].Contains("[表情符号"))
                            {
                                // The image index is the text between the 5-character tag opening
                                // and the final character. So a tag written as [表情符号12] gives 12,
                                // which selects an entry of item.ListEmoji1.
                                int index = System.Convert.ToInt32(pieceList[pieceIndex]
                                    .Substring(5, pieceList[pieceIndex].Length - 5 - 1));
                                System.Drawing.RectangleF rect = new System.Drawing.RectangleF(slotLeft[cout],
                                    rowTop, 22, 22);
                                // The Image object itself serves as the lock, so this draw does
                                // not overlap other code that locks the same image. A GDI+ Image
                                // cannot be used from two threads at once.
                                lock (item.ListEmoji1[index].Image)
                                {
                                    g.DrawImage(item.ListEmoji1[index].Image, rect);
                                }
                                ++cout;
                                // columnIndex counts raw-text characters, so that IsTextAtItem gets
                                // a position in the original row and not a slot number. A tag adds
                                // its full length.
                                columnIndex += pieceList[pieceIndex].Length;
                            }
                            else
                            {
                                for (int charIndex = 0;
                                    charIndex <
                                    pieceList[pieceIndex].Length;
                                    ++charIndex)
                                {
                                    // The colour is reset for every character, so a mention colour
                                    // set for the previous character does not carry over.
                                    color = System.Drawing.Color.FromArgb(
                                        System.Convert.ToInt32("0c", 16),
                                        System.Convert.ToInt32("0c", 16),
                                        System.Convert.ToInt32("0c", 16));
                                    // The whole piece is measured only for its height, which
                                    // centres each glyph vertically inside the 22-pixel emoji row.
                                    System.Drawing.SizeF chinessWidth = g.MeasureString(
                                        pieceList[pieceIndex], FontContent);
                                    string str = pieceList[pieceIndex].Substring(
                                        charIndex, 1);
                                    if (item.AtItem != null && item.AtItem.Count > 0)
                                    {
                                        bool atitem = false;
                                        // columnIndex is this character's position in the raw row,
                                        // with tags counted at full length as described above.
                                        IsTextAtItem(item, rowIndex, columnIndex, ref atitem);
                                        if (atitem)
                                        {
                                            color = ColorFirstTitle;
                                        }
                                    }
                                    g.DrawString(str, FontContent,
                                        new System.Drawing.SolidBrush(color),
                                        slotLeft[cout], rowTop +
                                        (22 - chinessWidth.Height) / 2, format);
                                    ++columnIndex;
                                    ++cout;
                                }
                            }
                        }
                        // Emoji rows are a fixed 22 pixels high whatever OneRowHeight is.
                        rowTop += 22;
                    }
                    else
                    {
                        // Plain row: charLeft[i] is the left x of character i, built from the
                        // widths of the characters before it using the same padding trim as above.
                        // Indexing slot 0 means the row must not be empty, which the IsNullOrEmpty
                        // check guarantees.
                        float total = item.TextRect.X + ContentMargin;
                        float[] charLeft = new float[item.SubContent[
                            rowIndex].Length];
                        charLeft[0] = total;
                        for (int index = 1; index < item.SubContent[rowIndex].Length;
                            index++)
                        {
                            string str = item.SubContent[rowIndex].Substring(
                                index - 1, 1);
                            System.Drawing.SizeF onesize = g.MeasureString(str,
                                FontContent);
                            // This is the same padding trim as in emoji rows, but without the +4,
                            // since a plain row is one single run.
                            if (onesize.Width < 5)
                            {
                                total += onesize.Width;
                            }
                            else
                            {
                                total += onesize.Width;
                                total -= onesize.Height * 1f / 4;
                            }
                            charLeft[index] = total;
                        }
                        if (!string.IsNullOrEmpty(item.AtMySelf) &&
                                item.AtItemLocation.ContainsKey(item.AtMySelf))
                        {
                            // The mention fill works as in emoji rows, but raw indices map
                            // straight into charLeft because each character has its own entry.
                            if (item.AtItemLocation[item.AtMySelf].ContainsKey(rowIndex))
                            {
                                System.Collections.Generic.List<System.Collections.
                                    Generic.Dictionary<int, int>> striplist =
                                    item.AtItemLocation[item.AtMySelf][rowIndex];
                                for (int atIndex = 0; atIndex < striplist.Count;
                                    atIndex++)
                                {
                                    int start = striplist[atIndex].Last().Key;
                                    int end = striplist[atIndex].Last().Value;
                                    float highlightRight = charLeft[end];
                                    // When end is inside the row, the width of the character at
                                    // end is added. Otherwise the width of the row's last
                                    // character is added.
                                    if (end < item.SubContent[rowIndex].Length)
                                    {
                                        highlightRight += (g.MeasureString(item.SubContent[rowIndex][end].ToString(),
                                            FontContent)).Width;
                                    }
                                    else
                                    {
                                        string endstring = item.SubContent[rowIndex][
                                            item.SubContent[rowIndex].Length - 1].ToString();
                                        float lastwidth = (g.MeasureString(
                                            endstring, FontContent)).Width;
                                        highlightRight += lastwidth;
                                    }
                                    System.Drawing.RectangleF striprect =
                                        new System.Drawing.RectangleF(
                                        charLeft[start], rowTop,
                                        highlightRight - charLeft[start], OneRowHeight);
                                    System.Drawing.SolidBrush secondbrush = new
                                        System.Drawing.SolidBrush(ColorFillAt);
                                    g.FillRectangle(secondbrush, striprect);
                                }
                            }
                        }
                        System.Drawing.PointF ptLeftTop = item.SelectStartPos;
                        System.Drawing.PointF ptRightBotoom = item.SelectEndPos;
                        // Both the 5-pixel drag test and the textsleectitem match must hold before
                        // GetSelectRegin is called.
                        if (System.Math.Abs(ptLeftTop.X - ptRightBotoom.X) >= 5 &&
                            item.Equals(textsleectitem))
                        {
                            bool selectItem = false;
                            System.Drawing.RectangleF selectRect =
                                new System.Drawing.RectangleF(
                                0, 0, 0, 0);
                            string rowSelectedText = "";
                            // GetSelectRegin works on the raw row and its per-character left
                            // positions, and it reports the hit, the fill rectangle and the text
                            // through ref arguments.
                            GetSelectRegin(item, g, item.SubContent[rowIndex], charLeft,
                                ptLeftTop, ptRightBotoom, ref selectItem, ref selectRect,
                                (int)rowTop, ref rowSelectedText);
                            if (selectItem && selectRect.Width > 5)
                            {
                                System.Drawing.SolidBrush selectBrush = new
                                    System.Drawing.SolidBrush(TextSelect);
                                g.FillRectangle(selectBrush, selectRect);
                                selectedtext1 += rowSelectedText;
                                // A selected row that measures narrower than the text area, and is
                                // not the item's last row, is taken to end in a hard line break,
                                // so a newline follows its text. A full-width row is taken as a
                                // soft wrap and joins the next row directly.
                                if (g.MeasureString(item.SubContent[rowIndex],
                                    FontContent).Width < item.TextRect.Width - ContentMargin &&
                                    rowIndex != item.SubContent.Length - 1)
                                {
                                    selectedtext1 += "\n";
                                }
                            }
                        }
                        for (int index = 0; index < item.SubContent[rowIndex].Length;
                            ++index)
                        {
                            // Plain rows draw in pure black, unlike the 12,12,12 grey used in
                            // emoji rows.
                            color = System.Drawing.Color.Black;
                            string str = item.SubContent[rowIndex].Substring(
                                  index, 1);
                            if (item.AtItem != null && item.AtItem.Count > 0)
                            {
                                bool atitem = false;
                                IsTextAtItem(item, rowIndex, index, ref atitem);
                                if (atitem)
                                {
                                    color = ColorFirstTitle;
                                }
                            }
                            // There is no vertical centring here: glyphs sit at rowTop because the
                            // row is OneRowHeight tall.
                            g.DrawString(str, FontContent,
                                new System.Drawing.SolidBrush(color),
                                charLeft[index], rowTop, format);
                            ++columnIndex;
                        }
                        rowTop += OneRowHeight;
                    }
                }
                else
                {
                    // An empty row still takes one row of height, in every item. When the empty
                    // row lies strictly between the selection's start Y and end Y, in either drag
                    // direction, it adds line breaks to the selected text and is filled across the
                    // width.
                    rowTop += OneRowHeight;
                    if (item.Equals(textsleectitem))
                    {
                        if (item.Equals(textsleectitem))
                        {
                            float startpos = item.SelectStartPos.Y;
                            float endpos = item.SelectEndPos.Y;
                            if (rowTop < endpos && rowTop > startpos || (rowTop < startpos &&
                                rowTop > endpos))
                            {
                                // An empty row inside the selection stands for a blank line
                                // between paragraphs, so it adds two breaks. As the item's last
                                // row it adds one.
                                if (rowIndex != textsleectitem.SubContent.Length - 1)
                                {
                                    selectedtext1 += "\n\n";
                                }
                                else
                                {
                                    selectedtext1 += "\n";
                                }
                                System.Drawing.SolidBrush solidBrush = new
                                    System.Drawing.SolidBrush(TextSelect);
                                // The y is computed from rowIndex * OneRowHeight, not from rowTop.
                                // It only lines up when no 22-high emoji row comes before it.
                                System.Drawing.RectangleF rect = new System.Drawing.RectangleF(
                                    item.TextRect.X + ContentMargin,
                                    item.ContentRect.Y + rowIndex * OneRowHeight,
                                    item.TextRect.Width - 5,
                                    OneRowHeight);
                                g.FillRectangle(solidBrush, rect);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fits title into maxwidth. A title that measures narrower is returned whole. Otherwise a
        /// prefix grows until the ellipsis plus the prefix is wider than maxwidth, and the result
        /// is the prefix one character shorter, followed by the ellipsis. For title abcdef, where
        /// ...abc is the first string too wide, i is 3 and name becomes ab.... If no prefix up to
        /// length - 1 is too wide, name keeps the value the caller passed in.
        /// </summary>
        private void GetTitleName(System.Drawing.Graphics g, string title, int maxwidth,
            System.Drawing.Font contentFont, ref string name)
        {
            if ((g.MeasureString(title, contentFont)).Width < maxwidth)
            {
                name = title;
                return;
            }
            string empty = "...";
            for (int i = 1; i < title.Length; ++i)
            {
                string titlename = empty + title.Substring(0, i);
                if ((g.MeasureString(titlename, contentFont)).Width > maxwidth)
                {
                    // When i is 1, the prefix is empty and name is just the ellipsis.
                    name = title.Substring(0, i - 1) + empty;
                    return;
                }
            }
        }

        /// <summary>
        /// Shortens item.FileName, not path, to fit maxlength; path is only used for its extension.
        /// The name is returned whole when it measures narrower than maxlength. Otherwise a fixed
        /// suffix is kept and the front of the name is cut.
        /// </summary>
        private string GetFileOrFolderName(System.Drawing.Graphics g, MessageNoticeItem
            item, string path, int maxlength, System.Drawing.Font font)
        {
            string name = "";
            string sendFileName = item.FileName;
            if ((g.MeasureString(sendFileName, font)).Width < maxlength)
            {
                name = sendFileName;
            }
            else
            {
                string extion = "";
                // A folder keeps ... plus the last two characters of the name. A file also keeps
                // the extension of path after them.
                if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Folder)
                {
                    // This requires FileName to be at least two characters long, or Substring
                    // throws.
                    string two = sendFileName.Substring(sendFileName.Length - 2);
                    extion = "..." + two;
                }
                else
                {
                    extion = System.IO.Path.GetExtension(path);
                    string two = sendFileName.Substring(sendFileName.Length - 2);
                    extion = "..." + two + extion;
                }
                // The prefix grows up to length - 3 characters, and the first prefix that is too
                // wide together with the suffix is cut back by one. For FileName notes_final.txt,
                // with a path ending in .txt, the suffix is ...xt.txt. If no prefix in that range
                // is too wide, the loop ends without setting name, and the empty string is
                // returned.
                for (int i = 1; i < sendFileName.Length - 2; i++)
                {
                    string shortname = sendFileName.Substring(0, i);
                    if ((g.MeasureString(shortname + extion, font)).Width > maxlength)
                    {
                        name = sendFileName.Substring(0, i - 1) + extion;
                        break;
                    }
                }
            }
            return name;
        }
    }
}
