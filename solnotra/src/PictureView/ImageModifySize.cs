/*
 * Resizes every frame of an image to width × height and writes the result as a new multi-frame
 * file in a "ZoomInOut" folder beside the original, handing that file's path back through newpath.
 * The first frame is drawn into bmp, which becomes the file being written under the multi-frame
 * save flag; each later frame is drawn into bmp2 and appended to bmp; a flush closes the file
 * after each frame dimension. The codec passed to Save is the entry whose format is GIF. The input
 * image, both bitmaps and both graphics objects are disposed at the end, so the caller's img
 * cannot be used after the call.
 */
using System;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Drawing.Drawing2D;
namespace solnotra.PictureView
{
    /// <summary>
    /// 对图片的处理（放大缩小）
    /// </summary>
    public class ImageModifySize
    {
        /// <summary>
        /// 改变图像的大小
        /// </summary>
        /// <param name="img">要改变大小的原图像</param>
        /// <param name="width">改变后图像的宽度</param>
        /// <param name="height">改变后图像的高度</param>
        /// <param name="rawpath">原来图像的路径</param>
        /// <param name="newpath">新文件的存储路径</param>
        public void Init(Image img, int width, int height, string rawpath, ref string newpath)
        {
            // bmp holds the first frame and is the object the file is saved from; bmp2 is redrawn
            // for each later frame before being appended.
            Image bmp = new Bitmap(width, height);
            Image bmp2 = new Bitmap(width, height);
            Graphics gr = Graphics.FromImage(bmp);
            Graphics gr2 = Graphics.FromImage(bmp2);

            // SourceCopy replaces pixels instead of blending them, so the transparent clear and
            // the source alpha carry into the result, while the high-quality modes govern the
            // scaling.
            gr.CompositingMode = CompositingMode.SourceCopy;
            gr.InterpolationMode = InterpolationMode.HighQualityBicubic;
            gr.PixelOffsetMode = PixelOffsetMode.HighQuality;
            gr.SmoothingMode = SmoothingMode.HighQuality;
            gr.Clear(Color.FromKnownColor(KnownColor.Transparent));

            gr2.CompositingMode = CompositingMode.SourceCopy;
            gr2.InterpolationMode = InterpolationMode.HighQualityBicubic;
            gr2.PixelOffsetMode = PixelOffsetMode.HighQuality;
            gr2.SmoothingMode = SmoothingMode.HighQuality;
            gr2.Clear(Color.FromKnownColor(KnownColor.Transparent));

            EncoderParameters ep = null;
            ImageCodecInfo ici = null;

            foreach (Guid gid in img.FrameDimensionsList)
            {
                FrameDimension fd = new FrameDimension(gid);
                int count = img.GetFrameCount(fd);
       
                System.Drawing.Imaging.Encoder enc = System.Drawing.Imaging.Encoder.SaveFlag;
                foreach (ImageCodecInfo ice in ImageCodecInfo.GetImageDecoders())
                {
                    // Picks the codec from the decoder list whose format ID matches GIF; ici is
                    // passed to Save below.
                    if (ice.FormatID == ImageFormat.Gif.Guid)
                    {
                        ici = ice;
                        break;
                    }
                }
                for (int j = 0; j < count; j++)
                {
                    // Selecting the frame makes the following DrawImage draw that frame rather
                    // than the previous one.
                    img.SelectActiveFrame(fd, j);
                    if (j == 0)
                    {
                        // Stretches the whole frame into the target box, so a 400×300 source drawn
                        // at 200×150 halves both axes; the aspect ratio is kept only if the caller
                        // passes matching dimensions.
                        gr.DrawImage(img, new Rectangle(0, 0, width, height), new Rectangle(0, 0, img.Width, img.Height), GraphicsUnit.Pixel);
                        // Copies the source's property items (in a GIF these include values such
                        // as frame delays) onto the new bitmap so the saved file carries them.
                        for (int i = 0; i < img.PropertyItems.Length; i++)
                        {
                            bmp.SetPropertyItem(img.PropertyItems[i]);
                        }

                        ep = new EncoderParameters(1);
                        ep.Param[0] = new EncoderParameter(enc, (long)EncoderValue.MultiFrame);
                        // The file name is the current time in yyyyMMddHHmmss form followed by the
                        // original extension.
                        String strFile = DateTime.Now.ToString("yyyyMMddHHmmss") + Path.GetExtension(rawpath);
                        newpath = Path.Combine(Path.GetDirectoryName(rawpath), "ZoomInOut");

                        if (!Directory.Exists(newpath))
                        {
                            Directory.CreateDirectory(newpath);
                        }
                        newpath = Path.Combine(newpath, strFile);
                        // Saving with MultiFrame opens the file for appending, so every later
                        // frame must go through SaveAdd on bmp, not on bmp2.
                        bmp.Save(newpath, ici, ep);
                    }
                    else
                    {
                        gr2.DrawImage(img, new Rectangle(0, 0, width, height), new Rectangle(0, 0, img.Width, img.Height), GraphicsUnit.Pixel);
                        for (int i = 0; i < img.PropertyItems.Length; i++)
                        {
                            bmp2.SetPropertyItem(img.PropertyItems[i]);
                        }
                        ep = new EncoderParameters(1);
                        // FrameDimensionTime appends bmp2 to the open file as the next frame.
                        ep.Param[0] = new EncoderParameter(enc, (long)EncoderValue.FrameDimensionTime);
                        bmp.SaveAdd(bmp2, ep);
                    }
                }
                // Flush completes the file after all frames of this dimension have been added.
                ep = new EncoderParameters(1);
                ep.Param[0] = new EncoderParameter(enc, (long)EncoderValue.Flush);
                bmp.SaveAdd(ep);
            }
            img.Dispose();
            bmp.Dispose();
            bmp2.Dispose();
            gr.Dispose();
            gr2.Dispose();
        }
    }
}
