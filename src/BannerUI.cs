/*
 * Drives the top bar above the app's pages and the sliding page navigation behind it. Start reads
 * version and install data through the Android activity, asks for a newer version, restores an
 * automatic login and shows or hides the login button. Update handles the Android back key and
 * polls for new messages at most once per 20 seconds while a user id is set. Forward moves push
 * the current page on Config.uiObjStack and slide the new page in from the right; back moves pop
 * that stack, or fall back to homepageUI, and slide in from the left. Config.isClick works as a
 * lock: each transition clears it, and the coroutine sets it again once the tween time has passed,
 * so input during an animation is ignored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// The slide methods refresh the bar through CompontFactory.bannerUI.BannerChange rather than
/// through this reference, and the same class also fills a pooled result list for the search field.
/// </summary>
public class BannerUI : MonoBehaviour
{
    public GameObject loginBtn;
    public GameObject backBtn;                  //返回按钮
    public GameObject title;                    //标题
    /// <summary>
    /// Page slid in by the login button.
    /// </summary>
    public GameObject loginUI;
    /// <summary>
    /// Target of back navigation when Config.uiObjStack is empty.
    /// </summary>
    public GameObject homepageUI;
    /// <summary>
    /// Page opened by ExecuteAnim; it must carry a MessageListUI component.
    /// </summary>
    public GameObject messageListUI;
    /// <summary>
    /// Its first child holds the UISprite whose icon SetNewMessage swaps.
    /// </summary>
    public GameObject messageBtn;
    public GameObject searchInput;                  //搜索栏
    /// <summary>
    /// Must carry a UIScrollView, which each result row is bound to for dragging.
    /// </summary>
    public GameObject queryList;                    //查询列表
    public GameObject queryGrid;                    //查询列表Grid
    /// <summary>
    /// Template cloned for each new result row; its first child needs a UILabel, and the clone
    /// needs a UIDragScrollView.
    /// </summary>
    public GameObject queryItem;                    //查询列表Item
    public GameObject QQBtn;
    public GameObject WeiXinBtn;
    /// <summary>
    /// On Android it is toggled together with WeiXinBtn; IosWechatpayHide toggles it alone.
    /// </summary>
    public GameObject WeiXinBg;

    /// <summary>
    /// Alternates between 0 and 1 in OnChangeQuery; a search request is sent only when it reads 0.
    /// </summary>
    private int count = 0;
    /// <summary>
    /// Pool of result rows created under queryGrid. HttpQueryCallback reuses and extends it, and
    /// RemoveItem empties it along with the rows.
    /// </summary>
    private List<GameObject> _gridItemList = new List<GameObject>();        //Item列表
    /// <summary>
    /// Set by back navigation from certain modes and read once by LeftToRightDrag, which clears the
    /// outgoing page and then resets the flag.
    /// </summary>
    private bool isDestory = false;
    /// <summary>
    /// Time.time of the last new-message poll. Because it starts at 0, the first poll comes once
    /// Time.time passes 20.
    /// </summary>
    private float gameTime = 0f;
    void Awake()
    {
        // Done in Awake so the factory exists before Start, which here already uses
        // CompontFactory.httpPost.
        CompontFactory.GetInstance();

    }

    void Start()
    {
        // Analytics is started before anything else in Start, with the key and channel strings
        // passed as they stand.
        Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", "RenveVik");

        // The Java bridge exists only on Android; elsewhere Start goes on to the version check and
        // the login.
        if (Application.platform == RuntimePlatform.Android)
        {
            //获取版本号    ***该方式调用Android方法***
            AndroidJavaClass unityPlayer_vs = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity_vs = unityPlayer_vs.GetStatic<AndroidJavaObject>("currentActivity");
            // Config.versionName is set only here in this class, and NewVersionJudge later parses
            // it as a number.
            Config.versionName = currentActivity_vs.Call<string>("getVersion");


            //查看QQ是否安装
            AndroidJavaClass unityPlayerQQ = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivityQQ = unityPlayerQQ.GetStatic<AndroidJavaObject>("currentActivity");
            // Each install check is asked by package name through isApkInstalled, and each creates
            // its own AndroidJavaClass for the same player class.
            Config.isShowQQ = currentActivityQQ.Call<bool>("isApkInstalled", "com.tencent.mobileqq");


            //查看微信是否安装
            AndroidJavaClass unityPlayerWX = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivityWX = unityPlayerWX.GetStatic<AndroidJavaObject>("currentActivity");
            Config.isShowWeiXin = currentActivityWX.Call<bool>("isApkInstalled", "com.tencent.mm");
            // Must come after both checks, since it reads the two flags they just wrote.
            AndroidPluginHide();
        }

        // Sent on every platform, outside the Android block, with this gameObject passed along.
        CompontFactory.httpPost.HttpGetNewVersion("11111", this.gameObject);

        // The flag is stored as text. bool.Parse accepts only true or false in any letter case and
        // throws on other text. With no stored value, the default "false" skips auto-login.
        if (bool.Parse(PlayerPrefs.GetString(KeyData.LoginAuto.ToString(), "false")))
        {
            // Restores the saved user, or an empty UserInfo when none is stored.
            Config.curUserInfo = GameData.GetObj<UserInfo>(KeyData.UserInfo.ToString(), new UserInfo());
            CompontFactory.httpPost.HttpAutoLogin(Config.curUserInfo.user_id);

            // The token is also true/false text and is parsed the same way. When it parses to
            // false, the restored user is dropped, so the check below sees no user id and shows
            // the login button.
            if (!bool.Parse(Config.curUserInfo.token))
            {
                Config.curUserInfo = new UserInfo();
            }
        }
        // Runs even without auto-login, so whatever Config.curUserInfo holds at this point decides
        // the button.
        if (Config.curUserInfo.user_id == null || "".Equals(Config.curUserInfo.user_id))
        {
            loginBtn.SetActive(true);
        }
        else
        {
            loginBtn.SetActive(false);
        }
    }

    void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // Escape is the Android back key. On the home page it quits; elsewhere it does the
            // same as BackBtn in OnClick.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (Config.curUIMode == UIMode.HomePage)
                {
                    Application.Quit();
                }
                else
                {
                    // Ignored while a slide is running, because each slide clears isClick until
                    // its coroutine finishes.
                    if (Config.isClick ==  true)
                    {
                        // The listed modes mark the outgoing page to be cleared once
                        // LeftToRightDrag finishes; pages in other modes keep their content.
                        switch (Config.curUIMode)
                        {
                            case UIMode.MessageList:
                            case UIMode.MessageDetail:
                            case UIMode.ProductList:
                            case UIMode.ProductDetail:
                            case UIMode.MyOrder:
                            case UIMode.MySelf:
                            case UIMode.MyEvaluated:
                            case UIMode.MyHongBao:
                            case UIMode.OnePay:
                            case UIMode.MyOnePayOrder:
                            case UIMode.OnePayDetail:
                            case UIMode.MyIntegral:
                            case UIMode.AddressManager:
                                isDestory = true;
                                break;
                        }

                        // The back target is the page pushed by the last forward move; an empty
                        // stack means the home page.
                        if (Config.uiObjStack.Count > 0)
                        {
                            // The cast is needed because the stack hands back plain objects.
                            LeftToRightDragAnim((GameObject)Config.uiObjStack.Pop(), Config.curUIObj);
                        }
                        else
                        {
                            LeftToRightDragAnim(homepageUI, Config.curUIObj);
                        }
                        Config.isClick = false;
                    }
                }
            }
        }

        // gameTime moves only when a request goes out, so with no user set the test passes every
        // frame but sends nothing, and after login the first poll follows at once. For example, a
        // poll at 25 s sets gameTime to 25, and the next comes on the first frame after 45 s.
        if(Time.time - gameTime > 20f)
        {
            if (Config.curUserInfo.user_id != null && !("".Equals(Config.curUserInfo.user_id)))
            {
                CompontFactory.httpPost.HttpNewMessage(Config.curUserInfo.user_id, this.gameObject);
                gameTime = Time.time;
            }
        }
    }

    /// <summary>
    /// Compares the server version with the app version as decimal numbers: "1.3" against "1.2"
    /// gives 1.3 &gt; 1.2 and starts downloadApk on the Android activity with the address and
    /// number. Equal or lower values do nothing, and double.Parse throws if either string is not a
    /// plain number, such as a three-part version.
    /// </summary>
    public void NewVersionJudge(VersionModel versionModel)
    {
        double vn1 = double.Parse(versionModel.version_number);
        double vn2 = double.Parse(Config.versionName);
        if ( vn1 > vn2 )
        {
            //下载并安装新版本    ***该方式调用Android的方法***
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("downloadApk", versionModel.version_address, versionModel.version_number);
        }
    }

    /// <summary>
    /// Sets the bar controls for Config.curUIMode as it is at call time, so the mode must already
    /// name the page being shown. Every listed mode hides searchInput, and backBtn is hidden only
    /// on HomePage. messageBtn is hidden on MessageList, MessageDetail, SubmitOrder, PayOrder and
    /// SubmitOnePayOrder. Modes without a case, such as MyIntegral, leave all controls as they
    /// were.
    /// </summary>
    public void BannerChange()
    {
        switch (Config.curUIMode)
        {
            case UIMode.HomePage:
                // On the home page the login button follows the login state, using the same
                // empty-user-id test as Start.
                if (Config.curUserInfo.user_id == null || "".Equals(Config.curUserInfo.user_id))
                {
                    loginBtn.SetActive(true);
                }
                else
                {
                    loginBtn.SetActive(false);
                }

                backBtn.SetActive(false);
                messageBtn.SetActive(true); ;
                searchInput.SetActive(false);
                title.GetComponent<UILabel>().text = "西安";
                // The Banner child is looked up by name on each call, so it must keep that name.
                transform.FindChild("Banner").gameObject.SetActive(true);
                title.SetActive(true);
                break;
            case UIMode.Login:
                loginBtn.SetActive(false);
                backBtn.SetActive(true);
                messageBtn.SetActive(true);
                searchInput.SetActive(false);
                title.GetComponent<UILabel>().text = "登录";
                transform.FindChild("Banner").gameObject.SetActive(true);
                title.SetActive(true);
                break;
            case UIMode.MessageList:
                loginBtn.SetActive(false);
                messageBtn.SetActive(false);
                backBtn.SetActive(true);
                searchInput.SetActive(false);
                title.GetComponent<UILabel>().text = "我的消息";
                transform.FindChild("Banner").gameObject.SetActive(true);
                title.SetActive(true);
                break;
            case UIMode.MessageDetail:
                loginBtn.SetActive(false);
                messageBtn.SetActive(false);
                backBtn.SetActive(true);
                searchInput.SetActive(false);
                title.GetComponent<UILabel>().text = "消息详情";
                transform.FindChild("Banner").gameObject.SetActive(true);
                title.SetActive(true);
                break;
            // ProductList, ProductDetail and OnePayDetail hide the title label and leave its text
            // unchanged.
            case UIMode.ProductList:
                loginBtn.SetActive(false);
                messageBtn.SetActive(true);
                backBtn.SetActive(true);
                searchInput.SetActive(false);
                title.SetActive(false);
                transform.FindChild("Banner").gameObject.SetActive(true);
                break;
            case UIMode.ProductDetail:
                loginBtn.SetActive(false);
                messageBtn.SetActive(true);
                backBtn.SetActive(true);
                searchInput.SetActive(false);
                title.SetActive(false);
                transform.FindChild("Banner").gameObject.SetActive(true);
                break;
            case UIMode.SubmitOrder:
                loginBtn.SetActive(false);
                messageBtn.SetActive(false);
                backBtn.SetActive(true);
                searchInput.SetActive(false);
                title.GetComponent<UILabel>().text = "提交订单";
                transform.FindChild("Banner").gameObject.SetActive(true);
                title.SetActive(true);
                break;
            case UIMode.PayOrder:
                loginBtn.SetActive(false);
                messageBtn.SetActive(false);
                backBtn.SetActive(true);
                searchInput.SetActive(false);
                title.GetComponent<UILabel>().text = "支付订单";
                transform.FindChild("Banner").gameObject.SetActive(true);
                title.SetActive(true);
                break;
            case UIMode.PaySuccess:
                loginBtn.SetActive(false);
                messageBtn.SetActive(true);
                backBtn.SetActive(true);
                searchInput.SetActive(false);
                title.GetComponent<UILabel>().text = "支付成功";
                transform.FindChild("Banner").gameObject.SetActive(true);
                title.SetActive(true); 
                break;
            case UIMode.OrderDetail:
                loginBtn.SetActive(false);
                messageBtn.SetActive(true);
                backBtn.SetActive(true);
                searchInput.SetActive(false);
                title.GetComponent<UILabel>().text = "订单详情";
                transform.FindChild("Banner").gameObject.SetActive(true);
                title.SetActive(true); 
                break;
            case UIMode.Register:
                loginBtn.SetActive(false);
                messageBtn.SetActive(true);
                backBtn.SetActive(true);
                searchInput.SetActive(false);
                title.GetComponent<UILabel>().text = "注册";
                transform.FindChild("Banner").gameObject.SetActive(true);
                title.SetActive(true);
                break;
            case UIMode.ForgetPassword:
                loginBtn.SetActive(false);
                messageBtn.SetActive(true);
                backBtn.SetActive(true);
                searchInput.SetActive(false);
                title.GetComponent<UILabel>().text = "忘记密码";
                transform.FindChild("Banner").gameObject.SetActive(true);
                title.SetActive(true);
                break;
            case UIMode.MySelf:
                loginBtn.SetActive(false);
                messageBtn.SetActive(true);
                backBtn.SetActive(true);
                searchInput.SetActive(false);
                title.GetComponent<UILabel>().text = "我的";
                transform.FindChild("Banner").gameObject.SetActive(true);
                title.SetActive(true);
                break;
            case UIMode.MyOrder:
                loginBtn.SetActive(false);
                messageBtn.SetActive(true);
                backBtn.SetActive(true);
                searchInput.SetActive(false);
                title.GetComponent<UILabel>().text = "托管订单列表";
                transform.FindChild("Banner").gameObject.SetActive(true);
                title.SetActive(true);
                break;
            case UIMode.AccountSetting:
                loginBtn.SetActive(false);
                messageBtn.SetActive(true);
                backBtn.SetActive(true);
                searchInput.SetActive(false);
                title.GetComponent<UILabel>().text = "账户设置";
                transform.FindChild("Banner").gameObject.SetActive(true);
                title.SetActive(true);
                break;
            case UIMode.ChangePassword:
                loginBtn.SetActive(false);
                messageBtn.SetActive(true);
                backBtn.SetActive(true);
                searchInput.SetActive(false);
                title.GetComponent<UILabel>().text = "更改密码";
                transform.FindChild("Banner").gameObject.SetActive(true);
                title.SetActive(true);
                break;
            case UIMode.ChangeTelephoneBinding:
                loginBtn.SetActive(false);
                messageBtn.SetActive(true);
                backBtn.SetActive(true);
                searchInput.SetActive(false);
                title.GetComponent<UILabel>().text = "更换绑定手机";
                transform.FindChild("Banner").gameObject.SetActive(true);
                title.SetActive(true);
                break;
            case UIMode.ChangeUsername:
                loginBtn.SetActive(false);
                messageBtn.SetActive(true);
                backBtn.SetActive(true);
                searchInput.SetActive(false);
                title.GetComponent<UILabel>().text = "更改用户名";
                transform.FindChild("Banner").gameObject.SetActive(true);
                title.SetActive(true);
                break;
            case UIMode.AddressManager:
                loginBtn.SetActive(false);
                messageBtn.SetActive(true);
                backBtn.SetActive(true);
                searchInput.SetActive(false);
                title.GetComponent<UILabel>().text = "地址管理";
                transform.FindChild("Banner").gameObject.SetActive(true);
                title.SetActive(true);
                break;
            case UIMode.AddNewAddress:
                loginBtn.SetActive(false);
                messageBtn.SetActive(true);
                backBtn.SetActive(true);
                searchInput.SetActive(false);
                title.GetComponent<UILabel>().text = "添加新地址";
                transform.FindChild("Banner").gameObject.SetActive(true);
                title.SetActive(true);
                break;
            case UIMode.MyEvaluated:
                loginBtn.SetActive(false);
                messageBtn.SetActive(true);
                backBtn.SetActive(true);
                searchInput.SetActive(false);
                title.GetComponent<UILabel>().text = "我的评价";
                transform.FindChild("Banner").gameObject.SetActive(true);
                title.SetActive(true);
                break;
            case UIMode.MyHongBao:
                loginBtn.SetActive(false);
                messageBtn.SetActive(true);
                backBtn.SetActive(true);
                searchInput.SetActive(false);
                title.GetComponent<UILabel>().text = "我的红包";
                transform.FindChild("Banner").gameObject.SetActive(true);
                title.SetActive(true);
                break;
            case UIMode.HongBao:
                loginBtn.SetActive(false);
                messageBtn.SetActive(true);
                backBtn.SetActive(true);
                searchInput.SetActive(false);
                title.GetComponent<UILabel>().text = "整点抢红包";
                title.SetActive(true);
                // HongBao is the only case that hides the Banner child while still showing the
                // title.
                transform.FindChild("Banner").gameObject.SetActive(false);
                break;
            case UIMode.OnePay:
                loginBtn.SetActive(false);
                messageBtn.SetActive(true);
                backBtn.SetActive(true);
                searchInput.SetActive(false);
                title.GetComponent<UILabel>().text = "欢乐购";
                transform.FindChild("Banner").gameObject.SetActive(true);
                title.SetActive(true);
                break;
            case UIMode.SubmitOnePayOrder:
                loginBtn.SetActive(false);
                messageBtn.SetActive(false);
                backBtn.SetActive(true);
                searchInput.SetActive(false);
                title.GetComponent<UILabel>().text = "提交欢乐购订单";
                transform.FindChild("Banner").gameObject.SetActive(true);
                title.SetActive(true);
                break;
            case UIMode.OnePayDetail:
                loginBtn.SetActive(false);
                messageBtn.SetActive(true);
                backBtn.SetActive(true);
                searchInput.SetActive(false);
                title.SetActive(false);
                transform.FindChild("Banner").gameObject.SetActive(true);
                break;
            case UIMode.OnePayOrderDetailXuni:
                loginBtn.SetActive(false);
                messageBtn.SetActive(true);
                backBtn.SetActive(true);
                searchInput.SetActive(false);
                title.GetComponent<UILabel>().text = "订单详情";
                transform.FindChild("Banner").gameObject.SetActive(true);
                title.SetActive(true);
                break;
            case UIMode.OnePayOrderDetailShiti:
                loginBtn.SetActive(false);
                messageBtn.SetActive(true);
                backBtn.SetActive(true);
                searchInput.SetActive(false);
                title.GetComponent<UILabel>().text = "订单详情";
                transform.FindChild("Banner").gameObject.SetActive(true);
                title.SetActive(true);
                break;
            case UIMode.MyOnePayOrder:
                loginBtn.SetActive(false);
                messageBtn.SetActive(true);
                backBtn.SetActive(true);
                searchInput.SetActive(false);
                title.GetComponent<UILabel>().text = "欢乐购订单列表";
                transform.FindChild("Banner").gameObject.SetActive(true);
                title.SetActive(true);
                break;
            case UIMode.GuanLian:
                loginBtn.SetActive(false);
                messageBtn.SetActive(true);
                backBtn.SetActive(true);
                searchInput.SetActive(false);
                title.GetComponent<UILabel>().text = "模糊查询";
                transform.FindChild("Banner").gameObject.SetActive(true);
                title.SetActive(true);
                break;
            case UIMode.AboutUI:
                loginBtn.SetActive(false);
                messageBtn.SetActive(true);
                backBtn.SetActive(true);
                searchInput.SetActive(false);
                title.GetComponent<UILabel>().text = "关于与客服";
                transform.FindChild("Banner").gameObject.SetActive(true);
                title.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Branches on the clicked object's name, so the buttons must be named LoginBtn, BackBtn and
    /// MessageBtn exactly.
    /// </summary>
    void OnClick(GameObject button)
    {
        switch (button.name)
        {
            case "LoginBtn":
                if (Config.isClick == true)
                {
                    // The current page is pushed before the slide so that BackBtn can later pop
                    // back to it.
                    Config.uiObjStack.Push(Config.curUIObj);
                    RightToLeftDragAnim(loginUI, Config.curUIObj);
                    Config.isClick = false;
                }
                break;
            case "BackBtn":
                if (Config.isClick == true)
                {
                    // Same steps as the Escape branch in Update; a change to one should be made in
                    // both.
                    switch (Config.curUIMode)
                    {
                        case UIMode.MessageList:
                        case UIMode.MessageDetail:
                        case UIMode.ProductList:
                        case UIMode.ProductDetail:
                        case UIMode.MyOrder:
                        case UIMode.MySelf:
                        case UIMode.MyEvaluated:
                        case UIMode.MyHongBao:
                        case UIMode.OnePay:
                        case UIMode.MyOnePayOrder:
                        case UIMode.OnePayDetail:
                        case UIMode.MyIntegral:
                        case UIMode.AddressManager:
                            isDestory = true;
                            break;
                    }

                    if (Config.uiObjStack.Count > 0)
                    {
                        LeftToRightDragAnim((GameObject)Config.uiObjStack.Pop(), Config.curUIObj);
                    }
                    else
                    {
                        LeftToRightDragAnim(homepageUI, Config.curUIObj);
                    }
                    Config.isClick = false;
                }
                break;
            case "MessageBtn":
                // HttpUpdateNewMessage is sent only when a user id is set. HttpGetInformationList
                // is sent either way, and the list page itself opens in ExecuteAnim, not here.
                if (Config.curUserInfo.user_id != null && !("".Equals(Config.curUserInfo.user_id)))
                {
                    CompontFactory.httpPost.HttpUpdateNewMessage(Config.curUserInfo.user_id, this.gameObject);
                }
                CompontFactory.httpPost.HttpGetInformationList(this.gameObject);
                break;
        }
    }

    /// <summary>
    /// Opens the message list page with the given items. The items are set on MessageListUI before
    /// the slide starts, and nothing happens while another slide holds isClick.
    /// </summary>
    public void ExecuteAnim(List<InformationListModel> informationList)
    {
        if (Config.isClick == true)
        {
            messageListUI.GetComponent<MessageListUI>().SetInformationList(informationList);
            Config.uiObjStack.Push(Config.curUIObj);
            RightToLeftDragAnim(messageListUI, Config.curUIObj);
            Config.isClick = false;
        }
    }

    /// <summary>
    /// Any value of Config.isNewMessage other than "0" shows the new-message icon. Both the child
    /// sprite and UIButton.normalSprite are set, since UIButton restores normalSprite after hover
    /// or press and would otherwise bring back the old icon.
    /// </summary>
    public void SetNewMessage()
    {
        if (Config.isNewMessage.Equals("0"))
        {
            messageBtn.transform.GetChild(0).GetComponent<UISprite>().spriteName = "ic_message_nor";
            messageBtn.transform.GetComponent<UIButton>().normalSprite = "ic_message_nor";
        }
        else
        {
            messageBtn.transform.GetChild(0).GetComponent<UISprite>().spriteName = "ic_message_new";
            messageBtn.transform.GetComponent<UIButton>().normalSprite = "ic_message_new";
        }
    }

    /// <summary>
    /// Forward slide, where fromObj is the incoming page and toObj the outgoing one. The incoming
    /// page is placed at x 840 and both pages are activated so the tween is visible. The bar is
    /// refreshed at once, not after the tween.
    /// </summary>
    public void RightToLeftDragAnim(GameObject fromObj, GameObject toObj)
    {
        fromObj.transform.localPosition = new Vector3(840, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z);
        fromObj.SetActive(true);
        toObj.SetActive(true);
        StartCoroutine(RightToLeftDrag(fromObj, toObj));
        CompontFactory.bannerUI.BannerChange();
    }

    IEnumerator RightToLeftDrag(GameObject fromObj, GameObject toObj)
    {
        // Both tweens run for Config.animSpeed seconds: the incoming page moves from 840 to 0, and
        // the outgoing one moves toward -840.
        TweenPosition.Begin(fromObj, Config.animSpeed, new Vector3(0, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z));
        TweenPosition.Begin(toObj, Config.animSpeed, new Vector3(-840, toObj.transform.localPosition.y, toObj.transform.localPosition.z));

        // Waiting as long as the tweens means isClick is released and the old page hidden only
        // after its tween has had its full time.
        yield return new WaitForSeconds(Config.animSpeed);

        Config.isClick = true;
        toObj.SetActive(false);
    }

    /// <summary>
    /// Back slide, the mirror of RightToLeftDragAnim: the incoming page starts at x -840 and the
    /// outgoing one moves to 840.
    /// </summary>
    public void LeftToRightDragAnim(GameObject fromObj, GameObject toObj)
    {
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

        Config.isClick = true;
        toObj.SetActive(false);

        // Restarts the home page slider when the home page is the page coming back.
        if (fromObj.GetComponent<HomePageUI>() != null)
        {
            fromObj.GetComponent<HomePageUI>().isStartSlider = true;
        }
        // Only back moves from the modes listed in Update and OnClick set isDestory, so pages left
        // by other routes keep their content. The first component found in this chain decides the
        // cleanup. Leaving MySelfUI resets the bottom bar through buttomUI instead of clearing the
        // page.
        if (isDestory)
        {
            if (toObj.GetComponent<ProductDetailUI>() != null)
            {
                toObj.GetComponent<ProductDetailUI>().DestoryPage();
            }
            else if (toObj.GetComponent<MessageListUI>() != null)
            {
                toObj.GetComponent<MessageListUI>().RemoveMessageItem();
            }
            else if (toObj.GetComponent<ProductListUI>() != null)
            {
                toObj.GetComponent<ProductListUI>().RemoveProductListItem();
            }
            else if (toObj.GetComponent<MessageDetailUI>() != null)
            {
                toObj.GetComponent<MessageDetailUI>().DestoryPage();
            }
            else if (toObj.GetComponent<AddressManagerUI>() != null)
            {
                toObj.GetComponent<AddressManagerUI>().RemoveReceivingListItem();
            }
            else if (toObj.GetComponent<MyOrderUI>() != null)
            {
                toObj.GetComponent<MyOrderUI>().RemoveOrderListItem();
                // MyOrderUI has its items removed and its state reset.
                toObj.GetComponent<MyOrderUI>().Reset();
            }
            else if (toObj.GetComponent<MyEvaluatedUI>() != null)
            {
                toObj.GetComponent<MyEvaluatedUI>().RemoveEvaluatedList();
            }
            else if (toObj.GetComponent<MyHongBaoUI>() != null)
            {
                toObj.GetComponent<MyHongBaoUI>().RemoveItem();
            }
            else if (toObj.GetComponent<OnePayUI>() != null)
            {
                toObj.GetComponent<OnePayUI>().DestoryPage();
            }
            else if (toObj.GetComponent<OnePayDetailUI>() != null)
            {
                toObj.GetComponent<OnePayDetailUI>().DestoryPage();
            }
            else if (toObj.GetComponent<MySelfUI>() != null)
            {
                CompontFactory.buttomUI.SetButton0();
            }
            else if (toObj.GetComponent<MyIntegralUI>() != null)
            {
                toObj.GetComponent<MyIntegralUI>().RemoveItem();
            }
            else if (toObj.GetComponent<MyOnePayOrderUI>() != null)
            {
                toObj.GetComponent<MyOnePayOrderUI>().RemoveOrderListItem();
            }
            // Cleared after one use so that a later back move does not clear a page unasked.
            isDestory = false;
        }
    }

    //输入框变化执行查询
    public void OnChangeQuery()
    {
        // Any TweenPosition on the list is removed first so it no longer moves the list while the
        // results change.
        if (queryList.GetComponent<TweenPosition>() != null)        //销毁Pannel弹簧效果
        {
            Destroy(queryList.GetComponent<TweenPosition>());
        }
        // Reads the text from the child named SearchInput, found by name, not through the
        // searchInput field.
        string str = transform.FindChild("SearchInput").GetComponent<UIInput>().value;
        
        // An empty field clears the results without sending a request.
        if ("".Equals(str))
        {
            RemoveItem();
        }
        else
        {
            // count alternates, so requests go out on every other non-empty change. Starting from
            // 0, typing a, ab, abc sends requests for a and abc, while ab only resets count.
            // Clearing the field does not touch count.
            if (count == 0)
            {
                CompontFactory.httpPost.HttpSearchSchool(str, this.gameObject);
                count++;
            }
            else
            {
                count = 0;
            }
        }
    }

    //模糊查询有结果
    public void HttpQueryCallback()
    {
        // Names come from Config.findSchoolNameList. With an empty list nothing changes, so the
        // rows shown before stay as they are.
        if (Config.findSchoolNameList.Count > 0)
        {
            // Enough pooled rows: with 5 rows and 3 names, rows 0 to 2 are filled and rows 3 and 4
            // are hidden but kept for later searches.
            if (_gridItemList.Count >= Config.findSchoolNameList.Count)
            {
                for (int i = 0; i < _gridItemList.Count; i++)
                {
                    if (i < Config.findSchoolNameList.Count)
                    {
                        _gridItemList[i].transform.GetChild(0).GetComponent<UILabel>().text = Config.findSchoolNameList[i];
                        // Binding each row's drag to the list's UIScrollView makes dragging a row
                        // scroll the list.
                        _gridItemList[i].GetComponent<UIDragScrollView>().scrollView = queryList.GetComponent<UIScrollView>();
                        _gridItemList[i].SetActive(true);
                    }
                    else
                    {
                        _gridItemList[i].SetActive(false);
                    }
                }
            }
            else
            {
                // Too few rows: with 2 rows and 4 names, rows 0 and 1 are filled here. The next
                // loop clones queryItem under queryGrid for names 2 and 3 and adds the clones to
                // the pool.
                for (int i = 0; i < _gridItemList.Count; i++)
                {
                    if (i < Config.findSchoolNameList.Count)
                    {
                        _gridItemList[i].transform.GetChild(0).GetComponent<UILabel>().text = Config.findSchoolNameList[i];
                        _gridItemList[i].GetComponent<UIDragScrollView>().scrollView = queryList.GetComponent<UIScrollView>();
                        _gridItemList[i].SetActive(true);
                    }
                }
                for (int i = _gridItemList.Count; i < Config.findSchoolNameList.Count; i++)
                {
                    GameObject pushInfoItem = NGUITools.AddChild(queryGrid, queryItem);
                    pushInfoItem.transform.GetChild(0).GetComponent<UILabel>().text = Config.findSchoolNameList[i];
                    pushInfoItem.GetComponent<UIDragScrollView>().scrollView = queryList.GetComponent<UIScrollView>();
                    pushInfoItem.SetActive(true);
                    _gridItemList.Add(pushInfoItem);
                }
            }
            // The grid is laid out again after the rows change, and then the list is shown.
            queryGrid.GetComponent<UIGrid>().repositionNow = true;
            queryList.SetActive(true);
        }
    }

    //模糊查询无结果
    public void HttpQueryNull()
    {
        // No results are handled the same way as an empty search field.
        RemoveItem();
    }

    //模糊查询清空列表
    public void RemoveItem()
    {
        // The pool is emptied first so that the next result set creates new rows instead of
        // reusing destroyed ones.
        _gridItemList.Clear();
        // Destroy takes effect at the end of the frame, so childCount stays the same during the
        // loop and every child is reached.
        for (int i = 0; i < queryGrid.transform.childCount; i++)
        {
            GameObject obj = queryGrid.transform.GetChild(i).gameObject;
            Destroy(obj);
            queryGrid.GetComponent<UIGrid>().Reposition();
        }
        // Clearing the shared name list as well keeps it in step with the now empty grid.
        Config.findSchoolNameList.Clear();
        queryList.SetActive(false);

    }


    /// <summary>
    /// Only the exact string "true" hides QQBtn; any other text, including "True", shows it.
    /// </summary>
    public void IosQQHide(string isHide)
    {
        if (isHide.Equals("true"))
        {
            QQBtn.SetActive(false);
        }
        else
        {
            QQBtn.SetActive(true);
        }
    }

    /// <summary>
    /// Same "true" test as IosQQHide, but it toggles only WeiXinBg, while the Android path also
    /// toggles WeiXinBtn.
    /// </summary>
    public void IosWechatpayHide(string isHide)
    {
        if (isHide.Equals("true"))
        {
            WeiXinBg.SetActive(false);
        }
        else
        {
            WeiXinBg.SetActive(true);
        }
    }

    /// <summary>
    /// Applies the install checks from Start: QQBtn follows Config.isShowQQ, and WeiXinBtn and
    /// WeiXinBg both follow Config.isShowWeiXin.
    /// </summary>
    private void AndroidPluginHide()
    {
        if (Config.isShowQQ)
        {
            QQBtn.SetActive(true);
        }
        else
        {
            QQBtn.SetActive(false);
        }
        

        if (Config.isShowWeiXin)
        {
            WeiXinBtn.SetActive(true);
            WeiXinBg.SetActive(true);
        }
        else
        {
            WeiXinBtn.SetActive(false);
            WeiXinBg.SetActive(false);
        }
        
    }

}
