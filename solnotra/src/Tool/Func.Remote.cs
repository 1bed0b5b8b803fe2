/*
 * Moves files between the local disk and the OSS bucket named in OssClientPara, building a new
 * client from its endpoint and credentials on every call. Both methods catch every exception and
 * return its message, so callers compare the result with the literal "OK" instead of catching.
 */
using System;
using System.IO;
using Aliyun.OSS;

namespace solnotra
{
    /// <summary>
    /// 远程桌面服务与阿里云 OSS 上的图片文件
    /// </summary>
    public static partial class Func
    {
        public static OMCS.Passive.MultimediaManager multimediaManager = new OMCS.Passive.MultimediaManager();

        /// <summary>
        /// 把本地文件上传为 OSS 上的 objectname；成功返回 "OK"，否则返回错误信息
        /// </summary>
        public static string UploadToS3(string localpath, string objectname)
        {
            try
            {
                OssClient client = new OssClient(OssClientPara.endpoint, OssClientPara.accessKeyId, OssClientPara.accessKeySecret);
                using (FileStream fs = File.Open(localpath, FileMode.Open, FileAccess.Read))
                {
                    // The file stream is the request body, and the using block closes it once
                    // PutObject returns.
                    client.PutObject(new PutObjectRequest(OssClientPara.bucketName, objectname, fs));
                }
                return "OK";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// 下载 OSS 上与 fullpath 同名的图片并存到 fullpath；成功返回 "OK"，否则返回错误信息
        /// </summary>
        public static string DownALiYunImage(string fullpath)
        {
            try
            {
                OssClient client = new OssClient(OssClientPara.endpoint, OssClientPara.accessKeyId, OssClientPara.accessKeySecret);
                // Only the file name is used as the object key: for example, fullpath C:\img\a.jpg
                // fetches key a.jpg, and the folder part only decides where it is saved.
                OssObject obj = client.GetObject(new GetObjectRequest(OssClientPara.bucketName, Path.GetFileName(fullpath)));
                // Creates the target folder (no error if it already exists) before File.Create,
                // which overwrites any existing file.
                Directory.CreateDirectory(Path.GetDirectoryName(fullpath));
                using (Stream content = obj.Content)
                using (FileStream fs = File.Create(fullpath))
                {
                    content.CopyTo(fs);
                }
                return "OK";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
