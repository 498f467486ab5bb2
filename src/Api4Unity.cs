/*
 * Connects the game to two Android Java classes, one for ads and one for payments, and sends their
 * results back through two callback components that survive scene loads. Adunion4Unity is created
 * lazily, and its Init fetches the Unity activity, initializes both Java classes and creates the
 * GameObjects AdVedioCallBack and PayCallback, whose names are passed to the Java side. Pay
 * requests an interstitial through JCWrapper and then feeds a success string into
 * AdPayCallback.handleResult, which fires the registered Action<int> once. Car unlock progress is
 * kept in PlayerPrefs counters that rewarded videos decrement, while gameReward and the static
 * pause fields are shared with AdVedioCallBack.
 */
using UnityEngine;
using System;
using System.Collections;
using WELSAVEL.Constant;

public class AdPayCallback : MonoBehaviour
{
    /// <summary>
    /// One-shot listener: handleResult clears it after firing, so SetCallback must be called again
    /// before each payment result is expected.
    /// </summary>
    private System.Action<int> callback;
    private static AdPayCallback mInstance;
    public static int _id = 0;
    public static string _pay = "";


    /// <summary>
    /// Returns the instance stored by Awake, and constructs one with new only if no Awake has run
    /// yet.
    /// </summary>
    public static AdPayCallback Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new AdPayCallback();
            }
            return mInstance;
        }
    }
    void Awake()
    {
        Debug.Log("+++AdPayCallback Awake: ");

        // Awake overwrites mInstance, so the component added last becomes the one Instance
        // returns.
        mInstance = this;
        //执行该方法后 跳转场景时该物体依然不会销毁 但是一个新的场景 执行跳转后的onLoad方法
        DontDestroyOnLoad(gameObject);
    }
    //result 1 成功 0 失败 
    public void handleResult(string result){
        Debug.Log("+++AdPayCallback handleResult: "+ result);
        if (!string.IsNullOrEmpty(result))
        {
            // Expects "status,id[,extra]": for "1,7,7" the status is "1" and the callback receives
            // 7. With status "1" a second field must exist and parse as an int, or Split/Parse
            // throws.
            string[] str = result.Split(',');
            if (str[0].Equals("1"))
            {
                Debug.Log("+++AdPayCallback payId : " + str[1]);

                if (callback != null)
                {
                    Debug.Log("+++ callback is not null");
                    callback(Int32.Parse(str[1]));
                    // Cleared after firing so a repeated success string does not deliver the id
                    // twice.
                    callback = null;
                }
            }
        }
    }

    public void SetCallback(Action<int> action)
    {
        callback = action;
    }
    // Update is called once per frame
    void Update()
    {

    }
}

public class Adunion4Unity {

