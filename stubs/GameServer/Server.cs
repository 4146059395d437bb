// Stands in for the game's server: listens on loopback, answers each frame of the game by its
// opCode from its own state (sign-in days and finished seven-day tasks per actorFlag, the gift
// codes used by anyone) and its files, and tells the time. The state is read at start from
// ServerState.bin in the data folder and written there after each answer that may change it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;

namespace GameServer
{
    public class Server
    {
        // Requests; each reply's opCode is one above.
        const short Sign = 104, Code = 106, Task = 112, TaskToday = 114, Announcement = 118, Time = 120;

        [Serializable]
        class Player
        {
            public long UserId;
            public List<DateTime> SignDays = new List<DateTime>();
            public DateTime LastSign;
            public DateTime? TaskStart;
            public HashSet<long> FinishedTasks = new HashSet<long>();
        }

        private readonly ServerData data;
        private readonly string statePath;
        private Dictionary<string, Player> players = new Dictionary<string, Player>();
        private HashSet<string> usedCodes = new HashSet<string>();
        private TcpListener listener;

        public int Port { get; private set; }

        public Server(string dataFolder)
        {
            data = ServerData.Load(dataFolder);
            statePath = Path.Combine(dataFolder, "ServerState.bin");
            if (File.Exists(statePath))
            {
                using (FileStream file = File.OpenRead(statePath))
                {
                    players = (Dictionary<string, Player>)new BinaryFormatter().Deserialize(file);
                    usedCodes = (HashSet<string>)new BinaryFormatter().Deserialize(file);
                }
            }
        }

        /// <summary>Listens on 127.0.0.1:port (0 picks a free port) and answers on background threads.</summary>
        public int Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Thread accept = new Thread(AcceptLoop) { IsBackground = true };
            accept.Start();
            return Port;
        }

        public void Stop()
        {
            listener.Stop();
        }

