/*
 * Static front over JCAndroidBridge for interstitials, reward videos and exit. initSDK must run
 * first so reward results have a listener. showInter only requests an interstitial, and
 * showRewardVideo falls back to an interstitial request with an immediate reward when no video is
 * ready.
 */
using UnityEngine;
using System;
using WELSAVEL.Birdge;


public class JCWrapper
{
    private static WELSAVELListener welsaVelListener;

    #region JC AD 方法名称定义、调用

    public static void requestInter()
    {
        JCAndroidBridge.getInstance.requestInterAd ();
    }

	public static void initSDK()
	{
        welsaVelListener = new WELSAVELListener ();
        JCAndroidBridge.getInstance.setListener(welsaVelListener);

	}

	/// <summary>
	/// 插屏广告是否准备妥当，如果返回否，在显示前又没有重新请求，则无法显示
	/// </summary>
	/// <returns></returns>
	public static bool isInterReady()
	{
		return JCAndroidBridge.getInstance.isInterAdReady ();
	}

	/// <summary>
	/// 显示插屏
	/// </summary>
	public static void showInter()
	{
        requestInter();
	}

    public static void requestRewardVideo()
    {
        JCAndroidBridge.getInstance.requestVideoAd ();
    }

	public static bool isRewardVideoReady()
	{
		return JCAndroidBridge.getInstance.isVideoAdReady ();
	}
		
	public static void showRewardVideo(Action<bool> doRewardAction)
    {
		if (JCAndroidBridge.getInstance.isVideoAdReady ()) {
			JCAndroidBridge.getInstance.showVideoAd ();
            // Without initSDK there is no listener, so the reward action is dropped even though
            // the video plays.
            if (welsaVelListener == null) { 
                return;
            }
            welsaVelListener.addAction(doRewardAction);
        } else {
            // When no video is ready, a video is requested for later, an interstitial is
            // requested, and the reward runs at once with true.
            requestRewardVideo();
            showInter();
            if (doRewardAction != null)
                doRewardAction(true);
        }
    }

	/// <summary>
	/// 退出提示游戏
	/// </summary>
	public static void exitGame()
	{
		JCAndroidBridge.getInstance.exitGame ();
	}
    #endregion
}
