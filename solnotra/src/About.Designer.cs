using CL.IO;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
namespace solnotra
{
	public class About : UserControl
	{
		public enum ClickMoreType
		{
			InvalidToken,
			Close,
			ExitScreenCapture,
			ExitLogin,
			opensubmitopinion,
			update,
			openurl,
			submit,
			sendchat,
			selectontent,
			OpenYuanChengLogin,
			OpenRightSlide,
			CloseRightSlide,
			MouseClick,
			ClearRobotCache,
			ClearPersonCache,
			DownFinished,
			AbortDownload,
			ModuleRefresh,
			OpenPaiShe,
			ClosePaiShe,
			PaiSheFaSong,
			YuYinFaSong,
			RawImageShow,
			FriendChat,
			JieTuSend,
			StartScreenCapture,
			JieTuFinish,
			AddFriendRequest,
			ViewPersonalInfo,
			AgreeAddFriend,
			IngoreAddFriend,
			SendMessage,
			OpenCommonTiShiKuang,
			CloseCommonTiShiKuang,
			ShowCommonLoading,
			QueryFailed,
			OpenCreateGroup,
			CreateGroupChat,
			OpenGroupInfoCard,
			CloseRightGroupCard,
			ExitGroupRequest,
			AddNewMemberToGroup,
			AddNewMemberToGroupRequest,
			DeleteMemberAccordGroupRequest,
			QueryPersonInfoAndShowCard,
			QueryCompanyInfoAndShowCard,
			ModifyGroupName,
			CloseChatSetRightSlide,
			CreatMorePeopleChat,
			CloseRightGroupNotice,
			OpenSendBussinessCard,
			SendBussinessCardRequest,
			SendCompanyCardRequest,
			SendGroupNotice,
			ModifyMyNickNameInGroup,
			ModifyFriendNote,
			ClickConcerd,
			ChatNotDisturb,
			ChatGroupNotDisturb,
			ChatChatTopper,
			ChatShowPhone,
			ChatSHowPPid,
			FormVeilClick,
			ViewMap,
			AddSpecial,
			CancelSpecial,
			NotRegister,
			OpenPhoneDownload,
			ZhuanRangQunZhu,
			ZhuanRangQunZhuRequest,
			QueryCompany,
			CloseRemoteDesk,
			RobotChatTextChanged,
			FriendChatTextChanged,
			CompanyCloudClick,
			ClickPersonHeadImage,
			FileTransferChanged,
			FileTransferCompleted,
			FileTransferAbort,
			FileTransferException,
			QueryHistoryFormHistory,
			QueryChatHistory,
			OperationRemoteDesk,
			CloseRawImageView,
			TcpDisconnect,
			IngoreAll,
			IngoreSingle,
			TrayIconFriendChat,
			ShowTiShiContent,
			QueryGroupInfoAndShowCard,
			QueryChatSet,
			QueryGroupNotice,
			UpLoadImage,
			OpenChatSetRightSlide,
			OpenGroupNoticeSlide,
			QueryAtGroupMember,
			ModifyViewAtItem,
			ShowRobotCard,
			DownGooleChrome,
			DownVCRestribute,
			DownFileCompleted,
			OpenExamApproveDetail,
			DownloadFile,
			UploadFile,
			CancelFileTransfer,
			UploadVideo,
			DirectoryNotExitTiShi
		}

		public class ClickMoreItemEventArgs
		{
			public About.ClickMoreType ClickType = About.ClickMoreType.Close;

			public string url = "";

			public string submitcontent = "";

			public string companyid = "";

			public string time = "";

			public string companyname = "";

			public string robotid = "";

			public string robotname = "";

			public string Imagename = "";

			public bool IsRobot = true;

			public Image img;

			public int YuYinTime;

			public string notename = "";

			public string Firstshortcode = "";

			public System.Collections.Generic.List<Image> AllImage;

			public System.Collections.Generic.List<string> AllImageName;

			public int SelectedIndex;

			public bool KeyDownStatus;

			public string memid;

			public Func.MyFriendInfo personinfo;

			public Func.PersonInOneCompany PersonInEnterpriseInfo;

			public bool HaveViewMingPian;

			public int DeleteType;

			public bool IsQun;

			public Func.GroupCardInfo GroupInfo;

			public bool GetNoteName;

			public bool IsTemp;

			public System.Collections.Generic.Dictionary<string, string> GroupMemberName;

			public Func.SingleChatSet SingleChatSetPara;

			public Func.GroupChatSet GroupChatSetPara;

			public bool UpdateHeadImage;

			public System.Collections.Generic.Dictionary<string, int> FriendWeidu;

			public System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, int>> YeWuWeidu;

			public ClickMoreItemEventArgs(About.ClickMoreType ClickType1)
			{
				this.ClickType = ClickType1;
			}

			public ClickMoreItemEventArgs(About.ClickMoreType ClickType1, string url1)
			{
				this.ClickType = ClickType1;
				if (ClickType1 == About.ClickMoreType.openurl)
				{
					this.url = url1;
					return;
				}
				this.submitcontent = url1;
			}

