/*
 * Lists the current user's orders as rows in an NGUI grid. Four tabs filter the list by trade
 * status, and row buttons open the pay and evaluation screens. The list is handed in through
 * SetOnePayListModelList, and Refresh turns it into rows. A tab click clears the grid and sends an
 * HTTP request with the status as a string, or an empty string for all; tradeStatus holds the
 * selected tab, so clicking that tab again sends nothing. Screen changes share Config state:
 * curUIMode decides whether OnEnable rebuilds, uiObjStack records the screen left behind, and
 * Config.isClick blocks further slides until the current one finishes.
 */
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MyOnePayOrderUI : MonoBehaviour
{
    /// <summary>
    /// Orders last handed in by SetOnePayListModelList. Refresh, the lookups and the pay button all
    /// read it, so it must be set before OnEnable rebuilds the list or those calls throw on null.
    /// </summary>
    private List<OnePayOrderListModel> onePayOrderListModelList;
    /// <summary>
    /// Selected filter tab: 0 is all, and 1 to 3 are the other three tabs in field order. Its
    /// string form is the filter sent with the request, and a click on the tab already selected
    /// does nothing.
    /// </summary>
    private int tradeStatus = 0;
    /// <summary>
    /// Tab buttons. The first child of each is its highlight, and OnClick and Reset keep exactly
    /// one highlight active.
    /// </summary>
    public GameObject MyOrderTotalBtn, WeiFuKuanBtn, WeiXiaoFeiBtn, WeiPingJiaBtn;
    /// <summary>
    /// orderItem is the row template cloned into orderGrid; evaluatedDetailUI and payUI are the
    /// screens slid in from the right.
    /// </summary>
    public GameObject orderGrid, orderItem, evaluatedDetailUI, payUI;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The check reads curUIMode before it is overwritten, so it sees the mode of the screen shown
    /// before this one. Coming from the self page, the pay screen or a comment save, the grid is
    /// cleared, the tabs return to all and rows are rebuilt from the stored list. From any other
    /// mode the old rows stay.
    /// </summary>
    void OnEnable()
    {
        if (Config.curUIMode == UIMode.MySelf || Config.curUIMode == UIMode.PayOrder || Config.curUIMode == UIMode.SaveCommentInfo)
        {
            RemoveOrderListItem();
            Reset();
            Refresh();
        }
        Config.curUIMode = UIMode.MyOnePayOrder;
        Config.curUIObj = this.gameObject;
    }

    /// <summary>
    /// Clears rows and tabs only when the mode in effect at disable time is None or
    /// SaveCommentInfo. Sliding out to the pay or detail screens keeps the list in place for the
    /// way back.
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
    /// Dispatches on the clicked object's name, so buttons inside cloned rows and the tab buttons
    /// share this handler. Row buttons find their order through the sibling Id label that Refresh
    /// fills.
    /// </summary>
    private void OnClick(GameObject button)
    {
        switch (button.name)
        {
            case "MyOrderNotEvaluatedBtn"://待评价
                string order_comm_id = button.transform.parent.FindChild("Id").GetComponent<UILabel>().text;
                EnterEvaluatedDetailUI(order_comm_id);
                break;
            case "MyOrderPayBtn":
                // Config.isClick is false while a slide is running. It is set false below after
                // the slide starts, and RightToLeftDrag sets it true again once the animation time
                // has passed, so a second tap during a slide is ignored.
                if (Config.isClick)
                {
                    PayModel payModel = new PayModel();
                    // If no order matches the Id, findMyOrderModelList returns a new empty model,
                    // so the pay screen receives default field values rather than null.
                    OnePayOrderListModel onePayOrderListModel = findMyOrderModelList(button.transform.parent.FindChild("Id").GetComponent<UILabel>().text);
                    payModel.order_id = onePayOrderListModel.order_comm_id;
                    payModel.count_price = onePayOrderListModel.order_count_price;
                    payModel.trade_num = onePayOrderListModel.order_trade_num;
                    payModel.user_id = Config.curUserInfo.user_id;
                    payModel.shops_title = onePayOrderListModel.comm_title;
                    payModel.re_id = onePayOrderListModel.order_re_id;
                    payModel.actual_pay = onePayOrderListModel.actual_pay;
                    payModel.integral = onePayOrderListModel.integral;
                    // This screen always sends pay_type "2", while MyOrderUI sends "1".
                    payModel.pay_type = "2";

                    payUI.GetComponent<PayOrderUI>().SetPayModel(payModel);
                    // The screen being left is pushed onto Config.uiObjStack before
                    // RightToLeftDragAnim slides it out and deactivates it.
                    Config.uiObjStack.Push(Config.curUIObj);
                    RightToLeftDragAnim(payUI, Config.curUIObj);
                    Config.isClick = false;
                }
                break;
            case "MyOrderTotalBtn":
                // Tab 0 sends an empty status, which requests no filter. Here tradeStatus is
                // stored after the request; the order does not matter because the empty string,
                // not tradeStatus, is sent.
                if (tradeStatus != 0)
                {
                    // Old rows are destroyed before the request so the grid no longer shows orders
                    // of the previous tab.
                    RemoveOrderListItem();
                    button.transform.GetChild(0).gameObject.SetActive(true);
                    WeiFuKuanBtn.transform.GetChild(0).gameObject.SetActive(false);
                    WeiXiaoFeiBtn.transform.GetChild(0).gameObject.SetActive(false);
                    WeiPingJiaBtn.transform.GetChild(0).gameObject.SetActive(false);
                    CompontFactory.httpPost.HttpFindHappyOrderInfoByUserId(Config.curUserInfo.user_id, string.Empty, this.gameObject);
                    tradeStatus = 0;
                }
                break;
            case "WeiFuKuanBtn":
                // Tabs 1 to 3 follow the same steps: clear the rows, move the highlight, store the
                // status, then request with that status.
                if (tradeStatus != 1)
                {
                    RemoveOrderListItem();
                    button.transform.GetChild(0).gameObject.SetActive(true);
                    MyOrderTotalBtn.transform.GetChild(0).gameObject.SetActive(false);
                    WeiXiaoFeiBtn.transform.GetChild(0).gameObject.SetActive(false);
                    WeiPingJiaBtn.transform.GetChild(0).gameObject.SetActive(false);
                    // tradeStatus is assigned before the request because its string form is the filter
                    // value sent.
                    tradeStatus = 1;
                    CompontFactory.httpPost.HttpFindHappyOrderInfoByUserId(Config.curUserInfo.user_id, tradeStatus.ToString(), this.gameObject);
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
                    CompontFactory.httpPost.HttpFindHappyOrderInfoByUserId(Config.curUserInfo.user_id, tradeStatus.ToString(), this.gameObject);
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
                    CompontFactory.httpPost.HttpFindHappyOrderInfoByUserId(Config.curUserInfo.user_id, tradeStatus.ToString(), this.gameObject);
                }
                break;
        }
    }

    /// <summary>
    /// Stores the reference, not a copy. Later Refresh, lookup and evaluation calls use whichever
    /// list was set last.
    /// </summary>
    public void SetOnePayListModelList(List<OnePayOrderListModel> onePayOrderListModelList)
    {
        this.onePayOrderListModelList = onePayOrderListModelList;
    }

    /// <summary>
    /// Clones one row per order into orderGrid without clearing the grid first, so callers run
    /// RemoveOrderListItem before it, as OnEnable does. Images load in coroutines and appear later,
    /// and the grid is repositioned once at the end. An empty list adds no rows.
    /// </summary>
    public void Refresh()
    {
        // Rows drag the scroll view only when there are 5 or more orders: 4 orders give false, 5
        // give true.
        bool dragScroll = onePayOrderListModelList.Count < 5 ? false : true;

        for (int i = 0; i < onePayOrderListModelList.Count; i++)
        {
            GameObject go = NGUITools.AddChild(orderGrid, orderItem);
            StartCoroutine(LoadImage(onePayOrderListModelList[i].comm_imgurl, go.transform.FindChild("Icon").GetComponent<UITexture>()));
            StartCoroutine(LoadImage(onePayOrderListModelList[i].category_icon, go.transform.FindChild("CategoryImg").GetComponent<UITexture>()));
            go.transform.FindChild("ProductName").GetComponent<UILabel>().text = onePayOrderListModelList[i].comm_title;

            // Rows with status "1" show price and points and hide the time. Every other status
            // shows the buy time instead.
            if (!onePayOrderListModelList[i].order_trade_status.Equals("1"))
            {
                go.transform.FindChild("Time").GetChild(0).GetComponent<UILabel>().text = onePayOrderListModelList[i].order_buy_time;
                go.transform.FindChild("Time").gameObject.SetActive(true);

                go.transform.FindChild("Price").gameObject.SetActive(false);
                go.transform.FindChild("Integral").gameObject.SetActive(false);
            }
            else
            {
                go.transform.FindChild("Price").GetChild(0).GetComponent<UILabel>().text = onePayOrderListModelList[i].order_count_price;
                go.transform.FindChild("Integral").GetChild(0).GetComponent<UILabel>().text = onePayOrderListModelList[i].comm_Integral;

                go.transform.FindChild("Time").gameObject.SetActive(false);

                go.transform.FindChild("Price").gameObject.SetActive(true);
                go.transform.FindChild("Integral").gameObject.SetActive(true);
            }

            // OnClick reads this Id label back to find the row's order.
            go.transform.FindChild("Id").GetComponent<UILabel>().text = onePayOrderListModelList[i].order_comm_id;
            go.transform.FindChild("Type").GetComponent<UILabel>().text = onePayOrderListModelList[i].comm_type;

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

            // The no-pay button is hidden on every row; only the pay and evaluate buttons depend
            // on the status.
            MyOrderNoPayBtn.SetActive(false);

            // int.Parse throws on a status that is not a whole number, which stops the remaining
            // rows. Statuses outside 0 to 7 match no case and keep the template's label and
            // buttons. Only status 1 shows the pay button and only status 3 shows the evaluate
            // button; for example, "3" sets the label to 未评价 and shows MyOrderNotEvaluatedBtn.
            switch (int.Parse(onePayOrderListModelList[i].order_trade_status))
            {
                case 0:
                    go.transform.FindChild("OrderStatus").GetComponent<UILabel>().text = "已完成";
                    MyOrderPayBtn.SetActive(false);
                    MyOrderNotEvaluatedBtn.SetActive(false);
                    break;
                case 1:
                    go.transform.FindChild("OrderStatus").GetComponent<UILabel>().text = "未付款";
                    MyOrderPayBtn.SetActive(true);
                    MyOrderNotEvaluatedBtn.SetActive(false);
                    break;
                case 2:
                    go.transform.FindChild("OrderStatus").GetComponent<UILabel>().text = "未消费";
                    MyOrderPayBtn.SetActive(false);
                    MyOrderNotEvaluatedBtn.SetActive(false);
                    break;
                case 3:
                    go.transform.FindChild("OrderStatus").GetComponent<UILabel>().text = "未评价";
                    MyOrderPayBtn.SetActive(false);
                    MyOrderNotEvaluatedBtn.SetActive(true);
                    break;
                case 4:
                    go.transform.FindChild("OrderStatus").GetComponent<UILabel>().text = "退款审核";
                    MyOrderPayBtn.SetActive(false);
                    MyOrderNotEvaluatedBtn.SetActive(false);
                    break;
                case 5:
                    go.transform.FindChild("OrderStatus").GetComponent<UILabel>().text = "退款成功";
                    MyOrderPayBtn.SetActive(false);
                    MyOrderNotEvaluatedBtn.SetActive(false);
                    break;
                case 6:
                    go.transform.FindChild("OrderStatus").GetComponent<UILabel>().text = "退款失败";
                    MyOrderPayBtn.SetActive(false);
                    MyOrderNotEvaluatedBtn.SetActive(false);
                    break;
                case 7:
                    go.transform.FindChild("OrderStatus").GetComponent<UILabel>().text = "已评价";
                    MyOrderPayBtn.SetActive(false);
                    MyOrderNotEvaluatedBtn.SetActive(false);
                    break;
            }

            go.SetActive(true);
        }

        // repositionNow has UIGrid lay out the new rows on its next update rather than at once.
        orderGrid.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Linear search by order_comm_id. It returns the first match, or a new empty model when
    /// nothing matches or the list is empty, and never returns null.
    /// </summary>
    public OnePayOrderListModel findMyOrderModelList(string order_id)
    {
        foreach (OnePayOrderListModel orderModel in onePayOrderListModelList)
        {
            if (orderModel.order_comm_id.Equals(order_id))
            {
                return orderModel;
            }
        }

        return new OnePayOrderListModel();
    }

    /***********************查看评价详情*********************/
    public void EnterEvaluatedDetailUI(string order_id)
    {
        // Every matching order is passed on, so with duplicate ids the last one wins. The detail
        // data is set even when the slide below is skipped because isClick is false.
        for (int i = 0; i < onePayOrderListModelList.Count; i++)
        {
            if (onePayOrderListModelList[i].order_comm_id.Equals(order_id))
            {
                evaluatedDetailUI.GetComponent<EvaluatedDetailUI>().SetOnePayOrderInfo(onePayOrderListModelList[i]);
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
    /// fromObj is the screen coming in and toObj is the one leaving. fromObj is placed 840 units to
    /// the right and both screens are activated, then the coroutine slides them. The banner is told
    /// to change at the same time.
    /// </summary>
    public void RightToLeftDragAnim(GameObject fromObj, GameObject toObj)
    {
        fromObj.transform.localPosition = new Vector3(840, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z);
        fromObj.SetActive(true);
        toObj.SetActive(true);
        StartCoroutine(RightToLeftDrag(fromObj, toObj));
        CompontFactory.bannerUI.BannerChange();
    }

    /// <summary>
    /// Both tweens run for Config.animSpeed, keeping y and z: fromObj moves from x 840 to 0, and
    /// toObj moves from its current place to -840. After the same time the click lock is released
    /// and toObj is deactivated.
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
    /// Downloads the image at url and puts it on texture when it arrives. Each row starts two of
    /// these, one for the product icon and one for the category image.
    /// </summary>
    IEnumerator LoadImage(string url, UITexture texture)
    {
        WWW www = new WWW(url);
        yield return www;
        // isDone is true after the yield even when the download failed, so the error decides
        // whether the texture is assigned.
        if (www.error == null)
        {
            texture.mainTexture = www.texture;
        }
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, so childCount stays the same during the loop
    /// and every child present at the start is removed.
    /// </summary>
    public void RemoveOrderListItem()
    {
        for (int i = 0; i < orderGrid.transform.childCount; i++)
        {
            GameObject go = orderGrid.transform.GetChild(i).gameObject;
            Destroy(go);
            orderGrid.GetComponent<UIGrid>().Reposition();
        }
    }

    /// <summary>
    /// Selects tab 0 in both state and highlight without sending any request.
    /// </summary>
    public void Reset()
    {
        tradeStatus = 0;
        MyOrderTotalBtn.transform.GetChild(0).gameObject.SetActive(true);
        WeiFuKuanBtn.transform.GetChild(0).gameObject.SetActive(false);
        WeiXiaoFeiBtn.transform.GetChild(0).gameObject.SetActive(false);
        WeiPingJiaBtn.transform.GetChild(0).gameObject.SetActive(false);
    }
}
