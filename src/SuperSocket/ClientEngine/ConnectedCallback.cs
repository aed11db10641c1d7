/*
 * Callback signature taking a socket, caller state and SocketAsyncEventArgs.
 */
using System.Net.Sockets;

namespace SuperSocket.ClientEngine
{
    public delegate void ConnectedCallback(Socket socket, object state, SocketAsyncEventArgs e);
}
