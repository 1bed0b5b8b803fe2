/*
 * A borderless black window at 30% opacity with no taskbar entry. Any click on it raises ClickSend
 * with FormVeilClick, and the handler decides what to close.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace solnotra
{
    /// <summary>
    /// 遮罩窗口：弹出对话框时盖住主窗口和左侧通知，点击遮罩关闭对话框
    /// </summary>
    public class FormVeil : CCWin.SkinMain
    {
        public delegate void ClickEventHandler(object sender, About.ClickMoreItemEventArgs e);
        public event ClickEventHandler ClickSend;

        public FormVeil()
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.BackColor = Color.Black;
            this.Opacity = 0.3;
            // Only clicks on the form surface itself are caught, since it holds no child controls.
            this.MouseClick += new MouseEventHandler(FormVeil_MouseClick);
        }

        private void FormVeil_MouseClick(object sender, MouseEventArgs e)
        {
            if (ClickSend != null)
            {
                ClickSend(this, new About.ClickMoreItemEventArgs(About.ClickMoreType.FormVeilClick));
            }
        }
    }
}
