/*
 * Shows the current user's shop orders as rows in an NGUI grid. Four status filter tabs, a pay
 * button, an evaluate button and a delete dialog for unpaid orders act on these rows. The list
 * comes in through SetMyOrderModelList, and Refresh builds one row per order; a tab click clears
 * the rows and requests a filtered list over HTTP, and tradeStatus keeps the selected tab.
 * Deleting takes two clicks: DelBtn remembers the row and its order in orderObj and
 * myOrderModelTemp and opens the dialog, DelOkBtn sends the cancel request with that order's trade
 * number, and RemoveOneOrder destroys the remembered row. Screen changes share Config's curUIMode,
 * uiObjStack and isClick lock with the other order screen.
 */
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MyOrderUI : MonoBehaviour
{
    /// <summary>
    /// bannerUI is the banner whose BannerChange runs on each slide, and orderItem is the row
    /// template cloned into orderGrid. The pay, detail and evaluation screens are slid in from the
    /// right, and delDialogUI is the delete confirmation.
    /// </summary>
    public GameObject bannerUI, orderItem, orderGrid, payUI, payDetailUI, evaluatedDetailUI, delDialogUI;
    /// <summary>
    /// Tab buttons whose first child is the highlight; OnClick and Reset keep exactly one highlight
    /// active.
    /// </summary>
    public GameObject MyOrderTotalBtn, WeiFuKuanBtn, WeiXiaoFeiBtn, WeiPingJiaBtn;
    /// <summary>
    /// Set by SetMyOrderModelList and read by Refresh, the lookups and the delete handler. It must
    /// be set before OnEnable rebuilds the list, or those calls throw on null.
    /// </summary>
    private List<MyOrderModel> myOrderModelList;
    /// <summary>
    /// 0 is all, and 1 to 3 are the other tabs in field order. Its string form is the status filter
    /// sent, and a click on the selected tab is ignored.
    /// </summary>
    private int tradeStatus = 0;
    /// <summary>
    /// Row picked by DelBtn and later used by RemoveOneOrder; it and myOrderModelTemp keep their
    /// last values until another DelBtn click finds a match.
    /// </summary>
    private GameObject orderObj;
    private MyOrderModel myOrderModelTemp;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The mode check runs before curUIMode is overwritten, so it sees the screen shown before this
    /// one. Coming from the self page, a successful payment or a saved comment, the rows are
    /// cleared, the tabs reset to all and the list is rebuilt. This screen rebuilds after
    /// PaySuccess, where MyOnePayOrderUI rebuilds after PayOrder.
    /// </summary>
    void OnEnable()
    {
        if (Config.curUIMode == UIMode.MySelf || Config.curUIMode == UIMode.PaySuccess || Config.curUIMode == UIMode.SaveCommentInfo)
        {
            RemoveOrderListItem();
            Reset();
            Refresh();
        }
        Config.curUIMode = UIMode.MyOrder;
        Config.curUIObj = this.gameObject;
    }

    /// <summary>
    /// Clears rows and tabs only when the mode at disable time is None or SaveCommentInfo, so
    /// sliding out to the pay or detail screens keeps the list for the way back.
    /// </summary>
    void OnDisable()
    {
        if (Config.curUIMode == UIMode.None || Config.curUIMode == UIMode.SaveCommentInfo)
        {
            RemoveOrderListItem();
            Reset();
        }
    }

    /// <summary>
    /// Dispatches on the clicked object's name. Row buttons locate their order through the sibling
    /// Id label, which Refresh fills with order_id.
    /// </summary>
    private void OnClick(GameObject button)
    {
        switch (button.name)
        {
            case "MyOrderNotEvaluatedBtn"://待评价
                string order_id = button.transform.parent.FindChild("Id").GetComponent<UILabel>().text;
                EnterEvaluatedDetailUI(order_id);
                break;
            case "MyOrderPayBtn":
                // isClick is false while a slide runs, and RightToLeftDrag sets it back after
                // Config.animSpeed, so taps during a slide are ignored.
                if (Config.isClick)
                {
                    PayModel payModel = new PayModel();
                    // With no matching Id the lookup returns a new empty MyOrderModel, so the pay
                    // screen receives default values rather than null.
                    MyOrderModel myOrderModel = findMyOrderModelList(button.transform.parent.FindChild("Id").GetComponent<UILabel>().text);
                    payModel.order_id = myOrderModel.order_id;
                    payModel.count_price = myOrderModel.order_count_price;
                    payModel.shop_id = myOrderModel.shops_id;
                    payModel.trade_num = myOrderModel.trade_num;
                    payModel.user_id = Config.curUserInfo.user_id;
                    payModel.shops_title = myOrderModel.shops_title;
                    payModel.school_name = myOrderModel.order_school_name;
                    payModel.re_id = myOrderModel.re_id;
                    payModel.actual_pay = myOrderModel.actual_pay;
                    payModel.denomination = myOrderModel.denomination;
                    payModel.derate = myOrderModel.derate;
                    // This screen always sends pay_type "1". MyOnePayOrderUI sends "2" and does
                    // not fill shop, school, denomination or derate.
                    payModel.pay_type = "1";

                    payUI.GetComponent<PayOrderUI>().SetPayModel(payModel);
                    Config.uiObjStack.Push(Config.curUIObj);
                    RightToLeftDragAnim(payUI, Config.curUIObj);
                    Config.isClick = false;
                }
                break;
            case "MyOrderTotalBtn":
                if (tradeStatus != 0)
                {
                    RemoveOrderListItem();
                    button.transform.GetChild(0).gameObject.SetActive(true);
                    WeiFuKuanBtn.transform.GetChild(0).gameObject.SetActive(false);
                    WeiXiaoFeiBtn.transform.GetChild(0).gameObject.SetActive(false);
                    WeiPingJiaBtn.transform.GetChild(0).gameObject.SetActive(false);
                    // An empty status requests all orders. Here tradeStatus is stored after the
                    // call, while tabs 1 to 3 store it first because its string form is what they
                    // send.
                    CompontFactory.httpPost.HttpFindOrderListByStatus(Config.curUserInfo.user_id, string.Empty, this.gameObject);
                    tradeStatus = 0;
                }
                break;
            case "WeiFuKuanBtn":
                if (tradeStatus != 1)
                {
                    RemoveOrderListItem();
                    button.transform.GetChild(0).gameObject.SetActive(true);
                    MyOrderTotalBtn.transform.GetChild(0).gameObject.SetActive(false);
                    WeiXiaoFeiBtn.transform.GetChild(0).gameObject.SetActive(false);
                    WeiPingJiaBtn.transform.GetChild(0).gameObject.SetActive(false);
                    tradeStatus = 1;
                    CompontFactory.httpPost.HttpFindOrderListByStatus(Config.curUserInfo.user_id, tradeStatus.ToString(), this.gameObject);
                }
                break;
            case "WeiXiaoFeiBtn":
                if (tradeStatus != 2)
                {
                    RemoveOrderListItem();
                    button.transform.GetChild(0).gameObject.SetActive(true);
                    MyOrderTotalBtn.transform.GetChild(0).gameObject.SetActive(false);
                    WeiFuKuanBtn.transform.GetChild(0).gameObject.SetActive(false);
                    WeiPingJiaBtn.transform.GetChild(0).gameObject.SetActive(false);
                    tradeStatus = 2;
                    CompontFactory.httpPost.HttpFindOrderListByStatus(Config.curUserInfo.user_id, tradeStatus.ToString(), this.gameObject);
                }
                break;
            case "WeiPingJiaBtn":
                if (tradeStatus != 3)
                {
                    RemoveOrderListItem();
                    button.transform.GetChild(0).gameObject.SetActive(true);
                    MyOrderTotalBtn.transform.GetChild(0).gameObject.SetActive(false);
                    WeiFuKuanBtn.transform.GetChild(0).gameObject.SetActive(false);
                    WeiXiaoFeiBtn.transform.GetChild(0).gameObject.SetActive(false);
                    tradeStatus = 3;
                    CompontFactory.httpPost.HttpFindOrderListByStatus(Config.curUserInfo.user_id, tradeStatus.ToString(), this.gameObject);
                }
                break;
            case "DelBtn":
                //删除订单
                foreach (MyOrderModel myOrderModel in myOrderModelList)
                {
                    if (button.transform.parent.FindChild("Id").GetComponent<UILabel>().text.Equals(myOrderModel.order_id))
                    {
                        orderObj = button.transform.parent.gameObject;
                        this.myOrderModelTemp = myOrderModel;
                    }
                }
                delDialogUI.SetActive(true);
                break;
            case "DelOkBtn":
                // Needs an earlier DelBtn click that matched an order, since that click sets
                // myOrderModelTemp, whose trade_num is sent here.
                CompontFactory.httpPost.HttpCancelOrder(Config.curUserInfo.user_id, myOrderModelTemp.trade_num, this.gameObject);
                delDialogUI.SetActive(false);
                break;
            case "CancelBtn":
                // Only closes the dialog; the remembered row and order stay set.
                delDialogUI.SetActive(false);
                break;
        }
    }

    public void SetMyOrderModelList(List<MyOrderModel> myOrderModelList)
    {
        // Keeps a reference to the given list; no rows change until Refresh runs.
        this.myOrderModelList = myOrderModelList;
    }

    /***********************订单明细*********************/
    public void EnterOrderInfo(OrderInfo orderInfo)
    {
        // The order details are handed to the detail screen even when the slide is skipped because
        // isClick is false.
        payDetailUI.GetComponent<OrderDetailUI>().SetOrderInfo(orderInfo);
        if (Config.isClick)
        {
            Config.uiObjStack.Push(Config.curUIObj);
            RightToLeftDragAnim(payDetailUI, Config.curUIObj);
            Config.isClick = false;
        }
    }

    /// <summary>
    /// Destroys the row remembered by DelBtn and lets the grid close the gap on its next update.
    /// The order itself stays in myOrderModelList.
    /// </summary>
    public void RemoveOneOrder()
    {
        Destroy(orderObj);
        orderGrid.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Linear search by order_id. It returns the first match, or a new empty model when nothing
    /// matches, and never returns null.
    /// </summary>
    public MyOrderModel findMyOrderModelList(string order_id)
    {
        foreach (MyOrderModel orderModel in myOrderModelList)
        {
            if (orderModel.order_id.Equals(order_id))
            {
                return orderModel;
            }
        }

        return new MyOrderModel();
    }

    /***********************查看评价详情*********************/
    public void EnterEvaluatedDetailUI(string order_id)
    {
        // Every matching order is passed to the evaluation screen, so with duplicate ids the last
        // one wins. The data is set even when isClick blocks the slide.
        for (int i = 0; i < myOrderModelList.Count; i++)
        {
            if (myOrderModelList[i].order_id.Equals(order_id))
            {
                evaluatedDetailUI.GetComponent<EvaluatedDetailUI>().SetOrderInfo(myOrderModelList[i]);
            }
        }

        if (Config.isClick)
        {
            Config.uiObjStack.Push(Config.curUIObj);
            RightToLeftDragAnim(evaluatedDetailUI, Config.curUIObj);
            Config.isClick = false;
        }
    }

    /// <summary>
    /// Appends one row per order to orderGrid without clearing it, so callers clear first, as
    /// OnEnable does. Icons arrive later from a coroutine, and the grid repositions once after all
    /// rows are added.
    /// </summary>
    public void Refresh()
    {
        // Rows drag the scroll view only with 5 or more orders: 4 gives false, 5 gives true.
        bool dragScroll = myOrderModelList.Count < 5 ? false : true;

        for (int i = 0; i < myOrderModelList.Count; i++)
        {
            GameObject go = NGUITools.AddChild(orderGrid, orderItem);
            StartCoroutine(LoadImage(myOrderModelList[i].shops_cover_img, go.transform.FindChild("Icon").GetComponent<UITexture>()));
            go.transform.FindChild("ProductName").GetComponent<UILabel>().text = myOrderModelList[i].shops_title;
            go.transform.FindChild("Category").GetChild(0).GetComponent<UILabel>().text = myOrderModelList[i].category_name;

            // Category 临时托 shows order_day in days and every other category shows it in months;
            // for example, order_day 3 shows as 3天 or 3个月.
            if (myOrderModelList[i].category_name.Equals("临时托"))
            {
                go.transform.FindChild("Time").GetChild(0).GetComponent<UILabel>().text = myOrderModelList[i].order_day + "天";
            }
            else
            {
                go.transform.FindChild("Time").GetChild(0).GetComponent<UILabel>().text = myOrderModelList[i].order_day + "个月";
            }

            go.transform.FindChild("Id").GetComponent<UILabel>().text = myOrderModelList[i].order_id;
            // The raw price string gets 元 appended; for example, 120 becomes 120元.
            go.transform.FindChild("Price").GetChild(0).GetComponent<UILabel>().text = myOrderModelList[i].order_count_price + "元";

            if (dragScroll)
            {
                go.GetComponent<UIDragScrollView>().enabled = true;
            }
            else
            {
                go.GetComponent<UIDragScrollView>().enabled = false;
            }

            GameObject MyOrderPayBtn = go.transform.FindChild("MyOrderPayBtn").gameObject;
            GameObject MyOrderNoPayBtn = go.transform.FindChild("MyOrderNoPayBtn").gameObject;
            GameObject MyOrderNotEvaluatedBtn = go.transform.FindChild("MyOrderNotEvaluatedBtn").gameObject;
            GameObject DelBtn = go.transform.FindChild("DelBtn").gameObject;

            MyOrderNoPayBtn.SetActive(false);

            // int.Parse throws on a status that is not a whole number, which ends the loop for the
            // remaining rows. Values outside 0 to 7 keep the template's label and buttons. Only
            // status 1 shows the pay and delete buttons, and only status 3 shows the evaluate
            // button.
            switch (int.Parse(myOrderModelList[i].order_trade_status))
            {
                case 0:
                    go.transform.FindChild("OrderStatus").GetComponent<UILabel>().text = "已完成";
                    MyOrderPayBtn.SetActive(false);
                    MyOrderNotEvaluatedBtn.SetActive(false);
                    DelBtn.SetActive(false);
                    break;
                case 1:
                    go.transform.FindChild("OrderStatus").GetComponent<UILabel>().text = "未付款";
                    MyOrderPayBtn.SetActive(true);
                    MyOrderNotEvaluatedBtn.SetActive(false);
                    DelBtn.SetActive(true);
                    break;
                case 2:
                    go.transform.FindChild("OrderStatus").GetComponent<UILabel>().text = "未消费";
                    MyOrderPayBtn.SetActive(false);
                    MyOrderNotEvaluatedBtn.SetActive(false);
                    DelBtn.SetActive(false);
                    break;
                case 3:
                    go.transform.FindChild("OrderStatus").GetComponent<UILabel>().text = "未评价";
                    MyOrderPayBtn.SetActive(false);
                    MyOrderNotEvaluatedBtn.SetActive(true);
                    DelBtn.SetActive(false);
                    break;
                case 4:
                    go.transform.FindChild("OrderStatus").GetComponent<UILabel>().text = "退款审核";
                    MyOrderPayBtn.SetActive(false);
                    MyOrderNotEvaluatedBtn.SetActive(false);
                    DelBtn.SetActive(false);
                    break;
                case 5:
                    go.transform.FindChild("OrderStatus").GetComponent<UILabel>().text = "退款成功";
                    MyOrderPayBtn.SetActive(false);
                    MyOrderNotEvaluatedBtn.SetActive(false);
                    DelBtn.SetActive(false);
                    break;
                case 6:
                    go.transform.FindChild("OrderStatus").GetComponent<UILabel>().text = "退款失败";
                    MyOrderPayBtn.SetActive(false);
                    MyOrderNotEvaluatedBtn.SetActive(false);
                    DelBtn.SetActive(false);
                    break;
                case 7:
                    go.transform.FindChild("OrderStatus").GetComponent<UILabel>().text = "已评价";
                    MyOrderPayBtn.SetActive(false);
                    MyOrderNotEvaluatedBtn.SetActive(false);
                    DelBtn.SetActive(false);
                    break;
            }

            go.SetActive(true);
        }

        orderGrid.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// fromObj is the incoming screen and toObj the one leaving. fromObj starts 840 units to the
    /// right, and both are activated so both are visible during the slide. The banner change goes
    /// through the bannerUI field.
    /// </summary>
    public void RightToLeftDragAnim(GameObject fromObj, GameObject toObj)
    {
        fromObj.transform.localPosition = new Vector3(840, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z);
        fromObj.SetActive(true);
        toObj.SetActive(true);
        StartCoroutine(RightToLeftDrag(fromObj, toObj));
        bannerUI.GetComponent<BannerUI>().BannerChange();
    }

    /// <summary>
    /// Tweens fromObj to x 0 and toObj to x -840 over Config.animSpeed, keeping y and z. It then
    /// waits that long before releasing the click lock and hiding toObj.
    /// </summary>
    IEnumerator RightToLeftDrag(GameObject fromObj, GameObject toObj)
    {
        TweenPosition.Begin(fromObj, Config.animSpeed, new Vector3(0, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z));
        TweenPosition.Begin(toObj, Config.animSpeed, new Vector3(-840, toObj.transform.localPosition.y, toObj.transform.localPosition.z));
        yield return new WaitForSeconds(Config.animSpeed);
        Config.isClick = true;
        toObj.SetActive(false);
    }

    /// <summary>
    /// Downloads the row icon from url, then disposes the request whether the texture was taken or
    /// the load failed.
    /// </summary>
    IEnumerator LoadImage(string url, UITexture texture)
    {
        WWW www = new WWW(url);
        yield return www;
        // A failed download leaves the icon as it was.
        if (www.error == null)
        {
            texture.mainTexture = www.texture;
        }
        www.Dispose();
    }

    public void RemoveOrderListItem()
    {
        // Destroy takes effect at the end of the frame, so childCount is fixed while the loop runs
        // and each child present at the start is destroyed.
        for (int i = 0; i < orderGrid.transform.childCount; i++)
        {
            GameObject go = orderGrid.transform.GetChild(i).gameObject;
            Destroy(go);
            orderGrid.GetComponent<UIGrid>().Reposition();
        }
    }

    /// <summary>
    /// Returns the tab state to all, matching tradeStatus 0.
    /// </summary>
    public void Reset()
    {
        // No request is sent here; callers decide whether to rebuild or fetch.
        tradeStatus = 0;
        MyOrderTotalBtn.transform.GetChild(0).gameObject.SetActive(true);
        WeiFuKuanBtn.transform.GetChild(0).gameObject.SetActive(false);
        WeiXiaoFeiBtn.transform.GetChild(0).gameObject.SetActive(false);
        WeiPingJiaBtn.transform.GetChild(0).gameObject.SetActive(false);
    }
}
