/*
 * Drives a bottom navigation bar of three NGUI buttons: one slides the home panel in, one slides
 * the personal-centre panel in (or opens login when no user id is set), and one asks the Android
 * activity to dial a support number. Panel switches share Config.isClick as a lock: a switch sets
 * it false, and the slide coroutine sets it true again after Config.animSpeed seconds.
 * Config.uiObjStack holds the back history; going home clears it, and opening the personal centre
 * pushes the current panel.
 */
using UnityEngine;
using System.Collections;

public class ButtomUI : MonoBehaviour {

    public GameObject homepageUI;         //首页UI
    public GameObject myselftUI;          //个人中心UI
    public GameObject bannerUI;           //头部UI

    public GameObject button0;            //主页按钮
    public GameObject button1;            //个人中心按钮
    public GameObject button2;            //售后电话按钮

    void Start ()
    {
        
    }

    void Update ()
    {
        
    }

    /// <summary>
    /// 该方法用于和NGUI的按钮Click绑定，并根据传入的按钮对象做相应逻辑
    /// </summary>
    /// <param name="button">按钮对象</param>
    void OnClick(GameObject button)
    {
        // Dispatch is by the clicked object's name, and there is no default case, so a renamed
        // button does nothing.
        switch (button.name)
        {
            case "Button":
                if (Config.isClick)
                {
                    // The child sprite name doubles as the selected state. When it already shows
                    // btn_home_sel, home is current and the click is ignored, so a panel is never
                    // slid over itself.
                    if (!button0.transform.GetChild(0).GetComponent<UISprite>().spriteName.Equals("btn_home_sel"))
                    {
                        LeftToRightDragAnim(homepageUI, Config.curUIObj);       //左到右拖拽

                        SetButton0();

                        // Home is the root, so the back history is emptied rather than pushed.
                        Config.uiObjStack.Clear();
                        Config.isClick = false;
                    }
                }
                break;
            case "Button1":
                // A null or empty user_id counts as logged out, and the login screen opens without
                // the isClick check.
                if (Config.curUserInfo.user_id != null && !string.Empty.Equals(Config.curUserInfo.user_id))
                {
                    if (Config.isClick)
                    {
                        if (!button1.transform.GetChild(0).GetComponent<UISprite>().spriteName.Equals("btn_user_sel"))
                        {
                            //加入退出键返回数据，以便控制返回逻辑
                            Config.uiObjStack.Push(Config.curUIObj);

                            RightToLeftDragAnim(myselftUI, Config.curUIObj);      //右到左拖拽

                            SetButton1();

                            Config.isClick = false;
                        }
                    }
                }
                else
                {
                    //跳转登录界面
                    CompontFactory.enterLoginEvent.EnterLoginUI(Config.curUIObj);
                }
                break;
            case "Button2":
                print("==> " + Config.customTelephone);
                if(Config.customTelephone != null)
                {
                    // Goes through the Android Java bridge: it takes UnityPlayer.currentActivity
                    // and invokes its Java method named call with the number. This works only in
                    // an Android player.
                    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                    jo.Call("call", Config.customTelephone);
                }
                else
                {
                    // When no number is set, a toast is shown instead of dialing.
                    CompontFactory.httpPost.ToastHint("网络异常！");
                }
                break;
        }
    }

    /// <summary>
    /// 为按钮设置图片资源
    /// </summary>
    public void SetButton0()
    {
        // Both the UIButton normalSprite and the child UISprite are written, so the state the
        // button returns to matches what is shown. OnClick reads the child sprite name as the
        // selected state.
        button0.GetComponent<UIButton>().normalSprite = "btn_home_sel";
        button0.transform.GetChild(0).GetComponent<UISprite>().spriteName = "btn_home_sel";
        button1.GetComponent<UIButton>().normalSprite = "btn_user_nor";
        button1.transform.GetChild(0).GetComponent<UISprite>().spriteName = "btn_user_nor";
        button2.GetComponent<UIButton>().normalSprite = "btn_phone_nor";
        button2.transform.GetChild(0).GetComponent<UISprite>().spriteName = "btn_phone_nor";
    }

