/*
 * Downloads one URL into a local file in byte-range pieces, so a transfer can run over several
 * calls. The constructor stores caller metadata, derives a source directory and then calls Init.
 * Init opens the target file, or creates it, and leaves the stream at its end. Each Download call
 * asks the server for the next range, appends whatever body arrives to that stream and advances
 * CurrentSize; the first call also fetches the total length through GetTotalSize. Success is
 * reported as an empty string and failure as "Failed", and Dispose closes the file stream.
 */
using System;
using System.IO;
using System.Net;

namespace solnotra.Tool
{
    /// <summary>
    /// 下载工具类。
    /// </summary>
    public class Downloader : IDisposable
    {
        #region 变量定义
        static string defaultDirectory;
        private int bufferSize = 1024;
        private string url;
        private long totalSize;
        private string filePath;
        private string directory;
        /// <summary>
        /// Number of bytes requested per parameterless Download() call; it starts at zero, so
        /// callers set it before using that overload.
        /// </summary>
        private long step;
        /// <summary>
        /// Bytes written by this instance so far; it starts at zero rather than at the existing
        /// file length, and the parameterless Download() uses it as the next range start.
        /// </summary>
        private long currentSize;
        private bool isFinished;
        private FileStream fs;
        private string msgid;
        private bool isqun;
        private string savepath = "";
        private bool isfile;
        private string filename;
        private bool directoryexit;
        private string memid = "";
        //绝对路径
        private string sourcedirectory = "";
        public static string DefaultDirectory
        {
            get { return Downloader.defaultDirectory; }
            set { Downloader.defaultDirectory = value; }
        }

        #endregion


        public string Msgid
        {
            get { return msgid; }
            set { msgid = value; }
        }

        public string SavePath
        {
            get { return savepath; }
            set { savepath = value; }
        }

        /// <summary>
        /// The metadata arguments are only stored for callers to read back; url and fullname drive
        /// the download through Init, which runs last, so sourcedirectory is set even when url is
        /// empty.
        /// </summary>
        public Downloader(string url, string fullname, bool isfile1, string memid1, string filename1, bool directoryexit1, string msgid1, bool IsQun1) 
        {
            this.isfile = isfile1;
            this.memid = memid1;
            this.filename = filename1;
            this.msgid = msgid1;
            this.isqun = IsQun1;
            this.savepath = fullname;
            this.directoryexit = directoryexit1;
            // Strips up to two extensions from the file name to name a folder beside the file,
            // then appends filename1; for fullname C:\d\a.zip.tmp and filename1 x the result is
            // C:\d\a\x.
            sourcedirectory = Path.Combine(Path.GetDirectoryName(fullname), Path.GetFileNameWithoutExtension(Path.GetFileNameWithoutExtension(fullname)), filename1);
            this.Init(url, fullname);
        }




        #region 获取属性
        /// <summary>
        /// 获取一个值，指示当前文件是否下载完成。
        /// </summary>
        public bool IsFinished
        {
            get { return isFinished; }
        }
        /// <summary>
        /// 获取要下载的文件大小（单位：字节）。
        /// </summary>
        public long TotalSize
        {
            get { return totalSize; }
        }
        /// <summary>
        /// 获取已经下载的文件大小（单位：字节）。
        /// </summary>
        public long CurrentSize
        {
            get { return currentSize; }
            set { currentSize = value; }
        }
        /// <summary>
        /// 获取当前下载进度（单位:%）。
        /// </summary>
        public float CurrentProgress
        {
            get
            {
                // Guards against division by zero before GetTotalSize has run; for example 512 of
                // 2048 bytes gives 25.
                if (totalSize != 0)
                    return (float)currentSize * 100 / (float)totalSize;
                else
                    return 0;
            }
        }
        /// <summary>
        /// 获取或设置文件下载的目录。
        /// </summary>
        public string Directory
        {
            get { return directory; }
            set { directory = value; }
        }
        /// <summary>
        /// 获取文件的下载路径
        /// </summary>
        public string FilePath
        {
            get { return this.filePath; }
        }
        /// <summary>
        /// 获取或设置每次下载的字节数。
        /// </summary>
        public long Step
        {
            get { return step; }
            set { step = value; }
        }
        /// <summary>
        /// 获取或设置缓冲区大小（单位：字节）。
        /// </summary>
        public int BufferSize
        {
            get { return bufferSize; }
            set
            {
                // Non-positive values are ignored and the previous size is kept.
                if (value > 0)
                    bufferSize = value;
            }
        }

        private byte[] Buffer
        {
            get
            {
                // Each access allocates a fresh array, falling back to 1024 bytes if the size is
                // not positive.
                if (bufferSize <= 0)
                    bufferSize = 1024;
                return new byte[bufferSize];
            }
        }
        #endregion

