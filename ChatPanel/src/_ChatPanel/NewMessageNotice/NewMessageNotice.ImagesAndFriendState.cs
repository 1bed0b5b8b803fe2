/*
 * Works on this control's items list. One method collects picture-like notices with their file
 * paths, and the other records the outcome of friend requests and repaints.
 */
using System.Collections.Generic;
using System.Drawing;

namespace _ChatPanel.NewMessageNotice
{
    public partial class NewMessageNotice
    {
        /// <summary>
        /// 所有图片提醒的图片（按列表顺序），listimagename 带回各图的文件路径。
        /// </summary>
        public List<Image> GetAllImage(ref List<string> listimagename)
        {
            List<Image> list = new List<Image>();
            // listimagename is replaced rather than appended to, and both lists grow together, so
            // index i of one matches index i of the other.
            listimagename = new List<string>();
            for (int i = 0; i < items.Count; i++)
            {
                MessageNoticeItem item = items[i];
                if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.PictureContent || item.ContentType == MessageNoticeItem.SendOrReceiveContentType.FilePic)
                {
                    list.Add(item.ContentImage);
                    listimagename.Add(item.FullFilePath);
                }
                else if (item.ContentType == MessageNoticeItem.SendOrReceiveContentType.Gif && item.ImgAnimate != null)
                {
                    // A GIF adds the Image held by its AnimateImage. A GIF notice without
                    // ImgAnimate adds nothing to either list.
                    list.Add(item.ImgAnimate.Image);
                    listimagename.Add(item.FullFilePath);
                }
            }
            return list;
        }

        /// <summary>
        /// 加好友请求处理后（同意、拒绝）显示处理结果：找 msgid 那条请求（msgid 为空时找 memid 发来的
        /// 未处理请求），把 state 作为它的处理状态。
        /// </summary>
        public void UpdateAddFriendState(string memid, string msgid, string state)
        {
            for (int i = 0; i < items.Count; i++)
            {
                MessageNoticeItem item = items[i];
                if (item.ContentType != MessageNoticeItem.SendOrReceiveContentType.SenAddFriendRequest)
                {
                    continue;
                }
                // Every matching item is updated, because the loop does not stop at the first
                // match. Without msgid, all unhandled requests from memid get the same state.
                bool match = string.IsNullOrEmpty(msgid)
                    ? item.Mseeage.FirstSenderID == memid && string.IsNullOrEmpty(item.HandleEventstate)
                    : item.Mseeage.msgId == msgid;
                if (match)
                {
                    item.HandleEventstate = state;
                }
            }
            Invalidate();
        }
    }
}
