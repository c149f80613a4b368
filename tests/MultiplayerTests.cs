using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using RenleNex_2_The_Rise_Of_The;
using Xunit;

public class MultiplayerTests
{
    /// <summary>
    /// Waits for the game's request to be answered and handled, stepping ServerReadyStatus as Game1.Update does
    /// </summary>
    static void Wait()
    {
        for (int i = 0; i < 1000 && !ServerReadyStatus.IsReady; i++)
        {
            Thread.Sleep(10);
            ServerReadyStatus.Update(2f);
        }
        Assert.True(ServerReadyStatus.IsReady);
    }

    static void Send(Request_Type type)
    {
        if (type == Request_Type.Find)
            Multiplayer.Session = new Network_Session(true);
        Multiplayer.SendRequest(type);
        Wait();
        Assert.True(Multiplayer.HaveConnection);
    }

    static PlayerStats Profile(string name)
    {
        return new PlayerStats(false) { Name = name, PrimaryKey = name + "123456" };
    }

    [Fact]
    public void RankedMatchGoesFromHostToChallengerAndBack()
    {
        // The stand-in server in this process, reached the way the game is: through http_proxy
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Task.Run(() => GameServer.Program.Run(listener));
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);

        // World 0: 4 stages of 5 levels, all one level file, so any level a host picks is playable
        File.WriteAllText(Path.Combine(AppContext.BaseDirectory, "multiplayer_test.map"), "");
        LevelStats level = (LevelStats)RuntimeHelpers.GetUninitializedObject(typeof(LevelStats));
        level.path = "multiplayer_test";
        // The game's own lists go back afterwards: they are filled once per process
        List<LevelStats> levels = LevelStatsHandler.Levels;
        List<World> worlds = new List<World>(LevelStatsHandler.Worlds);
        LevelStatsHandler.Levels = new List<LevelStats>() { level };
        LevelStatsHandler.Worlds.Clear();
        LevelStatsHandler.Worlds.Add(new World());
        for (int s = 0; s < 4; s++)
        {
            LevelStatsHandler.Worlds[0].Stages.Add(new Stage());
            for (int l = 0; l < 5; l++)
                LevelStatsHandler.Worlds[0].Stages[s].AddLevel(RaceType.SpeedRun, 0);
        }
        if (UpgradeHandler.Upgrades == null)
            UpgradeHandler.Upgrades = new List<UpgradeTier>();
        Game1 game = (Game1)RuntimeHelpers.GetUninitializedObject(typeof(Game1));
        GC.SuppressFinalize(game);
        game.Player1 = (PlayerClass)RuntimeHelpers.GetUninitializedObject(typeof(PlayerClass));
        Gloable.SetParent(game);

        // The host finds nothing, races a level of its own choosing and submits its best time
        game.Player1.Stats = Profile("alice");
        Send(Request_Type.Find);
        Assert.True(Multiplayer.Host);
        int lvlid = Multiplayer.Session.lvlid;
        Multiplayer.Session.best = 45678;
        Send(Request_Type.Create);
        Assert.Equal(1, game.Player1.Stats.Outstanding);
        Send(Request_Type.Find);
        Assert.True(Multiplayer.Host);
        PlayerStats alice = game.Player1.Stats;

        // The challenger is handed that match, beats the time and submits a win
        game.Player1.Stats = Profile("bob");
        Send(Request_Type.Find);
        Assert.False(Multiplayer.Host);
        Assert.True(Multiplayer.Active);
        Assert.Equal("alice123456", Multiplayer.Session.pkey);
        Assert.Equal("alice", Multiplayer.Session.name);
        Assert.Equal(45678, Multiplayer.Session.ascore);
        Assert.Equal(lvlid, Multiplayer.Session.lvlid);
        Assert.Equal(lvlid, 100 * Multiplayer.Session.world + 10 * Multiplayer.Session.stage + Multiplayer.Session.level);
        Assert.Equal(26, Multiplayer.Session.rank);
        LevelHandler.CurrentLevel = new LevelInfo() { Mode = RaceType.SpeedRun };
        LevelHandler.CurrentSpeedRun = TimeSpan.FromMilliseconds(40000);
        Send(Request_Type.Result);
        Assert.Equal(1, game.Player1.Stats.Win);
        PlayerStats bob = game.Player1.Stats;

        // The host's check turns the challenger's win into its loss, delivered once
        game.Player1.Stats = alice;
        Send(Request_Type.Check);
        Send(Request_Type.Check);
        Assert.Equal(new[] { 0, 0, 1, 0 }, new[] { game.Player1.Stats.Win, game.Player1.Stats.Draw, game.Player1.Stats.Lost, game.Player1.Stats.Outstanding });

        // The board holds the stats last sent with Find, sorted by points
        game.Player1.Stats = bob;
        Send(Request_Type.Find);
        Multiplayer.RefreshLeaderboard();
        Wait();
        List<MultiplayerScore> board = (List<MultiplayerScore>)typeof(Multiplayer).GetField("Leaderboard", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        Assert.Equal(new[] { "bob", "alice" }, board.Select(x => x.Name));
        Assert.Equal(new[] { 3, 0 }, board.Select(x => x.Score));
        // The player's own row shows their record from the board
        Assert.Equal(new object[] { 1, 0, 0, 1, 3, "1" }, new[] { "w", "d", "l", "p", "points", "rankString" }.Select(f => typeof(Multiplayer).GetField(f, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)));

        // A find answered after the search was stopped, and a board whose last record is cut
        // short, each leave the server free for the next request
        Multiplayer.Session = new Network_Session(false);
        Multiplayer.SendRequest(Request_Type.Find);
        Wait();
        TcpListener cut = new TcpListener(IPAddress.Loopback, 0);
        cut.Start();
        Task.Run(() =>
        {
            using (TcpClient client = cut.AcceptTcpClient())
            {
                NetworkStream stream = client.GetStream();
                stream.Read(new byte[4096], 0, 4096);
                byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 14\r\nConnection: close\r\n\r\n#nbob123456#w1");
                stream.Write(reply, 0, reply.Length);
            }
        });
        IWebProxy proxy = WebRequest.DefaultWebProxy;
        WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)cut.LocalEndpoint).Port);
        Multiplayer.RefreshLeaderboard();
        Wait();
        WebRequest.DefaultWebProxy = proxy;
        LevelStatsHandler.Levels = levels;
        LevelStatsHandler.Worlds.Clear();
        LevelStatsHandler.Worlds.AddRange(worlds);
    }
}
