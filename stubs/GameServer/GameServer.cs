// Stand-in for the game's server, in-process. It keeps its state in memory, loaded from a seed JSON
// file (the environment variable GAME_SEED names it; stubs/GameServer/seed.json is the default),
// and computes every answer from that state and the request. The server the game starts by itself
// also keeps its state between runs in the folder GAME_SERVER_DATA (default .server/), as a real
// server would; one started on a seed by a test keeps nothing. A handler is a method On(CG_x_Msg)
// of this class; the design tables it needs are read from the game's res/table files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using LitJson;

public partial class GameServer
{
    private static GameServer instance;

    public static string DefaultSeed = Path.Combine(AppContext.BaseDirectory, "seed.json");
    public static string TableFolder = Path.Combine(AppContext.BaseDirectory, "res", "table");

    public ServerState State;
    public bool Connected = true;
    /// <summary>
    /// The setting GAME_SERVER_DROP_AFTER=N drops the connection once, after the N-th request of
    /// the run, as a network that goes away would.
    /// </summary>
    private int dropAfter = int.TryParse(Environment.GetEnvironmentVariable("GAME_SERVER_DROP_AFTER"), out int n) ? n : 0;
    private int handled;
    private ServerPlayer player;
    private readonly Random random;
    private readonly Dictionary<Type, MethodInfo> handlers = new Dictionary<Type, MethodInfo>();

    public static GameServer Instance
    {
        get
        {
            if (instance == null)
            {
                string file = StateFile("game.json");
                Start(File.ReadAllText(File.Exists(file) ? file : Environment.GetEnvironmentVariable("GAME_SEED") ?? DefaultSeed));
                instance.stateFile = file;
            }
            return instance;
        }
    }

    private string stateFile;

    /// <summary>A file of the folder where the servers keep their state between runs.</summary>
    public static string StateFile(string name)
    {
        string dir = Environment.GetEnvironmentVariable("GAME_SERVER_DATA") ?? Path.Combine(Directory.GetCurrentDirectory(), ".server");
        Directory.CreateDirectory(dir);
        return Path.Combine(dir, name);
    }

    /// <summary>Starts a server on a seed (its JSON text).</summary>
    public static GameServer Start(string seedJson, int randomSeed = 0)
    {
        ServerState state = JsonMapper.ToObject<ServerState>(seedJson);
        started = Math.Max(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), state.savedAt) - (long)(UnityEngine.Time.realtimeSinceStartup * 1000);
        instance = new GameServer(state, randomSeed);
        return instance;
    }

    private void Save()
    {
        State.savedAt = Now();
        if (stateFile != null)
            File.WriteAllText(stateFile, JsonMapper.ToJson(State));
    }

    private GameServer(ServerState state, int randomSeed)
    {
        State = state;
        random = randomSeed == 0 ? new Random() : new Random(randomSeed);
        foreach (MethodInfo m in typeof(GameServer).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic))
        {
            ParameterInfo[] ps = m.GetParameters();
            if (m.Name == "On" && ps.Length == 1)
                handlers[ps[0].ParameterType] = m;
        }
    }

    public ServerPlayer CurrentPlayer
    {
        get { return player; }
    }

    /// <summary>The answer to a request of the logged-in player.</summary>
    public object Handle(object request)
    {
        MethodInfo handler;
        if (!handlers.TryGetValue(request.GetType(), out handler))
            return Error("未知的请求");
        if (player == null)
            return Error("未登录");
        try
        {
            FinishUpgrades(player);
            return handler.Invoke(this, new[] { request });
        }
        catch (TargetInvocationException e)
        {
            return Error(e.InnerException.Message);
        }
        finally
        {
            Save();
            if (++handled == dropAfter)
                Connected = false;
        }
    }

    /// <summary>
    /// Logs an account in: its player, made from the seed's new-player template on the first
    /// entry. Returns the reason of a refusal, or null; isNew tells a first entry.
    /// </summary>
    public EmErrorNotice? Enter(long uid, out bool isNew, out string text)
    {
        isNew = false;
        text = null;
        if (State.serverState == 1)
            return EmErrorNotice.LOGIN_Fix;
        if (State.serverState == 2 && !State.whiteList.Contains(uid))
            return EmErrorNotice.PLATFORM_WHITE;
        ServerPlayer p = State.players.Find(x => x.uid == uid);
        if (p == null)
        {
            p = JsonMapper.ToObject<ServerPlayer>(JsonMapper.ToJson(State.newPlayer));
            p.uid = uid;
            State.players.Add(p);
            // The template's friends and guild take the new player in.
            foreach (long f in p.friends)
                State.players.Find(x => x.uid == f).friends.Add(uid);
            ServerGuild guild = State.guilds.Find(g => g.id == p.guildId);
            if (guild != null)
            {
                guild.members.Add(uid);
                guild.jobs.Add((int)GuildMemberJob.Normal);
            }
        }
        // A player is new until the role has its name (one who left at the name step too).
        isNew = string.IsNullOrEmpty(p.name);
        if (p.banned)
        {
            text = p.banText;
            return EmErrorNotice.PLATFORM_BLACK;
        }
        player = p;
        finished.Clear();
        Save();
        return null;
    }

    public void Disconnect()
    {
        Connected = false;
    }

    public void Reconnect()
    {
        Connected = true;
    }

    private static GC_Error_Msg Error(string message)
    {
        return new GC_Error_Msg { message = message };
    }

    private static readonly Dictionary<string, object> tables = new Dictionary<string, object>();

    /// <summary>The rows of a design table, read once from res/table.</summary>
    private static T[] Table<T>()
    {
        object rows;
        if (!tables.TryGetValue(typeof(T).Name, out rows))
            tables[typeof(T).Name] = rows = JsonMapper.ToObject<T[]>(File.ReadAllText(Path.Combine(TableFolder, typeof(T).Name + ".json")));
        return (T[])rows;
    }

    // The server keeps time by the game's clock: at the start the later of the wall clock and the
    // time of the last save (the game's time can run ahead of the wall clock), then the engine's time.
    private static long started;

    private static long Now()
    {
        return started + (long)(UnityEngine.Time.realtimeSinceStartup * 1000);
    }

    /// <summary>The game clock's date (UTC), for the sign-in's day and the season.</summary>
    private static DateTime Today()
    {
        return DateTimeOffset.FromUnixTimeMilliseconds(Now()).UtcDateTime;
    }
}
