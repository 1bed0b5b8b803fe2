/*
 * Shows a map in a window that draws its own frame. The constructor picks the point from a
 * "lat,lng,name" argument or a fixed default, and Load hands it to the map control and hooks this
 * thread's mouse messages. WndProc turns the 5-pixel edge band into resize handles and body clicks
 * into drags. panel1 acts as the title bar: dragging it moves the window, a double-click reported
 * by MouseHook toggles maximize, and the picture boxes work as minimize, maximize and close
 * buttons.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CCWin;

namespace OpenMap
{
	public class MapForm : SkinMain
	{
		[DllImport("user32.dll")]
		public static extern bool ReleaseCapture();

		[DllImport("user32.dll")]
		public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);

		private const int HTLEFT = 10;

		private const int HTRIGHT = 11;

		private const int HTTOP = 12;

		private const int HTTOPLEFT = 13;

		private const int HTTOPRIGHT = 14;

		private const int HTBOTTOM = 15;

		private const int HTBOTTOMLEFT = 16;

		private const int HTBOTTOMRIGHT = 17;

		public const int WM_SYSCOMMAND = 274;

		public const int SC_MOVE = 61456;

		public const int HTCAPTION = 2;

		private IContainer components;

		private BMap.NET.WindowsForm.BMapControl bMapControl1;

		private Panel panel1;

		private PictureBox pictureBoxclose;

		private PictureBox pictureBoxmax;

		private PictureBox pictureBox1;

		private PictureBox pictureBoxmin;

		/// <summary>
		/// Point the map opens on; the constructor either overwrites its Lat and Lng in place or
		/// replaces it with the default.
		/// </summary>
		private BMap.NET.WindowsForm.LatLngPoint CurrentPoint = new BMap.NET.WindowsForm.LatLngPoint(0.0, 0.0);

		private string posname = "";

		public MapForm(string args)
		{
			InitializeComponent();
			try
			{
				// Turns off the cross-thread check for every control in the process, not only this
				// form.
				Control.CheckForIllegalCrossThreadCalls = false;
				// Hex 1e, c9, d5 give RGB 30, 201, 213, the same color Form1_Paint uses for the
				// frame.
				panel1.BackColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
			}
			catch
			{
			}
			// Needs at least three comma-separated fields: "29.5,106.1,Name" sets Lat 29.5, Lng
			// 106.1 and posname "Name". Fewer fields or a non-number throws out of the
			// constructor, and numbers parse with the current culture's decimal separator.
			if ((args != null) && (args.Length > 0))
			{
				string[] locationFields = args.Split(',');
				CurrentPoint.Lat = Convert.ToDouble(locationFields[0]);
				CurrentPoint.Lng = Convert.ToDouble(locationFields[1]);
				posname = locationFields[2];
			}
			else
			{
				CurrentPoint = new BMap.NET.WindowsForm.LatLngPoint(106.19494580326, 29.574326755316875);
				posname = "重庆市嵩山南路";
			}
			// Capping at the working area keeps a maximized window off the taskbar.
			base.MaximumSize = new Size(Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);
		}

		private void Form1_Paint(object sender, PaintEventArgs e)
		{
			try
			{
				// Paints a 3-pixel band along the top and 3-pixel strips beside the 27-pixel title
				// panel, then fits the map below the bar: a 1050x742 form gives a 1044x709 map at
				// (3,33).
				Rectangle rect = new Rectangle(0, 0, base.Width, 3);
				SolidBrush brush = new SolidBrush(Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16)));
				e.Graphics.FillRectangle(brush, rect);
				rect = new Rectangle(0, 3, 3, 27);
				e.Graphics.FillRectangle(brush, rect);
				rect = new Rectangle(base.Width - 3, 3, 3, 27);
				e.Graphics.FillRectangle(brush, rect);
				bMapControl1.Size = new Size(base.Width - 6, base.Height - 33);
				bMapControl1.Location = new Point(3, 33);
			}
			catch
			{
			}
		}

		private void Form1_Load(object sender, EventArgs e)
		{
			try
			{
				// The point is handed to the map first, so a failing mouse hook below does not
				// leave the map without it.
				bMapControl1.Set(CurrentPoint, posname);
				base.WindowState = FormWindowState.Maximized;
				// The hook is static process state, so it is installed once; each form still adds
				// its own handler.
				if (!MouseHook.isHooked)
				{
					MouseHook.StartHook();
				}
				MouseHook.OnMouseActivity += mouse_OnMouseActivity;
			}
			catch
			{
			}
		}

		/// <summary>
		/// Receives double-clicks from MouseHook in screen coordinates; converting them to client
		/// coordinates lets the test against panel1 make a title-bar double-click toggle maximize.
		/// </summary>
		private void mouse_OnMouseActivity(object sender, MouseEventArgs e)
		{
			try
			{
				Point point = PointToClient(e.Location);
				Rectangle rectangle = new Rectangle(panel1.Location.X, panel1.Location.Y, panel1.Width, panel1.Height);
				if (rectangle.Contains(point))
				{
					if (base.WindowState == FormWindowState.Maximized)
					{
						base.WindowState = FormWindowState.Normal;
					}
					else
					{
						base.WindowState = FormWindowState.Maximized;
					}
				}
			}
			catch
			{
			}
		}

		private void pictureBoxclose_MouseEnter(object sender, EventArgs e)
		{
			pictureBoxclose.Image = Properties.Resources.liu_lan_qi_guan_bi_2;
		}

		private void pictureBoxclose_MouseLeave(object sender, EventArgs e)
		{
			pictureBoxclose.Image = Properties.Resources.liu_lan_qi_guan_bi_1;
		}

		private void pictureBoxclose_MouseDown(object sender, MouseEventArgs e)
		{
			pictureBoxclose.Image = Properties.Resources.liu_lan_qi_guan_bi_3;
		}

		private void pictureBoxclose_MouseUp(object sender, MouseEventArgs e)
		{
			// Closes on release wherever the pointer is, not only over the button.
			Close();
		}

		private void pictureBoxmax_MouseEnter(object sender, EventArgs e)
		{
			pictureBoxmax.Image = Properties.Resources.liu_lan_qi_zui_da_hua_2;
		}

		private void pictureBoxmax_MouseLeave(object sender, EventArgs e)
		{
			pictureBoxmax.Image = Properties.Resources.liu_lan_qi_zui_da_hua_1;
		}

		private void pictureBoxmax_MouseDown(object sender, MouseEventArgs e)
		{
			pictureBoxmax.Image = Properties.Resources.liu_lan_qi_zui_da_hua_3;
		}

		private void pictureBoxmax_MouseUp(object sender, MouseEventArgs e)
		{
			pictureBoxmax.Image = Properties.Resources.liu_lan_qi_zui_da_hua_1;
			if (base.WindowState == FormWindowState.Normal)
			{
				base.WindowState = FormWindowState.Maximized;
			}
			else
			{
				base.WindowState = FormWindowState.Normal;
			}
			Refresh();
		}

		private void pictureBoxmin_MouseEnter(object sender, EventArgs e)
		{
			pictureBoxmin.Image = Properties.Resources.liu_lan_qi_zui_xiao_hua_2;
		}

		private void pictureBoxmin_MouseLeave(object sender, EventArgs e)
		{
			pictureBoxmin.Image = Properties.Resources.liu_lan_qi_zui_xiao_hua_1;
		}

		private void pictureBoxmin_MouseDown(object sender, MouseEventArgs e)
		{
			pictureBoxmin.Image = Properties.Resources.liu_lan_qi_zui_xiao_hua_3;
		}

		private void pictureBoxmin_MouseUp(object sender, MouseEventArgs e)
		{
			pictureBoxmin.Image = Properties.Resources.liu_lan_qi_zui_xiao_hua_1;
			base.WindowState = FormWindowState.Minimized;
			base.ShowInTaskbar = true;
			Refresh();
		}

		protected override void WndProc(ref Message m)
		{
			switch (m.Msg)
			{
			// 132 is WM_NCHITTEST: the base result is kept unless the point is within 5 pixels of
			// an edge, where a resize code replaces it, corners winning over sides.
			case 132:
			{
				base.WndProc(ref m);
				// The low and high words of LParam hold screen x and y; casting through short
				// keeps negative positions on monitors left of or above the primary one.
				Point point = new Point((short)((long)m.LParam & 0xFFFF), (short)(((long)m.LParam >> 16) & 0xFFFF));
				point = PointToClient(point);
				if (point.X <= 5)
				{
					if (point.Y <= 5)
					{
						m.Result = (IntPtr)HTTOPLEFT;
					}
					else if (point.Y >= base.ClientSize.Height - 5)
					{
						m.Result = (IntPtr)HTBOTTOMLEFT;
					}
					else
					{
						m.Result = (IntPtr)HTLEFT;
					}
				}
				else if (point.X >= base.ClientSize.Width - 5)
				{
					if (point.Y <= 5)
					{
						m.Result = (IntPtr)HTTOPRIGHT;
					}
					else if (point.Y >= base.ClientSize.Height - 5)
					{
						m.Result = (IntPtr)HTBOTTOMRIGHT;
					}
					else
					{
						m.Result = (IntPtr)HTRIGHT;
					}
				}
				else if (point.Y <= 5)
				{
					m.Result = (IntPtr)HTTOP;
				}
				else
				{
					if (point.Y < base.ClientSize.Height - 5)
						break;
					m.Result = (IntPtr)HTBOTTOM;
				}
				break;
			}
			// 513 is a client-area WM_LBUTTONDOWN; resending it as 161 (WM_NCLBUTTONDOWN) with
			// HTCAPTION makes a press anywhere on the form start a drag.
			case 513:
				m.Msg = 161;
				m.LParam = IntPtr.Zero;
				m.WParam = new IntPtr(HTCAPTION);
				base.WndProc(ref m);
				break;
			default:
				base.WndProc(ref m);
				break;
			}
		}

		private void panel1_MouseDown(object sender, MouseEventArgs e)
		{
			try
			{
				// Releasing capture lets the system take the mouse; SC_MOVE + HTCAPTION (61458)
				// starts a move loop that follows the held button.
				ReleaseCapture();
				SendMessage(base.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
			}
			catch
			{
			}
		}

		private void button1_Click(object sender, EventArgs e)
		{
			bMapControl1.Set(CurrentPoint, "");
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Adding panel1 before bMapControl1 puts it at the front of the z-order, so the title bar
		/// draws above the map.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(MapForm));
			bMapControl1 = new BMap.NET.WindowsForm.BMapControl();
			panel1 = new Panel();
			pictureBoxclose = new PictureBox();
			pictureBoxmax = new PictureBox();
			pictureBox1 = new PictureBox();
			pictureBoxmin = new PictureBox();
			panel1.SuspendLayout();
			((ISupportInitialize)pictureBoxclose).BeginInit();
			((ISupportInitialize)pictureBoxmax).BeginInit();
			((ISupportInitialize)pictureBox1).BeginInit();
			((ISupportInitialize)pictureBoxmin).BeginInit();
			SuspendLayout();
			bMapControl1.LoadMode = BMap.NET.LoadMapMode.ZreoDraw;
			bMapControl1.Location = new Point(12, 87);
			bMapControl1.Mode = BMap.NET.MapMode.BdMap;
			bMapControl1.Name = "bMapControl1";
			bMapControl1.Size = new Size(978, 622);
			bMapControl1.TabIndex = 0;
			bMapControl1.Zoom = 12;
			panel1.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
			panel1.BackColor = Color.Gainsboro;
			panel1.Controls.Add(pictureBoxclose);
			panel1.Controls.Add(pictureBoxmax);
			panel1.Controls.Add(pictureBox1);
			panel1.Controls.Add(pictureBoxmin);
			panel1.Location = new Point(3, 3);
			panel1.Margin = new Padding(0);
			panel1.Name = "panel1";
			panel1.Size = new Size(1044, 27);
			panel1.TabIndex = 6;
			panel1.MouseDown += panel1_MouseDown;
			pictureBoxclose.Anchor = AnchorStyles.Right | AnchorStyles.Top;
			pictureBoxclose.Image = Properties.Resources.liu_lan_qi_guan_bi_1;
			pictureBoxclose.Location = new Point(1001, -3);
			pictureBoxclose.Margin = new Padding(3, 0, 0, 0);
			pictureBoxclose.Name = "pictureBoxclose";
			pictureBoxclose.Size = new Size(30, 30);
			pictureBoxclose.TabIndex = 0;
			pictureBoxclose.TabStop = false;
			pictureBoxclose.MouseDown += pictureBoxclose_MouseDown;
			pictureBoxclose.MouseEnter += pictureBoxclose_MouseEnter;
			pictureBoxclose.MouseLeave += pictureBoxclose_MouseLeave;
			pictureBoxclose.MouseUp += pictureBoxclose_MouseUp;
			pictureBoxmax.Anchor = AnchorStyles.Right | AnchorStyles.Top;
			pictureBoxmax.Image = Properties.Resources.liu_lan_qi_zui_da_hua_1;
			pictureBoxmax.Location = new Point(966, -3);
			pictureBoxmax.Margin = new Padding(0);
			pictureBoxmax.Name = "pictureBoxmax";
			pictureBoxmax.Size = new Size(30, 30);
			pictureBoxmax.TabIndex = 0;
			pictureBoxmax.TabStop = false;
			pictureBoxmax.MouseDown += pictureBoxmax_MouseDown;
			pictureBoxmax.MouseEnter += pictureBoxmax_MouseEnter;
			pictureBoxmax.MouseLeave += pictureBoxmax_MouseLeave;
			pictureBoxmax.MouseUp += pictureBoxmax_MouseUp;
			pictureBox1.Image = Properties.Resources.liu_lan_qi_logo;
			pictureBox1.Location = new Point(13, 1);
			pictureBox1.Margin = new Padding(0);
			pictureBox1.Name = "pictureBox1";
			pictureBox1.Size = new Size(62, 26);
			pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
			pictureBox1.TabIndex = 0;
			pictureBox1.TabStop = false;
			pictureBoxmin.Anchor = AnchorStyles.Right | AnchorStyles.Top;
			pictureBoxmin.Image = Properties.Resources.liu_lan_qi_zui_xiao_hua_1;
			pictureBoxmin.Location = new Point(931, -3);
			pictureBoxmin.Margin = new Padding(0);
			pictureBoxmin.Name = "pictureBoxmin";
			pictureBoxmin.Size = new Size(30, 30);
			pictureBoxmin.SizeMode = PictureBoxSizeMode.StretchImage;
			pictureBoxmin.TabIndex = 0;
			pictureBoxmin.TabStop = false;
			pictureBoxmin.MouseDown += pictureBoxmin_MouseDown;
			pictureBoxmin.MouseEnter += pictureBoxmin_MouseEnter;
			pictureBoxmin.MouseLeave += pictureBoxmin_MouseLeave;
			pictureBoxmin.MouseUp += pictureBoxmin_MouseUp;
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(1050, 742);
			base.Controls.Add(panel1);
			base.Controls.Add(bMapControl1);
			base.Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
			base.Name = "MapForm";
			Text = "SOLNOTRAMap";
			base.Load += Form1_Load;
			base.Paint += Form1_Paint;
			panel1.ResumeLayout(false);
			((ISupportInitialize)pictureBoxclose).EndInit();
			((ISupportInitialize)pictureBoxmax).EndInit();
			((ISupportInitialize)pictureBox1).EndInit();
			((ISupportInitialize)pictureBoxmin).EndInit();
			ResumeLayout(false);
		}
	}
}
