/*
 * A 160 by 160 borderless form at 75% opacity with a spinning LoadingCircle centered in it; Start
 * and Stop set the circle's Active flag, and it starts out inactive.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using solnotra.CustomControl;

namespace solnotra
{
    public partial class jiazaikuang : Form
    {
        private int LoadingSize = 25;

        public jiazaikuang()
        {
            InitializeComponent();
            SetUIFont();

            this.ShowInTaskbar = false;
            // On load a 25-pixel spinner is centered at (160 - 25) / 2 = 67 on both axes.
            Loading.Size = new Size(LoadingSize, LoadingSize);

            // Replaces the designer's preset and radii with these values.
            Loading.StylePreset = LoadingCircle.StylePresets.IE7;
            Loading.OuterCircleRadius = 10;
            Loading.NumberSpoke = 10;
            Loading.InnerCircleRadius = 8;
            Loading.Active = false;
        }

        private void SetUIFont()
        {
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
           
            Size = new Size(160,160);
        }

        private void jiazaikuang_Load(object sender, EventArgs e)
        {
            Loading.Location = new Point((this.Width - Loading.Width) / 2, (this.Height - Loading.Height) / 2);
        }

        public void Start()
        {
            Loading.Active = true;
        }

        public void Stop()
        {
            Loading.Active = false;
        }

    }
}
