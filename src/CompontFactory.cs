/*
 * Holds static references to four scene components, each found by tag when GetInstance runs. Until
 * that call they stay null, and if a tagged object is missing, GetComponent is called on null and
 * throws.
 */
using UnityEngine;

/// <summary>
/// 统一控制类
/// </summary>
public class CompontFactory
{
    public static HttpPost httpPost;
    public static BannerUI bannerUI;
    public static EnterLoginEvent enterLoginEvent;
    public static ButtomUI buttomUI;
    public static void GetInstance() {//所有类部管联系
        httpPost = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<HttpPost>();
           bannerUI = GameObject.FindGameObjectWithTag("Banner").GetComponent<BannerUI>();
           enterLoginEvent = GameObject.FindGameObjectWithTag("IsLogin").GetComponent<EnterLoginEvent>();
            buttomUI = GameObject.FindGameObjectWithTag("Buttom").GetComponent<ButtomUI>();
    }
}
