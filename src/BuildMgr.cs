/*
 * Holds the build type set in the inspector and derives from it, lazily, the server config entry
 * that supplies address, version, data directory, language and login types. The object survives
 * scene loads, and CurServerInfo caches its first lookup. Because of that cache, changing
 * buildType through UpdateIp only changes server data after clear() drops the cached entry.
 */
using System.Collections.Generic;
using System;
using UnDebug = UnityEngine.Debug;
using UnityEngine;
[System.Serializable]
public class BuildMgr : MonoSingleton<BuildMgr>
{
    [EnumName("打包类型")]
    public BuildType buildType;

    public bool IsShowTestUI;

    public bool IsRelease = true;

    public bool ConnectWorldServer;

    void Awake()
    {
        DontDestroyOnLoad(this);
    }
    ConfigServerInfo _curServerInfo;
    public ConfigServerInfo CurServerInfo
    {
        get{
            // Cached after the first lookup, and GetVersion, GetIpByType and the other getters all
            // read through this property.
            if(_curServerInfo != null) return _curServerInfo;
            _curServerInfo = this.GetServerInfo();
            UnityEngine.Debug.Log("ConfigServerInfo serverip ==> "+ _curServerInfo.Server);
            return _curServerInfo;
        }
    }
    public void clear()
    {
       _curServerInfo = null;
    }

    public string GetPackageName()
    {
        return "com.example.catgocanada";
    }

    public void UpdateIp(BuildType type)
    {
        // Only the type changes here, and the cached server info stays until clear() is called.
        this.buildType = type;
    }

    public string GetVersion()
    {
        return CurServerInfo.Version;
    }

    public string GetIpByType()
    {
        return CurServerInfo.Server;
    }

    public string GetBatchByType(){
        return CurServerInfo.AndroidBatch;
    }
    public string GetDataDirByType()
    {
        // World builds put the version first. Version "1.2" with DataDir "res" gives "/1.2/res/",
        // while other builds give "/res/".
        if(buildType == BuildType.World)
            return "/" + GetVersion() + "/" + this.CurServerInfo.DataDir + "/";
        else
            return "/" + CurServerInfo.DataDir + "/";
    }
    
    

    public LanguageType GetDefaultLanguage()
    {
        return CurServerInfo.DefaultLanguage;
    }

    public string GetNameByType(BuildType type = BuildType.None)
    {
        if(type == BuildType.None)
            type = buildType;
        // Build types without a case below return this empty string.
        string name = string.Empty;
        switch(type)
        {
            case BuildType.Develop:
            case BuildType.None:
                name = "内部测试服";
                break;
            case BuildType.Douyu:
                name = "斗鱼服";
                break;
            case BuildType.World:
                name = "世界服" + CurServerInfo.Area;
                break;
            case BuildType.PreRelease:
                name = "外网测试服";
                break;
        }
        return name;
    }

    public ConfigServerInfo GetServerInfo()
    {
        ConfigServerInfo serverInfo = null;
        // Each type maps to a fixed dictionary key, and unlisted types fall back to key 104. A key
        // missing from id_serverDic makes the indexer throw KeyNotFoundException.
        switch(buildType)
        {
            case BuildType.Develop:
            case BuildType.None:
                serverInfo = ConfigServerInfo.id_serverDic[0];
                break;
            case BuildType.Douyu:
                serverInfo = ConfigServerInfo.id_serverDic[401];
                break;
            case BuildType.World:
                serverInfo = GetWorldServer();
                break;
            case BuildType.PreRelease:
                serverInfo = ConfigServerInfo.id_serverDic[501];
                break;
            default:
                serverInfo = ConfigServerInfo.id_serverDic[104];
                break;
        }
        return serverInfo;
    }
   /// <summary>
    /// 世界服根据国家码来选择服务器
    /// </summary>
   ConfigServerInfo GetWorldServer(){
       string countrycode = IPConnector.GetInstance().CurCountryCode;
       // Returns the first type-2 entry, in dictionary enumeration order, whose CountryCode equals
       // the current country code. With no match, key 104 is used, as for unlisted build types.
       foreach(var item in ConfigServerInfo.id_serverDic){
           if(item.Value.type == 2 && item.Value.CountryCode == countrycode){
               return item.Value;
           }
       }
       return ConfigServerInfo.id_serverDic[104];
   }

   public List<ReLoginType> GetLoginTypeList(){
       return CurServerInfo.LonginList;
   }
}
