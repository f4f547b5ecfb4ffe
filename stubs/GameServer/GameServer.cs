// Stand-in for the game's online server (saves, share codes, coins sent between friends, friend
// code checks, the ranking by period): a small in-process service that keeps its players in a JSON
// file in Folder and computes every answer from them. It never calls an outside host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

public static class GameServer
{
    private const string CodeLetters = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
    /// <summary>
    /// Folder of the players file (the host sets it from --server or MD5_SERVER).
    /// </summary>
    public static string Folder { get; set; } = AppContext.BaseDirectory;

    /// <summary>
    /// Records the player, makes its share code once and hands the coins it sends to the player
    /// whose code it entered. Returns "c" (coins accepted) and "mc" (its share code), as strings.
    /// </summary>
    public static Hashtable Save(Hashtable player)
    {
        var players = Load();
        var id = Convert.ToString(player["Id"]);
        ServerPlayer me;
        if (!players.TryGetValue(id, out me))
        {
            me = new ServerPlayer();
            players[id] = me;
        }
        me.Name = player["Name"] as string;
        me.FriendCode = player["FriendCode"] as string;
        me.YorkLevel = Convert.ToInt32(player["YorkLevel"]);
        me.PugLevel = Convert.ToInt32(player["PugLevel"]);
        me.PoodleLevel = Convert.ToInt32(player["PoodleLevel"]);
        me.FoxLevel = Convert.ToInt32(player["FoxLevel"]);
        me.Score = Convert.ToInt64(player["Score"]);
        me.MissionsDone = Convert.ToInt32(player["MissionsDone"]);
        me.Platform = player["Platform"] as string;
        me.LastSave = DateTime.Now;
        if (me.Code == null)
        {
            me.Code = NewCode(players);
        }
        var coins = Convert.ToInt32(player["CoinsToSend"]);
        var friend = FindByCode(players, me.FriendCode);
        if (coins > 0 && friend != null && friend != me)
        {
            friend.Rewards.Add(new ServerReward { Name = me.Name, Coins = coins });
        }
        else
        {
            coins = 0;
        }
        Store(players);
        return new Hashtable { { "c", coins.ToString() }, { "mc", me.Code } };
    }

    /// <summary>
    /// Hands out, once, the coins other players sent to this one: "rewards" of {Name, Coins}.
    /// </summary>
    public static Hashtable GetFriendCoins(string playerId)
    {
        var players = Load();
        var rewards = new ArrayList();
        ServerPlayer me;
        if (players.TryGetValue(playerId, out me) && me.Rewards.Count > 0)
        {
            foreach (var reward in me.Rewards)
            {
                rewards.Add(new Hashtable { { "Name", reward.Name }, { "Coins", reward.Coins } });
            }
            me.Rewards.Clear();
            Store(players);
        }
        return new Hashtable { { "rewards", rewards } };
    }

    /// <summary>
    /// "isValid": the code is the share code of a known player other than this one.
    /// </summary>
    public static Hashtable ValidateFriendCode(string playerId, string code)
    {
        var players = Load();
        var owner = FindByCode(players, code);
        return new Hashtable { { "isValid", owner != null && owner != players.GetValueOrDefault(playerId) } };
    }

    /// <summary>
    /// The ranking of a period (Daily, Weekly, Monthly or General): players whose last save falls in
    /// the period, best score first, and this player's own entry ("me", null when unknown).
    /// </summary>
    public static Hashtable Ranking(string playerId, string period)
    {
        var players = Load();
        var today = DateTime.Today;
        DateTime start;
        switch (period)
        {
            case "Daily": start = today; break;
            case "Weekly": start = today.AddDays(-(((int)today.DayOfWeek + 6) % 7)); break;
            case "Monthly": start = new DateTime(today.Year, today.Month, 1); break;
            default: start = DateTime.MinValue; break;
        }
        var ranking = new ArrayList();
        foreach (var p in players.Values.Where(p => p.LastSave >= start).OrderByDescending(p => p.Score))
        {
            ranking.Add(Entry(p));
        }
        ServerPlayer me;
        var result = new Hashtable { { "me", players.TryGetValue(playerId, out me) ? Entry(me) : null }, { "ranking", ranking } };
        return new Hashtable { { period, result } };
    }

    private static Hashtable Entry(ServerPlayer p)
    {
        return new Hashtable
        {
            { "PlayerName", p.Name }, { "YorkLevel", p.YorkLevel }, { "PugLevel", p.PugLevel },
            { "PoodleLevel", p.PoodleLevel }, { "FoxLevel", p.FoxLevel }, { "Score", p.Score },
            { "MissionsDone", p.MissionsDone }, { "Platform", p.Platform },
        };
    }

    private static ServerPlayer FindByCode(Dictionary<string, ServerPlayer> players, string code)
    {
        return code == null ? null : players.Values.FirstOrDefault(p => p.Code == code);
    }

    private static string NewCode(Dictionary<string, ServerPlayer> players)
    {
        string code;
        do
        {
            var letters = new char[6];
            for (int i = 0; i < letters.Length; i++)
            {
                letters[i] = CodeLetters[Random.Shared.Next(CodeLetters.Length)];
            }
            code = new string(letters);
        }
        while (FindByCode(players, code) != null);
        return code;
    }

    private static string FilePath
    {
        get { return Path.Combine(Folder, "server.json"); }
    }

    private static Dictionary<string, ServerPlayer> Load()
    {
        if (!File.Exists(FilePath))
        {
            return new Dictionary<string, ServerPlayer>();
        }
        return JsonSerializer.Deserialize<Dictionary<string, ServerPlayer>>(File.ReadAllText(FilePath));
    }

    private static void Store(Dictionary<string, ServerPlayer> players)
    {
        Directory.CreateDirectory(Folder);
        File.WriteAllText(FilePath, JsonSerializer.Serialize(players));
    }

    /// <summary>
    /// A player as the server keeps it.
    /// </summary>
    private class ServerPlayer
    {
        public string Name { get; set; }
        public string Code { get; set; }
        public string FriendCode { get; set; }
        public int YorkLevel { get; set; }
        public int PugLevel { get; set; }
        public int PoodleLevel { get; set; }
        public int FoxLevel { get; set; }
        public long Score { get; set; }
        public int MissionsDone { get; set; }
        public string Platform { get; set; }
        public DateTime LastSave { get; set; }
        public List<ServerReward> Rewards { get; set; } = new List<ServerReward>();
    }

    /// <summary>
    /// Coins a player sent, waiting for the player whose code it entered.
    /// </summary>
    private class ServerReward
    {
        public string Name { get; set; }
        public int Coins { get; set; }
    }
}
