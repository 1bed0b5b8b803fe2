/*
 * Turns notice items into spoken sentences and maps mouse points to caret positions and text
 * selections inside their rows. TextToVoice picks a sentence by msgType and Standby1Type and calls
 * TextAnalyze for the body. The caret methods measure each row character by character, store the
 * hit row and column in the shared CursorPos, and return the caret point. FuHaoJudge first splits
 * emoji rows so that each emoji counts as one column. The selection methods then use CursorPos as
 * the drag anchor, clamp points with ModifyPoint, and build each row's highlight rectangle and
 * text, so a caret call must come before them.
 */
using System.Collections.Generic;
using System;
using System.Drawing;
using System.Windows.Forms;
using _CustomChatPanel;

namespace _ChatPanel.NewMessageNotice
{
    public partial class NewMessageNotice : Control
    {
        /// <summary>
        /// Builds the spoken description of one message body into description. The checks run in order
        /// and the first marker found wins, so a body holding both "[图片" and another marker is read
        /// as a picture.
        /// </summary>
        private void TextAnalyze(string content, ref string description)
        {
            // A picture marker needs only its opening text, and this check runs before all others.
            if (content.Contains("[图片"))
            {
                description = "图片";
                return;
            }

            // Location and announcement markers also need a closing bracket somewhere in the body.
            // Without one, the body falls through to later checks.
            if (content.Contains("[地理定位") && content.Contains("]"))
            {
                description = "地理定位";
                return;
            }

            // The whole raw body, marker included, is spoken after the announcement words.
            if (content.Contains("[公告") && content.Contains("]"))
            {
                description = "公告,内容为:" + content;
                return;
            }

            //[名片,类型,显示名]
            if (content.Contains("[名片") && content.Contains(","))
            {
                string normalContent = "名片";
                description = normalContent;
                // Splitting on ',' gives the card type at field 1 and the display name at field 2.
                // With fewer than three fields, only the generic card word is spoken.
                string[] strSpe = content.Split(',');
                if (strSpe.Length > 2)
                {
                    description = strSpe[2] + "的名片";
                }

                return;
            }


            // A voice message is spoken as a single word, whatever follows the marker.
            if (content.Contains("[语音消息"))
            {
                string normalContent = "语音";
                description = normalContent;
                return;
            }

            //远程控制协助
            if (content.Contains("[远程控制协助"))
            {
                string headStr = "[远程控制协助";
                // Drops the leading marker and the final character. For example, "[远程控制协助:1:abc]"
                // becomes ":1:abc", which splits into "", "1" and "abc": field 1 is the status and
                // field 2 is the user. With two or fewer fields, description is left as passed in.
                string normalContent = content.Substring(headStr.Length, content.Length - 1 - headStr.Length);
                string[] strSpe = normalContent.Split(':');
                if (strSpe.Length > 2)
                {
                    string status = strSpe[1];
                    string user = strSpe[2];
                    // With a named user, status "1" gives the control wording and any other status
                    // the assistance wording. With an empty user field, status "1" gives the
                    // assistance-request wording and any other status the control-request wording.
                    if (!string.IsNullOrEmpty(user))
                    {
                        if (status == "1")
                        {
                            description = user + "控制您的电脑";
                        }
                        else
                        {
                            description = user + "与您的远程协助";
                        }
                    }
                    else
                    {
                        if (status == "1")
                        {
                            description = "发来远程协助的请求";
                        }
                        else
                        {
                            description = "发来控制您的电脑请求";
                        }
                    }
                }

                return;
            }

            // A shared article is recognized by "link={" together with the word title anywhere in
            // the body.
            if (content.Contains("link={") && content.Contains("title"))
            {
                description = "文章分享";
                return;
            }


            // Emoji tokens are removed and the text between them is kept in order. A body made
            // only of emoji yields an empty description.
            if (content.Contains("[表情符号"))
            {
                // description is cleared here, so a value passed in is dropped for emoji bodies.
                description = string.Empty;
                if (content.Contains("[表情符号"))
                {
                    string origincontent = content;
                    // index is relative to origincontent, which shrinks after every token.
                    int index = origincontent.IndexOf("[表情符号");
                    while (index != -1)
                    {
                        // closeIndex is the closing bracket of the current token. The remaining text
                        // is then cut just after it, so the next search starts past this token.
                        int closeIndex = origincontent.IndexOf("]", index);
                        if (closeIndex == -1)
                        {
                            // An unclosed marker ends the scan. The remaining text, marker
                            // included, is then appended below as plain text.
                            break;
                        }

                        index = origincontent.IndexOf("[表情符号");
                        if (index == 0)
                        {
                            string subcontent = origincontent.Substring(index, closeIndex - index);
                            subcontent = subcontent.Substring(5, subcontent.Length - 5);
                        }
                        else
                        {
                            // Text before the token is appended. The token itself adds nothing to
                            // description.
                            string leftcontent = origincontent.Substring(0, index);
                            description += leftcontent;
                            string subcontent = origincontent.Substring(index, closeIndex - index);
                            subcontent = subcontent.Substring(5, subcontent.Length - 5);
                        }

                        origincontent = origincontent.Substring(closeIndex + 1, origincontent.Length - closeIndex - 1);
                        index = origincontent.IndexOf("[表情符号");
                    }

                    // When the body ends with a token, origincontent is empty and description
                    // keeps only the text seen before it.
                    if (!string.IsNullOrEmpty(origincontent))
                    {
                        description += origincontent;
                        return;
                    }
                }
            }
            else
            {
                // Line breaks and spaces are removed before the text is spoken.
                content = content.Replace("\n", "");
                content = content.Replace(" ", "");
                description = "文本信息,内容为:" + content;
            }
        }


