/*
 * Starts the local stand-in for the ValroVia service (stub, see LockerServer.cs) and prints its
 * address. Usage: dotnet run --project stubs/ValroViaServer [port]   (default port 5480)
 */
using System;
using System.IO;
using System.Threading;

namespace ValroViaServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var port = args.Length > 0 ? args[0] : "5480";
            var server = new LockerServer("http://127.0.0.1:" + port + "/",
                Path.Combine(AppContext.BaseDirectory, "locker.json"));
            Console.WriteLine("ValroVia local server listening on " + server.Address);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
