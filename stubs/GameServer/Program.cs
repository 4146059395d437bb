// Stands in for the game's server: the console start (mono GameServer.exe, as ./play runs it).
// The port comes from the game's ServerSetting.txt ("127.0.0.1:N"), copied beside the program;
// its data files and its state are beside it too.
// Prints "listening on 127.0.0.1:N" when ready and runs until it is stopped.
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static void Main()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            int port = int.Parse(File.ReadAllText(Path.Combine(folder, "ServerSetting.txt")).Trim().Split(':')[1]);
            Server server = new Server(folder);
            server.Start(port);
            Console.WriteLine("listening on 127.0.0.1:" + server.Port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
