using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using InstrumentView.Model;
using Xunit;

namespace InstrumentView.Tests
{
    public class ConnectionTests
    {
        [Fact]
        public void LanConnectionSendsScpiAndReadsTheReply()
        {
            // A loopback address of its own, so that a stand-in instrument on 127.0.0.1 does not clash.
            var address = IPAddress.Parse("127.0.0.2");
            // The numeric value of CommProtocol.SCPI is used as the TCP port.
            var listener = new TcpListener(address, (int)CommProtocol.SCPI);
            listener.Start();
            try
            {
                // AcceptTcpClient blocks until Connect below reaches it, so the answering side
                // runs on a pool thread.
                var instrument = Task.Run(() =>
                {
                    using (var client = listener.AcceptTcpClient())
                    {
                        var stream = client.GetStream();
                        var reader = new StreamReader(stream, Encoding.ASCII);
                        string command = reader.ReadLine();
                        // Only the exact line "*IDN?" gets the identification reply; any other
                        // command gets "?\n".
                        var reply = Encoding.ASCII.GetBytes(command == "*IDN?" ? "Maker,FSH4,100001,1.0\n" : "?\n");
                        stream.Write(reply, 0, reply.Length);
                        // This second read holds the socket open until the client disconnects or
                        // sends another line.
                        reader.ReadLine();
                    }
                });

                var connection = InstrumentConnection.Get();
                Assert.True(connection.Connect(address));

                string idn = SCPI.ExecuteAndReadAscii(connection.GetDataTransport(), SCPI.Command.GetType);
                connection.Disconnect();
                // The wait is capped at five seconds and its result is not checked; the asserts
                // below decide the test.
                instrument.Wait(5000);

                // The reply comes back with its trailing newline.
                Assert.Equal("Maker,FSH4,100001,1.0\n", idn);
                Assert.False(connection.IsConnected);
            }
            finally
            {
                // Stopping in finally frees the port even when an assert fails.
                listener.Stop();
            }
        }

        [Fact]
        public void UsbConnectionFailsWhenNoInstrumentIsAttached()
        {
            var connection = InstrumentConnection.Get();
            Assert.False(connection.Connect(new UsbDevice("FSH", "0AAD", "0C9B", "100001")));
            Assert.False(connection.IsConnected);
            // A failed Connect leaves no data transport, so callers get null rather than a stale
            // one.
            Assert.Null(connection.GetDataTransport());
            // What the main window shows when it looks for USB instruments.
            Assert.Contains("VI_ERROR_RSRC_NFOUND", Assert.ThrowsAny<System.Exception>(() => DataTransportUSB.FindDevices()).Message);
        }
    }
}
