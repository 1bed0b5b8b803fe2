/*
 * Presents a settings panel that clears stored chat history and caches, toggles starting with
 * Windows and automatic login, and shows how much space each clear would free. On construction it
 * loads the saved auto-login settings into Func.AutoLoginPara1, fills in the two clear-button
 * sizes and starts timer1. On Load it repositions the controls and takes the auto-start state from
 * the registry Run key. Two int fields drive a six-state mouse machine for the checkbox-like
 * picture boxes, and their MouseUp persists the choice through XmlHelper and the registry. Clear
 * buttons raise ClickMore, empty database tables through XmlHelper4, delete cache folders and show
 * a short-lived TiShikuag toast that timer1 closes.
 */
using solnotra.Login;
using solnotra.Properties;
using solnotra.Tool;
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using static solnotra.SearchCompany;

namespace solnotra
{
	/// <summary>
	/// Both clear panels share one set of mouse handlers, and so do both option picture boxes; each
	/// handler tells its sender apart by the control's Name.
	/// </summary>
	public class GeneralSettings : UserControl
	{
		/// <summary>
		/// Signature of ClickMore; the argument carries an About.ClickMoreType saying which action
		/// was chosen.
		/// </summary>
		public delegate void ClickEventHandler(object sender, About.ClickMoreItemEventArgs e);

		/// <summary>
		/// Mouse state of the auto-start box. 1 is unchecked, 2 unchecked and hovered, 3 unchecked
		/// and pressed, 4 checked, 5 checked and hovered, 6 checked and pressed. In every
		/// assignment the value equals the suffix of the dan_xuan_kuang image shown, so the two
		/// must change together.
		/// </summary>
		private int LastAutoStartFlag = 1;

		/// <summary>
		/// Same six-state encoding as LastAutoStartFlag, for the auto-login box.
		/// </summary>
		private int LastAutoLoginFlag = 1;

		/// <summary>
		/// Toast most recently shown; timer1_Tick closes it once it has been visible for more than
		/// two seconds.
		/// </summary>
		private TiShikuag FormTishi;

		private SearchCompany.ColourStatus Colorstatus;

		/// <summary>
		/// When FormTishi was last shown; each place that shows a toast resets it.
		/// </summary>
		private DateTime TiTiShowTime = DateTime.Now;

		private System.ComponentModel.IContainer components;

		private PictureBox pictureBoxautologin;

		private PictureBox pictureBoxautostart;

		private Label label1;

		private Panel panelclearcontact;

		private Label labelclearpersoncontact;

		private Panel panelcleardevice;

		private Label labelcleardevice;

		private PictureBox pictureBoxclose;

		private Label label7;

		private Label labelautologin;

		private Label labelautostart;

		private Label label8;

		private Timer timer1;

		/// <summary>
		/// Raised with ClearRobotCache or ClearPersonCache before the local clearing runs, and with
		/// Close from the close box; it is only raised when there is a subscriber.
		/// </summary>
		public event ClickEventHandler ClickMore;

		public GeneralSettings()
		{
			// Controls must exist before SetUIFont, GetSize and the image assignments below touch
			// them.
			InitializeComponent();
			SetUIFont();
			// Double buffering with user painting reduces flicker while the background images of
			// the panels swap on hover.
			SetStyle(ControlStyles.ResizeRedraw, value: true);
			SetStyle(ControlStyles.OptimizedDoubleBuffer, value: true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, value: true);
			SetStyle(ControlStyles.UserPaint, value: true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, value: true);
			Colorstatus = new SearchCompany.ColourStatus();
			label1.ForeColor = Colorstatus.ColorFontStatus1;
			FormTishi = new TiShikuag();
			FormTishi.Size = new Size(214, 34);
			FormTishi.SetTitle("已清除");
			FormTishi.StartPosition = FormStartPosition.Manual;
			new Point((base.Width - FormTishi.Width) / 2, base.Height - FormTishi.Height);
			// Ticks every 800 ms for the whole life of the control, so a toast closes somewhere
			// between 2.0 and about 2.8 seconds after it is shown.
			timer1.Enabled = true;
			timer1.Interval = 800;
			// Computes the sizes shown on the clear labels once; they are not recomputed after a
			// clear, which instead sets the label text to a done message.
			GetSize();
			bool SocketConnectd = false;
			// Fills Func.AutoLoginPara1 from the settings store. The auto-start value read here is
			// replaced in GeneralSettings_Load by whatever the registry holds.
			XmlHelper.GetAutoLoginFlag(Func.SettingTablename, Func.databasecfg, ref Func.AutoLoginPara1, ref SocketConnectd);
			// Start each box in state 1 or 4 so the mouse handlers begin from a resting state.
			if (Func.AutoLoginPara1.AutoRunFlag)
			{
				pictureBoxautostart.Image = Resources.dan_xuan_kuang_4;
				LastAutoStartFlag = 4;
			}
			else
			{
				pictureBoxautostart.Image = Resources.dan_xuan_kuang_1;
				LastAutoStartFlag = 1;
			}
			if (Func.AutoLoginPara1.AutoLoginFlag == "1")
			{
				pictureBoxautologin.Image = Resources.dan_xuan_kuang_4;
				LastAutoLoginFlag = 4;
			}
			else
			{
				pictureBoxautologin.Image = Resources.dan_xuan_kuang_1;
				LastAutoLoginFlag = 1;
			}
		}

