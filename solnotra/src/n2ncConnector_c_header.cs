/*
 * Declares a callback that receives a message type and its text content.
 */
namespace solnotra
{
    public delegate void N2NConnectMessageHandle(N2NMessageType msgType, string msgContent);
}
