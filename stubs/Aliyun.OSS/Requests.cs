// Stand-in for the Aliyun OSS client's requests and results (the cloud store can't be had): the
// values the local store in OssClient.cs reads and hands back.
using System;
using System.Collections.Generic;
using System.IO;

namespace Aliyun.OSS
{
    public class StreamTransferProgressArgs : EventArgs
    {
        public StreamTransferProgressArgs(long transferredBytes, long totalBytes)
        {
            TransferredBytes = transferredBytes;
            TotalBytes = totalBytes;
        }

        public long TransferredBytes { get; private set; }

        public long TotalBytes { get; private set; }
    }

    public class GetObjectRequest
    {
        public GetObjectRequest(string bucketName, string key)
        {
            BucketName = bucketName;
            Key = key;
            RangeStart = -1;
            RangeEnd = -1;
        }

        public string BucketName { get; private set; }

        public string Key { get; private set; }

        internal long RangeStart { get; private set; }

        internal long RangeEnd { get; private set; }

        public EventHandler<StreamTransferProgressArgs> StreamTransferProgress { get; set; }

        /// <summary>
        /// Asks for the bytes from start to end, both included.
        /// </summary>
        public void SetRange(long start, long end)
        {
            RangeStart = start;
            RangeEnd = end;
        }
    }

    public class PutObjectRequest
    {
        public PutObjectRequest(string bucketName, string key, Stream content)
        {
            BucketName = bucketName;
            Key = key;
            Content = content;
        }

        public string BucketName { get; private set; }

        public string Key { get; private set; }

        public Stream Content { get; private set; }

        public EventHandler<StreamTransferProgressArgs> StreamTransferProgress { get; set; }
    }

    public class InitiateMultipartUploadRequest
    {
        public InitiateMultipartUploadRequest(string bucketName, string key)
        {
            BucketName = bucketName;
            Key = key;
        }

        public string BucketName { get; private set; }

        public string Key { get; private set; }
    }

    public class InitiateMultipartUploadResult
    {
        public string UploadId { get; internal set; }
    }

    public class UploadPartRequest
    {
        public UploadPartRequest(string bucketName, string key, string uploadId)
        {
            BucketName = bucketName;
            Key = key;
            UploadId = uploadId;
        }

        public string BucketName { get; private set; }

        public string Key { get; private set; }

        public string UploadId { get; private set; }

        /// <summary>
        /// The part is read from the stream's current position.
        /// </summary>
        public Stream InputStream { get; set; }

        public long PartSize { get; set; }

        public int PartNumber { get; set; }

        public EventHandler<StreamTransferProgressArgs> StreamTransferProgress { get; set; }
    }

    public class UploadPartResult
    {
        public PartETag PartETag { get; internal set; }
    }

    public class PartETag
    {
        public PartETag(int partNumber, string eTag)
        {
            PartNumber = partNumber;
            ETag = eTag;
        }

        public int PartNumber { get; private set; }

        public string ETag { get; private set; }
    }

    public class ListPartsRequest
    {
        public ListPartsRequest(string bucketName, string key, string uploadId)
        {
            BucketName = bucketName;
            Key = key;
            UploadId = uploadId;
        }

        public string BucketName { get; private set; }

        public string Key { get; private set; }

        public string UploadId { get; private set; }
    }

    public class Part
    {
        public long Size { get; internal set; }

        public PartETag PartETag { get; internal set; }
    }

    public class PartListing
    {
        public IEnumerable<Part> Parts { get; internal set; }
    }

    public class CompleteMultipartUploadRequest
    {
        public CompleteMultipartUploadRequest(string bucketName, string key, string uploadId)
        {
            BucketName = bucketName;
            Key = key;
            UploadId = uploadId;
            PartETags = new List<PartETag>();
        }

        public string BucketName { get; private set; }

        public string Key { get; private set; }

        public string UploadId { get; private set; }

        public IList<PartETag> PartETags { get; private set; }
    }

    public class CompleteMultipartUploadResult
    {
    }
}
