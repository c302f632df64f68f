/*
 * Accepts any data and does nothing with it.
 */
namespace Transmission
{
    class TransmitterEmpty : ITransmitter
    {
        public void Send(byte[] data)
        {

        }
    }
}
