// Stands in for the handheld instrument (not on this machine): start it with the folder it serves
// as its file system, and optionally the loopback address to listen on (127.0.0.1 by default):
//     mono stubs/Instrument/bin/Debug/net48/Instrument.exe <folder> [address]
// It listens on the SCPI port (5555) and the remote display port (6666) until Enter is pressed
// (or, with no console input, until it is stopped).
using System;
using System.Net;

namespace InstrumentStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: Instrument.exe <folder> [address]");
                return 2;
            }
            var address = IPAddress.Parse(args.Length > 1 ? args[1] : "127.0.0.1");
            using (var instrument = new Instrument(args[0], address))
            {
                Console.WriteLine("Instrument on {0}, SCPI port {1}, display port {2}, serving {3}; Enter stops it.",
                    address, Instrument.ScpiPort, Instrument.DisplayPort, instrument.Root);
                // With no console input (started in the background) it runs until it is killed.
                if (Console.ReadLine() == null)
                    System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            }
            return 0;
        }
    }
}
