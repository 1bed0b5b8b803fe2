namespace solnotra
{
    partial class jiazaikuang
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(jiazaikuang));
            this.Loading = new solnotra.CustomControl.LoadingCircle();
            this.SuspendLayout();
            // 
            // Loading
            // 
            this.Loading.Active = false;
            this.Loading.BackColor = System.Drawing.Color.Transparent;
            this.Loading.Color = System.Drawing.Color.DarkGray;
            this.Loading.InnerCircleRadius = 8;
            this.Loading.Location = new System.Drawing.Point(39, 69);
            this.Loading.Margin = new System.Windows.Forms.Padding(0);
            this.Loading.Name = "Loading";
            this.Loading.NumberSpoke = 10;
            this.Loading.OuterCircleRadius = 10;
            this.Loading.RotationSpeed = 100;
            this.Loading.Size = new System.Drawing.Size(75, 23);
            this.Loading.SpokeThickness = 4;
            this.Loading.StylePreset = solnotra.CustomControl.LoadingCircle.StylePresets.MacOSX;
            this.Loading.TabIndex = 1;
            this.Loading.Text = "loadingCircle1";
            // 
            // jiazaikuang
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(160, 160);
            this.Controls.Add(this.Loading);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "jiazaikuang";
            this.Opacity = 0.75D;
            this.Text = "jiazaikuang";
            this.Load += new System.EventHandler(this.jiazaikuang_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private solnotra.CustomControl.LoadingCircle Loading;
    }
}
