/*
 * Classifies a remote-control log entry as either a success or an error.
 */
namespace solnotra.RemoteControl
{
    public enum RemoteLogType
    {
        Success = 0, Error = 1
    }
}