        /// <summary>
        /// Builds the full spoken sentence for one notification. msgType 1 is group, 0 is friend
        /// and 2 is module/bot traffic, and Standby1Type selects the sub-kind. msg stays empty for
        /// any kind not handled here.
        /// </summary>
        private void TextToVoice(MessageNoticeItem item, ref string msg)
        {
            // msg is reset first, so an unhandled kind never passes on the caller's value.
            msg = "";
            if (item.Mseeage.msgType == 1)
            {
                // Group quit, dismiss and delete events produce no speech.
                if (item.Mseeage.Standby1Type != "quit" &&
                    item.Mseeage.Standby1Type != "dismiss" &&
                    item.Mseeage.Standby1Type != "groupDelete")
                {
                    string description = "";
                    TextAnalyze(item.Mseeage.contmsg, ref description);
                    // The sentence names the group (SecondSenderName), then the member
                    // (FirstSenderName), then the body description from TextAnalyze.
                    msg = "群" + item.Mseeage.SecondSenderName + "中的成员" + item.Mseeage.FirstSenderName + "发来" + description;
                }
            }
            else if (item.Mseeage.msgType == 0)
            {
                // "21" is a friend request, with the verification text appended when present. "22"
                // means the request was accepted.
                if (item.Mseeage.Standby1Type == "21")
                {
                    msg = item.Mseeage.FirstSenderName + "发来一条好友添加请求";
                    if (!string.IsNullOrEmpty(item.Mseeage.contmsg))
                        msg += ",验证内容为:" + item.Mseeage.contmsg;
                }
                else if (item.Mseeage.Standby1Type == "22")
                {
                    // For "22" the body is not spoken, only the acceptance sentence.
                    msg = item.Mseeage.FirstSenderName + "同意了您的好友添加请求";
                }
                else if (item.Mseeage.Standby1Type != "23" &&
                         item.Mseeage.Standby1Type != "friDel" &&
                         item.Mseeage.Standby1Type != "friAdd" &&
                         item.Mseeage.Standby1Type != "rcved" &&
                         string.IsNullOrEmpty(item.Mseeage.Standby1Type))
                {
                    // Reached only when Standby1Type is null or empty, so friend messages with any
                    // type code other than 21 and 22 produce no speech.
                    string description = "";
                    TextAnalyze(item.Mseeage.contmsg, ref description);
                    msg = item.Mseeage.FirstSenderName + "发来" + description;
                }
            }
            else if (item.Mseeage.msgType == 2)
            {
                // msgType 2 items are dispatched on Standby1Type: "8" alerts, "10" approvals and
                // "11" approval comments, followed by a separate check for "15" and "30".
                if (item.Mseeage.Standby1Type == "8")
                {
                    //告警预警
                    string contmsg = item.Mseeage.contmsg.Replace("\n", "");
                    contmsg = contmsg.Replace(" ", "");
                    string type = "";
                    // The kind word comes from robotname. The alarm word is tested before the
                    // warning word, and a name with neither leaves type empty while the sentence
                    // is still built.
                    if (item.Mseeage.robotname.Contains("告警"))
                    {
                        type = "告警";
                    }
                    else if (item.Mseeage.robotname.Contains("预警"))
                    {
                        type = "预警";
                    }

                    msg = item.Mseeage.SecondSenderName + "的" + item.Mseeage.FirstSenderName + "模块发来一条" + type + "信息,内容为:" + contmsg;
                }
                else if (item.Mseeage.Standby1Type == "10")
                {
                    //封装订阅信息
                    string contmsg = item.Mseeage.contmsg;
                    // Approval bodies are ';'-separated: 0 is the applicant, 1 the time, 2 the
                    // title and 5 the state. At least six fields are required, or nothing is
                    // spoken. States 1-4 map to pending, approved, rejected and revoked. Any other
                    // state leaves the status word empty.
                    string[] strSpecial = contmsg.Split(';');
                    if (strSpecial.Length > 5)
                    {
                        msg = item.Mseeage.SecondSenderName + "的" + item.Mseeage.FirstSenderName + "模块发来一条审批消息,";
                        msg += "标题为:" + strSpecial[2] + ",申请人:" + strSpecial[0] + ",申请时间:" + strSpecial[1] + ",审批状态:";

                        // Example: body "Ann;9:00;Leave;x;y;2" gives title Leave, applicant Ann,
                        // time 9:00 and the approved word.
                        string state = strSpecial[5];
                        string statestr = "";
                        if (state == "1")
                        {
                            statestr = "待审批";
                        }

                        if (state == "2")
                        {
                            statestr = "审批同意 ";
                        }

                        if (state == "3")
                        {
                            statestr = "审批拒绝 ";
                        }

                        if (state == "4")
                        {
                            statestr = "审批撤销 ";
                        }

                        // The words for states 2, 3 and 4 end with a space. The pending word does
                        // not.
                        msg += statestr;
                    }
                }
                else if (item.Mseeage.Standby1Type == "11")
                {
                    //封装评论信息
                    string contmsg = item.Mseeage.contmsg;
                    // Comment bodies use the same ';' layout: field 2 is the title and field 3 is
                    // the comment text. At least six fields are still required.
                    string[] strSpecial = contmsg.Split(';');
                    if (strSpecial.Length > 5)
                    {
                        msg = item.Mseeage.SecondSenderName + "的" + item.Mseeage.FirstSenderName + "模块发来一条审批评论消息,";
                        // Example: "a;b;Trip;Fine;e;f" gives title Trip and comment Fine. Fields
                        // 0, 1, 4 and 5 are not spoken.
                        msg += "标题为:" + strSpecial[2] + ",评论内容为:" + strSpecial[3];
                    }
                }

                // This check is a separate if, not part of the chain above, so it runs for every
                // msgType 2 item. It only matches "15".
                if (item.Mseeage.Standby1Type == "15")
                {
                    //机器人回复成功
                    if (item.Mseeage.contmsg.Contains("#$#"))
                    {
                        // Only the text before the first "#$#" is spoken, after line breaks and
                        // spaces are removed. For "Yes#$#tags" that is "Yes".
                        string contmsg = item.Mseeage.contmsg.Replace("\n", "").Replace(" ", "");
                        int index = contmsg.IndexOf("#$#");
                        string subcontent = contmsg.Substring(0, index);
                        // When the sender name already contains the word for robot, it is not
                        // repeated in the sentence.
                        if (item.Mseeage.FirstSenderName.Contains("机器人"))
                        {
                            msg = item.Mseeage.SecondSenderName + "的" + item.Mseeage.FirstSenderName + "回复消息,内容为:" + subcontent;
                        }
                        else
                        {
                            msg = item.Mseeage.SecondSenderName + "的" + item.Mseeage.FirstSenderName + "知识机器人回复消息,内容为:" + subcontent;
                        }

                        // Returning here skips the flat-content wording below.
                        return;
                    }

                    //没有分词结果
                    string flatContent = item.Mseeage.contmsg;
                    flatContent = flatContent.Replace("\n", "");
                    flatContent = flatContent.Replace(" ", "");
                    // Without the separator, the whole flattened body is spoken, with the same
                    // rule for the robot word in the sender name.
                    if (item.Mseeage.FirstSenderName.Contains("机器人"))
                    {
                        msg = item.Mseeage.SecondSenderName + "的" + item.Mseeage.FirstSenderName + "回复消息,内容为:" + flatContent;
                    }
                    else
                    {
                        msg = item.Mseeage.SecondSenderName + "的" + item.Mseeage.FirstSenderName + "知识机器人回复消息,内容为:" + flatContent;
                    }
                }
                else if (item.Mseeage.Standby1Type == "30")
                {
                    // Only line breaks are removed here. Spaces stay, and the two names are
                    // separated by two spaces.
                    string contmsg = item.Mseeage.contmsg.Replace("\n", "");
                    msg = item.Mseeage.SecondSenderName + "  " + item.Mseeage.FirstSenderName + "知识机器人回复消息,内容为:" + contmsg;
                }
            }
        }


