// Stands in for the game's server: the console start.
//   mono GameServer.exe [--port N | --setting FILE] [--data FOLDER]
// The port comes from --port, else from the setting file ("127.0.0.1:N"; by default the game's
// ServerSetting.txt, copied beside the program). --data is the folder of GiftCodes.txt,
// SevenTasks.txt and Announcements.txt (default: beside the program).
// Prints "listening on 127.0.0.1:N" when ready and runs until it is stopped.
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            string setting = Path.Combine(folder, "ServerSetting.txt");
            string dataFolder = folder;
            int port = -1;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port")
                {
                    port = int.Parse(args[i + 1]);
                }
                else if (args[i] == "--setting")
                {
                    setting = args[i + 1];
                }
                else if (args[i] == "--data")
                {
                    dataFolder = args[i + 1];
                }
                else
                {
                    Console.Error.WriteLine("usage: GameServer.exe [--port N | --setting FILE] [--data FOLDER]");
                    return 2;
                }
            }
            if (port < 0)
            {
                port = int.Parse(File.ReadAllText(setting).Trim().Split(':')[1]);
            }
            Server server = new Server(dataFolder);
            server.Start(port);
            Console.WriteLine("listening on 127.0.0.1:" + server.Port);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
