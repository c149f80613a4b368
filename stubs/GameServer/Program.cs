// Stand-in for the game's multiplayer server: keeps players and matches in memory and answers the five requests of src/RenleNex_2_The_Rise_Of_The/Multiplayer.cs on 127.0.0.1, reached as an http_proxy.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace GameServer
{
    /// <summary>
    /// A ranking match a host created; Result is the challenger's r (Draw 0, Win 1, Lost 2), -1 until sent
    /// </summary>
    class Match
    {
        public int Id;
        public string Host;
        public int Rank;
        public int LvlId;
        public int Score;
        public bool Taken;
        public int Result = -1;
        public bool Delivered;
    }

    /// <summary>
    /// A player's stats, as last sent with findmatch3.php
    /// </summary>
    class Player
    {
        public string Pkey;
        public int Win;
        public int Draw;
        public int Lost;

        /// <summary>
        /// The game's own points formula (Multiplayer.GetLeaderboardResult)
        /// </summary>
        public int Points()
        {
            int p = Win + Draw + Lost;
            if (p == 0)
                return 0;
            float winR = (float)Win / (float)p;
            return (int)(((Win * 3) + Draw) * (winR * winR));
        }
    }

    public class Program
    {
        static List<Match> Matches = new List<Match>();
        static Dictionary<string, Player> Players = new Dictionary<string, Player>();

        /// <summary>
        /// GameServer PORT
        /// </summary>
        public static void Main(string[] args)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, Convert.ToInt32(args[0]));
            listener.Start();
            Console.WriteLine("Listening on 127.0.0.1:" + args[0]);
            Run(listener);
        }

        /// <summary>
        /// Serves every connection of a started listener, one request each
        /// </summary>
        public static void Run(TcpListener listener)
        {
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                Task.Run(() => Serve(client));
            }
        }

        static void Serve(TcpClient client)
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                // "GET http://host/database/multiplayer/x.php?a=1 HTTP/1.1" from a proxy client, or "GET /x.php?a=1 HTTP/1.1"
                string line = reader.ReadLine();
                if (line == null)
                    return;
                string header = reader.ReadLine();
                while (!string.IsNullOrEmpty(header))
                    header = reader.ReadLine();
                string[] parts = line.Split(' ');
                Uri uri = new Uri(new Uri("http://localhost"), parts.Length > 1 ? parts[1] : "/");
                Dictionary<string, string> query = new Dictionary<string, string>();
                foreach (string pair in uri.Query.TrimStart('?').Split('&'))
                {
                    int eq = pair.IndexOf('=');
                    if (eq > 0)
                        query[pair.Substring(0, eq)] = Uri.UnescapeDataString(pair.Substring(eq + 1));
                }
                string body;
                lock (Matches)
                    body = Answer(Path.GetFileName(uri.AbsolutePath), query);
                Console.WriteLine(line + " -> " + (body == null ? "404" : body.Replace("\n", " ")));
                string status = body == null ? "404 Not Found" : "200 OK";
                byte[] content = Encoding.UTF8.GetBytes(body ?? "");
                byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n");
                stream.Write(head, 0, head.Length);
                stream.Write(content, 0, content.Length);
            }
        }

        static string Get(Dictionary<string, string> query, string name)
        {
            string value;
            return query.TryGetValue(name, out value) ? value : "";
        }

        static int GetInt(Dictionary<string, string> query, string name)
        {
            int value;
            int.TryParse(Get(query, name), out value);
            return value;
        }

        /// <summary>
        /// The body for one request, or null for an unknown page
        /// </summary>
        static string Answer(string page, Dictionary<string, string> query)
        {
            string pkey = Get(query, "pkey");
            switch (page)
            {
                case "findmatch3.php":
                    {
                        // The only place the server learns a player's stats
                        if (pkey != "")
                        {
                            if (!Players.ContainsKey(pkey))
                                Players[pkey] = new Player() { Pkey = pkey };
                            Players[pkey].Win = GetInt(query, "win");
                            Players[pkey].Draw = GetInt(query, "draw");
                            Players[pkey].Lost = GetInt(query, "lost");
                        }
                        int rank = GetInt(query, "rank");
                        Match m = Matches.Where(x => !x.Taken && x.Host != pkey).OrderBy(x => Math.Abs(x.Rank - rank)).ThenBy(x => x.Id).FirstOrDefault();
                        if (m == null)
                            return "none";
                        m.Taken = true;
                        return "^" + m.Host + "^\n%" + m.Score + "%\n@" + m.LvlId + "@\n#" + m.Id + "#\n~" + m.Rank + "~\n";
                    }
                case "creatematch.php":
                    Matches.Add(new Match() { Id = Matches.Count + 1, Host = pkey, Rank = Math.Clamp(GetInt(query, "rank"), 0, 26), LvlId = GetInt(query, "lvlid"), Score = GetInt(query, "score") });
                    return "ok";
                case "results.php":
                    {
                        Match m = Matches.FirstOrDefault(x => x.Id == GetInt(query, "ui"));
                        int r = GetInt(query, "r");
                        if (m != null && m.Result < 0 && r >= 0 && r <= 2)
                            m.Result = r;
                        return "ok";
                    }
                case "checkresults.php":
                    {
                        StringBuilder sb = new StringBuilder();
                        foreach (Match m in Matches.Where(x => x.Host == pkey && x.Result >= 0 && !x.Delivered))
                        {
                            sb.Append("#" + m.Result + "\n");
                            m.Delivered = true;
                        }
                        return sb.ToString();
                    }
                case "multiplayerboard.php":
                    {
                        StringBuilder sb = new StringBuilder();
                        foreach (Player p in Players.Values.OrderByDescending(x => x.Points()))
                            sb.Append("#n" + p.Pkey + "##w" + p.Win + "##d" + p.Draw + "##l" + p.Lost + "##p" + p.Points() + "#\n");
                        return sb.ToString();
                    }
            }
            return null;
        }
    }
}