			public ClickMoreItemEventArgs(About.ClickMoreType ClickType1, string companyid1, string robotid1, bool IsRobot1, string submit, int DeleteType1)
			{
				this.ClickType = ClickType1;
				this.companyid = companyid1;
				this.robotid = robotid1;
				this.IsRobot = IsRobot1;
				this.submitcontent = submit;
				this.DeleteType = DeleteType1;
			}

			public ClickMoreItemEventArgs(About.ClickMoreType ClickType1, string memId, string url1)
			{
				this.ClickType = ClickType1;
				this.personinfo = new Func.MyFriendInfo
				{
					memId = memId
				};
				this.submitcontent = url1;
			}

			public ClickMoreItemEventArgs(About.ClickMoreType ClickType1, string gerenshuoming, string gongsishuoming, string memid, string nickname, string msgid)
			{
				this.ClickType = ClickType1;
				this.companyname = gongsishuoming;
				this.submitcontent = gerenshuoming;
				this.companyid = memid;
				this.personinfo = new Func.MyFriendInfo("", "", memid, nickname, "", "", false, false, false, "", "", "");
			}

			public ClickMoreItemEventArgs(About.ClickMoreType ClickType1, bool keydown)
			{
				this.ClickType = ClickType1;
				this.KeyDownStatus = keydown;
			}

			public ClickMoreItemEventArgs(About.ClickMoreType ClickType1, string chatcontent, string companyid1, string time1, string companyname1, string robotid1, string robotname1)
			{
				this.ClickType = ClickType1;
				this.submitcontent = chatcontent;
				this.companyid = companyid1;
				this.time = time1;
				this.companyname = companyname1;
				this.robotid = robotid1;
				this.robotname = robotname1;
			}

			public ClickMoreItemEventArgs(About.ClickMoreType ClickType1, string chatcontent, string companyid1, string time1, string companyname1, string robotid1, string robotname1, bool IsRobot1)
			{
				this.ClickType = ClickType1;
				this.submitcontent = chatcontent;
				this.companyid = companyid1;
				this.time = time1;
				this.companyname = companyname1;
				this.robotid = robotid1;
				this.robotname = robotname1;
				this.IsRobot = IsRobot1;
			}

			public ClickMoreItemEventArgs(About.ClickMoreType ClickType1, string imagename1, Image img1)
			{
				this.ClickType = ClickType1;
				this.Imagename = imagename1;
				this.img = img1;
			}

			public ClickMoreItemEventArgs(About.ClickMoreType ClickType1, System.Collections.Generic.List<Image> allimage, System.Collections.Generic.List<string> AllImgName1, int SelectedIndex1, string imagename1, Image img1)
			{
				this.ClickType = ClickType1;
				this.SelectedIndex = SelectedIndex1;
				this.AllImage = new System.Collections.Generic.List<Image>();
				this.AllImageName = new System.Collections.Generic.List<string>();
				if (allimage != null && allimage.Count > 0)
				{
					for (int i = 0; i < allimage.Count; i++)
					{
						this.AllImage.Add(allimage[i]);
					}
				}
				if (AllImgName1 != null && AllImgName1.Count > 0)
				{
					for (int j = 0; j < AllImgName1.Count; j++)
					{
						this.AllImageName.Add(AllImgName1[j]);
					}
				}
				this.Imagename = imagename1;
				this.img = img1;
			}

			public ClickMoreItemEventArgs(About.ClickMoreType ClickType1, string addar, string email, string memid, string name, string phone, string sex, bool IsFriend1, bool ShowPhone1, bool HaveSend1, string msgid1, string notename1, string special1)
			{
				this.ClickType = ClickType1;
				this.personinfo = new Func.MyFriendInfo(addar, email, memid, name, phone, sex, IsFriend1, ShowPhone1, HaveSend1, msgid1, notename1, special1);
			}

			public ClickMoreItemEventArgs(About.ClickMoreType ClickType1, Func.GroupCardInfo info1)
			{
				this.ClickType = ClickType1;
				this.GroupInfo = info1;
			}

			public ClickMoreItemEventArgs(About.ClickMoreType ClickType1, string url1, int YuYinTime1, string voicename)
			{
				this.ClickType = ClickType1;
				this.url = url1;
				this.YuYinTime = YuYinTime1;
				this.Imagename = voicename;
			}

			public ClickMoreItemEventArgs(About.ClickMoreType ClickType1, string chatcontent, string memid, string time1, string robotname1)
			{
				this.ClickType = ClickType1;
				this.submitcontent = chatcontent;
				this.time = time1;
				this.robotname = robotname1;
				this.robotid = memid;
			}
		}

		public delegate void ClickEventHandler(object sender, About.ClickMoreItemEventArgs e);
		private TiShikuag FormTishi;
		private IContainer components;
		private Label label1;
		private Label label2;
		private Label label3;
		private Label label4;
		private Label label5;
		private Panel panelfunction;
		private Label labelfunction;
		private Panel panelback;
		private Label labelback;
		private Panel panelversion;
		private Label labelversion;
		private Panel panelhelp;
		private Label labelhelp;
		private Panel panelmobile;
		private Label labelmobile;
		private PictureBox pictureBoxclose;
		private Label label6;
		private Panel panelupdate;
		private Label labelupdate;
		private Timer timer1;
		public event About.ClickEventHandler ClickMore;
		public About()
		{
			this.InitializeComponent();
			this.SetUIFont();
			string assemblyVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
			string shortVersion = assemblyVersion.Substring(0, assemblyVersion.LastIndexOf("."));
			this.labelversion.Text = "检查更新(V" + shortVersion + ")";
			base.SetStyle(ControlStyles.ResizeRedraw, true);
			base.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			base.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			base.SetStyle(ControlStyles.UserPaint, true);
			base.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
		}

