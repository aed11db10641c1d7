/*
 * Five event kinds, implicitly numbered zero to four by declaration order.
 */
namespace SuperSocket.ClientEngine
{
    public enum EventType
    {
        ET_Connected,
        ET_Closed,
        ET_Error,
        ET_ConnectError,
        ET_DataReceived
    }
}
