/*
 * Shows one flash-sale order. On enable it records itself as the current page and fills the
 * product, status, order columns and order info from the OnePayOrderInfoModel, which
 * SetOnePayOrderInfoModel must have supplied beforehand. Tapping the product builds category and
 * list models from the order, stores them on OnePayDetailUI and requests the full product info by
 * comm_id. ExecuteAnim and SetOnePayInfoModel hand that info to OnePayDetailUI and slide it in.
 * Because this page sets the mode to OnePayOrderDetailShiti, OnePayDetailUI's OnEnable sees that
 * mode and rebuilds its content. Other buttons dial the shop through Android or request a refund
 * audit.
 */
using UnityEngine;
using System.Collections;

public class OnePayOrderDetailShiti : MonoBehaviour
{
    //异颜购商品详情
    public GameObject onePayDetailUI;

    /// <summary>
    /// Set by SetOnePayOrderInfoModel. Refresh and every button read it, so it must be set before
    /// the page is enabled.
    /// </summary>
    private OnePayOrderInfoModel onePayOrderInfoModel;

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
        // This mode is what OnePayDetailUI's OnEnable checks to decide whether to rebuild when it
        // is slid in from here.
        Config.curUIMode = UIMode.OnePayOrderDetailShiti;
        Config.curUIObj = gameObject;

