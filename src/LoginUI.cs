/*
 * Runs the sign-in page: account and password login, links to the register and forgot-password
 * pages, and social login through methods on the Android activity. A social login result arrives
 * as one '#'-separated string. Its fields are kept in this object and sent on with
 * HttpLoginQQAndSina. LoginForQQAndSinaExist then fills Config.curUserInfo and slides back to the
 * page popped from Config.uiObjStack, while LoginForQQAndSinaNoExist keeps the profile fields and
 * opens telephonePanel. Config.isClick blocks a second transition until the current slide ends.
 */
using System;
using System.Collections;
using UnityEngine;

public class LoginUI : MonoBehaviour
{
    public GameObject homepageUI;
    public GameObject registerUI;
    public GameObject forgetUI;
    public GameObject bannerUI;
    public GameObject telephonePanel;
    /// <summary>
    /// Profile fields from the last social login result, read later by the Exist and NoExist
    /// methods.
    /// </summary>
    string uid;
    string username;
    string imageurl;
    string gender;
    string platform;

    void Start()
    {

    }
    void Update()
    {

    }
    void OnEnable()
    {
        Config.curUIMode = UIMode.Login;
        Config.curUIObj = gameObject;
    }

    private void OnClick(GameObject button)
    {
        switch (button.name)
        {
            //注册
            case "RegisterBtn":
                // Same navigation pattern as the home page: push this page so it can be returned
                // to, then slide the target in.
                if (Config.isClick)
                {
                    Config.uiObjStack.Push(Config.curUIObj);
                    RightToLeftDragAnim(registerUI, Config.curUIObj);
                    Config.isClick = false;
                }
                break;
            //忘记密码
            case "ForgetBtn":
                if (Config.isClick)
                {
                    Config.uiObjStack.Push(Config.curUIObj);
                    RightToLeftDragAnim(forgetUI, Config.curUIObj);
                    Config.isClick = false;
                }
                break;
            //登录
            case "LoginBtn":
                string account = transform.FindChild("Account").GetComponent<UIInput>().value;
                string psw = transform.FindChild("Password").GetComponent<UIInput>().value;
                // An empty account is reported before the password is checked. The account value
                // is passed twice to HttpLogin.
                if (string.Empty.Equals(account))
                {
                    CompontFactory.httpPost.ToastHint(Location.AccountNull);
                }
                else if (string.Empty.Equals(psw))
                {
                    CompontFactory.httpPost.ToastHint(Location.PasswordNull);
                }
                else
                {
                    CompontFactory.httpPost.HttpLogin(account, psw, account, gameObject);
                }

                break;
            //输入账号头像删除
            case "AccountCloseBtn":
                transform.FindChild("Account").GetComponent<UIInput>().value = string.Empty;
                break;
            //输入密码头像删除
            case "PasswordCloseBtn":
                transform.FindChild("Password").GetComponent<UIInput>().value = string.Empty;
                break;
            //新浪登录
            case "SinaBtn":
                // Calls a named method on the current Unity Android activity, which works only in
                // an Android build whose activity defines that method.
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("LoginForSina");
                break;
            //QQ登录
            case "QQBtn":
                AndroidJavaClass jc1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo1 = jc1.GetStatic<AndroidJavaObject>("currentActivity");
                jo1.Call("LoginForQQ");
                break;
            //微信登录
            case "Wechat":
                AndroidJavaClass jc2 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo2 = jc2.GetStatic<AndroidJavaObject>("currentActivity");
                jo2.Call("LoginForWeixin");
                break;
        }
    }

