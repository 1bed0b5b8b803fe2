/*
 * Picks the icon shown for a file message. Pictures and videos use their thumbnail under
 * ChatPersonImagePath when it can be read. Other types look up a resource named exactly like the
 * type string. An unreadable thumbnail or an unknown name falls back to tu_pian_yi_shi_xiao.
 */
using System.Drawing;
using System.IO;
using _ChatPanel.ResourceTool;

namespace solnotra
{
    public static partial class Func
    {
        /// <summary>
        /// 文件消息的图标：图片和视频用 ChatPersonImagePath 下的缩略图 ImageName，文件夹用 wjj，其他用与 FileType 同名的资源
        /// </summary>
        public static Image GetFileImg(string filetype, string ImageName)
        {
            if (filetype == FileType.pic.ToString() || filetype == FileType.video.ToString())
            {
                Image img = null;
                if (!string.IsNullOrEmpty(ImageName))
                {
                    img = ReadImageFile(Path.Combine(ChatPersonImagePath, ImageName));
                }
                return img ?? Properties.Resources.tu_pian_yi_shi_xiao;
            }
            if (filetype == FileType.wjj.ToString())
            {
                return Properties.Resources.wjj;
            }
            return (Properties.Resources.ResourceManager.GetObject(filetype) as Image) ?? Properties.Resources.tu_pian_yi_shi_xiao;
        }
    }
}
