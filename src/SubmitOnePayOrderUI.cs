/*
 * Shows an order form for one item and submits it with the user's default address. SetParams must
 * run before the panel is enabled, because OnEnable fills the labels from both models and starts
 * two image downloads, then requests the default address. SetReceivingModel and NoAddress switch
 * between showing the address block and an add-address button. The binding, new-address and
 * address-list screens are pushed onto Config.uiObjStack and slid in, while ToPayOrder hands a
 * payment model to the pay screen without pushing.
 */
using UnityEngine;
using System.Collections;

public class SubmitOnePayOrderUI : MonoBehaviour
{
    public GameObject AddressInformation;
    public GameObject AddNewAddressBtn;
    public GameObject ChangeBinding;
    public GameObject AddNewAddressUI;
    public GameObject addressManagerUI;
    public GameObject payOrderUI;

    /// <summary>
    /// Set by SetParams and read by Refresh and the submit request; both must be non-null by the
    /// time the panel is enabled.
    /// </summary>
    private OnePayCategoryModel onePayCategoryModel;
    private OnePayListModel onePayListModel;
    /// <summary>
    /// Null until an address is set and reset to null by NoAddress; submitting reads its re_id.
    /// </summary>
    private ReceivingModel receivingModel;

    void Start()
    {

    }

    void Update()
    {

    }

    void OnEnable()
    {
        Config.curUIMode = UIMode.SubmitOnePayOrder;
        Config.curUIObj = gameObject;
        Refresh();
        // Runs after Refresh, so the item labels are already filled when the address lookup
        // starts.
        CompontFactory.httpPost.HttpFindReceivingDefaultByUserId(Config.curUserInfo.user_id, gameObject);
    }

    void OnClick(GameObject button)
    {
        switch (button.name)
        {
            case "SubmitOrderBtn":
                if (Config.isClick)
                {
                    // SetReceivingModel shows the address block as it sets receivingModel and
                    // NoAddress hides it as it clears it, so this check keeps the submit from
                    // reading re_id with no address held.
                    if (!AddressInformation.activeSelf)
                    {
                        CompontFactory.httpPost.ToastHint(Location.SubmitOrderAddressNull);
                    }
                    else
                    {
                        CompontFactory.httpPost.HttpSaveHappyOrderInfo(onePayListModel.comm_id, Config.curUserInfo.user_id, Config.curUserInfo.telephone, onePayCategoryModel.category_id, onePayListModel.comm_price, receivingModel.re_id, gameObject);
                    }
                }
                break;
            case "AddressBtn":
                // No lock check and no slide here; the address screen is slid in by
                // SetReceivingModelList once it receives a list.
                CompontFactory.httpPost.HttpGetReceivingListByUserId(Config.curUserInfo.user_id, gameObject);
                break;
            case "BindingOrderBtn":
                if (Config.isClick)
                {
                    // Pushing this panel before the slide lets the next screen pop back to it.
                    Config.uiObjStack.Push(Config.curUIObj);
                    RightToLeftDragAnim(ChangeBinding, Config.curUIObj);
                    Config.isClick = false;
                }
                break;
            case "AddNewAddressBtn":
                if (Config.isClick)
                {
                    Config.uiObjStack.Push(Config.curUIObj);
                    RightToLeftDragAnim(AddNewAddressUI, Config.curUIObj);
                    Config.isClick = false;
                }
                break;
        }
    }

    public void ToPayOrder(PayModel payModel)
    {
        if (Config.isClick)
        {
            payOrderUI.GetComponent<PayOrderUI>().SetPayModel(payModel);
            RightToLeftDragAnim(payOrderUI, Config.curUIObj);
            Config.isClick = false;
        }
    }

    #region 外部调取接口
    #region 界面切换动画
    /// <summary>
    /// 从右往左推动UI
    /// </summary>
    /// <param name="fromObj">From object.</param>
    /// <param name="toObj">To object.</param>
    public void RightToLeftDragAnim(GameObject fromObj, GameObject toObj)
    {
        // Parks the incoming panel at x 840 off the right edge, activates both panels, then lets
        // the coroutine slide them and release Config.isClick.
        fromObj.transform.localPosition = new Vector3(840.0f, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z);
        fromObj.SetActive(true);
        toObj.SetActive(true);
        StartCoroutine(RightToLeftDrag(fromObj, toObj));
        CompontFactory.bannerUI.BannerChange();
    }
    IEnumerator RightToLeftDrag(GameObject fromObj, GameObject toObj)
    {
        TweenPosition.Begin(fromObj, Config.animSpeed, new Vector3(0f, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z));
        TweenPosition.Begin(toObj, Config.animSpeed, new Vector3(-840.0f, toObj.transform.localPosition.y, toObj.transform.localPosition.z));
        yield return new WaitForSeconds(Config.animSpeed);
        Config.isClick = true;
        // The outgoing panel is hidden only once the tween time has passed, after the lock is
        // released.
        toObj.SetActive(false);
    }
    #endregion
    #endregion

