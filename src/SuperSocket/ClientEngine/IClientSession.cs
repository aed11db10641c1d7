using System;

namespace SuperSocket.ClientEngine
{
    /// <summary>
    /// A client connection as NetworkManager drives it: Send only fills a cache that DoRealSend
    /// flushes once per frame, and with IsNeedSafeEvent the events wait in a queue until
    /// DealEvents raises them on the main thread.
    /// </summary>
    public interface IClientSession
    {
        bool IsConnected { get; }

        bool IsClosing { get; set; }

        bool IsNeedSafeEvent { get; set; }

        bool IsNeedReConnectWhenClose { get; set; }

        bool IsSyncConnect { get; set; }

        bool NoDeplay { get; set; }

        int user_data { get; set; }

        event EventHandler Connected;

        event EventHandler Closed;

        event EventHandler<ErrorEventArgs> Error;

        event EventHandler<ErrorEventArgs> ConnectError;

        event EventHandler<DataEventArgs> DataReceived;

        bool Connect();

        void Close();

        void Send(byte[] data, int offset, int length);

        void DoRealSend();

        void DealEvents();

        void ClearSendCache();
    }
}