		/// <summary>
		/// Sets the same font on every label. Pixel units keep the text size fixed in pixels
		/// instead of points, and charset 134 is passed as the GDI charset. Inherit leaves
		/// auto-scaling to the parent container.
		/// </summary>
		private void SetUIFont()
		{
			AutoScaleMode = AutoScaleMode.Inherit;
			label7.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
			label8.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
			labelautologin.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
			labelautostart.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
			labelcleardevice.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
			label1.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
			labelclearpersoncontact.Font = new Font("微软雅黑", 14f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
		}

		/// <summary>
		/// Sender is a label docked inside its panel, so the hover image goes on the parent Panel;
		/// the cast throws if this handler is attached to a control whose parent is not a Panel.
		/// </summary>
		private void labelcleardevice_MouseEnter(object sender, EventArgs e)
		{
			Cursor = Cursors.Hand;
			((Panel)((Control)sender).Parent).BackgroundImage = Resources.geng_duo_an_niu_2;
		}

		private void labelcleardevice_MouseLeave(object sender, EventArgs e)
		{
			Cursor = Cursors.Arrow;
			((Panel)((Control)sender).Parent).BackgroundImage = Resources.geng_duo_an_niu_1;
		}

		/// <summary>
		/// Pressed look; MouseUp restores the normal image and does the clearing.
		/// </summary>
		private void labelcleardevice_MouseDown(object sender, MouseEventArgs e)
		{
			((Panel)((Control)sender).Parent).BackgroundImage = Resources.geng_duo_an_niu_3;
		}

		/// <summary>
		/// Sums the sizes of the files under dirPath recursively, skipping files whose name
		/// contains "ffmpeg" at any depth. A path that is not an existing directory is measured as
		/// a single file. If that file is missing, FileInfo.Length throws and the catch returns 0.
		/// An exception at one level returns 0 for that whole level, dropping what it had already
		/// summed.
		/// </summary>
		private static long GetDirectoryLength(string dirPath)
		{
			try
			{
				long len = 0L;
				if (!Directory.Exists(dirPath))
				{
					len = FileSize(dirPath);
				}
				else
				{
					DirectoryInfo di = new DirectoryInfo(dirPath);
					FileInfo[] files = di.GetFiles();
					foreach (FileInfo fileInfo in files)
					{
						if (!fileInfo.Name.Contains("ffmpeg"))
						{
							len += fileInfo.Length;
						}
					}
					DirectoryInfo[] subDirs = di.GetDirectories();
					if (subDirs.Length != 0)
					{
						for (int j = 0; j < subDirs.Length; j++)
						{
							// Each subdirectory goes through its own try, so a failure there only
							// costs that subtree's size.
							len += GetDirectoryLength(subDirs[j].FullName);
						}
					}
				}
				return len;
			}
			catch (Exception ex)
			{
				if (Func.LogErrorWrite)
				{
					Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetDirectoryLength:" + ex.Message);
				}
				return 0L;
			}
		}

		private static long FileSize(string filePath)
		{
			FileInfo fileInfo = new FileInfo(filePath);
			return fileInfo.Length;
		}

		/// <summary>
		/// Empties srcPath but keeps the folder. Top-level files are deleted unless their name
		/// contains "ffmpeg", while subdirectories are removed whole, ffmpeg files inside them
		/// included. The first exception ends the loop, leaving the remaining entries in place, and
		/// is only logged.
		/// </summary>
		public static void DelectDir(string srcPath)
		{
			try
			{
				DirectoryInfo directoryInfo = new DirectoryInfo(srcPath);
				FileSystemInfo[] fileSystemInfos = directoryInfo.GetFileSystemInfos();
				foreach (FileSystemInfo fileSystemInfo in fileSystemInfos)
				{
					DirectoryInfo directoryInfo2 = fileSystemInfo as DirectoryInfo;    //判断是否为文件夹   
					if (!(directoryInfo2 != null))   //是否为文件夹,否则为文件
                    {
						if (!fileSystemInfo.Name.Contains("ffmpeg"))
						{
							File.Delete(fileSystemInfo.FullName);
						}
					}
					else
					{
						DirectoryInfo directoryInfo3 = new DirectoryInfo(fileSystemInfo.FullName);
						directoryInfo3.Delete(recursive: true);
					}
				}
			}
			catch (Exception ex)
			{
				if (Func.LogErrorWrite)
				{
					Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   DelectDir:" + ex.Message);
				}
			}
		}

		/// <summary>
		/// Runs a clear in a fixed order: notify ClickMore subscribers, clear the database tables,
		/// record the clear time, delete the cache folders, mark the label done, then show the
		/// toast. Flag stays -1 when the sender matches neither button, and in that case no label
		/// text changes.
		/// </summary>
		private void labelcleardevice_MouseUp(object sender, MouseEventArgs e)
		{
			((Panel)((Control)sender).Parent).BackgroundImage = Resources.geng_duo_an_niu_1;
			string ControlName = ((Control)sender).Name;
			int Flag = -1;
			string curtime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			if (this.ClickMore != null)
			{
				if (ControlName == labelcleardevice.Name || ControlName == panelcleardevice.Name)
				{
					Flag = 0;
					this.ClickMore(sender, new About.ClickMoreItemEventArgs(About.ClickMoreType.ClearRobotCache));
				}
				else if (ControlName == labelclearpersoncontact.Name || ControlName == panelclearcontact.Name)
				{
					Flag = 1;
					this.ClickMore(sender, new About.ClickMoreItemEventArgs(About.ClickMoreType.ClearPersonCache));
				}
			}
			// Device clear: drops the concerned-device list and the robot history, then deletes
			// the robot image cache.
			if (ControlName == labelcleardevice.Name || ControlName == panelcleardevice.Name)
			{
				XmlHelper4.ClearRobotDevice(Func.MyConcerdCompanyTabelName, Func.database);
				XmlHelper4.ClearHistoryRecord(Func.robottabelname, Func.database);
				Flag = 0;
				// Records the clear time for all device conversations (isdevice: true) in the
				// deletion table.
				XmlHelper4.UpdateDeleteAllHuiHua(Func.Deletetabelname, Func.database, isdevice: true, curtime);
				DelectDir(Func.ChatRobotImagePath);
			}
			// Contact clear: drops the common person/group list and both person and group
			// histories.
			if (ControlName == labelclearpersoncontact.Name || ControlName == panelclearcontact.Name)
			{
				XmlHelper4.ClearPersonCommonly(Func.GroupAndPersonInfoTabelName, Func.database);
				XmlHelper4.ClearHistoryRecord(Func.persontabelname, Func.database);
				XmlHelper4.ClearHistoryRecord(Func.grouptabelname, Func.database);
				// Contacts and groups share one deletion entry (isdevice: false). Voice files and
				// contact images are both removed.
				XmlHelper4.UpdateDeleteAllHuiHua(Func.Deletetabelname, Func.database, isdevice: false, curtime);
				DelectDir(Func.VoicePath);
				DelectDir(Func.ChatPersonImagePath);
				Flag = 1;
			}
			if (Flag == 0)
			{
				labelcleardevice.Text = "清除完成";
			}
			else if (Flag == 1)
			{
				labelclearpersoncontact.Text = "清除完成";
			}
			// Toast is centred horizontally and sits 5 px above the bottom edge, converted to
			// screen coordinates. At the designer size of 439×358 with a 214×34 toast this gives
			// (112, 319), because 225/2 truncates to 112.
			FormTishi = new TiShikuag();
			FormTishi.Size = new Size(214, 34);
			FormTishi.SetTitle("已清除");
			FormTishi.StartPosition = FormStartPosition.Manual;
			Point pt = new Point((base.Width - FormTishi.Width) / 2, base.Height - FormTishi.Height - 5);
			FormTishi.Location = PointToScreen(pt);
			// Resetting the time before Show lets timer1 measure the two-second lifetime from this
			// moment.
			TiTiShowTime = DateTime.Now;
			FormTishi.Show();
		}

		/// <summary>
		/// Hover moves 1→2 or 4→5. The early return after the first branch keeps a box that just
		/// went 1→2 from being tested against 4. Any sender not named pictureBoxautostart is
		/// treated as the auto-login box.
		/// </summary>
		private void pictureBoxautostart_MouseEnter(object sender, EventArgs e)
		{
			Cursor = Cursors.Hand;
			if (((Control)sender).Name == "pictureBoxautostart")
			{
				if (LastAutoStartFlag == 1)
				{
					((PictureBox)sender).Image = Resources.dan_xuan_kuang_2;
					LastAutoStartFlag = 2;
				}
				if (LastAutoStartFlag == 4)
				{
					((PictureBox)sender).Image = Resources.dan_xuan_kuang_5;
					LastAutoStartFlag = 5;
					return;
				}
				return;
			}
			if (LastAutoLoginFlag == 1)
			{
				((PictureBox)sender).Image = Resources.dan_xuan_kuang_2;
				LastAutoLoginFlag = 2;
			}
			if (LastAutoLoginFlag == 4)
			{
				((PictureBox)sender).Image = Resources.dan_xuan_kuang_5;
				LastAutoLoginFlag = 5;
			}
		}

		/// <summary>
		/// Leaving reverts hover or pressed states to rest: 5→4, and 3 or 2→1. State 6 is not
		/// handled, so a box left in 6 after a check keeps that value until its next MouseUp.
		/// </summary>
		private void pictureBoxautostart_MouseLeave(object sender, EventArgs e)
		{
			Cursor = Cursors.Arrow;
			if (((Control)sender).Name == "pictureBoxautostart")
			{
				if (LastAutoStartFlag == 5)
				{
					((PictureBox)sender).Image = Resources.dan_xuan_kuang_4;
					LastAutoStartFlag = 4;
				}
				if (LastAutoStartFlag == 3)
				{
					((PictureBox)sender).Image = Resources.dan_xuan_kuang_1;
					LastAutoStartFlag = 1;
				}
				if (LastAutoStartFlag == 2)
				{
					((PictureBox)sender).Image = Resources.dan_xuan_kuang_1;
					LastAutoStartFlag = 1;
				}
				return;
			}
			if (LastAutoLoginFlag == 5)
			{
				((PictureBox)sender).Image = Resources.dan_xuan_kuang_4;
				LastAutoLoginFlag = 4;
			}
			if (LastAutoLoginFlag == 3)
			{
				((PictureBox)sender).Image = Resources.dan_xuan_kuang_1;
				LastAutoLoginFlag = 1;
			}
			if (LastAutoLoginFlag == 2)
			{
				((PictureBox)sender).Image = Resources.dan_xuan_kuang_1;
				LastAutoLoginFlag = 1;
			}
		}

		/// <summary>
		/// Press moves 2→3 or 5→6; presses from any other state change nothing.
		/// </summary>
		private void pictureBoxautostart_MouseDown(object sender, MouseEventArgs e)
		{
			if (((Control)sender).Name == "pictureBoxautostart")
			{
				if (LastAutoStartFlag == 2)
				{
					((PictureBox)sender).Image = Resources.dan_xuan_kuang_3;
					LastAutoStartFlag = 3;
				}
				if (LastAutoStartFlag == 5)
				{
					((PictureBox)sender).Image = Resources.dan_xuan_kuang_6;
					LastAutoStartFlag = 6;
					return;
				}
				return;
			}
			if (LastAutoLoginFlag == 2)
			{
				((PictureBox)sender).Image = Resources.dan_xuan_kuang_3;
				LastAutoLoginFlag = 3;
			}
			if (LastAutoLoginFlag == 5)
			{
				((PictureBox)sender).Image = Resources.dan_xuan_kuang_6;
				LastAutoLoginFlag = 6;
			}
		}

		/// <summary>
		/// Adds the Run entry under HKLM that launches the executable from Func.SOLNOTRAExePath
		/// with the -autostart argument. On a 64-bit OS the Wow6432Node path is used. Writing HKLM
		/// normally needs administrator rights, and a missing key makes OpenSubKey return null;
		/// either failure lands in the catch and returns false.
		/// </summary>
		private bool SetAutoRun()
		{
			try
			{
				string exeName = Path.GetFileName(Application.ExecutablePath);
				// Example: with executable name app.exe and folder C:\prog the stored value is
				// "C:\prog\app.exe -autostart".
				string Value = Path.Combine(Func.SOLNOTRAExePath, exeName) + " -autostart";
				string RegPath = "";
				if (Environment.Is64BitOperatingSystem)
				{
					RegPath = "SOFTWARE\\Wow6432Node\\Microsoft\\Windows\\CurrentVersion\\Run";
					Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(RegPath, writable: true);
					rk.SetValue("电子人", Value);
					rk.Close();
				}
				else
				{
					RegPath = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run";
					Microsoft.Win32.RegistryKey rk2 = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(RegPath, writable: true);
					rk2.SetValue("电子人", Value);
					rk2.Close();
				}
				return true;
			}
			catch (Exception ex)
			{
				if (Func.LogErrorWrite)
				{
					Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   MoreSetAutoRun:" + ex.Message);
				}
				return false;
			}
		}

		/// <summary>
		/// Looks for the Run entry under both the Wow6432Node key and the native key and deletes it
		/// from whichever has it. Returns true even when neither had it. CreateSubKey opens the
		/// native key, creating it if absent.
		/// </summary>
		private bool CanelAutoRun()
		{
			try
			{
				Microsoft.Win32.RegistryKey rk32 = null;
				Microsoft.Win32.RegistryKey rk2 = null;
				rk2 = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Wow6432Node\\Microsoft\\Windows\\CurrentVersion\\Run");
				// The Wow6432Node key may not exist, for example on a 32-bit OS, so a null key
				// counts as no entry.
				object temp32 = (rk2 != null) ? rk2.GetValue("电子人") : null;
				string RegPath32 = "SOFTWARE\\Wow6432Node\\Microsoft\\Windows\\CurrentVersion\\Run";
				rk32 = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run");
				object temp2 = rk32.GetValue("电子人");
				string RegPath2 = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run";
				if (temp32 != null)
				{
					Microsoft.Win32.RegistryKey rk322 = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(RegPath32, writable: true);
					rk322.DeleteValue("电子人", throwOnMissingValue: false);
				}
				if (temp2 != null)
				{
					Microsoft.Win32.RegistryKey rk3 = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(RegPath2, writable: true);
					rk3.DeleteValue("电子人", throwOnMissingValue: false);
				}
				return true;
			}
			catch (Exception ex)
			{
				if (Func.LogErrorWrite)
				{
					Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   MoreCanelAutoRun:" + ex.Message);
				}
				return false;
			}
		}

		/// <summary>
		/// Release toggles: 3 becomes checked (6) and 6 becomes unchecked (3). The auto-start
		/// choice is written to Func.AutoLoginPara1 and persisted whether or not the registry
		/// update succeeded; only the success toast depends on it.
		/// </summary>
		private void pictureBoxautostart_MouseUp(object sender, MouseEventArgs e)
		{
			if (((Control)sender).Name == "pictureBoxautostart")
			{
				if (LastAutoStartFlag == 3)
				{
					((PictureBox)sender).Image = Resources.dan_xuan_kuang_6;
					LastAutoStartFlag = 6;
					Func.AutoLoginPara1.AutoRunFlag = true;
					if (SetAutoRun())
					{
						FormTishi = new TiShikuag();
						FormTishi.Size = new Size(214, 34);
						FormTishi.SetTitle("设置开机启动成功");
						FormTishi.StartPosition = FormStartPosition.Manual;
						Point ptt = new Point((base.Width - FormTishi.Width) / 2, base.Height - FormTishi.Height - 5);
						FormTishi.Location = PointToScreen(ptt);
						TiTiShowTime = DateTime.Now;
						FormTishi.Show();
					}
				}
				else if (LastAutoStartFlag == 6)
				{
					((PictureBox)sender).Image = Resources.dan_xuan_kuang_3;
					LastAutoStartFlag = 3;
					if (CanelAutoRun())
					{
						FormTishi = new TiShikuag();
						FormTishi.Size = new Size(214, 34);
						FormTishi.SetTitle("关闭成功");
						FormTishi.StartPosition = FormStartPosition.Manual;
						Point ptt2 = new Point((base.Width - FormTishi.Width) / 2, base.Height - FormTishi.Height - 5);
						FormTishi.Location = PointToScreen(ptt2);
						TiTiShowTime = DateTime.Now;
						FormTishi.Show();
					}
					Func.AutoLoginPara1.AutoRunFlag = false;
				}
				XmlHelper.SetAutoRunFlag(Func.SettingTablename, Func.databasecfg, Func.AutoLoginPara1.AutoRunFlag);
			}
			else
			{
				// Checking copies the current user's phone and password into the auto-login
				// record, and unchecking blanks them, before the record is saved.
				if (LastAutoLoginFlag == 3)
				{
					((PictureBox)sender).Image = Resources.dan_xuan_kuang_6;
					LastAutoLoginFlag = 6;
					Func.AutoLoginPara1.AutoLoginFlag = "1";
					Func.AutoLoginPara1.username = Func.PersonInfo.phone;
					Func.AutoLoginPara1.password = Func.PersonInfo.password;
				}
				else if (LastAutoLoginFlag == 6)
				{
					((PictureBox)sender).Image = Resources.dan_xuan_kuang_3;
					LastAutoLoginFlag = 3;
					Func.AutoLoginPara1.AutoLoginFlag = "0";
					Func.AutoLoginPara1.username = "";
					Func.AutoLoginPara1.password = "";
				}
				string curversion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString() + ".5";
				XmlHelper.SetAutoLoginFlag(Func.SettingTablename, Func.databasecfg, Func.AutoLoginPara1, curversion);
			}
		}

		private void pictureBoxclose_MouseEnter(object sender, EventArgs e)
		{
			pictureBoxclose.Image = Resources.guan_bi_5;
			Cursor = Cursors.Hand;
		}

		private void pictureBoxclose_MouseLeave(object sender, EventArgs e)
		{
			Cursor = Cursors.Arrow;
			pictureBoxclose.Image = Resources.guan_bi_4;
		}

		private void pictureBoxclose_MouseDown(object sender, MouseEventArgs e)
		{
			pictureBoxclose.Image = Resources.guan_bi_6;
		}

		/// <summary>
		/// Restores the resting image, then asks the host through ClickMore to close the panel.
		/// </summary>
		private void pictureBoxclose_MouseUp(object sender, MouseEventArgs e)
		{
			pictureBoxclose.Image = Resources.guan_bi_4;
			if (this.ClickMore != null)
			{
				About.ClickMoreItemEventArgs me = new About.ClickMoreItemEventArgs(About.ClickMoreType.Close);
				this.ClickMore(sender, me);
			}
		}

		/// <summary>
		/// Estimates the space each clear would free. The per-user database file sits two folders
		/// above ChatPersonImagePath and is named memId + ".db". Its size is split between device
		/// and contact histories in proportion to their record counts, then each share is added to
		/// its cache folders. If the database file is missing, Length throws and the labels keep
		/// their designer text.
		/// </summary>
		private void GetSize()
		{
			try
			{
				string path = Func.ChatPersonImagePath;
				string path2 = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(path)), Func.PersonInfo.memId + ".db");
				FileInfo fileInfo = new FileInfo(path2);
				long size = fileInfo.Length;
				string unit = "";
				double data = 0.0;
				int RobotCount = 0;
				int PersonCount = 0;
				int GroupCount = 0;
				XmlHelper4.GetHistoryRecordTotal(Func.robottabelname, Func.database, ref RobotCount);
				XmlHelper4.GetHistoryRecordTotal(Func.persontabelname, Func.database, ref PersonCount);
				XmlHelper4.GetHistoryRecordTotal(Func.grouptabelname, Func.database, ref GroupCount);
				int AllCount = RobotCount + PersonCount + GroupCount;
				// With no history records the database size is not attributed to either button,
				// and only the folder sizes are shown, "0 B" when they are empty.
				if (AllCount == 0)
				{
					string filesize = HumanReadableFilesize(0.0, ref unit, ref data);
					long cachesize = GetDirectoryLength(Func.ChatRobotImagePath);
					if (cachesize == 0L)
					{
						labelcleardevice.Text = "清除( " + filesize + " )";
					}
					else
					{
						string ss = HumanReadableFilesize(cachesize, ref unit, ref data);
						labelcleardevice.Text = "清除( " + ss + " )";
					}
					cachesize = (GetDirectoryLength(Func.VoicePath) + GetDirectoryLength(Func.ChatPersonImagePath));
					if (cachesize == 0L)
					{
						labelclearpersoncontact.Text = "清除( " + filesize + " )";
					}
					else
					{
						string ss2 = HumanReadableFilesize(cachesize, ref unit, ref data);
						labelclearpersoncontact.Text = "清除( " + ss2 + " )";
					}
				}
				else
				{
					// Example: a 10 MB database with 300 robot, 500 person and 200 group records
					// gives 300/1000 of 10 MB, which is 3 MB, for devices and 7 MB for contacts.
					double totalfilesize = (double)RobotCount * 1.0 * (double)size / (double)AllCount;
					long cachesize2 = GetDirectoryLength(Func.ChatRobotImagePath);
					string ss3 = HumanReadableFilesize(cachesize2 + totalfilesize, ref unit, ref data);
					labelcleardevice.Text = "清除( " + ss3 + " )";
					totalfilesize = (double)(AllCount - RobotCount) * 1.0 * (double)size / (double)AllCount;
					cachesize2 = (GetDirectoryLength(Func.VoicePath) + GetDirectoryLength(Func.ChatPersonImagePath));
					ss3 = HumanReadableFilesize(cachesize2 + totalfilesize, ref unit, ref data);
					labelclearpersoncontact.Text = "清除( " + ss3 + " )";
				}
			}
			catch (Exception ex)
			{
				if (Func.LogErrorWrite)
				{
					Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   GetSize:" + ex.Message);
				}
			}
		}

