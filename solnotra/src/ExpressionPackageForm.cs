/*
 * Shows a picker of picture emoticons in one grid control and passes the clicked item on through
 * ClickSend, with this form as the sender. Two icon buttons switch the grid between two sets. The
 * built-in set is loaded from resources on Load and again on every switch. The favourites take
 * their file names from XmlHelper4 and read their images from a folder beside
 * Func.ChatPersonImagePath. The right-click menu copies the selection when it opens, and its
 * delete item then removes that entry from the stored list and from the grid. When no favourites
 * remain, a centred panel lets the user pick an image file, which is copied under a GUID name and
 * recorded before it is shown.
 */
using _ChatPanel.ExpressionPackage;
using _CustomChatPanel;
using CCWin;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using solnotra.Tool;

namespace solnotra
{
    /// <summary>
    /// Picker window with two tabs: the built-in emoticons and the user's favourites. Favourites
    /// live as files in a folder beside ChatPersonImagePath and as names in the list read and
    /// written through XmlHelper4.
    /// </summary>
    public class ExpressionPackageForm : SkinMain
    {
        private System.ComponentModel.IContainer components = null;
        private ExpressionPackage expressionPackage1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pictureBoxfavourite;
        private System.Windows.Forms.ContextMenuStrip ExpressioncontextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panelnoexpression;
        private System.Windows.Forms.Panel paneladd;
        private System.Windows.Forms.Label labelcollect;
        private System.Windows.Forms.PictureBox pictureBoxadd;

        public ExpressionPackageForm()
        {
            // InitializeComponent must run first, because every control field stays null until it
            // has run and the lines below set properties on them.
            InitializeComponent();
            this.ShowInTaskbar = false;
            // Each hex pair gives one grey level: "ee" is 238, "dd" is 221 and "cc" is 204. The
            // slider is lightest at rest, darker on hover and darkest when pressed. These values
            // replace the ones the designer set.
            this.expressionPackage1.ScrollSliderDefaultColor = System.Drawing.Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            this.expressionPackage1.ScrollSliderInColor = System.Drawing.Color.FromArgb(Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16));
            this.expressionPackage1.ScrollSliderDownColor = System.Drawing.Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
            // The grid's own click is routed through HandleClickEvent, so outside code subscribes
            // to this form's ClickSend instead.
            this.expressionPackage1.ClickSend += new ExpressionPackage.ClickEventHandler(this.HandleClickEvent);
            // Attaching the menu to the grid means a right-click inside the grid raises the
            // Opening handler below, which decides whether the menu is shown.
            this.expressionPackage1.ContextMenuStrip = ExpressioncontextMenuStrip;
            // The designer gives label1 no font, so this sets it. The labelcollect font repeats
            // the designer value.
            this.label1.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            this.labelcollect.Font = new Font("微软雅黑", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
            // When no image path has been set yet, a fixed fallback path and folder name are
            // filled in, so the favourite paths below can still be built.
            if (string.IsNullOrEmpty(Func.ChatPersonImagePath))
            {
                 Func.ChatPersonImagePath = @"C:\Users\Administrator\Documents\SOLNOTRANewFiles\108578\image\person";
                 Func.FavoriteExpression = "FavoriteExpression";
            }
        }

        /// <summary>
        /// Signature of ClickSend, matching the grid's own ClickEventHandler so the event args can
        /// be passed through unchanged.
        /// </summary>
        public delegate void ClickEventHandler(object sender, ClickItemEventArgs e);

        //ExpressionPackageForm 发生的点击事件，外部可以订阅它。
        public event ClickEventHandler ClickSend; //要用public event
        /// <summary>
        /// Re-raises the grid's click with this form as sender, so subscribers never need to reach
        /// the inner control.
        /// </summary>
        private void HandleClickEvent(object sender, ClickItemEventArgs e)
        {
            // With no subscribers the click is dropped.
            if (ClickSend != null)
                ClickSend(this, e);
        }

