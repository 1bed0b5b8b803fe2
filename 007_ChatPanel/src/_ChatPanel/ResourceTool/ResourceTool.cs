using System.Windows.Forms;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using Newtonsoft.Json;
using _ChatPanel.Chatpanel11;
using Newtonsoft.Json.Linq;

namespace _ChatPanel.ResourceTool
{
    /// <summary>
    /// Uploads and downloads each have running, success, failure, stop and continue states; Zip,
    /// ZipFinished, Unzip and StopZip track packing.
    /// </summary>
    public enum TransferState
    {
        Init,
        Uploading,
        Downloading,
        UploadSuccess,
        DownloadSuccess,
        UploadFailed,
        DownloadFailed,
        Zip,
        ZipFinished,
        Unzip,
        StopUploading,
        StopZip,
        StopDownloading,
        ContinueUpload,
        ContinueDownload,
        FileExpiry,
        Unknown = Init,
        NonDownload = Init
    }
    public enum FileType
    {
        wjj,
        pic,
        zer,
        Audio,
        video,
        text,
        word,
        excel,
        ppt,
        pdf,
        wz
    }
}
