/*
 * Wraps a flat, borderless Button that fills the user control, and swaps its stretched background
 * image among three caller-supplied images as the mouse enters, presses, releases and leaves. The
 * image fields start null and are read only by the mouse handlers, the constructor and the Load
 * handler. Images assigned through the properties therefore appear only on Load or on the next
 * mouse event. Text and fore color pass straight through to the inner button, and its click is
 * re-raised as this control's Click.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace mibeDex
{
    public partial class SolnotraButton : UserControl
    {
        /// <summary>
        /// Null until set; while a field is null, the button shows no background image in that
        /// state.
        /// </summary>
        System.Drawing.Image imageButtonNormal = null;
        System.Drawing.Image imageButtonHot = null;
        System.Drawing.Image imageButtonPress = null;

        public SolnotraButton()
        {
            
            InitializeComponent();
            
            // The fields are still null here, so this clears the background; the Load handler
            // repeats the assignment once the host has had a chance to set ImageButtonNormal.
            button.BackgroundImage = imageButtonNormal;

        }

        private void SolnotraButton_Load(object sender, EventArgs e)
        {
            button.BackgroundImage = imageButtonNormal;
        }



        // 按钮文字重写
        public string ButtonText
        {
            get { return button.Text; }
            set { button.Text = value; }
        }

        // 按钮文字颜色重写
        public Color ButtonForeColor
        {
            get { return button.ForeColor; }
            set { button.ForeColor = value; }
        }

        // 获取 button 属性
        public System.Windows.Forms.Button Button
        {
            get { return button; }
        }

        // Normal 状态图片
        public System.Drawing.Image ImageButtonNormal
        {
            get { return imageButtonNormal; }
            // Only stores the image; the visible background changes on the next Load or
            // MouseLeave, not here.
            set { imageButtonNormal = value; }
        }

        // Hot 状态图片
        public System.Drawing.Image ImageButtonHot
        {
            get { return imageButtonHot; }
            set { imageButtonHot = value; }
        }

        // Press 状态图片
        public System.Drawing.Image ImageButtonPress
        {
            get { return imageButtonPress; }
            set { imageButtonPress = value; }
        }


        private void button_MouseEnter(object sender, EventArgs e)
        {
            button.BackgroundImage = imageButtonHot;
        }

        private void button_MouseLeave(object sender, EventArgs e)
        {
            button.BackgroundImage = imageButtonNormal;
        }

        private void button_MouseDown(object sender, MouseEventArgs e)
        {
            button.BackgroundImage = imageButtonPress;
        }

        private void button_MouseUp(object sender, MouseEventArgs e)
        {
            // Release shows the hot image rather than the normal one; only MouseLeave brings back
            // the normal image.
            button.BackgroundImage = imageButtonHot;
        }

        private void button_Click(object sender, EventArgs e)
        {
            // The inner button fills the whole control, so its click is re-raised as this
            // control's Click for handlers attached to SolnotraButton.
            OnClick(e);
        }
    }
}
