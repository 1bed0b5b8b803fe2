// Stand-in for the Aliyun OSS client's error (the cloud store can't be had): thrown by the local
// store in stubs/Aliyun.OSS when an object, upload or part is not there.
using System;

namespace Aliyun.OSS.Common
{
    public class OssException : Exception
    {
        public OssException(string errorCode, string message, string hostId)
            : base(message)
        {
            ErrorCode = errorCode;
            RequestId = Guid.NewGuid().ToString("N").ToUpper();
            HostId = hostId;
        }

        public string ErrorCode { get; private set; }

        public string RequestId { get; private set; }

        public string HostId { get; private set; }
    }
}
