/*
 * Shows the details of one one-pay order. When the object is enabled it makes itself the current
 * screen and fills product, verification code, status, shop and order labels from the model given
 * earlier through SetOnePayOrderInfoModel, loading the two images in coroutines. Tapping the
 * product copies the order's fields into new category and list models for the detail page and
 * requests that product's info. The call button dials the shop through the Android activity, and
 * the refund button sends a refund request. ExecuteAnim or SetOnePayInfoModel hands product info
 * to the detail page and slides it in from the right, with the static Config.isClick flag blocking
 * a second slide until the first has finished.
 */
using UnityEngine;
using System.Collections;

public class OnePayOrderDetailXuni : MonoBehaviour
{

    public GameObject onePayDetailUI;
    /// <summary>
    /// Set only through SetOnePayOrderInfoModel and read without a null check by Refresh and
    /// OnClick, so it must be set before this object is enabled.
    /// </summary>
    private OnePayOrderInfoModel onePayOrderInfoModel;

	void Start ()
    {
	
	}

	void Update ()
    {
	
	}

    /// <summary>
    /// Runs on every activation, so the labels are rebuilt from the current model each time the
    /// screen is shown, after the global UI mode and current object point at this screen.
    /// </summary>
    void OnEnable()
    {
        Config.curUIMode = UIMode.OnePayOrderDetailXuni;
        Config.curUIObj = this.gameObject;
        Refresh();
    }

    void OnClick(GameObject button)
    {
        // Dispatches on the clicked object's name, so renaming a button in the scene makes its
        // case stop matching.
        switch (button.name)
        {
            case "Product":
                OnePayCategoryModel category = new OnePayCategoryModel();
                category.category_icon = onePayOrderInfoModel.category_icon;
                category.category_id = onePayOrderInfoModel.category_id;
                category.category_name = onePayOrderInfoModel.category_name;

                OnePayListModel list = new OnePayListModel();
                list.comm_id = onePayOrderInfoModel.comm_id;
                list.comm_imgurl = onePayOrderInfoModel.comm_imgurl;
                list.comm_title = onePayOrderInfoModel.comm_title;
                list.comm_Integral = onePayOrderInfoModel.comm_Integral;
                // comm_price is filled from order_count_price, the order's total, because the
                // order model is the only source used to build this list model.
                list.comm_price = onePayOrderInfoModel.order_count_price;

                // The detail page receives the category and list models first; the info fetched by
                // the request below is handed over separately.
                onePayDetailUI.GetComponent<OnePayDetailUI>().SetListParams(category, list);

                CompontFactory.httpPost.HttpOnePayInfoByCommId(list.comm_id, this.gameObject);
                break;
            case "CallBtn":
                // Reaches the running Android activity through UnityPlayer.currentActivity and
                // invokes a Java method named call with the shop's phone string, so this case
                // needs an Android build.
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("call", this.onePayOrderInfoModel.shops_phone);
                break;
            case "RefundBtn":
                // Sends the current user's id with the order's trade number; Refresh shows this
                // button only while the order status is 2.
                CompontFactory.httpPost.HttpOnePayRefundAudit(Config.curUserInfo.user_id, onePayOrderInfoModel.trade_num);
                break;
        }
    }

    //----------产品-----------
    public void ExecuteAnim(OnePayInfoModel onePayInfoModel)
    {
        // The info is passed to the detail page even while a slide is running; only the push and
        // the slide are skipped while Config.isClick is false.
        onePayDetailUI.GetComponent<OnePayDetailUI>().SetParams(onePayInfoModel);
        if (Config.isClick)
        {
            // The screen being left goes onto Config.uiObjStack before the slide, which hides it
            // once the slide ends.
            Config.uiObjStack.Push(Config.curUIObj);
            RightToLeftDragAnim(onePayDetailUI, Config.curUIObj);
            // Cleared right after the slide starts and set back to true by RightToLeftDrag after
            // Config.animSpeed seconds, so taps during the animation start no second slide.
            Config.isClick = false;
        }
    }

    public void InitProductDetailPage()
    {
        onePayDetailUI.GetComponent<OnePayDetailUI>().InitPage();
    }

    public void SetOnePayInfoModel(OnePayInfoModel onePayInfoModel)
    {
        // Same steps as ExecuteAnim: the info is always forwarded, and the push and slide happen
        // only while Config.isClick is true.
        onePayDetailUI.GetComponent<OnePayDetailUI>().SetParams(onePayInfoModel);
        if (Config.isClick)
        {
            Config.uiObjStack.Push(Config.curUIObj);
            RightToLeftDragAnim(onePayDetailUI, Config.curUIObj);
            Config.isClick = false;
        }
    }
    //-------------------------

    //----------订单---------------
    public void SetOnePayOrderInfoModel(OnePayOrderInfoModel onePayOrderInfoModel)
    {
        // Only stores the model; nothing is redrawn until OnEnable calls Refresh, so this must run
        // before the object is activated.
        this.onePayOrderInfoModel = onePayOrderInfoModel;
    }

