using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using solnotra.CustomControl;
using _CUSTOM_CONTROLS;

namespace solnotra
{
    public class EnterpriseProfile2 : UserControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelid = new System.Windows.Forms.Label();
            this.labelxiangqing = new System.Windows.Forms.Label();
            this.labelrenzheng = new System.Windows.Forms.Label();
            this.labeldanweidizhi = new System.Windows.Forms.Label();
            this.labellianxifangshi = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.pictureBoxsplit1 = new System.Windows.Forms.PictureBox();
            this.pictureBoxsplit2 = new System.Windows.Forms.PictureBox();
            this.pictureBoxsplit3 = new System.Windows.Forms.PictureBox();
            this.pictureBoxsplit4 = new System.Windows.Forms.PictureBox();
            this.pictureBoxsplit5 = new System.Windows.Forms.PictureBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.richRextBox1 = new _ChatPanel.RichTextBoxEX.RichRextBox();
            this.buttonenterapply = new solnotra.CustomControl.ButtonEx();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsplit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsplit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsplit3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsplit4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsplit5)).BeginInit();
            this.SuspendLayout();
            // 
            // labelid
            // 
            this.labelid.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.labelid.Location = new System.Drawing.Point(151, 131);
            this.labelid.Margin = new System.Windows.Forms.Padding(0);
            this.labelid.Name = "labelid";
            this.labelid.Size = new System.Drawing.Size(308, 20);
            this.labelid.TabIndex = 1;
            this.labelid.Text = "900025247";
            this.labelid.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelxiangqing
            // 
            this.labelxiangqing.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelxiangqing.Location = new System.Drawing.Point(43, 217);
            this.labelxiangqing.Name = "labelxiangqing";
            this.labelxiangqing.Size = new System.Drawing.Size(66, 20);
            this.labelxiangqing.TabIndex = 1;
            this.labelxiangqing.Text = "单位详情";
            this.labelxiangqing.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelrenzheng
            // 
            this.labelrenzheng.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labelrenzheng.ForeColor = System.Drawing.Color.Black;
            this.labelrenzheng.Location = new System.Drawing.Point(43, 287);
            this.labelrenzheng.Margin = new System.Windows.Forms.Padding(0);
            this.labelrenzheng.Name = "labelrenzheng";
            this.labelrenzheng.Size = new System.Drawing.Size(66, 20);
            this.labelrenzheng.TabIndex = 1;
            this.labelrenzheng.Text = "认证";
            this.labelrenzheng.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labeldanweidizhi
            // 
            this.labeldanweidizhi.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labeldanweidizhi.Location = new System.Drawing.Point(43, 324);
            this.labeldanweidizhi.Name = "labeldanweidizhi";
            this.labeldanweidizhi.Size = new System.Drawing.Size(66, 20);
            this.labeldanweidizhi.TabIndex = 1;
            this.labeldanweidizhi.Text = "单位地址";
            this.labeldanweidizhi.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labellianxifangshi
            // 
            this.labellianxifangshi.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.labellianxifangshi.Location = new System.Drawing.Point(43, 361);
            this.labellianxifangshi.Name = "labellianxifangshi";
            this.labellianxifangshi.Size = new System.Drawing.Size(66, 20);
            this.labellianxifangshi.TabIndex = 1;
            this.labellianxifangshi.Text = "联系方式";
            this.labellianxifangshi.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::solnotra.Properties.Resources.qi_ye_icon_big;
            this.pictureBox1.Location = new System.Drawing.Point(274, 40);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(52, 52);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.label4.Location = new System.Drawing.Point(151, 287);
            this.label4.Margin = new System.Windows.Forms.Padding(0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(396, 20);
            this.label4.TabIndex = 4;
            this.label4.Text = "已认证";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.label6.Location = new System.Drawing.Point(151, 324);
            this.label6.Margin = new System.Windows.Forms.Padding(0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(396, 20);
            this.label6.TabIndex = 5;
            this.label6.Text = "北京市海淀区上地十街10号(百度大厦)";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.label7.Location = new System.Drawing.Point(151, 361);
            this.label7.Margin = new System.Windows.Forms.Padding(0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(396, 20);
            this.label7.TabIndex = 6;
            this.label7.Text = "13800000000";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pictureBoxsplit1
            // 
            this.pictureBoxsplit1.Image = global::solnotra.Properties.Resources.fen_ge_xian;
            this.pictureBoxsplit1.Location = new System.Drawing.Point(53, 172);
            this.pictureBoxsplit1.Name = "pictureBoxsplit1";
            this.pictureBoxsplit1.Size = new System.Drawing.Size(494, 1);
            this.pictureBoxsplit1.TabIndex = 10;
            this.pictureBoxsplit1.TabStop = false;
            // 
            // pictureBoxsplit2
            // 
            this.pictureBoxsplit2.Image = global::solnotra.Properties.Resources.fen_ge_xian;
            this.pictureBoxsplit2.Location = new System.Drawing.Point(53, 275);
            this.pictureBoxsplit2.Name = "pictureBoxsplit2";
            this.pictureBoxsplit2.Size = new System.Drawing.Size(494, 1);
            this.pictureBoxsplit2.TabIndex = 11;
            this.pictureBoxsplit2.TabStop = false;
            // 
            // pictureBoxsplit3
            // 
            this.pictureBoxsplit3.Image = global::solnotra.Properties.Resources.fen_ge_xian;
            this.pictureBoxsplit3.Location = new System.Drawing.Point(53, 312);
            this.pictureBoxsplit3.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxsplit3.Name = "pictureBoxsplit3";
            this.pictureBoxsplit3.Size = new System.Drawing.Size(494, 1);
            this.pictureBoxsplit3.TabIndex = 12;
            this.pictureBoxsplit3.TabStop = false;
            // 
            // pictureBoxsplit4
            // 
            this.pictureBoxsplit4.Image = global::solnotra.Properties.Resources.fen_ge_xian;
            this.pictureBoxsplit4.Location = new System.Drawing.Point(53, 349);
            this.pictureBoxsplit4.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxsplit4.Name = "pictureBoxsplit4";
            this.pictureBoxsplit4.Size = new System.Drawing.Size(494, 1);
            this.pictureBoxsplit4.TabIndex = 13;
            this.pictureBoxsplit4.TabStop = false;
            // 
            // pictureBoxsplit5
            // 
            this.pictureBoxsplit5.Image = global::solnotra.Properties.Resources.fen_ge_xian;
            this.pictureBoxsplit5.Location = new System.Drawing.Point(53, 386);
            this.pictureBoxsplit5.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxsplit5.Name = "pictureBoxsplit5";
            this.pictureBoxsplit5.Size = new System.Drawing.Size(494, 1);
            this.pictureBoxsplit5.TabIndex = 14;
            this.pictureBoxsplit5.TabStop = false;
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.Color.White;
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.textBox1.Location = new System.Drawing.Point(151, 108);
            this.textBox1.Margin = new System.Windows.Forms.Padding(0);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(308, 18);
            this.textBox1.TabIndex = 41;
            this.textBox1.Text = "百度(中国有限公司)";
            this.textBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // richRextBox1
            // 
            this.richRextBox1.BackColor = System.Drawing.Color.White;
            this.richRextBox1.ForeColor = System.Drawing.Color.DarkOrange;
            this.richRextBox1.Location = new System.Drawing.Point(151, 184);
            this.richRextBox1.Margin = new System.Windows.Forms.Padding(0);
            this.richRextBox1.MessageContent = "";
            this.richRextBox1.Name = "richRextBox1";
            this.richRextBox1.PanelName = "";
            this.richRextBox1.ScrollBackColor = System.Drawing.Color.Empty;
            this.richRextBox1.ScrollSliderDefaultColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(229)))), ((int)(((byte)(229)))));
            this.richRextBox1.ScrollSliderDownColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(219)))), ((int)(((byte)(219)))));
            this.richRextBox1.ScrollSliderInColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.richRextBox1.Size = new System.Drawing.Size(396, 80);
            this.richRextBox1.TabIndex = 42;
            this.richRextBox1.Text = "richRextBox1";
            // 
            // buttonenterapply
            // 
            this.buttonenterapply.BaseColor = System.Drawing.Color.DarkTurquoise;
            this.buttonenterapply.Content = "进入企业应用";
            this.buttonenterapply.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.buttonenterapply.ForeColor = System.Drawing.Color.White;
            this.buttonenterapply.Location = new System.Drawing.Point(184, 432);
            this.buttonenterapply.Margin = new System.Windows.Forms.Padding(0);
            this.buttonenterapply.Name = "buttonenterapply";
            this.buttonenterapply.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.buttonenterapply.Size = new System.Drawing.Size(118, 30);
            this.buttonenterapply.TabIndex = 43;
            this.buttonenterapply.Text = "进入企业应用";
            this.buttonenterapply.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonenterapply_MouseDown);
            this.buttonenterapply.MouseEnter += new System.EventHandler(this.buttonenterapply_MouseEnter);
            this.buttonenterapply.MouseLeave += new System.EventHandler(this.buttonenterapply_MouseLeave);
            this.buttonenterapply.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonenterapply_MouseUp);
            // 
            // EnterpriseProfile2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.buttonenterapply);
            this.Controls.Add(this.richRextBox1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.pictureBoxsplit1);
            this.Controls.Add(this.pictureBoxsplit2);
            this.Controls.Add(this.pictureBoxsplit3);
            this.Controls.Add(this.pictureBoxsplit4);
            this.Controls.Add(this.pictureBoxsplit5);
            this.Controls.Add(this.labelxiangqing);
            this.Controls.Add(this.labellianxifangshi);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.labelrenzheng);
            this.Controls.Add(this.labeldanweidizhi);
            this.Controls.Add(this.labelid);
            this.Controls.Add(this.pictureBox1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "EnterpriseProfile2";
            this.Size = new System.Drawing.Size(600, 542);
            this.Load += new System.EventHandler(this.EnterpriseProfile1_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.EnterpriseProfile1_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsplit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsplit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsplit3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsplit4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxsplit5)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    

        private PictureBox pictureBox1;
        private Label labelid;
        private Label labelxiangqing;
        private Label labelrenzheng;
        private Label labeldanweidizhi;
        private Label labellianxifangshi;
        private PictureBox pictureBoxsplit1;
        private PictureBox pictureBoxsplit2;
        private PictureBox pictureBoxsplit3;
        private PictureBox pictureBoxsplit4;
        private PictureBox pictureBoxsplit5;
        private Label label4;
        private Label label6;
        private Label label7;
        private Point[] InitPos = null;
        private TextBox textBox1;
        private _ChatPanel.RichTextBoxEX.RichRextBox richRextBox1;
        private ButtonEx buttonenterapply;
        public delegate void ClickEventHandler(object sender, _CUSTOM_CONTROLS._ChatListBox.ClickItemEventArgs e);
        private ClickEventHandler clickDetailHandler;
        /// <summary>
        /// 单击事件
        /// </summary>
        public event ClickEventHandler ClickDetail
        {
            add
            {
                ClickEventHandler handler = clickDetailHandler;
                ClickEventHandler handler2;
                do
                {
                    handler2 = handler;
                    ClickEventHandler handler3 = (ClickEventHandler)Delegate.Combine(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref clickDetailHandler, handler3, handler2);
                } while (handler != handler2);
            }
            remove
            {
                ClickEventHandler handler = clickDetailHandler;
                ClickEventHandler handler2;
                do
                {
                    handler2 = handler;
                    ClickEventHandler handler3 = (ClickEventHandler)Delegate.Remove(handler2, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref clickDetailHandler, handler3, handler2);
                } while (handler != handler2);
            }
        }
        private _CUSTOM_CONTROLS._ChatListBox.ClickItemEventArgs ClickItemEventArgse = null;
        public EnterpriseProfile2(_CUSTOM_CONTROLS._ChatListBox.ClickItemEventArgs e1)
        {
            InitializeComponent();
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true); //禁止擦除背景.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            buttonenterapply.Location = new Point(241, 440);
            InitPos = new Point[this.Controls.Count];
            for (int ik = 0; ik < this.Controls.Count; ik++)
            {
                InitPos[ik] = this.Controls[ik].Location;
            }
            if (e1.EnterInfo.img == null)
            {
                pictureBox1.Image = solnotra.Properties.Resources.qi_ye_icon_big;
            }
            else
            {
                pictureBox1.Image = e1.EnterInfo.img;
            }
            labelid.Text = e1.EnterInfo.pubActId;
            richRextBox1.MessageContent = e1.EnterInfo.intro;
            label4.Text = e1.EnterInfo.verified;
            label6.Text = e1.EnterInfo.detailedAddr;
            label7.Text = e1.EnterInfo.telephone;
            textBox1.Text = e1.EnterInfo.pubActName;
            // 颜色改变
            buttonenterapply.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            ClickItemEventArgse = e1; //save arg
            // 滚动条颜色
            richRextBox1.ScrollSliderDefaultColor = Color.FromArgb(Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16), Convert.ToInt32("ee", 16));
            richRextBox1.ScrollSliderInColor = Color.FromArgb(Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16), Convert.ToInt32("dd", 16));
            richRextBox1.ScrollSliderDownColor = Color.FromArgb(Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16), Convert.ToInt32("cc", 16));
        }
        private void EnterpriseProfile1_Paint(object sender, PaintEventArgs e)
        {
        }
        private void EnterpriseProfile1_Load(object sender, EventArgs e)
        {
            pictureBox1.Size = new Size(52, 52);
            pictureBox1.Location = new Point((this.Width - pictureBox1.Width) / 2, 40);

            textBox1.Size = new Size(308, 18);
            textBox1.Location = new Point((this.Width - textBox1.Width) / 2, 108);

            labelid.Size = new Size(308, 20);
            labelid.Location = new Point((this.Width - labelid.Width) / 2, 131);

            pictureBoxsplit1.Size = new Size(494, 1);
            pictureBoxsplit1.Location = new Point((this.Width - pictureBoxsplit1.Width) / 2, 172);

            labelxiangqing.Size = new Size(66, 20);
            labelxiangqing.Location = new Point(pictureBoxsplit1.Location.X, 217);
            int a = pictureBoxsplit1.Location.X;
            int b = 32;
            richRextBox1.Size = new Size(this.Width - labelxiangqing.Width - a * 2 - b, 80);
            richRextBox1.Location = new Point(labelxiangqing.Width + labelxiangqing.Location.X + b, 184);


            pictureBoxsplit2.Size = new Size(494, 1);
            pictureBoxsplit2.Location = new Point((this.Width - pictureBoxsplit1.Width) / 2, 275);

            labelrenzheng.Size = new Size(66, 20);
            labelrenzheng.Location = new Point(pictureBoxsplit1.Location.X, 284);

            label4.Size = new Size(396, 20);
            label4.Location = new Point(labelxiangqing.Width + labelxiangqing.Location.X + b, 284);


            pictureBoxsplit3.Size = new Size(494, 1);
            pictureBoxsplit3.Location = new Point((this.Width - pictureBoxsplit1.Width) / 2, 312);

            labeldanweidizhi.Size = new Size(66, 20);
            labeldanweidizhi.Location = new Point(pictureBoxsplit1.Location.X, 322);

            label6.Size = new Size(396, 20);
            label6.Location = new Point(labelxiangqing.Width + labelxiangqing.Location.X + b, 322);

            pictureBoxsplit4.Size = new Size(494, 1);
            pictureBoxsplit4.Location = new Point((this.Width - pictureBoxsplit1.Width) / 2, 349);

            labellianxifangshi.Size = new Size(66, 20);
            labellianxifangshi.Location = new Point(pictureBoxsplit1.Location.X, 359);

            label7.Size = new Size(396, 20);
            label7.Location = new Point(labelxiangqing.Width + labelxiangqing.Location.X + b, 359);

            pictureBoxsplit5.Size = new Size(494, 1);
            pictureBoxsplit5.Location = new Point((this.Width - pictureBoxsplit1.Width) / 2, 386);

            // 进入企业应用
            buttonenterapply.Size = new Size(118, 30);
            buttonenterapply.Location = new Point((this.Width - buttonenterapply.Width) / 2, 440);
        }

        private void buttonenterapply_MouseEnter(object sender, EventArgs e)
        {
            // 颜色改变
            buttonenterapply.BaseColor = Color.FromArgb(Convert.ToInt32("22", 16), Convert.ToInt32("dc", 16), Convert.ToInt32("e6", 16));
        }

        private void buttonenterapply_MouseLeave(object sender, EventArgs e)
        {
            // 颜色改变
            buttonenterapply.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
        }

        private void buttonenterapply_MouseUp(object sender, MouseEventArgs e)
        {
            // 颜色改变
            buttonenterapply.BaseColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            if (clickDetailHandler != null)
            {
                ClickItemEventArgse.Type = _CUSTOM_CONTROLS._ChatListBox.ClickType.EnterpriseApp;
                clickDetailHandler(sender, ClickItemEventArgse);
            }

        }

        private void buttonenterapply_MouseDown(object sender, MouseEventArgs e)
        {
            // 颜色改变
            buttonenterapply.BaseColor = Color.FromArgb(Convert.ToInt32("1a", 16), Convert.ToInt32("b4", 16), Convert.ToInt32("ce", 16));
        }
    }
}
