/*
 * These are xUnit tests of the ad and pay bridge, run against the stub Java SDKs and the stepped
 * frame loop. Each test calls Play.Start, calls the wrapper, bridge, listener or callback objects,
 * and checks what was logged, what the stubs hold, or what a callback received. The stub SDK posts
 * its answers for the next frame, so most tests call Engine.Step before asserting on a reply.
 * Shared statics such as Globals, PlayerPrefs and UnityCallOnline.icon are set and read directly.
 */
using com.sdkcallsep;
using UnityEngine;
using WELSAVEL.Birdge;
using WELSAVEL.Constant;
using Xunit;

public class BridgeTests
{
    [Fact]
    public void InitSdkHandsTheListenerToTheSdkWhichReportsSuccessNextFrame()
    {
        Play.Start();
        JCWrapper.initSDK();
        // setListener's success report is only posted, so nothing is logged until the step runs
        // it.
        Assert.False(Play.Logged("jc sdk init success..."));
        Engine.Step();
        Assert.True(Play.Logged("jc sdk init success..."));
    }

    [Fact]
    public void ShowInterRequestsAnInterstitial()
    {
        Play.Start();
        JCAndroidBridge.getInstance.showInterAd();
        // The bridge's show fails in the stub because no interstitial is loaded, which leaves the
        // ready flag false.
        Assert.False(JCWrapper.isInterReady());
        // With none ready, showInter is expected to request one; the stub marks it loaded and
        // reports success on the next frame.
        JCWrapper.showInter();
        Engine.Step();
        Assert.True(JCWrapper.isInterReady());
        Assert.True(Play.Logged("jc inter request success..."));
    }

    [Fact]
    public void ShowRewardVideoRewardsOnTheSdksAnswerWhenLoadedAndAtOnceWhenNot()
    {
        Play.Start();
        bool? rewarded = null;
        JCWrapper.requestRewardVideo();
        Engine.Step();
        Assert.True(JCWrapper.isRewardVideoReady());
        JCWrapper.showRewardVideo(r => rewarded = r);
        // The reward travels through the posted onChannelRewarded report, so it stays null until
        // the step.
        Assert.Null(rewarded);
        Engine.Step();
        Assert.True(rewarded);
        Assert.True(Play.Logged("jc video show success..."));

        rewarded = null;
        // The first show cleared the stub's video flag; the test expects this callback to get true
        // at once, plus a new request whose video is ready after one step.
        JCWrapper.showRewardVideo(r => rewarded = r);
        Assert.True(rewarded);
        Engine.Step();
        Assert.True(JCWrapper.isRewardVideoReady());
    }

    [Fact]
    public void ExitGameAsksTheSdkForItsExitPrompt()
    {
        Play.Start();
        JCWrapper.exitGame();
        Assert.True(Play.Logged("JC SDK: exit prompt"));
    }

    [Fact]
    public void BridgeShowsALoadedInterstitialOrHearsTheFailureAndShowsBannerAndToast()
    {
        Play.Start();
        var bridge = JCAndroidBridge.getInstance;
        bridge.requestInterAd();
        bridge.showInterAd();
        // The first show used up the interstitial from requestInterAd, so this second show reports
        // failure code 1 with the stub's message.
        bridge.showInterAd();
        bridge.showBanner();
        bridge.showToastMsg();
        Engine.Step();
        Assert.True(Play.Logged("JC SDK: interstitial shown"));
        Assert.True(Play.Logged("jc inter show success..."));
        Assert.True(Play.Logged("jc inter show failure code[1][no interstitial loaded]"));
        Assert.True(Play.Logged("jc banner success..."));
        Assert.True(Play.Logged("JC SDK: toast"));
    }

    [Fact]
    public void ListenerLogsFailuresWithoutCodeOrMessageAndHandsOnTheReward()
    {
        Play.Start();
        var listener = new WELSAVELListener();
        foreach (var (callback, text) in new[] {
            ("onChannelSDKInitFailure", "jc sdk init"), ("onChannelShowBannerFailure", "jc banner"),
            ("onChannelShowInterFailure", "jc inter show"), ("onChannelRequestInterFailure", "jc inter request"),
            ("onChannelShowVideoFailure", "jc video show"), ("onChannelRequestVideoFailure", "jc video request") })
        {
            // A null code and a null message must print as empty brackets, as the asserted text
            // shows.
            listener.Invoke(callback, new object[] { null, null });
            Assert.True(Play.Logged(text + " failure code[][]"), callback);
        }
        bool? rewarded = null;
        listener.addAction(r => rewarded = r);
        listener.Invoke("onChannelRewarded", new object[] { false });
        Assert.False(rewarded);
    }

    [Fact]
    public void InstanceNamesItsCallbackObjectsWhichOutliveASceneChange()
    {
        Play.Start();
        Assert.Same(Adunion4Unity.Instance, Adunion4Unity.Instance);
        // LoadMenu starts with Engine.LoadScene, which drops every object not kept by
        // DontDestroyOnLoad, so finding the callback objects afterwards shows they were kept.
        Scene.LoadMenu();
        Assert.Same(AdVedioCallBack.Instance, GameObject.Find("AdVedioCallBack").GetComponent(typeof(AdVedioCallBack)));
        Assert.Same(AdPayCallback.Instance, GameObject.Find("PayCallback").GetComponent(typeof(AdPayCallback)));
    }

