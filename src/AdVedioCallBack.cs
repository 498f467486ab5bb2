/*
 * Holds one pending no-argument callback and runs it when a video reports success, then resets it
 * to a logging no-op so each callback set runs at most once. Instance is the shared entry point,
 * reassigned whenever a component is constructed. OnDelayVedio runs the pending callback through
 * Vediohandle after three seconds, then sends the success code to VideoComplate after the parsed
 * delay.
 */
using UnityEngine;
using System.Collections;
using WELSAVEL.Birdge;
using WELSAVEL.Constant;

/// <summary>
/// 视频播放回调
/// </summary>
public partial class AdVedioCallBack : MonoBehaviour
{
    /// <summary>
    /// 不同的广告类型
    /// </summary>
    public enum Video
    {
        Base,
        Car,
        Level
    }


    public static Video type = Video.Base;
    public AdVedioCallBack()
    {
        Instance = this;
    }
    public static AdVedioCallBack Instance;
    private delegate void IdCallback();
    private IdCallback _Callback;
    void Start()
    {
        _Callback = do_nothing;
    }

    /// <summary>
    /// 延迟反馈播放成功标志
    /// </summary>
    /// <param name="delaytime"></param>
    /// <returns></returns>
    IEnumerator OnDelayVedio(string delaytime)
    {
        float ftime = 0.0f;
        // Only the exact strings "10", "20" and "30" set a delay; any other value leaves ftime at
        // 0.
        if (delaytime.CompareTo("10") == 0)
        {
            ftime = 10.0f;
        }
        else if (delaytime.CompareTo("20") == 0)
        {
            ftime = 20.0f;
        }
        else if (delaytime.CompareTo("30") == 0)
        {
            ftime = 30.0f;
        }
        StartCoroutine(Vediohandle());
        yield return new WaitForSeconds(ftime);
        VideoComplate(JCConstant.CALLBACKVEDIO_SUCC);
    }

    IEnumerator Vediohandle()
    {
        yield return new WaitForSeconds(3.0f);
        _Callback();
        ResetCallback();
    }

    /// <summary>
    /// 无回调方法
    /// </summary>
    void do_nothing()
    {
        print("do_nothing");
    }

    /// <summary>
    /// 回调视频成功方法
    /// </summary>
    /// <param name="obj"></param>
    public void VideoComplate(string obj)
    {
        // Any other code leaves the pending callback in place for a later success report.
        if (JCConstant.CALLBACKVEDIO_SUCC.CompareTo(obj)==0)
        {
            _Callback();
            ResetCallback();
        }
    }

    /// <summary>
    /// 重置
    /// </summary>
    public void ResetCallback()
    {
        _Callback = do_nothing;
    }
}
