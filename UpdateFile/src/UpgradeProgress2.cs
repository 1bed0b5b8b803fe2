/*
 * Upgrade dialog that copies an update folder into the install directory. The constructor parses
 * the comma-separated arguments, kills matching running processes and reads the update
 * configuration XML, returning version, items and startup path through ref parameters. On Load it
 * lists and sizes every file under the update folder, widens the install folder's access rules,
 * then starts a worker thread. That thread copies each file in chunks, one level up with the
 * update folder's name removed, updating label and bar through Invoke. Success sets DialogResult
 * to OK; a failed copy reveals the cancel button.
 */
using CCWin;
using System;
using System.IO;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Security.AccessControl;
using System.Xml;

namespace UpdateFile
{
    public partial class UpgradeProgress2 : SkinMain
    {
        Thread thdAddFile;//复制文件线程处理
        public delegate void AddFile();
        FileStream FormerOpen;//要被复制的文件
        FileStream ToFileOpen;//要复制到的文件 
        /// <summary>
        /// Chunk size in bytes for CopyFile; files no larger than this are copied with a single
        /// read.
        /// </summary>
        private int SectSize = 1024;
        /// <summary>
        /// Update folder name cut at its first dot; SetAddFile finds it in each source path to
        /// build the destination.
        /// </summary>
        private string FileName = "";
        /// <summary>
        /// Full path of the update folder; GetAllFile scans it on Load.
        /// </summary>
        string RawNewFilePath = "";
        /// <summary>
        /// Install directory, taken from the directory part of arg[3].
        /// </summary>
        string FianlPath = "";
        /// <summary>
        /// Expected fields: arg[0] the configuration file name, arg[1] a state value, arg[2] the
        /// update folder name, and arg[3] a path whose directory is the install directory. With
        /// fewer than four fields nothing is set and the ref values stay unchanged.
        /// </summary>
        public UpgradeProgress2(string args, ref string[] subitem, ref string version, ref string StartUp)
        {
            InitializeComponent();
            SetUIFont();
            panel1.Visible = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            string[] arg = args.Split(',');
            if (arg != null && arg.Length >= 4)
            {
                //1.拿到新更新文件的文件名
                string finalPath = Path.GetDirectoryName(arg[3]);
                string updatefilename = "";
                string newfilename = "";
                if (!string.IsNullOrEmpty(args))
                {
                    updatefilename = arg[0];
                    string state = arg[1];
                    newfilename = arg[2];
                    // Example: 'Pkg.v2.zip' splits into 'Pkg', 'v2' and 'zip', and only 'Pkg' is
                    // kept.
                    if (newfilename.Contains("."))
                    {
                        string[] ss = newfilename.Split('.');
                        newfilename = ss[0];
                        FileName = ss[0];
                    }
                }
                //2.关闭程序
                try
                {
                    // The process list is fetched again for each name pattern. A single catch
                    // covers all four loops, so a Kill that throws skips every remaining kill.
                    foreach (Process pro in Process.GetProcesses())
                    {
                        if (pro.ProcessName.ToUpper().Contains("CEFSHARP.BROWSERSUBPROCESS"))
                        {
                            pro.Kill();
                        }
                    }
                    foreach (Process pro in Process.GetProcesses())
                    {
                        if (pro.ProcessName.ToUpper() == "CUSTOMCHROME")
                        {
                            pro.Kill();
                        }
                    }
                    foreach (Process pro in Process.GetProcesses())
                    {
                        if (pro.ProcessName.ToUpper() == "OPENMAP")
                        {
                            pro.Kill();
                        }
                    }
                    foreach (Process pro in Process.GetProcesses())
                    {
                        if (pro.ProcessName.ToUpper().Contains("SOLNOTRA"))
                        {
                            pro.Kill();
                        }
                    }
                }
                catch { }
                // The configuration file and the update folder are both looked up inside the
                // install directory.
                string ConfigPath = Path.Combine(finalPath, updatefilename);
                RawNewFilePath = Path.Combine(finalPath, newfilename);
                FianlPath = finalPath;
                GetUpdatePara(ConfigPath, ref subitem, ref version, ref StartUp);
                // StartUp from the XML is relative to the install directory; if it came back
                // empty, the result is the install directory itself.
                StartUp = Path.Combine(finalPath, StartUp);
            }
        }
        /// <summary>
        /// 设置界面字体
        /// </summary>
        private void SetUIFont()
        {
            // Turns off automatic scaling so the pixel-sized fonts below keep their exact size.
            this.AutoScaleMode = AutoScaleMode.None;
            this.labeltitle.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((Byte)(134)));
            this.labelcancel.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((Byte)(134)));
            this.labelvalue.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel, ((Byte)(134)));
        }
        /// <summary>
        /// Adds inheritable ReadAndExecute allow rules for Everyone and Users, applying to
        /// subfolders and files. Any failure, such as lacking rights to change the ACL, is ignored.
        /// </summary>
        private static void AddSecurityControll2Folder(string dirPath)
        {
            try
            {
                DirectoryInfo dInfo = new DirectoryInfo(dirPath);

                DirectorySecurity dSecurity = dInfo.GetAccessControl(AccessControlSections.All);

                InheritanceFlags iFlags = InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit;

                FileSystemAccessRule everyoneFileSystemAccessRule = new FileSystemAccessRule("Everyone", FileSystemRights.ReadAndExecute, iFlags, PropagationFlags.None, AccessControlType.Allow);

                FileSystemAccessRule everyData = new FileSystemAccessRule("Users", FileSystemRights.ReadAndExecute, iFlags, PropagationFlags.None, AccessControlType.Allow);

                bool isModified = false;

                dSecurity.ModifyAccessRule(AccessControlModification.Add, everyoneFileSystemAccessRule, out isModified);
                dSecurity.ModifyAccessRule(AccessControlModification.Add, everyData, out isModified);

                dInfo.SetAccessControl(dSecurity);
            }
            catch { }
        }
        /// <summary>
        /// The file list and TotalSize must be complete before the worker starts, because every
        /// progress value divides by TotalSize.
        /// </summary>
        private void DownloadProgress2_Load(object sender, EventArgs e)
        {
            this.labeltitle.ForeColor = System.Drawing.Color.FromArgb(Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16), Convert.ToInt32("aa", 16));
            this.labelvalue.ForeColor = System.Drawing.Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            this.labelcancel.ForeColor = System.Drawing.Color.FromArgb(Convert.ToInt32("1e", 16), Convert.ToInt32("c9", 16), Convert.ToInt32("d5", 16));
            // Centers the percentage label horizontally on the form.
            labelvalue.Location = new Point((this.Width - labelvalue.Width) / 2, 109);
            GetAllFile(RawNewFilePath, ref TotalSize, ref AllFile);
            AddSecurityControll2Folder(FianlPath);
            thdAddFile = new Thread(new ThreadStart(SetAddFile));
            havecopysize = 0;
            thdAddFile.Start();
        }

        /// <summary>
        /// The hover, leave and press handlers only swap the cancel panel's background image; the
        /// action happens on MouseUp.
        /// </summary>
        private void label2_MouseEnter(object sender, EventArgs e)
        {
            panel1.BackgroundImage = Properties.Resources.xian_kuang_an_niu_2;
        }

        private void labelcancel_MouseLeave(object sender, EventArgs e)
        {
            panel1.BackgroundImage = Properties.Resources.xian_kuang_an_niu_1;
        }
        private void labelcancel_MouseDown(object sender, MouseEventArgs e)
        {
            panel1.BackgroundImage = Properties.Resources.xian_kuang_an_niu_3;
        }

        /// <summary>
        /// 复制文件
        /// </summary>
        /// <param name="FormerFile">待复制的原文件完整路径</param>
        /// <param name="toFile">复制到的新文件的完整路径</param>
        /// <param name="SectSize">每次复制的字节数</param>
        public void CopyFile(string FormerFile, string toFile, int SectSize, CustomProgressBar progressBar1)
        {
            // A failed delete of an existing target is ignored, and the target is then opened with
            // OpenOrCreate.
            try
            {
                if (File.Exists(toFile))//目标文件已经存在，需要先删除
                {
                    try
                    {
                        File.Delete(toFile);
                    }
                    catch
                    { }
                }

                FormerOpen = new FileStream(FormerFile, FileMode.Open, FileAccess.Read);
                ToFileOpen = new FileStream(toFile, FileMode.OpenOrCreate, FileAccess.Write);
                int NumOfRead = Convert.ToInt32(Math.Ceiling(FormerOpen.Length * 1.0 / SectSize));
                // Files larger than SectSize take the chunk loop; smaller ones are read whole in
                // the else branch.
                if (SectSize < FormerOpen.Length)
                {
                    int hasread;
                    byte[] FileByte = new byte[SectSize];//将待复制文件读入内存中进行复制         
                    int readn = 0;//读取总字节数
                    // Runs while at least one full chunk remains. Example with SectSize 1024 and a
                    // 2500-byte file: chunks are read at readn 0 and 1024, readn ends at 2048, and
                    // the tail below copies 452 bytes.
                    while (readn <= FormerOpen.Length - SectSize)
                    {
                        hasread = FormerOpen.Read(FileByte, 0, SectSize);//返回实际读取
                        // No Flush of the read stream between reads: under Mono it drops the read-ahead
                        // buffer without moving back, and the next Read skips data.
                        ToFileOpen.Write(FileByte, 0, SectSize);
                        ToFileOpen.Flush();//清用来写入的流缓存区的数据
                        //设置指针的位置，当原文件读还没有读完成时，待完成的文件指针应该与原文件指针一致
                        ToFileOpen.Position = FormerOpen.Position;

                        // havecopysize accumulates across all files, so value is overall progress;
                        // for example, 3072 of 10240 total bytes shows 30.0%.
                        readn = readn + hasread;
                        havecopysize += hasread;
                        double value = (havecopysize * 1.0)/ TotalSize;
                        // CopyFile runs on the worker thread, so label updates go through Invoke,
                        // which waits until the UI thread has applied them.
                        if (this.InvokeRequired)
                        {
                            this.Invoke(new EventHandler((e, l) =>
                            {
                                this.labelvalue.Text = (value*100).ToString("F1")+"%";
                                this.customProgressBar1.SetProgressValue(value);
                            }));
                        }
                        else
                        {
                            this.labelvalue.Text = (value * 100).ToString("F1") + "%";
                            this.customProgressBar1.SetProgressValue(value);
                        }                        
                    }

                    // The tail is shorter than SectSize and is zero when the length is an exact
                    // multiple; for example, 2048 bytes with SectSize 1024 leaves 0.
                    int lastSize = (int)FormerOpen.Length - readn;
                    hasread = FormerOpen.Read(FileByte, 0, lastSize);//返回实际读取字节数，且最后一段可能不够SectSize字节
                    FormerOpen.Flush();
                    ToFileOpen.Write(FileByte, 0, lastSize);
                    ToFileOpen.Flush();
                }
                else
                {
                    // Here the length is at most SectSize, so the int casts cannot overflow.
                    long byteform = FormerOpen.Length;
                    byte[] bidyteform = new byte[byteform];
                    FormerOpen.Read(bidyteform, 0, (int)FormerOpen.Length);
                    FormerOpen.Flush();
                    ToFileOpen.Write(bidyteform, 0, (int)FormerOpen.Length); ToFileOpen.Flush();
                    // Small files still count toward overall progress.
                    havecopysize += byteform;
                    double value = (havecopysize * 1.0) / TotalSize;
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new EventHandler((e, l) =>
                        {
                            this.labelvalue.Text = (value * 100).ToString("F1") + "%";
                            this.customProgressBar1.SetProgressValue(value);
                        }));
                    }
                    else
                    {
                        this.labelvalue.Text = (value * 100).ToString("F1") + "%";
                        this.customProgressBar1.SetProgressValue(value);
                    }                    
                }
                FormerOpen.Close();
                ToFileOpen.Close();
            }
            catch
            {
                // Rethrows so that SetAddFile's catch stops the whole run and shows the cancel
                // button.
                throw;
            }
        }
        private void btnExit_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }
        private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        #region 复制操作
        /// <summary>
        /// Runs on the worker thread. The destination drops the last occurrence of FileName from
        /// the parent path: with FileName 'Pkg', 'C:\App\Pkg\a.dll' goes to 'C:\App\a.dll', and
        /// 'C:\App\Pkg\bin\a.dll' lands under C:\App with 'bin' kept. If the name does not occur,
        /// index is -1, Substring throws, and the run ends in the catch.
        /// </summary>
        public void SetAddFile()
        {
            try
            {
                for (int i = 0; i < AllFile.Count; i++)
                {
                    string file = AllFile[i];
                    string fileparentcontainer = Path.GetDirectoryName(file);
                    int index = fileparentcontainer.LastIndexOf(FileName);
                    string pathbeforfilename = file.Substring(0, index);
                    int start = index + FileName.Length + 1;
                    if (start < fileparentcontainer.Length)
                    {
                        string otherpath = fileparentcontainer.Substring(start, fileparentcontainer.Length - start);
                        pathbeforfilename = pathbeforfilename + @"\" + otherpath;
                    }
                    // Recreates subfolders of the update folder in the destination before copying
                    // into them.
                    if (!Directory.Exists(pathbeforfilename))
                    {
                        Directory.CreateDirectory(pathbeforfilename);
                    }
                    string fileFullName = Path.Combine(pathbeforfilename, Path.GetFileName(file));
                    try
                    {
                        CopyFile(file, fileFullName, SectSize, customProgressBar1);
                    }
                    catch
                    {
                        throw;
                    }
                }
                // SetProgressValue does its own thread marshalling, so it may be called directly
                // from this thread.
                this.customProgressBar1.SetProgressValue(1);
                if (this.InvokeRequired)
                {
                    this.Invoke(new EventHandler((e, l) =>
                    {
                        labelvalue.Text = "100%";
                        this.customProgressBar1.SetProgressValue(1);
                        // Setting DialogResult on the modal form closes it and returns to
                        // Program.Main, which then starts StartForm.
                        this.DialogResult = DialogResult.OK;
                    }));
                }
                else
                {
                    labelvalue.Text = "100%";
                    this.customProgressBar1.SetProgressValue(1);
                    this.DialogResult = DialogResult.OK;
                }
            }
            catch
            {
                // A file that could not be copied stops the update short of 100%; the cancel button
                // is shown so the user can leave.
                this.Invoke(new EventHandler((e, l) => { panel1.Visible = true; }));
            }
        }

        /// <summary>
        /// Sum of the sizes of all files found by GetAllFile and the divisor for progress. It stays
        /// 0 when the folder is empty or missing, and then there are no files to copy.
        /// </summary>
        private long TotalSize = 0;
        List<string> AllFile = new List<string>();//文件集合
        /// <summary>
        /// Bytes copied so far across all files; reset on Load before the worker starts.
        /// </summary>
        private long havecopysize = 0;
        /// <summary>
        /// Recursively adds every file under the folder to ss and their lengths to size, clearing
        /// the folder's attributes first. Entries that are not files are treated as folders and
        /// recursed into. Any exception, such as a missing folder, silently ends that level with
        /// whatever has been gathered.
        /// </summary>
        public void GetAllFile(string file, ref long size, ref List<string> ss)
        {
            try
            {
                DirectoryInfo dirInfo = new DirectoryInfo(file);
                dirInfo.Attributes = 0;

                File.SetAttributes(file, System.IO.FileAttributes.Normal);
                if (Directory.Exists(file))
                {
                    string[] fileList = Directory.GetFileSystemEntries(file);
                    foreach (string files in fileList)
                    {
                        if (File.Exists(files))
                        {
                            size = size + new FileInfo(files).Length;
                            ss.Add(files);
                        }
                        else
                        {
                            GetAllFile(files, ref size, ref ss);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads Version, UpdateItem and StartUp from the Application/Node element and splits
        /// UpdateItem on ';'. A missing file or node throws inside the try and leaves the ref
        /// values as passed in. The null XmlResolver stops external resources from being resolved.
        /// </summary>
        public void GetUpdatePara(string path, ref string[] subitem, ref string version, ref string startup)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(path);
                XmlNode ProjectNode = xmlDoc.SelectSingleNode("Application/Node");
                version = ((XmlElement)ProjectNode).GetAttribute("Version");
                string _subitem = ((XmlElement)ProjectNode).GetAttribute("UpdateItem");
                startup = ((XmlElement)ProjectNode).GetAttribute("StartUp");
                if (!string.IsNullOrEmpty(_subitem))
                {
                    subitem = _subitem.Split(';');
                }
            }
            catch
            {
            }
        }

        #endregion

        /// <summary>
        /// The cancel label is shown only after a failed copy. With its designer text it exits the
        /// whole application; otherwise it closes the dialog with OK.
        /// </summary>
        private void labelcancel_MouseUp(object sender, MouseEventArgs e)
        {
            if (labelcancel.Text == "取    消")
            {
                Application.Exit();
            }
            else
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// The close and minimize boxes swap images for hover and pressed feedback.
        /// </summary>
        private void pictureBoxclose_MouseEnter(object sender, EventArgs e)
        {
            this.pictureBoxclose.Image = Properties.Resources.guan_bi_5;
        }
        private void pictureBoxclose_MouseLeave(object sender, EventArgs e)
        {
            this.pictureBoxclose.Image = Properties.Resources.guan_bi_4;
        }
        private void pictureBoxclose_MouseDown(object sender, MouseEventArgs e)
        {
            this.pictureBoxclose.Image = Properties.Resources.guan_bi_6;
        }
        /// <summary>
        /// Closing exits the whole application, not just the dialog.
        /// </summary>
        private void pictureBoxclose_MouseUp(object sender, MouseEventArgs e)
        {
            Application.Exit();
        }
        private void pictureBoxMin_MouseEnter(object sender, EventArgs e)
        {
            this.pictureBoxMin.Image = Properties.Resources.hei_zui_xiao_hua_2;
        }
        private void pictureBoxMin_MouseLeave(object sender, EventArgs e)
        {
            this.pictureBoxMin.Image = Properties.Resources.hei_zui_xiao_hua_1;
        }
        private void pictureBoxMin_MouseDown(object sender, MouseEventArgs e)
        {
            this.pictureBoxMin.Image = Properties.Resources.hei_zui_xiao_hua_3;
        }
        /// <summary>
        /// Minimizes the form and keeps it in the taskbar so it can be restored.
        /// </summary>
        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            this.pictureBoxMin.Image = Properties.Resources.hei_zui_xiao_hua_1;
            this.WindowState = FormWindowState.Minimized;
            this.ShowInTaskbar = true;
        }
    }
}
