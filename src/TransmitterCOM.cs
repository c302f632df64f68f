/*
 * Sends bytes over a serial port that is opened for each send and closed again afterwards. The
 * constructor only configures the port and does not open it.
 */
using System.IO.Ports;

namespace Transmission
{
    class TransmitterCOM : ITransmitter
    {
        private SerialPort _port;
        private int _portNumber;
        private int _baudrate;

        public TransmitterCOM(int portNumber, int baudrate)
        {
            _portNumber = portNumber;
            _baudrate = baudrate;
            Initialization();
        }
        private void Initialization()
        {
            // Port number 3 gives the name "COM3".
            _port = new SerialPort(string.Format("COM{0}", _portNumber));
            _port.BaudRate = _baudrate;
            // The buffer is 4096 bytes and the write timeout is 10000 milliseconds.
            _port.WriteBufferSize = 4096;
            _port.WriteTimeout = 10000;
        }

        public void Send(byte[] data)
        {
            OpenPort();
            try
            {
                _port.Write(data, 0, data.Length);
            }
            finally
            {
                // This sits in finally so the port is closed even when Write throws, for example
                // on timeout.
                ClosePort();
            }
        }

        private void OpenPort()
        {
            if (!_port.IsOpen)
            {
                _port.Open();
            }
        }
        private void ClosePort()
        {
            if (_port.IsOpen)
            {
                _port.Close();
            }
        }
    }
}