		/// <summary>
		/// Divides by 1024 until the value is below 1024, stepping through B, KB, MB, GB, TB and
		/// PB. It rounds with Math.Round's default to-even rule: 1536 gives "2 KB", while 2560 (2.5
		/// KB) gives "2 KB". unit and data return the chosen unit and the rounded number.
		/// </summary>
		private string HumanReadableFilesize(double size, ref string unit, ref double data)
		{
			string[] units = new string[6]
			{
				"B",
				"KB",
				"MB",
				"GB",
				"TB",
				"PB"
			};
			double mod = 1024.0;
			int i = 0;
			while (size >= mod)
			{
				size /= mod;
				i++;
			}
			unit = units[i];
			data = Math.Round(size);
			return Math.Round(size) + " " + units[i];
		}

		/// <summary>
		/// Visible is checked so that a toast the user already closed is not closed again.
		/// </summary>
		private void timer1_Tick(object sender, EventArgs e)
		{
			if (FormTishi != null && FormTishi.Visible && (DateTime.Now - TiTiShowTime).TotalSeconds > 2.0)
			{
				FormTishi.Close();
			}
		}

		/// <summary>
		/// Repositions the controls at fixed coordinates. The close box is anchored to the right
		/// edge, and Width - 30 - 6 gives 403 at the designer width of 439. Auto-start is then
		/// derived from whether the registry Run value exists, overriding the stored setting loaded
		/// in the constructor, and both boxes are reset to rest state 1 or 4.
		/// </summary>
		private void GeneralSettings_Load(object sender, EventArgs e)
		{
			label7.Size = new Size(136, 20);
			label7.Location = new Point(45, 53);
			label8.Size = new Size(136, 20);
			label8.Location = new Point(35, 101);
			labelautostart.Size = new Size(136, 20);
			labelautostart.Location = new Point(35, 149);
			labelautologin.Size = new Size(136, 20);
			labelautologin.Location = new Point(35, 197);
			panelcleardevice.Size = new Size(209, 30);
			panelcleardevice.Location = new Point(184, 48);
			panelclearcontact.Size = new Size(209, 30);
			panelclearcontact.Location = new Point(184, 96);
			pictureBoxautostart.Size = new Size(18, 18);
			pictureBoxautostart.Location = new Point(184, 150);
			pictureBoxautologin.Size = new Size(18, 18);
			pictureBoxautologin.Location = new Point(184, 198);
			pictureBoxclose.Size = new Size(30, 30);
			pictureBoxclose.Location = new Point(base.Width - pictureBoxclose.Width - 6, 0);
			label1.Size = new Size(123, 20);
			label1.Location = new Point(215, 197);
			Microsoft.Win32.RegistryKey rk = null;
			object temp = null;
			if (Environment.Is64BitOperatingSystem)
			{
				rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Wow6432Node\\Microsoft\\Windows\\CurrentVersion\\Run");
				if (rk != null)
				{
					temp = rk.GetValue("电子人");
				}
			}
			else
			{
				rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run");
				if (rk != null)
				{
					temp = rk.GetValue("电子人");
				}
			}
			if (temp != null)
			{
				Func.AutoLoginPara1.AutoRunFlag = true;
			}
			else
			{
				Func.AutoLoginPara1.AutoRunFlag = false;
			}
			if (Func.AutoLoginPara1.AutoLoginFlag == "1")
			{
				pictureBoxautologin.Image = Resources.dan_xuan_kuang_4;
				LastAutoLoginFlag = 4;
			}
			else
			{
				pictureBoxautologin.Image = Resources.dan_xuan_kuang_1;
				LastAutoLoginFlag = 1;
			}
			if (Func.AutoLoginPara1.AutoRunFlag)
			{
				pictureBoxautostart.Image = Resources.dan_xuan_kuang_4;
				LastAutoStartFlag = 4;
			}
			else
			{
				pictureBoxautostart.Image = Resources.dan_xuan_kuang_1;
				LastAutoStartFlag = 1;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. Both option picture boxes are wired to the pictureBoxautostart
		/// handlers, and both clear labels to the labelcleardevice handlers.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.pictureBoxautologin = new System.Windows.Forms.PictureBox();
			this.pictureBoxautostart = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this.panelclearcontact = new System.Windows.Forms.Panel();
			this.labelclearpersoncontact = new System.Windows.Forms.Label();
			this.panelcleardevice = new System.Windows.Forms.Panel();
			this.labelcleardevice = new System.Windows.Forms.Label();
			this.pictureBoxclose = new System.Windows.Forms.PictureBox();
			this.label7 = new System.Windows.Forms.Label();
			this.labelautologin = new System.Windows.Forms.Label();
			this.labelautostart = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			((System.ComponentModel.ISupportInitialize)this.pictureBoxautologin).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBoxautostart).BeginInit();
			this.panelclearcontact.SuspendLayout();
			this.panelcleardevice.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.pictureBoxclose).BeginInit();
			base.SuspendLayout();
			this.pictureBoxautologin.Image = global::solnotra.Properties.Resources.dan_xuan_kuang_1;
			this.pictureBoxautologin.Location = new System.Drawing.Point(184, 198);
			this.pictureBoxautologin.Margin = new System.Windows.Forms.Padding(0);
			this.pictureBoxautologin.Name = "pictureBoxautologin";
			this.pictureBoxautologin.Size = new System.Drawing.Size(18, 18);
			this.pictureBoxautologin.TabIndex = 40;
			this.pictureBoxautologin.TabStop = false;
			this.pictureBoxautologin.MouseDown += new System.Windows.Forms.MouseEventHandler(pictureBoxautostart_MouseDown);
			this.pictureBoxautologin.MouseEnter += new System.EventHandler(pictureBoxautostart_MouseEnter);
			this.pictureBoxautologin.MouseLeave += new System.EventHandler(pictureBoxautostart_MouseLeave);
			this.pictureBoxautologin.MouseUp += new System.Windows.Forms.MouseEventHandler(pictureBoxautostart_MouseUp);
			this.pictureBoxautostart.Image = global::solnotra.Properties.Resources.dan_xuan_kuang_1;
			this.pictureBoxautostart.Location = new System.Drawing.Point(184, 150);
			this.pictureBoxautostart.Margin = new System.Windows.Forms.Padding(0);
			this.pictureBoxautostart.Name = "pictureBoxautostart";
			this.pictureBoxautostart.Size = new System.Drawing.Size(18, 18);
			this.pictureBoxautostart.TabIndex = 41;
			this.pictureBoxautostart.TabStop = false;
			this.pictureBoxautostart.MouseDown += new System.Windows.Forms.MouseEventHandler(pictureBoxautostart_MouseDown);
			this.pictureBoxautostart.MouseEnter += new System.EventHandler(pictureBoxautostart_MouseEnter);
			this.pictureBoxautostart.MouseLeave += new System.EventHandler(pictureBoxautostart_MouseLeave);
			this.pictureBoxautostart.MouseUp += new System.Windows.Forms.MouseEventHandler(pictureBoxautostart_MouseUp);
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("微软雅黑", 10f);
			this.label1.Location = new System.Drawing.Point(215, 197);
			this.label1.Margin = new System.Windows.Forms.Padding(0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(123, 20);
			this.label1.TabIndex = 39;
			this.label1.Text = "支持15天自动登录";
			this.panelclearcontact.BackgroundImage = global::solnotra.Properties.Resources.geng_duo_an_niu_1;
			this.panelclearcontact.Controls.Add(this.labelclearpersoncontact);
			this.panelclearcontact.Location = new System.Drawing.Point(184, 96);
			this.panelclearcontact.Name = "panelclearcontact";
			this.panelclearcontact.Size = new System.Drawing.Size(209, 30);
			this.panelclearcontact.TabIndex = 36;
			this.labelclearpersoncontact.BackColor = System.Drawing.Color.Transparent;
			this.labelclearpersoncontact.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelclearpersoncontact.Font = new System.Drawing.Font("微软雅黑", 10f);
			this.labelclearpersoncontact.ForeColor = System.Drawing.Color.White;
			this.labelclearpersoncontact.Location = new System.Drawing.Point(0, 0);
			this.labelclearpersoncontact.Margin = new System.Windows.Forms.Padding(0);
			this.labelclearpersoncontact.Name = "labelclearpersoncontact";
			this.labelclearpersoncontact.Size = new System.Drawing.Size(209, 30);
			this.labelclearpersoncontact.TabIndex = 0;
			this.labelclearpersoncontact.Text = "清  除(1024 MB)";
			this.labelclearpersoncontact.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.labelclearpersoncontact.MouseDown += new System.Windows.Forms.MouseEventHandler(labelcleardevice_MouseDown);
			this.labelclearpersoncontact.MouseEnter += new System.EventHandler(labelcleardevice_MouseEnter);
			this.labelclearpersoncontact.MouseLeave += new System.EventHandler(labelcleardevice_MouseLeave);
			this.labelclearpersoncontact.MouseUp += new System.Windows.Forms.MouseEventHandler(labelcleardevice_MouseUp);
			this.panelcleardevice.BackgroundImage = global::solnotra.Properties.Resources.geng_duo_an_niu_1;
			this.panelcleardevice.Controls.Add(this.labelcleardevice);
			this.panelcleardevice.Location = new System.Drawing.Point(184, 48);
			this.panelcleardevice.Name = "panelcleardevice";
			this.panelcleardevice.Size = new System.Drawing.Size(209, 30);
			this.panelcleardevice.TabIndex = 38;
			this.labelcleardevice.BackColor = System.Drawing.Color.Transparent;
			this.labelcleardevice.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelcleardevice.Font = new System.Drawing.Font("微软雅黑", 10f);
			this.labelcleardevice.ForeColor = System.Drawing.Color.White;
			this.labelcleardevice.Location = new System.Drawing.Point(0, 0);
			this.labelcleardevice.Margin = new System.Windows.Forms.Padding(0);
			this.labelcleardevice.Name = "labelcleardevice";
			this.labelcleardevice.Size = new System.Drawing.Size(209, 30);
			this.labelcleardevice.TabIndex = 0;
			this.labelcleardevice.Text = "清  除(1024 MB)";
			this.labelcleardevice.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.labelcleardevice.MouseDown += new System.Windows.Forms.MouseEventHandler(labelcleardevice_MouseDown);
			this.labelcleardevice.MouseEnter += new System.EventHandler(labelcleardevice_MouseEnter);
			this.labelcleardevice.MouseLeave += new System.EventHandler(labelcleardevice_MouseLeave);
			this.labelcleardevice.MouseUp += new System.Windows.Forms.MouseEventHandler(labelcleardevice_MouseUp);
			this.pictureBoxclose.Image = global::solnotra.Properties.Resources.guan_bi_4;
			this.pictureBoxclose.Location = new System.Drawing.Point(403, 0);
			this.pictureBoxclose.Margin = new System.Windows.Forms.Padding(0);
			this.pictureBoxclose.Name = "pictureBoxclose";
			this.pictureBoxclose.Size = new System.Drawing.Size(30, 30);
			this.pictureBoxclose.TabIndex = 35;
			this.pictureBoxclose.TabStop = false;
			this.pictureBoxclose.MouseDown += new System.Windows.Forms.MouseEventHandler(pictureBoxclose_MouseDown);
			this.pictureBoxclose.MouseEnter += new System.EventHandler(pictureBoxclose_MouseEnter);
			this.pictureBoxclose.MouseLeave += new System.EventHandler(pictureBoxclose_MouseLeave);
			this.pictureBoxclose.MouseUp += new System.Windows.Forms.MouseEventHandler(pictureBoxclose_MouseUp);
			this.label7.Font = new System.Drawing.Font("微软雅黑", 10f);
			this.label7.Location = new System.Drawing.Point(35, 53);
			this.label7.Margin = new System.Windows.Forms.Padding(0);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(136, 20);
			this.label7.TabIndex = 31;
			this.label7.Text = "清除设备聊天记录";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.labelautologin.Font = new System.Drawing.Font("微软雅黑", 10f);
			this.labelautologin.Location = new System.Drawing.Point(35, 197);
			this.labelautologin.Margin = new System.Windows.Forms.Padding(0);
			this.labelautologin.Name = "labelautologin";
			this.labelautologin.Size = new System.Drawing.Size(136, 20);
			this.labelautologin.TabIndex = 30;
			this.labelautologin.Text = "自动登录";
			this.labelautologin.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.labelautostart.Font = new System.Drawing.Font("微软雅黑", 10f);
			this.labelautostart.Location = new System.Drawing.Point(35, 149);
			this.labelautostart.Margin = new System.Windows.Forms.Padding(0);
			this.labelautostart.Name = "labelautostart";
			this.labelautostart.Size = new System.Drawing.Size(136, 20);
			this.labelautostart.TabIndex = 33;
			this.labelautostart.Text = "开机自启动";
			this.labelautostart.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.label8.Font = new System.Drawing.Font("微软雅黑", 10f);
			this.label8.Location = new System.Drawing.Point(35, 101);
			this.label8.Margin = new System.Windows.Forms.Padding(0);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(136, 20);
			this.label8.TabIndex = 34;
			this.label8.Text = "清除联系人聊天记录";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.timer1.Tick += new System.EventHandler(timer1_Tick);
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.Controls.Add(this.pictureBoxautologin);
			base.Controls.Add(this.pictureBoxautostart);
			base.Controls.Add(this.label1);
			base.Controls.Add(this.panelclearcontact);
			base.Controls.Add(this.panelcleardevice);
			base.Controls.Add(this.pictureBoxclose);
			base.Controls.Add(this.label7);
			base.Controls.Add(this.labelautologin);
			base.Controls.Add(this.labelautostart);
			base.Controls.Add(this.label8);
			base.Name = "GeneralSettings";
			base.Size = new System.Drawing.Size(439, 358);
			base.Load += new System.EventHandler(GeneralSettings_Load);
			((System.ComponentModel.ISupportInitialize)this.pictureBoxautologin).EndInit();
			((System.ComponentModel.ISupportInitialize)this.pictureBoxautostart).EndInit();
			this.panelclearcontact.ResumeLayout(false);
			this.panelcleardevice.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.pictureBoxclose).EndInit();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
