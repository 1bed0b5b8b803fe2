/*
 * Shows an update prompt with the new version, up to four change lines and three button panels,
 * and runs the update download. The panels handled by label5 and label6 store an update flag
 * through XmlHelper and close the dialog with OK. The panel handled by label7 hides the form,
 * clears old setup files, reads the download size and opens a DownloadProgress2 window modally.
 * That window reports back through ClickSend into HandelClickMore, which restarts the download,
 * launches the downloaded program and exits, or returns here after an abort. The designer layout
 * is overridden by SetUIFont, Load and every Paint.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;

namespace solnotra
{
	public class UpdateSetup : CCWin.SkinMain
	{
		/// <summary>
		/// Change lines shown by UpdateSetup_Paint; only the first four are placed, and null or
		/// empty hides all four labels.
		/// </summary>
		private string[] updateitem;

		/// <summary>
		/// The progress window that is currently open; HandelClickMore replaces it on a restart and
		/// sets it to null on an abort.
		/// </summary>
		private DownloadProgress2 DownloadProgressform;

		private IContainer components;

		private PictureBox pictureBoxlogo;

		private Label labeltitle;

		private Label label1;

		private Label label2;

		private Panel panelupdatenow;

		private Label label7;

		private Panel panelingore;

		private Panel panelnexttime;

		private Label label6;

		private Label label5;

		private Label label3;

		private Label label4;

		private string version = "";

		/// <summary>
		/// Parameterless form with no title suffix and no change lines, so Paint hides label1 to
		/// label4.
		/// </summary>
		public UpdateSetup()
		{
			InitializeComponent();
			SetUIFont();
		}

		/// <summary>
		/// Puts the version after the fixed title prefix and keeps the change lines for Paint to
		/// lay out.
		/// </summary>
		public UpdateSetup(string version1, string[] updateitem1)
		{
			InitializeComponent();
			SetUIFont();
			base.StartPosition = FormStartPosition.CenterScreen;
			version = version1;
			labeltitle.Text = "电子人" + version;
			updateitem = updateitem1;
		}

		/// <summary>
		/// AutoScaleMode is set to None first so that these pixel-sized fonts are not scaled again;
		/// they replace the point sizes set in InitializeComponent.
		/// </summary>
		private void SetUIFont()
		{
			base.AutoScaleMode = AutoScaleMode.None;
			labeltitle.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
			label1.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
			label2.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
			label3.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
			label4.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
			label5.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
			label6.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
			label7.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
		}

		/// <summary>
		/// Centers the logo, title and first two lines across the form, for example (630 - 90) / 2
		/// = 270 for the logo on a 630-wide form. It then moves the three button panels to one row
		/// at y 337, spaced 162 pixels apart.
		/// </summary>
		private void Update_Load(object sender, EventArgs e)
		{
			pictureBoxlogo.Location = new Point((base.Width - pictureBoxlogo.Width)/2, 63);
			labeltitle.Location = new Point((base.Width - labeltitle.Width)/2, 156);
			label1.Location = new Point((base.Width - label1.Width)/2, 226);
			label2.Location = new Point((base.Width - label2.Width)/2, 256);
			panelupdatenow.Location = new Point(95, 337);
			panelnexttime.Location = new Point(257, 337);
			panelingore.Location = new Point(419, 337);
			// Each color component is parsed from a two-digit hex string with Convert.ToInt32(...,
			// 16).
			label1.ForeColor = Color.FromArgb(Convert.ToInt32("77", 16), Convert.ToInt32("77", 16), Convert.ToInt32("77", 16));
			label2.ForeColor = Color.FromArgb(Convert.ToInt32("77", 16), Convert.ToInt32("77", 16), Convert.ToInt32("77", 16));
			label3.ForeColor = Color.FromArgb(Convert.ToInt32("77", 16), Convert.ToInt32("77", 16), Convert.ToInt32("77", 16));
			label4.ForeColor = Color.FromArgb(Convert.ToInt32("77", 16), Convert.ToInt32("77", 16), Convert.ToInt32("77", 16));
			label5.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
			label6.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
			label7.ForeColor = Color.White;
		}

		/// <summary>
		/// The hover, press and release handlers swap the panel between its three background
		/// images: 2 on enter, 3 on press, 1 on leave or release.
		/// </summary>
		private void label5_MouseEnter(object sender, EventArgs e)
		{
			base.Cursor = Cursors.Hand;
			label5.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
			panelingore.BackgroundImage = solnotra.Properties.Resources.tong_yong_xian_xing_an_niu_2;
		}

		private void label5_MouseLeave(object sender, EventArgs e)
		{
			base.Cursor = Cursors.Arrow;
			label5.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
			panelingore.BackgroundImage = solnotra.Properties.Resources.tong_yong_xian_xing_an_niu_1;
		}

		private void label5_MouseDown(object sender, MouseEventArgs e)
		{
			label5.ForeColor = Color.FromArgb(Convert.ToInt32("a0", 16), Convert.ToInt32("e3", 16), Convert.ToInt32("e9", 16));
			panelingore.BackgroundImage = solnotra.Properties.Resources.tong_yong_xian_xing_an_niu_3;
		}

		/// <summary>
		/// Writes the "0" flag for Func.AutoLoginPara1.latestversion. Setting DialogResult on a
		/// form shown with ShowDialog also closes it.
		/// </summary>
		private void label5_MouseUp(object sender, MouseEventArgs e)
		{
			label5.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
			panelingore.BackgroundImage = solnotra.Properties.Resources.tong_yong_xian_xing_an_niu_1;
			XmlHelper.SetUpdateFlag(Func.SettingTablename, Func.databasecfg, Func.AutoLoginPara1.latestversion, "0");
			base.DialogResult = DialogResult.OK;
		}

		private void label6_MouseDown(object sender, MouseEventArgs e)
		{
			label6.ForeColor = Color.FromArgb(Convert.ToInt32("a0", 16), Convert.ToInt32("e3", 16), Convert.ToInt32("e9", 16));
			panelnexttime.BackgroundImage = solnotra.Properties.Resources.tong_yong_xian_xing_an_niu_3;
		}

		private void label6_MouseEnter(object sender, EventArgs e)
		{
			base.Cursor = Cursors.Hand;
			label6.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
			panelnexttime.BackgroundImage = solnotra.Properties.Resources.tong_yong_xian_xing_an_niu_2;
		}

		private void label6_MouseLeave(object sender, EventArgs e)
		{
			base.Cursor = Cursors.Arrow;
			label6.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
			panelnexttime.BackgroundImage = solnotra.Properties.Resources.tong_yong_xian_xing_an_niu_1;
		}

		/// <summary>
		/// Same as label5_MouseUp except that the flag value written is "1".
		/// </summary>
		private void label6_MouseUp(object sender, MouseEventArgs e)
		{
			label6.ForeColor = Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
			panelnexttime.BackgroundImage = solnotra.Properties.Resources.tong_yong_xian_xing_an_niu_1;
			XmlHelper.SetUpdateFlag(Func.SettingTablename, Func.databasecfg, Func.AutoLoginPara1.latestversion, "1");
			base.DialogResult = DialogResult.OK;
		}

		private void label7_MouseDown(object sender, MouseEventArgs e)
		{
			panelupdatenow.BackgroundImage = solnotra.Properties.Resources.qi_ye_jian_jie_an_niu_3;
		}

		private void label7_MouseLeave(object sender, EventArgs e)
		{
			base.Cursor = Cursors.Arrow;
			panelupdatenow.BackgroundImage = solnotra.Properties.Resources.qi_ye_jian_jie_an_niu_1;
		}

		private void label7_MouseEnter(object sender, EventArgs e)
		{
			base.Cursor = Cursors.Hand;
			panelupdatenow.BackgroundImage = solnotra.Properties.Resources.qi_ye_jian_jie_an_niu_2;
		}

		/// <summary>
		/// Starts the download. The old setup file and its ".tmp" sibling are removed first, and
		/// delete failures are ignored so a locked file does not stop the flow.
		/// </summary>
		private void label7_MouseUp(object sender, MouseEventArgs e)
		{
			// Adds an allow rule before the deletes below, so files in the setup folder can be
			// removed and written by the current user.
			AddSecurityControll2Folder(Path.GetDirectoryName(Func.SetUppath));
			panelupdatenow.BackgroundImage = solnotra.Properties.Resources.qi_ye_jian_jie_an_niu_1;
			try
			{
				if (File.Exists(Func.SetUppath))
				{
					File.Delete(Func.SetUppath);
				}
			}
			catch
			{
			}
			base.Hide();
			string fileName = Path.GetFileName(Func.SetUppath);
			if (File.Exists(Func.SetUppath))
			{
				try
				{
					File.Delete(Func.SetUppath);
				}
				catch
				{
				}
			}
			string tmpPath = Func.SetUppath + ".tmp";
			if (File.Exists(tmpPath))
			{
				try
				{
					File.Delete(tmpPath);
				}
				catch
				{
				}
			}
			// A single request is made only to read ContentLength, which HttpWebResponse reports
			// as -1 when the server sends no length. On any failure the form is shown again with
			// the failure tip, and no progress window opens.
			long contentLength;
			try
			{
				HttpWebResponse httpWebResponse = (HttpWebResponse)((HttpWebRequest)WebRequest.Create(Func.DowindUrl)).GetResponse();
				contentLength = httpWebResponse.ContentLength;
				httpWebResponse.Close();
			}
			catch (Exception ex)
			{
				if (Func.LogErrorWrite)
				{
					Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateSetuplabel7_MouseUp:" + ex.Message);
				}
				base.Show();
				ShowTiShiKuang();
				return;
			}
			DownloadProgress2.DownloadFileInfo fileinfo = new DownloadProgress2.DownloadFileInfo(Func.DowindUrl, fileName, contentLength);
			List<DownloadProgress2.DownloadFileInfo> list = new List<DownloadProgress2.DownloadFileInfo>();
			list.Add(fileinfo);
			DownloadProgressform = new DownloadProgress2(list);
			DownloadProgressform.StartPosition = FormStartPosition.CenterScreen;
			DownloadProgressform.ClickSend += HandelClickMore;
			// ShowDialog blocks this handler until the progress window closes. Its ClickSend
			// events arrive in HandelClickMore while it is open.
			DownloadProgressform.ShowDialog();
		}

		/// <summary>
		/// Grants the current Windows user FullControl on the folder, inherited by its files and
		/// subfolders; it changes no propagation flags. Any error, such as a missing folder or no
		/// right to change its ACL, is swallowed.
		/// </summary>
		private static void AddSecurityControll2Folder(string dirPath)
		{
			try
			{
				DirectoryInfo directoryInfo = new DirectoryInfo(dirPath);
				DirectorySecurity accessControl = directoryInfo.GetAccessControl(AccessControlSections.All);
				InheritanceFlags inheritanceFlags = InheritanceFlags.ObjectInherit | InheritanceFlags.ContainerInherit;
				using (WindowsIdentity currentIdentity = WindowsIdentity.GetCurrent())
				{
					FileSystemAccessRule rule = new FileSystemAccessRule(currentIdentity.User, FileSystemRights.FullControl, inheritanceFlags, PropagationFlags.None, AccessControlType.Allow);
					bool modified = false;
					accessControl.ModifyAccessRule(AccessControlModification.Add, rule, out modified);
					directoryInfo.SetAccessControl(accessControl);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Shows a non-modal, topmost tip centered on this form, 24 pixels above the ignore panel's
		/// top edge in screen terms. Both branches build the same popup. The Invoke branch is used
		/// when the call comes from a thread other than the UI thread.
		/// </summary>
		private void ShowTiShiKuang()
		{
			string title = "下载更新包失败 请重新下载更新";
			try
			{
				if (base.InvokeRequired)
				{
					base.Invoke(new EventHandler(delegate
					{
						TiShikuag tiShikuag = new TiShikuag();
						tiShikuag.Size = new Size(186, 34);
						tiShikuag.SetTitle(title);
						tiShikuag.StartPosition = FormStartPosition.Manual;
						tiShikuag.Location = new Point(Left + (Width - tiShikuag.Width) / 2, Top + panelingore.Location.Y - 24);
						tiShikuag.TopMost = true;
						tiShikuag.Show();
					}));
					return;
				}
				TiShikuag tiShikuag2 = new TiShikuag();
				tiShikuag2.Size = new Size(186, 34);
				tiShikuag2.SetTitle(title);
				tiShikuag2.StartPosition = FormStartPosition.Manual;
				tiShikuag2.Location = new Point(Left + (Width - tiShikuag2.Width) / 2, Top + panelingore.Location.Y - 24);
				tiShikuag2.TopMost = true;
				tiShikuag2.Show();
			}
			catch (Exception ex)
			{
				if (Func.LogErrorWrite)
				{
					Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateSetupShowTiShiKuang:" + ex.Message);
				}
			}
		}

		/// <summary>
		/// Handles ClickSend from the progress window. All three cases share one catch, which only
		/// logs, so a failed request or launch leaves the current windows as they are.
		/// </summary>
		private void HandelClickMore(object sender, About.ClickMoreItemEventArgs e)
		{
			try
			{
				switch (e.ClickType)
				{
				// Rereads the size and replaces the current progress window with a new one. It is
				// centered over this form through PointToScreen and shown non-modally.
				case About.ClickMoreType.update:
				{
					string fileName = Path.GetFileName(Func.SetUppath);
					HttpWebResponse httpWebResponse = (HttpWebResponse)((HttpWebRequest)WebRequest.Create(Func.DowindUrl)).GetResponse();
					long contentLength = httpWebResponse.ContentLength;
					httpWebResponse.Close();
					DownloadProgress2.DownloadFileInfo fileinfo = new DownloadProgress2.DownloadFileInfo(Func.DowindUrl, fileName, contentLength);
					List<DownloadProgress2.DownloadFileInfo> list = new List<DownloadProgress2.DownloadFileInfo>();
					list.Add(fileinfo);
					if (DownloadProgressform != null)
					{
						try
						{
							DownloadProgressform.Close();
							DownloadProgressform = null;
						}
						catch
						{
						}
					}
					DownloadProgressform = new DownloadProgress2(list);
					Point point = new Point((base.Width - DownloadProgressform.Width) / 2, (base.Height - DownloadProgressform.Height) / 2);
					DownloadProgressform.StartPosition = FormStartPosition.Manual;
					DownloadProgressform.Location = PointToScreen(point);
					DownloadProgressform.ClickSend += HandelClickMore;
					DownloadProgressform.Show();
					break;
				}
				// Ends every process named UPDATEFILE, comparing names in uppercase, then starts
				// e.submitcontent as a program and exits this process. Each name is the text after
				// the last '/', so "a/b/pkg.exe" gives "pkg.exe"; a string with no '/' gives
				// LastIndexOf -1, so the whole string is used.
				case About.ClickMoreType.DownFinished:
				{
					Process[] allProcesses = Process.GetProcesses();
					foreach (Process process in allProcesses)
					{
						if (process.ProcessName.ToUpper() == "UPDATEFILE")
						{
							process.Kill();
						}
					}
					string dowloadVersion = Func.DowloadVersion;
					string versionName = dowloadVersion.Substring(dowloadVersion.LastIndexOf('/') + 1);
					string dowindUrl = Func.DowindUrl;
					string exePackage = dowindUrl.Substring(dowindUrl.LastIndexOf('/') + 1);
					string exeName = Path.GetFileName(Application.ExecutablePath);
					string submitcontent = e.submitcontent;
					// Spaces in the path become '@' so the arguments split only on the commas:
					// version, running exe name, package name, path.
					submitcontent = submitcontent.Replace(' ', '@');
					string arguments = versionName + "," + exeName + "," + exePackage + "," + submitcontent;
					Process.Start(e.submitcontent, arguments);
					Environment.Exit(0);
					break;
				}
				// The abort may arrive from a non-UI thread, so the cleanup is marshalled with
				// Invoke. ClearResource runs before Close, and the field is set to null so a later
				// restart does not close it again.
				case About.ClickMoreType.AbortDownload:
					if (base.InvokeRequired)
					{
						base.Invoke(new EventHandler(delegate
						{
							DownloadProgressform.ClearResource();
							DownloadProgressform.Close();
							DownloadProgressform = null;
							Show();
							ShowTiShiKuang();
						}));
					}
					else
					{
						DownloadProgressform.ClearResource();
						DownloadProgressform.Close();
						DownloadProgressform = null;
						Show();
						ShowTiShiKuang();
					}
					break;
				}
			}
			catch (Exception ex)
			{
				if (Func.LogErrorWrite)
				{
					Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   UpdateSetupHandelClickMore:" + ex.Message);
				}
			}
		}

		/// <summary>
		/// Runs on every repaint. It recenters the logo and title, then sizes and places the
		/// change-line labels from updateitem.
		/// </summary>
		private void UpdateSetup_Paint(object sender, PaintEventArgs e)
		{
			pictureBoxlogo.Location = new Point((base.Width - pictureBoxlogo.Width)/2, 63);
			labeltitle.Location = new Point((base.Width - labeltitle.Width)/2, 156);
			panelnexttime.Location = new Point(257, 337);
			float maxTextWidth = 0f;
			if (updateitem != null && updateitem.Length != 0)
			{
				// Measures each line with label1's font and keeps the widest. For widths 80.4 and
				// 132.7 this gives labelWidth 142, and on a 630-wide form labelLeft (630 - 142) /
				// 2 = 244.
				maxTextWidth = e.Graphics.MeasureString(updateitem[0], label1.Font).Width;
				for (int i = 1; i < updateitem.Length; i++)
				{
					float width = e.Graphics.MeasureString(updateitem[i], label1.Font).Width;
					if (width > maxTextWidth)
					{
						maxTextWidth = width;
					}
				}
			}
			int labelWidth = (int)maxTextWidth + 10;
			int labelLeft = (base.Width - labelWidth) / 2;
			// Widths change only when some text measured wider than 0.1, so with no lines the
			// designer width of 118 stays.
			if (maxTextWidth - 0.1 > 0.0)
			{
				label1.Width = labelWidth;
				label2.Width = labelWidth;
				label3.Width = labelWidth;
				label4.Width = labelWidth;
			}
			if (updateitem == null || updateitem.Length == 0)
			{
				label1.Visible = false;
				label2.Visible = false;
				label3.Visible = false;
				label4.Visible = false;
				return;
			}
			if (updateitem.Length == 1)
			{
				label1.Location = new Point(labelLeft, 216);
				label1.Text = updateitem[0];
				label2.Visible = false;
				label3.Visible = false;
				label4.Visible = false;
			}
			if (updateitem.Length == 2)
			{
				label1.Location = new Point(labelLeft, 214);
				label2.Location = new Point(labelLeft, 253);
				label1.Text = updateitem[0];
				label2.Text = updateitem[1];
				label3.Visible = false;
				label4.Visible = false;
			}
			if (updateitem.Length == 3)
			{
				label1.Location = new Point(labelLeft, 214);
				label2.Location = new Point(labelLeft, 240);
				label3.Location = new Point(labelLeft, 266);
				label1.Text = updateitem[0];
				label2.Text = updateitem[1];
				label3.Text = updateitem[2];
				label4.Visible = false;
			}
			if (updateitem.Length >= 4)
			{
				label1.Location = new Point(labelLeft, 214);
				label2.Location = new Point(labelLeft, 234);
				label3.Location = new Point(labelLeft, 254);
				label4.Location = new Point(labelLeft, 274);
				label1.Text = updateitem[0];
				label2.Text = updateitem[1];
				label3.Text = updateitem[2];
				label4.Text = updateitem[3];
			}
		}

		/// <summary>
		/// Disposes the designer container and then the base form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout whose positions, fonts and colors are later changed by SetUIFont,
		/// Update_Load and UpdateSetup_Paint. Each label fills its panel with Dock Fill, so the
		/// same mouse handlers are attached to both the panel and the label.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(solnotra.UpdateSetup));
			this.labeltitle = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.panelingore = new System.Windows.Forms.Panel();
			this.label5 = new System.Windows.Forms.Label();
			this.panelnexttime = new System.Windows.Forms.Panel();
			this.label6 = new System.Windows.Forms.Label();
			this.panelupdatenow = new System.Windows.Forms.Panel();
			this.label7 = new System.Windows.Forms.Label();
			this.pictureBoxlogo = new System.Windows.Forms.PictureBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.panelingore.SuspendLayout();
			this.panelnexttime.SuspendLayout();
			this.panelupdatenow.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxlogo)).BeginInit();
			this.SuspendLayout();
			// 
			// labeltitle
			// 
			this.labeltitle.AutoSize = true;
			this.labeltitle.Font = new System.Drawing.Font("微软雅黑", 12F);
			this.labeltitle.Location = new System.Drawing.Point(230, 156);
			this.labeltitle.Name = "labeltitle";
			this.labeltitle.Size = new System.Drawing.Size(93, 21);
			this.labeltitle.TabIndex = 1;
			this.labeltitle.Text = "电子人1.1.1";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.label1.Location = new System.Drawing.Point(216, 187);
			this.label1.Margin = new System.Windows.Forms.Padding(0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(118, 20);
			this.label1.TabIndex = 1;
			this.label1.Text = "1.修复了一些bug";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.label2.Location = new System.Drawing.Point(216, 232);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(118, 20);
			this.label2.TabIndex = 1;
			this.label2.Text = "2.优化了用户体验 ";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panelingore
			// 
			this.panelingore.BackColor = System.Drawing.Color.Transparent;
			this.panelingore.BackgroundImage = global::solnotra.Properties.Resources.tong_yong_xian_xing_an_niu_1;
			this.panelingore.Controls.Add(this.label5);
			this.panelingore.Location = new System.Drawing.Point(55, 363);
			this.panelingore.Margin = new System.Windows.Forms.Padding(0);
			this.panelingore.Name = "panelingore";
			this.panelingore.Size = new System.Drawing.Size(118, 30);
			this.panelingore.TabIndex = 2;
			this.panelingore.MouseDown += new System.Windows.Forms.MouseEventHandler(this.label5_MouseDown);
			this.panelingore.MouseEnter += new System.EventHandler(this.label5_MouseEnter);
			this.panelingore.MouseLeave += new System.EventHandler(this.label5_MouseLeave);
			this.panelingore.MouseUp += new System.Windows.Forms.MouseEventHandler(this.label5_MouseUp);
			// 
			// label5
			// 
			this.label5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label5.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.label5.Location = new System.Drawing.Point(0, 0);
			this.label5.Margin = new System.Windows.Forms.Padding(0);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(118, 30);
			this.label5.TabIndex = 0;
			this.label5.Text = "忽略此版本";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.label5.MouseDown += new System.Windows.Forms.MouseEventHandler(this.label5_MouseDown);
			this.label5.MouseEnter += new System.EventHandler(this.label5_MouseEnter);
			this.label5.MouseLeave += new System.EventHandler(this.label5_MouseLeave);
			this.label5.MouseUp += new System.Windows.Forms.MouseEventHandler(this.label5_MouseUp);
			// 
			// panelnexttime
			// 
			this.panelnexttime.BackColor = System.Drawing.Color.Transparent;
			this.panelnexttime.BackgroundImage = global::solnotra.Properties.Resources.tong_yong_xian_xing_an_niu_1;
			this.panelnexttime.Controls.Add(this.label6);
			this.panelnexttime.Location = new System.Drawing.Point(196, 363);
			this.panelnexttime.Margin = new System.Windows.Forms.Padding(0);
			this.panelnexttime.Name = "panelnexttime";
			this.panelnexttime.Size = new System.Drawing.Size(118, 30);
			this.panelnexttime.TabIndex = 2;
			this.panelnexttime.MouseDown += new System.Windows.Forms.MouseEventHandler(this.label6_MouseDown);
			this.panelnexttime.MouseEnter += new System.EventHandler(this.label6_MouseEnter);
			this.panelnexttime.MouseLeave += new System.EventHandler(this.label6_MouseLeave);
			this.panelnexttime.MouseUp += new System.Windows.Forms.MouseEventHandler(this.label6_MouseUp);
			// 
			// label6
			// 
			this.label6.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label6.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.label6.Location = new System.Drawing.Point(0, 0);
			this.label6.Margin = new System.Windows.Forms.Padding(0);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(118, 30);
			this.label6.TabIndex = 0;
			this.label6.Text = "下次再说";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.label6.MouseDown += new System.Windows.Forms.MouseEventHandler(this.label6_MouseDown);
			this.label6.MouseEnter += new System.EventHandler(this.label6_MouseEnter);
			this.label6.MouseLeave += new System.EventHandler(this.label6_MouseLeave);
			this.label6.MouseUp += new System.Windows.Forms.MouseEventHandler(this.label6_MouseUp);
			// 
			// panelupdatenow
			// 
			this.panelupdatenow.BackgroundImage = global::solnotra.Properties.Resources.qi_ye_jian_jie_an_niu_1;
			this.panelupdatenow.Controls.Add(this.label7);
			this.panelupdatenow.Location = new System.Drawing.Point(403, 363);
			this.panelupdatenow.Margin = new System.Windows.Forms.Padding(0);
			this.panelupdatenow.Name = "panelupdatenow";
			this.panelupdatenow.Size = new System.Drawing.Size(118, 30);
			this.panelupdatenow.TabIndex = 2;
			this.panelupdatenow.MouseDown += new System.Windows.Forms.MouseEventHandler(this.label7_MouseDown);
			this.panelupdatenow.MouseEnter += new System.EventHandler(this.label7_MouseEnter);
			this.panelupdatenow.MouseLeave += new System.EventHandler(this.label7_MouseLeave);
			this.panelupdatenow.MouseUp += new System.Windows.Forms.MouseEventHandler(this.label7_MouseUp);
			// 
			// label7
			// 
			this.label7.BackColor = System.Drawing.Color.Transparent;
			this.label7.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label7.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.label7.ForeColor = System.Drawing.Color.White;
			this.label7.Location = new System.Drawing.Point(0, 0);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(118, 30);
			this.label7.TabIndex = 0;
			this.label7.Text = "现在更新";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.label7.MouseDown += new System.Windows.Forms.MouseEventHandler(this.label7_MouseDown);
			this.label7.MouseEnter += new System.EventHandler(this.label7_MouseEnter);
			this.label7.MouseLeave += new System.EventHandler(this.label7_MouseLeave);
			this.label7.MouseUp += new System.Windows.Forms.MouseEventHandler(this.label7_MouseUp);
			// 
			// pictureBoxlogo
			// 
			this.pictureBoxlogo.Image = global::solnotra.Properties.Resources._90x90;
			this.pictureBoxlogo.Location = new System.Drawing.Point(238, 54);
			this.pictureBoxlogo.Margin = new System.Windows.Forms.Padding(0);
			this.pictureBoxlogo.Name = "pictureBoxlogo";
			this.pictureBoxlogo.Size = new System.Drawing.Size(90, 90);
			this.pictureBoxlogo.TabIndex = 0;
			this.pictureBoxlogo.TabStop = false;
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.label3.Location = new System.Drawing.Point(216, 270);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(118, 20);
			this.label3.TabIndex = 1;
			this.label3.Text = "3.优化了用户体验 ";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("微软雅黑", 10F);
			this.label4.Location = new System.Drawing.Point(216, 306);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(118, 20);
			this.label4.TabIndex = 1;
			this.label4.Text = "4.优化了用户体验 ";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// UpdateSetup
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(630, 430);
			this.Controls.Add(this.panelnexttime);
			this.Controls.Add(this.panelingore);
			this.Controls.Add(this.panelupdatenow);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.labeltitle);
			this.Controls.Add(this.pictureBoxlogo);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "UpdateSetup";
			this.Text = "Update";
			this.Load += new System.EventHandler(this.Update_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.UpdateSetup_Paint);
			this.panelingore.ResumeLayout(false);
			this.panelnexttime.ResumeLayout(false);
			this.panelupdatenow.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxlogo)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