		private void SetUIFont()
		{
			base.AutoScaleMode = AutoScaleMode.Inherit;
			this.label1.Font = new System.Drawing.Font("微软雅黑", 14f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 134);
			this.label2.Font = new System.Drawing.Font("微软雅黑", 14f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 134);
			this.label3.Font = new System.Drawing.Font("微软雅黑", 14f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 134);
			this.label4.Font = new System.Drawing.Font("微软雅黑", 14f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 134);
			this.label5.Font = new System.Drawing.Font("微软雅黑", 14f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 134);
			this.label6.Font = new System.Drawing.Font("微软雅黑", 14f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 134);
			this.labelversion.Font = new System.Drawing.Font("微软雅黑", 14f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 134);
			this.labelfunction.Font = new System.Drawing.Font("微软雅黑", 14f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 134);
			this.labelback.Font = new System.Drawing.Font("微软雅黑", 14f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 134);
			this.labelhelp.Font = new System.Drawing.Font("微软雅黑", 14f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 134);
			this.labelmobile.Font = new System.Drawing.Font("微软雅黑", 14f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 134);
			this.labelupdate.Font = new System.Drawing.Font("微软雅黑", 14f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, 134);
		}

		private void pictureBoxclose_MouseEnter(object sender, System.EventArgs e)
		{
			base.Cursor = Cursors.Hand;
			this.pictureBoxclose.Image = solnotra.Properties.Resources.guan_bi_5;
		}

		private void pictureBoxclose_MouseLeave(object sender, System.EventArgs e)
		{
			base.Cursor = Cursors.Arrow;
			this.pictureBoxclose.Image = solnotra.Properties.Resources.guan_bi_4;
		}

		private void pictureBoxclose_MouseDown(object sender, MouseEventArgs e)
		{
			this.pictureBoxclose.Image = solnotra.Properties.Resources.guan_bi_6;
		}

		private void pictureBoxclose_MouseUp(object sender, MouseEventArgs e)
		{
			this.pictureBoxclose.Image = solnotra.Properties.Resources.guan_bi_4;
			if (this.ClickMore != null)
			{
				this.ClickMore(sender, new About.ClickMoreItemEventArgs(About.ClickMoreType.Close));
			}
		}

		private void labelcleardevice_MouseEnter(object sender, System.EventArgs e)
		{
			string name = ((Control)sender).Name;
			base.Cursor = Cursors.Hand;
			if (name == "labelversion" || name == "panelversion")
			{
				(sender as Panel ?? (Panel)((Control)sender).Parent).BackgroundImage = solnotra.Properties.Resources.geng_duo_an_niu_2;
				return;
			}
			(sender as Panel ?? (Panel)((Control)sender).Parent).BackgroundImage = solnotra.Properties.Resources.geng_duo_an_niu_2;
		}

		private void labelcleardevice_MouseLeave(object sender, System.EventArgs e)
		{
			string senderName = ((Control)sender).Name;
			base.Cursor = Cursors.Arrow;
			(sender as Panel ?? (Panel)((Control)sender).Parent).BackgroundImage = solnotra.Properties.Resources.geng_duo_an_niu_1;
		}

		private void labelcleardevice_MouseDown(object sender, MouseEventArgs e)
		{
			string senderName = ((Control)sender).Name;
			(sender as Panel ?? (Panel)((Control)sender).Parent).BackgroundImage = solnotra.Properties.Resources.geng_duo_an_niu_3;
		}

		public bool DownloadCheckUpdateXml(ref string path)
		{
			bool result;
			try
			{
				System.Net.WebClient webClient = new System.Net.WebClient();
				webClient.DownloadFile("http://www.vendor.example/download/NewSOLNOTRAVersion.xml", "NewSOLNOTRAVersion.xml");
				result = true;
			}
			catch
			{
				result = false;
			}
			return result;
		}

		private void HandleClickMore(object sender, About.ClickMoreItemEventArgs e)
		{
			if (this.ClickMore != null)
			{
				this.ClickMore(sender, e);
			}
		}

		private static int CompareVersionText(string a, string b)
		{
			string[] pa = (a ?? "").Split('.');
			string[] pb = (b ?? "").Split('.');
			for (int i = 0; i < Math.Max(pa.Length, pb.Length); i++)
			{
				int x = 0;
				int y = 0;
				if ((i < pa.Length && !int.TryParse(pa[i], out x)) || (i < pb.Length && !int.TryParse(pb[i], out y)))
				{
					return Math.Sign((a ?? "").CompareTo(b));
				}
				if (x != y)
				{
					return x < y ? -1 : 1;
				}
			}
			return 0;
		}

