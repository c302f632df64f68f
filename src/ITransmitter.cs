/*
 * A transmitter pushes a byte array to its destination in one call.
 */
namespace Transmission
{
    public interface ITransmitter
    {
        void Send(byte[] data);
    }
}
