/*
 * A font toolbar with drop-downs for family and size, a bold toggle and a colour button. All four
 * funnel into Changed, which builds a new Font from the current selections and raises ClickDropUp
 * with it and the current colour. SetSelectFont loads saved settings while the setting flag is up,
 * so the selection-change events it triggers are swallowed. The constructor uses it to start at
 * 微软雅黑, size 14, black, not bold.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace solnotra.CustomControl
{
    /// <summary>
    /// 聊天字体设置条：字体、字号、加粗、颜色；任一改变都发出 ClickDropUp 带上新字体和颜色。
    /// </summary>
    public class FormSetControl : UserControl
    {
        public class SelectFontArgs : EventArgs
        {
            public Font font;
            public Color col;

            public SelectFontArgs(Font font1, Color col1)
            {
                this.font = font1;
                this.col = col1;
            }
        }

        public delegate void ClickEventHandler(object sender, SelectFontArgs e);
        public event ClickEventHandler ClickDropUp;

        private ComboBox comboFont = new ComboBox();
        private ComboBox comboSize = new ComboBox();
        private CheckBox checkBold = new CheckBox();
        private Button buttonColor = new Button();
        private Color col = Color.Black;
        /// <summary>
        /// True only while SetSelectFont runs. Changed returns early while it is set, so loading a
        /// saved font never echoes back as a user change.
        /// </summary>
        private bool setting = false;

        public FormSetControl()
        {
            BackColor = Color.White;
            comboFont.DropDownStyle = ComboBoxStyle.DropDownList;
            comboSize.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (FontFamily f in FontFamily.Families)
            {
                comboFont.Items.Add(f.Name);
            }
            // The default family is put at the top when the system does not list it, so the
            // default selection can still be made.
            if (!comboFont.Items.Contains("微软雅黑"))
            {
                comboFont.Items.Insert(0, "微软雅黑");
            }
            // Offers whole sizes from 9 to 22. SetSelectFont appends other sizes when it needs
            // them.
            for (int i = 9; i <= 22; i++)
            {
                comboSize.Items.Add(i.ToString());
            }
            checkBold.Text = "B";
            checkBold.Appearance = Appearance.Button;
            checkBold.Font = new Font(Font, FontStyle.Bold);
            buttonColor.Text = "颜色";
            comboFont.SetBounds(5, 4, 150, 22);
            comboSize.SetBounds(160, 4, 50, 22);
            checkBold.SetBounds(215, 3, 26, 24);
            buttonColor.SetBounds(246, 3, 50, 24);
            Controls.AddRange(new Control[] { comboFont, comboSize, checkBold, buttonColor });
            comboFont.SelectedIndexChanged += Changed;
            comboSize.SelectedIndexChanged += Changed;
            checkBold.CheckedChanged += Changed;
            buttonColor.Click += delegate
            {
                using (ColorDialog cd = new ColorDialog())
                {
                    cd.Color = col;
                    if (cd.ShowDialog(this) == DialogResult.OK)
                    {
                        col = cd.Color;
                        // A colour change goes through the same path as the other controls.
                        // Choosing Cancel in the dialog keeps the old colour and raises nothing.
                        Changed(null, EventArgs.Empty);
                    }
                }
            };
            SetSelectFont(Color.Black, "微软雅黑", "14", false);
        }

        /// <summary>
        /// 显示保存的字体设置（不发事件）；不在列表里的字体或字号加进列表。
        /// </summary>
        public void SetSelectFont(Color col1, string font, string size, bool isbold)
        {
            setting = true;
            col = col1;
            if (!comboFont.Items.Contains(font))
            {
                comboFont.Items.Add(font);
            }
            comboFont.SelectedItem = font;
            float f;
            // The size is parsed and truncated to a whole number, so "14.5" becomes "14". Text
            // that cannot be parsed falls back to "14".
            string s = float.TryParse(size, out f) ? ((int)f).ToString() : "14";
            // A size outside the list, such as "30", is appended at the end so it can be selected.
            if (!comboSize.Items.Contains(s))
            {
                comboSize.Items.Add(s);
            }
            comboSize.SelectedItem = s;
            checkBold.Checked = isbold;
            buttonColor.ForeColor = col;
            setting = false;
        }

        private void Changed(object sender, EventArgs e)
        {
            // The colour button is recoloured even in the cases below where no event is raised.
            buttonColor.ForeColor = col;
            // No event is raised without a listener, or until both drop-downs have a selection.
            if (setting || ClickDropUp == null || comboFont.SelectedItem == null || comboSize.SelectedItem == null)
            {
                return;
            }
            // A new Font is built on every change. The control keeps no reference to it after
            // handing it to the listener.
            Font font = new Font((string)comboFont.SelectedItem, float.Parse((string)comboSize.SelectedItem), checkBold.Checked ? FontStyle.Bold : FontStyle.Regular);
            ClickDropUp(this, new SelectFontArgs(font, col));
        }
    }
}
