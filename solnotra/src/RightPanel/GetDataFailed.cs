/*
 * Shows a white placeholder panel with an image above a message. Both constructors swap the
 * designer's image for another resource at 88x88, and the string overload also sets the message
 * text and a grey color. The Paint handler re-centers picture and label as one block on every
 * repaint, so the layout follows the control's current size.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace solnotra.RightPanel
{
    public partial class GetDataFailed : UserControl
    {
        public GetDataFailed()
        {
            InitializeComponent();
            SetUIFont();
            this.BackColor = Color.White;
            pictureBoxhuoqu.BackColor = Color.Transparent;
            labeltishi.BackColor = Color.Transparent;
            labeltishi.Visible = true;
            pictureBoxhuoqu.Size = new Size(88, 88);
            pictureBoxhuoqu.Image = global::solnotra.Properties.Resources.zan_wu_jie_guo_wu_zi;
        }

        public GetDataFailed(String text)
        {
            InitializeComponent();
            SetUIFont();
            this.BackColor = Color.White;
            pictureBoxhuoqu.BackColor = Color.Transparent;
            labeltishi.BackColor = Color.Transparent;
            labeltishi.Visible = true;
            // Each channel is hex bb (187), giving a light grey.
            labeltishi.ForeColor = Color.FromArgb(System.Convert.ToInt32("bb", 16), System.Convert.ToInt32("bb", 16), System.Convert.ToInt32("bb", 16));
            labeltishi.Text = text;
            pictureBoxhuoqu.Size = new Size(88, 88);
            pictureBoxhuoqu.Image = global::solnotra.Properties.Resources.zan_wu_jie_guo_wu_zi;
        }

        private void SetUIFont()
        {
            // With font-based scaling off, the 14-pixel font below keeps the label's size fixed.
            this.AutoScaleMode = AutoScaleMode.None;
            this.labeltishi.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
        }

        private void GetDataFailed_Paint(object sender, PaintEventArgs e)
        {
            int space = 7;

            // The picture, gap and label are centered together. For example, height 542, picture
            // 88, label 19 and space 7 give Y = (542-88-19-7)/2 = 214.
            pictureBoxhuoqu.Location = new Point((this.Width- pictureBoxhuoqu.Width) / 2, (this.Height - pictureBoxhuoqu.Height - labeltishi.Height- space) / 2);
            // The label sits space pixels below the picture: 214+7+88 = 309 in the example above.
            labeltishi.Location = new Point((this.Width - labeltishi.Width) / 2, pictureBoxhuoqu.Location.Y + space+ pictureBoxhuoqu.Height);
        }
    }
}
