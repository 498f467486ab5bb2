/*
 * Links Unity to the Java plugin in both directions. WELSAVELListener implements a Java listener
 * interface through AndroidJavaProxy, so Java calls its methods by name with matching argument
 * types. JCAndroidBridge calls static methods on one Java class. Each bridge method catches any
 * exception and logs its stack trace, so failures never reach the caller and readiness checks then
 * report false. The listener only logs SDK events, except onChannelRewarded, which passes the
 * reward flag to the action registered by JCWrapper.showRewardVideo.
 */
using UnityEngine;
using System;
using WELSAVEL.Birdge;

namespace WELSAVEL.Birdge
{
	public class WELSAVELListener : AndroidJavaProxy
	{
		/// <summary>
		/// Holds one action. addAction replaces it, and onChannelRewarded does not clear it, so
		/// later rewards call the same action until it is replaced.
		/// </summary>
		private Action<bool> action;
		/// <summary>
		/// The interface name given to the base must match the Java interface exactly, as must each
		/// method name and signature below.
		/// </summary>
		public WELSAVELListener() : base("com.jc.plugin.listeners.ProxyChannelSDKListener")
		{
			Debug.Log ("jc listener init...");
		}

		public void onChannelSDKInitSuccess()
		{
			Debug.Log ("jc sdk init success...");
		}

		public void onChannelSDKInitFailure(string pCode,string pErrorMsg)
		{
			// A null code or message from Java is replaced by an empty string before logging, and
			// every failure callback repeats this.
			if (pCode == null) {
				pCode = "";
			}

			if(pErrorMsg == null){
				pErrorMsg = "";
			}
			Debug.Log("jc sdk init failure code["+pCode+"]["+pErrorMsg+"]");
		}

		public void onChannelShowBannerSuccess()
		{
			Debug.Log("jc banner success...");
		}

		public void onChannelShowBannerFailure(string pCode,string pErrorMsg)
		{
			if (pCode == null) {
				pCode = "";
			}

			if(pErrorMsg == null){
				pErrorMsg = "";
			}
			Debug.Log("jc banner failure code["+pCode+"]["+pErrorMsg+"]");
		}

		public void onChannelShowInterSuccess()
		{
			Debug.Log("jc inter show success...");
		}

		public void onChannelShowInterFailure(string pCode,string pErrorMsg)
		{
			if (pCode == null) {
				pCode = "";
			}

			if(pErrorMsg == null){
				pErrorMsg = "";
			}
			Debug.Log("jc inter show failure code["+pCode+"]["+pErrorMsg+"]");
		}
		public void onChannelRequestInterSuccess()
		{
			Debug.Log("jc inter request success...");
		}

		public void onChannelRequestInterFailure(string pCode,string pErrorMsg)
		{
			if (pCode == null) {
				pCode = "";
			}

			if(pErrorMsg == null){
				pErrorMsg = "";
			}
			Debug.Log("jc inter request failure code["+pCode+"]["+pErrorMsg+"]");
		}

		public void onChannelShowVideoSuccess()
		{
			Debug.Log("jc video show success...");
		}

		public void onChannelShowVideoFailure(string pCode,string pErrorMsg)
		{
			if (pCode == null) {
				pCode = "";
			}

			if(pErrorMsg == null){
				pErrorMsg = "";
			}
			Debug.Log("jc video show failure code["+pCode+"]["+pErrorMsg+"]");
		}
		public void onChannelRequestVideoSuccess()
		{
			Debug.Log("jc video request success...");
		}

		public void onChannelRequestVideoFailure(string pCode,string pErrorMsg)
		{
			if (pCode == null) {
				pCode = "";
			}

			if(pErrorMsg == null){
				pErrorMsg = "";
			}
			Debug.Log("jc video request failure code["+pCode+"]["+pErrorMsg+"]");
		}

		public void onChannelRewarded(bool reward)
		{
			Debug.Log("jc video rewarded success...");
			if (action != null)
				action (reward);
		}

		public void addAction(Action<bool> doAction)
		{
			action = doAction;
		}
	}


	public class JCAndroidBridge
	{
		/// <summary>
		/// Set lazily by getInstance, so all callers share one bridge object.
		/// </summary>
		public static JCAndroidBridge _instance;
		static readonly string AndroidBridge = "com.jc.plugin.WELSAVELProxy";
		static AndroidJavaClass _AndroidJavaClass;

