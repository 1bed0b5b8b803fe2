using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace solnotra.Tool
{
    /// <summary>
    /// 图片压缩:按给定质量另存为JPEG
    /// </summary>
    public class ImageCompressTool
    {
        /// <summary>
        /// 压缩图片
        /// </summary>
        /// <param name="sourceFile">原图</param>
        /// <param name="quality">JPEG质量(0-100)</param>
        /// <param name="savePath">保存路径,扩展名改为.jpg</param>
        /// <param name="outFileName">实际保存的文件</param>
        public void ImageCompress(string sourceFile, long quality, string savePath, ref string outFileName)
        {
            string target = Path.ChangeExtension(savePath, ".jpg");
            using (Image image = Image.FromFile(sourceFile))
            {
                ImageCodecInfo jpeg = null;
                foreach (ImageCodecInfo codec in ImageCodecInfo.GetImageEncoders())
                {
                    if (codec.FormatID == ImageFormat.Jpeg.Guid)
                    {
                        jpeg = codec;
                    }
                }
                EncoderParameters parameters = new EncoderParameters(1);
                parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);
                image.Save(target, jpeg, parameters);
            }
            outFileName = target;
        }
    }
}