        /// <summary>
        /// Places the caret for a mouse point over a plain-text notice. It finds the row under the
        /// point, then the column. showpos stays (-1,-1) when no row is hit. On a hit it also
        /// updates CursorPos.rowindex, X and Y, and columindex is set only on a non-empty row.
        /// </summary>
        private void GetCursorPos(MessageNoticeItem item, Point mousepos, Font font, ref PointF showpos)
        {
            showpos = new PointF(-1, -1);
            int posY = 0;
            float[] pos = null;
            float posX = 0;
            // Rows are scanned from the top. A point on no row leaves CursorPos untouched.
            for (int i = 0; i < item.SubContent.Length; i++)
            {
                string content = item.SubContent[i];
                // A Graphics is created and disposed for each row, hit or not, to measure with the
                // given font.
                using (Graphics graphics = CreateGraphics())
                {
                    graphics.MeasureString(item.SubContent[i], font);
                    if (string.IsNullOrEmpty(item.SubContent[i]))
                    {
                        graphics.MeasureString("嘿嘿2343", font);
                    }

                    // Rows are OneRowHeight tall, stacked down from ContentRect.Y, and their hit
                    // area spans TextRect horizontally.
                    RectangleF conentRectangle =
                        new RectangleF(item.TextRect.X, item.ContentRect.Y + i * OneRowHeight, item.TextRect.Width, OneRowHeight);
                    if (conentRectangle.Contains(mousepos))
                    {
                        // A non-empty row gets per-character edges. An empty one falls through to
                        // the row-start case below.
                        if (!string.IsNullOrEmpty(item.SubContent[i]))
                        {
                            float width = graphics.MeasureString(item.SubContent[i].Substring(item.SubContent[i].Length - 1, 1), font).Width;
                            // pos[0], the first character's left edge, sits ContentMargin px right
                            // of TextRect's left edge.
                            float originX = item.TextRect.Location.X + ContentMargin;
                            // pos has one slot per character and holds left edges only.
                            pos = new float[item.SubContent[i].Length];
                            pos[0] = originX;
                            // posY is the row top, reported as the caret Y.
                            posY = item.ContentRect.Y + i * OneRowHeight;
                            // emHeight is the height of the whole row string, and lastwith is the
                            // width of its last character. Together with pos they give the row's
                            // end edge.
                            float emHeight = graphics.MeasureString(item.SubContent[i], font).Height;
                            float lastwith =
                                graphics.MeasureString(item.SubContent[i].Substring(item.SubContent[i].Length - 1, 1), font).Width;
                            // pos[j] is the left edge of character j. Glyphs narrower than 5 px
                            // advance by their measured width. Wider glyphs advance by width minus
                            // a quarter of the measured height. For example, width 16 and height
                            // 16 advance 12 px.
                            for (int j = 1; j < item.SubContent[i].Length; j++)
                            {
                                // Edge j is reached by advancing past character j-1. With pos[0]
                                // at 10, a first character 4 px wide and a second 16 px wide and
                                // 16 px high give edges 10, 14 and 26.
                                string subFuhao = item.SubContent[i].Substring(j - 1, 1);
                                SizeF fuhaoSize = graphics.MeasureString(subFuhao, font);
                                if (fuhaoSize.Width < 5)
                                {
                                    originX = originX + fuhaoSize.Width;
                                }
                                else
                                {
                                    originX = originX + fuhaoSize.Width - fuhaoSize.Height * 1 / 4;
                                }

                                pos[j] = originX;
                            }

                            // Column 0 at pos[0] is the default when no later branch picks another
                            // column.
                            posX = pos[0];
                            CursorPos.columindex = 0;
                            // A point beyond the last character's right edge puts the caret 2 px
                            // past that edge, at column pos.Length.
                            if (mousepos.X >= pos[pos.Length - 1] + lastwith - emHeight * 1 / 4f)
                            {
                                posX = pos[pos.Length - 1] + lastwith - emHeight * 1 / 4f + 2;
                                int index = pos.Length;
                                CursorPos.columindex = pos.Length;
                            }
                            else if (mousepos.X > pos[pos.Length - 1] && mousepos.X < pos[pos.Length - 1] - emHeight * 1 / 4)
                            {
                                posX = pos[pos.Length - 1];
                                int index = pos.Length;
                                CursorPos.columindex = pos.Length;
                            }
                            else
                            {
                                // Otherwise the caret takes the last left edge that is either left
                                // of the mouse or less than 2 px to its right. If none qualifies,
                                // it stays at column 0.
                                for (int j = 1; j < pos.Length; j++)
                                {
                                    // The loop never stops early, so the rightmost qualifying edge
                                    // wins. With edges 10, 22 and 34, mouse X 30 gives column 1,
                                    // since 34 is 4 px to the right, while X 33 gives column 2.
                                    if (pos[j] < mousepos.X || (pos[j] > mousepos.X && pos[j] - mousepos.X < 2))
                                    {
                                        posX = pos[j];
                                        CursorPos.columindex = j;
                                    }
                                }
                            }

                            // CursorPos is shared state. The selection methods read its X and
                            // columindex as the anchor of a drag.
                            CursorPos.rowindex = i;
                            CursorPos.X = posX;
                            CursorPos.Y = posY;
                            showpos = new PointF(posX, posY);
                            // Only the first row containing the point is used.
                            break;
                        }

                        // An empty row under the mouse puts the caret at the row start. columindex
                        // keeps its previous value.
                        posY = item.ContentRect.Y + i * OneRowHeight;
                        CursorPos.rowindex = i;
                        CursorPos.X = item.TextRect.Location.X + ContentMargin;
                        CursorPos.Y = posY;
                        showpos = new PointF(item.TextRect.Location.X + ContentMargin, posY);
                        break;
                    }
                }
            }
        }

