using System.IO;

namespace solnotra.Tool
{
    /// <summary>
    /// 录音转AMR:调用程序目录下的ffmpeg.exe(8000Hz单声道)
    /// </summary>
    public class WavConvertToAmr
    {
        public bool ConvertToAmr(string applicationPath, string fileName, string targetFileName)
        {
            string ffmpeg = Path.Combine(applicationPath, "ffmpeg.exe");
            string arg = "-y -i \"" + fileName + "\" -ar 8000 -ab 12.2k -ac 1 \"" + targetFileName + "\"";
            return ffmpegHelper.ExcuteProcess(ffmpeg, arg, (s, e) => { });
        }
    }
}
