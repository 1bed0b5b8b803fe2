/*
 * Declares the types the notice control uses for clicks and items: a data-only argument class for
 * click callbacks, enums for the message kind and the click action, and
 * MessageNoticeItemCollection. The collection is a growable array list. Add, AddRange and Insert
 * point each stored item's OwnerNoticeListBox at the control, and each change except an indexer
 * assignment repaints the control. IsFuHaoAtItem decides whether one character of an item's
 * segmented content lies inside one of its @mentions, rebuilding the surrounding text backward and
 * forward across segments and stopping at expression tokens.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using _ChatPanel.ExpressionPackage;
namespace _ChatPanel.NewMessageNotice
{
    public partial class NewMessageNotice : System.Windows.Forms.Control
    {
        #region 消息提醒类
        /// <summary>
        /// Carries what a click handler may need about the clicked message; it does not derive from
        /// EventArgs and is passed through ClickVScrollHandler. The eight-argument constructor
        /// fills only the identity fields, so Args, fill, img, imageindex, chatcontent, voicepath,
        /// IsQun and the friend-request fields keep their initial values until a caller assigns
        /// them.
        /// </summary>
        public class MessageNoticeClickEventArgs
        {
            public MessageNoticeClickType clicktype;
            public int messagetype;
            public string Args = "";
            public bool fill;
            public bool addfriendrequest = false;
            public string firstsenderid = "";
            public string secondtitleid = "";
            public string msgid = "";
            public System.Drawing.Image img = null;
            public int imageindex;
            public string chatcontent = "";
            public string firstname = "";
            public string secondname = "";
            public string addfriendmsgid = "";
            public string voicepath = "";
            public bool IsQun = false;
            public string imgname = "";
            public MessageNoticeClickEventArgs(MessageNoticeClickType clicktype1, int messagetype1, string msgid1, string firstsenderid1, string secondtitleid1, string firstname1, string secondname1, string imgname1)
            {
                this.clicktype = clicktype1;
                this.firstsenderid = firstsenderid1;
                this.secondtitleid = secondtitleid1;
                this.msgid = msgid1;
                this.messagetype = messagetype1;
                this.firstname = firstname1;
                this.secondname = secondname1;
                this.imgname = imgname1;
            }
            /// <summary>
            /// Leaves every field at its initializer, so the caller sets whatever the click type
            /// needs.
            /// </summary>
            public MessageNoticeClickEventArgs()
            { }
        }
        /// <summary>  
        /// NewMessage的单击消息类型  
        /// 功能：其中定义消息提醒的类型  
        /// </summary>  
        /// <summary>
        /// Mseeage.msgType 的取值：0 好友，1 群聊，2 机器人（模块）消息。
        /// </summary>
        public enum MessageType
        {
            FriendMessage = 0,
            GroupMessage = 1,
            RobotMessage = 2
        }
        /// <summary>
        /// A member without an explicit value takes the previous member's value plus one, so
        /// OpenUrl is 0 and CancelFileTransfer is 27; the aliases after it add no new values.
        /// </summary>
        public enum MessageNoticeClickType : int
        {
            OpenUrl,
            PlaySound,
            RawImageShow,
            ViewMap,
            QueryAndShowCard,
            QueryCompanyCard,
            AgreeAddFriend,
            DenyFriendResuest,
            AgreeRemoteRequest,
            DenyRemoteRequest,
            ClickReplyButton,
            None,
            OpenUrlAndModifyYiYue,
            MessagePlay,
            ShowToolTrip,
            HideToolTrip,
            Copy,
            DownLoadFile,
            OpenFile,
            OpenFolder,
            SaveAs,
            FileCopy, ShowTiShiContent, PlayVideo,
            OpenExamApproveDetail,

            ClearOneMessage,
            ContinueUpload,
            CancelFileTransfer,
            /// <summary>
            /// Each alias is the same value as its target, so PlayVoice, Play and PlayMusic all
            /// equal PlaySound (1). A switch can hold only one case label per value, and ToString
            /// on such a value may return any of the names that share it.
            /// </summary>
            PlayVoice = PlaySound,
            PlayVoiece = PlaySound,
            Play = PlaySound,
            PlayMusic = PlaySound,
            ShowMap = ViewMap,
            ShowPicture = RawImageShow,
            LinkClick = OpenUrl,
            PersonCard = QueryAndShowCard,
            CardClick = QueryCompanyCard,
            AddFriendInviteClickAgree = AgreeAddFriend,
            RefuseFriend = DenyFriendResuest,
            RefuseRemote = DenyRemoteRequest,
            DownLoad = DownLoadFile,
            OPenFile = OpenFile,
            OpenDirectory = OpenFolder,
            Copy_File_Or_Dir = FileCopy,
            copycontent = Copy,
            delete = ClearOneMessage,
            PauseFileTransfer = CancelFileTransfer,
            ShowToolTip = ShowToolTrip,
            MouseMoveIntoControl = HideToolTrip,
            /// <summary>
            /// RevocationRequest shares DownLoadFile's value 17, so a handler that receives 17
            /// cannot tell the two names apart.
            /// </summary>
            RevocationRequest = DownLoadFile,
            /// <summary>
            /// The explicit value is needed because an implicit one would follow RevocationRequest
            /// (17) and become 18, which equals OpenFile. Set to 28, this member and the four after
            /// it take 28 to 33, clear of every earlier value.
            /// </summary>
            HandleEvent = CancelFileTransfer + 1,
            LeaveMessageShow,
            MusicInvalid,
            NewFriendRequest,
            ShowWorkFlowDesk,
            UpdateApprovalState
        }
        #endregion

        #region NoticeMessage的单击事件回调声明以及虚方法重写

        /// <summary>
        /// 功能：MessageNotice单击事件的回调函数
        /// </summary>
        public delegate void ClickVScrollHandler(object sender, MessageNoticeClickEventArgs e);
        /// <summary>
        /// Releases the components container only on an explicit Dispose, not from a finalizer, and
        /// then lets the Control base finish.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The null check covers a control whose InitializeComponent never ran, since only that
            // method creates the container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion 

        #region NoticeMessage的控件项集合封装类        
        /// <summary>
        /// 提醒消息控件中的项集合类
        /// 功能：封装消息提醒控件中的消息项集合
        /// </summary>
        public class MessageNoticeItemCollection : IList, ICollection, IEnumerable
        {
            /// <summary>
            /// Number of live slots: m_arrItem[0..count) holds the items in order, and the slots
            /// past count are null.
            /// </summary>
            private int count = 0;
            /// <summary>
            /// EnsureSpace creates this lazily and Clear sets it back to null, so every reader
            /// either checks for null or stays within count.
            /// </summary>
            private MessageNoticeItem[] m_arrItem;
            public int Count
            {
                get { return this.count; }
            }
            private NewMessageNotice owner;
            public MessageNoticeItemCollection(NewMessageNotice owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Grows the backing array so that count + elements fit. The first allocation takes at
            /// least 4 slots. Later growth takes the larger of the exact need and double the
            /// length: a full array of 4 plus one more gives 8, while AddRange of 20 onto the same
            /// full array gives 24.
            /// </summary>
            private void EnsureSpace(int elements)
            {
                if (this.m_arrItem == null)
                {
                    this.m_arrItem = new MessageNoticeItem[Math.Max(elements, 4)];
                }
                else
                {
                    if (this.count + elements > this.m_arrItem.Length)
                    {
                        MessageNoticeItem[] arrItem = new MessageNoticeItem[Math.Max(this.count + elements, this.m_arrItem.Length * 2)];
                        this.m_arrItem.CopyTo(arrItem, 0);
                        this.m_arrItem = arrItem;
                    }
                }
            }

            /// <summary>
            /// Searches only the first count slots with Array.IndexOf, which compares by the item's
            /// Equals, and returns -1 before the first allocation.
            /// </summary>
            public int IndexOf(MessageNoticeItem item)
            {
                if (this.m_arrItem == null)
                {
                    return -1;
                }
                return Array.IndexOf(this.m_arrItem, item, 0, this.count);
            }

            /// <summary>
            /// A duplicate is ignored without a repaint. Space is reserved before the duplicate
            /// check, so the array can still grow when nothing is added.
            /// </summary>
            public void Add(MessageNoticeItem item)
            {
                if (item == null)
                {
                    throw new ArgumentNullException("Item cannot be null");
                }
                this.EnsureSpace(1);
                if (-1 == IndexOf(item))
                {
                    item.OwnerNoticeListBox = this.owner;
                    this.m_arrItem[this.count++] = item;
                    this.owner.Invalidate();
                }
            }

            /// <summary>
            /// Space for all the items is reserved up front. Duplicates, including repeats within
            /// items, are skipped because each IndexOf sees the items already stored. A null
            /// element throws after the earlier elements have been kept, and finally still repaints
            /// for them.
            /// </summary>
            public void AddRange(MessageNoticeItem[] items)
            {
                if (items == null)
                {
                    throw new ArgumentNullException("Items cannot be null");
                }

                this.EnsureSpace(items.Length);
                try
                {
                    foreach (MessageNoticeItem item in items)
                    {
                        if (item == null)
                        {
                            throw new ArgumentNullException("Item cannot be null");
                        }
                        if (-1 == IndexOf(item))
                        {
                            item.OwnerNoticeListBox = this.owner;
                            this.m_arrItem[this.count++] = item;
                        }
                    }
                }
                finally
                {
                    this.owner.Invalidate();
                }
            }

            /// <summary>
            /// Does nothing when the item is not present.
            /// </summary>
            public void Remove(MessageNoticeItem item)
            {
                int index = this.IndexOf(item);
                if (-1 != index)
                {
                    this.RemoveAt(index);
                }
            }

            /// <summary>
            /// Shifts the later items left by one. Example: with count 5, removing index 1 sets
            /// count to 4, copies slots 2..4 into 1..3 and nulls slot 4.
            /// </summary>
            public void RemoveAt(int index)
            {
                if (index < 0 || index >= this.count)
                {
                    throw new IndexOutOfRangeException("Index was outside the bounds of the array");
                }

                this.count--;
                for (int i = index, c = this.count; i < c; i++)
                {
                    this.m_arrItem[i] = this.m_arrItem[i + 1];
                }
                // Nulling the vacated slot keeps the slots past count empty and drops the array's
                // reference to the removed item.
                this.m_arrItem[this.count] = null;

                this.owner.Invalidate();
            }

            /// <summary>
            /// Drops the whole array instead of nulling slots, so the next Add allocates a fresh
            /// array of 4; the removed items keep their OwnerNoticeListBox.
            /// </summary>
            public void Clear()
            {
                this.count = 0;
                this.m_arrItem = null;
                this.owner.Invalidate();
            }

            /// <summary>
            /// The index must name an existing slot (0 to count-1), so Insert cannot append at the
            /// end and throws on an empty collection. Unlike Add, it does not skip an item that is
            /// already present.
            /// </summary>
            public void Insert(int index, MessageNoticeItem item)
            {
                if (index < 0 || index >= this.count)
                {
                    throw new IndexOutOfRangeException("Index was outside the bounds of the array");
                }

                if (item == null)
                {
                    throw new ArgumentNullException("Item cannot be null");
                }

                this.EnsureSpace(1);
                // Walks down from the end so each item moves into the slot above before its own
                // slot is overwritten; EnsureSpace guarantees that slot count exists.
                for (int i = this.count; i > index; i--)
                {
                    this.m_arrItem[i] = this.m_arrItem[i - 1];
                }

                item.OwnerNoticeListBox = this.owner;
                this.m_arrItem[index] = item;
                this.count++;
                this.owner.Invalidate();
            }

            public bool Contains(MessageNoticeItem item)
            {
                return (-1 == IndexOf(item)) ? false : true;
            }

            public void CopyTo(Array array, int index)
            {
                if (array == null)
                {
                    throw new ArgumentNullException("array cannot be null");
                }

                // Copies only the live slots. An empty or cleared collection copies nothing.
                if (this.m_arrItem != null) Array.Copy(this.m_arrItem, 0, array, index, this.count);
            }

            #region 实现Ienumerable,Icollection,Ilist
            /// <summary>
            /// The setter replaces a slot without setting the item's owner or repainting, and it
            /// accepts null.
            /// </summary>
            public MessageNoticeItem this[int index]
            {
                get
                {
                    if (index < 0 || index >= this.count)
                    {
                        throw new IndexOutOfRangeException("Index was outside the bounds of the array");
                    }

                    return this.m_arrItem[index];
                }
                set
                {
                    if (index < 0 || index >= this.count)
                    {
                        throw new IndexOutOfRangeException("Index was outside the bounds of the array");
                    }

                    this.m_arrItem[index] = value;
                }
            }

            /// <summary>
            /// Reports the position through IndexOf, so adding an item that is already present
            /// returns its existing index.
            /// </summary>
            int IList.Add(object value)
            {
                if (!(value is MessageNoticeItem)) throw new ArgumentException("Value cannot convert to ListItem");
                this.Add((MessageNoticeItem)value);
                return this.IndexOf((MessageNoticeItem)value);
            }

            void IList.Clear()
            {
                this.Clear();
            }

            bool IList.Contains(object value)
            {
                if (!(value is MessageNoticeItem)) throw new ArgumentException("Value cannot convert to ListItem");
                return this.Contains((MessageNoticeItem)value);
            }

            int IList.IndexOf(object value)
            {
                if (!(value is MessageNoticeItem)) throw new ArgumentException("Value cannot convert to ListItem");
                return this.IndexOf((MessageNoticeItem)value);
            }

            void IList.Insert(int index, object value)
            {
                if (!(value is MessageNoticeItem)) throw new ArgumentException("Value cannot convert to ListItem");
                this.Insert(index, (MessageNoticeItem)value);
            }

            bool IList.IsFixedSize
            {
                get { return false; }
            }

            bool IList.IsReadOnly
            {
                get { return false; }
            }

            void IList.Remove(object value)
            {
                if (!(value is MessageNoticeItem)) throw new ArgumentException("Value cannot convert to ListItem");
                this.Remove((MessageNoticeItem)value);
            }

            void IList.RemoveAt(int index)
            {
                this.RemoveAt(index);
            }

            object IList.this[int index]
            {
                get
                {
                    return this[index];
                }
                set
                {
                    if (!(value is MessageNoticeItem)) throw new ArgumentException("Value cannot convert to ListItem");
                    this[index] = (MessageNoticeItem)value;
                }
            }

            void ICollection.CopyTo(Array array, int index)
            {
                this.CopyTo(array, index);
            }

            int ICollection.Count
            {
                get { return this.count; }
            }

            bool ICollection.IsSynchronized
            {
                get { return true; }
            }

            object ICollection.SyncRoot
            {
                get { return this; }
            }

            /// <summary>
            /// Reads count and m_arrItem on each step and keeps no version stamp, so changes made
            /// during enumeration show up in the sequence instead of throwing.
            /// </summary>
            IEnumerator IEnumerable.GetEnumerator()
            {
                for (int i = 0; i < count; i++)
                    yield return m_arrItem[i];
            }

            #endregion
        }

        #endregion
        private void IsFuHaoAtItem(string xx, MessageNoticeItem item, int i, int j, ref bool atitem)
        {
            try
            {
                // Reset first so that every early return and the empty catch below leave atitem
                // false.
                atitem = false;
                bool flag = false;
                string finalstr = "";
                // The character itself is an @, so the mention starts here.
                if (xx == "@")
                {
                    flag = true;
                    finalstr = xx;
                }
                else
                {
                    string substr = item.SubContent[i].Substring(0, j);
                    if (substr.Contains("@"))
                    {
                        flag = true;
                        int fuhaoindex = substr.LastIndexOf("@");
                        // Takes the text from the last @ through position j; in "hi @Tom", j 5 and
                        // the @ at 3 give Substring(3, 3), which is "@To".
                        finalstr = item.SubContent[i].Substring(fuhaoindex, j - fuhaoindex + 1);
                    }
                    else
                    {

                        // No @ comes before j in this segment, so start from the segment's prefix
                        // plus xx and look through earlier segments, prepending text until an @ is
                        // met.
                        finalstr = item.SubContent[i].Substring(0, j) + xx;
                        for (int k = i - 1; k >= 0; k--)
                        {
                            // FuHaoJudge splits a segment that holds an expression into pieces,
                            // and the pieces are walked from last to first so that prepending
                            // keeps their order.
                            if (item.SubContent[k].Contains("表情符号"))
                            {
                                List<string> biaoqing = new List<string>();
                                int Cur = 0;
                                FuHaoJudge(item.SubContent[k], ref biaoqing, ref Cur);
                                for (int h = biaoqing.Count - 1; h >= 0; h--)
                                {
                                    // A piece with an expression token ends the search with atitem
                                    // false, so a mention is never taken to run across an
                                    // expression.
                                    if (biaoqing[h].Contains("[表情符号"))
                                        return;
                                    if (biaoqing[h].Contains("@"))
                                    {
                                        flag = true;
                                        int fuhaoindex = biaoqing[h].LastIndexOf("@");
                                        finalstr = biaoqing[h].Substring(fuhaoindex, biaoqing[h].Length - fuhaoindex) + finalstr;
                                        break;
                                    }
                                    else
                                    {
                                        finalstr = biaoqing[h] + finalstr;
                                    }
                                }
                                // Stop at the @ just found; otherwise go on to the segment before.
                                if (flag)
                                    break;
                                else
                                    continue;
                            }
                            else if (item.SubContent[k].Contains("@"))
                            {
                                flag = true;
                                int fuhaoindex = item.SubContent[k].LastIndexOf("@");
                                finalstr = item.SubContent[k].Substring(fuhaoindex, item.SubContent[k].Length - fuhaoindex) + finalstr;
                                break;
                            }
                            else
                            {
                                finalstr = item.SubContent[k] + finalstr;
                            }
                        }
                        // When no @ was found, the same backward walk runs again, prepending onto
                        // finalstr as it stands.
                        if (!flag)
                        {
                            for (int k = i - 1; k >= 0; k--)
                            {
                                if (item.SubContent[k].Contains("表情符号"))
                                {
                                    List<string> biaoqing = new List<string>();
                                    int Cur = 0;
                                    FuHaoJudge(item.SubContent[k], ref biaoqing, ref Cur);
                                    for (int h = biaoqing.Count - 1; h >= 0; h--)
                                    {
                                        if (biaoqing[h].Contains("[表情符号"))
                                            return;
                                        if (biaoqing[h].Contains("@"))
                                        {
                                            flag = true;
                                            int fuhaoindex = biaoqing[h].LastIndexOf("@");
                                            finalstr = biaoqing[h].Substring(fuhaoindex, biaoqing[h].Length - fuhaoindex) + finalstr;
                                            break;
                                        }
                                        else
                                        {
                                            finalstr = biaoqing[h] + finalstr;
                                        }

                                    }
                                    if (flag)
                                        break;
                                    else
                                        continue;
                                }
                                else if (item.SubContent[k].Contains("@"))
                                {
                                    flag = true;
                                    int fuhaoindex = item.SubContent[k].LastIndexOf("@");
                                    finalstr = item.SubContent[k].Substring(fuhaoindex, item.SubContent[k].Length - fuhaoindex) + finalstr;
                                    break;
                                }
                                else
                                {
                                    finalstr = item.SubContent[k] + finalstr;
                                }
                            }
                        }
                    }
                }
                if (flag)
                {
                    // Some mention must contain the gathered prefix; otherwise the @ text is not a
                    // mention and atitem stays false.
                    if (string.IsNullOrEmpty(item.AtItem.Where(mention => mention.Contains(finalstr)).FirstOrDefault()))
                        return;
                    // Append the rest of segment i after position j, then test whether the text
                    // now contains any mention.
                    if (j < item.SubContent[i].Length - 1)
                    {
                        finalstr = finalstr + item.SubContent[i].Substring(j + 1);
                    }
                    if (!string.IsNullOrEmpty(item.AtItem.Where(mention => finalstr.Contains(mention)).FirstOrDefault()))
                    {
                        atitem = true;
                        return;
                    }
                    // With still no match, extend through the later segments one at a time and
                    // test after each addition.
                    for (int k = i + 1; k < item.SubContent.Length; k++)
                    {
                        if (!item.SubContent[k].Contains("表情符号"))
                        {
                            finalstr = finalstr + item.SubContent[k];
                            if (string.IsNullOrEmpty(item.AtItem.Where(mention => finalstr.Contains(mention)).FirstOrDefault()))
                                continue;
                            atitem = true;
                            return;
                        }
                        else
                        {
                            // Expression segments are added piece by piece, and a piece holding an
                            // expression token stops the search with atitem false.
                            List<string> biaoqing = new List<string>();
                            int Cur = 0;
                            FuHaoJudge(item.SubContent[k], ref biaoqing, ref Cur);
                            for (int h = 0; h < biaoqing.Count; h++)
                            {
                                if (biaoqing[h].Contains("[表情符号"))
                                    return;
                                finalstr = finalstr + biaoqing[h];
                                if (!string.IsNullOrEmpty(item.AtItem.Where(mention => finalstr.Contains(mention)).FirstOrDefault()))
                                {
                                    atitem = true;
                                    return;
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
    }
}
