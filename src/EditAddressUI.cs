/*
 * Address-edit panel for one ReceivingModel. SetReceivingModel hands it the record; OnEnable
 * registers the panel and calls Refresh. Refresh fills the text inputs and the province, city and
 * area popups from Config.addressModel and hooks their change handlers. Changing the province
 * rebuilds the city and area lists and defaults to the first entry of each, and changing the city
 * rebuilds the areas the same way. Text inputs reach the model through the OnChange methods.
 * Submit validates the inputs and sends the model; ExecuteAnim pops the back stack and slides that
 * panel in.
 */
using UnityEngine;
using System;
using System.Collections;
using LitJson;
using System.Text.RegularExpressions;

public class EditAddressUI : MonoBehaviour {

    /// <summary>
    /// Every handler here edits this record's ids and names, and it is what submit sends.
    /// </summary>
    private ReceivingModel receivingModel;

    //索引
    private int provinceIndex = 0;
    private int cityIndex = 0;
    private int areaIndex = 0;

    /// <summary>
    /// Drop-downs filled by InitPopupList and rebuilt by the change handlers.
    /// </summary>
    public UIPopupList provinceCategory;
    public UIPopupList cityCategory;
    public UIPopupList areaCategory;

    /// <summary>
    /// Child label 1 of each of these shows the current choice.
    /// </summary>
    public GameObject provinceObj;
    public GameObject cityObj;
    public GameObject areaObj;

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
        switch (button.name)
        {
            case "SubmitOrderBtn":
                // Addressee, phone and address are checked for emptiness in that order, stopping
                // at the first failure; the 11-digit phone format is checked last.
                if (string.Empty.Equals(transform.FindChild("Addressee").FindChild("Input").GetComponent<UIInput>().value))
                {
                    CompontFactory.httpPost.ToastHint(Location.AddressUsernameNull);
                }
                else if (string.Empty.Equals(transform.FindChild("Telephone").FindChild("Input").GetComponent<UIInput>().value))
                {
                    CompontFactory.httpPost.ToastHint(Location.AddressPhoneNull);
                }
                else if (string.Empty.Equals(transform.FindChild("Address").FindChild("Input").GetComponent<UIInput>().value))
                {
                    CompontFactory.httpPost.ToastHint(Location.AddressNull);
                }
                else
                {
                    Regex regex = new Regex("^[0-9]{11}$");
                    if (!regex.IsMatch(transform.FindChild("Telephone").FindChild("Input").GetComponent<UIInput>().value))
                    {
                        CompontFactory.httpPost.ToastHint(Location.TelephoneMatch);
                    }
                    else
                    {
                        // Sends receivingModel. Typed text reaches it only through the OnChange
                        // methods, and the region ids only through the popups.
                        CompontFactory.httpPost.HttpEditReceiving(receivingModel, gameObject);
                    }
                }
                break;
        }
    }

    //界面如果为显示状态下立刻执行该方法
    void OnEnable()
    {
        // Refresh reads receivingModel, so SetReceivingModel must be called before this panel is
        // enabled.
        Config.curUIMode = UIMode.EditAddress;
        Config.curUIObj = gameObject;

        Refresh();
    }

    void OnDisable()
    {
        // Resetting the counters makes each popup handler skip its first call again after the next
        // enable.
        provinceIndex = 0;
        cityIndex = 0;
        areaIndex = 0;
    }

    /// <summary>
    /// 更新界面
    /// </summary>
    public void Refresh()
    {
        transform.FindChild("Addressee").FindChild("Input").GetComponent<UIInput>().value = receivingModel.re_user_name;
        transform.FindChild("Telephone").FindChild("Input").GetComponent<UIInput>().value = receivingModel.re_phone;
        transform.FindChild("Address").FindChild("Input").GetComponent<UIInput>().value = receivingModel.re_address;

        // The popups are filled before the handlers are attached below.
        InitPopupList();

        EventDelegate.Add(provinceCategory.onChange, OnChangeProvince);
        EventDelegate.Add(cityCategory.onChange, OnChangeCity);
        EventDelegate.Add(areaCategory.onChange, OnChangeArea);
    }

    /// <summary>
    /// 将所选地址映射收货对象
    /// </summary>
    /// <param name="receivingModel">收货实体</param>
    public void SetReceivingModel(ReceivingModel receivingModel)
    {
        this.receivingModel = receivingModel;    
    }

    /// <summary>
    /// 初始化popuplList
    /// </summary>
    private void InitPopupList()
    {
        // All three lists are cleared, so no entries from an earlier record remain.
        provinceCategory.Clear();
        cityCategory.Clear();
        areaCategory.Clear();
        foreach (ProvinceListModel model in Config.addressModel.provinceList)
        {
            provinceCategory.AddItem(model.province_name);
            // The province is matched by name, and its id goes into re_province_id, which filters
            // the cities below. With no match, the id keeps its earlier value.
            if (model.province_name.Equals(receivingModel.province))
            {
                provinceCategory.value = model.province_name;
                provinceObj.transform.GetChild(1).GetComponent<UILabel>().text = model.province_name;
                receivingModel.re_province_id = model.province_id;
            }
        }
        foreach (CityListModel model in Config.addressModel.cityList)
        {
            if (receivingModel.re_province_id.Equals(model.city_province_id))
            {
                cityCategory.AddItem(model.city_name);
            }
            // Only cities of the chosen province are listed. The current city is matched by name
            // within them, and its id then filters the areas.
            if (receivingModel.re_province_id.Equals(model.city_province_id) && model.city_name.Equals(receivingModel.city))
            {
                cityCategory.value = model.city_name;
                cityObj.transform.GetChild(1).GetComponent<UILabel>().text = model.city_name;
                receivingModel.re_city_id = model.city_id;
            }
        }
        foreach (AreaListModel model in Config.addressModel.areaList)
        {
            if (receivingModel.re_city_id.Equals(model.area_city_id))
            {
                areaCategory.AddItem(model.area_name);
            }
            // Areas are matched the same way within the chosen city.
            if (receivingModel.re_city_id.Equals(model.area_city_id) && model.area_name.Equals(receivingModel.area))
            {
                areaCategory.value = model.area_name;
                areaObj.transform.GetChild(1).GetComponent<UILabel>().text = model.area_name;
                receivingModel.re_area_id = model.area_id;
            }
        }
        
    }

    /// <summary>
    /// 类型一重复事件
    /// </summary>
    public void OnChangeProvince()
    {
        // The first call after each enable is skipped, leaving the record as InitPopupList set it;
        // later calls rebuild the lists. The counter grows on every call.
        if(provinceIndex > 0)
        {
            string provinceName = provinceCategory.value;
            string provinceId = string.Empty;

            foreach(ProvinceListModel model in Config.addressModel.provinceList)
            {
                // The province is matched by name across the whole list, and with duplicate names
                // the last one wins. With no match, provinceId stays empty and no cities or areas
                // are listed.
                if (model.province_name.Equals(provinceName))
                {
                    provinceId = model.province_id;
                    receivingModel.re_province_id = provinceId;
                    receivingModel.province = model.province_name;
                }
            }

            cityCategory.Clear();
            int i = 0;
            string cityId = string.Empty;
            foreach (CityListModel model in Config.addressModel.cityList)
            {
                if (model.city_province_id.Equals(provinceId))
                {
                    // The first city of the new province becomes the default, and its label, id
                    // and name go into the model. For example, a province listing cities A then B
                    // selects A and then lists A's areas.
                    if (i == 0)
                    {
                        cityId = model.city_id;
                        cityObj.transform.FindChild("Label").GetComponent<UILabel>().text = model.city_name;
                        receivingModel.re_city_id = cityId;
                        receivingModel.city = model.city_name;
                    }
                    cityCategory.AddItem(model.city_name);
                    i++;
                }
            }

            // Areas follow the default city. If the province has no cities, cityId stays empty and
            // the area list stays empty.
            areaCategory.Clear();
            int j = 0;
            foreach (AreaListModel model in Config.addressModel.areaList)
            {
                if (model.area_city_id.Equals(cityId))
                {
                    // The first area becomes the default, as for cities.
                    if (j == 0)
                    {
                        areaObj.transform.FindChild("Label").GetComponent<UILabel>().text = model.area_name;
                        receivingModel.re_area_id = model.area_id;
                        receivingModel.area = model.area_name;
                    }
                    areaCategory.AddItem(model.area_name);
                    j++;
                }
            }
        }
        provinceIndex++;    
    }

    /// <summary>
    /// 类型二重复事件
    /// </summary>
    public void OnChangeCity()
    {
        if(cityIndex > 0)
        {
            string cityName = cityCategory.value;
            string cityId = string.Empty;

            foreach (CityListModel model in Config.addressModel.cityList)
            {
                // The city is matched by name over all provinces, not only the chosen one; with
                // duplicate names, the last one in list order wins.
                if (model.city_name.Equals(cityName))
                {
                    cityId = model.city_id;
                    receivingModel.re_city_id = cityId;
                    receivingModel.city = model.city_name;
                }
            }

            areaCategory.Clear();
            int i = 0;
            foreach (AreaListModel model in Config.addressModel.areaList)
            {
                if (model.area_city_id.Equals(cityId))
                {
                    if (i == 0)
                    {
                        areaObj.transform.FindChild("Label").GetComponent<UILabel>().text = model.area_name;
                        receivingModel.re_area_id = model.area_id;
                        receivingModel.area = model.area_name;
                    }
                    areaCategory.AddItem(model.area_name);
                    i++;
                }
            }
        }
        cityIndex++;        
    }

    /// <summary>
    /// 类型三重复事件
    /// </summary>
    public void OnChangeArea()
    {
        if (areaIndex > 0)
        {
            string areaName = areaCategory.value;
            foreach (AreaListModel model in Config.addressModel.areaList)
            {
                // The area name is matched within the current city only, so a name shared with
                // another city cannot pick that city's id.
                if (model.area_name.Equals(areaName) && model.area_city_id.Equals(receivingModel.re_city_id))
                {
                    receivingModel.area = model.area_name;
                    receivingModel.re_area_id = model.area_id;
                }
            }
        }
        areaIndex++;
    }

    /// <summary>
    /// 收货对象
    /// </summary>
    public void OnChangeAddressee()
    {
        // Each of these handlers copies one input into the model; submit sends the model, not the
        // inputs.
        receivingModel.re_user_name = transform.FindChild("Addressee").FindChild("Input").GetComponent<UIInput>().value;
    }

    /// <summary>
    /// 收货人手机号码
    /// </summary>
    public void OnChangeTelephone()
    {
        receivingModel.re_phone = transform.FindChild("Telephone").FindChild("Input").GetComponent<UIInput>().value;
    }

    /// <summary>
    /// 收货人邮箱
    /// </summary>
    public void OnChangeZipCode()
    {
        receivingModel.re_mail = transform.FindChild("ZipCode").FindChild("Input").GetComponent<UIInput>().value;
    }

    /// <summary>
    /// 收货人地址
    /// </summary>
    public void OnChangeAddress()
    {
        receivingModel.re_address = transform.FindChild("Address").FindChild("Input").GetComponent<UIInput>().value;
    }

    /// <summary>
    /// 根据退出键动态执行对应UI动画
    /// </summary>
    public void ExecuteAnim()
    {
        if (Config.isClick)
        {
            // Returns to whatever panel is on top of the back stack, which should be the one that
            // opened this panel.
            LeftToRightDragAnim((GameObject)Config.uiObjStack.Pop(), Config.curUIObj);
            Config.isClick = false;
        }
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
        // The incoming panel starts at -840 and slides to 0. This panel slides to 840 and is
        // deactivated after Config.animSpeed seconds, at which point clicks are re-enabled.
        fromObj.SetActive(true);
        toObj.SetActive(true);

        StartCoroutine(LeftToRightDrag(fromObj, toObj));

        CompontFactory.bannerUI.BannerChange();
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