    private static Adunion4Unity mInstance;
    private readonly string AndroidAdClassName = "com.sdkcallsep.UnityCallOnline";
    private readonly string UnityPlayerName = "com.unity3d.player.UnityPlayer";
    private readonly string AndroidPayClassName = "paycom.paysepnew.PayCallOnline";
    private AndroidJavaClass mAndroidAdClass;
    private AndroidJavaClass mAndroidPayClass;
    private AndroidJavaObject mAndroidGameObj = null;
    private AndroidJavaObject mActivity = null;
    private AndroidJavaObject mWindow = null;
    public static Adunion4Unity Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new Adunion4Unity();
                mInstance.Init();
            }
            return mInstance;
        }
    }

    private string iconName = "";

    //touch
    private bool isShowVideoIcon = false;

    private bool notLogin = false;

    public static int gameReward = 1;
    /// <summary>
    /// Runs once, from Instance. Each Java class is created only while its field is null, and the
    /// native init and onCreate calls need the activity, so they are skipped if it could not be
    /// fetched.
    /// </summary>
    void Init()
    {
        if (mAndroidAdClass == null)
            mAndroidAdClass = new AndroidJavaClass(AndroidAdClassName);

        if (mAndroidPayClass == null)
            mAndroidPayClass = new AndroidJavaClass(AndroidPayClassName);

        if (mActivity == null)
        {
            // The activity is read from UnityPlayer's static currentActivity, and the helper class
            // is disposed right after.
            using (AndroidJavaClass jc = new AndroidJavaClass(UnityPlayerName))
            {
                mActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
        }
        if (mAndroidAdClass != null && mActivity != null)
        {
            mAndroidAdClass.CallStatic("init", mActivity);
        }
        if (mAndroidPayClass != null && mActivity != null)
        {
            mAndroidPayClass.CallStatic("onCreate", mActivity);
        }
        if (mWindow == null && mActivity!=null)
        {
            mWindow = mActivity.Call<AndroidJavaObject>("getWindow");
        }
        // The names passed to setHandleName must match these GameObject names. AddComponent runs
        // Awake, which stores the instance and keeps the object across scene loads.
        GameObject AdVedio = new GameObject();
        AdVedio.name = "AdVedioCallBack";
        SetHandleName(AdVedio.name);
        AdVedio.AddComponent<AdVedioCallBack> ();

        GameObject payCallback = new GameObject();
        payCallback.name = "PayCallback";
        if (mAndroidPayClass != null)
            mAndroidPayClass.CallStatic("setHandleName",payCallback.name);
        payCallback.AddComponent<AdPayCallback> ();
    }

    private void SetHandleName(string name)
    {
        // The ad class takes the activity along with the name, while the pay class's setHandleName
        // in Init takes only the name.
        mAndroidAdClass.CallStatic("setHandleName",mActivity, name);
    }

    public void CloseBanner()
    {
        Debug.Log("+++ CloseBanner:");
    }

    public void ShowFullScreenAd(string type)
    {
        Debug.Log("jcWrapper --->>> adunion4unity ShowFullScreenAd(string type)");
		JCWrapper.showInter ();
    }

    public void ShowVideoAd(string type)
    {
        
        Debug.Log("jcWrapper --->>> adunion4unity ShowVideoAd(string type)");
		// Uses the same interstitial path as ShowFullScreenAd, not JCWrapper's reward-video calls.
		JCWrapper.showInter ();
    }

    public void ExitGame()
    {
		JCWrapper.exitGame ();
    }

    public void ShareFB()
    {
    }

    public void LoginFB()
    {
    }

    public void SetTime()
    {
        // Counts days since DateTime.MinValue, so the value changes at local midnight. On the
        // first run the default 0 differs, so notLogin becomes true.
        int today = (System.DateTime.Today - System.DateTime.MinValue).Days;
        Debug.Log("+++ current day:" + System.DateTime.Now.Day);
        if (today != PlayerPrefs.GetInt("last_time", 0))
            notLogin = true;

        // Stored on every call, so only the first call on a new day sees a change. Once notLogin
        // is true, it stays true for this instance.
        PlayerPrefs.SetInt("last_time", today);
    }

    /// <summary>
    /// After requesting an interstitial, reports status 1 to AdPayCallback. For payid 3 the string
    /// is "1,3,3", and the registered callback receives 3.
    /// </summary>
    public void Pay(int payid)
    {
        Debug.Log("jcWrapper --->>> adunion4unity Pay(int payid)");
        JCWrapper.showInter();

        //purchase success code:1
        AdPayCallback.Instance.handleResult("1," + payid+ ","+payid);
    }
    /// <summary>
    /// Same as Pay(int), but payStr fills the third field, which handleResult does not read. The
    /// callback still receives payid.
    /// </summary>
    public void Pay(int payid, string payStr)
    {
        Debug.Log("jcWrapper --->>> adunion4unity Pay(int payid)");
        JCWrapper.showInter();

        //purchase success code:1
        AdPayCallback.Instance.handleResult("1," + payid + "," + payStr);
    }
    public bool OnBtnClick(GameObject temp)
    {
        string msg = temp.name;
        Debug.Log("+ _ + Click "+ msg);

        // Only a button named "Hello" returns false, and every other name returns true.
        switch (msg)
        {
            case "Hello":

                return false;
            default:
                return true;

        }
    }

    public void Toast(string msg)
    {
        Debug.Log("+++ Show Toast:" + msg);
        mAndroidAdClass.CallStatic("showAlertDialog", msg);
    }

    public void ShowVideoRewardDlg(int coin)
    {
        string msg = String.Format("Congratulations! Get a reward, Coin: {0}",coin);

        Toast(msg);
    }

    public void ShowVideoIcon(string imgName, string position, int x, int y, int w, int h, bool animation)
    {
        // Records the visible state that CheckInVideoIconArea checks before asking Java about a
        // touch. HiddenVideoIcon clears it.
        iconName = imgName;
        isShowVideoIcon = true;
        mAndroidAdClass.CallStatic("showVideoIcon", imgName, position, x, y, w, h, animation);
    }

    public void HiddenVideoIcon()
    {
        Debug.Log("+++ Hide icon");
        isShowVideoIcon = false;
        mAndroidAdClass.CallStatic("hiddenVideoIcon");
    }

    public void ShowVideoIcon()
    {
        Debug.Log("+++ ShowDoubleIcon");
        ShowVideoIcon("doublereward_icon", "14", 90, 110,0, 0, true);
    }

    public void ShowCarVideoIcon()
    {
        // With nothing stored, the counters start at 5, 10 and 15 videos for cars 2, 3 and 4. Only
        // the first car that is not owned and has a positive counter gets an icon.
        int value = PlayerPrefs.GetInt("car2", 5);
        if (value > 0 && !Globals.hasCar2)
        {
            // The icon name is the car number followed by the remaining count, so car2 at 5 gives
            // "25_icon".
            string car2 = "2"+value.ToString() + "_icon";
            Instance.ShowVideoIcon(car2);
            return;
        }
            
        value = PlayerPrefs.GetInt("car3", 10);
        if (value > 0 && !Globals.hasCar3)
        {
            string car3 = "3"+value.ToString() + "_icon";
            Instance.ShowVideoIcon(car3);
            return;
        }
            

        value = PlayerPrefs.GetInt("car4", 15);
        if (value > 0 && !Globals.hasCar4)
        {
            string car4 = "4"+value.ToString() + "_icon";
            Instance.ShowVideoIcon(car4);
            return;
        }
            
    }

    public bool VideoCondition(bool car)
    {
        if (car)
            return CheckInVideoIconArea() && AdVedioCallBack.type == AdVedioCallBack.Video.Car;
        else
            return CheckInVideoIconArea() && AdVedioCallBack.type == AdVedioCallBack.Video.Level;
    }

    public void CarVideoBack(GameObject car2, GameObject car3, GameObject car4)
    {
        
        // Spends one video on the first unfinished car, using the same order and defaults as
        // ShowCarVideoIcon, then shows the icon for the new count.
        int value = PlayerPrefs.GetInt("car2", 5);
        if (value > 0 && !Globals.hasCar2)
        {
            PlayerPrefs.SetInt("car2", value - 1);
            Debug.Log("+++ car2:" + (value - 1));
            // Example: car2 stored as 1 becomes 0. The car is granted and saved, its GameObject is
            // hidden, and "310_icon" is shown, which is the name ShowCarVideoIcon builds for car3
            // at its default 10.
            if (value - 1 == 0)
            {
                Toast("Congratulation ! Get the blue car !");
                Globals.hasCar2 = true;
                SecureSaveGameManager.saveHasCar2(true, true);
                car2.SetActive(false);
                Instance.ShowVideoIcon("310_icon");
                return;
            }
            else if (value - 1 > 0)
            {
                // Example: car2 stored as 5 becomes 4, and "24_icon" is shown.
                string name = "2"+(value - 1).ToString()+"_icon";
                Instance.ShowVideoIcon(name);
                return;
            }
        }

        value = PlayerPrefs.GetInt("car3", 10);
        if (value > 0 && !Globals.hasCar3)
        {
            PlayerPrefs.SetInt("car3", value - 1);
            Debug.Log("+++ car3:" + (value - 1));
            if (value - 1 == 0)
            {
                Toast("Congratulation ! Get the yellow car !");
                Globals.hasCar3 = true;
                SecureSaveGameManager.saveHasCar3(true, true);
                car3.SetActive(false);
                Instance.ShowVideoIcon("415_icon");
                return;
            }
            else if (value - 1 > 0)
            {
                string name = "3" + (value - 1).ToString() + "_icon";
                Instance.ShowVideoIcon(name);
                return;
            }
        }

        value = PlayerPrefs.GetInt("car4", 15);
        if (value > 0 && !Globals.hasCar4)
        {
            PlayerPrefs.SetInt("car4", value - 1);
            Debug.Log("+++ car4:" + (value - 1));
            // Car4 is last in the chain, so reaching zero shows no further icon.
            if (value - 1 == 0)
            {
                Toast("Congratulation ! Get the gray car !");
                Globals.hasCar4 = true;
                SecureSaveGameManager.saveHasCar4(true, true);
                car4.SetActive(false);
            }
            else if (value - 1 > 0)
            {
                string name = "4" + (value - 1).ToString() + "_icon";
                Instance.ShowVideoIcon(name);
            }
        }
    }

    public void ShowVideoIcon(string imgName)
    {
        // end_icon chooses art and layout by gameReward. Values 2 and 3 have their own icons, and
        // any other value uses five_icon.
        if (imgName.Equals("end_icon"))
        {
            if (gameReward == 2)
            {
                ShowVideoIcon("two_icon", "14", 50, 100, 400, 140, false);
            }
            else if (gameReward == 3)
            {
                ShowVideoIcon("three_icon", "14", 50, 103, 0, 0, false);
            }
            else
            {
                ShowVideoIcon("five_icon", "14", 95, 73, 300, 300, true);
            }
        }
        else if (imgName.Equals("unlock_icon"))
        {
            // unlock_icon reads the remaining unlock count, defaulting to 3. A stored value
            // outside 1 to 3 shows nothing.
            if (PlayerPrefs.GetInt("unlock", 3) == 3)
            {
                ShowVideoIcon("unlock3_icon", "14", 87, 32, 350, 100, false);
            }
            else if (PlayerPrefs.GetInt("unlock", 3) == 2)
            {
                ShowVideoIcon("unlock2_icon", "14", 87, 32, 350, 100, false);
            }
            else if (PlayerPrefs.GetInt("unlock", 3) == 1)
            {
                ShowVideoIcon("unlock1_icon", "14", 87, 32, 350, 100, false);
            }
        }
        else
        {
            Debug.Log("+++ ShowVideoIcon here:" + imgName);
            // All other names, including the car counter icons, share one position and size.
            ShowVideoIcon(imgName, "14", 88, 17, 400, 150,true);
        }
    }

    public bool CheckInVideoIconArea()
    {
        // While no icon is shown, no Java call is made.
        if (!isShowVideoIcon)
            return false;
        if (Input.touchCount > 0)
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                float x = Input.GetTouch(0).position.x;
                float y = Input.GetTouch(0).position.y;
                // The hit test runs on the Java side using Unity screen coordinates, whose origin
                // is the bottom-left corner.
                bool clicked = mAndroidAdClass.CallStatic<bool>("checkVideoIconClick", x,y);
                Debug.Log("+++ CheckInVideoIconArea : x: " + x + " y: " + y + "flag: " + clicked);
                return clicked;
            }

        return false;
    }

    public void SetPause()
    {
        // AdVedioCallBack.Update watches these fields and shows a full-screen ad once 5 seconds of
        // real time have passed.
        AdVedioCallBack.pause = true;
        AdVedioCallBack.pauseTime = Time.realtimeSinceStartup;
    }

    public void PrintChild(Transform trans)
    {
        foreach (Transform child in trans)
        {
            Debug.Log("+++ Child:" + child.gameObject.name);
        }
    }

    public static bool SetWord1(string mText)
    {
        return mText.Equals("One Time Offer");
    }

    public void RandomReward()
    {
        // Integer Range excludes the upper bound, so r is 1 to 9. Values 1 to 4 give 2 (4 in 9),
        // and 5 to 9 give 5. This method never picks 3.
        int r = UnityEngine.Random.Range(1, 10);

        if (r < 5)
            gameReward = 2;
        else
            gameReward = 5;
    }

    public int RewardVideo(int coin)
    {
        // Example: coin 40 with gameReward 5 returns 200. The starting value 1 also falls to the
        // ×5 branch.
        if (gameReward == 2)
            return coin * 2;
        else if (gameReward == 3)
            return coin * 3;
        else
            return coin * 5;
    }
}