    #region 界面初始化接口
    /// <summary>
    /// 界面数据集合
    /// </summary>
    /// <param name="onePayCategoryModel">One pay category model.</param>
    /// <param name="onePayListModel">One pay list model.</param>
    public void SetParams(OnePayCategoryModel onePayCategoryModel, OnePayListModel onePayListModel)
    {
        this.onePayCategoryModel = onePayCategoryModel;
        this.onePayListModel = onePayListModel;
    }

    /// <summary>
    /// Refresh this instance.
    /// </summary>
    void Refresh()
    {
        // Values are shown as the strings the models hold, with no formatting; a missing model
        // makes these lines throw.
        transform.FindChild("OrderNameBg").FindChild("OrderName").GetComponent<UILabel>().text = onePayListModel.comm_title;
        // Each download runs as its own coroutine, so the text labels below are set before either
        // image arrives.
        StartCoroutine(LoadImage(onePayListModel.comm_imgurl, transform.FindChild("OrderNameBg").FindChild("Image").GetComponent<UITexture>()));
        StartCoroutine(LoadImage(onePayCategoryModel.category_icon, transform.FindChild("OrderNameBg").FindChild("CategoryImg").GetComponent<UITexture>()));
        transform.FindChild("OrderNameBg").FindChild("CategoryImg").GetChild(0).GetComponent<UILabel>().text = onePayCategoryModel.category_name;
        transform.FindChild("IntegralBg").FindChild("IntegralValue").GetComponent<UILabel>().text = onePayListModel.comm_Integral;
        transform.FindChild("PriceBg").FindChild("PriceValue").GetComponent<UILabel>().text = onePayListModel.comm_price;
        transform.FindChild("BindingTelephone").FindChild("Telephone").GetComponent<UILabel>().text = Config.curUserInfo.telephone;
    }

    /// <summary>
    /// 设置默认地址时候调用
    /// </summary>
    /// <param name="receivingModel">Receiving model.</param>
    public void SetReceivingModel(ReceivingModel receivingModel)
    {
        this.receivingModel = receivingModel;
        AddressInformation.transform.FindChild("AddresseeTitle").GetChild(0).GetComponent<UILabel>().text = receivingModel.re_user_name;
        AddressInformation.transform.FindChild("AddressTitle").GetChild(0).GetComponent<UILabel>().text = receivingModel.re_address;
        AddressInformation.transform.FindChild("Telephone").GetComponent<UILabel>().text = receivingModel.re_phone;
        AddressInformation.transform.FindChild("ZipcodeTitle").GetChild(0).GetComponent<UILabel>().text = receivingModel.re_mail;
        AddressInformation.SetActive(true);
        AddNewAddressBtn.SetActive(false);
    }

    /// <summary>
    /// 设置所有地址时候调用
    /// </summary>
    /// <param name="receivingModelList">Receiving model.</param>
    public void SetReceivingModelList(System.Collections.Generic.List<ReceivingModel> receivingModelList)
    {
        // The list is handed over even when a slide is running; only the move to the address
        // screen waits on the lock.
        addressManagerUI.GetComponent<AddressManagerUI>().SetReceivingModelList(receivingModelList);
        if (Config.isClick)
        {
            Config.uiObjStack.Push(Config.curUIObj);
            RightToLeftDragAnim(addressManagerUI, Config.curUIObj);
            Config.isClick = false;
        }
    }

    /// <summary>
    /// 根据userid没有获取到默认地址
    /// </summary>
    public void NoAddress()
    {
        AddressInformation.SetActive(false);
        AddNewAddressBtn.SetActive(true);
        // Clearing receivingModel pairs with hiding the block, which SubmitOrderBtn checks before
        // reading it.
        receivingModel = null;
    }

    /// <summary>
    /// Loads the image.
    /// </summary>
    /// <returns>The image.</returns>
    /// <param name="url">URL.</param>
    /// <param name="texture">Texture.</param>
    IEnumerator LoadImage(string url, UITexture texture)
    {
        // Yielding the WWW object suspends the coroutine until the download ends; the object is
        // disposed afterwards whether or not a texture was assigned.
        WWW www = new WWW(url);
        yield return www;
        if (www.isDone)
        {
            texture.mainTexture = www.texture;
        }
        www.Dispose();
    }
    #endregion
}
