// Stand-in for CCWin's SkinButton (the CCWin skin library is not served): a WinForms Button that,
// with DrawType Img, shows NormlBack, MouseBack or DownBack as its background by mouse state.
using System;
using System.Drawing;
using System.Windows.Forms;
using CCWin.SkinClass;

namespace CCWin.SkinControl
{
    public class SkinButton : Button
    {
        private ControlState controlState;
        private DrawStyle drawType = DrawStyle.Draw;
        private Image normlBack;

        public Color BaseColor { get; set; }

        public bool InheritColor { get; set; }

        public Image MouseBack { get; set; }

        public Image DownBack { get; set; }

        public Image NormlBack
        {
            get { return normlBack; }
            set { normlBack = value; ShowState(); }
        }

        public DrawStyle DrawType
        {
            get { return drawType; }
            set { drawType = value; ShowState(); }
        }

        public ControlState ControlState
        {
            get { return controlState; }
            set { controlState = value; ShowState(); }
        }

        private void ShowState()
        {
            if (drawType != DrawStyle.Img)
            {
                return;
            }
            Image image = normlBack;
            if (controlState == ControlState.Hover && MouseBack != null)
            {
                image = MouseBack;
            }
            else if (controlState == ControlState.Pressed && DownBack != null)
            {
                image = DownBack;
            }
            BackgroundImage = image;
            BackgroundImageLayout = ImageLayout.Stretch;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            ControlState = ControlState.Hover;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            ControlState = ControlState.Normal;
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            ControlState = ControlState.Pressed;
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            ControlState = ControlState.Hover;
            base.OnMouseUp(e);
        }
    }
}