        /// <summary>
        /// 初始化Downloader。
        /// </summary>
        /// <param name="url">要下载的文件的Url。</param>
        /// <param name="fullName">要存储的文件路径。</param>
        private void Init(string url, String fullName)
        {
            // With an empty url nothing is opened and fs stays null; later Download calls then
            // fail inside their try block and return "Failed", and Dispose does nothing.
            if (String.IsNullOrEmpty(url))
                return;
            this.url = url;
            this.directory = Path.GetDirectoryName(fullName);
            this.filePath = fullName;
            if (File.Exists(fullName))
            {
                this.fs = new FileStream(fullName, FileMode.OpenOrCreate,  FileAccess.ReadWrite, FileShare.ReadWrite);
                long p = this.fs.Length;
                // A newly opened stream sits at position 0, so seeking by Length from the current
                // position moves to the end and later writes append to the existing content.
                fs.Seek(p, SeekOrigin.Current);
            }
            else
            {
                fs = new FileStream(fullName, FileMode.Create,  FileAccess.ReadWrite,FileShare.ReadWrite);
            }
        }

        public bool IsQun
        {
            get { return isqun; }
            set { isqun = value; }
        }
        public string Memid
        {
            get { return memid; }
            set { memid = value; }
        }

        public bool IsFile
        {
            get { return isfile; }
            set { isfile = value; }
        }
        public string FileName
        {
            get { return filename; }
            set { filename = value; }
        }

        public bool DirectoryExit
        {
            get { return directoryexit; }
            set { directoryexit = value; }
        }
        public string Sourcedirectory
        {
            get { return sourcedirectory; }
            set { sourcedirectory = value; }
        }
        #region 下载
        /// <summary>
        /// 直接下载，依据指定的起止位置。
        /// </summary>
        /// <returns>返回最终的下载位置。</returns>
        public String Download()
        {
            // Builds the inclusive range that starts at CurrentSize and spans Step bytes, clamped
            // to the last byte once the total is known; with CurrentSize 1024, Step 1024 and
            // TotalSize 1500 the range is 1024 to 1499.
            long from = currentSize;
            if (from < 0)
                from = 0;
            long to = currentSize + step - 1;
            if (to >= totalSize && totalSize > 0)
                to = totalSize - 1;
            return Download(from, to);
        }

        /// <summary>
        /// 下载指定的字节。
        /// </summary>
        /// <param name="from">开始的字节位置。</param>
        /// <param name="to">结束的字节位置。</param>
        /// <returns>返回最终的下载位置。</returns>
        public String Download(long from, long to)
        {
            try
            {
                // The total length is fetched on the first call only, and a non-empty message from
                // GetTotalSize is passed back unchanged.
                if (totalSize == 0)
                {
                    String msg = GetTotalSize();
                    if (!String.IsNullOrEmpty(msg))
                        return msg;
                }
                // Once the start or the written count reaches the total, the download is marked
                // finished without another request.
                if (from >= totalSize || currentSize >= totalSize)
                {
                    isFinished = true;
                    return "";
                }

                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                //设置超时时间
                request.Timeout = 3000;
                // Adds a Range header for the inclusive byte span from..to.
                request.AddRange("bytes", from, to);
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();

                if (response != null)
                {
                    byte[] datas = Buffer;
                    using (Stream stream = response.GetResponseStream())
                    {

                        int writeLenth = 0;
                        // Reads until the response body is exhausted, appending each chunk to the
                        // file and flushing after every chunk.
                        int i = stream.Read(datas, 0, datas.Length);
                        while (i > 0)
                        {
                            this.fs.Write(datas, 0, i);
                            writeLenth = writeLenth + i;
                            i = stream.Read(datas, 0, datas.Length);
                            fs.Flush();
                        }
                        // currentSize advances by the bytes actually received, not by the
                        // requested span. A response without Content-Range means the server
                        // ignored the range and sent the whole body, so the download is then
                        // treated as finished.
                        currentSize = currentSize + writeLenth;
                        //标识剩余字节
                        if (response.Headers["Content-Range"] == null)
                            isFinished = true;

                    }
                    return "";
                }
                else
                    return "Failed";
            }
            catch
            {
                // Any exception, including a timeout or a failed size query, is reduced to
                // "Failed" with no detail.
                return "Failed";
            }

        }

        /// <summary>
        /// 获取文件总大小。
        /// </summary>
        /// <returns></returns>
        public string GetTotalSize()
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            //设置超时时间
            request.Timeout = 2000;
            WebResponse response = request.GetResponse();
            if (response == null)
                return "Failed";
            // ContentLength is -1 when the server sends no length; totalSize then becomes -1, and
            // the range check that follows in Download marks the download finished.
            totalSize = response.ContentLength;
            response.Close();
            return "";
        }
        #endregion

        #region 释放资源
        /// <summary>
        /// 执行与释放或重置非托管资源相关的应用程序定义的任务。
        /// </summary>
        public void Dispose()
        {
            // Closes the file only if Init opened one; the stream stays open across every Download
            // call until this runs.
            if (fs != null)
                fs.Close();
        }



        #endregion
    }
}
