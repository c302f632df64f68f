/*
 * Tests the transmitter against a loopback TCP listener, a socat pseudo-terminal standing in for a
 * serial device, and an interface value cast from a number. Listen opens a listener and writes its
 * address into the parameters, so it must run before the transmitter is built. Receive accepts one
 * connection and reads it to the end, so each call consumes one connection in accept order. The
 * COM test needs socat, stty and /proc on the machine.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace Transmission.Tests
{
    public class TransmissionTests
    {
        class Parameters : ITransmissionParameters
        {
            public string AddressIP { get; set; }
            public int PortTCP { get; set; }
            public int PortCOM { get; set; }
            public int Baudrate { get; set; }
            public ConnectionInterface ConnectionInterface { get; set; }
        }

        private static TcpListener Listen(Parameters parameters)
        {
            // Port 0 makes the system pick a free port, which is then read back into the
            // parameters so tests do not collide.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            parameters.AddressIP = "127.0.0.1";
            parameters.PortTCP = ((IPEndPoint)listener.LocalEndpoint).Port;
            return listener;
        }

        private static string Receive(TcpListener listener)
        {
            // Poll takes microseconds, so this waits 5 s for a pending connection and fails rather
            // than letting AcceptTcpClient block forever.
            Assert.True(listener.Server.Poll(5000000, SelectMode.SelectRead), "no connection");
            using (TcpClient client = listener.AcceptTcpClient())
            {
                client.ReceiveTimeout = 5000;
                // ReadToEnd returns only once the sender closes the connection, and the 5000 ms
                // timeout turns a stalled read into an exception.
                return new StreamReader(client.GetStream()).ReadToEnd();
            }
        }

        [Fact]
        public void TcpSendsArriveOnConnectionsOfTheirOwn()
        {
            Parameters parameters = new Parameters { ConnectionInterface = ConnectionInterface.TCP };
            TcpListener listener = Listen(parameters);
            ITransmitter transmitter = new Transmission(parameters).GetTransmitter();
            transmitter.Send(Encoding.UTF8.GetBytes("one"));
            transmitter.Send(Encoding.UTF8.GetBytes("two words"));

            // Getting the two strings apart from two separate accepts shows that each Send opened
            // and closed its own connection.
            Assert.Equal("one", Receive(listener));
            Assert.Equal("two words", Receive(listener));
        }

        [Fact]
        public void ComSendsArriveInOrderAtTheBaudrate()
        {
            // socat's pty stands for the device, linked as COM47 in the working directory.
            File.Delete("COM47");
            Process socat = Process.Start("socat", "-u pty,raw,echo=0,link=COM47 CREATE:COM47.out");
            try
            {
                // Waits up to 50 × 100 ms = 5 s for socat to create the COM47 link.
                for (int i = 0; i < 50 && !File.Exists("COM47"); i++)
                {
                    Thread.Sleep(100);
                }
                // PortCOM 47 has to match the link name COM47 that socat creates.
                Parameters parameters = new Parameters { ConnectionInterface = ConnectionInterface.COM, PortCOM = 47, Baudrate = 19200 };
                ITransmitter transmitter = new Transmission(parameters).GetTransmitter();
                transmitter.Send(Encoding.UTF8.GetBytes("alpha"));
                transmitter.Send(Encoding.UTF8.GetBytes("beta"));

                // Polls for up to 5 s until both writes have arrived, one after the other.
                for (int i = 0; i < 50 && File.ReadAllText("COM47.out") != "alphabeta"; i++)
                {
                    Thread.Sleep(100);
                }
                Assert.Equal("alphabeta", File.ReadAllText("COM47.out"));
                // Closed after each Send, and the pty keeps the speed it was set to.
                string pty = new FileInfo("COM47").LinkTarget;
                // No open descriptor of this process points at the pty, so the port was closed
                // after sending.
                Assert.DoesNotContain(pty, Array.ConvertAll(Directory.GetFiles("/proc/self/fd"), f => new FileInfo(f).LinkTarget));
                Process stty = Process.Start(new ProcessStartInfo("stty", "-F COM47 speed") { RedirectStandardOutput = true });
                // stty reports the speed still set on the pty, which has to be the requested
                // 19200.
                Assert.Equal("19200", stty.StandardOutput.ReadToEnd().Trim());
            }
            finally
            {
                // Kill sits in finally so socat does not outlive a failing assertion.
                socat.Kill();
            }
        }

        [Fact]
        public void OtherInterfaceDropsTheDataWithoutError()
        {
            Parameters parameters = new Parameters { ConnectionInterface = (ConnectionInterface)7 };

            // The test passes as long as Send returns without throwing.
            new Transmission(parameters).GetTransmitter().Send(Encoding.UTF8.GetBytes("hello"));
        }

        [Fact]
        public void GetTransmitterReadsTheParametersAtEachCall()
        {
            Parameters parameters = new Parameters { ConnectionInterface = (ConnectionInterface)7 };
            TcpListener listener = Listen(parameters);
            Transmission transmission = new Transmission(parameters);
            // This first transmitter is thrown away; the interface is changed afterwards, and the
            // next call has to pick up TCP.
            transmission.GetTransmitter();
            parameters.ConnectionInterface = ConnectionInterface.TCP;
            transmission.GetTransmitter().Send(Encoding.UTF8.GetBytes("later"));

            Assert.Equal("later", Receive(listener));
        }

        [Fact]
        public void TcpToAPortWhereNothingListensThrows()
        {
            Parameters parameters = new Parameters { ConnectionInterface = ConnectionInterface.TCP };
            // Stop releases the port after its number is recorded, so the connection attempt finds
            // nothing listening.
            Listen(parameters).Stop();

            Assert.Throws<SocketException>(() => new Transmission(parameters).GetTransmitter().Send(new byte[1]));
        }
    }
}
