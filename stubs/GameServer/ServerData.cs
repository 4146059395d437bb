// Stands in for the game's server: what it reads from its files beside the program
// (GiftCodes.txt, SevenTasks.txt, Announcements.txt; '#' starts a comment line).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace GameServer
{
    public class GiftCode
    {
        public string Code;
        public long Item;
        public int Count;
    }

    public class SevenDayTask
    {
        public long TaskId;
        public int Day;
    }

    public class Notice
    {
        public DateTime Created;
        public string Text;
    }

    public class ServerData
    {
        public List<GiftCode> GiftCodes = new List<GiftCode>();
        public List<SevenDayTask> Tasks = new List<SevenDayTask>();
        public List<Notice> Notices = new List<Notice>();
        public sbyte[] Switches = new sbyte[3];
        public string Version;

        /// <summary>
        /// GiftCodes.txt: "code item count" (item a KeyType index); SevenTasks.txt: "taskId day";
        /// Announcements.txt: "version accepted", "switches codeButton friendRank appMayOpen" and
        /// "notice yyyy-MM-dd text".
        /// </summary>
        public static ServerData Load(string folder)
        {
            ServerData data = new ServerData();
            foreach (string[] words in Lines(folder, "GiftCodes.txt", 3))
            {
                data.GiftCodes.Add(new GiftCode { Code = words[0], Item = long.Parse(words[1]), Count = int.Parse(words[2]) });
            }
            foreach (string[] words in Lines(folder, "SevenTasks.txt", 2))
            {
                data.Tasks.Add(new SevenDayTask { TaskId = long.Parse(words[0]), Day = int.Parse(words[1]) });
            }
            data.Tasks = data.Tasks.OrderBy(task => task.Day).ToList();
            foreach (string[] words in Lines(folder, "Announcements.txt", 2))
            {
                if (words[0] == "version")
                {
                    data.Version = words[1];
                }
                else if (words[0] == "switches")
                {
                    data.Switches = words[1].Split(' ').Select(sbyte.Parse).ToArray();
                }
                else if (words[0] == "notice")
                {
                    string[] notice = words[1].Split(new[] { ' ' }, 2);
                    data.Notices.Add(new Notice { Created = DateTime.ParseExact(notice[0], "yyyy-MM-dd", CultureInfo.InvariantCulture), Text = notice[1] });
                }
            }
            return data;
        }

        /// <summary>The lines of a file that are not empty or comments, cut in at most count words
        /// (the last keeps its spaces: a notice ending in a space closes the game).</summary>
        static IEnumerable<string[]> Lines(string folder, string file, int count)
        {
            return File.ReadAllLines(Path.Combine(folder, file))
                .Where(line => line.Trim().Length > 0 && !line.StartsWith("#"))
                .Select(line => line.Split(new[] { ' ' }, count));
        }
    }
}
