/*
 * Shows an order form built from a SubmitOrderModel, which SetSubmitOrderModel must supply before
 * the panel is enabled, since OnEnable calls Refresh. Refresh fills the labels, a category popup
 * and the bound phone; picking a category copies its price and id into the model, and ChangePrice
 * then recomputes the total as price times duration. The minus and plus buttons and the duration
 * input all keep model.time as a string. Submitting sends the model with the held address id, or
 * "0" without one, and the binding, new-address and address-list moves push this panel onto
 * Config.uiObjStack first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SubmitOrderUI : MonoBehaviour
{
    public GameObject bannerUI;
    public GameObject payOrderUI;
    public GameObject addressManagerUI;
    public GameObject ChangeBinding;
    public GameObject AddressInformation;
    public GameObject AddNewAddressBtn;
    public GameObject AddNewAddressUI;
    /// <summary>
    /// The order being edited; time and category_price are strings parsed on each change, so they
    /// must stay numeric.
    /// </summary>
    private SubmitOrderModel submitOrderModel;
    private ReceivingModel receivingModel;

    void Start()
    {

    }

    void Update()
    {

    }

    void OnEnable()
    {
        Config.curUIMode = UIMode.SubmitOrder;
        Config.curUIObj = gameObject;
        Refresh();
    }

    void OnClick(GameObject button)
    {
        switch (button.name)
        {
            case "SubmitOrderBtn":
                if (Config.isClick)
                {
                    // Reads the input rather than model.time, so clearing the field blocks
                    // submission even though ChangePrice leaves model.time at its last non-empty
                    // value.
                    if (string.Empty.Equals(transform.FindChild("TimeBg").FindChild("PriceValue").GetComponent<UIInput>().value))
                    {
                        CompontFactory.httpPost.ToastHint(Location.SubmitOrderTimeNull);
                    }
                    else
                    {
                        // Sends "0" as the address id when receivingModel is null, as it is after
                        // NoAddress.
                        submitOrderModel.re_id = receivingModel != null ? receivingModel.re_id : "0";
                        CompontFactory.httpPost.HttpSubmitOrder(submitOrderModel, gameObject);
                    }
                }
                break;
            case "AddressBtn":
                CompontFactory.httpPost.HttpGetReceivingListByUserId(Config.curUserInfo.user_id, gameObject);
                break;
            case "JianBtn":
                // Keeps the duration at 1 or more: at "2" a tap gives "1", and at "1" nothing
                // happens.
                if (int.Parse(submitOrderModel.time) > 1)
                {
                    submitOrderModel.time = (int.Parse(submitOrderModel.time) - 1).ToString();
                    transform.FindChild("TimeBg").FindChild("PriceValue").GetComponent<UIInput>().value = submitOrderModel.time;
                }
                break;
            case "AddBtn":
                submitOrderModel.time = (int.Parse(submitOrderModel.time) + 1).ToString();
                transform.FindChild("TimeBg").FindChild("PriceValue").GetComponent<UIInput>().value = submitOrderModel.time;
                break;
            case "BindingOrderBtn":
                if (Config.isClick)
                {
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
            // Copies the school name into the pay model before the pay screen receives it.
            payModel.school_name = submitOrderModel.school_name;
            payOrderUI.GetComponent<PayOrderUI>().SetPayModel(payModel);
            RightToLeftDragAnim(payOrderUI, Config.curUIObj);
            Config.isClick = false;
        }
    }

    /// <summary>
    /// 设置所有地址列表
    /// </summary>
    /// <param name="receivingModelList">Receiving model list.</param>
    public void SetReceivingModelList(List<ReceivingModel> receivingModelList)
    {
        // The list is handed to the address manager even when a slide is running; only the move to
        // that screen waits on the lock.
        addressManagerUI.GetComponent<AddressManagerUI>().SetReceivingModelList(receivingModelList);
        if (Config.isClick)
        {
            Config.uiObjStack.Push(Config.curUIObj);
            RightToLeftDragAnim(addressManagerUI, Config.curUIObj);
            Config.isClick = false;
        }
    }

    /// <summary>
    /// Sets the submit order model.
    /// </summary>
    /// <param name="submitOrderModel">Submit order model.</param>
    public void SetSubmitOrderModel(SubmitOrderModel submitOrderModel)
    {
        this.submitOrderModel = submitOrderModel;
    }

    /// <summary>
    /// Sets the addressee model.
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
    /// Refresh this instance.
    /// </summary>
    public void Refresh()
    {
        // These children are found by index, with the name label as child 0 and the price label as
        // child 1, so their order in the hierarchy matters.
        transform.FindChild("OrderNameBg").GetChild(0).GetComponent<UILabel>().text = submitOrderModel.product_name;
        transform.FindChild("PriceBg").GetChild(1).GetComponent<UILabel>().text = submitOrderModel.category_price + "元";
        transform.FindChild("TimeBg").FindChild("PriceValue").FindChild("Label").GetComponent<UILabel>().text = submitOrderModel.time;
        transform.FindChild("TimeBg").FindChild("PriceValue").GetComponent<UIInput>().value = submitOrderModel.time;
        UIPopupList popup = transform.FindChild("CategoryBg").FindChild("CategoryList").FindChild("CategoryBtn").GetComponent<UIPopupList>();
        // Clearing first keeps the categories from being added again each time the panel is
        // enabled.
        popup.Clear();
        for (int i = 0; i < submitOrderModel.categoryModelList.Count; i++)
        {
            popup.AddItem(submitOrderModel.categoryModelList[i].cp_category);
        }
        popup.value = submitOrderModel.category;
        transform.FindChild("BindingTelephone").GetChild(0).GetComponent<UILabel>().text = Config.curUserInfo.telephone;
        // The model's phone is overwritten with the current user's every time Refresh runs.
        submitOrderModel.phone = Config.curUserInfo.telephone;
        // One category literal counts the duration in one unit and every other category in
        // another; OnChangeCategory repeats the same test.
        if (submitOrderModel.category.Equals("临时托"))
        {
            transform.FindChild("TimeBg").FindChild("PriceValue").FindChild("Unit").GetComponent<UILabel>().text = "天";
        }
        else
        {
            transform.FindChild("TimeBg").FindChild("PriceValue").FindChild("Unit").GetComponent<UILabel>().text = "月";
        }
    }

    /// <summary>
    /// Changes the price.
    /// </summary>
    public void ChangePrice()
    {
        // An empty input leaves model.time and the total unchanged. Example: price "120" and time
        // "3" give 360, which the label shows with the currency suffix and total_price stores as
        // "360".
        if (!string.Empty.Equals(transform.FindChild("TimeBg").FindChild("PriceValue").GetComponent<UIInput>().value))
        {
            submitOrderModel.time = transform.FindChild("TimeBg").FindChild("PriceValue").GetComponent<UIInput>().value;
            float total = float.Parse(submitOrderModel.category_price) * float.Parse(submitOrderModel.time);
            transform.FindChild("TotalBg").FindChild("TotalValue").GetComponent<UILabel>().text = total + "元";
            submitOrderModel.total_price = total.ToString();
        }
    }

    /// <summary>
    /// 根据userid没有获取到默认地址
    /// </summary>
    public void NoAddress()
    {
        AddressInformation.SetActive(false);
        AddNewAddressBtn.SetActive(true);
        receivingModel = null;
    }

    /// <summary>
    /// 启动动画效果
    /// </summary>
    /// <param name="fromObj">From object.</param>
    /// <param name="toObj">To object.</param>
    public void RightToLeftDragAnim(GameObject fromObj, GameObject toObj)
    {
        // Parks the incoming panel at x 840, activates both panels and starts the slide; the
        // banner is reached through the bannerUI field here.
        fromObj.transform.localPosition = new Vector3(840.0f, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z);
        fromObj.SetActive(true);
        toObj.SetActive(true);
        StartCoroutine(RightToLeftDrag(fromObj, toObj));
        bannerUI.GetComponent<BannerUI>().BannerChange();
    }

    /// <summary>
    /// Ls the drag UI.
    /// </summary>
    /// <returns>The drag UI.</returns>
    /// <param name="fromObj">From object.</param>
    /// <param name="toObj">To object.</param>
    IEnumerator RightToLeftDrag(GameObject fromObj, GameObject toObj)
    {
        TweenPosition.Begin(fromObj, Config.animSpeed, new Vector3(0f, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z));
        TweenPosition.Begin(toObj, Config.animSpeed, new Vector3(-840.0f, toObj.transform.localPosition.y, toObj.transform.localPosition.z));
        yield return new WaitForSeconds(Config.animSpeed);
        // The lock is released and the outgoing panel hidden only once the tween time has passed.
        Config.isClick = true;
        toObj.SetActive(false);
    }

    /// <summary>
    /// 展示种类的图片
    /// </summary>
    public void OnChangeCategory()
    {
        // Looks up the picked category by name; with no match the model keeps its old price,
        // category and id, yet the total is still recomputed.
        string category = transform.FindChild("CategoryBg").FindChild("CategoryList").FindChild("CategoryBtn").GetComponent<UIPopupList>().value;
        foreach (CategoryModel categoryModel in submitOrderModel.categoryModelList)
        {
            if (category.Equals(categoryModel.cp_category))
            {
                if (category.Equals("临时托"))
                {
                    transform.FindChild("TimeBg").FindChild("PriceValue").FindChild("Unit").GetComponent<UILabel>().text = "天";
                }
                else
                {
                    transform.FindChild("TimeBg").FindChild("PriceValue").FindChild("Unit").GetComponent<UILabel>().text = "月";
                }
                transform.FindChild("PriceBg").FindChild("PriceValue").GetComponent<UILabel>().text = categoryModel.cp_price + "元";
                submitOrderModel.category_price = categoryModel.cp_price; // 寄养类型价格
                submitOrderModel.category = categoryModel.cp_category; // 寄养类型
                submitOrderModel.category_id = categoryModel.cp_category_id; // 寄养类型id
            }
        }
        // Runs after the loop so the total uses the newly chosen price with the current duration.
        ChangePrice();
    }
}
