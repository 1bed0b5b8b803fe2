/*
 * Frames a DotNetBar TextBoxX inside a panel and tints panel, text box and border together through
 * BackColorCur. The color is lighter while the pointer hovers, darker while the text box has
 * focus, and the normal gray otherwise. bEditing is set on Enter and cleared on Leave, and keeps
 * the edit color while the pointer moves in and out. On leave events, IsMouseInControl decides
 * whether the pointer really left the outer control or only crossed between panel and text box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace mibeDex
{
    public partial class SolnotraTextBox : UserControl
    {
        public SolnotraTextBox()
        {
            InitializeComponent();
            BackColorNormal = Color.FromArgb(238, 238, 238);    // 一般状态
            BackColorEnter = Color.FromArgb(247, 247, 247);     // 鼠标悬停状态
            BackColorCur = Color.FromArgb(238, 238, 238);
            BackColorEdit = Color.FromArgb(227, 227, 227);      // 编辑状态下
        }

        // 重写文本属性
        public override string Text
        {
            get { return textBox.Text; }
            set { textBox.Text = value; }
        }

        // 获取文本框属性
        public TextBox InnerTextBox
        {
            // Typed as TextBox, so DotNetBar members such as Border need a cast.
            get { return textBox; }
        }

        Color backColorNormal = new Color();
        // 获取或设置 颜色值  Normal状态
        public Color BackColorNormal
        {
            get { return backColorNormal; }
            set { backColorNormal = value; }
        }

        Color backColorEnter = new Color();
        // 获取或设置 颜色值  Enter状态
        public Color BackColorEnter
        {
            get { return backColorEnter; }
            set { backColorEnter = value; }
        }

        Color backColorEdit = new Color();
        // 获取或设置 颜色值  Press状态
        public Color BackColorEdit
        {
            get { return backColorEdit; }
            set { backColorEdit = value; }
        }

        Color backColorCur = new Color();
        // 获取或设置 颜色值 当前状态
        public Color BackColorCur
        {
            get { return backColorCur; }
            set
            {
                backColorCur = value;

                SuspendLayout();
                // 统一背景色
                this.BackColor = backColorCur;
                // Border color equals the background, so no visible border is drawn in any state.
                textBox.Border.BorderColor = backColorCur;
                textBox.BackColor = backColorCur;
                ResumeLayout();
            }
        }


        bool bEditing = false;


        // 判断鼠标是否还在 Control 的作用范围内
        private bool IsMouseInControl()
        {
            // Bounds are strict: with the 348 by 40 size, only X 1 to 347 and Y 1 to 39 count as
            // inside, so p = (0, 20) is outside.
            System.Drawing.Point p = this.PointToClient(MousePosition);
            if (p.X > 0
                && p.Y > 0
                && p.X < this.Width
                && p.Y < this.Height)
            {
                return true;
            }
            return false;
        }

        private void SolnotraTextBox_MouseEnter(object sender, EventArgs e)
        {
            // Hover never overrides the edit color while the text box has focus.
            if(bEditing==false)
            {
                this.BackColorCur = BackColorEnter;
            }
        }

        private void SolnotraTextBox_MouseLeave(object sender, EventArgs e)
        {
            // Moving onto the inner text box raises MouseLeave here while the pointer is still
            // inside, so the color is kept.
            if (IsMouseInControl() || bEditing)
            { }
            else
            {
                this.BackColorCur = BackColorNormal;
            }
        }

        private void textBox_MouseLeave(object sender, EventArgs e)
        {
            // Moving from the text box into the surrounding margin keeps the current color.
            if (IsMouseInControl() || bEditing)
            { }
            else
            {
                this.BackColorCur = BackColorNormal;
            }
        }

        private void textBox_Enter(object sender, EventArgs e)
        {
            // Focus alone sets the edit color, whether it came from a click or from the keyboard.
            this.BackColorCur = BackColorEdit;
            bEditing = true;
        }

        private void textBox_Leave(object sender, EventArgs e)
        {
            bEditing = false;

            // With the pointer still inside, the edit color stays until the next MouseEnter or
            // MouseLeave changes it.
            if (IsMouseInControl())
            { }
            else
            {
                this.BackColorCur = BackColorNormal;
            }
        }

    }
}
