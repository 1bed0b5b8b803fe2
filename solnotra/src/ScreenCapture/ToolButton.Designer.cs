using System;
using System.Drawing;
using System.Windows.Forms;

namespace solnotra.ScreenCapture
{
    public class ToolButton : Control
    {
        private System.ComponentModel.IContainer components = null;

        private enum CurrentStatus
        {
            Init = 0,
            MouseEnter = 1,
            MouseDown = 2
        }

        private System.Drawing.Image btnImage1;
        private System.Drawing.Image btnImage2;
        private System.Drawing.Image btnImage3;
        private bool isSelected;
        private CurrentStatus status;

        public ToolButton()
        {
            InitializeComponent();
        }

        public System.Drawing.Image BtnImage1
        {
            get { return btnImage1; }
            set
            {
                btnImage1 = value;
                this.Invalidate();
            }
        }
        public System.Drawing.Image BtnImage2
        {
            get { return btnImage2; }
            set
            {
                btnImage2 = value;
                this.Invalidate();
            }
        }
        public System.Drawing.Image BtnImage3
        {
            get { return btnImage3; }
            set
            {
                btnImage3 = value;
                this.Invalidate();
            }
        }
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                if (value == isSelected) return;
                isSelected = value;
                if (value) status = CurrentStatus.MouseDown;
                else status = CurrentStatus.Init; Invalidate();
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            if (status == CurrentStatus.Init) status = CurrentStatus.MouseEnter;
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
            if (status == CurrentStatus.MouseEnter) status = CurrentStatus.Init;
            this.Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnClick(EventArgs e)
        {
            if (!isSelected)
            {
                isSelected = true;
                status = CurrentStatus.MouseDown;
                for (int i = 0, j = this.Parent.Controls.Count; i < j; i++)
                {
                    if (this.Parent.Controls[i] is ToolButton
                        && this.Parent.Controls[i] != this
                        && ((ToolButton)this.Parent.Controls[i]).IsSelected)
                    {
                        ((ToolButton)this.Parent.Controls[i]).IsSelected = false;
                        ((ToolButton)this.Parent.Controls[i]).status = CurrentStatus.Init;
                    }
                }
                this.Invalidate();
            }
            this.Focus();
            base.OnClick(e);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            OnClick(e);
            base.OnDoubleClick(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            System.Drawing.Graphics g = e.Graphics;

            if (status == CurrentStatus.Init && btnImage1 != null)
                g.DrawImage(btnImage1, new Rectangle(0, 0, 30, 30));

            if (status == CurrentStatus.MouseEnter && btnImage2 != null)
                g.DrawImage(btnImage2, new Rectangle(0, 0, 30, 30));

            if (status == CurrentStatus.MouseDown && btnImage3 != null)
                g.DrawImage(btnImage3, new Rectangle(0, 0, 30, 30));

            base.OnPaint(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
