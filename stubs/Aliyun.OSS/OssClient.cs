// Stand-in for the Aliyun OSS client (the cloud store can't be had): a small working store that
// keeps each object as a file under a local folder, <folder>/<bucket>/<key>, so a file uploaded by
// one client is downloaded by another that uses the same folder. The folder is the environment
// setting SOLNOTRA_OSS_FOLDER; by default it lies under the machine's common application data, which
// every user of the machine shares (/usr/share under Mono), as a cloud store is one place for all its clients.
// Unfinished multipart uploads keep their parts under <folder>/.multipart/<uploadId>.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Aliyun.OSS.Common;

namespace Aliyun.OSS
{
    public class OssClient
    {
        private const int BufferSize = 81920;

        public OssClient(string endpoint, string accessKeyId, string accessKeySecret)
        {
        }

        private static string LocalFolder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("SOLNOTRA_OSS_FOLDER");
                if (string.IsNullOrEmpty(folder))
                {
                    folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SOLNOTRA", "oss");
                }
                return folder;
            }
        }

        public bool DoesObjectExist(string bucketName, string key)
        {
            return File.Exists(ObjectPath(bucketName, key));
        }

        public void PutObject(PutObjectRequest putObjectRequest)
        {
            Stream content = putObjectRequest.Content;
            long total = content.CanSeek ? content.Length - content.Position : -1;
            string path = ObjectPath(putObjectRequest.BucketName, putObjectRequest.Key);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            string temp = path + "." + Guid.NewGuid().ToString("N");
            using (FileStream target = File.Create(temp))
            {
                Copy(content, target, total, putObjectRequest.StreamTransferProgress, putObjectRequest);
            }
            Replace(temp, path);
        }

        /// <summary>
        /// Opens the object, or the range the request asks for. A range that does not fit the
        /// object gives the whole object; an end past the object stops at its last byte.
        /// </summary>
        public OssObject GetObject(GetObjectRequest getObjectRequest)
        {
            string path = ObjectPath(getObjectRequest.BucketName, getObjectRequest.Key);
            if (!File.Exists(path))
            {
                throw new OssException("NoSuchKey", "The specified key does not exist.", LocalFolder);
            }
            long length = new FileInfo(path).Length;
            long start = getObjectRequest.RangeStart;
            long end = getObjectRequest.RangeEnd;
            if (end < 0 || end >= length)
            {
                end = length - 1;
            }
            if (start < 0 || start > end)
            {
                start = 0;
                end = length - 1;
            }
            return new OssObject(path, start, end - start + 1, getObjectRequest.StreamTransferProgress, getObjectRequest);
        }

        public InitiateMultipartUploadResult InitiateMultipartUpload(InitiateMultipartUploadRequest initiateMultipartUploadRequest)
        {
            string uploadId = Guid.NewGuid().ToString("N").ToUpper();
            Directory.CreateDirectory(UploadFolder(uploadId));
            return new InitiateMultipartUploadResult { UploadId = uploadId };
        }

        /// <summary>
        /// Stores PartSize bytes read from the request's stream, or fewer when the stream ends.
        /// </summary>
        public UploadPartResult UploadPart(UploadPartRequest uploadPartRequest)
        {
            string folder = ExistingUploadFolder(uploadPartRequest.UploadId);
            string path = Path.Combine(folder, uploadPartRequest.PartNumber + ".part");
            string temp = path + "." + Guid.NewGuid().ToString("N");
            using (FileStream target = File.Create(temp))
            {
                Copy(uploadPartRequest.InputStream, target, uploadPartRequest.PartSize, uploadPartRequest.StreamTransferProgress, uploadPartRequest);
            }
            Replace(temp, path);
            return new UploadPartResult { PartETag = new PartETag(uploadPartRequest.PartNumber, ETagOf(path)) };
        }

        /// <summary>
        /// Lists the parts held for an unfinished upload, in part number order.
        /// </summary>
        public PartListing ListParts(ListPartsRequest listPartsRequest)
        {
            string folder = ExistingUploadFolder(listPartsRequest.UploadId);
            List<Part> parts = new List<Part>();
            foreach (string path in Directory.GetFiles(folder, "*.part"))
            {
                int partNumber = int.Parse(Path.GetFileNameWithoutExtension(path));
                parts.Add(new Part { Size = new FileInfo(path).Length, PartETag = new PartETag(partNumber, ETagOf(path)) });
            }
            return new PartListing { Parts = parts.OrderBy(p => p.PartETag.PartNumber).ToList() };
        }

        /// <summary>
        /// Joins the parts the request lists, in part number order, into the object and ends the
        /// upload. Each listed part must be held with the same ETag.
        /// </summary>
        public CompleteMultipartUploadResult CompleteMultipartUpload(CompleteMultipartUploadRequest completeMultipartUploadRequest)
        {
            string folder = ExistingUploadFolder(completeMultipartUploadRequest.UploadId);
            List<string> partPaths = new List<string>();
            foreach (PartETag partETag in completeMultipartUploadRequest.PartETags.OrderBy(p => p.PartNumber))
            {
                string partPath = Path.Combine(folder, partETag.PartNumber + ".part");
                if (!File.Exists(partPath) || ETagOf(partPath) != partETag.ETag)
                {
                    throw new OssException("InvalidPart", "Part " + partETag.PartNumber + " was not uploaded or its ETag differs.", LocalFolder);
                }
                partPaths.Add(partPath);
            }
            string path = ObjectPath(completeMultipartUploadRequest.BucketName, completeMultipartUploadRequest.Key);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            string temp = path + "." + Guid.NewGuid().ToString("N");
            using (FileStream target = File.Create(temp))
            {
                foreach (string partPath in partPaths)
                {
                    using (FileStream part = File.OpenRead(partPath))
                    {
                        part.CopyTo(target);
                    }
                }
            }
            Replace(temp, path);
            Directory.Delete(folder, true);
            return new CompleteMultipartUploadResult();
        }

        private static string ObjectPath(string bucketName, string key)
        {
            string path = Path.Combine(LocalFolder, bucketName);
            foreach (string name in key.Split(new[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries))
            {
                path = Path.Combine(path, name);
            }
            return path;
        }

        private static string UploadFolder(string uploadId)
        {
            return Path.Combine(LocalFolder, ".multipart", uploadId);
        }

        private static string ExistingUploadFolder(string uploadId)
        {
            string folder = UploadFolder(uploadId ?? "");
            if (string.IsNullOrEmpty(uploadId) || !Directory.Exists(folder))
            {
                throw new OssException("NoSuchUpload", "The specified upload does not exist.", LocalFolder);
            }
            return folder;
        }

        private static string ETagOf(string path)
        {
            using (MD5 md5 = MD5.Create())
            using (FileStream stream = File.OpenRead(path))
            {
                return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "");
            }
        }

        private static void Replace(string temp, string path)
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            File.Move(temp, path);
        }

        /// <summary>
        /// Copies count bytes (all when count is negative) and reports the bytes copied so far
        /// against count after each buffer.
        /// </summary>
        private static void Copy(Stream source, Stream target, long count, EventHandler<StreamTransferProgressArgs> progress, object sender)
        {
            byte[] buffer = new byte[BufferSize];
            long transferred = 0;
            while (count < 0 || transferred < count)
            {
                int want = count < 0 ? buffer.Length : (int)Math.Min(buffer.Length, count - transferred);
                int read = source.Read(buffer, 0, want);
                if (read == 0)
                {
                    break;
                }
                target.Write(buffer, 0, read);
                transferred += read;
                if (progress != null)
                {
                    progress(sender, new StreamTransferProgressArgs(transferred, count < 0 ? transferred : count));
                }
            }
        }
    }
}
