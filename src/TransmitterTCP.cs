/*
 * Sends bytes over TCP, opening a new connection for every call.
 */
using System.Net.Sockets;

namespace Transmission
{
    class TransmitterTCP : ITransmitter
    {
        private string _addressIP;
        private int _tcpPort;

        public TransmitterTCP(string addressIP, int tcpPort)
        {
            _addressIP = addressIP;
            _tcpPort = tcpPort;
        }

        public void Send(byte[] data)
        {
            // This constructor connects at once and throws if the host cannot be reached. The
            // using blocks dispose the stream and then the client after the write.
            using (TcpClient tcpClient = new TcpClient(_addressIP, _tcpPort))
            using (NetworkStream stream = tcpClient.GetStream())
            {
                stream.Write(data, 0, data.Length);
            }
        }

    }
}
