namespace Transmission
{
    class SelectTransmitter
    {
        public ITransmitter Get(ITransmissionParameters _parameters)
        {
            // Any value other than TCP or COM, such as an undefined enum value, falls to the
            // default and gets a sender that does nothing.
            switch (_parameters.ConnectionInterface)
            {
                case ConnectionInterface.TCP:
                    return new TransmitterTCP(_parameters.AddressIP, _parameters.PortTCP);

                case ConnectionInterface.COM:
                    return new TransmitterCOM(_parameters.PortCOM, _parameters.Baudrate);

                default:
                    return new TransmitterEmpty();
                     
            }
        }
    }
}