public partial class AdVedioCallBack : MonoBehaviour
{
    /// <summary>
    /// Delay in seconds before DoDelay's ad. WaitForSeconds uses scaled time, so a timeScale of 0
    /// holds the ad back.
    /// </summary>
    float adTime = 0.3f;

    private System.Action callback;
    private static AdVedioCallBack mInstance;
    /// <summary>
    /// Set by Adunion4Unity.SetPause and cleared by Update once the ad has been shown.
    /// </summary>
    public static bool pause = false;
    public static float pauseTime = 0;

    public static bool pauseBug = true;

    void Awake()
    {
        Debug.Log("+++AdVedioCallBack Awake: ");

        mInstance = this;
        //执行该方法后 跳转场景时该物体依然不会销毁 但是一个新的场景 执行跳转后的onLoad方法
        DontDestroyOnLoad(gameObject);
    }
    //result 1 成功 0 失败 
    public void handleResult(string result)
    {
        Debug.Log("+++AdVedioCallBack handleResult: " + result);
        if (!string.IsNullOrEmpty(result))
        {
            string[] str = result.Split(',');
            // Only the first comma-separated field is compared with JCConstant.CALLBACKVEDIO_SUCC.
            if (str[0].Equals(JCConstant.CALLBACKVEDIO_SUCC))
            {
                Debug.Log("+++AdVedioCallBack str : " + str[0]);

                if (callback != null)
                {
                    Debug.Log("+++ callback is not null");
                    callback();
                    callback = null;
                }
            }
        }
    }

    public void SetCallback(System.Action action)
    {
        // Runs the action immediately and then clears it, so an action set here is not kept for
        // handleResult.
        callback = action;
        if(callback!=null)
        {
            Debug.Log("+++ callback is not null");
            callback();
            callback = null;
        }
    }

    public void DoDelay(string type)
    {
        // When AdFree is stored as 1, no delayed ad is started.
        if(PlayerPrefs.GetInt("AdFree",0) == 1)
            return;
        
        Debug.Log("+++ DoDelay");
        StartCoroutine(AdDelay(type));
    }

    IEnumerator AdDelay(string type)
    { 
        Debug.Log("+++ ad delay 0.3s");
        yield return new WaitForSeconds(adTime);
        Adunion4Unity.Instance.ShowFullScreenAd(type);
    }

    // Update is called once per frame
    void Update()
    {
        // realtimeSinceStartup keeps counting while timeScale is 0, so the 5-second wait also ends
        // in a paused game. Clearing pause stops the ad from repeating.
        if (pause && (Time.realtimeSinceStartup - pauseTime) >= 5)
        {
            Adunion4Unity.Instance.ShowFullScreenAd("11");
            pause = false;
        }
    }
}