        //表情符号
        private void FuHaoJudge(string content, ref List<string> parts, ref int totalyuansu)
        {
            // Splits a row into pieces for column counting. Each emoji token becomes one piece
            // worth one column in totalyuansu, and plain text between tokens becomes a piece worth
            // one column per character. Example: "ab[表情符号x]c" gives "ab", "[表情符号x]" and "c", with
            // a total of 4. Content without the marker leaves parts empty and the total 0.
            parts = new List<string>();
            totalyuansu = 0;
            if (content.Contains("[表情符号"))
            {
                string origincontent = content;
                int index = origincontent.IndexOf("[表情符号");
                while (index != -1)
                {
                    // The closing bracket is searched from the marker onward, so a ']' earlier in
                    // the text is ignored.
                    int closeIndex = origincontent.IndexOf("]", index);
                    if (closeIndex == -1)
                    {
                        // A marker with no "]" after it is text. The text up to its "[" is one
                        // piece, so that no piece reads as an emoji.
                        parts.Add(origincontent.Substring(0, index + 1));
                        totalyuansu += index + 1;
                        origincontent = origincontent.Substring(index + 1);
                        index = origincontent.IndexOf("[表情符号");
                        continue;
                    }
                    index = origincontent.IndexOf("[表情符号");
                    if (index == 0)
                    {
                        string subcontent = origincontent.Substring(index, closeIndex - index);
                        // Substring(5) drops the five-character marker and leaves the emoji name,
                        // which is rebuilt into a complete token with a closing bracket.
                        subcontent = subcontent.Substring(5, subcontent.Length - 5);
                        parts.Add("[表情符号" + subcontent + "]");
                        totalyuansu += 1;
                    }
                    else
                    {
                        string leftcontent = origincontent.Substring(0, index);
                        parts.Add(leftcontent);
                        // Text before a token counts one column per character. The token itself
                        // counts one.
                        totalyuansu += leftcontent.Length;
                        string subcontent = origincontent.Substring(index, closeIndex - index);
                        subcontent = subcontent.Substring(5, subcontent.Length - 5);
                        parts.Add("[表情符号" + subcontent + "]");
                        totalyuansu += 1;
                    }

                    // The rest after the closing bracket becomes the new search text, so every
                    // index above is relative to it.
                    origincontent = origincontent.Substring(closeIndex + 1, origincontent.Length - closeIndex - 1);
                    index = origincontent.IndexOf("[表情符号");
                }

                if (!string.IsNullOrEmpty(origincontent))
                {
                    // Trailing text after the last token is kept as the final piece.
                    parts.Add(origincontent);
                    totalyuansu += origincontent.Length;
                }
            }
        }