    /// <summary>
    /// QQ新浪数据返回
    /// </summary>
    public void LoginForQQAndSinaCallBack(string content)
    {
        // content must hold at least five '#'-separated fields in the order uid, name, image URL,
        // gender, platform, or the indexing throws. Split's result replaces the five-slot array.
        string[] myArray = new string[5];
        myArray = content.Split('#');
        uid = myArray[0];
        username = myArray[1];
        imageurl = myArray[2];
        gender = myArray[3];
        platform = myArray[4];
        CompontFactory.httpPost.HttpLoginQQAndSina(uid, username, gender, imageurl, platform, gameObject);
    }
    /// <summary>
    /// QQ和新浪自动登录
    /// </summary>
    public void LoginForQQAndSinaExist(string user_id, string phone)
    {
        // Uses the fields saved by LoginForQQAndSinaCallBack, so it must run after that method.
        Config.isAutoLogin = true;
        Config.curUserInfo.uid = uid;
        Config.curUserInfo.user_id = user_id;
        Config.curUserInfo.user_name = username;
        Config.curUserInfo.user_imgurl = imageurl;
        Config.curUserInfo.telephone = phone;
        ExecuteAnim();
    }

    /// <summary>
    /// QQ和新浪没账号数据保存
    /// </summary>
    public void LoginForQQAndSinaNoExist()
    {
        Config.curUserInfo.uid = uid;
        Config.curUserInfo.user_name = username;
        Config.curUserInfo.user_imgurl = imageurl;
        telephonePanel.SetActive(true);
    }

    /// <summary>
    /// 自动登录开关改变事件
    /// </summary>
    public void AutoLoginChange()
    {
        bool isAutoLogin = transform.FindChild("AutoLoginBtn").GetComponent<UIToggle>().value;
        // Stored as "True" or "False" under KeyData.LoginAuto.
        PlayerPrefs.SetString(KeyData.LoginAuto.ToString(), isAutoLogin.ToString());
    }


    //从右到左滑动出来
    public void RightToLeftDragAnim(GameObject fromObj, GameObject toObj)
    {
        fromObj.transform.localPosition = new Vector3(840, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z);
        fromObj.SetActive(true);
        toObj.SetActive(true);
        StartCoroutine(RightToLeftDrag(fromObj, toObj));
        bannerUI.GetComponent<BannerUI>().BannerChange();
    }
    IEnumerator RightToLeftDrag(GameObject fromObj, GameObject toObj)
    {
        TweenPosition.Begin(fromObj, Config.animSpeed, new Vector3(0, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z));
        TweenPosition.Begin(toObj, Config.animSpeed, new Vector3(-840, toObj.transform.localPosition.y, toObj.transform.localPosition.z));
        yield return new WaitForSeconds(Config.animSpeed);
        Config.isClick = true;
        toObj.SetActive(false);
    }

    /// <summary>
    /// 执行动画
    /// </summary>
    public void ExecuteAnim()
    {
        if (Config.isClick)
        {
            // Pops the page that opened the login page and slides back to it. The stack must not
            // be empty, and nothing is popped while a slide is running.
            LeftToRightDragAnim(((GameObject)Config.uiObjStack.Pop()), Config.curUIObj);
            Config.isClick = false;
        }
    }

    //从左到右滑动出来
    public void LeftToRightDragAnim(GameObject fromObj, GameObject toObj)
    {
        // Mirror of RightToLeftDragAnim: the earlier page enters from the left (-840) while the
        // login page leaves to the right.
        fromObj.transform.localPosition = new Vector3(-840, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z);
        fromObj.SetActive(true);
        toObj.SetActive(true);
        StartCoroutine(LeftToRightDrag(fromObj, toObj));
        CompontFactory.bannerUI.BannerChange();
    }
    IEnumerator LeftToRightDrag(GameObject fromObj, GameObject toObj)
    {
        TweenPosition.Begin(fromObj, Config.animSpeed, new Vector3(0, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z));
        TweenPosition.Begin(toObj, Config.animSpeed, new Vector3(840, toObj.transform.localPosition.y, toObj.transform.localPosition.z));
        yield return new WaitForSeconds(Config.animSpeed);
        // Navigation is enabled again and the login page hidden only after the tween time.
        Config.isClick = true;
        toObj.SetActive(false);

    }


}
