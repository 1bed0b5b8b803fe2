/*
 * Loads an image through Func.ReadImageFile, re-encodes it as JPEG at the quality given by flag,
 * and writes it to outPath with ".jpg" appended. The written path is reported through outFileName.
 * Any failure is logged when Func.LogErrorWrite is on and becomes a false result.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace solnotra.Tool
{
    /// <summary>
    /// 图片压缩：把图片按给定的JPEG质量(0-100)另存为 目标路径+".jpg"，并通过outFileName返回实际保存的文件名
    /// </summary>
    public class ImageCompressTool
    {
        public bool ImageCompress(string sFile, long flag, string outPath, ref string outFileName)
        {
            try
            {
                using (Image img = Func.ReadImageFile(sFile))
                {
                    // Picks the built-in JPEG encoder by matching its format GUID.
                    ImageCodecInfo jpeg = ImageCodecInfo.GetImageEncoders().FirstOrDefault(item => item.FormatID == ImageFormat.Jpeg.Guid);
                    EncoderParameters para = new EncoderParameters(1);
                    // Quality is passed as a long, so the long overload of EncoderParameter is
                    // used; for example, flag 75 asks for quality 75 on the 0-100 scale.
                    para.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, flag);
                    string target = outPath + ".jpg";
                    // An existing file at the target path is removed first, so the save writes a
                    // fresh file.
                    if (File.Exists(target))
                    {
                        File.Delete(target);
                    }
                    img.Save(target, jpeg, para);
                    // outFileName is assigned only after Save returns, so on failure the caller's
                    // value is left unchanged.
                    outFileName = target;
                }
                return true;
            }
            catch (Exception ex)
            {
                if (Func.LogErrorWrite)
                {
                    Log.ErrorWrite(DateTime.Now.ToString("HH:mm:ss") + "   ImageCompress:" + ex.Message);
                }
                return false;
            }
        }
    }
}
