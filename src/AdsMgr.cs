/*
 * Wraps the ad calls in UnityAdsHelper and routes their outcome events back to the caller. ShowAds
 * stores a success callback and an optional failure callback before asking the helper to play. The
 * later finish, skip or failure handler consumes those callbacks and clears them, so each request
 * fires at most one of them. Skip and failure also raise ShowAdsTips, which ShowFaliedTips turns
 * into a single alert. UpdateValue copies the server's ad and free-use counters and adds red
 * points based on them and on a config entry.
 */
using UnityEngine;

public class AdsMgr : Singleton<AdsMgr>
{
    public System.Action AdsDnoneCallBack;
    public System.Action AdsFaliedCallBack;
    
    /// <summary>
    /// 开始播放广告
    /// </summary>
    public void ShowAds(System.Action adsDone,System.Action adsFalied = null)
    {
        // Each call replaces any callbacks still pending from an earlier request, and leaving out
        // the failure callback clears the old one.
        this.AdsDnoneCallBack = adsDone;   
        this.AdsFaliedCallBack = adsFalied;       
        UnityAdsHelper.PlayDouYuAds();
    }
    public bool ShowAdsTips{get;set;}
    /// <summary>
    /// 初始化斗鱼的广告
    /// </summary>
    public void InitDouyuAds()
    {
        // Ad setup runs only for the one build type tested here, and every other build skips both
        // init and preload.
        if(MonoSingleton<BuildMgr>.Instance.buildType != BuildType.Douyu) {
            return;
        }
        TCommonConstantHoriz tch1 =  Singleton<TCommonConstantHorizManager>.Instance.GetItem(136);
        TCommonConstantHoriz tch2 =  Singleton<TCommonConstantHorizManager>.Instance.GetItem(146);
        // Item 146 must hold at least two '|'-separated fields. For example, "1|0" gives jump true
        // and device false, and fewer than two fields throws.
        string[] allNumArr = tch2.value.Split('|');
        bool jump = allNumArr[0].Equals("1");
        bool device = allNumArr[1].Equals("1");
        UnityAdsHelper.InitTorchAds(tch1.value,jump,device);
        UnityAdsHelper.LoadDouYuAds(); //提前加载一次广告
    }

    /// <summary>
    /// 广告是否准备好
    /// </summary>
    public bool IsReadyDouYuAds()
    {
        return UnityAdsHelper.IsReadyDouYuAds();
    }

    public void LoadDouYuAds(){
        UnityAdsHelper.LoadDouYuAds();     
    }
    /// <summary>
    /// 传入m_userid生成MD5
    /// </summary>
    public string GetAdsMD5()
    {
        string param = Singleton<UserModel>.Instance.UserId.ToString();
        // The user id needs at least six characters. For 123456789, keyStart is 3 and the key is
        // "456789", while a shorter id gives a negative start and Substring throws.
        int keyStart = param.Length - 6;
        string subText = param.Substring(keyStart); //后6位
        return UnityAdsHelper.Encrypt(param,subText);
    }

    /// <summary>
    /// 广告播放完毕
    /// </summary>
    public void ShowAdFinish()
    {
        Debug.Log("广告播放完毕");
        if(AdsDnoneCallBack != null)
        {
            // Cleared before it fires, so a repeated finish event cannot grant the reward twice,
            // and an ad the callback asks for keeps its own callback.
            System.Action done = AdsDnoneCallBack;
            AdsDnoneCallBack = null;
            done();
        }
    }

    /// <summary>
    /// 广告点跳过
    /// </summary>
    public void jumpAdFinish()
    {
        Debug.Log("跳过了广告");
        // Marks the request as unfinished, and ShowFaliedTips later reads and resets this flag.
        ShowAdsTips = true;
        if(AdsFaliedCallBack != null)
        {
            AdsFaliedCallBack();
            AdsFaliedCallBack = null;
        }
        if(AdsDnoneCallBack != null)
        {
            // Dropping the success callback keeps a late finish event from rewarding an ad that
            // was skipped.
            AdsDnoneCallBack = null;
        }
    }

    /// <summary>
    /// 广告播放失败了
    /// </summary>
    public void faliedAdFinish()
    {
        Debug.Log("广告播放失败");
        ShowAdsTips = true;
        if(AdsFaliedCallBack != null)
        {
            AdsFaliedCallBack();
            AdsFaliedCallBack = null;
        }
        if(AdsDnoneCallBack != null)
        {
            AdsDnoneCallBack = null;
        }
    }
    public void ShowFaliedTips()
    {
        if(ShowAdsTips){
            DebugManager.AlertMsg("视频未播放完成，领取失败了。", true);
        }
        // The flag is reset on every call, so the alert appears at most once per skip or failure.
        ShowAdsTips = false;
    }

    /// <summary>
    /// 广告次数
    /// </summary>
    public int AdsCount{get;set;}

    /// <summary>
    /// 广告抽卡次数
    /// </summary>
    public int AdsCarCount{get;set;}

    /// <summary>
    /// 广告抽奖次数
    /// </summary>
    public int AdsLotteryCount{get;set;}

    /// <summary>
    /// 免费单车次数
    /// </summary>
    public int FreeCarCount{get;set;}

    /// <summary>
    /// 免费抽奖次数
    /// </summary>
    public int FreeLotteryCount{get;set;}

    /// <summary>
    /// 免费首充状态
    /// </summary>
    public int AdsFristRechargeState{get;set;}
    /// <summary>
    /// 更新广告信息
    /// </summary>
    public void UpdateValue(GC_Ad_Info_Msg msg)
    {
        AdsCount = msg.adCount;
        AdsCarCount = msg.adCar;
        AdsLotteryCount = msg.adLuck;
        FreeCarCount = msg.freeCar;
        FreeLotteryCount = msg.freeLuck;
        TCommonConstantHoriz tch1 =  Singleton<TCommonConstantHorizManager>.Instance.GetItem(134);
        string Platform = GameConst.GetPlatformValue(tch1.value);
        // The platform value must split into at least two '_' fields. With "1_0", only the first
        // flag is on, and a positive free-lottery count then adds the lottery red point.
        string[] allNumArr = Platform.Split('_');
        bool androidState = allNumArr[0].Equals("1");
        bool IosState = allNumArr[1].Equals("1");
        if(FreeLotteryCount > 0 && androidState)
        {
            //添加免费红点
            Singleton<RedPointModel>.Instance.AddOrUpDateRedPt(RedPointType.Lottery,1000);
        }
        AdsFristRechargeState = msg.adAward;
        // Only a state of exactly 1 adds the recharge red point, and other values leave red points
        // unchanged.
        if(AdsFristRechargeState == 1)
        {
            Singleton<RedPointModel>.Instance.AddOrUpDateRedPt(RedPointType.Recharge,0);
        }
    }
}
