/*
 * Maps the connection-interface setting to a transmitter built from only the parameters that
 * interface uses. Each call builds a new transmitter.
 */
namespace Transmission
{
    class SelectTransmitter
    {
        public ITransmitter Get(ITransmissionParameters parameters)
        {
            switch (parameters.ConnectionInterface)
            {
                case ConnectionInterface.TCP:
                    return new TransmitterTCP(parameters.AddressIP, parameters.PortTCP);

                case ConnectionInterface.COM:
                    return new TransmitterCOM(parameters.PortCOM, parameters.Baudrate);

                // Reached by enum values outside TCP and COM, such as an integer cast, which get a
                // transmitter that discards data.
                default:
                    return new TransmitterEmpty();
                     
            }
        }
    }
}
