// The stand-in server's per-run state in memory (accounts, heroes, each area's own part of a hero), and the game's tables in data/ that its plain rules read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GameServer
{
    public sealed class Account
    {
        public long Id;
        /// <summary>The sign-in's user id (or token) that the account was made for.</summary>
        public string Uid;
        public ulong Token;
        public int LastWorld;
        public readonly List<Hero> Heroes = new List<Hero>();
        readonly Dictionary<Type, object> parts = new Dictionary<Type, object>();

        /// <summary>An area's own state of this account (made on first use).</summary>
        public T Part<T>() where T : new()
        {
            if (!parts.TryGetValue(typeof(T), out object p))
                parts[typeof(T)] = p = new T();
            return (T)p;
        }
    }

    public sealed class Hero
    {
        public long Id;
        public Account Account;
        public string Name;
        /// <summary>The class (character type) chosen at creation.</summary>
        public int Class;
        public int Level = 1;
        public long Exp;
        /// <summary>Goods by the game's goods type number.</summary>
        public readonly Dictionary<int, long> Goods = new Dictionary<int, long>();
        public float X, Y, Z;
        public int MapId;
        readonly Dictionary<Type, object> parts = new Dictionary<Type, object>();

        /// <summary>An area's own state of this hero (its items, skills, quests ...), made on first use.</summary>
        public T Part<T>() where T : new()
        {
            if (!parts.TryGetValue(typeof(T), out object p))
                parts[typeof(T)] = p = new T();
            return (T)p;
        }
    }

    public static class State
    {
        static long s_NextId = 1000;

        public static readonly Dictionary<string, Account> Accounts = new Dictionary<string, Account>();
        public static readonly Dictionary<long, Hero> Heroes = new Dictionary<long, Hero>();

        public static long NextId()
        {
            return ++s_NextId;
        }

        /// <summary>The account of a sign-in's user id, made on first sign-in.</summary>
        public static Account AccountOf(string uid)
        {
            if (!Accounts.TryGetValue(uid, out Account a))
                Accounts[uid] = a = new Account { Id = NextId(), Uid = uid };
            return a;
        }

        public static Account AccountById(long id)
        {
            return Accounts.Values.FirstOrDefault(a => a.Id == id);
        }

        public static Hero HeroByName(string name)
        {
            return Heroes.Values.FirstOrDefault(h => h.Name == name);
        }

        /// <summary>The world-map session of a hero, if it is in the world now.</summary>
        public static Session SessionOf(Hero hero, Channel channel = Channel.World)
        {
            return Server.Sessions(channel).FirstOrDefault(s => s.Hero == hero || (channel == Channel.Chat && s.Account == hero.Account));
        }
    }

    /// <summary>The game's tables (data/Resources/Data/Table/GameData/*.csv): a header line, then rows split on commas.</summary>
    public static class Tables
    {
        static readonly Dictionary<string, List<Dictionary<string, string>>> s_Tables = new Dictionary<string, List<Dictionary<string, string>>>();

        public static string DataFolder()
        {
            string env = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
            if (!string.IsNullOrEmpty(env))
                return env;
            foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
                for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                    if (File.Exists(Path.Combine(d.FullName, "host", "Host.csproj")))
                        return Path.Combine(d.FullName, "data");
            return "data";
        }

        /// <summary>The rows of a table by column name; none when data/ has no such table.</summary>
        public static List<Dictionary<string, string>> Rows(string table)
        {
            lock (s_Tables)
            {
                if (s_Tables.TryGetValue(table, out List<Dictionary<string, string>> rows))
                    return rows;
                rows = new List<Dictionary<string, string>>();
                string file = Path.Combine(DataFolder(), "Resources", "Data", "Table", "GameData", table + ".csv");
                if (File.Exists(file))
                {
                    string[] lines = File.ReadAllLines(file).Where(l => l.Trim().Length > 0).ToArray();
                    string[] head = lines.Length > 0 ? lines[0].Split(',') : new string[0];
                    foreach (string line in lines.Skip(1))
                    {
                        string[] cells = line.Split(',');
                        Dictionary<string, string> row = new Dictionary<string, string>();
                        for (int i = 0; i < head.Length && i < cells.Length; i++)
                            row[head[i].Trim()] = cells[i].Trim();
                        rows.Add(row);
                    }
                }
                s_Tables[table] = rows;
                return rows;
            }
        }

        public static int Int(Dictionary<string, string> row, string column, int otherwise = 0)
        {
            return row != null && row.TryGetValue(column, out string v) && int.TryParse(v, out int n) ? n : otherwise;
        }
    }
}
