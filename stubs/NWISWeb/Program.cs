// Stands in for the NWIS web service: starts NWISWeb.exe on 127.0.0.1 and runs until killed.
using System;
using System.Threading;

namespace NWISWeb
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            int port = NWISWebServer.DefaultPort;
            if (args.Length > 2 || (args.Length > 0 && !int.TryParse(args[0], out port)))
            {
                Console.Error.WriteLine("usage: mono NWISWeb.exe [port (8085; 0: any)] [data file (nwis-data.txt beside the exe)]");
                return 2;
            }
            NWISWebServer server = new NWISWebServer(args.Length > 1 ? args[1] : NWISWebServer.DefaultDataFile, port);
            server.Log = Console.Out;
            try
            {
                server.Start();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("NWISWeb: " + e.Message);
                return 1;
            }
            Console.WriteLine("NWIS web service stand-in serving " + server.DataFile + " on 127.0.0.1:" + server.Port);
            Console.WriteLine("http_proxy=http://127.0.0.1:" + server.Port);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
