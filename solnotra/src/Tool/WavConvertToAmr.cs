/*
 * Runs ffmpeg.exe from applicationPath to convert an audio file into mono 8000 Hz AMR at 12.2k,
 * overwriting the target because of -y. Returns what ffmpegHelper.ExcuteProcess reports and
 * ignores its output.
 */
using System.IO;

namespace solnotra.Tool
{
    /// <summary>
    /// 录音文件(wav)转为amr：用程序目录下的ffmpeg.exe转换为8000Hz单声道的amr文件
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
