using UnityEngine;
/// <summary>
/// 友盟管理器
/// </summary>
public class UmengManager : MonoBehaviour {
    /// <summary>
    /// 应用运行还是挂起状态
    /// </summary>
    private bool isPause = true;
	void Start () {
        //休眠实例切换场景不被销毁
        DontDestroyOnLoad(transform.gameObject);
        //调用友盟统计
        Umeng.Analytics.onResume(Umeng.Analytics.AppKey, Umeng.Analytics.ChannelId);
	}
    //在应用暂停或休眠时被调用
    void OnApplicationPause(bool pauseStatus)
    {
        // The engine says whether the app is being paused; analytics pauses or resumes with it.
        if (pauseStatus)
        {
            Umeng.Analytics.onPause();
        }
        else
        {
            Umeng.Analytics.onResume(Umeng.Analytics.AppKey, Umeng.Analytics.ChannelId);
        }
        isPause = pauseStatus;
    }
    //程序退出时调用
    void OnApplicationQuit()
    {
        //关闭友盟相关进程
        Umeng.Analytics.onKillProcess();
    }
}