    private void Refresh()
    {
        // Both images load in coroutines, so the text labels below are filled at once, before
        // either image arrives.
        StartCoroutine(LoadImage(onePayOrderInfoModel.comm_imgurl, transform.FindChild("Product").FindChild("Image").GetComponent<UITexture>()));
        StartCoroutine(LoadImage(onePayOrderInfoModel.category_icon, transform.FindChild("Product").FindChild("CategoryName").GetChild(0).GetComponent<UITexture>()));
        transform.FindChild("Product").FindChild("Name").GetComponent<UILabel>().text = onePayOrderInfoModel.comm_title;
        transform.FindChild("Product").FindChild("CategoryName").GetComponent<UILabel>().text = onePayOrderInfoModel.category_name;
        // The price gets a ￥ prefix and its child label shows the points as "+ N积分"; both values
        // are shown as the raw strings from the model.
        transform.FindChild("Product").FindChild("Price").GetComponent<UILabel>().text = "￥" + onePayOrderInfoModel.order_count_price;
        transform.FindChild("Product").FindChild("Price").GetChild(0).GetComponent<UILabel>().text = "+ " + onePayOrderInfoModel.comm_Integral + "积分";
        transform.FindChild("VerificationCode").FindChild("VerificationCodeTitle").GetChild(0).GetComponent<UILabel>().text = onePayOrderInfoModel.happy_code;
        transform.FindChild("VerificationCode").FindChild("ValidDate").GetChild(0).GetComponent<UILabel>().text = onePayOrderInfoModel.happy_invalidtime;

        // int.Parse throws on a non-numeric status. Values 0 to 7 each set a status text, and only
        // 2 shows the refund button; any other value leaves the label and button as the previous
        // refresh left them.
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

        transform.FindChild("ProductInfo").FindChild("Bg").FindChild("Name").GetComponent<UILabel>().text = onePayOrderInfoModel.shops_title;
        transform.FindChild("ProductInfo").FindChild("Bg").FindChild("Address").GetComponent<UILabel>().text = onePayOrderInfoModel.shops_address;
        transform.FindChild("ProductInfo").FindChild("Bg").FindChild("CallBtn").FindChild("Phone").GetComponent<UILabel>().text = onePayOrderInfoModel.shops_phone;

        transform.FindChild("MyOrder").FindChild("ColumnValue1").GetChild(0).GetComponent<UILabel>().text = onePayOrderInfoModel.comm_Integral;
        transform.FindChild("MyOrder").FindChild("ColumnValue3").GetChild(0).GetComponent<UILabel>().text = "￥" + onePayOrderInfoModel.order_count_price;

        transform.FindChild("OrderInfo").FindChild("Bg").FindChild("OrderIdTitle").GetChild(0).GetComponent<UILabel>().text = onePayOrderInfoModel.trade_num;
        transform.FindChild("OrderInfo").FindChild("Bg").FindChild("TelephoneTitle").GetChild(0).GetComponent<UILabel>().text = onePayOrderInfoModel.order_phone;
        transform.FindChild("OrderInfo").FindChild("Bg").FindChild("PayTimeTitle").GetChild(0).GetComponent<UILabel>().text = onePayOrderInfoModel.order_buy_time;
    }
    //-------------------------

    public void RightToLeftDragAnim(GameObject fromObj, GameObject toObj)
    {
        // Puts the incoming page 840 units to the right and activates both pages so both stay
        // visible while they move.
        fromObj.transform.localPosition = new Vector3(840, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z);
        fromObj.SetActive(true);
        toObj.SetActive(true);
        StartCoroutine(RightToLeftDrag(fromObj, toObj));
        CompontFactory.bannerUI.BannerChange();
    }

    IEnumerator RightToLeftDrag(GameObject fromObj, GameObject toObj)
    {
        // Both tweens last Config.animSpeed seconds: the incoming page goes from x 840 to 0 and
        // the outgoing one from its current x to -840, so they move left together.
        TweenPosition.Begin(fromObj, Config.animSpeed, new Vector3(0, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z));
        TweenPosition.Begin(toObj, Config.animSpeed, new Vector3(-840, toObj.transform.localPosition.y, toObj.transform.localPosition.z));
        yield return new WaitForSeconds(Config.animSpeed);
        // The wait matches the tween length, so taps are reopened and the old page hidden only
        // once it has finished moving off screen.
        Config.isClick = true;
        toObj.SetActive(false);
    }

    IEnumerator LoadImage(string url, UITexture texture)
    {
        // Each call starts its own download; on error the texture keeps its current image, and the
        // request is disposed in both cases.
        WWW www = new WWW(url);
        yield return www;
        if (www.error == null)
        {
            texture.mainTexture = www.texture;
        }
        www.Dispose();
    }
}
