/*
 * Drives the personal-centre page. Each time it is enabled it marks itself as the current page and
 * loads the user's head image. Its OnClick handler routes button presses by GameObject name. Most
 * buttons start a request through CompontFactory.httpPost and hand over this object, while Setting
 * and About slide their page in directly. The public Enter methods, HongBaoExecuteAnim and
 * EnterOnePayOrder pass loaded data to a sub-page and slide it in with RightToLeftDragAnim.
 * Config.isClick is shared across pages as a gate: a transition clears it and the slide coroutine
 * sets it again after the animation time, so taps during a slide are ignored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class MySelfUI : MonoBehaviour
{
    //banner界面
    public GameObject bannerUI;
    //订单have
    public GameObject myOrder;
    //设置界面
    public GameObject setting;
    /// <summary>
    /// These are the sub-pages this page slides in. Each must carry the component its Enter method
    /// looks up; for example, messageList needs MessageListUI.
    /// </summary>
    public GameObject messageList;
    public GameObject myEvaluatedUI;
    /// <summary>
    /// headBtn's first child must hold a UITexture. Both the remote head image and the locally
    /// saved photo are drawn into it.
    /// </summary>
    public GameObject headBtn;
    public GameObject myHongBaoPanel;
    public GameObject myOnePayOrder;
    public GameObject myIntegralUI;

    public GameObject aboutUI;

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
        // Set before Refresh so other code reading Config.curUIMode sees this page as current.
        // curUIObj is what later transitions push onto Config.uiObjStack.
        Config.curUIMode = UIMode.MySelf;
        Config.curUIObj = gameObject;

        Refresh();
    }

    /// <summary>
    /// Receives NGUI click messages. The case labels must match the button GameObject names
    /// exactly; an unmatched name does nothing.
    /// </summary>
    private void OnClick(GameObject button)
    {
        switch (button.name)
        {
            case "MyOrderBtn":
                // Only starts the request and passes this object along. No page change happens
                // here.
                CompontFactory.httpPost.HttpFindOrderListByStatus(Config.curUserInfo.user_id, "", gameObject);

                break;
            case "SettingBtn":
                if (Config.isClick)
                {
                    // Pushes the page being left before the slide. isClick is cleared afterwards
                    // so a repeat tap is ignored until RightToLeftDrag sets it back.
                    Config.uiObjStack.Push(Config.curUIObj);
                    RightToLeftDragAnim(setting, Config.curUIObj);

                    Config.isClick = false;
                }
                break;
            case "MessageBtn":
                CompontFactory.httpPost.HttpGetInformationList(gameObject);
                break;
            case "EvaluatedBtn":
                CompontFactory.httpPost.HttpGetEvaluationListByUserId(Config.curUserInfo.user_id, gameObject);
                break;
            case "HeadBtn":
                // Calls the TakeHeadPhoto method on the current Android activity through the
                // UnityPlayer class. This only works in an Android build.
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("TakeHeadPhoto");
                break;
            case "HongBaoBtn":

                CompontFactory.httpPost.HttpFindRedBagList(Config.curUserInfo.user_id, gameObject);
                break;
            case "OnePayOrderBtn":
                CompontFactory.httpPost.HttpFindHappyOrderInfoByUserId(Config.curUserInfo.user_id, "", gameObject);
                break;
            case "MyPointBtn":
                CompontFactory.httpPost.HttpMyIntegral(Config.curUserInfo.user_id, gameObject);
                break;

            case "AboutAndCustomerBtn":
                if (Config.isClick)
                {
                    Config.uiObjStack.Push(Config.curUIObj);
                    RightToLeftDragAnim(aboutUI, Config.curUIObj);

                    Config.isClick = false;
                }
                break;
        }
    }

    private void Refresh()
    {
        // Loads the stored user_imgurl into headBtn's first child. This runs on every enable, so a
        // URL changed by ExecuteAnim shows up the next time the page opens.
        StartCoroutine(LoadImage(Config.curUserInfo.user_imgurl, headBtn.transform.GetChild(0).GetComponent<UITexture>()));
    }

    //跳转至我的积分
    public void EnterMyIntegral(MyIntegralModel myIntegralModel)
    {
        // MyIntegralUI gets the data only when no transition is running; otherwise the call is
        // dropped entirely.
        if (Config.isClick)
        {
            myIntegralUI.GetComponent<MyIntegralUI>().SetMyIntegralModel(myIntegralModel);

            Config.uiObjStack.Push(Config.curUIObj);
            RightToLeftDragAnim(myIntegralUI, Config.curUIObj);

            Config.isClick = false;
        }
    }
    /// <summary>
    /// 文件保存回调函数
    /// </summary>
    /// <param name="imageName">图片的具体名称【路径+文件名】</param>
    public void AlbumHeadCallback(string imageName)
    {
        // Loading is delayed through WaitSaveImage rather than started at once.
        StartCoroutine(WaitSaveImage(imageName));
    }

    //head
    public void ExecuteAnim(string user_imgurl)
    {
        // Stores the new URL only; the head texture is not reloaded here.
        Config.curUserInfo.user_imgurl = user_imgurl;
    }

    public void HongBaoExecuteAnim(Dictionary<string, string> redDic, List<HongBaoModel> hongBaoModelList)
    {
        // Unlike EnterMyIntegral, the data is set before the isClick check. The red packet panel
        // is therefore updated even when the slide is skipped.
        myHongBaoPanel.GetComponent<MyHongBaoUI>().SetHongBaoParams(redDic, hongBaoModelList);
        if (Config.isClick)
        {
            Config.uiObjStack.Push(Config.curUIObj);
            RightToLeftDragAnim(myHongBaoPanel, Config.curUIObj);

            Config.isClick = false;
        }
    }

    public void EnterOnePayOrder(List<OnePayOrderListModel> onePayOrderListModelList)
    {
        // As in HongBaoExecuteAnim, the list is handed over whether or not the slide runs.
        myOnePayOrder.GetComponent<MyOnePayOrderUI>().SetOnePayListModelList(onePayOrderListModelList);

        if (Config.isClick)
        {
            Config.uiObjStack.Push(Config.curUIObj);
            RightToLeftDragAnim(myOnePayOrder, Config.curUIObj);

            Config.isClick = false;
        }
    }

    /// <summary>
    /// 保存完成，加载图片
    /// </summary>
    /// <param name="imageName">图片名称</param>
    private IEnumerator WaitSaveImage(string imageName)
    {

        // Fixed one-second pause before reading the file named by imageName.
        yield return new WaitForSeconds(1f);
        StartCoroutine(LoadTexture(imageName, headBtn.transform.GetChild(0).GetComponent<UITexture>()));
    }
    /// <summary>
    /// 加载图片
    /// </summary>
    /// <param name="imageName">图片名称</param>
    /// <param name="texture">加载图片对应的image</param>
    private IEnumerator LoadTexture(string imageName, UITexture texture)
    {
        string path = "file://" + Application.persistentDataPath + "/" + imageName;
        print("path==> " + path);

        WWW www = new WWW(path);
        yield return www;
        // The head is shown and re-encoded as JPG for HttpEditHead only on a successful load. A
        // failed read keeps the old image and sends nothing.
        if (www.error == null)
        {
            Texture2D head = www.texture;
            texture.mainTexture = head;

            CompontFactory.httpPost.HttpEditHead(Config.curUserInfo.user_id, head.EncodeToJPG(), gameObject);
        }
    }

    private IEnumerator LoadImage(string url, UITexture texture)
    {
        WWW www = new WWW(url);
        yield return www;
        if (www.isDone)
        {
            texture.mainTexture = www.texture;
        }
        www.Dispose();
    }

    //进入消息列表
    public void EnterMessageList(List<InformationListModel> informationList)
    {
        if (Config.isClick)
        {
            messageList.GetComponent<MessageListUI>().SetInformationList(informationList);
            Config.uiObjStack.Push(Config.curUIObj);
            RightToLeftDragAnim(messageList, Config.curUIObj);

            Config.isClick = false;
        }
    }

    public void EnterMyOrder(List<MyOrderModel> myOrderModelList)
    {
        if (Config.isClick)
        {
            myOrder.GetComponent<MyOrderUI>().SetMyOrderModelList(myOrderModelList);
            Config.uiObjStack.Push(Config.curUIObj);
            RightToLeftDragAnim(myOrder, Config.curUIObj);

            Config.isClick = false;
        }
    }

    //进入我的评价
    public void EnterMyEvaluated(List<EvaluationListModel> evaluationListModelList)
    {
        if (Config.isClick)
        {
            myEvaluatedUI.GetComponent<MyEvaluatedUI>().SetEvaluationListModelList(evaluationListModelList);
            Config.uiObjStack.Push(Config.curUIObj);
            RightToLeftDragAnim(myEvaluatedUI, Config.curUIObj);

            Config.isClick = false;
        }
    }

    //从右往左拖动动画
    public void RightToLeftDragAnim(GameObject fromObj, GameObject toObj)
    {
        // fromObj is the incoming page and is parked at x = 840 before activation. Config.curUIObj
        // was read as toObj before this call, because activating fromObj runs its OnEnable, which
        // replaces curUIObj.
        fromObj.transform.localPosition = new Vector3(840, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z);
        fromObj.SetActive(true);
        toObj.SetActive(true);

        StartCoroutine(RightToLeftDrag(fromObj, toObj));
        // The banner is updated at the start of the slide, not after it.
        bannerUI.GetComponent<BannerUI>().BannerChange();
    }
    //从右往左拖动图片
    IEnumerator RightToLeftDrag(GameObject fromObj, GameObject toObj)
    {
        // Both tweens run for Config.animSpeed seconds. The new page moves from 840 to 0, while
        // the old one moves from its current x to -840.
        TweenPosition.Begin(fromObj, Config.animSpeed, new Vector3(0, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z));
        TweenPosition.Begin(toObj, Config.animSpeed, new Vector3(-840, toObj.transform.localPosition.y, toObj.transform.localPosition.z));

        yield return new WaitForSeconds(Config.animSpeed);

        // The click gate reopens and the old page is hidden only after the tween time, so
        // Config.isClick stays false for the whole slide.
        Config.isClick = true;
        toObj.SetActive(false);
    }
}
