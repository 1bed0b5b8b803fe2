/*
 * Draws a borderless one-line notification strip with a head image, a nickname followed by a
 * colon, a line of chat text and a close button, shortening the name and the text with an ellipsis
 * so they fit. The Paint handler lays these out and stores the close button's area in RectClose.
 * MouseMove swaps between the two close images as the pointer enters or leaves that area. Click
 * tells subscribers Close or Detail depending on whether the click fell inside it. RectClose stays
 * empty until a paint has drawn a close image, so before that no point counts as on the close
 * button.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace solnotra
{
    public class AtTiShiForm : Form
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Leaves the images and text unset; the five-argument constructor is the one that supplies
        /// what Paint draws.
        /// </summary>
        public AtTiShiForm()
        {
            InitializeComponent();
        }

        private Image ImgHead;
        private Image CurrentClose;
        private Image m_ImgClose1;
        private Image m_ImgClose2;
        System.Drawing.Font contentfont = new System.Drawing.Font("微软雅黑", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
        string NickName = "";
        string chatcontent = "";
        System.Drawing.Size SizeHead = new System.Drawing.Size(17, 17);
        System.Drawing.Size SizeClose = new System.Drawing.Size(20, 20);
        /// <summary>
        /// Written by Paint and read by MouseMove and Click; the empty starting rectangle contains
        /// no point.
        /// </summary>
        System.Drawing.Rectangle RectClose = new System.Drawing.Rectangle(0, 0, 0, 0);
        int LeftMargin = 8;
        /// <summary>
        /// Fractions of the width left after the head, the close button and the margins, shared
        /// between the name and the chat text.
        /// </summary>
        double MaXNameWidth = 0.25;
        double MaxChatContent = 0.75;

        /// <summary>
        /// ImgClose1 is the normal close image and ImgClose2 the one shown while the pointer is
        /// over the close button.
        /// </summary>
        public AtTiShiForm(Image HeadImg1, string NickName1, string chatcontent1, Image ImgClose1, Image ImgClose2)
        {
            InitializeComponent();
            this.BackColor = System.Drawing.Color.FromArgb(Convert.ToInt32("bb", 16), Convert.ToInt32("db", 16), Convert.ToInt32("f9", 16));

            ImgHead = HeadImg1;
            NickName = NickName1;
            chatcontent = chatcontent1;
            m_ImgClose1 = ImgClose1;
            m_ImgClose2 = ImgClose2;
            CurrentClose = ImgClose1;
            // The strip is shown at 20% opacity, and nothing here changes that.
            this.Opacity = 0.2;
        }

        private void AtTiShiForm_Paint(object sender, PaintEventArgs e)
        {
            // Height is forced to 25 on every paint, so the centring below uses 25: the head sits
            // at Y (25-17)/2 = 4 and the close button at Y 2.
            this.Size = new Size(this.Width, 25);
            Rectangle RectHead = new Rectangle(LeftMargin, (this.Height - SizeHead.Height) / 2, SizeHead.Width, SizeHead.Height);
            e.Graphics.DrawImage(ImgHead, RectHead);
            if (CurrentClose != null)
            {
                // Right-aligned: with width 647, X = 647 - 8 - 2 - 20 = 617.
                RectClose = new Rectangle(this.Width - LeftMargin - 2 - SizeClose.Width, (this.Height - SizeClose.Height) / 2, SizeClose.Width, SizeClose.Height);
                e.Graphics.DrawImage(CurrentClose, RectClose);
            }
            SolidBrush brushFillforetext = new SolidBrush(Color.Black);
            SizeF size = e.Graphics.MeasureString(NickName, contentfont);
            PointF pt = new PointF(RectHead.X + RectHead.Width + LeftMargin, (this.Height - size.Height) / 2);
            // A width of 647 leaves 647 - 20 - 17 - 16 - 2 = 592 pixels, giving the name 148 and
            // the chat text 444.
            int maxNameWidth = (int)((this.Width - SizeClose.Width - SizeHead.Width - LeftMargin * 2 - 2) * MaXNameWidth);
            string NameString = NickName + ":";
            // Grows a prefix one character at a time until the prefix plus an ellipsis is wider
            // than the limit, then keeps one character fewer; if no prefix overflows, the full
            // name stays.
            if (size.Width > maxNameWidth)
            {
                for (int i = 1; i < NickName.Length - 1; i++)
                {
                    string s1 = NickName.Substring(0, i) + "...;";
                    size = e.Graphics.MeasureString(s1, contentfont);
                    if (size.Width > maxNameWidth)
                    {
                        NameString = NickName.Substring(0, i - 1) + "...:";
                        break;
                    }
                }
            }
            e.Graphics.DrawString(NameString, contentfont, brushFillforetext, pt);

            SizeF sizechat = e.Graphics.MeasureString(chatcontent, contentfont);
            size = e.Graphics.MeasureString(NameString, contentfont);
            // The chat text starts just after the measured, possibly shortened, name.
            pt = new PointF(RectHead.X + RectHead.Width + 10 + size.Width, (this.Height - sizechat.Height) / 2);

            string chatstr = chatcontent;
            int maxchatWidth = (int)((this.Width - SizeClose.Width - SizeHead.Width - LeftMargin * 2 - 2) * MaxChatContent);
            if (sizechat.Width > maxchatWidth)
            {
                for (int i = 1; i < chatcontent.Length; i++)
                {
                    string s1 = chatcontent.Substring(0, i) + "...;";
                    size = e.Graphics.MeasureString(s1, contentfont);
                    if (size.Width > maxchatWidth)
                    {
                        chatstr = chatcontent.Substring(0, i - 1) + "...";
                        break;
                    }
                }
            }
            e.Graphics.DrawString(chatstr, contentfont, brushFillforetext, pt);
        }

        private void AtTiShiForm_MouseMove(object sender, MouseEventArgs e)
        {
            bool isUpdate = false;
            if (RectClose.Contains(e.Location))
            {
                // The image is swapped only when the hover state changes, so moves within one
                // region cause no repaint.
                if (!CurrentClose.Equals(m_ImgClose2))
                {
                    isUpdate = true;
                    CurrentClose = m_ImgClose2;
                }
            }
            else
            {
                if (!CurrentClose.Equals(m_ImgClose1))
                {
                    isUpdate = true;
                    CurrentClose = m_ImgClose1;
                }
            }
            if (isUpdate)
            {
                // Only the close button's area is invalidated, not the whole strip.
                this.Invalidate(new Rectangle(RectClose.X, RectClose.Y, RectClose.Width, RectClose.Height));
            }
        }

        public enum ClickAtTishiType
        {
            Detail,
            Close
        }

        //AtTiShiForm 发生的点击事件，外部可以订阅它。
        public event ClickEventHandler ClickSend; //要用public event
        public delegate void ClickEventHandler(object sender, ClickAtTishiType e);

        private void AtTiShiForm_Click(object sender, EventArgs e)
        {
            // The click position is tested against RectClose as set by the last paint.
            Point p = new Point(((MouseEventArgs)e).X, ((MouseEventArgs)e).Y);
            // With no subscribers the click is ignored.
            if (ClickSend != null)
            {
                if (RectClose.Contains(p))
                {
                    ClickSend(this, ClickAtTishiType.Close);
                }
                else
                {
                    ClickSend(this, ClickAtTishiType.Detail);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // AtTiShiForm
            // 
            this.ClientSize = new System.Drawing.Size(647, 20);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "AtTiShiForm";
            this.Text = "AtTiShiForm";
            this.Click += new System.EventHandler(this.AtTiShiForm_Click);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.AtTiShiForm_Paint);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.AtTiShiForm_MouseMove);
            this.ResumeLayout(false);
        }
    }
}