        void AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                Thread talk = new Thread(() => Talk(client)) { IsBackground = true };
                talk.Start();
            }
        }

        void Talk(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    short opCode;
                    FrameReader body;
                    while (Codec.ReadFrame(stream, out opCode, out body))
                    {
                        byte[] reply;
                        lock (players)
                        {
                            reply = Codec.MakeFrame((short)(opCode + 1), Answer(opCode, body));
                            if (opCode != Announcement && opCode != Time)
                                SaveState();
                        }
                        stream.Write(reply, 0, reply.Length);
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("connection dropped: " + e.Message);
                }
            }
        }

        void SaveState()
        {
            using (FileStream file = File.Create(statePath))
            {
                new BinaryFormatter().Serialize(file, players);
                new BinaryFormatter().Serialize(file, usedCodes);
            }
        }

        byte[] Answer(short opCode, FrameReader body)
        {
            switch (opCode)
            {
                case Sign:
                    return AnswerSign(body.ReadString(), body.ReadString());
                case Code:
                    return AnswerCode(body.ReadString(), body.ReadString(), body.ReadString());
                case Task:
                    return AnswerTask(body.ReadString(), body.ReadString());
                case TaskToday:
                    return AnswerTaskToday(body.ReadString(), body.ReadString(), body.ReadLong());
                case Announcement:
                    return AnswerAnnouncement(body.ReadString());
                case Time:
                    return new FrameWriter().WriteLong(JavaMillis(DateTime.Now)).ToArray();
                default:
                    throw new InvalidDataException("unknown opCode " + opCode);
            }
        }

        /// <summary>Once a day: 1 signed now, -2 already signed today.</summary>
        byte[] AnswerSign(string version, string actorFlag)
        {
            FrameWriter reply = new FrameWriter();
            if (!VersionAccepted(version, reply))
            {
                return reply.ToArray();
            }
            Player player = PlayerOf(actorFlag);
            DateTime today = DateTime.Today;
            sbyte result = -2;
            if (!player.SignDays.Contains(today))
            {
                player.SignDays.Add(today);
                player.LastSign = DateTime.Now;
                result = 1;
            }
            int continuous = 0;
            while (player.SignDays.Contains(today.AddDays(-continuous)))
            {
                continuous++;
            }
            return reply.WriteLong(player.UserId)
                .WriteByte(result)
                .WriteLong(JavaMillis(player.LastSign))
                .WriteInt(continuous)
                .WriteInt(player.SignDays.Count)
                .WriteInt(player.SignDays.Count(day => day > today.AddDays(-30)))
                .ToArray();
        }

        /// <summary>1 granted, -2 used before, -4 unknown.</summary>
        byte[] AnswerCode(string version, string actorFlag, string code)
        {
            FrameWriter reply = new FrameWriter();
            if (!VersionAccepted(version, reply))
            {
                return reply.ToArray();
            }
            Player player = PlayerOf(actorFlag);
            GiftCode gift = data.GiftCodes.FirstOrDefault(g => g.Code == code);
            sbyte result;
            if (gift == null)
            {
                result = -4;
            }
            else if (usedCodes.Contains(code))
            {
                result = -2;
            }
            else
            {
                usedCodes.Add(code);
                result = 1;
            }
            return reply.WriteLong(player.UserId)
                .WriteByte(result)
                .WriteLong(result == 1 ? gift.Item : 0)
                .WriteInt(result == 1 ? gift.Count : 0)
                .ToArray();
        }

        /// <summary>The player's day (1 on the first task request) and every task with its state.</summary>
        byte[] AnswerTask(string version, string actorFlag)
        {
            FrameWriter reply = new FrameWriter();
            if (!VersionAccepted(version, reply))
            {
                return reply.ToArray();
            }
            Player player = PlayerOf(actorFlag);
            reply.WriteLong(player.UserId).WriteInt(DayOf(player)).WriteInt(data.Tasks.Count);
            foreach (SevenDayTask task in data.Tasks)
            {
                reply.WriteInt(task.Day)
                    .WriteLong(task.TaskId)
                    .WriteByte((sbyte)(player.FinishedTasks.Contains(task.TaskId) ? 1 : 0))
                    .WriteLong(JavaMillis(player.TaskStart.Value.AddDays(task.Day - 1)));
            }
            return reply.ToArray();
        }

        /// <summary>
        /// A task is submitted once: TaskId -1 unknown, DayIndex -1 done before, Result 1 on its day;
        /// otherwise Failreason is its day minus today's (positive: too early; negative: late, and
        /// recorded).
        /// </summary>
        byte[] AnswerTaskToday(string version, string actorFlag, long taskId)
        {
            FrameWriter reply = new FrameWriter();
            if (!VersionAccepted(version, reply))
            {
                return reply.ToArray();
            }
            Player player = PlayerOf(actorFlag);
            int today = DayOf(player);
            SevenDayTask task = data.Tasks.FirstOrDefault(t => t.TaskId == taskId);
            reply.WriteLong(player.UserId);
            if (task == null)
            {
                return reply.WriteLong(-1).WriteInt(today).WriteByte(0).WriteInt(0).ToArray();
            }
            if (player.FinishedTasks.Contains(taskId))
            {
                return reply.WriteLong(taskId).WriteInt(-1).WriteByte(0).WriteInt(0).ToArray();
            }
            int early = task.Day - today;
            if (early <= 0)
            {
                player.FinishedTasks.Add(taskId);
            }
            return reply.WriteLong(taskId).WriteInt(today).WriteByte((sbyte)(early == 0 ? 1 : 0)).WriteInt(early).ToArray();
        }

        /// <summary>The notices, the switches, and for a refused version the update address.</summary>
        byte[] AnswerAnnouncement(string version)
        {
            FrameWriter reply = new FrameWriter().WriteInt(data.Notices.Count);
            foreach (Notice notice in data.Notices)
            {
                reply.WriteString(notice.Text).WriteLong(JavaMillis(notice.Created));
            }
            foreach (sbyte value in data.Switches)
            {
                reply.WriteByte(value);
            }
            if (version == data.Version)
            {
                return reply.WriteByte(1).ToArray();
            }
            return reply.WriteByte(0).WriteString("http://127.0.0.1:" + Port + "/update").ToArray();
        }

        bool VersionAccepted(string version, FrameWriter reply)
        {
            bool accepted = version == data.Version;
            reply.WriteByte((sbyte)(accepted ? 1 : 0));
            return accepted;
        }

        Player PlayerOf(string actorFlag)
        {
            Player player;
            if (!players.TryGetValue(actorFlag, out player))
            {
                player = new Player { UserId = players.Count + 1 };
                players.Add(actorFlag, player);
            }
            return player;
        }

        /// <summary>Day 1 is the day of the player's first task request.</summary>
        static int DayOf(Player player)
        {
            if (player.TaskStart == null)
            {
                player.TaskStart = DateTime.Today;
            }
            return (DateTime.Today - player.TaskStart.Value).Days + 1;
        }

        static long JavaMillis(DateTime time)
        {
            return (long)(time.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
        }
    }
}
