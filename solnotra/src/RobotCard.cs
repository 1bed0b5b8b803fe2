/*
 * Shows a card form for one robot: an image at the top, the name drawn centred below it during
 * Paint, and a PersonCard control holding the introduction text. Load lays the controls out from
 * the form's final size, so the designer positions only hold until then. The close picture box
 * swaps resource images on enter, leave and press, and closes the form on mouse up.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CCWin;
using _ChatPanel.PersonCard;
namespace solnotra
{
    public partial class RobotCard : SkinMain
    {
        /// <summary>
        /// Stays empty with the parameterless constructor, so Paint then measures and draws an
        /// empty string.
        /// </summary>
        private string robotname = "";
        public RobotCard()
        {
            InitializeComponent();
            this.ShowInTaskbar = false;
        }
        /// <summary>
        /// img replaces the designer's default image, and robotintroduce becomes the only sub-item
        /// of the single item added to personCard1.
        /// </summary>
        public RobotCard(Image img,string robotname1,string robotintroduce)
        {
            InitializeComponent();
            this.ShowInTaskbar = false;
            pictureBoxtouxiang.Image = img;
            robotname = robotname1;
            PersonCardItem itmIntro =new PersonCardItem("机器人介绍", 22, 0, PersonCardItem.FriendCardItemType.Text);
            PersonCardSubItem subItmIntro = new PersonCardSubItem(robotintroduce, "", 0, 0, PersonCardSubItem.SubItemContentType.RobotIntroduce);
            itmIntro.SubItems.Add(subItmIntro);
            itmIntro.ShouldDraw = true;
            personCard1.Items.Add(itmIntro);
        }
        private void RobotCard_Paint(object sender, PaintEventArgs e)
        {
            Font fontName = new Font("微软雅黑", 14, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(134)));
            SizeF realSize1 = e.Graphics.MeasureString(robotname, fontName);
            // Centres the measured name horizontally: a form 440 wide and a name 100 wide gives x
            // = 170. The fixed y of 84 falls below the image, which Load places at y 22 with
            // height 52, ending at 74.
            PointF blackFirst = new PointF((this.Width - realSize1.Width) / 2, 84);
            SolidBrush blackBrush = new SolidBrush(Color.Black);
            e.Graphics.DrawString(robotname, fontName, blackBrush, blackFirst);
        }
        private void RobotCard_Load(object sender, EventArgs e)
        {
            pictureBoxtouxiang.Location = new Point((this.Width - pictureBoxtouxiang.Width) / 2, 22);
            // The card starts at 154 (120 + 34) and fills the rest of the height, so a 560-high
            // form gives a card 406 high.
            personCard1.Size = new Size(this.Width, this.Height - 120-34);
            personCard1.Location=new Point(0,120+34);
            pictureBoxclose.Size = new Size(30, 30);
            // Keeps the close box at the top, 6 pixels in from the right edge.
            pictureBoxclose.Location = new Point(this.Width - pictureBoxclose.Width-6, 0);
        }

        private void pictureBoxclose_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            pictureBoxclose.Image = global::solnotra.Properties.Resources.guan_bi_4;
        }

        private void pictureBoxclose_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
            pictureBoxclose.Image = global::solnotra.Properties.Resources.guan_bi_5;
        }

        private void pictureBoxclose_MouseDown(object sender, MouseEventArgs e)
        {
            pictureBoxclose.Image = global::solnotra.Properties.Resources.guan_bi_6;
        }

        private void pictureBoxclose_MouseUp(object sender, MouseEventArgs e)
        {
            // Closing happens on release, so the pressed image shown by MouseDown stays until the
            // form closes.
            this.Close();
        }
    }
}