		private void labelcleardevice_MouseUp(object sender, MouseEventArgs e)
		{
			string senderName = ((Control)sender).Name;
			(sender as Panel ?? (Panel)((Control)sender).Parent).BackgroundImage = solnotra.Properties.Resources.geng_duo_an_niu_1;
			if (this.ClickMore != null)
			{
				string pageUrl = "";
				string name = ((Control)sender).Name;
				if (name == this.labelversion.Name)
				{
					bool checkOnline = true;
					if (Func.AutoLoginPara1.GetVersion && File.Exists(Func.VersionPath))
					{
						checkOnline = false;
						string[] updateitem = null;
						string latestversion = "";
						XmlHelper.GetUpdatePara(Func.VersionPath, ref updateitem, ref latestversion);
						string currentVersion = Func.AutoLoginPara1.CurrentVersion;
						int result = About.CompareVersionText(latestversion, currentVersion);
						if (result == 0)
						{
							this.label2.Focus();
							if (this.FormTishi != null)
							{
								try
								{
									this.FormTishi.Close();
									this.FormTishi = null;
								}
								catch
								{
								}
							}
							this.FormTishi = new TiShikuag();
							this.FormTishi.Size = new System.Drawing.Size(214, 34);
							this.FormTishi.SetTitle("当前已经是最新版本");
							this.FormTishi.StartPosition = FormStartPosition.Manual;
							System.Drawing.Point location = new System.Drawing.Point((base.Width - this.FormTishi.Width) / 2, base.Height - this.FormTishi.Height - 5);
							this.FormTishi.Location = base.PointToScreen(location);
							this.FormTishi.Show();
						}
						if (result == 1)
						{
							UpdateMore updateMore = new UpdateMore(latestversion, updateitem);
							updateMore.ClickMore += new UpdateMore.ClickEventHandler(this.HandleClickMore);
							updateMore.StartPosition = FormStartPosition.Manual;
							System.Drawing.Point location2 = base.Parent.Parent.Location;
							updateMore.Location = new System.Drawing.Point(location2.X + (base.Parent.Parent.Width - updateMore.Width) / 2, location2.Y + (base.Parent.Parent.Height - updateMore.Height) / 2);
							updateMore.Show();
						}
						if (result < 0)
						{
							this.label2.Focus();
							if (this.FormTishi != null)
							{
								try
								{
									this.FormTishi.Close();
									this.FormTishi = null;
								}
								catch
								{
								}
							}
							this.FormTishi = new TiShikuag();
							this.FormTishi.Size = new System.Drawing.Size(214, 34);
							this.FormTishi.SetTitle("当前已经是最新版本");
							this.FormTishi.StartPosition = FormStartPosition.Manual;
							System.Drawing.Point location3 = new System.Drawing.Point((base.Width - this.FormTishi.Width) / 2, base.Height - this.FormTishi.Height - 5);
							this.FormTishi.Location = base.PointToScreen(location3);
							this.FormTishi.Show();
						}
					}
					if (checkOnline)
					{
						Func.AutoLoginPara1.GetVersion = false;
						if (this.FormTishi != null)
						{
							try
							{
								this.FormTishi.Close();
								this.FormTishi = null;
							}
							catch
							{
							}
						}
						this.FormTishi = new TiShikuag();
						this.FormTishi.Size = new System.Drawing.Size(214, 34);
						this.FormTishi.SetTitle("正在检查更新...");
						this.FormTishi.StartPosition = FormStartPosition.Manual;
						System.Drawing.Point location4 = new System.Drawing.Point((base.Width - this.FormTishi.Width) / 2, base.Height - this.FormTishi.Height - 5);
						this.FormTishi.Location = base.PointToScreen(location4);
						this.FormTishi.Show();
						this.timer1.Enabled = true;
						this.timer1.Interval = 500;
					}
				}
				if (name == this.labelfunction.Name)
				{
					pageUrl = "http://www.vendor.example/a/app/";
					this.ClickMore(sender, new About.ClickMoreItemEventArgs(About.ClickMoreType.openurl, pageUrl));
				}
				if (name == this.labelmobile.Name)
				{
					this.ClickMore(sender, new About.ClickMoreItemEventArgs(About.ClickMoreType.OpenPhoneDownload));
				}
				if (name == this.labelback.Name)
				{
					this.ClickMore(sender, new About.ClickMoreItemEventArgs(About.ClickMoreType.opensubmitopinion));
				}
				if (name == this.labelhelp.Name)
				{
					pageUrl = "http://www.vendor.example/a/app/fw/";
					this.ClickMore(sender, new About.ClickMoreItemEventArgs(About.ClickMoreType.openurl, pageUrl));
				}
				if (name == this.labelupdate.Name)
				{
					string ixreNiaPath = System.IO.Path.Combine(Func.SOLNOTRAExePath, "IxreNia.exe");
					if (File.Exists(ixreNiaPath))
					{
						ProcessStartInfo startInfo = new ProcessStartInfo
						{
							FileName = ixreNiaPath,
							Arguments = "",
							WindowStyle = ProcessWindowStyle.Minimized
						};
						Process.Start(startInfo).WaitForExit();
						return;
					}
					if (this.FormTishi != null)
					{
						try
						{
							this.FormTishi.Close();
							this.FormTishi = null;
						}
						catch
						{
						}
					}
					this.FormTishi = new TiShikuag();
					this.FormTishi.Size = new System.Drawing.Size(214, 34);
					this.FormTishi.SetTitle("缺少驱动执行文件");
					this.FormTishi.StartPosition = FormStartPosition.Manual;
					System.Drawing.Point location5 = new System.Drawing.Point((base.Width - this.FormTishi.Width) / 2, base.Height - this.FormTishi.Height - 5);
					this.FormTishi.Location = base.PointToScreen(location5);
					this.FormTishi.Show();
				}
			}
		}

