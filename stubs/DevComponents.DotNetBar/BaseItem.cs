// Stand-in for DevComponents DotNetBar's BaseItem and ButtonItem: an item of an ItemPanel. Each
// item is shown by a WinForms control (a flat Button sized to its text for a ButtonItem) that the panel hosts.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class BaseItem : Component
    {
        internal readonly Control View;
        private string tooltip = "";
        private ToolTip tip;

        protected BaseItem(Control view)
        {
            View = view;
            View.Click += (s, e) => OnClick(e);
        }

        public string Name
        {
            get { return View.Name; }
            set { View.Name = value; }
        }

        public string Text
        {
            get { return View.Text; }
            set { View.Text = value; }
        }

        public bool Visible
        {
            get { return View.Visible; }
            set { View.Visible = value; }
        }

        public string Tooltip
        {
            get { return tooltip; }
            set
            {
                tooltip = value;
                if (tip == null) tip = new ToolTip();
                tip.SetToolTip(View, value);
            }
        }

        public bool Enabled
        {
            get { return View.Enabled; }
            set { View.Enabled = value; }
        }

        public event EventHandler Click;

        protected virtual void OnClick(EventArgs e)
        {
            Click?.Invoke(this, e);
        }
    }

    public class ButtonItem : BaseItem
    {
        private Color foreColor;
        private Color hotForeColor;

        public ButtonItem() : base(new Button { FlatStyle = FlatStyle.Flat, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, BackColor = Color.Transparent })
        {
            Button b = (Button)View;
            b.FlatAppearance.BorderSize = 0;
            b.MouseEnter += (s, e) => { if (!hotForeColor.IsEmpty) View.ForeColor = hotForeColor; };
            b.MouseLeave += (s, e) => { if (!foreColor.IsEmpty) View.ForeColor = foreColor; };
        }

        public Size FixedSize
        {
            get { return View.AutoSize ? Size.Empty : View.Size; }
            set
            {
                View.AutoSize = value.IsEmpty;
                if (!value.IsEmpty) View.Size = value;
            }
        }

        public Color ForeColor
        {
            get { return foreColor; }
            set { foreColor = value; View.ForeColor = value; }
        }

        public Color HotForeColor
        {
            get { return hotForeColor; }
            set { hotForeColor = value; }
        }
    }
}
