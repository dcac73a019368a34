// Stand-in server's start: `dotnet run --project stubs/Server` (settings CC_SERVER_DATA, CC_SERVER_PORT).
using System;

namespace StandInServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string data = Environment.GetEnvironmentVariable("CC_SERVER_DATA");
            string port = Environment.GetEnvironmentVariable("CC_SERVER_PORT");
            var server = new Server(string.IsNullOrEmpty(data) ? "ccserver" : data) { LogToConsole = true };
            server.Start(string.IsNullOrEmpty(port) ? 8089 : int.Parse(port));
            Console.WriteLine("Stand-in server on http://" + server.Address + ", data in " + server.Store.Root);
            Console.WriteLine("Point the program at it: CC_HOSTS=*=" + server.Address + " (Ctrl+C stops)");
            server.WaitForShutdown();
        }
    }
}