		public bool DownloadCheckUpdateXml(string path, ref string version)
		{
			bool result;
			try
			{
				System.Net.WebClient webClient = new System.Net.WebClient();
				webClient.DownloadFile("http://www.vendor.example/download/NewSOLNOTRAVersion.xml", path);
				if (File.Exists(path))
				{
					XmlDocument xmlDocument = new XmlDocument();
					xmlDocument.XmlResolver = null;
					xmlDocument.Load(path);
					XmlElement documentElement = xmlDocument.DocumentElement;
					XmlNode xmlNode = xmlDocument.SelectSingleNode("Application/Node");
					version = ((XmlElement)xmlNode).GetAttribute("Version");
					result = true;
				}
				else
				{
					result = false;
				}
			}
			catch
			{
				result = false;
			}
			return result;
		}

		private void About_Load(object sender, System.EventArgs e)
		{
			this.panelversion.Size = new System.Drawing.Size(209, 30);
			this.panelversion.Location = new System.Drawing.Point(156, 48);
			this.panelfunction.Size = new System.Drawing.Size(209, 30);
			this.panelfunction.Location = new System.Drawing.Point(156, 96);
			this.panelback.Size = new System.Drawing.Size(209, 30);
			this.panelback.Location = new System.Drawing.Point(156, 144);
			this.panelhelp.Size = new System.Drawing.Size(209, 30);
			this.panelhelp.Location = new System.Drawing.Point(156, 192);
			this.panelmobile.Size = new System.Drawing.Size(209, 30);
			this.panelmobile.Location = new System.Drawing.Point(156, 240);
			this.panelupdate.Size = new System.Drawing.Size(209, 30);
			this.panelupdate.Location = new System.Drawing.Point(156, 288);
			this.pictureBoxclose.Size = new System.Drawing.Size(30, 30);
			this.pictureBoxclose.Location = new System.Drawing.Point(base.Width - this.pictureBoxclose.Width - 6, 0);
			this.label1.Size = new System.Drawing.Size(106, 20);
			this.label1.Location = new System.Drawing.Point(46, 53);
			this.label2.Size = new System.Drawing.Size(106, 20);
			this.label2.Location = new System.Drawing.Point(46, 101);
			this.label3.Size = new System.Drawing.Size(106, 20);
			this.label3.Location = new System.Drawing.Point(46, 149);
			this.label4.Size = new System.Drawing.Size(106, 20);
			this.label4.Location = new System.Drawing.Point(46, 197);
			this.label5.Size = new System.Drawing.Size(106, 20);
			this.label5.Location = new System.Drawing.Point(46, 245);
			this.label6.Size = new System.Drawing.Size(106, 20);
			this.label6.Location = new System.Drawing.Point(46, 293);
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			this.timer1.Enabled = false;
			string latestversion = "";
			bool downloaded = this.DownloadCheckUpdateXml(Func.VersionPath, ref latestversion);
			Func.AutoLoginPara1.latestversion = latestversion;
			if (!downloaded)
			{
				Func.AutoLoginPara1.GetVersion = false;
				if (this.FormTishi != null)
				{
					try
					{
						this.FormTishi.Close();
						this.FormTishi = null;
					}
					catch
					{
					}
				}
				this.FormTishi = new TiShikuag();
				this.FormTishi.Size = new System.Drawing.Size(214, 34);
				this.FormTishi.SetTitle("检查更新失败");
				this.FormTishi.StartPosition = FormStartPosition.Manual;
				System.Drawing.Point location = new System.Drawing.Point((base.Width - this.FormTishi.Width) / 2, base.Height - this.FormTishi.Height - 5);
				this.FormTishi.Location = base.PointToScreen(location);
				this.FormTishi.Show();
				return;
			}
			Func.AutoLoginPara1.GetVersion = true;
			string currentVersion = Func.AutoLoginPara1.CurrentVersion;
			int result = About.CompareVersionText(latestversion, currentVersion);
			if (result == 0)
			{
				if (this.FormTishi != null)
				{
					try
					{
						this.FormTishi.Close();
						this.FormTishi = null;
					}
					catch
					{
					}
				}
				this.FormTishi = new TiShikuag();
				this.FormTishi.Size = new System.Drawing.Size(214, 34);
				this.FormTishi.SetTitle("当前已经是最新版本");
				this.FormTishi.StartPosition = FormStartPosition.Manual;
				System.Drawing.Point location2 = new System.Drawing.Point((base.Width - this.FormTishi.Width) / 2, base.Height - this.FormTishi.Height - 5);
				this.FormTishi.Location = base.PointToScreen(location2);
				this.FormTishi.Show();
			}
			if (result == 1)
			{
				if (this.FormTishi != null)
				{
					try
					{
						this.FormTishi.Close();
						this.FormTishi = null;
					}
					catch
					{
					}
				}
				string[] updateitem = null;
				XmlHelper.GetUpdatePara(Func.VersionPath, ref updateitem, ref latestversion);
				UpdateMore updateMore = new UpdateMore(latestversion, updateitem);
				updateMore.ClickMore += new UpdateMore.ClickEventHandler(this.HandleClickMore);
				updateMore.StartPosition = FormStartPosition.Manual;
				System.Drawing.Point location3 = base.Parent.Parent.Location;
				updateMore.Location = new System.Drawing.Point(location3.X + (base.Parent.Parent.Width - updateMore.Width) / 2, location3.Y + (base.Parent.Parent.Height - updateMore.Height) / 2);
				updateMore.Show();
			}
			if (result < 0)
			{
				if (this.FormTishi != null)
				{
					try
					{
						this.FormTishi.Close();
						this.FormTishi = null;
					}
					catch
					{
					}
				}
				this.FormTishi = new TiShikuag();
				this.FormTishi.Size = new System.Drawing.Size(214, 34);
				this.FormTishi.SetTitle("当前已经是最新版本");
				this.FormTishi.StartPosition = FormStartPosition.Manual;
				System.Drawing.Point location4 = new System.Drawing.Point((base.Width - this.FormTishi.Width) / 2, base.Height - this.FormTishi.Height - 5);
				this.FormTishi.Location = base.PointToScreen(location4);
				this.FormTishi.Show();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.panelfunction = new System.Windows.Forms.Panel();
			this.labelfunction = new System.Windows.Forms.Label();
			this.panelback = new System.Windows.Forms.Panel();
			this.labelback = new System.Windows.Forms.Label();
			this.panelversion = new System.Windows.Forms.Panel();
			this.labelversion = new System.Windows.Forms.Label();
			this.panelhelp = new System.Windows.Forms.Panel();
			this.labelhelp = new System.Windows.Forms.Label();
			this.panelmobile = new System.Windows.Forms.Panel();
			this.labelmobile = new System.Windows.Forms.Label();
			this.pictureBoxclose = new System.Windows.Forms.PictureBox();
			this.label6 = new System.Windows.Forms.Label();
			this.panelupdate = new System.Windows.Forms.Panel();
			this.labelupdate = new System.Windows.Forms.Label();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.panelfunction.SuspendLayout();
			this.panelback.SuspendLayout();
			this.panelversion.SuspendLayout();
			this.panelhelp.SuspendLayout();
			this.panelmobile.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.pictureBoxclose).BeginInit();
			this.panelupdate.SuspendLayout();
			base.SuspendLayout();
			this.label1.Font = new System.Drawing.Font("微软雅黑", 10f);
			this.label1.Location = new System.Drawing.Point(46, 53);
			this.label1.Margin = new System.Windows.Forms.Padding(0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(106, 20);
			this.label1.TabIndex = 0;
			this.label1.Text = "版本信息";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.label2.Font = new System.Drawing.Font("微软雅黑", 10f);
			this.label2.Location = new System.Drawing.Point(46, 101);
			this.label2.Margin = new System.Windows.Forms.Padding(0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(106, 20);
			this.label2.TabIndex = 0;
			this.label2.Text = "功能介绍";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.label3.Font = new System.Drawing.Font("微软雅黑", 10f);
			this.label3.Location = new System.Drawing.Point(46, 149);
			this.label3.Margin = new System.Windows.Forms.Padding(0);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(106, 20);
			this.label3.TabIndex = 0;
			this.label3.Text = "意见反馈";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.label4.Font = new System.Drawing.Font("微软雅黑", 10f);
			this.label4.Location = new System.Drawing.Point(46, 197);
			this.label4.Margin = new System.Windows.Forms.Padding(0);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(106, 20);
			this.label4.TabIndex = 0;
			this.label4.Text = "电子人帮助";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.label5.Font = new System.Drawing.Font("微软雅黑", 10f);
			this.label5.Location = new System.Drawing.Point(46, 245);
			this.label5.Margin = new System.Windows.Forms.Padding(0);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(106, 20);
			this.label5.TabIndex = 0;
			this.label5.Text = "下载手机版";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.panelfunction.BackgroundImage = solnotra.Properties.Resources.geng_duo_an_niu_1;
			this.panelfunction.Controls.Add(this.labelfunction);
			this.panelfunction.Location = new System.Drawing.Point(166, 96);
			this.panelfunction.Name = "panelfunction";
			this.panelfunction.Size = new System.Drawing.Size(167, 24);
			this.panelfunction.TabIndex = 39;
			this.labelfunction.BackColor = System.Drawing.Color.Transparent;
			this.labelfunction.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelfunction.Font = new System.Drawing.Font("微软雅黑", 10f);
			this.labelfunction.ForeColor = System.Drawing.Color.White;
			this.labelfunction.Location = new System.Drawing.Point(0, 0);
			this.labelfunction.Margin = new System.Windows.Forms.Padding(0);
			this.labelfunction.Name = "labelfunction";
			this.labelfunction.Size = new System.Drawing.Size(167, 24);
			this.labelfunction.TabIndex = 0;
			this.labelfunction.Text = "查看介绍";
			this.labelfunction.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.labelfunction.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelcleardevice_MouseDown);
			this.labelfunction.MouseEnter += new System.EventHandler(this.labelcleardevice_MouseEnter);
			this.labelfunction.MouseLeave += new System.EventHandler(this.labelcleardevice_MouseLeave);
			this.labelfunction.MouseUp += new System.Windows.Forms.MouseEventHandler(this.labelcleardevice_MouseUp);
			this.panelback.BackgroundImage = solnotra.Properties.Resources.geng_duo_an_niu_1;
			this.panelback.Controls.Add(this.labelback);
			this.panelback.Location = new System.Drawing.Point(166, 144);
			this.panelback.Name = "panelback";
			this.panelback.Size = new System.Drawing.Size(167, 24);
			this.panelback.TabIndex = 40;
			this.labelback.BackColor = System.Drawing.Color.Transparent;
			this.labelback.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelback.Font = new System.Drawing.Font("微软雅黑", 10f);
			this.labelback.ForeColor = System.Drawing.Color.White;
			this.labelback.Location = new System.Drawing.Point(0, 0);
			this.labelback.Margin = new System.Windows.Forms.Padding(0);
			this.labelback.Name = "labelback";
			this.labelback.Size = new System.Drawing.Size(167, 24);
			this.labelback.TabIndex = 0;
			this.labelback.Text = "提交意见";
			this.labelback.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.labelback.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelcleardevice_MouseDown);
			this.labelback.MouseEnter += new System.EventHandler(this.labelcleardevice_MouseEnter);
			this.labelback.MouseLeave += new System.EventHandler(this.labelcleardevice_MouseLeave);
			this.labelback.MouseUp += new System.Windows.Forms.MouseEventHandler(this.labelcleardevice_MouseUp);
			this.panelversion.BackgroundImage = solnotra.Properties.Resources.geng_duo_an_niu_1;
			this.panelversion.Controls.Add(this.labelversion);
			this.panelversion.Location = new System.Drawing.Point(166, 48);
			this.panelversion.Name = "panelversion";
			this.panelversion.Size = new System.Drawing.Size(167, 24);
			this.panelversion.TabIndex = 41;
			this.labelversion.BackColor = System.Drawing.Color.Transparent;
			this.labelversion.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelversion.Font = new System.Drawing.Font("微软雅黑", 10f);
			this.labelversion.ForeColor = System.Drawing.Color.White;
			this.labelversion.Location = new System.Drawing.Point(0, 0);
			this.labelversion.Margin = new System.Windows.Forms.Padding(0);
			this.labelversion.Name = "labelversion";
			this.labelversion.Size = new System.Drawing.Size(167, 24);
			this.labelversion.TabIndex = 0;
			this.labelversion.Text = "检查更新";
			this.labelversion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.labelversion.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelcleardevice_MouseDown);
			this.labelversion.MouseEnter += new System.EventHandler(this.labelcleardevice_MouseEnter);
			this.labelversion.MouseLeave += new System.EventHandler(this.labelcleardevice_MouseLeave);
			this.labelversion.MouseUp += new System.Windows.Forms.MouseEventHandler(this.labelcleardevice_MouseUp);
			this.panelhelp.BackgroundImage = solnotra.Properties.Resources.geng_duo_an_niu_1;
			this.panelhelp.Controls.Add(this.labelhelp);
			this.panelhelp.Location = new System.Drawing.Point(166, 192);
			this.panelhelp.Name = "panelhelp";
			this.panelhelp.Size = new System.Drawing.Size(167, 24);
			this.panelhelp.TabIndex = 41;
			this.labelhelp.BackColor = System.Drawing.Color.Transparent;
			this.labelhelp.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelhelp.Font = new System.Drawing.Font("微软雅黑", 10f);
			this.labelhelp.ForeColor = System.Drawing.Color.White;
			this.labelhelp.Location = new System.Drawing.Point(0, 0);
			this.labelhelp.Margin = new System.Windows.Forms.Padding(0);
			this.labelhelp.Name = "labelhelp";
			this.labelhelp.Size = new System.Drawing.Size(167, 24);
			this.labelhelp.TabIndex = 0;
			this.labelhelp.Text = "查看帮助";
			this.labelhelp.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.labelhelp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelcleardevice_MouseDown);
			this.labelhelp.MouseEnter += new System.EventHandler(this.labelcleardevice_MouseEnter);
			this.labelhelp.MouseLeave += new System.EventHandler(this.labelcleardevice_MouseLeave);
			this.labelhelp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.labelcleardevice_MouseUp);
			this.panelmobile.BackgroundImage = solnotra.Properties.Resources.geng_duo_an_niu_1;
			this.panelmobile.Controls.Add(this.labelmobile);
			this.panelmobile.Location = new System.Drawing.Point(166, 240);
			this.panelmobile.Name = "panelmobile";
			this.panelmobile.Size = new System.Drawing.Size(167, 24);
			this.panelmobile.TabIndex = 39;
			this.labelmobile.BackColor = System.Drawing.Color.Transparent;
			this.labelmobile.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelmobile.Font = new System.Drawing.Font("微软雅黑", 10f);
			this.labelmobile.ForeColor = System.Drawing.Color.White;
			this.labelmobile.Location = new System.Drawing.Point(0, 0);
			this.labelmobile.Margin = new System.Windows.Forms.Padding(0);
			this.labelmobile.Name = "labelmobile";
			this.labelmobile.Size = new System.Drawing.Size(167, 24);
			this.labelmobile.TabIndex = 0;
			this.labelmobile.Text = "进入下载";
			this.labelmobile.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.labelmobile.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelcleardevice_MouseDown);
			this.labelmobile.MouseEnter += new System.EventHandler(this.labelcleardevice_MouseEnter);
			this.labelmobile.MouseLeave += new System.EventHandler(this.labelcleardevice_MouseLeave);
			this.labelmobile.MouseUp += new System.Windows.Forms.MouseEventHandler(this.labelcleardevice_MouseUp);
			this.pictureBoxclose.Image = solnotra.Properties.Resources.guan_bi_4;
			this.pictureBoxclose.Location = new System.Drawing.Point(430, 0);
			this.pictureBoxclose.Margin = new System.Windows.Forms.Padding(0);
			this.pictureBoxclose.Name = "pictureBoxclose";
			this.pictureBoxclose.Size = new System.Drawing.Size(30, 30);
			this.pictureBoxclose.TabIndex = 42;
			this.pictureBoxclose.TabStop = false;
			this.pictureBoxclose.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxclose_MouseDown);
			this.pictureBoxclose.MouseEnter += new System.EventHandler(this.pictureBoxclose_MouseEnter);
			this.pictureBoxclose.MouseLeave += new System.EventHandler(this.pictureBoxclose_MouseLeave);
			this.pictureBoxclose.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxclose_MouseUp);
			this.label6.Font = new System.Drawing.Font("微软雅黑", 10f);
			this.label6.Location = new System.Drawing.Point(46, 293);
			this.label6.Margin = new System.Windows.Forms.Padding(0);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(106, 20);
			this.label6.TabIndex = 0;
			this.label6.Text = "更新驱动程序";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.panelupdate.BackgroundImage = solnotra.Properties.Resources.geng_duo_an_niu_1;
			this.panelupdate.Controls.Add(this.labelupdate);
			this.panelupdate.Location = new System.Drawing.Point(166, 288);
			this.panelupdate.Name = "panelupdate";
			this.panelupdate.Size = new System.Drawing.Size(167, 24);
			this.panelupdate.TabIndex = 43;
			this.panelupdate.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelcleardevice_MouseDown);
			this.panelupdate.MouseEnter += new System.EventHandler(this.labelcleardevice_MouseEnter);
			this.panelupdate.MouseLeave += new System.EventHandler(this.labelcleardevice_MouseLeave);
			this.panelupdate.MouseUp += new System.Windows.Forms.MouseEventHandler(this.labelcleardevice_MouseUp);
			this.labelupdate.BackColor = System.Drawing.Color.Transparent;
			this.labelupdate.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelupdate.Font = new System.Drawing.Font("微软雅黑", 10f);
			this.labelupdate.ForeColor = System.Drawing.Color.White;
			this.labelupdate.Location = new System.Drawing.Point(0, 0);
			this.labelupdate.Name = "labelupdate";
			this.labelupdate.Size = new System.Drawing.Size(167, 24);
			this.labelupdate.TabIndex = 0;
			this.labelupdate.Text = "更  新";
			this.labelupdate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.labelupdate.MouseDown += new System.Windows.Forms.MouseEventHandler(this.labelcleardevice_MouseDown);
			this.labelupdate.MouseEnter += new System.EventHandler(this.labelcleardevice_MouseEnter);
			this.labelupdate.MouseLeave += new System.EventHandler(this.labelcleardevice_MouseLeave);
			this.labelupdate.MouseUp += new System.Windows.Forms.MouseEventHandler(this.labelcleardevice_MouseUp);
			this.timer1.Interval = 2000;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			base.Controls.Add(this.panelupdate);
			base.Controls.Add(this.pictureBoxclose);
			base.Controls.Add(this.panelmobile);
			base.Controls.Add(this.panelfunction);
			base.Controls.Add(this.panelhelp);
			base.Controls.Add(this.panelback);
			base.Controls.Add(this.panelversion);
			base.Controls.Add(this.label4);
			base.Controls.Add(this.label6);
			base.Controls.Add(this.label5);
			base.Controls.Add(this.label3);
			base.Controls.Add(this.label2);
			base.Controls.Add(this.label1);
			base.Name = "About";
			base.Size = new System.Drawing.Size(468, 358);
			base.Load += new System.EventHandler(this.About_Load);
			this.panelfunction.ResumeLayout(false);
			this.panelback.ResumeLayout(false);
			this.panelversion.ResumeLayout(false);
			this.panelhelp.ResumeLayout(false);
			this.panelmobile.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.pictureBoxclose).EndInit();
			this.panelupdate.ResumeLayout(false);
			base.ResumeLayout(false);
		}
	}
}