        Refresh();
    }

    private void OnClick(GameObject button)
    {
        switch (button.name)
        {
            case "Product":
                // Copies only the fields OnePayDetailUI later passes to the order page. comm_price
                // takes the order's total price rather than a unit price.
                OnePayCategoryModel onePayCategoryModel = new OnePayCategoryModel();
                onePayCategoryModel.category_icon=onePayOrderInfoModel.category_icon;
                onePayCategoryModel.category_id=onePayOrderInfoModel.category_id;
                onePayCategoryModel.category_name=onePayOrderInfoModel.category_name;

                OnePayListModel onePayListModel = new OnePayListModel();
                onePayListModel.comm_id=onePayOrderInfoModel.comm_id;
                onePayListModel.comm_imgurl=onePayOrderInfoModel.comm_imgurl;
                onePayListModel.comm_title=onePayOrderInfoModel.comm_title;
                onePayListModel.comm_Integral=onePayOrderInfoModel.comm_Integral;
                onePayListModel.comm_price=onePayOrderInfoModel.order_count_price;

                onePayDetailUI.GetComponent<OnePayDetailUI>().SetListParams(onePayCategoryModel, onePayListModel);
                // Only starts the request with this object as target; no page change happens here.
                CompontFactory.httpPost.HttpOnePayInfoByCommId(onePayListModel.comm_id, gameObject);
                break;
            case "CallBtn":
                
                // Calls the current Android activity's call method with the shop phone. This only
                // works in an Android build.
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("call", onePayOrderInfoModel.shops_phone);

                break;
            case "RefundBtn":
                // Sends the user id and trade number. Unlike the other requests here, no target
                // object is given.
                CompontFactory.httpPost.HttpOnePayRefundAudit(Config.curUserInfo.user_id,onePayOrderInfoModel.trade_num);
                break;
        }
    }

    //通过异颜购查询商品详情回调函数
    public void ExecuteAnim(OnePayInfoModel onePayInfoModel)
    {
        // The parameters are set even when Config.isClick blocks the slide.
        onePayDetailUI.GetComponent<OnePayDetailUI>().SetParams(onePayInfoModel);
        
        if (Config.isClick)
        {
            Config.uiObjStack.Push(Config.curUIObj);
            // Activating onePayDetailUI runs its OnEnable while the mode is still
            // OnePayOrderDetailShiti, so it rebuilds from the info just set.
            RightToLeftDragAnim(onePayDetailUI, Config.curUIObj);

            Config.isClick = false;
        }
    }

    //初始化当前页面
    public void InitProductDetailPage()
    {
        // Creates the detail page copy that OnePayDetailUI.Refresh fills. It must run before that
        // page is enabled.
        onePayDetailUI.GetComponent<OnePayDetailUI>().InitPage();
    }

    public void SetOnePayInfoModel(OnePayInfoModel onePayInfoModel)
    {
        // Does the same as ExecuteAnim: it sets the parameters, then slides in only if the gate is
        // open.
        onePayDetailUI.GetComponent<OnePayDetailUI>().SetParams(onePayInfoModel);

        if (Config.isClick)
        {
            Config.uiObjStack.Push(Config.curUIObj);
            RightToLeftDragAnim(onePayDetailUI, Config.curUIObj);

            Config.isClick = false;
        }
    }

    public void SetOnePayOrderInfoModel(OnePayOrderInfoModel onePayOrderInfoModel)
    {
        this.onePayOrderInfoModel = onePayOrderInfoModel;
    }

    private void Refresh()
    {
        StartCoroutine(LoadImage(onePayOrderInfoModel.comm_imgurl, transform.FindChild("Product").FindChild("Image").GetComponent<UITexture>()));
        StartCoroutine(LoadImage(onePayOrderInfoModel.category_icon, transform.FindChild("Product").FindChild("CategoryName").GetChild(0).GetComponent<UITexture>()));
        transform.FindChild("Product").FindChild("Name").GetComponent<UILabel>().text = onePayOrderInfoModel.comm_title;
        transform.FindChild("Product").FindChild("CategoryName").GetComponent<UILabel>().text = onePayOrderInfoModel.category_name;
        transform.FindChild("Product").FindChild("Price").GetComponent<UILabel>().text = "￥" + onePayOrderInfoModel.order_count_price;
        transform.FindChild("Product").FindChild("Price").GetChild(0).GetComponent<UILabel>().text = "+ " + onePayOrderInfoModel.comm_Integral + "积分";

        // int.Parse throws on a non-numeric status. Codes outside 0 to 7 leave the label and
        // refund button as the previous refresh left them.
        switch (int.Parse(onePayOrderInfoModel.order_trade_status))
        {
            case 0:
                transform.FindChild("VerificationCode").FindChild("OrderStatus").GetChild(0).GetComponent<UILabel>().text = "已完成";
                transform.FindChild("VerificationCode").FindChild("RefundBtn").gameObject.SetActive(false);
                break;
            case 1:
                transform.FindChild("VerificationCode").FindChild("OrderStatus").GetChild(0).GetComponent<UILabel>().text = "未付款";
                transform.FindChild("VerificationCode").FindChild("RefundBtn").gameObject.SetActive(false);
                break;
            case 2:
                transform.FindChild("VerificationCode").FindChild("OrderStatus").GetChild(0).GetComponent<UILabel>().text = "未消费";
                // Status 2 is the only one that shows RefundBtn.
                transform.FindChild("VerificationCode").FindChild("RefundBtn").gameObject.SetActive(true);
                break;
            case 3:
                transform.FindChild("VerificationCode").FindChild("OrderStatus").GetChild(0).GetComponent<UILabel>().text = "未评价";
                transform.FindChild("VerificationCode").FindChild("RefundBtn").gameObject.SetActive(false);
                break;
            case 4:
                transform.FindChild("VerificationCode").FindChild("OrderStatus").GetChild(0).GetComponent<UILabel>().text = "退款审核";
                transform.FindChild("VerificationCode").FindChild("RefundBtn").gameObject.SetActive(false);
                break;
            case 5:
                transform.FindChild("VerificationCode").FindChild("OrderStatus").GetChild(0).GetComponent<UILabel>().text = "退款成功";
                transform.FindChild("VerificationCode").FindChild("RefundBtn").gameObject.SetActive(false);
                break;
            case 6:
                transform.FindChild("VerificationCode").FindChild("OrderStatus").GetChild(0).GetComponent<UILabel>().text = "退款失败";
                transform.FindChild("VerificationCode").FindChild("RefundBtn").gameObject.SetActive(false);
                break;
            case 7:
                transform.FindChild("VerificationCode").FindChild("OrderStatus").GetChild(0).GetComponent<UILabel>().text = "已评价";
                transform.FindChild("VerificationCode").FindChild("RefundBtn").gameObject.SetActive(false);
                break;
        }

        transform.FindChild("MyOrder").FindChild("ColumnValue1").GetChild(0).GetComponent<UILabel>().text = onePayOrderInfoModel.category_name;
        transform.FindChild("MyOrder").FindChild("ColumnValue2").GetChild(0).GetComponent<UILabel>().text = onePayOrderInfoModel.comm_title;
        transform.FindChild("MyOrder").FindChild("ColumnValue3").GetChild(0).GetComponent<UILabel>().text = "￥" + onePayOrderInfoModel.order_count_price;

        transform.FindChild("OrderInfo").FindChild("Bg").FindChild("OrderIdTitle").GetChild(0).GetComponent<UILabel>().text = onePayOrderInfoModel.trade_num;
        transform.FindChild("OrderInfo").FindChild("Bg").FindChild("TelephoneTitle").GetChild(0).GetComponent<UILabel>().text = onePayOrderInfoModel.order_phone;
        transform.FindChild("OrderInfo").FindChild("Bg").FindChild("PayTimeTitle").GetChild(0).GetComponent<UILabel>().text = onePayOrderInfoModel.order_buy_time;

    }

    //从右往左拖动动画
    public void RightToLeftDragAnim(GameObject fromObj, GameObject toObj)
    {
        fromObj.transform.localPosition = new Vector3(840, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z);
        fromObj.SetActive(true);
        toObj.SetActive(true);

        StartCoroutine(RightToLeftDrag(fromObj, toObj));
        // Uses the shared CompontFactory.bannerUI instead of a field on this component.
        CompontFactory.bannerUI.BannerChange();
    }
    //从右往左拖动图片
    IEnumerator RightToLeftDrag(GameObject fromObj, GameObject toObj)
    {
        // The incoming page moves from 840 to 0 and this page moves to -840 over Config.animSpeed
        // seconds. The gate then reopens and this page is hidden.
        TweenPosition.Begin(fromObj, Config.animSpeed, new Vector3(0, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z));
        TweenPosition.Begin(toObj, Config.animSpeed, new Vector3(-840, toObj.transform.localPosition.y, toObj.transform.localPosition.z));

        yield return new WaitForSeconds(Config.animSpeed);

        Config.isClick = true;
        toObj.SetActive(false);
    }

    /// <summary>
    /// The two images load in separate coroutines, and each WWW is disposed after its texture is
    /// assigned.
    /// </summary>
    IEnumerator LoadImage(string url, UITexture texture)
    {
        WWW www = new WWW(url);
        yield return www;
        if (www.isDone)
        {
            texture.mainTexture = www.texture;
        }
        www.Dispose();
    }
}