        /// <summary>
        /// Caret placement for rows that may contain emoji. Row tops are accumulated in posY rather
        /// than computed from the index: emoji rows advance 22 px and other non-empty rows advance
        /// OneRowHeight. Empty rows do not advance posY.
        /// </summary>
        private void GetFuHaoCursorPos(MessageNoticeItem item, Point mousepos, ref PointF showpos)
        {
            float[] pos = null;
            float posX = 0;
            float posY = item.ContentRect.Y;
            for (int i = 0; i < item.SubContent.Length; i++)
            {
                // Rows with an emoji marker get one column per emoji and per character from
                // FuHaoJudge. Other non-empty rows get one column per character.
                if (item.SubContent[i].Contains("[表情符号"))
                {
                    //计算宽度
                    using (Graphics graphics = CreateGraphics())
                    {
                        SizeF size = graphics.MeasureString(item.SubContent[i], FontContent);
                        List<string> parts = new List<string>();
                        int totalyuansu = 0;
                        // parts and totalyuansu describe the row's columns, and pos below has
                        // exactly totalyuansu slots.
                        FuHaoJudge(item.SubContent[i], ref parts, ref totalyuansu);
                        float rowHeight = size.Height;
                        if (totalyuansu > 0)
                        {
                            rowHeight = 22;
                        }

                        // The hit rectangle starts at the accumulated posY and is rowHeight tall.
                        RectangleF conentRectangle =
                            new RectangleF(item.TextRect.X, posY, item.TextRect.Width, rowHeight);
                        if (conentRectangle.Contains(mousepos))
                        {
                            //共几个元素
                            pos = new float[totalyuansu];
                            float originX = item.TextRect.Location.X + ContentMargin;
                            // kk is the next free slot in pos, counted across all pieces.
                            int kk = 0;
                            float lastwidth = 0;
                            // Each emoji takes one column, 22 px wide. A text character advances
                            // as in GetCursorPos, and the last character of a wide-glyph run adds
                            // 4 px more.
                            for (int j = 0; j < parts.Count; j++)
                            {
                                if (parts[j].Contains("[表情符号"))
                                {
                                    pos[kk] = originX;
                                    originX += 22;
                                    kk++;
                                    if (j == parts.Count - 1)
                                    {
                                        lastwidth = 22;
                                    }
                                }
                                else
                                {
                                    for (int k = 0; k < parts[j].Length; k++)
                                    {
                                        // Each character's left edge is recorded before its width
                                        // is added, so pos[kk] is where that character starts.
                                        pos[kk] = originX;
                                        string subFuhao = parts[j].Substring(k, 1);
                                        SizeF fuhaoSize = graphics.MeasureString(subFuhao, FontContent);
                                        if (fuhaoSize.Width < 5)
                                        {
                                            originX = originX + fuhaoSize.Width;
                                        }
                                        else
                                        {
                                            originX = originX + fuhaoSize.Width;
                                            originX = originX - fuhaoSize.Height * 1 / 4;
                                            if (k == parts[j].Length - 1)
                                            {
                                                originX += 4;
                                            }
                                        }

                                        kk++;
                                    }

                                    // lastwidth comes from the last piece only: 22 px for a
                                    // trailing emoji, otherwise the measured width of its last
                                    // character.
                                    if (j == parts.Count - 1)
                                    {
                                        lastwidth = graphics.MeasureString(parts[j].Substring(parts[j].Length - 1, 1), FontContent).Width;
                                    }
                                }
                            }

                            posX = pos[0];
                            CursorPos.columindex = 0;
                            // The end edge uses rowHeight for the quarter correction. Example: a
                            // last edge at 100 and a trailing 22 px emoji give 100 + 22 - 5.5 =
                            // 116.5, so a mouse X of 120 puts the caret at 118.5, column
                            // pos.Length.
                            if (mousepos.X >= pos[pos.Length - 1] + lastwidth - rowHeight * 1 / 4f)
                            {
                                posX = pos[pos.Length - 1] + lastwidth - rowHeight * 1 / 4f + 2;
                                CursorPos.columindex = pos.Length;
                            }
                            else if (mousepos.X > pos[pos.Length - 1] && mousepos.X < pos[pos.Length - 1] - rowHeight * 1 / 4)
                            {
                                posX = pos[pos.Length - 1];
                                CursorPos.columindex = pos.Length;
                            }
                            else
                            {
                                // Same rightmost-edge rule as GetCursorPos: an edge qualifies when
                                // it is left of the mouse or less than 2 px to its right.
                                for (int j = 1; j < pos.Length; j++)
                                {
                                    if (pos[j] < mousepos.X || (pos[j] > mousepos.X && pos[j] - mousepos.X < 2))
                                    {
                                        posX = pos[j];
                                        CursorPos.columindex = j;
                                    }
                                }
                            }

                            CursorPos.rowindex = i;
                            CursorPos.X = posX;
                            CursorPos.Y = posY;
                            showpos = new PointF(posX, posY);
                            break;
                        }

                        // An emoji row not under the mouse still moves posY down by 22 px before
                        // the next row.
                        posY += 22;
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(item.SubContent[i]))
                    {
                        using (Graphics graphics = CreateGraphics())
                        {
                            float width = graphics.MeasureString(item.SubContent[i].Substring(item.SubContent[i].Length - 1, 1), FontContent).Width;
                            RectangleF contentRectangle =
                                new RectangleF(item.TextRect.X, posY, item.TextRect.Width, OneRowHeight);
                            // Plain rows use the GetCursorPos column math, measured with
                            // FontContent and placed at the accumulated posY.
                            if (contentRectangle.Contains(mousepos))
                            {
                                pos = new float[item.SubContent[i].Length];
                                pos[0] = item.TextRect.Location.X + ContentMargin;
                                float originX = item.TextRect.Location.X + ContentMargin;
                                float emHeight = graphics.MeasureString(item.SubContent[i], FontContent).Height;
                                float lastwith =
                                    graphics.MeasureString(item.SubContent[i].Substring(item.SubContent[i].Length - 1, 1), FontContent).Width;
                                for (int j = 1; j < item.SubContent[i].Length; j++)
                                {
                                    string subFuhao = item.SubContent[i].Substring(j - 1, 1);
                                    SizeF fuhaoSize = graphics.MeasureString(subFuhao, FontContent);
                                    if (fuhaoSize.Width < 5)
                                    {
                                        originX = originX + fuhaoSize.Width;
                                    }
                                    else
                                    {
                                        originX = originX + fuhaoSize.Width - fuhaoSize.Height * 1 / 4;
                                    }

                                    pos[j] = originX;
                                }

                                posX = pos[0];
                                CursorPos.columindex = 0;
                                // End-edge handling as in GetCursorPos, with emHeight taken from
                                // FontContent.
                                if (mousepos.X >= pos[pos.Length - 1] + lastwith - emHeight * 1 / 4f)
                                {
                                    posX = pos[pos.Length - 1] + lastwith - emHeight * 1 / 4f + 2;
                                    CursorPos.columindex = pos.Length;
                                }
                                else if (mousepos.X > pos[pos.Length - 1] && mousepos.X < pos[pos.Length - 1] - emHeight * 1 / 4)
                                {
                                    posX = pos[pos.Length - 1];
                                    CursorPos.columindex = pos.Length;
                                }
                                else
                                {
                                    for (int j = 1; j < pos.Length; j++)
                                    {
                                        if (pos[j] < mousepos.X || (pos[j] > mousepos.X && pos[j] - mousepos.X < 2))
                                        {
                                            posX = pos[j];
                                            CursorPos.columindex = j;
                                        }
                                    }
                                }

                                CursorPos.rowindex = i;
                                CursorPos.X = posX;
                                CursorPos.Y = posY;
                                showpos = new PointF(posX, posY);
                                break;
                            }

                            // A plain row not under the mouse moves posY down by OneRowHeight.
                            posY += OneRowHeight;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Same caret logic as GetCursorPos, but measured with TimeFont and anchored at TextRect.
        /// On a non-empty row the caret Y is shifted 10 px down.
        /// </summary>
        private void GetMessageNoticeCursorPos(MessageNoticeItem item, Point mousepos, ref PointF showpos)
        {
            // Unlike GetCursorPos, showpos is not reset, so with no hit it keeps the caller's
            // value.
            int posY = 0;
            float[] pos = null;
            float posX = 0;
            for (int i = 0; i < item.SubContent.Length; i++)
            {
                string content = item.SubContent[i];
                using (Graphics graphics = CreateGraphics())
                {
                    graphics.MeasureString(item.SubContent[i], TimeFont);
                    if (string.IsNullOrEmpty(item.SubContent[i]))
                    {
                        graphics.MeasureString("嘿嘿2343", TimeFont);
                    }

                    // Row hit areas stack from TextRect.Y rather than ContentRect.Y.
                    RectangleF conentRectangle =
                        new RectangleF(item.TextRect.X, item.TextRect.Y + i * OneRowHeight, item.TextRect.Width, OneRowHeight);
                    if (conentRectangle.Contains(mousepos))
                    {
                        if (!string.IsNullOrEmpty(item.SubContent[i]))
                        {
                            float width = graphics.MeasureString(item.SubContent[i].Substring(item.SubContent[i].Length - 1, 1), TimeFont).Width;
                            // Column edges start ContentMargin px right of TextRect.X and are
                            // measured with TimeFont.
                            float originX = item.TextRect.X + ContentMargin;
                            pos = new float[item.SubContent[i].Length];
                            pos[0] = originX;
                            // The 10 px shift moves only the caret. The hit rectangle above is not
                            // shifted.
                            posY = item.TextRect.Y + 10 + i * OneRowHeight;
                            float emHeight = graphics.MeasureString(item.SubContent[i], TimeFont).Height;
                            float lastwith =
                                graphics.MeasureString(item.SubContent[i].Substring(item.SubContent[i].Length - 1, 1), TimeFont).Width;
                            for (int j = 1; j < item.SubContent[i].Length; j++)
                            {
                                string subFuhao = item.SubContent[i].Substring(j - 1, 1);
                                SizeF fuhaoSize = graphics.MeasureString(subFuhao, TimeFont);
                                if (fuhaoSize.Width < 5)
                                {
                                    originX = originX + fuhaoSize.Width;
                                }
                                else
                                {
                                    originX = originX + fuhaoSize.Width - fuhaoSize.Height * 1 / 4;
                                }

                                pos[j] = originX;
                            }

                            posX = pos[0];
                            CursorPos.columindex = 0;
                            if (mousepos.X >= pos[pos.Length - 1] + lastwith - emHeight * 1 / 4f)
                            {
                                posX = pos[pos.Length - 1] + lastwith - emHeight * 1 / 4f + 2;
                                int index = pos.Length;
                                CursorPos.columindex = pos.Length;
                            }
                            else if (mousepos.X > pos[pos.Length - 1] && mousepos.X < pos[pos.Length - 1] - emHeight * 1 / 4)
                            {
                                posX = pos[pos.Length - 1];
                                int index = pos.Length;
                                CursorPos.columindex = pos.Length;
                            }
                            else
                            {
                                for (int j = 1; j < pos.Length; j++)
                                {
                                    if (pos[j] < mousepos.X || (pos[j] > mousepos.X && pos[j] - mousepos.X < 2))
                                    {
                                        posX = pos[j];
                                        CursorPos.columindex = j;
                                    }
                                }
                            }

                            // As in the other caret methods, CursorPos becomes the anchor for
                            // later selection.
                            CursorPos.rowindex = i;
                            CursorPos.X = posX;
                            CursorPos.Y = posY;
                            showpos = new PointF(posX, posY);
                            break;
                        }

                        // An empty row under the mouse gets the unshifted row top as caret Y, not
                        // the +10 used for text rows.
                        posY = item.TextRect.Y + i * OneRowHeight;
                        CursorPos.rowindex = i;
                        CursorPos.X = item.TextRect.X + ContentMargin;
                        CursorPos.Y = posY;
                        showpos = new PointF(item.TextRect.X + ContentMargin, posY);
                        break;
                    }
                }
            }
        }


        /// <summary>
        /// Clamps a mouse point to one row's column positions. pos[j] is the left edge of column j,
        /// so a point left of pos[0] snaps to the row start. Past the end edge (last left edge plus
        /// last width minus a quarter of the row height), the point moves 2 px beyond that edge,
        /// endindex becomes pos.Length (after the last character) and flag is set. When no branch
        /// fires, flag and endindex keep the caller's values.
        /// </summary>
        private void ModifyPoint(float[] pos, ref PointF point, float lastwidth, float rowheight, ref bool flag, ref int endindex)
        {
            // pos must hold at least one edge, or pos[0] throws. Only X moves. Y stays as given,
            // so the caller's row tests see the original Y.
            if (point.X < pos[0])
            {
                point.X = pos[0];
            }

            // Example with edges 10, 20 and 30, lastwidth 8 and rowheight 16: the end edge is 30 +
            // 8 - 4 = 34. X 40 becomes 36 with endindex 3, and X 5 becomes 10 with flag unchanged.
            if (point.X > pos[pos.Length - 1] + lastwidth - rowheight * 1.0f / 4)
            {
                point.X = pos[pos.Length - 1] + lastwidth - rowheight * 1.0f / 4 + 2;
                // endindex pos.Length means after the last character, the same convention
                // columindex uses.
                endindex = pos.Length;
                flag = true;
            }
            else if (point.X >= pos[pos.Length - 1] && point.X < pos[pos.Length - 1] - rowheight * 1.0f / 4)
            {
                point.X = pos[pos.Length - 1];
                endindex = pos.Length - 1;
                flag = true;
            }
        }

        /// <summary>
        /// Works out the highlight rectangle and the selected substring of one plain-text row
        /// during a drag. The start column comes from CursorPos, which holds the anchor recorded
        /// earlier, and the end column comes from the end point. containflag reports whether this
        /// row takes part in the selection. Any exception is swallowed, so select and text then
        /// keep whatever they held before.
        /// </summary>
        private void GetSelectRegin(MessageNoticeItem item, Graphics g, string content, float[] pos, PointF start, PointF end, ref bool containflag,
            ref RectangleF select, int startPosY, ref string text)
        {
            try
            {
                // The row rectangle spans ContentRect horizontally from startPosY. start and end
                // are tested against it to decide which case applies.
                RectangleF conentRectangle = new RectangleF(item.ContentRect.X, startPosY, item.ContentRect.Width, OneRowHeight);
                // Empty content makes this Substring throw, and the catch then returns with
                // containflag, select and text as the caller passed them.
                float lastWidth = g.MeasureString(content.Substring(content.Length - 1, 1), FontContent).Width;
                float textHeight = g.MeasureString(content, FontContent).Height;
                int clampedIndex = 0;
                bool endClamped = false;
                // The end point is clamped first, and its column (endPointX/endPointColumn) is taken
                // before the start point is clamped. The later call reuses endClamped and clampedIndex, and
                // their values are no longer read after it.
                ModifyPoint(pos, ref end, lastWidth, OneRowHeight, ref endClamped, ref clampedIndex);
                // These defaults cover the whole row. They stay in effect when start and end share
                // a Y outside this row, because no direction branch below runs then.
                float fromX = pos[0];
                float toX = pos[pos.Length - 1];
                int fromColumn = 0;
                int toColumn = pos.Length;
                containflag = false;
                float endPointX = pos[pos.Length - 1];
                int endPointColumn = pos.Length;
                if (endClamped)
                {
                    endPointX = end.X;
                    endPointColumn = clampedIndex;
                }
                else
                {
                    // Without a clamp, the end column is the last left edge at or before end.X. A
                    // point before pos[0] keeps column 0, because the first ModifyPoint moved it
                    // onto pos[0].
                    for (int i = 0; i < pos.Length; i++)
                    {
                        // Example: edges 10, 20 and 30 with end.X 25 give endPointX 20 and column
                        // 1.
                        if (pos[i] <= end.X)
                        {
                            endPointX = pos[i];
                            endPointColumn = i;
                        }
                    }
                }

                // Start is only snapped onto the row's edges. Its column is not worked out here,
                // because the anchor comes from CursorPos.
                ModifyPoint(pos, ref start, lastWidth, OneRowHeight, ref endClamped, ref clampedIndex);
                //起止点在一行
                if (conentRectangle.Contains(start) && conentRectangle.Contains(end))
                {
                    if (conentRectangle.Contains(start) && conentRectangle.Contains(end))
                    {
                        containflag = true;
                        // fromX and fromColumn come from CursorPos, so the anchor is whatever the
                        // last caret call stored, not the clamped start.
                        fromX = CursorPos.X;
                        fromColumn = CursorPos.columindex;
                        toX = endPointX;
                        toColumn = endPointColumn;
                        // Dragging right or left on the same row. The rectangle always starts at
                        // the smaller X, and the substring runs from the smaller column to the
                        // larger one. The width gets +1 so a zero-length span still draws one
                        // pixel.
                        if (fromX < toX)
                        {
                            select = new RectangleF(fromX, startPosY, toX - fromX + 1, OneRowHeight);
                            if (toColumn - fromColumn > 0 && fromColumn >= 0)
                            {
                                // Example: content "hello" with anchor column 1 and end column 4
                                // selects "ell". Dragging back from 4 to 1 selects the same text.
                                text = content.Substring(fromColumn, toColumn - fromColumn);
                            }
                        }
                        else
                        {
                            select = new RectangleF(toX, startPosY, fromX - toX + 1, OneRowHeight);
                            if (fromColumn - toColumn > 0 && toColumn >= 0)
                            {
                                text = content.Substring(toColumn, fromColumn - toColumn);
                            }
                        }
                    }
                    else
                    {
                        containflag = false;
                    }
                }

                //起点在本行，结束点不在	           
                if (conentRectangle.Contains(start) && !conentRectangle.Contains(end))
                {
                    containflag = true;
                    // Dragging down from this row selects from the anchor to the row's end edge,
                    // and dragging up selects from the row start to the anchor. For "hello" with
                    // anchor column 2, a downward drag selects "llo".
                    if (start.Y < end.Y)
                    {
                        fromX = CursorPos.X;
                        fromColumn = CursorPos.columindex;
                        // The row end edge here uses the measured text height for the quarter
                        // correction, while ModifyPoint used OneRowHeight.
                        toX = pos[pos.Length - 1] + lastWidth - textHeight * 1.0f / 4;
                        toColumn = pos.Length;
                    }

                    if (start.Y > end.Y)
                    {
                        fromX = pos[0];
                        fromColumn = 0;
                        toX = CursorPos.X;
                        toColumn = CursorPos.columindex;
                    }

                    select = new RectangleF(fromX, startPosY, toX - fromX + 1, OneRowHeight);
                    // text is replaced here, not appended, unlike the emoji version.
                    text = content.Substring(fromColumn, toColumn - fromColumn);
                }

                //起点不在本行，结束点在
                if (!conentRectangle.Contains(start) && conentRectangle.Contains(end))
                {
                    containflag = true;
                    // On the row holding the end point, a downward drag selects from the row start
                    // to the end column, and an upward drag from the end column to the row end.
                    // For "hello" with end column 3, a downward drag selects "hel".
                    if (start.Y < end.Y)
                    {
                        fromX = pos[0];
                        fromColumn = 0;
                        toX = endPointX;
                        toColumn = endPointColumn;
                    }

                    if (start.Y > end.Y)
                    {
                        fromX = endPointX;
                        fromColumn = endPointColumn;
                        toX = pos[pos.Length - 1] + lastWidth - textHeight * 1.0f / 4;
                        toColumn = pos.Length;
                    }

                    select = new RectangleF(fromX, startPosY, toX - fromX + 1, OneRowHeight);
                    text = content.Substring(fromColumn, toColumn - fromColumn);
                }

                //起点和结束点不在本行
                if (!conentRectangle.Contains(start) && !conentRectangle.Contains(end))
                {
                    //拖动方向向下
                    if (start.Y < end.Y)
                    {
                        // A row whose top lies strictly between start.Y and end.Y is selected
                        // whole.
                        if (startPosY > start.Y && startPosY < end.Y)
                        {
                            containflag = true;
                            fromX = pos[0];
                            fromColumn = 0;
                            toX = pos[pos.Length - 1] + lastWidth - textHeight * 1.0f / 4;
                            toColumn = pos.Length;

                            select = new RectangleF(fromX, startPosY, toX - fromX + 1, OneRowHeight);
                            text = content.Substring(fromColumn, toColumn - fromColumn);
                        }
                    }

                    //拖动方向向上
                    if (start.Y > end.Y)
                    {
                        // Dragging up mirrors this: the row's top must lie strictly between end.Y
                        // and start.Y.
                        if (startPosY > end.Y && startPosY < start.Y)
                        {
                            containflag = true;
                            fromX = pos[0];
                            fromColumn = 0;
                            toX = pos[pos.Length - 1] + lastWidth - textHeight * 1.0f / 4;
                            toColumn = pos.Length;

                            select = new RectangleF(fromX, startPosY, toX - fromX + 1, OneRowHeight);
                            text = content.Substring(fromColumn, toColumn - fromColumn);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        //获取表情符号被选中的部分
        private void GetFuHaoSelected(List<string> tt, int startindex, int selectlength, ref string select)
        {
            // Walks the pieces from FuHaoJudge with the same column count. It appends to select
            // each plain character whose column falls in the half-open range from startindex to
            // startindex + selectlength, and emoji take a column but add no text. Example: pieces
            // "ab", "[表情符号x]" and "c" with start 1 and length 3 cover columns 1 to 3 and append
            // "bc". select is appended to, not reset.
            int original = 0;
            int end = startindex + selectlength;
            for (int i = 0; i < tt.Count; i++)
            {
                if (tt[i].Contains("[表情符号"))
                {
                    original += 1;
                }
                else
                {
                    for (int j = 0; j < tt[i].Length; j++)
                    {
                        if (original >= startindex && original < end)
                        {
                            select += tt[i][j];
                        }

                        original++;
                    }
                }
            }
        }

        //带表情符号的选择区
        private void GetFuHaoSelectRegin(MessageNoticeItem item, Graphics g, List<string> content, float[] pos, PointF start, PointF end,
            ref bool containflag, ref RectangleF select, int startPosY, ref string text)
        {
            try
            {
                // Unlike GetSelectRegin, the row rectangle spans TextRect, as in
                // GetFuHaoCursorPos. pos is indexed by column, so each emoji holds one slot.
                RectangleF conentRectangle = new RectangleF(item.TextRect.X, startPosY, item.TextRect.Width, OneRowHeight);
                float lastWidth = 0;
                // The last column's width is 22 px when the row ends in an emoji or has a single
                // segment. Otherwise it is the measured width of the last character.
                if (content.Count > 1)
                {
                    if (content[content.Count - 1].Contains("[表情符号"))
                    {
                        lastWidth = 22;
                    }
                    else
                    {
                        string dd = content[content.Count - 1];
                        lastWidth = g.MeasureString(dd.Substring(dd.Length - 1, 1), FontContent).Width;
                    }
                }
                else
                {
                    lastWidth = 22;
                }

                // Emoji rows use a fixed 22 px row height, in place of the measured text height
                // that GetSelectRegin uses.
                float textHeight = 22;
                int clampedIndex = 0;
                bool endClamped = false;
                // Clamping uses OneRowHeight for the quarter correction, while the full-row end
                // edges below use the 22 px textHeight.
                ModifyPoint(pos, ref end, lastWidth, OneRowHeight, ref endClamped, ref clampedIndex);
                float fromX = pos[0];
                float toX = pos[pos.Length - 1];
                int fromColumn = 0;
                int toColumn = pos.Length;
                containflag = false;
                float endPointX = pos[pos.Length - 1];
                int endPointColumn = pos.Length;
                if (endClamped)
                {
                    endPointX = end.X;
                    endPointColumn = clampedIndex;
                }
                else
                {
                    for (int i = 0; i < pos.Length; i++)
                    {
                        if (pos[i] <= end.X)
                        {
                            endPointX = pos[i];
                            endPointColumn = i;
                        }
                    }
                }

                ModifyPoint(pos, ref start, lastWidth, OneRowHeight, ref endClamped, ref clampedIndex);
                //起止点在一行
                if (conentRectangle.Contains(start) && conentRectangle.Contains(end))
                {
                    if (conentRectangle.Contains(start) && conentRectangle.Contains(end))
                    {
                        containflag = true;
                        // As in GetSelectRegin, the anchor comes from CursorPos and not from the
                        // clamped start point.
                        fromX = CursorPos.X;
                        fromColumn = CursorPos.columindex;
                        toX = endPointX;
                        toColumn = endPointColumn;
                        if (fromX < toX)
                        {
                            select = new RectangleF(fromX, startPosY, toX - fromX + 1, OneRowHeight);
                            if (toColumn - fromColumn > 0 && fromColumn >= 0)
                            {
                                string selectFuhao = "";
                                GetFuHaoSelected(content, fromColumn, toColumn - fromColumn, ref selectFuhao);
                                // text is appended to, not replaced, so whatever the caller passed
                                // in stays in front of the new characters.
                                text += selectFuhao;
                            }
                        }
                        else
                        {
                            select = new RectangleF(toX, startPosY, fromX - toX + 1, OneRowHeight);
                            if (fromColumn - toColumn > 0 && toColumn >= 0)
                            {
                                string selectFuhao = "";
                                GetFuHaoSelected(content, toColumn, fromColumn - toColumn, ref selectFuhao);
                                text += selectFuhao;
                            }
                        }
                    }
                    else
                    {
                        containflag = false;
                    }
                }

                //起点在本行，结束点不在	           
                if (conentRectangle.Contains(start) && !conentRectangle.Contains(end))
                {
                    // Same row cases as GetSelectRegin. GetFuHaoSelected turns each column range
                    // back into plain characters and drops emoji.
                    containflag = true;
                    if (start.Y < end.Y)
                    {
                        fromX = CursorPos.X;
                        fromColumn = CursorPos.columindex;
                        toX = pos[pos.Length - 1] + lastWidth - textHeight * 1.0f / 4;
                        toColumn = pos.Length;
                    }

                    if (start.Y > end.Y)
                    {
                        fromX = pos[0];
                        fromColumn = 0;
                        toX = CursorPos.X;
                        toColumn = CursorPos.columindex;
                    }

                    select = new RectangleF(fromX, startPosY, toX - fromX + 1, OneRowHeight);
                    string selectFuhao = "";
                    GetFuHaoSelected(content, fromColumn, toColumn - fromColumn, ref selectFuhao);
                    text += selectFuhao;
                }

                //起点不在本行，结束点在
                if (!conentRectangle.Contains(start) && conentRectangle.Contains(end))
                {
                    containflag = true;
                    if (start.Y < end.Y)
                    {
                        fromX = pos[0];
                        fromColumn = 0;
                        toX = endPointX;
                        toColumn = endPointColumn;
                    }

                    if (start.Y > end.Y)
                    {
                        fromX = endPointX;
                        fromColumn = endPointColumn;
                        toX = pos[pos.Length - 1] + lastWidth - textHeight * 1.0f / 4;
                        toColumn = pos.Length;
                    }

                    select = new RectangleF(fromX, startPosY, toX - fromX + 1, OneRowHeight);
                    string selectFuhao = "";
                    GetFuHaoSelected(content, fromColumn, toColumn - fromColumn, ref selectFuhao);
                    text += selectFuhao;
                }

                //起点和结束点不在本行
                if (!conentRectangle.Contains(start) && !conentRectangle.Contains(end))
                {
                    //拖动方向向下
                    if (start.Y < end.Y)
                    {
                        // Whole-row selection for a row strictly between the points appends every
                        // plain character of that row.
                        if (startPosY > start.Y && startPosY < end.Y)
                        {
                            containflag = true;
                            fromX = pos[0];
                            fromColumn = 0;
                            toX = pos[pos.Length - 1] + lastWidth - textHeight * 1.0f / 4;
                            toColumn = pos.Length;

                            select = new RectangleF(fromX, startPosY, toX - fromX + 1, OneRowHeight);
                            string selectFuhao = "";
                            GetFuHaoSelected(content, fromColumn, toColumn - fromColumn, ref selectFuhao);
                            text += selectFuhao;
                        }
                    }

                    //拖动方向向上
                    if (start.Y > end.Y)
                    {
                        if (startPosY > end.Y && startPosY < start.Y)
                        {
                            containflag = true;
                            fromX = pos[0];
                            fromColumn = 0;
                            toX = pos[pos.Length - 1] + lastWidth - textHeight * 1.0f / 4;
                            toColumn = pos.Length;

                            select = new RectangleF(fromX, startPosY, toX - fromX + 1, OneRowHeight);
                            string selectFuhao = "";
                            GetFuHaoSelected(content, fromColumn, toColumn - fromColumn, ref selectFuhao);
                            text += selectFuhao;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The item's bounds are in content coordinates, so the scroll value is subtracted to
        /// invalidate the on-screen area. This must happen before the reference is cleared.
        /// </summary>
        private void ClearItemMouseOn()
        {
            // With no item under the mouse, this does nothing and nothing is repainted.
            if (m_mouseOnItem != null)
            {
                Invalidate(new Rectangle(m_mouseOnItem.Bounds.X, m_mouseOnItem.Bounds.Y - chatVScroll.Value, m_mouseOnItem.Bounds.Width,
                    m_mouseOnItem.Bounds.Height));
                m_mouseOnItem = null;
            }
        }
    }
}
