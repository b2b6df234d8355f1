// A stand-in for the OPC DA server that the program names (Kepware.KEPServerEX.V6 on 127.0.0.1),
// for the client in stubs/OpcLabs.EasyOpc. It serves the items
// "Simulation Examples.Functions.Ramp<n>", each rising by n a second and wrapping at 100, and
// refuses any other item or server class with an empty answer.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace OpcServer
{
    public static class Program
    {
        /// <summary>
        /// The port that the client of stubs/OpcLabs.EasyOpc asks.
        /// </summary>
        private const int Port = 50135;
        private const string ServerClass = "Kepware.KEPServerEX.V6";
        private const string RampPrefix = "Simulation Examples.Functions.Ramp";

        private static readonly Stopwatch clock = Stopwatch.StartNew();

        public static void Main()
        {
            var listener = new TcpListener(IPAddress.Loopback, Port);
            listener.Start();
            Console.WriteLine("Serving {0} on 127.0.0.1:{1}", ServerClass, Port);
            while (true)
            {
                try
                {
                    using (var client = listener.AcceptTcpClient())
                    using (var stream = client.GetStream())
                    {
                        string[] request = new StreamReader(stream).ReadLine()?.Split('\t');
                        var writer = new StreamWriter(stream);
                        writer.Write((request?.Length == 2 ? Read(request[0], request[1]) : "") + "\n");
                        writer.Flush();
                    }
                }
                catch (IOException)
                {
                }
            }
        }

        private static string Read(string serverClass, string itemId)
        {
            int n;
            if (serverClass != ServerClass || !itemId.StartsWith(RampPrefix, StringComparison.Ordinal)
                || !int.TryParse(itemId.Substring(RampPrefix.Length), out n) || n < 1)
            {
                return "";
            }
            return ((long)clock.Elapsed.TotalSeconds * n % 100).ToString();
        }
    }
}
