/*
 * Shows one image from a list in a borderless form whose LightBlue background is made transparent
 * through TransparencyKey, with a zoom-percentage label (btnTs) and two owned forms: a
 * ZhaoPianTool2 menu and a RawImageShow overlay. The overlay raises FormCustomEvent, and
 * handleTopFormEvent switches on Args.state to step through ListImage, zoom, rotate, restore,
 * save, close, or follow the overlay's moves and resizes. Zoom is kept as a percentage in Bl and
 * mirrored in btnTs.Text. Zoom and navigation resize pictureBox1 and centre it on the form. timer1
 * hides the label about a second after the last zoom, and SetBackGroundImage pans an enlarged
 * picture without exposing its edges.
 */
using CCWin;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace solnotra
{
    public partial class RawImageShow2 : Form
    {
        /// <summary>
        /// Overlay form created by both constructors with a size and this form as arguments; its
        /// FormCustomEvent is routed to handleTopFormEvent.
        /// </summary>
        public RawImageShow TopForm;
        /// <summary>
        /// Owned menu form whose Region clips it, so only the part above this form's bottom edge
        /// shows (see the MenuLocationChanged branch).
        /// </summary>
        public ZhaoPianTool2 menubackcolor;
        /// <summary>
        /// After navigation or the Big branch this refers to ListImage[Currentindex], so rotating
        /// it also rotates that list entry.
        /// </summary>
        private Image img;
        private String imgname;
        public string ImageName { get { return imgname; } }
        /// <summary>
        /// Returns the current zoom percentage, where 100 means the image's pixel size.
        /// </summary>
        public double GetZoomPara() { return Bl; }

        #region 放大缩小
        /// <summary>
        /// Zoom percentage, kept within 5 to 500 by the zoom branches and divided by 100 when
        /// sizing pictureBox1; being a double, Bl / 100 is not integer division, so 38 gives a
        /// factor of 0.38.
        /// </summary>
        double Bl=100;
        /// <summary>
        /// Time of the last zoom action; timer1_Tick hides btnTs once more than one second has
        /// passed since it.
        /// </summary>
        DateTime LastShowTime=DateTime.Now;
        #endregion
        /// <summary>
        /// Copies of the caller's lists, paired by index with ListImageName; Currentindex points
        /// into both.
        /// </summary>
        private List<Image> ListImage;
        private List<String> ListImageName;
        private int Currentindex;
        /// <summary>
        /// Invoked with the overlay's arguments when it reports a move or resize (before this form
        /// follows it) and after Close.
        /// </summary>
        public mydelegate changeLocation;
        /// <summary>
        /// Shows both owned forms and then hides them, so they stay invisible until SetShow; no
        /// image or lists are set, so ListImage stays null here.
        /// </summary>
        public RawImageShow2()
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.ResizeRedraw, true);//调整大小时重绘 
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);// 双缓冲 
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);// 禁止擦除背景. 
            // UserPaint together with the flags above lets the form paint itself double-buffered;
            // SupportsTransparentBackColor permits a transparent BackColor.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            ShowInTaskbar = false;
            menubackcolor = new ZhaoPianTool2();

            menubackcolor.Size = new System.Drawing.Size(242, 44);

            menubackcolor.Owner = this;
            menubackcolor.Region = new System.Drawing.Region(new System.Drawing.Rectangle(0, 0, menubackcolor.Width, Height - menubackcolor.Location.Y));
            // Centres the menu horizontally under this form, just below its bottom edge.
            menubackcolor.Location = new System.Drawing.Point((Width - menubackcolor.Width) / 2 + this.Location.X, Location.Y + Height);
            menubackcolor.Show();
            menubackcolor.Visible = false;
            TopForm = new RawImageShow(this.Size,this);
            TopForm.Owner = this;
            // The overlay's background is a resource bitmap stretched to the overlay's size.
            Bitmap bm = new Bitmap(solnotra.Properties.Resources.空白, Convert.ToInt32(TopForm.Width), Convert.ToInt32(TopForm.Height));
            TopForm.FormCustomEvent += new RawImageShow.mydelegate(handleTopFormEvent);
            TopForm.DlgBgImg = bm;
            TopForm.Show();
            TopForm.Visible = false;

        }
        /// <summary>
        /// Sizes the form to size, fits img1 into it, creates both owned forms and copies the
        /// lists; index is where Previous and Next start from.
        /// </summary>
        public RawImageShow2(Image img1,String imagename, System.Drawing.Size size, List<Image> image,List<String> ListImageName1,int index)
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.ResizeRedraw, true);//调整大小时重绘 
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);// 双缓冲 
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);// 禁止擦除背景. 
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            ShowInTaskbar = false;
            this.Size = size;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.img = img1;
            imgname = imagename;
            // An image larger than the form in either dimension is scaled by the smaller of the
            // two ratios so all of it fits. Example: 1600x800 in 600x400 gives 0.375 and 0.5, so
            // mini is 0.375, the box becomes 600x300 and Convert.ToInt32 rounds 37.5 to even,
            // showing 38%. A smaller image stays at pixel size and Bl keeps its default of 100.
            if (img.Width > size.Width || img.Height > size.Height)
            {
                Size sizeimg1 =  img.Size;
                // Size here is the form's own Size, already set to size above.
                double sizeimg = Size.Width * 1.0 / img.Width;
                double height = size.Height * 1.0 / img.Height;
                double mini = sizeimg < height ? sizeimg : height;
                btnTs.Text = Convert.ToInt32((mini  * 100)) + "%";
                Bl = Convert.ToInt32((mini  * 100));
                pictureBox1.Size=new System.Drawing.Size(Convert.ToInt32(sizeimg1.Width  * mini ), Convert.ToInt32(sizeimg1.Height * mini));
                pictureBox1.Image = this.img;
            }
            else
            {
                pictureBox1.Size=new System.Drawing.Size(img.Width,  img.Height);
                pictureBox1.Image = this.img;
            }
            // Centres the box; a box larger than the form gets negative offsets on that axis.
            pictureBox1.Location = new System.Drawing.Point((this.Width - pictureBox1.Width) / 2, (this.Height - pictureBox1.Height) / 2);
            btnTs.BringToFront();
            menubackcolor = new ZhaoPianTool2();
            menubackcolor.Size = new System.Drawing.Size(242, 44);

            menubackcolor.Owner = this;
            menubackcolor.Location = new System.Drawing.Point((Width - menubackcolor.Width) / 2 + this.Location.X, Location.Y + Height);
            // An empty region keeps the menu invisible after Show until a MenuLocationChanged
            // event gives it a real region.
            menubackcolor.Region = new System.Drawing.Region(new System.Drawing.Rectangle(0, 0, 0, 0));
            TopForm = new RawImageShow(size,this);
            TopForm.Owner = this;
            Bitmap bm = new Bitmap(solnotra.Properties.Resources.空白, Convert.ToInt32(TopForm.Width), Convert.ToInt32(TopForm.Height));
            TopForm.FormCustomEvent += new RawImageShow.mydelegate(handleTopFormEvent);
            TopForm.DlgBgImg = bm;
            menubackcolor.Show();
            TopForm.Show();
            // The lists are copied element by element, so later changes to the caller's lists do
            // not affect navigation, though the Image objects are shared; a null or empty argument
            // leaves an empty list.
            ListImage = new List<Image>();
            ListImageName = new List<string>();
            if (image != null && image.Count > 0)
            {
                for (int i = 0; i < image.Count; i++)
                {
                     ListImage.Add(image[i]);
                }
            }
            if (ListImageName1 != null && ListImageName1.Count > 0)
            {
                for (int i = 0; i < ListImageName1.Count; i++)
                {
                    
                    ListImageName.Add(ListImageName1[i]);

                }
            }
            // Not checked against the list lengths.
            Currentindex = index;
          
          
            
           
           
        }
        /// <summary>
        /// Makes both owned forms visible, which the parameterless constructor leaves hidden.
        /// </summary>
        public void SetShow()
        {
            menubackcolor.Visible = true;
            TopForm.Visible = true;
        }
        /// <summary>
        /// 设置背景图片的位置
        /// </summary>
        public void SetBackGroundImage(System.Drawing.Point start,System.Drawing.Point end)
        {
            // X and Y are the drag delta. An axis only pans when the box is larger than the form,
            // and the result is clamped so the box always covers the form on that axis. Example:
            // form width 600, box 1000 wide at x = -100; +150 gives 50, clamped to 0; -350 gives
            // -450, whose right edge at 550 would be inside the form, so x becomes -400.
            int  X = end.X - start.X;
            int Y = end.Y - start.Y;
            int newX = pictureBox1.Location.X;
            int newY = pictureBox1.Location.Y;
            //如果图片的宽度小于等于窗口的宽度，则不允许移动
            if (pictureBox1.Width <= this.Width)
            {
                // A box no wider than the form keeps its x; zeroing X also lets the vertical edge
                // checks treat the drag as purely vertical.
                X = 0;
            }
            else
            {
                if (X > 0)
                {
                    //左
                    //该图片已经在左边界了
                    if (newX == 0)
                    {
                        //但是此次还向左边移动了
                        if (Y == 0)
                        {
                            // At the left limit with no vertical movement the method exits without
                            // touching Location; with vertical movement newX stays and the
                            // vertical part is still handled.
                            return;
                        }
                    }
                    else
                    {

                        newX = pictureBox1.Location.X + X;
                        if (pictureBox1.Location.X + X > 0)
                        {
                            newX = 0;
                        }
                    }
                }
                else
                {
                    //右
                    if (newX == this.Width - pictureBox1.Width)
                    {
                        if (Y == 0)
                        {
                            return;
                        }
                    }
                    else
                    {
                        newX = pictureBox1.Location.X + X;
                        // The right edge would land inside the form, so the box is pinned to the
                        // form's right edge.
                        if (pictureBox1.Location.X + X + pictureBox1.Width < this.Width)
                        {
                            newX = this.Width - pictureBox1.Width;
                        }
                    }
                }
            }
            //如果图片的高度小于等于窗口的高度，则不允许移动
            if (pictureBox1.Height <= this.Height)
            {
                // Same rule as the horizontal axis: a box no taller than the form keeps its y.
                Y = 0;
            }
            else
            {
                if (Y > 0)
                {
                    //下
                    //该图片已经在下边边界了
                    if (newY == 0)
                    {
                        //但是此次还向上边移动了
                        if (X == 0)
                        {
                            // At the top limit with no horizontal movement the method exits; X may
                            // be zero here only because the box is too narrow to pan.
                            return;
                        }
                    }
                    else
                    {

                        newY = pictureBox1.Location.Y + Y;
                        if (pictureBox1.Location.Y + Y > 0)
                        {
                            newY = 0;
                        }
                    }
                }
                else
                {
                    //上
                    if (newY == this.Height - pictureBox1.Height)
                    {
                        if (X == 0)
                        {
                            return;
                        }
                    }
                    else
                    {
                        newY = pictureBox1.Location.Y + Y;
                        if (pictureBox1.Location.Y + Y + pictureBox1.Height < this.Height)
                        {
                            newY = this.Height - pictureBox1.Height;
                        }
                    }
                }
            }


            // Both axes are applied in one assignment.
            pictureBox1.Location = new System.Drawing.Point(newX, newY);
        }
        /// <summary>
        /// 获取图片的长宽
        /// </summary>
        /// <returns></returns>
        public Size GetBackGroundImageSize()
        {
            // The displayed box size, which includes the zoom, not the image's pixel size.
            return this.pictureBox1.Size;
        }
        /// <summary>
        /// Each branch either returns or reaches checks that cannot match its state. The body sits
        /// in a try with an empty catch, so any exception, such as a failed parse or a null list,
        /// silently abandons the rest of that branch.
        /// </summary>
        private void handleTopFormEvent(object sender, RawImageShow.RawImageShowArgs Args)
        {
            try
            {
                #region 上一张
                // Previous image (state compared as the int 0); at index 0 nothing changes. Bl is
                // rounded before sizing, so the box uses the rounded percentage: 1600x800 into
                // 600x400 gives 38%, and the box becomes 608x304.
                if ((int)Args.state == 0)
                {
                    if (Currentindex >= 1)
                    {
                        Currentindex--;
                        img = ListImage[Currentindex];
                        imgname = ListImageName[Currentindex];
                        if (img.Width > this.Width || img.Height > this.Height)
                        {
                            Size sizeimg = img.Size;
                            double sizeimg1 = this.Width * 1.0 / img.Width;
                            double height = this.Height * 1.0 / img.Height;
                            double mini = sizeimg1 < height ? sizeimg1 : height;

                            btnTs.Text = Convert.ToInt32((mini * 100)) + "%";
                            Bl = Convert.ToInt32((mini * 100));
                            pictureBox1.Size = new System.Drawing.Size(Convert.ToInt32(sizeimg.Width * (Bl / 100)), Convert.ToInt32(sizeimg.Height * (Bl / 100)));
                        }
                        else
                        {
                            // An image that fits resets the zoom to 100 and its pixel size.
                            btnTs.Text = "100%";
                            Bl = 100;
                            pictureBox1.Size = img.Size;
                        }
                        pictureBox1.Image = img;
                        pictureBox1.Location = new System.Drawing.Point((this.Width - pictureBox1.Width) / 2, (this.Height - pictureBox1.Height) / 2);
                    }

                    return;
                }
                #endregion

                #region 下一张
                if (Args.state == RawImageShow.ClickState.Next)
                {
                    // At the last index nothing changes; otherwise the next image is fitted with
                    // the same rule as Previous.
                    if (Currentindex < ListImage.Count - 1)
                    {
                        Currentindex++;
                        img = ListImage[Currentindex];
                        imgname = ListImageName[Currentindex];
                        if (img.Width > this.Width || img.Height > this.Height)
                        {
                            Size sizeimg = img.Size;
                            double sizeimg1 = this.Width * 1.0 / img.Width;
                            double height = this.Height * 1.0 / img.Height;
                            double mini = sizeimg1 < height ? sizeimg1 : height;

                            btnTs.Text = Convert.ToInt32((mini * 100)) + "%";
                            Bl = Convert.ToInt32((mini * 100));
                            pictureBox1.Size=new System.Drawing.Size(Convert.ToInt32(sizeimg.Width * (Bl / 100)), Convert.ToInt32(sizeimg.Height * (Bl / 100)));
                        }
                        else
                        {
                            btnTs.Text = "100%";
                            Bl = 100;
                            pictureBox1.Size = img.Size;
                        }
                        pictureBox1.Image = img;
                        pictureBox1.Location = new System.Drawing.Point((this.Width - pictureBox1.Width) / 2, (this.Height - pictureBox1.Height) / 2);

                    }

                    return;
                }
                #endregion

                #region 放大缩小、、、、
                // Zooms in by 20 points, starting from the number in btnTs.Text rather than from
                // Bl; the timer is started so the label hides later. Example: 90% becomes 110%;
                // 490% would become 510%, which is outside 5 to 500 and is set to 500.
                if (Args.state == RawImageShow.ClickState.Big)
                {
                    // With the parameterless constructor ListImage is null here, and the exception
                    // ends up in the catch.
                    img = ListImage[Currentindex];
                    imgname = ListImageName[Currentindex];
                    LastShowTime = DateTime.Now;
                    if (timer1.Enabled == false)
                    {
                        LastShowTime = DateTime.Now;
                        timer1.Enabled = true;
                    }

                    btnTs.Visible = true;
                    Size sImg = img.Size;
                    int baifenbi = int.Parse(btnTs.Text.Replace("%", ""));
                    Bl = baifenbi + 20;
                    if (Bl >= 5 && Bl <= 500)
                    {
                        btnTs.Text = Bl + "%";
                        pictureBox1.Size= new System.Drawing.Size(Convert.ToInt32(sImg.Width * (Bl / 100)), Convert.ToInt32(sImg.Height * (Bl / 100)));
                    }
                    else
                    {
                        Bl = 500;
                        btnTs.Text = Bl + "%";
                        pictureBox1.Size= new System.Drawing.Size(Convert.ToInt32(sImg.Width * (Bl / 100)), Convert.ToInt32(sImg.Height * (Bl / 100)));
                    }
                    pictureBox1.Location = new System.Drawing.Point((this.Width - pictureBox1.Width) / 2, (this.Height - pictureBox1.Height) / 2);
                    return;
                }
                // Steps 10 percent of the current value, with ceiling going up and floor going
                // down so small values still move, then clamps to 5 to 500. Example: 38 becomes
                // ceil(41.8) = 42 or floor(34.2) = 34; at 5, floor(4.5) = 4 clamps back to 5, so
                // Bl equals bl and nothing is redrawn. This branch refreshes LastShowTime but does
                // not enable timer1.
                if (Args.state == RawImageShow.ClickState.MouseWheel)
                {
                    LastShowTime = DateTime.Now;
                    int bl = 0;
                    if (Args.DelData > 0)
                    {
                        bl = (int)Math.Ceiling(Bl * 1.1);
                    }
                    else
                    {
                        bl = (int)Math.Floor(Bl * 0.9);
                    }
                    if (bl < 5)
                    {
                        bl = 5;
                    }
                    if (bl > 500)
                    {
                        bl = 500;
                    }
                    if (Bl != bl)
                    {
                        Bl = bl;
                        btnTs.Visible = true;
                        btnTs.Text = Bl + "%";
                        Size sImg = img.Size;
                        pictureBox1.Size = new System.Drawing.Size(Convert.ToInt32(sImg.Width * (Bl / 100)), Convert.ToInt32(sImg.Height * (Bl / 100)));
                        pictureBox1.Location = new System.Drawing.Point((this.Width - pictureBox1.Width) / 2, (this.Height - pictureBox1.Height) / 2);
                    }
                    return;
                }
                // Zooms out by 20 points from the label's number; a result below 5 becomes 5, so
                // 20% gives 0 and is set to 5. This uses img as it stands rather than reloading it
                // from the list.
                if (Args.state == RawImageShow.ClickState.Small)
                {
                    LastShowTime = DateTime.Now;
                    if (timer1.Enabled == false)
                    {
                        LastShowTime = DateTime.Now;
                        timer1.Enabled = true;
                    }

                    btnTs.Visible = true;
                    Size sImg = img.Size;
                    int baifenbi = int.Parse(btnTs.Text.Replace("%", ""));
                    Bl = baifenbi - 20;
                    if (Bl >= 5 && Bl <= 500)
                    {
                        btnTs.Text = Bl + "%";
                        pictureBox1.Size= new System.Drawing.Size(Convert.ToInt32(sImg.Width * (Bl / 100)), Convert.ToInt32(sImg.Height * (Bl / 100)));
                    }
                    else
                    {
                        Bl = 5;
                        btnTs.Text = Bl + "%";
                        pictureBox1.Size= new System.Drawing.Size(Convert.ToInt32(sImg.Width * (Bl / 100)), Convert.ToInt32(sImg.Height * (Bl / 100)));
                    }
                    pictureBox1.Location = new System.Drawing.Point((this.Width - pictureBox1.Width) / 2, (this.Height - pictureBox1.Height) / 2);
                    return;
                }
                #endregion
                // The listener is told first, then this form takes the overlay's position and size
                // and recentres the label. The menu is bottom-aligned inside the form's new bottom
                // edge and centred, but only while its top is above that edge.
                if (Args.state == RawImageShow.ClickState.SizeOrLocationChanged)
                {
                    System.Drawing.Point po = Args.pos;
                    System.Drawing.Size si = Args.size;
                    if (changeLocation != null)
                    {
                        changeLocation(this, Args);
                    }
                    this.Location = po;
                    this.Size = si;
                    btnTs.Location = new System.Drawing.Point((this.Width - btnTs.Width) / 2, (this.Height - btnTs.Height) / 2);
                    if (menubackcolor != null)
                    {
                        if (this.menubackcolor.Location.Y < this.Location.Y + this.Height)
                        {
                            menubackcolor.Location = new System.Drawing.Point(po.X + (si.Width - menubackcolor.Width) / 2, po.Y + si.Height - menubackcolor.Height);
                        }

                    }
                }
                if (Args.state == RawImageShow.ClickState.MenuLocationChanged)
                {
                    // Places the menu at the overlay-reported point in form coordinates, shifted
                    // left by 22 and up by 11 (44/2 and 44/4; the menu is 44 high). The region
                    // keeps only the part above the form's bottom edge. Example: form bottom at
                    // 500 and menu top at 480 leaves 20 px visible; a top of 492 leaves 8, at most
                    // 11, so the height becomes 0 and the menu disappears.
                    this.menubackcolor.Location = new System.Drawing.Point(this.Location.X + Args.pos.X - 44 / 2, Location.Y + Args.pos.Y - 44 / 4);
                    var Region = new System.Drawing.Rectangle(0, 0, this.menubackcolor.Width, Height +Location.Y- this.menubackcolor.Location.Y);
                    if (Region.Height <= 44/4)
                    {
                        Region.Height = 0;
                    }
                    menubackcolor.Region = new System.Drawing.Region(Region);

                }
                #region 旋转
                if (Args.state == RawImageShow.ClickState.Rotate)
                {
                    // Rotates img in place 90 degrees clockwise, but only when it has a single
                    // frame in its first frame dimension. The label reads 100% afterwards, while
                    // Bl and the box size are untouched; the Zoom size mode fits the rotated image
                    // into the existing box.
                    btnTs.Text = "100%";
                    var a = new System.Drawing.Imaging.FrameDimension(img.FrameDimensionsList[0]);
                    if (img.GetFrameCount(a) == 1)
                    {
                        img.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipNone);
                        pictureBox1.Image = img;
                        pictureBox1.Location = new System.Drawing.Point((this.Width - pictureBox1.Width) / 2, (this.Height - pictureBox1.Height) / 2);
                    }
                    return;
                }
                #endregion

                #region 原图还原
                // Shows ListImage[Currentindex] fitted to the form when larger than it, otherwise
                // at pixel size; both branches set Bl and the label to 100, including the fitted
                // case.
                if (Args.state == RawImageShow.ClickState.Raw)
                {
                    if (img.Width > this.Size.Width || img.Height > Size.Height)
                    {
                        Size sizeimg = img.Size;
                        double sizeimg1 = Size.Width * 1.0 / img.Width;
                        double height = Size.Height * 1.0 / img.Height;
                        double mini = sizeimg1 < height ? sizeimg1 : height;

                        btnTs.Text = "100%";
                        Bl = 100;
                        pictureBox1.Size = new System.Drawing.Size(Convert.ToInt32(sizeimg.Width * mini), Convert.ToInt32(sizeimg.Height * mini));
                    }
                    else
                    {
                        btnTs.Text = "100%";
                        Bl = 100;
                        pictureBox1.Size = new System.Drawing.Size(img.Width, img.Height);
                    }

                    pictureBox1.Image = ListImage[Currentindex];
                    pictureBox1.Location = new System.Drawing.Point((this.Width - pictureBox1.Width) / 2, (this.Height - pictureBox1.Height) / 2);
                    return;
                }
                #endregion
                if (Args.state == RawImageShow.ClickState.Close)
                {
                    // This form closes before the menu, and the listener receives the Close
                    // arguments last.
                    Close();
                    menubackcolor.Close();
                    if (changeLocation != null)
                    {
                        changeLocation(this, Args);
                    }
                    return;
                }
                #region 保存
                if (Args.state == RawImageShow.ClickState.Save)//保存
                {
                    // The cast needs img to be a Bitmap, or the exception goes to the catch. The
                    // default name is the current time in that format with a literal prefix.
                    // Filter index 1 saves JPEG directly; index 2 first clones to 24-bit RGB and
                    // then saves as BMP.
                    System.Drawing.Bitmap bitmapFull = (Bitmap)img;
                    SaveFileDialog fd = new SaveFileDialog();
                    fd.Filter = @"图像文件(*.jpg)|*.jpg|图像文件(*.bmp)|*.bmp";
                    fd.FileName = DateTime.Now.ToString("图片yyyyMMddHHmmss");
                    if (fd.ShowDialog() == DialogResult.OK)
                    {
                        switch (fd.FilterIndex)
                        {
                            case 1:
                                bitmapFull.Save(fd.FileName, System.Drawing.Imaging.ImageFormat.Jpeg);
                                break;
                            case 2:
                                bitmapFull.Clone(new System.Drawing.Rectangle(0, 0, bitmapFull.Width, bitmapFull.Height), System.Drawing.Imaging.PixelFormat.Format24bppRgb).Save(fd.FileName, System.Drawing.Imaging.ImageFormat.Bmp);
                                break;
                        }
                    }
                }
                #endregion
            }
            catch
            {

            }
        }

        /// <summary>
        /// Keeps the percentage label centred on the form.
        /// </summary>
        private void RawImageShow2_LocationChanged(object sender, EventArgs e)
        {
            btnTs.Location = new System.Drawing.Point((this.Width - btnTs.Width) / 2, (this.Height - btnTs.Height) / 2);
        }
        /// <summary>
        /// Type of changeLocation; it takes the same arguments as the overlay's event.
        /// </summary>
        public delegate void mydelegate(object sender, RawImageShow.RawImageShowArgs Args);
        /// <summary>
        /// Ticks every 500 ms while enabled; once more than one second (1000.0/1000) has passed
        /// since LastShowTime it disables itself and hides the label, roughly 1 to 1.5 seconds
        /// after the last zoom.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (DateTime.Now.Subtract(LastShowTime).TotalSeconds > 1000.0 / 1000)
            {
                timer1.Enabled = false;
                btnTs.Visible = false;
            }
        }
    }
}
