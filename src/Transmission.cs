/*
 * Holds the parameters and hands them to the selection logic whenever a transmitter is requested.
 */
namespace Transmission
{
    public class Transmission
    {
        private ITransmissionParameters _parameters;

        public Transmission(ITransmissionParameters parameters)
        {
            _parameters = parameters;
        }
        
        public ITransmitter GetTransmitter()
        {
           // The parameters are read at call time, so changes made to the same object after
           // construction affect later calls.
           return new SelectTransmitter().Get(_parameters);
        }
    }
}