    /// <summary>
    /// 为按钮设置图片资源
    /// </summary>
    public void SetButton1()
    {
        // Same as SetButton0, with button1 as the only _sel sprite.
        button1.GetComponent<UIButton>().normalSprite = "btn_user_sel";
        button1.transform.GetChild(0).GetComponent<UISprite>().spriteName = "btn_user_sel";
        button0.GetComponent<UIButton>().normalSprite = "btn_home_nor";
        button0.transform.GetChild(0).GetComponent<UISprite>().spriteName = "btn_home_nor";
        button2.GetComponent<UIButton>().normalSprite = "btn_phone_nor";
        button2.transform.GetChild(0).GetComponent<UISprite>().spriteName = "btn_phone_nor";
    }

    /// <summary>
    /// 界面右到左拖拽动画
    /// </summary>
    /// <param name="fromObj">隐藏对象</param>
    /// <param name="toObj">显示对象</param>
    public void RightToLeftDragAnim(GameObject fromObj, GameObject toObj)
    {
        //位置设定
        fromObj.transform.localPosition = new Vector3(840, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z);
        // fromObj is the panel coming in: it starts 840 units right and tweens to x 0. toObj, the
        // panel leaving, tweens to -840 and is then deactivated. Both are activated so both draw
        // during the slide. Config.curUIObj was read as the argument before fromObj is activated,
        // and activating a panel like the ones here runs an OnEnable that rewrites it.
        fromObj.SetActive(true);
        toObj.SetActive(true);

        // BannerChange below runs at the start of the slide, not when it ends.
        StartCoroutine(RightToLeftDrag(fromObj, toObj));

        bannerUI.GetComponent<BannerUI>().BannerChange();
    }

    /// <summary>
    /// 使用协程来实现进出场动画
    /// </summary>
    /// <param name="fromObj">隐藏对象</param>
    /// <param name="toObj">显示对象</param>
    /// <returns></returns>
    IEnumerator RightToLeftDrag(GameObject fromObj, GameObject toObj)
    {
        // Both tweens start together and last Config.animSpeed seconds, so the wait below ends
        // with them.
        TweenPosition.Begin(fromObj, Config.animSpeed, new Vector3(0, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z));
        TweenPosition.Begin(toObj, Config.animSpeed, new Vector3(-840, toObj.transform.localPosition.y, toObj.transform.localPosition.z));
        yield return new WaitForSeconds(Config.animSpeed);
        Config.isClick = true;
        // Deactivating the outgoing panel lets its OnEnable run again the next time it is shown.
        toObj.SetActive(false);
    }

    /// <summary>
    /// 界面左到右拖拽动画
    /// </summary>
    /// <param name="fromObj">隐藏对象</param>
    /// <param name="toObj">显示对象</param>
    public void LeftToRightDragAnim(GameObject fromObj, GameObject toObj)
    {
        //位置设定
        fromObj.transform.localPosition = new Vector3(-840, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z);
        // This mirrors RightToLeftDragAnim: the incoming panel starts at -840 and slides to 0,
        // while the outgoing one slides to 840.
        fromObj.SetActive(true);
        toObj.SetActive(true);
 
        StartCoroutine(LeftToRightDrag(fromObj, toObj));

        bannerUI.GetComponent<BannerUI>().BannerChange();
    }

    /// <summary>
    /// 使用协程来实现进出场动画
    /// </summary>
    /// <param name="fromObj">隐藏对象</param>
    /// <param name="toObj">显示对象</param>
    /// <returns></returns>
    IEnumerator LeftToRightDrag(GameObject fromObj, GameObject toObj)
    {
        TweenPosition.Begin(fromObj, Config.animSpeed, new Vector3(0, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z));
        TweenPosition.Begin(toObj, Config.animSpeed, new Vector3(840, toObj.transform.localPosition.y, toObj.transform.localPosition.z));
        yield return new WaitForSeconds(Config.animSpeed);
        Config.isClick = true;
        toObj.SetActive(false);
    }
}
