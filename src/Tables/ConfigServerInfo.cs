using System.Collections.Generic;
using System.IO;
using LitJson;

/// <summary>
/// The servers of each build, by id (0 develop, 101 China, 102 Japan, 103 Taiwan, 104 default, 201
/// Canada, 202 USA, 401 Douyu, 501 pre-release); type 2 marks the world servers. Read from
/// Resources/ConfigServerInfo.json, which ships with the game.
/// </summary>
public class ConfigServerInfo
{
    public int id;
    public int type;
    public string Server;
    public string Version;
    public string AndroidBatch;
    public string DataDir;
    public LanguageType DefaultLanguage;
    public string Area;
    public string CountryCode;
    public List<ReLoginType> LonginList;

    private static Dictionary<int, ConfigServerInfo> dic;

    public static Dictionary<int, ConfigServerInfo> id_serverDic
    {
        get
        {
            if (dic == null)
            {
                dic = new Dictionary<int, ConfigServerInfo>();
                string file = Path.Combine(UnityEngine.Resources.Folder, "ConfigServerInfo.json");
                foreach (ConfigServerInfo info in JsonMapper.ToObject<ConfigServerInfo[]>(File.ReadAllText(file)))
                    dic[info.id] = info;
            }
            return dic;
        }
    }
}
