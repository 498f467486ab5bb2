// Stand-ins for the Android Java side that UnityEngine.AndroidJavaClass reaches by class name:
// the JC ad SDK, the ad SDK with the video icon and alert dialog, the pay SDK and Unity's player activity.
using UnityEngine;

namespace com.jc.plugin
{
    /// <summary>The JC ad SDK: it reports to its listener on the next frame.</summary>
    public static class WELSAVELProxy
    {
        static AndroidJavaProxy listener;
        static bool interLoaded, videoLoaded;

        static void Report(string callback, params object[] args) => Engine.Post(() => listener?.Invoke(callback, args));

        public static void setListener(AndroidJavaProxy proxy)
        {
            listener = proxy;
            Report("onChannelSDKInitSuccess");
        }

        public static void requestInterAd()
        {
            interLoaded = true;
            Report("onChannelRequestInterSuccess");
        }

        public static bool isInterAdReady() => interLoaded;

        public static void showInterAd()
        {
            if (!interLoaded)
            {
                Report("onChannelShowInterFailure", "1", "no interstitial loaded");
                return;
            }
            interLoaded = false;
            Debug.Log("JC SDK: interstitial shown");
            Report("onChannelShowInterSuccess");
        }

        public static void requestVideo()
        {
            videoLoaded = true;
            Report("onChannelRequestVideoSuccess");
        }

        public static bool isRewardVideoReady() => videoLoaded;

        public static void showRewardVideo()
        {
            if (!videoLoaded)
            {
                Report("onChannelShowVideoFailure", "1", "no video loaded");
                return;
            }
            videoLoaded = false;
            Debug.Log("JC SDK: video shown");
            Report("onChannelShowVideoSuccess");
            Report("onChannelRewarded", true);
        }

        public static void showBanner()
        {
            Debug.Log("JC SDK: banner shown");
            Report("onChannelShowBannerSuccess");
        }

        public static void exitGame() => Debug.Log("JC SDK: exit prompt");

        public static void showToastMsg() => Debug.Log("JC SDK: toast");
    }
}

namespace com.sdkcallsep
{
    /// <summary>The ad SDK that draws the video icon and the alert dialog.</summary>
    public static class UnityCallOnline
    {
        /// <summary>The video icon on the screen, null while none is.</summary>
        public static string icon;

        public static void init(object activity) => Debug.Log("ad SDK: init");
        public static void setHandleName(object activity, string name) => Debug.Log("ad SDK: answers to " + name);
        public static void showAlertDialog(string message) => Debug.Log("ad SDK: alert " + message);

        public static void showVideoIcon(string imgName, string position, int x, int y, int w, int h, bool animation)
        {
            icon = imgName;
            Debug.Log("ad SDK: video icon " + imgName);
        }

        public static void hiddenVideoIcon()
        {
            icon = null;
            Debug.Log("ad SDK: video icon hidden");
        }

        public static bool checkVideoIconClick(float x, float y) => icon != null;
    }
}

namespace paycom.paysepnew
{
    /// <summary>The pay SDK: it reports no payment.</summary>
    public static class PayCallOnline
    {
        public static void onCreate(object activity) => Debug.Log("pay SDK: created");
        public static void setHandleName(string name) => Debug.Log("pay SDK: answers to " + name);
    }
}

namespace com.unity3d.player
{
    public static class UnityPlayer
    {
        public static readonly Activity currentActivity = new Activity();

        public class Activity
        {
            public object getWindow() => new object();
        }
    }
}