        /// <summary>
        /// Hit areas that MouseMove tests. Both start at zero size.
        /// </summary>
        System.Drawing.Rectangle rect1 = new Rectangle(0, 0, 0, 0);
        System.Drawing.Rectangle rect2 = new Rectangle(0, 0, 0, 0);

        /// <summary>
        /// Fills the grid with the built-in emoticons read from resources named "_1" to "_132"; the
        /// loop stops before 133. A missing resource gives a null image, not an exception.
        /// </summary>
        private void Form4_Load(object sender, EventArgs e)
        {
            // Load opens on the built-in tab, so the favourites list is not read until its tab is
            // clicked.
            expressionPackage1.CurrentType = ExpressionPackage.ExpresssionType.Normal;
            for (int i = 1; i < 133; i++)
            {
                string Tag = "_" + i.ToString();
                Image img = solnotra.Properties.Emoji.ResourceManager.GetObject(Tag) as Image;

                ChatListExpressionItem item = new ChatListExpressionItem(Tag, "0", img);
                expressionPackage1.Items.Add(item);
            }

            // The two tab icons get their images here rather than in the designer.
            pictureBox1.Image = solnotra.Properties.Resources.emoji;
            pictureBoxfavourite.Image = solnotra.Properties.Resources.Favourite;
            // The empty-favourites panel is hidden at start so it does not cover the grid on the
            // built-in tab.
            panelnoexpression.Visible = false;

            paneladd.Size = new System.Drawing.Size(210, 39);
            // Centres the icon and the label together in the 210-wide bar. For example, a 39-wide
            // icon and a 116-wide label give (210 - 39 - 116) / 2 = 27.
            int addXpos = (paneladd.Width - pictureBoxadd.Width - labelcollect.Width) / 2;
            pictureBoxadd.Location = new System.Drawing.Point(addXpos, 0);
            // The label is also centred vertically in the bar. With the 39-high bar and a 17-high
            // label this gives (39 - 17) / 2 = 11.
            labelcollect.Location = new System.Drawing.Point(addXpos + pictureBoxadd.Width, (paneladd.Height- labelcollect.Height)/2);
        }

        /// <summary>
        /// Positions are set again on every paint, so whatever the designer placed is overridden
        /// each time the form is drawn.
        /// </summary>
        private void Form4_Paint(object sender, PaintEventArgs e)
        {
            label1.Location = new System.Drawing.Point(0, 0);
            pictureBox1.Location = new System.Drawing.Point(10, 272);
            pictureBoxfavourite.Location = new System.Drawing.Point(60, 272);
            // The grid fills the band between label1, which is 22 high, and the tab icons at y
            // 272. 22 + 240 = 262, which leaves a 10 pixel gap above the icons.
            expressionPackage1.Location = new System.Drawing.Point(0, 22);
            expressionPackage1.Size = new System.Drawing.Size(475, 240);
        }

        private void ExpressionPackageForm_MouseMove(object sender, MouseEventArgs e)
        {
            System.Drawing.Point p = new System.Drawing.Point(e.X, e.Y);
            // rect1 and rect2 start empty and nothing here changes them, so this test is true only
            // if they are given a size somewhere else.
            if (rect1.Contains(p) || rect2.Contains(p))
            {
                this.Cursor = Cursors.Hand;
            }
            else
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// The picture boxes set the form's cursor on enter and reset it on leave. Each tab icon
        /// and the add bar has such a pair.
        /// </summary>
        private void pictureBox1_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            label1.Text = "经典表情";
            // Hides the empty-state panel in case the favourites tab left it showing.
            panelnoexpression.Visible = false;
            expressionPackage1.Visible = true;
            // The grid is cleared and refilled on each click, so switching tabs rebuilds the whole
            // list.
            expressionPackage1.Items.Clear();
            // The type is set back to Normal because the favourites tab switches it to a different
            // type.
            expressionPackage1.CurrentType = ExpressionPackage.ExpresssionType.Normal;
            for (int i = 1; i < 133; i++)
            {
                string Tag = "_" + i.ToString();
                Image img = solnotra.Properties.Emoji.ResourceManager.GetObject(Tag) as Image;

                ChatListExpressionItem item = new ChatListExpressionItem(Tag, "0", img);
                expressionPackage1.Items.Add(item);
            }
        }