    [Fact]
    public void VideoAdAsksForAnInterstitialAndAPauseShowsOne5SecondsLater()
    {
        Play.Start();
        Adunion4Unity.Instance.ShowVideoAd("14");
        Assert.True(Play.Logged("jc requestInterstitial"));

        Adunion4Unity.Instance.SetPause();
        // At 0.02 s per frame this is about 245 frames, just short of 5 s of engine time; the 0.2
        // s that follows passes the 5 s mark.
        Engine.Wait(4.9f);
        Assert.False(Play.Logged("ShowFullScreenAd"));
        Engine.Wait(0.2f);
        Assert.True(Play.Logged("ShowFullScreenAd"));
    }

    [Fact]
    public void PayCallsTheCallbackOnceWithTheIdAndFailuresCallNothing()
    {
        Play.Start();
        int paid = -1, calls = 0;
        AdPayCallback.Instance.SetCallback(id => { paid = id; calls++; });
        Adunion4Unity.Instance.Pay(3, "coins");
        Assert.Equal(3, paid);
        // calls must end at 1: Pay's own call counts one, so neither this success result nor the
        // later failure code 0 or empty string may call a callback.
        AdPayCallback.Instance.handleResult("1,3,coins");
        AdPayCallback.Instance.SetCallback(id => calls++);
        AdPayCallback.Instance.handleResult("0,3,coins");
        AdPayCallback.Instance.handleResult("");
        Assert.Equal(1, calls);
    }

    [Fact]
    public void ToastAndRewardDialogShowTheSdksAlert()
    {
        Play.Start();
        Adunion4Unity.Instance.Toast("hello");
        Adunion4Unity.Instance.ShowVideoRewardDlg(500);
        Assert.True(Play.Logged("ad SDK: alert hello"));
        Assert.True(Play.Logged("ad SDK: alert Congratulations! Get a reward, Coin: 500"));
    }

    [Fact]
    public void VideoIconsByNameRewardAndCount()
    {
        Play.Start();
        var ads = Adunion4Unity.Instance;
        foreach (var (reward, icon) in new[] { (2, "two_icon"), (3, "three_icon"), (5, "five_icon") })
        {
            Adunion4Unity.gameReward = reward;
            ads.ShowVideoIcon("end_icon");
            Assert.Equal(icon, UnityCallOnline.icon);
        }
        foreach (var left in new[] { 3, 2, 1 })
        {
            PlayerPrefs.SetInt("unlock", left);
            ads.ShowVideoIcon("unlock_icon");
            Assert.Equal("unlock" + left + "_icon", UnityCallOnline.icon);
        }
        ads.ShowVideoIcon("24_icon");
        Assert.Equal("24_icon", UnityCallOnline.icon);
        ads.ShowVideoIcon();
        Assert.Equal("doublereward_icon", UnityCallOnline.icon);
        ads.HiddenVideoIcon();
        Assert.Null(UnityCallOnline.icon);
        Globals.hasCar2 = true;
        ads.ShowCarVideoIcon();
        // Globals is static and shared by every test, so the flag is put back before the assertion
        // can fail.
        Globals.hasCar2 = false;
        Assert.Equal("310_icon", UnityCallOnline.icon);
    }

    [Fact]
    public void RewardsWordsClicksDayAndChildren()
    {
        Play.Start();
        var ads = Adunion4Unity.Instance;
        ads.RandomReward();
        Assert.Contains(Adunion4Unity.gameReward, new[] { 2, 5 });
        foreach (var (reward, coins) in new[] { (2, 200), (3, 300), (5, 500) })
        {
            Adunion4Unity.gameReward = reward;
            Assert.Equal(coins, ads.RewardVideo(100));
        }
        ads.SetTime();
        // last_time holds today as a number of days after DateTime.MinValue, so adding that number
        // back must give DateTime.Today.
        Assert.Equal(System.DateTime.Today, System.DateTime.MinValue.AddDays(PlayerPrefs.GetInt("last_time")));
        Assert.True(Adunion4Unity.SetWord1("One Time Offer"));
        Assert.False(Adunion4Unity.SetWord1("Buy"));
        Assert.False(ads.OnBtnClick(new GameObject("Hello")));
        Assert.True(ads.OnBtnClick(new GameObject("Play")));
        var car = new GameObject("car");
        new GameObject("wheel").transform.SetParent(car.transform);
        ads.PrintChild(car.transform);
        Assert.True(Play.Logged("+++ Child:wheel"));
    }

    [Fact]
    public void VideoCallbackRunsOnSuccessOnly()
    {
        Play.Start();
        var video = AdVedioCallBack.Instance;
        video.ResetCallback();
        video.VideoComplate("0");
        video.handleResult("");
        video.handleResult("0,1");
        // The failure code, an empty result and a result starting with 0 must all log nothing.
        Assert.False(Play.Logged("do_nothing"));
        Assert.False(Play.Logged("str :"));
        video.VideoComplate(JCConstant.CALLBACKVEDIO_SUCC);
        video.handleResult("1,1");
        Assert.True(Play.Logged("do_nothing"));
        Assert.True(Play.Logged("+++AdVedioCallBack str : 1"));
    }
}
