/*
 * A borderless, half-transparent viewer form that turns mouse input into ClickState notifications
 * sent through FormCustomEvent, and asks the RawImageShow2 held in RawImage for the image
 * rectangle, the zoom value and panning. WndProc does the core input work: it makes a 5-pixel
 * border act as resize edges, and a left press either starts panning the image (zoom above 100,
 * press inside the image) or starts a window move. Panning shares m_MouseDowm and LastPoint across
 * the press, move and release messages. A mouse move shows the side arrows and starts timShowTools
 * to slide the bottom toolbar up. timer1 polls the cursor and slides the toolbar back down once it
 * leaves the window. The context menu copies the image as HTML, saves a copy of its file, or adds
 * it to a favourites folder.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Text;

namespace solnotra
{
    public partial class RawImageShow : CoolImageDlg.ImageDlgBase
    {
        #region user win32 函数

        /// <summary>
        /// 释放鼠标捕获
        /// </summary>
        /// <returns></returns>
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        /// <summary>
        /// 拖动窗口
        /// </summary>
        /// <param name="hwnd"></param>
        /// <param name="wMsg"></param>
        /// <param name="wParam"></param>
        /// <param name="lParam"></param>
        /// <returns></returns>
        [DllImport("user32.dll")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);
        /// <summary>
        /// 获取鼠标位置
        /// </summary>
        /// <param name="lpPoint"></param>
        /// <returns></returns>
        [DllImport("user32")]
        public static extern bool GetCursorPos(out POINT lpPoint);

        #endregion

        #region user 常量

        /// <summary>
        /// Returned as m.Result from the NCHITTEST handler, so Windows treats the 5-pixel border
        /// strip as the matching resize edge or corner and runs its own resize loop.
        /// </summary>
        private const int HTLEFT = 10;                //左
        private const int HTRIGHT = 11;               //右
        private const int HTTOP = 12;                 //上
        private const int HTTOPLEFT = 13;             //左上
        private const int HTTOPRIGHT = 14;            //右上
        private const int HTBOTTOM = 15;              //下
        private const int HTBOTTOMLEFT = 16;          //左下
        private const int HTBOTTOMRIGHT = 17;         //右下

        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_MOVE = 0xF010;
        /// <summary>
        /// The value 2 is the same one WndProc passes as wParam with message 0xA1 to start a window
        /// move.
        /// </summary>
        public const int HTCAPTION = 0x0002;

        #endregion

        /// <summary>
        /// 鼠标位置
        /// </summary>
        public struct POINT
        {
            /// <summary>
            /// Two sequential 32-bit ints, which matches the Win32 POINT layout that GetCursorPos
            /// fills through the out parameter.
            /// </summary>
            public int X;
            public int Y;

            public POINT(int x, int y)
            {
                X = x;
                Y = y;
            }
        }

        /// <summary>
        ///  鼠标操作类型
        /// </summary>
        public enum ClickState
        {
            /// <summary>
            /// Sent in RawImageShowArgs.state. Each toolbar or arrow button's MouseUp raises one
            /// value, and the listener tells the actions apart only by this value.
            /// </summary>
            Last = 0,
            Next = 1,
            Raw = 2,
            Big = 3,
            Small = 4,
            Rotate = 5,
            Save = 6,
            SizeOrLocationChanged = 7,
            MenuLocationChanged = 8,
            Close = 9,
            MouseWheel = 10
        };

        public class RawImageShowArgs
        {
            /// <summary>
            /// The action being reported. It is the only field every constructor sets.
            /// </summary>
            public ClickState state;                //<! 当前状态
            public Size size = new Size(0, 0);        //<! 当前窗体大小
            public Point pos = new Point(0, 0);       //<! 当前窗体边角
            /// <summary>
            /// Set only by the wheel constructor. For every other state it stays 0, and for wheel
            /// events size and pos stay at (0,0).
            /// </summary>
            public int DelData;                     //<! 鼠标滚轮变化值

            /// <summary>
            /// Used for button, close and move events. pos is the form's Location in every case
            /// except MenuLocationChanged, where it is the raw button's client position.
            /// </summary>
            public RawImageShowArgs(ClickState state1, Size size1, Point pos1)
            {
                state = state1;
                size = size1;
                pos = pos1;
            }

            /// <summary>
            /// Used only by OnMouseWheel. DelData1 is the raw wheel Delta, positive when the wheel
            /// turns away from the user.
            /// </summary>
            public RawImageShowArgs(ClickState state1, int DelData1)
            {
                state = state1;
                DelData = DelData1;
            }
        }

        /// <summary>
        /// Signature of every notification this form raises. The sender is always this form.
        /// </summary>
        public delegate void mydelegate(object sender, RawImageShowArgs Args);
        /// <summary>
        /// A plain delegate field rather than an event. Every raiser checks it for null first, and
        /// assigning it with = replaces any earlier handler.
        /// </summary>
        public mydelegate FormCustomEvent;
        /// <summary>
        /// Supplies the image size, zoom value, panning and ImageName. Input handling calls it on
        /// nearly every press and move, so it must be set before the form takes input. WndProc and
        /// the mouse-move handler catch exceptions from it.
        /// </summary>
        public RawImageShow2 RawImage;

        /// <summary>
        /// Client coordinates of the previous drag point. Each panning step passes it and the new
        /// point to SetBackGroundImage and then replaces it, so the listener always receives
        /// consecutive point pairs.
        /// </summary>
        private Point LastPoint = new Point(0, 0);
        private Point MouseDownPos = new Point(0, 0);

        /// <summary>
        /// DlgBgImg is assigned before InitializeComponent. The toolbar layout below is computed
        /// against the designer size of 600x400 before Size is replaced, which is why Load repeats
        /// it.
        /// </summary>
        public RawImageShow(Size size, RawImageShow2 ss)
        {
            DlgBgImg = global::solnotra.Properties.Resources.desktopmasks_bk;
            this.InitializeComponent();
            RawImage = ss;
            this.pictureBoxlast.Visible = false;
            this.pictureBoxnext.Visible = false;
            this.timer1.Enabled = false;

            // 242 is the width of the five-button strip. With Width 600, locationX is (600-242)/2
            // = 179, giving raw 201, big 245, small 289, rotate 333 and save 377: 22-pixel buttons
            // spaced 44 apart.
            int locationX = (this.Width - 242) / 2;
            // Y equals the form height, so every toolbar button starts just below the visible
            // client area and stays hidden until timShowTools slides it up.
            pictureBoxraw.Location = new Point(locationX + 22, this.Height);
            pictureBoxbig.Location = new Point(locationX + 66, this.Height);
            pictureBoxsmall.Location = new Point(locationX + 110, this.Height);
            pictureBoxrotate.Location = new Point(locationX + 154, this.Height);
            pictureBoxsave.Location = new Point(locationX + 198, this.Height);
            int Ypos = this.Height;
            pictureBoxsmall.Top = pictureBoxraw.Top = Ypos;
            pictureBoxsave.Top = pictureBoxrotate.Top = pictureBoxbig.Top = Ypos;
                     
            this.ShowInTaskbar = false;
            // Changing Size here does not move the toolbar. RawImageShow_Load recomputes the
            // positions from the final size.
            this.Size = size;
            this.StartPosition = FormStartPosition.CenterScreen;

            // Wheel input has no designer hookup, so it is wired here to OnMouseWheel.
            this.MouseWheel += OnMouseWheel;
        }

        /// <summary>
        /// In the shown code it is only ever assigned null. The WM_LBUTTONUP branch re-applies the
        /// final drag step only when it is non-null.
        /// </summary>
        Bitmap RawBitmap = null;   

        /// <summary>
        /// Ends any pan in progress and forwards e.Delta (usually a multiple of 120) to the
        /// listener, which decides what the wheel does.
        /// </summary>
        public void OnMouseWheel(object sender, MouseEventArgs e)
        {
            m_MouseDowm = false;
            RawBitmap = null;
            if (this.FormCustomEvent != null)
            {
                this.FormCustomEvent(this, new RawImageShowArgs(ClickState.MouseWheel, e.Delta));
            }
        }

        #region 处理移动图片和拉伸窗体的消息

        /// <summary>
        /// Handles raw messages so that one left press can pan the image, move the window or resize
        /// it, depending on where it lands and on the zoom.
        /// </summary>
        protected override void WndProc(ref Message m)
        {

            switch (m.Msg)
            {
                // The base handler runs first and sets its own result. That result is overridden
                // only inside the 5-pixel band. With a 600x400 client, (598,200) becomes HTRIGHT
                // and (3,398) becomes HTBOTTOMLEFT. Interior points keep the base result, so the
                // press still reaches WM_LBUTTONDOWN.
                case 0x0084:            //NCHITTEST - hit test
                    base.WndProc(ref m);

                    // LParam packs screen coordinates as low word X and high word Y. Each word is
                    // cast to short, so on a monitor left of or above the primary one a
                    // negative coordinate such as -10 keeps its sign.
                    Point vPoint = new Point((short)((int)m.LParam & 0xFFFF),
                        (short)((int)m.LParam >> 16 & 0xFFFF));

                    // The hit-test comparisons below are made against ClientSize, so the screen
                    // point must be converted first.
                    vPoint = PointToClient(vPoint);
                    //调整当前窗体拉伸大小
                    if (vPoint.X <= 5)
                        if (vPoint.Y <= 5)
                            m.Result = (IntPtr)HTTOPLEFT;
                        else if (vPoint.Y >= ClientSize.Height - 5)
                            m.Result = (IntPtr)HTBOTTOMLEFT;
                        else m.Result = (IntPtr)HTLEFT;
                    else if (vPoint.X >= ClientSize.Width - 5)
                        if (vPoint.Y <= 5)
                            m.Result = (IntPtr)HTTOPRIGHT;
                        else if (vPoint.Y >= ClientSize.Height - 5)
                            m.Result = (IntPtr)HTBOTTOMRIGHT;
                        else m.Result = (IntPtr)HTRIGHT;
                    else if (vPoint.Y <= 5)
                        m.Result = (IntPtr)HTTOP;
                    else if (vPoint.Y >= ClientSize.Height - 5)
                        m.Result = (IntPtr)HTBOTTOM;
                    break;

                // Client-area press. Inside the centered image rectangle with zoom above 100 it
                // starts a pan. In every other case it is rewritten into a caption press so that
                // Windows drags the window.
                case 0x0201:              //WM_LBUTTONDOWN
                    try
                    {                      
                        // Client coordinates of a press inside the window are non-negative, so no
                        // sign extension is needed here, unlike the hit-test case.
                        Point mouseDowmPos = new Point((int)m.LParam & 0xFFFF, (int)m.LParam >> 16 & 0xFFFF);
                        Size BgSize = RawImage.GetBackGroundImageSize();
                        // The image is assumed centered in the form. With a 600x400 form and a
                        // 400x300 image the rectangle runs from (100,50) to (500,350).
                        Rectangle rect = new Rectangle(new Point((Width - BgSize.Width) / 2, (Height - BgSize.Height) / 2), BgSize);
                        if (rect.Contains(mouseDowmPos))
                        {
                            // Only a zoomed-in image can be dragged. At zoom 100 or less, pressing
                            // on the image moves the window instead.
                            if (RawImage.GetZoomPara() > 100)
                            {
                                
                                LastPoint = mouseDowmPos;
                                m_MouseDowm = true;
                            }
                            else
                            {
                                // 0xA1 is WM_NCLBUTTONDOWN and wParam 2 is HTCAPTION. Passing it
                                // to the base handler starts the system move loop, and each move
                                // then raises LocationChanged.
                                m.Msg = 0xA1;
                                m.LParam = IntPtr.Zero;
                                m.WParam = new IntPtr(2);
                                base.WndProc(ref m);
                            }
                        }                             
                        else               
                        {
                            m.Msg = 0xA1;
                            m.LParam = IntPtr.Zero;
                            m.WParam = new IntPtr(2);
                            base.WndProc(ref m);
                        }
                    }
                    catch 
                    {
                        // If a RawImage call throws, the original press is handed to the base
                        // handler unchanged.
                        base.WndProc(ref m);
                    }
                    // Forces a full garbage collection on every left press, whichever branch ran.
                    GC.Collect();                 
                    
                    break;        
                    
                // Pans only while a press that started inside the zoomed image is held. The base
                // call always runs afterwards, so RawImageShow_MouseMove still fires for arrow and
                // toolbar handling.
                case 0x0200:             //WM_MOUSEMOVE
                    try
                    {
                        if (m_MouseDowm)
                        {
                            Point mouseMovePos = new Point((int)m.LParam & 0xFFFF, (int)m.LParam >> 16 & 0xFFFF);
                            RawImage.SetBackGroundImage(LastPoint, mouseMovePos);   
                            LastPoint = mouseMovePos;                         
                        }
                    }
                    catch
                    {
                        
                    }
                    base.WndProc(ref m);
                    break;

                // Ends the pan. The base call still raises the form's MouseUp event, which clears
                // the same flag.
                case 0x0202:             //WM_LBUTTONUP
                    try
                    {
                        if (m_MouseDowm)
                        {
                            if (RawBitmap != null)
                            {           
                                Point mouseUpPos = new Point((int)m.LParam & 0xFFFF, (int)m.LParam >> 16 & 0xFFFF);
                                RawImage.SetBackGroundImage(LastPoint, mouseUpPos);
                            }
                          }
                    }
                    catch
                    {

                    }
                    // Cleared even when the final pan step throws, so a failed call cannot leave
                    // the form panning.
                    m_MouseDowm = false;
                    base.WndProc(ref m);
                    break;
                    
                // The base handler is not called, so the second press of a double click neither
                // pans nor moves the window.
                case 0x0203:             //WM_LBUTTONDBLCLK
                    break;

                default:
                    base.WndProc(ref m);
                    break;

            }
        }

        #endregion

        #region 重画事件


        /// <summary>
        /// Repositions the edge controls on every paint so they follow resizes. In a 600x400 form
        /// the previous arrow lands at (0,178), the next arrow at (534,178) and the close button at
        /// (560,4). Both arrows are 44 high, so reusing pictureBoxlast.Height gives the same Y.
        /// </summary>
        private void RawImageShow_Paint(object sender, PaintEventArgs e)
        {
           pictureBoxlast.Location = new Point(0, (this.Height - pictureBoxlast.Height) / 2);
            pictureBoxnext.Location = new Point(this.Width - pictureBoxnext.Width, (this.Height - pictureBoxlast.Height) / 2);
            pictureBoxclose.Location = new Point(this.Width -pictureBoxclose.Width - 4, 4);
      
        }
        #endregion

        #region 摩擦大小，移动位置发消息出去
        /// <summary>
        /// Raised during system moves and resizes. It is reported only while the form is visible,
        /// so setting the position before the form is shown sends no notification.
        /// </summary>
        private void RawImageShow_LocationChanged(object sender, EventArgs e)
        {
            m_MouseDowm = false;
            RawBitmap = null;
            if (this.FormCustomEvent != null && this.Visible == true)
            {
                RawImageShowArgs Args = new RawImageShowArgs(ClickState.SizeOrLocationChanged, this.Size, this.Location);
                this.FormCustomEvent(this, Args);
            }
        }
        /// <summary>
        /// Repeats the constructor's toolbar layout against the size that is final by now, keeping
        /// the buttons hidden just below the client area.
        /// </summary>
        private void RawImageShow_Load(object sender, EventArgs e)
        {
            int locationX = (this.Width - 242) / 2;
            pictureBoxraw.Location = new Point(locationX + 22, this.Height);
            pictureBoxbig.Location = new Point(locationX + 66, this.Height);
            pictureBoxsmall.Location = new Point(locationX + 110, this.Height);
            pictureBoxrotate.Location = new Point(locationX + 154, this.Height);
            pictureBoxsave.Location = new Point(locationX + 198, this.Height);
            int Ypos = this.Height;
            pictureBoxsmall.Top = pictureBoxraw.Top = Ypos;
            pictureBoxsave.Top = pictureBoxrotate.Top = pictureBoxbig.Top = Ypos;
        }
        /// <summary>
        /// Reports ClickState.Big with the current size and location.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            m_MouseDowm = false;
            RawBitmap = null;
            if (this.FormCustomEvent != null)
            {
                RawImageShowArgs Args = new RawImageShowArgs(ClickState.Big, this.Size, this.Location);
                this.FormCustomEvent(this, Args);
            }
        }
        
        #endregion

        #region 按钮控件事件

        #region pictureBoxclose事件
        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictureBoxclose_MouseEnter(object sender, EventArgs e)
        {
            // Every button uses the same three-image pattern: _1 normal, _2 hover, _3 pressed. The
            // cursor is set on the form, and child controls without their own cursor show the
            // form's cursor.
            this.Cursor = Cursors.Hand;
            pictureBoxclose.Image = global::solnotra.Properties.Resources.zhao_pian_guan_bi_2;
        }
        private void pictureBoxclose_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            pictureBoxclose.Image = global::solnotra.Properties.Resources.zhao_pian_guan_bi_1;
        }
        private void pictureBoxclose_MouseDown(object sender, MouseEventArgs e)
        {
            pictureBoxclose.Image = global::solnotra.Properties.Resources.zhao_pian_guan_bi_3;
        }
        /// <summary>
        /// A control that received the press also receives MouseUp when the button is released
        /// outside it, so the action fires even if the user drags off the button before releasing.
        /// </summary>
        private void pictureBoxclose_MouseUp(object sender, MouseEventArgs e)
        {
            pictureBoxclose.Image = global::solnotra.Properties.Resources.zhao_pian_guan_bi_1;
            m_MouseDowm = false;
            if (this.FormCustomEvent != null)
            {
                // The form does not close itself here. Closing is left to the FormCustomEvent
                // listener.
                this.FormCustomEvent(this, new RawImageShowArgs(ClickState.Close, this.Size, this.Location));
            }
        }
        #endregion

        #region 前一张
        //pictureBoxlast

        private void pictureBoxlast_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
            pictureBoxlast.Image = global::solnotra.Properties.Resources.tu_pian_shang_fan_ye_2;
        }
        private void pictureBoxlast_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            pictureBoxlast.Image = global::solnotra.Properties.Resources.tu_pian_shang_fan_ye_1;
        }

        private void pictureBoxlast_MouseDown(object sender, MouseEventArgs e)
        {
            pictureBoxlast.Image = global::solnotra.Properties.Resources.tu_pian_shang_fan_ye_3;
        }

        private void pictureBoxlast_MouseUp(object sender, MouseEventArgs e)
        {
            // RawBitmap is cleared both before and after the callback, so anything assigned to it
            // while the listener runs is discarded.
            pictureBoxlast.Image = global::solnotra.Properties.Resources.tu_pian_shang_fan_ye_1;
            m_MouseDowm = false;
            RawBitmap = null;
            if (this.FormCustomEvent != null)
            {
                this.FormCustomEvent(this, new RawImageShowArgs(ClickState.Last, this.Size, this.Location));
            }
            RawBitmap = null;
        }
        #endregion    

        #region 后一张
        //pictureBoxnext
        private void pictureBoxnext_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
            pictureBoxnext.Image = global::solnotra.Properties.Resources.tu_pian_xia_fan_ye_2;
        }

        private void pictureBoxnext_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            pictureBoxnext.Image = global::solnotra.Properties.Resources.tu_pian_xia_fan_ye_1;
        }

        private void pictureBoxnext_MouseDown(object sender, MouseEventArgs e)
        {
            pictureBoxnext.Image = global::solnotra.Properties.Resources.tu_pian_xia_fan_ye_3;
        }
      
        private void pictureBoxnext_MouseUp(object sender, MouseEventArgs e)
        {
            pictureBoxnext.Image = global::solnotra.Properties.Resources.tu_pian_xia_fan_ye_1;
            m_MouseDowm = false;
            RawBitmap = null;
            if (this.FormCustomEvent != null)
            {
                this.FormCustomEvent(this, new RawImageShowArgs(ClickState.Next, this.Size, this.Location));
            }
            RawBitmap = null;
        }
        #endregion 

        #region 原始效果 raw
        private void pictureBoxraw_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
            pictureBoxraw.Image = global::solnotra.Properties.Resources.yuan_chi_chun_icon_2;
        }

        private void pictureBoxraw_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            pictureBoxraw.Image = global::solnotra.Properties.Resources.yuan_chi_chun_icon_1;
        }

        private void pictureBoxraw_MouseDown(object sender, MouseEventArgs e)
        {
            pictureBoxraw.Image = global::solnotra.Properties.Resources.yuan_chi_chun_icon_3;
        }

        private void pictureBoxraw_MouseUp(object sender, MouseEventArgs e)
        {
            pictureBoxraw.Image = global::solnotra.Properties.Resources.yuan_chi_chun_icon_1;
            // Clears the drag state before notifying, so a reset to the original view cannot be
            // followed by a leftover pan step.
            RawBitmap = null;
            m_MouseDowm = false;
            if (this.FormCustomEvent != null)
            {
                this.FormCustomEvent(this, new RawImageShowArgs(ClickState.Raw, this.Size, this.Location));
            }
        }
        #endregion

        #region 图片变大       
        private void pictureBoxbig_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
            pictureBoxbig.Image = global::solnotra.Properties.Resources.fang_da_2;
        }

        private void pictureBoxbig_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            pictureBoxbig.Image = global::solnotra.Properties.Resources.fang_da_1;
        }

        private void pictureBoxbig_MouseUp(object sender, MouseEventArgs e)
        {
            // Unlike the raw, small, rotate and arrow buttons, this one clears only m_MouseDowm
            // and leaves RawBitmap as it is.
            pictureBoxbig.Image = global::solnotra.Properties.Resources.fang_da_1;
            m_MouseDowm = false;
            if (this.FormCustomEvent != null)
            {
                this.FormCustomEvent(this, new RawImageShowArgs(ClickState.Big, this.Size, this.Location));
            }
        }

        private void pictureBoxbig_MouseDown(object sender, MouseEventArgs e)
        {
            pictureBoxbig.Image = global::solnotra.Properties.Resources.fang_da_3;
        }

        #endregion

        #region 图片变小
        private void pictureBoxsmall_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
            pictureBoxsmall.Image = global::solnotra.Properties.Resources.suo_xiao_2;
        }

        private void pictureBoxsmall_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            pictureBoxsmall.Image = global::solnotra.Properties.Resources.suo_xiao_1;
        }

        private void pictureBoxsmall_MouseDown(object sender, MouseEventArgs e)
        {
            pictureBoxsmall.Image = global::solnotra.Properties.Resources.suo_xiao_3;
        }

        private void pictureBoxsmall_MouseUp(object sender, MouseEventArgs e)
        {
            // Same flow as the other buttons: the image goes back to normal, drag state is cleared
            // and ClickState.Small is sent with the current size and location.
            pictureBoxsmall.Image = global::solnotra.Properties.Resources.suo_xiao_1;
            m_MouseDowm = false;
            RawBitmap = null;
            if (this.FormCustomEvent != null)
            {
                this.FormCustomEvent(this, new RawImageShowArgs(ClickState.Small, this.Size, this.Location));
            }
        }
        #endregion

        #region 图片旋转
        private void pictureBoxrotate_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
            pictureBoxrotate.Image = global::solnotra.Properties.Resources.xuan_zhuan_2;
        }

        private void pictureBoxrotate_MouseDown(object sender, MouseEventArgs e)
        {
            pictureBoxrotate.Image = global::solnotra.Properties.Resources.xuan_zhuan_3;
        }

        private void pictureBoxrotate_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            pictureBoxrotate.Image = global::solnotra.Properties.Resources.xuan_zhuan_1;
        }

        private void pictureBoxrotate_MouseUp(object sender, MouseEventArgs e)
        {
            // Sends ClickState.Rotate. The form's own state does not change apart from clearing
            // the drag fields.
            pictureBoxrotate.Image = global::solnotra.Properties.Resources.xuan_zhuan_1;
            m_MouseDowm = false;
            RawBitmap = null;
            if (this.FormCustomEvent != null)
            {
                this.FormCustomEvent(this, new RawImageShowArgs(ClickState.Rotate, this.Size, this.Location));
            }
        }
        #endregion

        #region 图片保存下载
        private void pictureBoxsave_MouseDown(object sender, MouseEventArgs e)
        {
            pictureBoxsave.Image = global::solnotra.Properties.Resources.tu_pian_bao_chun_dao_dian_nao_3;
        }

        private void pictureBoxsave_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
            pictureBoxsave.Image = global::solnotra.Properties.Resources.tu_pian_bao_chun_dao_dian_nao_2;
        }

        private void pictureBoxsave_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            pictureBoxsave.Image = global::solnotra.Properties.Resources.tu_pian_bao_chun_dao_dian_nao_1;
        }

        private void pictureBoxsave_MouseUp(object sender, MouseEventArgs e)
        {
            // Clears neither m_MouseDowm nor RawBitmap. It only reports ClickState.Save.
            pictureBoxsave.Image = global::solnotra.Properties.Resources.tu_pian_bao_chun_dao_dian_nao_1;
            if (this.FormCustomEvent != null)
            {
                this.FormCustomEvent(this, new RawImageShowArgs(ClickState.Save, this.Size, this.Location));
            }
        }
        #endregion
        #endregion
        
        /// <summary>
        /// 鼠标移动事件，响应箭头消失和上下工具显示
        /// </summary>      
        private void RawImageShow_MouseMove(object sender, MouseEventArgs e)
        {
            // Runs only while the cursor is over the form itself, not over a child picture box.
            // Any exception, such as one from RawImage, is swallowed.
            try
            {
                if (!timer1.Enabled)
                {
                    // Starting timer1 on the first move begins the polling that hides the arrows
                    // and toolbar once the cursor leaves.
                    this.timer1.Enabled = true;
                }
                const int DELAYWIDTH = 100;                                             //!< 鼠标移动离左右图片切换100距离出现按钮
                // With Width 600, x=80 shows the previous arrow and x=520 (at least 500) shows the
                // next arrow. Each arrow is hidden again as soon as the cursor leaves its
                // 100-pixel band.
                if (e.X <= DELAYWIDTH)
                {
                    pictureBoxlast.Size = new Size(66, 44);
                    this.pictureBoxlast.Visible = true;
                }
                else
                {
                    this.pictureBoxlast.Visible = false;
                }
                if (e.X >= this.Width - DELAYWIDTH)
                {
                    this.pictureBoxnext.Size = new Size(66, 44);
                    this.pictureBoxnext.Visible = true;
                }
                else
                {
                    this.pictureBoxnext.Visible = false;
                }

                const int LowYPox = 44;
                // Moving within the bottom 44 pixels starts the slide-up once. The flag stops
                // later moves from restarting the timer while the toolbar is already up.
                if (e.Y >= this.Height - LowYPox && e.Y <= this.Height && !timShowToolsflag)
                {
                    this.timShowToolsflag = true;
                    this.timShowTools.Start();
                }

                Size BgSize = RawImage.GetBackGroundImageSize();
                Rectangle rect = new Rectangle(new Point((Width - BgSize.Width) / 2, (Height - BgSize.Height) / 2), BgSize);

                // The hand cursor marks the same centered image rectangle that WndProc uses to
                // decide between panning and moving.
                this.Cursor = rect.Contains(e.Location) ? Cursors.Hand : Cursors.Default;
            }
            catch { }
        }
        /// <summary>
        /// 鼠标移动事件：用于出现上下左右按钮的 无鼠标自动消失
        /// </summary>      
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Polls the screen cursor against the window bounds at the default 100 ms timer
            // interval. With Location (100,100) and Width 600, an X of 710 counts as outside.
            Point lpPoint = Cursor.Position;
            if (lpPoint.X < Location.X || lpPoint.X > Location.X + this.Width)
            {
                this.pictureBoxlast.Visible = false;
                this.pictureBoxnext.Visible = false;
                // Clearing the flag reverses the animation direction, so the restarted
                // timShowTools slides the toolbar back down.
                if (timShowToolsflag)
                {
                    timShowToolsflag = false;
                    this.timShowTools.Start();
                }
            }
            // Same check for the vertical bounds. The comparisons are not symmetric: the top edge
            // itself counts as outside, but the bottom edge does not.
            if (lpPoint.Y > this.Height + Location.Y || lpPoint.Y <= Location.Y)
            {
                this.pictureBoxlast.Visible = false;
                this.pictureBoxnext.Visible = false;
                if (timShowToolsflag)
                {
                    timShowToolsflag = false;
                    this.timShowTools.Start();
                }
            }
        }

        /// <summary>
        /// Pixels moved per timShowTools tick. The same value is also the gap left between the
        /// raised toolbar and the bottom edge.
        /// </summary>
        private const int AniSpeed = 10;             //底部工具出现和隐藏动画速度

        /// <summary>
        /// True only between a left press inside a zoomed image and the release. Nearly every other
        /// action clears it, so a stray move cannot pan.
        /// </summary>
        private bool m_MouseDowm;
        /// <summary>
        /// Direction of the toolbar animation: true slides the toolbar up or keeps it shown, false
        /// slides it down.
        /// </summary>
        private bool timShowToolsflag;

        /// <summary>
        /// Moves the raw button by AniSpeed each tick and keeps the other four buttons aligned to
        /// it. With Height 400, going up steps 390, 380, 370, then 360 is below 368 and clamps at
        /// 368. Going down steps 378, 388, 398, 408 and clamps at 400. The timer stops at each end.
        /// </summary>
        private void timShowTools_Tick(object sender, EventArgs e)
        {
            if (timShowToolsflag)
            {
                pictureBoxraw.Top -= AniSpeed;
                if (pictureBoxraw.Top < this.Height - pictureBoxraw.Height - AniSpeed)
                {
                    pictureBoxraw.Top = this.Height - pictureBoxraw.Height - AniSpeed;
                    this.timShowTools.Stop();
                }
                int locationX = (this.Width - 242) / 2;
                pictureBoxraw.Location = new Point(locationX + 22, pictureBoxraw.Top);
                pictureBoxbig.Location = new Point(locationX + 66, pictureBoxraw.Top);
                pictureBoxsmall.Location = new Point(locationX + 110, pictureBoxraw.Top);
                pictureBoxrotate.Location = new Point(locationX + 154, pictureBoxraw.Top);
                pictureBoxsave.Location = new Point(locationX + 198, pictureBoxraw.Top);
            }
            else
            {
                pictureBoxraw.Top += AniSpeed;
                if (pictureBoxraw.Top >= this.Height)
                {
                    pictureBoxraw.Top = this.Height;
                    this.timShowTools.Stop();
                }
                int locationX = (this.Width - 242) / 2;
                pictureBoxraw.Location = new Point(locationX + 22, pictureBoxraw.Top);
                pictureBoxbig.Location = new Point(locationX + 66, pictureBoxraw.Top);
                pictureBoxsmall.Location = new Point(locationX + 110, pictureBoxraw.Top);
                pictureBoxrotate.Location = new Point(locationX + 154, pictureBoxraw.Top);
                pictureBoxsave.Location = new Point(locationX + 198, pictureBoxraw.Top);
            }
            m_MouseDowm = false;
            RawBitmap = null;
            if (this.FormCustomEvent != null)
            {
                // Every animation tick reports the raw button's current client position, not the
                // form's location, so the listener can follow the toolbar as it moves.
                this.FormCustomEvent(this, new RawImageShowArgs(ClickState.MenuLocationChanged, this.Size, new Point(pictureBoxraw.Location.X, pictureBoxraw.Location.Y)));
            }
        }

        /// <summary>
        /// Backup for the WndProc release handling: any mouse-up reaching the form ends panning.
        /// </summary>
        private void RawImageShow_MouseUp(object sender, MouseEventArgs e)
        {
            m_MouseDowm = false;
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string fileName = RawImage.ImageName;

            // This builds a CF_HTML clipboard block holding an img tag that points at the local
            // file. The offset header values are computed from the UTF-8 byte lengths of the
            // parts.
            string headerFormat = "Version:0.9\r\n"
+ "StartHTML:{0:D8}\r\n"
+ "EndHTML:{1:D8}\r\n"
+ "StartFragment:{2:D8}\r\n"
+ "EndFragment:{3:D8}\r\n"
+ "SourceURL:file:///C:/Develop/ADITALL/MIXER/playerAS3/bin/sharp-copy-test.html\r\n";
            string pre = "<html>\r\n<body>\r\n<!--StartFragment-->";
            string fragment = "<img src=\"file:///" + fileName.Replace("\\", "/") + "\" />";
            string post = "<!--EndFragment-->\r\n</body>\r\n</html>";
            // Each offset is zero-padded to 8 digits by D8. The header formatted with zeros
            // therefore has the same byte length as the final one, which makes it a valid measure
            // of where the HTML starts.
            int startHtml = Encoding.UTF8.GetByteCount(string.Format(headerFormat, 0, 0, 0, 0));
            int startFragment = startHtml + Encoding.UTF8.GetByteCount(pre);
            int endFragment = startFragment + Encoding.UTF8.GetByteCount(fragment);
            // The offsets are byte counts, so a path with non-ASCII characters moves the end
            // offsets by more than its character count.
            int endHtml = endFragment + Encoding.UTF8.GetByteCount(post);
            string clip = string.Format(headerFormat, startHtml, endHtml, startFragment, endFragment)
+ pre + fragment + post;

            // Any other clipboard formats are dropped, and only the HTML block is placed.
            Clipboard.Clear();
            Clipboard.SetText(clip, TextDataFormat.Html);
        }

        private void ToolStripMenuItemSaveImg_Click(object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog sa = new SaveFileDialog();
                sa.Title = "图片另存为...";
                // The dialog starts in the user's documents folder and falls back to the drive
                // root if that path is empty.
                string selectPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                if (string.IsNullOrEmpty(selectPath))
                {
                    selectPath = "C:\\";
                }
                sa.InitialDirectory = selectPath;       //!< 默认另存路径

                // The default name is a fixed prefix plus a 14-digit local timestamp down to
                // seconds. The extension comes from the filter.
                sa.FileName = "图片" + DateTime.Now.ToString("yyyyMMddHHmmss");      //!< 另存后的图片名称

                string fileName = RawImage.ImageName;
                string Extension = System.IO.Path.GetExtension(fileName);
                // Only the source file's own extension is offered. For a.png the filter is
                // 图像文件(*.png)|*.png, and a name without an extension gives the pattern *.
                string Filter = "图像文件(*" + Extension + ")|*" + Extension;
                sa.Filter = Filter;             //!< 过滤后缀      

                if (sa.ShowDialog() == DialogResult.OK)
                {
                    // The file bytes are copied as they are, with no re-encoding, and an existing
                    // target is overwritten. Any failure is swallowed.
                    System.IO.File.Copy(fileName, sa.FileName, true);
                }
            }
            catch
            {

            }
        }

        private void AddEmotionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                string src = RawImage.ImageName;
                // The target folder is Func.FavoriteExpression placed next to the parent folder of
                // Func.ChatPersonImagePath. It is created on first use.
                string dst = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Func.ChatPersonImagePath), Func.FavoriteExpression);
                if (!System.IO.Directory.Exists(dst))
                {
                    System.IO.Directory.CreateDirectory(dst);
                }
                dst =  System.IO.Path.Combine(dst,System.IO.Path.GetFileName(src));
                // If a file with the same name is already there, it is kept and the new image is
                // not copied, but the record below is still written.
                if (!System.IO.File.Exists(dst))
                {
                    System.IO.File.Copy(src, dst);
                }
                string time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff");
                bool add_flag = false;
                // Records the file name with a millisecond timestamp through
                // XmlHelper4.AddEmotion. add_flag and the returned value are not read afterwards.
                bool update_falg = solnotra.Tool.XmlHelper4.AddEmotion(Func.FavoriteExpression, Func.database, System.IO.Path.GetFileName(src), time, ref add_flag);
              
            }
            catch
            {

            }
        }
    }
}