        private void pictureBox1_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        private void pictureBoxfavourite_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void pictureBoxfavourite_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        ///  读取图片源文件
        /// </summary>
        /// <param name="path">文件地址</param>
        /// <returns>Image</returns>
        Image ReadImageFile(string path)
        {
            try
            {
                // The whole file is read into memory and the stream is closed before the Image is
                // built. The image therefore does not keep the file open while it is shown.
                System.IO.FileStream fs = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read);//将图片以文件流的形式进行保存
                int byteLength = (int)fs.Length;
                byte[] imgBytes = new byte[byteLength];//图片字节数据缓冲区
                fs.Read(imgBytes, 0, byteLength);//将流读入到字节数组中
                fs.Close();
                return Image.FromStream(new MemoryStream(imgBytes));//把字节数组追加到内存流，并转换为Image图片类型。
            }
            catch
            {
                // A missing, unreadable or non-image file gives null instead of throwing. Callers
                // add the item with that null image.
                return null;
            }
        }

        private void pictureBoxfavourite_Click(object sender, EventArgs e)
        {
            label1.Text = "我的收藏";

            // The list holds only file names; each is joined to the favourites folder below.
            List<string> list = new List<string>();
            // The list is filled through the ref argument. If nothing is stored, it stays empty
            // and the else branch below runs.
            XmlHelper4.GetFavouriteEmotion(Func.FavoriteExpression, Func.database, ref list);

            expressionPackage1.Items.Clear();
            // This grid type marks the items as favourites rather than built-in emoticons.
            expressionPackage1.CurrentType = ExpressionPackage.ExpresssionType.FavouriteContacterPhoto;
            if (list.Count > 0)
            {
                panelnoexpression.Visible = false;
                expressionPackage1.Visible = true;
                for (int i = 0; i < list.Count; i++)
                {
                    // The favourites folder sits next to ChatPersonImagePath, not inside it. Names
                    // in the list whose file is gone are skipped, so the grid can show fewer items
                    // than the list holds.
                    string Tag = Path.Combine(Path.GetDirectoryName(Func.ChatPersonImagePath), Func.FavoriteExpression, list[i]);
                    if (!File.Exists(Tag))
                        continue;
                    Image img = ReadImageFile(Tag);

                    // The item keeps the bare file name, as stored in the list, not the full path.
                    ChatListExpressionItem item = new ChatListExpressionItem(list[i], "0", img);
                    expressionPackage1.Items.Add(item);
                }
            }
            else
            {
                // When there are no favourites, the grid is hidden and the "collect your first"
                // panel is shown, centred in the empty area.
                expressionPackage1.Visible = false;
                panelnoexpression.Visible = true;
                // The empty panel is centred in the grid area. The add bar is then centred inside
                // it: (445 - 210) / 2 = 117 across and (240 - 39) / 2 = 100 down, since integer
                // division drops the half.
                panelnoexpression.Size = new System.Drawing.Size(445, 240);
                panelnoexpression.Location = new System.Drawing.Point(15, 30);
                panelnoexpression.BackgroundImage = solnotra.Properties.Resources.expressionback;
                panelnoexpression.BackgroundImageLayout = ImageLayout.Stretch;

                paneladd.Size = new System.Drawing.Size(210, 39);
                paneladd.Location = new System.Drawing.Point((panelnoexpression.Width - paneladd.Width) / 2, (panelnoexpression.Height - paneladd.Height) / 2);
            }
        }

