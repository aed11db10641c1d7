using System;

namespace SuperSocket.ClientEngine
{
    /// <summary>
    /// One received message, already deserialized; ProtoData is null when no protobuf type is
    /// registered for MsgType.
    /// </summary>
    public class DataEventArgs : EventArgs
    {
        public int MsgType { get; set; }

        public object ProtoData { get; set; }
    }
}
