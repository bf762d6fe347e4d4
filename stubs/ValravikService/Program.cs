// Stand-in for the case-management web service and its sign-in proxy: starts the server from the command line.
using System;
using System.Threading;

namespace ValravikService
{
    /// <summary>
    /// <c>mono ValravikService.exe [port] [data.json]</c>: serves on http://127.0.0.1:port/ until killed.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var port = args.Length > 0 ? int.Parse(args[0]) : 5080;
            var dataFile = args.Length > 1 ? args[1] : null;

            var server = new ValravikServer();
            server.Start(port, dataFile);
            Console.WriteLine($"ValravikService listening on {server.BaseUrl}");
            Console.Out.Flush();

            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
