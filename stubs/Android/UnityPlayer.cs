// Stand-in for the Java side of the phone (the Unity player activity and what it hosts: the Douyu ad
// SDK, WeChat share and clipboard, Google Play billing). The game reaches it through
// AndroidJavaClass("com.unity3d.player.UnityPlayer"); it answers the way Android does, by sending a
// message to a named GameObject on a later frame (UnitySendMessage).
using System;
using UnityEngine;

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static GameActivity currentActivity = new GameActivity();

        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            Frame.Post(() =>
            {
                GameObject go = GameObject.Find(objectName);
                if (go == null)
                    Debug.LogWarning("UnitySendMessage: no object " + objectName);
                else
                    go.SendMessage(methodName, message);
            });
        }
    }

    public class GameActivity
    {
        // Setting GAME_ADS_SKIP=1 makes every ad end as skipped.
        public static bool SkipAds = Environment.GetEnvironmentVariable("GAME_ADS_SKIP") == "1";
        // The object that holds UnityAdsHelper and hears AdsPlayDone; it hears OnWXShare too.
        public const string AdsListener = "GameManager";

        public string AdsId { get; private set; }
        public bool AdLoaded { get; private set; }
        public string Clipboard { get; private set; }
        public string LastSharedImage { get; private set; }

        public void InitTorchAds(string adsId, bool isDebug, bool isRelease)
        {
            AdsId = adsId;
            Console.WriteLine("[Android] ads ready for " + adsId);
        }

        public void onLoadAds()
        {
            AdLoaded = AdsId != null;
        }

        public bool onAdsIsReady()
        {
            return AdLoaded;
        }

        // Plays the loaded ad; "1" when watched to the end, "0" when skipped.
        public void onPlayAds()
        {
            AdLoaded = false;
            Console.WriteLine("[Android] playing an ad" + (SkipAds ? ", skipped" : ""));
            UnityPlayer.UnitySendMessage(AdsListener, "AdsPlayDone", SkipAds ? "0" : "1");
            // The ad's own screen closes and the game has the focus again.
            Frame.Post(() => Application.SendFocus(true));
        }

        public void WXShareImg(string path, int scene)
        {
            LastSharedImage = path;
            Console.WriteLine("[Android] WeChat share of " + path + " to scene " + scene);
            // WeChat answers "1" once the share is sent.
            UnityPlayer.UnitySendMessage(AdsListener, "OnWXShare", "1");
        }

        public void CopyToClipboard(string text)
        {
            Clipboard = text;
        }

        // Google Play billing: a purchase answers OnPayResult with "0" (not paid). Only a test's own
        // call to PayNextPurchase makes the next purchase answer "1".
        bool payNext;

        public void PayNextPurchase()
        {
            payNext = true;
        }

        public void launchBillingFlow(string productId, string listener)
        {
            string result = payNext ? "1" : "0";
            payNext = false;
            Console.WriteLine("[Android] Google Play purchase of " + productId + ": " + (result == "1" ? "paid" : "not paid"));
            UnityPlayer.UnitySendMessage(listener, "OnPayResult", result);
        }
    }
}