		public JCAndroidBridge()
		{
			Debug.Log("jc create");
		}

		public void setListener(WELSAVELListener listener)
		{
			try
			{
				Debug.Log("jc setlistener");
				// The proxy is passed as a Java object so the plugin can call its methods back.
				getBridge().CallStatic("setListener",listener);
			}
			catch(Exception e)
			{
				Debug.Log("jc AndroidBridge not exit "+ e.StackTrace);
			}
		}
			
		/// <summary>
		/// 请求插屏
		/// </summary>
		public void requestInterAd()
		{
			try
			{
				Debug.Log("jc requestInterstitial");
				getBridge().CallStatic("requestInterAd");
			}
			catch(Exception e)
			{
				Debug.Log("jc AndroidBridge not exit "+ e.StackTrace);
			}
		}

		/// <summary>
		/// 显示插屏
		/// </summary>
		public void showInterAd()
		{
			try
			{
				Debug.Log("jc showInterstitial");
				getBridge().CallStatic("showInterAd");
			}
			catch(Exception e)
			{
				Debug.Log("jc AndroidBridge not exit "+ e.StackTrace);
			}
		}

		/// <summary>
		/// 插屏广告是否准备妥当，如果返回否，在显示前又没有重新请求，则无法显示
		/// </summary>
		/// <returns></returns>
		public bool isInterAdReady()
		{
			// Starts as false, so any exception leaves the answer as not ready.
			bool isready = false;
			try
			{
				Debug.Log("jc isInterAdReady");
				isready = getBridge().CallStatic<bool>("isInterAdReady");
			}
			catch(Exception e)
			{
				Debug.Log("jc AndroidBridge not exit "+ e.StackTrace);
			}

			return isready;
		}

		public void requestVideoAd()
		{
			try
			{
				Debug.Log("jc requestVideoAd");
				// The Java names differ from the C# ones here: requestVideo, isRewardVideoReady
				// and showRewardVideo.
				getBridge().CallStatic("requestVideo");
			}
			catch(Exception e)
			{
				Debug.Log("jc AndroidBridge not exit "+ e.StackTrace);
			}
		}

		public bool isVideoAdReady()
		{
			bool isready = false;
			try
			{
				Debug.Log("jc isVideoAdReady");
				isready = getBridge().CallStatic<bool>("isRewardVideoReady");
			}
			catch(Exception e)
			{
				Debug.Log("jc AndroidBridge not exit "+ e.StackTrace);
			}

			return isready;
		}

		public void showVideoAd()
		{
			try
			{
				Debug.Log("jc showVideoAd");
				getBridge().CallStatic("showRewardVideo");
			}
			catch(Exception e)
			{
				Debug.Log("jc AndroidBridge not exit "+ e.StackTrace);
			}
		}

		public void showBanner()
		{
			try
			{
				Debug.Log("jc showBanner");
				getBridge().CallStatic("showBanner");
			}
			catch(Exception e)
			{
				Debug.Log("jc AndroidBridge not exit "+ e.StackTrace);
			}
		}

		public static JCAndroidBridge getInstance
		{

			get{
				if (_instance == null) 
					_instance = new JCAndroidBridge ();
				
				return _instance;
			}
		}

		/// <summary>
		/// Creates the Java class handle once. If creation throws, null is returned, and the
		/// caller's CallStatic then throws inside its own try, where the exception is logged.
		/// </summary>
		AndroidJavaClass getBridge()
		{
			try{
				if(_AndroidJavaClass == null)
					_AndroidJavaClass = new AndroidJavaClass (AndroidBridge);
			}
			catch(Exception e){
				Debug.Log ("jc AndroidBridge not exit " + e.StackTrace);
			}

			return _AndroidJavaClass;
		}

		public void exitGame()
		{
			try
			{
				Debug.Log("jc exitGame");
				getBridge().CallStatic("exitGame");
			}
			catch(Exception e)
			{
				Debug.Log("jc AndroidBridge not exit "+ e.StackTrace);
			}
		}

		public void showToastMsg()
		{
			try
			{
				Debug.Log("jc showToastMsg");
				getBridge().CallStatic("showToastMsg");
			}
			catch(Exception e)
			{
				Debug.Log("jc AndroidBridge not exit "+ e.StackTrace);
			}
		}
	}
}
