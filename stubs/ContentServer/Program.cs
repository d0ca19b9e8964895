// Stand-in for the app's content server: the console program.
//   ContentServer [--port N] [--data DIR]
// --port: default 8765; 0 picks a free port. --data: default the data folder next to the program.
// Prints "listening on http://127.0.0.1:PORT" when ready and serves until it is stopped (Ctrl+C or SIGTERM).
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace ContentServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = Server.DefaultPort;
            string dataDir = Path.Combine(AppContext.BaseDirectory, "data");
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port" && i + 1 < args.Length && int.TryParse(args[i + 1], out port) && port >= 0 && port <= 65535)
                {
                    i++;
                }
                else if (args[i] == "--data" && i + 1 < args.Length)
                {
                    dataDir = args[++i];
                }
                else
                {
                    Console.Error.WriteLine("usage: ContentServer [--port N] [--data DIR]");
                    return 2;
                }
            }

            Server server;
            try
            {
                server = new Server(dataDir, port);
                server.Start();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("ContentServer: " + e.Message);
                return 1;
            }
            Console.WriteLine("listening on " + server.BaseUrl);

            var stop = new ManualResetEventSlim();
            using (PosixSignalRegistration.Create(PosixSignal.SIGINT, c => { c.Cancel = true; stop.Set(); }))
            using (PosixSignalRegistration.Create(PosixSignal.SIGTERM, c => { c.Cancel = true; stop.Set(); }))
            {
                stop.Wait();
            }
            server.Stop();
            return 0;
        }
    }
}
