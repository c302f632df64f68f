/*
 * Settings that choose and configure a transmitter: a TCP address and port, or a serial port
 * number and baud rate.
 */
namespace Transmission
{
    public enum ConnectionInterface
    {
        TCP,
        COM
    }

    public interface ITransmissionParameters
    {
        string AddressIP { get; set; }
        int PortTCP { get; set; }
        int PortCOM { get; set; }
        int Baudrate { get; set; }

        ConnectionInterface ConnectionInterface { get; set; }
    }
}
