/*
 * Shows a window holding one HistortMessage chat-history control. The constructor sets the
 * control's voice-message images and display names, and Load fills its Items. Load builds
 * ChatHistoryMessageItem objects of several kinds and adds a time divider and an item made from
 * text plus an image to Items. Emoji tokens of the form [Emoji:name.png] in message text are
 * replaced with numbered placeholders, and the matching images are collected in a list attached to
 * the item.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace solnotra
{
    public partial class Form2 : Form
    {
        public Form2()
        {
            InitializeComponent();

            // The three received and three sent voice images are set here because
            // InitializeComponent does not assign them; the two names set below replace the values
            // the designer gave.
            histortMessage1.ReceiveYuYinImage1 = Properties.Resources.dui_fang_yu_yin_1;
            histortMessage1.ReceiveYuYinImage2 = Properties.Resources.dui_fang_yu_yin_2;
            histortMessage1.ReceiveYuYinImage3 = Properties.Resources.dui_fang_yu_yin_3;
            histortMessage1.SendYuYinImage1 = Properties.Resources.liao_tian_ji_lu_wo_fang_yu_yin_1;
            histortMessage1.SendYuYinImage2 = Properties.Resources.liao_tian_ji_lu_wo_fang_yu_yin_2;
            histortMessage1.SendYuYinImage3 = Properties.Resources.liao_tian_ji_lu_wo_fang_yu_yin_3;

            histortMessage1.Myname = "sunny";
            histortMessage1.YourName = "智能机器人";
        }

        private void Form2_Load(object sender, EventArgs e)
        {
            // The first item is a View_Time entry whose text and time are the same timestamp
            // string, with an empty fourth argument.
            _ChatPanel.HistoryMessage.ChatHistoryMessageItem.HistoryMessageType msgtype = _ChatPanel.HistoryMessage.ChatHistoryMessageItem.HistoryMessageType.View_Time;
            _ChatPanel.HistoryMessage.ChatHistoryMessageItem mymsg1 = new _ChatPanel.HistoryMessage.ChatHistoryMessageItem("2018-06-05 08:20", msgtype, "2018-06-05 08:20", "");

            histortMessage1.Items.Add(mymsg1);

            //show word
            msgtype = _ChatPanel.HistoryMessage.ChatHistoryMessageItem.HistoryMessageType.View_Word_Recvice;
            _ChatPanel.HistoryMessage.ChatHistoryMessageItem rmsg = new _ChatPanel.HistoryMessage.ChatHistoryMessageItem("安全证书是用来唯一确认安全电子商务交易方身份的工具。持卡人安全证书是付款卡的一种电子表示。由于它由证书管理中心做了数字签名，因此，任何第三方都无法修改证书的内容。任何信用卡持有人只有申请到相应的数字证书，才能参加安全电子商务的网上交易。商户数字证书是用来证明商户的身份以及它与收款行关系的，说明该商户可以接收付款卡的付款。由于商户证书是由证书管理中心做了数字签名，任何第三方都无法修改证书的", msgtype, "2018-06-05 07:20", "");

            msgtype = _ChatPanel.HistoryMessage.ChatHistoryMessageItem.HistoryMessageType.View_Word_Send;
            _ChatPanel.HistoryMessage.ChatHistoryMessageItem Mymsg1 = new _ChatPanel.HistoryMessage.ChatHistoryMessageItem("今天是个好日子2哈哈哈哈", msgtype, "2018-06-05 07:20", "");
            Mymsg1.sendername = "辛先生哈哈";

            msgtype = _ChatPanel.HistoryMessage.ChatHistoryMessageItem.HistoryMessageType.View_Word_Recvice;
            string nava = "户数字证书是用来证明商户的身份以及它与收款行关系的，说明该商户可以接收付款卡的付款。由于商户证书是由证书管理中心做了数字喜欢[Emoji:flowers_04_11.png]哈哈[Emoji:flowers_04_11.png][Emoji:flowers_04_11.png]我爱你啦啦阿拉啦啦玫瑰[Emoji:flowers_04_11.png]爱你爱你哟喜欢[Emoji:flowers_04_11.png]哈哈[Emoji:flowers_04_11.png][Emoji:flowers_04_11.png]我爱你啦啦阿拉啦啦玫瑰[Emoji:flowers_04_11.png]爱你爱你哟户数字证书是用来证明商户的身份以及它与收款行关系的，说明该商户可以接收付款卡的付款。由于商户证书是由证书管理中心做了数字";
            List<Image> ListEmoji = new List<Image>();
            
            int index = 0;
            Assembly myAssembly = Assembly.GetEntryAssembly();
            ResourceManager rm = new ResourceManager("solnotra.Properties.Emoji", myAssembly);
            // Each pass finds the first [Emoji token and the closing bracket after it. It looks
            // the name up in the Emoji resource set of the entry assembly and falls back to
            // bells_01_01 when the lookup returns null.
            while (nava.Contains("[Emoji"))
            {
                int start = nava.IndexOf("[Emoji");
                int end = nava.IndexOf("]", start);
                if (end != -1 && end > start)
                {
                    string emoji = nava.Substring(start, end - start + 1);
                    // For [Emoji:flowers_04_11.png], which is 25 characters, this takes 17
                    // characters from offset 7, giving flowers_04_11.png; the next line reduces it
                    // to flowers_04_11.
                    string filename = emoji.Substring(7, emoji.Length - 1 - 7);
                    filename = Path.GetFileNameWithoutExtension(filename);

                    Image img = (Image)rm.GetObject(filename);
                    if (img == null)
                        img = Properties.Emoji.bells_01_01;
                    ListEmoji.Add(img);
                    // Replace swaps every copy of this exact token, so a placeholder's number is
                    // its image's position in ListEmoji. Here the first pass turns all
                    // flowers_04_11 tokens into [表情符号0], index ends at 1 and ListEmoji holds one
                    // image.
                    nava = nava.Replace(emoji, "[表情符号" + index.ToString() + "]");
                    index++;
                }
            }

            // This overload takes a fifth argument of true; the emoji images are attached
            // afterwards through ListEmoji, lined up with the numbered placeholders left in nava.
            _ChatPanel.HistoryMessage.ChatHistoryMessageItem rmsg2 = new _ChatPanel.HistoryMessage.ChatHistoryMessageItem(nava, msgtype, "2018-06-05 07:20", "2018-06-05 07:20", true);
            rmsg2.ListEmoji = ListEmoji;

            // Built from a text and an image instead of a message type and times.
            _ChatPanel.HistoryMessage.ChatHistoryMessageItem AdminNameMsg = new _ChatPanel.HistoryMessage.ChatHistoryMessageItem("您已经将群名称改为哈哈哈哈信息嘻嘻嘻：由可以充分信任的第三方证实某一经鉴定的产品或服务符合特定标准或规范性文件的活动。NAS产品的认证通常是指是否通过国际上通用的安全标准。"
                                , Properties.Resources.tongzhixiaoxi);
            histortMessage1.Items.Add(AdminNameMsg);
        }
    }
}
