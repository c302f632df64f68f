/*
 * Reads the connection interface and its two settings from the command line, builds a transmitter
 * from them, and sends every later argument as UTF-8 bytes, echoing each to the console.
 */
using System;
using System.Text;

namespace Transmission.Example
{
    class Parameters : ITransmissionParameters
    {
        /// <summary>
        /// A plain holder for the settings; the ones the chosen interface does not use keep their
        /// defaults of null or 0.
        /// </summary>
        public string AddressIP { get; set; }
        public int PortTCP { get; set; }
        public int PortCOM { get; set; }
        public int Baudrate { get; set; }
        public ConnectionInterface ConnectionInterface { get; set; }
    }

    class Program
    {
        // TCP <address> <tcp port> <text>...
        // COM <port number> <baud rate> <text>...
        static void Main(string[] args)
        {
            Parameters parameters = new Parameters();
            // Enum.Parse is case-sensitive and throws on a name that matches no member, and
            // args[0] to args[2] throw when too few arguments are given.
            parameters.ConnectionInterface = (ConnectionInterface)Enum.Parse(typeof(ConnectionInterface), args[0]);
            // Any interface other than COM takes the TCP reading of the next two arguments.
            if (parameters.ConnectionInterface == ConnectionInterface.COM)
            {
                parameters.PortCOM = int.Parse(args[1]);
                parameters.Baudrate = int.Parse(args[2]);
            }
            else
            {
                parameters.AddressIP = args[1];
                parameters.PortTCP = int.Parse(args[2]);
            }

            ITransmitter transmitter = new Transmission(parameters).GetTransmitter();
            // Starts at 3 because the first three arguments are settings; with exactly three
            // arguments nothing is sent.
            for (int i = 3; i < args.Length; i++)
            {
                transmitter.Send(Encoding.UTF8.GetBytes(args[i]));
                Console.WriteLine("sent: {0}", args[i]);
            }
        }
    }
}
