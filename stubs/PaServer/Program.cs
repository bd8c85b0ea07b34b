// Starts the stand-in telephony web service (PaServer) on 127.0.0.1 at the port given on the
// command line, with the data file beside the program, until the process is stopped.
using System;
using System.IO;
using System.Threading;

namespace PaServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var port = int.Parse(args[0]);
            var server = new PaServer(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "paserver.json"));
            server.Start(port);
            Console.WriteLine($"PaServer listening on http://127.0.0.1:{port}/");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
