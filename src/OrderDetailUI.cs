/*
 * Shows the details of a shop order. On activation it marks itself the current screen and fills
 * labels for the shop, badge chips, price unit, verification code, status, distance, ordered
 * period and order data from the OrderInfo given earlier through SetOrderInfo. Tapping the product
 * requests the shop's info by school name and shop id. ExecuteAnim, while Config.isClick allows,
 * passes product info to the product detail page, pushes this screen onto Config.uiObjStack and
 * slides the detail page in from the right. The call button dials the shop through the Android
 * activity, and the refund button sends a refund request for the order's trade number.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OrderDetailUI : MonoBehaviour
{
    public GameObject featureItem;
    public GameObject productDetailUI;
    /// <summary>
    /// Set by SetOrderInfo and read without null checks by Refresh and OnClick, so it must be set
    /// before this object is enabled.
    /// </summary>
    private OrderInfo orderInfo;

    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        
	}

    void OnEnable()
    {
        Config.curUIMode = UIMode.OrderDetail;
        Config.curUIObj = this.gameObject;
        Refresh();
    }

    void OnClick(GameObject button)
    {
        switch (button.name)
        {
            case "Product":
                // The school name and shop id are sent together with this object.
                CompontFactory.httpPost.HttpSearchShopInfoByShopId(orderInfo.school_name, orderInfo.shops_id, this.gameObject);
                break;
            case "CallBtn":
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("call", this.orderInfo.shops_phone);
                break;
            case "RefundBtn":
                CompontFactory.httpPost.HttpUserRefundAudit(Config.curUserInfo.user_id, orderInfo.trade_num);
                break;
        }
    }

    public void ExecuteAnim(ProductInfo productInfo)
    {
        // Unlike the one-pay screens, the info is passed only when a slide can start, so a call
        // while Config.isClick is false leaves the detail page untouched.
        if (Config.isClick)
        {
            productDetailUI.GetComponent<ProductDetailUI>().SetParams(productInfo);
            Config.uiObjStack.Push(Config.curUIObj);
            RightToLeftDragAnim(productDetailUI, Config.curUIObj);
            Config.isClick = false;
        }
    }

    public void InitProductDetailPage()
    {
        productDetailUI.GetComponent<ProductDetailUI>().InitPage();
    }

    public void SetOrderInfo(OrderInfo orderInfo)
    {
        this.orderInfo = orderInfo;
    }

    private void Refresh()
    {
        StartCoroutine(LoadImage(this.orderInfo.shops_cover_img, transform.FindChild("Product").FindChild("Image").GetComponent<UITexture>()));
        transform.FindChild("Product").FindChild("Name").GetComponent<UILabel>().text = this.orderInfo.shops_title;
        transform.FindChild("Product").FindChild("Introduction").GetComponent<UILabel>().text = this.orderInfo.shops_intro;
        transform.FindChild("Product").FindChild("Price").GetChild(0).GetComponent<UILabel>().text = this.orderInfo.category_price;
        // The category named 临时托 is priced per day and every other category per month; the child
        // label set just above holds the amount, and this label supplies the currency sign and the
        // unit.
        if (orderInfo.category_name.Equals("临时托"))
        {
            transform.FindChild("Product").FindChild("Price").GetComponent<UILabel>().text = "￥             /天";
        }
        else
        {
            transform.FindChild("Product").FindChild("Price").GetComponent<UILabel>().text = "￥             /月";
        }

        // Badge index used to place each chip 40 units right of the previous one: x 0, 40, 80 and
        // so on.
        int i = 0;
        // A null badge list simply means no badges are drawn. Badges from earlier refreshes are
        // removed first.
        Transform features = transform.FindChild("Product").FindChild("Feature");
        // Destroy is deferred to the end of the frame, so childCount stays fixed here and the old
        // chips remain children alongside the new ones until then.
        for (int j = 0; j < features.childCount; j++)
        {
            Destroy(features.GetChild(j).gameObject);
        }
        if (orderInfo.badgeModelList != null)
        {
            foreach (BadgeModel badgeModel in orderInfo.badgeModelList)
            {
                GameObject feature = NGUITools.AddChild(transform.FindChild("Product").FindChild("Feature").gameObject, featureItem);
                // An empty colour keeps the prefab's colour. Otherwise every # is removed and
                // three two-character hex pairs become red, green and blue, each divided by 255;
                // for "#FC8857" the pairs are FC, 88 and 57. Fewer than six characters left makes
                // Substring throw.
                if (!string.Empty.Equals(badgeModel.badge_color))
                {
                    // Writes back into the model, so the stored badge colour keeps no # for later
                    // refreshes.
                    badgeModel.badge_color = badgeModel.badge_color.Replace("#", string.Empty);
                    feature.GetComponent<UISprite>().color = new Color(Config.GetHexadecimalValue(badgeModel.badge_color.Substring(0, 2)) / 255f,
                        Config.GetHexadecimalValue(badgeModel.badge_color.Substring(2, 2)) / 255f,
                        Config.GetHexadecimalValue(badgeModel.badge_color.Substring(4, 2)) / 255f);
                }
                feature.transform.GetChild(0).GetComponent<UILabel>().text = badgeModel.badge_name;
                feature.transform.localPosition = new Vector3(i * 40, 0, 0);
                feature.SetActive(true);
                i++;
            }
        }

        transform.FindChild("VerificationCode").FindChild("VerificationCodeTitle").GetChild(0).GetComponent<UILabel>().text = this.orderInfo.user_code;
        transform.FindChild("VerificationCode").FindChild("ValidDate").GetChild(0).GetComponent<UILabel>().text = this.orderInfo.order_validity_time;

        // int.Parse throws on a non-numeric status. Values 0 to 7 each set a text and only 2 shows
        // the refund button; any other value leaves both as the previous refresh left them.
        switch (int.Parse(orderInfo.order_trade_status))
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

        transform.FindChild("ProductInfo").FindChild("Bg").FindChild("Name").GetComponent<UILabel>().text = this.orderInfo.shops_title;
        transform.FindChild("ProductInfo").FindChild("Bg").FindChild("Address").GetComponent<UILabel>().text = this.orderInfo.shops_address;
        // Uses NGUI colour tags: [878787] colours 相距, [FC8857] colours the distance, and [-]
        // returns to the previous colour for 米.
        transform.FindChild("ProductInfo").FindChild("Bg").FindChild("Distance").GetComponent<UILabel>().text = "[878787]相距[FC8857]" + this.orderInfo.distance + "[-]米";
        transform.FindChild("ProductInfo").FindChild("Bg").FindChild("CallBtn").FindChild("Phone").GetComponent<UILabel>().text = this.orderInfo.shops_phone;

        transform.FindChild("MyOrder").FindChild("ColumnValue1").GetChild(0).GetComponent<UILabel>().text = this.orderInfo.category_name;
        // Same day-versus-month rule as the price unit above, applied to the ordered length in
        // order_day.
        if (orderInfo.category_name.Equals("临时托"))
        {
            transform.FindChild("MyOrder").FindChild("ColumnValue2").GetChild(0).GetComponent<UILabel>().text = this.orderInfo.order_day + "天";
        }
        else
        {
            transform.FindChild("MyOrder").FindChild("ColumnValue2").GetChild(0).GetComponent<UILabel>().text = this.orderInfo.order_day + "个月";
        }
        transform.FindChild("MyOrder").FindChild("ColumnValue3").GetChild(0).GetComponent<UILabel>().text = "￥" + this.orderInfo.order_count_price;

        transform.FindChild("OrderInfo").FindChild("Bg").FindChild("OrderIdTitle").GetChild(0).GetComponent<UILabel>().text = this.orderInfo.trade_num;
        transform.FindChild("OrderInfo").FindChild("Bg").FindChild("TelephoneTitle").GetChild(0).GetComponent<UILabel>().text = this.orderInfo.order_phone;
        transform.FindChild("OrderInfo").FindChild("Bg").FindChild("PayTimeTitle").GetChild(0).GetComponent<UILabel>().text = this.orderInfo.order_buy_time;
    }
    
    public void RightToLeftDragAnim(GameObject fromObj, GameObject toObj)
    {
        // The incoming page starts 840 units to the right, and both pages are active while they
        // slide.
        fromObj.transform.localPosition = new Vector3(840, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z);
        fromObj.SetActive(true);
        toObj.SetActive(true);
        StartCoroutine(RightToLeftDrag(fromObj, toObj));
        CompontFactory.bannerUI.BannerChange();
    }

    IEnumerator RightToLeftDrag(GameObject fromObj, GameObject toObj)
    {
        TweenPosition.Begin(fromObj, Config.animSpeed, new Vector3(0, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z));
        TweenPosition.Begin(toObj, Config.animSpeed, new Vector3(-840, toObj.transform.localPosition.y, toObj.transform.localPosition.z));
        yield return new WaitForSeconds(Config.animSpeed);
        // Set back only after the tween time has passed, which lets ExecuteAnim start the next
        // slide; the old page is hidden at the same point.
        Config.isClick = true;
        toObj.SetActive(false);
    }

    IEnumerator LoadImage(string url, UITexture texture)
    {
        WWW www = new WWW(url);
        yield return www;
        // isDone is already true once the yield above returns, so the texture is assigned whether
        // or not the request reported an error.
        if (www.isDone)
        {
            texture.mainTexture = www.texture;
        }
        www.Dispose();
    }
}