        /// <summary>
        /// Copies of the grid selection, taken when the context menu opens. -1 and the empty string
        /// mean nothing has been captured yet.
        /// </summary>
        private string CurrentSelect = "";
        private int CurrentSelectIndex = -1;
        /// <summary>
        /// The selection is copied when the menu opens, so the delete handler uses the item under
        /// the cursor at that moment. Opening is cancelled when nothing is selected.
        /// </summary>
        private void ExpressioncontextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            CurrentSelect = expressionPackage1.CurrentSelect;
            // The index is kept together with the name so the delete handler can remove the grid
            // item by position without searching.
            CurrentSelectIndex = expressionPackage1.CurrentSelectIndex; 
            if (string.IsNullOrEmpty(CurrentSelect))
            {
                e.Cancel = true;
            }
        }

        private void toolStripMenuItem3_Click(object sender, EventArgs e)//删除
        {
            try
            {
                // The grid item is removed only after the stored entry was deleted. Both rely on
                // the grid's items and the list sharing the same order.
                if (XmlHelper4.DeleteEmotion(Func.FavoriteExpression, Func.database, CurrentSelect))
                {
                    // CurrentSelectIndex is the position captured when the menu opened. If the
                    // grid had changed since then, a different item would be removed.
                    expressionPackage1.Items.RemoveAt(CurrentSelectIndex);
                }
                // After the last favourite is removed, the empty-state panel is shown, the same as
                // on an empty load.
                if (expressionPackage1.Items.Count == 0)
                {
                    expressionPackage1.Visible = false;
                    panelnoexpression.Visible = true;
                    panelnoexpression.Size = new System.Drawing.Size(445, 240);
                    panelnoexpression.Location = new System.Drawing.Point(15, 30);
                    panelnoexpression.BackgroundImage = solnotra.Properties.Resources.expressionback;
                    panelnoexpression.BackgroundImageLayout = ImageLayout.Stretch;

                    paneladd.Size = new System.Drawing.Size(210, 39);
                    paneladd.Location = new System.Drawing.Point((panelnoexpression.Width - paneladd.Width) / 2, (panelnoexpression.Height - paneladd.Height) / 2);
                }
            }
            catch (Exception ex)
            {
                // Errors are written to the log only when Func.LogErrorWrite is set. Otherwise the
                // exception is swallowed and the grid stays as it was.
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   删除表情失败:" + ex.Message);
            }
        }

        private void paneladd_MouseEnter(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void paneladd_MouseLeave(object sender, EventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        private void paneladd_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens on the desktop and lists only common image types. Nothing happens unless
                // the user confirms with OK.
                OpenFileDialog dlg = new OpenFileDialog();
                string path = Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory);
                dlg.InitialDirectory = path;
                dlg.Filter = "图片文件|*.bmp;*.jpg;*.jpeg;*.gif;*.png";
                dlg.RestoreDirectory = true;
                dlg.FilterIndex = 1;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    string sourcePath = dlg.FileName;
                    // A new GUID is used as the stored file name and the source extension is kept,
                    // so two pictures with the same name never collide in the folder.
                    string FileName = Func.newGUID();
                    FileName += Path.GetExtension(sourcePath);
                    string Edictory = Path.Combine(Path.GetDirectoryName(Func.ChatPersonImagePath), Func.FavoriteExpression);
                    // The favourites folder is created on first use, so File.Copy below has a
                    // target directory.
                    if (!Directory.Exists(Edictory))
                    {
                        Directory.CreateDirectory(Edictory);
                    }
                    string FilePath = Path.Combine(Path.GetDirectoryName(Func.ChatPersonImagePath), Func.FavoriteExpression, FileName);
                    // The file is copied before the list entry is written, and the item is shown
                    // only if both the list write succeeded and the copy exists.
                    File.Copy(sourcePath, FilePath);//本地保存文件

                    bool isSuccess = false;
                    // The time of adding is passed to the list as a formatted string together with
                    // the new file name.
                    string DateTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    if (XmlHelper4.AddEmotion(Func.FavoriteExpression, Func.database, FileName, DateTime, ref isSuccess) && File.Exists(FilePath))//数据库添加
                    {
                        // The grid is cleared and then shows only the newly added picture.
                        expressionPackage1.Items.Clear();
                        expressionPackage1.Visible = true;
                        panelnoexpression.Visible = false;

                        Image img = ReadImageFile(FilePath);

                        ChatListExpressionItem item = new ChatListExpressionItem(FileName, "0", img);
                        expressionPackage1.Items.Add(item);
                    }
                }
            }
            catch(Exception ex)
            {
                // Any failure in the dialog, copy or list write ends here. A file copied before
                // the list write failed stays in the folder.
                if (Func.LogErrorWrite)
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   paneladd_Click:" + ex.Message);
            }
        }

        /// <summary>
        /// Disposing the components container also disposes the context menu, because the menu was
        /// created with that container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Several values set here are replaced later: the scroll colours and
        /// label fonts in the constructor, the add-bar placement on Load, and the grid position and
        /// size on every Paint. Load, Paint and MouseMove are also wired here. Because the icon and
        /// label inside the add bar share its click and hover handlers, a click anywhere on the bar
        /// opens the file picker.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExpressionPackageForm));
            this.expressionPackage1 = new ExpressionPackage();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pictureBoxfavourite = new System.Windows.Forms.PictureBox();
            this.ExpressioncontextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.panelnoexpression = new System.Windows.Forms.Panel();
            this.paneladd = new System.Windows.Forms.Panel();
            this.labelcollect = new System.Windows.Forms.Label();
            this.pictureBoxadd = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxfavourite)).BeginInit();
            this.ExpressioncontextMenuStrip.SuspendLayout();
            this.panelnoexpression.SuspendLayout();
            this.paneladd.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxadd)).BeginInit();
            this.SuspendLayout();
            // 
            // expressionPackage1
            // 
            this.expressionPackage1.BackColor = System.Drawing.Color.White;
            this.expressionPackage1.CurrentType = ExpressionPackage.ExpresssionType.Normal;
            this.expressionPackage1.ForeColor = System.Drawing.Color.DarkOrange;
            this.expressionPackage1.ItemMouseOnColor = System.Drawing.Color.FromArgb(206, 243, 246);
            this.expressionPackage1.Location = new System.Drawing.Point(21, 29);
            this.expressionPackage1.Margin = new System.Windows.Forms.Padding(0);
            this.expressionPackage1.Name = "expressionPackage1";
            this.expressionPackage1.ScrollBackColor = System.Drawing.Color.Empty;
            this.expressionPackage1.ScrollSliderDefaultColor = System.Drawing.Color.Empty;
            this.expressionPackage1.ScrollSliderDownColor = System.Drawing.Color.Empty;
            this.expressionPackage1.ScrollSliderInColor = System.Drawing.Color.Gray;
            this.expressionPackage1.Size = new System.Drawing.Size(321, 114);
            this.expressionPackage1.TabIndex = 0;
            this.expressionPackage1.Text = "expressionPackage1";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(21, 269);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(30, 30);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            this.pictureBox1.MouseEnter += new System.EventHandler(this.pictureBox1_MouseEnter);
            this.pictureBox1.MouseLeave += new System.EventHandler(this.pictureBox1_MouseLeave);
            // 
            // pictureBoxfavourite
            // 
            this.pictureBoxfavourite.Location = new System.Drawing.Point(76, 269);
            this.pictureBoxfavourite.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxfavourite.Name = "pictureBoxfavourite";
            this.pictureBoxfavourite.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxfavourite.TabIndex = 1;
            this.pictureBoxfavourite.TabStop = false;
            this.pictureBoxfavourite.Click += new System.EventHandler(this.pictureBoxfavourite_Click);
            this.pictureBoxfavourite.MouseEnter += new System.EventHandler(this.pictureBoxfavourite_MouseEnter);
            this.pictureBoxfavourite.MouseLeave += new System.EventHandler(this.pictureBoxfavourite_MouseLeave);
            // 
            // ExpressioncontextMenuStrip
            // 
            this.ExpressioncontextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem3});
            this.ExpressioncontextMenuStrip.Name = "contextMenuStrip1";
            this.ExpressioncontextMenuStrip.Size = new System.Drawing.Size(101, 26);
            this.ExpressioncontextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.ExpressioncontextMenuStrip_Opening);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(100, 22);
            this.toolStripMenuItem3.Text = "删除";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.toolStripMenuItem3_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(19, -1);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.label1.Size = new System.Drawing.Size(100, 22);
            this.label1.TabIndex = 2;
            this.label1.Text = "经典表情";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelnoexpression
            // 
            this.panelnoexpression.Controls.Add(this.paneladd);
            this.panelnoexpression.Location = new System.Drawing.Point(21, 159);
            this.panelnoexpression.Name = "panelnoexpression";
            this.panelnoexpression.Size = new System.Drawing.Size(321, 93);
            this.panelnoexpression.TabIndex = 3;
            // 
            // paneladd
            // 
            this.paneladd.Controls.Add(this.labelcollect);
            this.paneladd.Controls.Add(this.pictureBoxadd);
            this.paneladd.Location = new System.Drawing.Point(46, 22);
            this.paneladd.Margin = new System.Windows.Forms.Padding(0);
            this.paneladd.Name = "paneladd";
            this.paneladd.Size = new System.Drawing.Size(210, 39);
            this.paneladd.TabIndex = 0;
            this.paneladd.Click += new System.EventHandler(this.paneladd_Click);
            this.paneladd.MouseEnter += new System.EventHandler(this.paneladd_MouseEnter);
            this.paneladd.MouseLeave += new System.EventHandler(this.paneladd_MouseLeave);
            // 
            // labelcollect
            // 
            this.labelcollect.AutoSize = true;
            this.labelcollect.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.labelcollect.Location = new System.Drawing.Point(56, 10);
            this.labelcollect.Margin = new System.Windows.Forms.Padding(0);
            this.labelcollect.Name = "labelcollect";
            this.labelcollect.Size = new System.Drawing.Size(116, 17);
            this.labelcollect.TabIndex = 1;
            this.labelcollect.Text = "收藏我的第一个表情";
            this.labelcollect.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelcollect.Click += new System.EventHandler(this.paneladd_Click);
            this.labelcollect.MouseEnter += new System.EventHandler(this.paneladd_MouseEnter);
            this.labelcollect.MouseLeave += new System.EventHandler(this.paneladd_MouseLeave);
            // 
            // pictureBoxadd
            // 
            this.pictureBoxadd.Image = solnotra.Properties.Resources.Collection;
            this.pictureBoxadd.Location = new System.Drawing.Point(15, 0);
            this.pictureBoxadd.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxadd.Name = "pictureBoxadd";
            this.pictureBoxadd.Size = new System.Drawing.Size(39, 39);
            this.pictureBoxadd.TabIndex = 0;
            this.pictureBoxadd.TabStop = false;
            this.pictureBoxadd.Click += new System.EventHandler(this.paneladd_Click);
            this.pictureBoxadd.MouseEnter += new System.EventHandler(this.paneladd_MouseEnter);
            this.pictureBoxadd.MouseLeave += new System.EventHandler(this.paneladd_MouseLeave);
            // 
            // ExpressionPackageForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(475, 312);
            this.Controls.Add(this.panelnoexpression);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBoxfavourite);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.expressionPackage1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ExpressionPackageForm";
            this.Text = "Form4";
            this.Load += new System.EventHandler(this.Form4_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Form4_Paint);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ExpressionPackageForm_MouseMove);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxfavourite)).EndInit();
            this.ExpressioncontextMenuStrip.ResumeLayout(false);
            this.panelnoexpression.ResumeLayout(false);
            this.paneladd.ResumeLayout(false);
            this.paneladd.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxadd)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
