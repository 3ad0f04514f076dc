/*
 * Form for adding a receiving address, with cascading province, city and area pick lists built
 * from Config.addressModel. On enable it registers itself as the current screen, blanks the four
 * text inputs, rebuilds the lists for the first province and hooks the province and city change
 * handlers. Changing the province refills both cities and areas, and changing the city refills
 * areas. Submit checks the inputs, resolves the chosen names back to ids and posts a
 * ReceivingModel. ExecuteAnim slides back to the screen popped from Config.uiObjStack.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using LitJson;

public class AddNewAddressUI : MonoBehaviour
{
	int provinceIndex;
	int cityIndex;
	public UIPopupList provinceCategory;
	public UIPopupList cityCategory;
	public UIPopupList areaCategory;
	
	public GameObject cityObj;
	public GameObject areaObj;
	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	void OnEnable()
	{
		Config.curUIMode = UIMode.AddNewAddress;
		Config.curUIObj = this.gameObject;
		transform.FindChild("Addressee").FindChild("Input").GetComponent<UIInput>().value = "";
		transform.FindChild("Telephone").FindChild("Input").GetComponent<UIInput>().value = "";
		transform.FindChild("ZipCode").FindChild("Input").GetComponent<UIInput>().value = "";
		transform.FindChild("Address").FindChild("Input").GetComponent<UIInput>().value = "";
		
		InitPopupList();
		EventDelegate.Add(provinceCategory.onChange, OnChangeProvince);
		EventDelegate.Add(cityCategory.onChange, OnChangeCity);
	}
	
	//当窗口隐藏的时候置入初始状态
	void OnDisable()
	{
		provinceIndex = 0;
		cityIndex = 0;
	}
	
	void OnClick(GameObject button)
	{
		switch (button.name)
		{
		case "SubmitOrderBtn":
			
			// Checks run in order and only the first failure is toasted; the zip code is never
			// required.
			if("".Equals(transform.FindChild("Addressee").FindChild("Input").GetComponent<UIInput>().value))
			{
				CompontFactory.httpPost.ToastHint(Location.AddressUsernameNull);
			}
			else if("".Equals(transform.FindChild("Telephone").FindChild("Input").GetComponent<UIInput>().value))
			{
				CompontFactory.httpPost.ToastHint(Location.AddressPhoneNull);
			}
			else if("".Equals(transform.FindChild("Address").FindChild("Input").GetComponent<UIInput>().value))
			{
				CompontFactory.httpPost.ToastHint(Location.AddressNull);
			}
			else
			{
				// Requires exactly eleven ASCII digits and nothing else: 12345678901 passes, while
				// 1234567890, or any number with spaces or a plus sign, fails.
				Regex regex = new Regex("^[0-9]{11}$");
				if(!regex.IsMatch(transform.FindChild("Telephone").FindChild("Input").GetComponent<UIInput>().value))
				{
					CompontFactory.httpPost.ToastHint(Location.TelephoneMatch);
				}
				else
				{
					SubmitNewAddress();
				}
			}
			
			break;
			
		}
	}
	
	//下拉列表初始化
	private void InitPopupList()
	{
		provinceCategory.Clear();
		cityCategory.Clear();
		areaCategory.Clear();
		//默认省
		string proId = Config.addressModel.provinceList[0].province_id;
		
		foreach(ProvinceListModel j in Config.addressModel.provinceList)
		{
			provinceCategory.AddItem(j.province_name);
		}
		int i = 0;
		string cityId = "";
		foreach(CityListModel c in Config.addressModel.cityList)
		{
			if(c.city_province_id.Equals(proId))
			{
				// Only the first city of the province supplies cityId, so the area list starts
				// with that city's areas.
				if (i == 0)
				{
					cityId = c.city_id;
				}
				cityCategory.AddItem(c.city_name);
				i ++;
			}
		}
		//默认的市
		foreach(AreaListModel a in Config.addressModel.areaList)
		{
			if(a.area_city_id.Equals(cityId))
			{
				areaCategory.AddItem(a.area_name);
			}
		}
	}
	
	//当省修改的时候市的下拉框也跟着变化
	public void OnChangeProvince()
	{
		//获取选中的省
		string provinceName = provinceCategory.value;
		//获取选中省的id
		string proId = "";
		foreach(ProvinceListModel j in Config.addressModel.provinceList)
		{
			// The loop does not stop at a match, so if two provinces share a name, the last one's
			// id is used.
			if(j.province_name.Equals(provinceName))
			{
				proId = j.province_id;
			}
		}
		
		cityCategory.Clear();
		int i = 0;
		string cityId = "";
		foreach(CityListModel c in Config.addressModel.cityList)
		{
			if(c.city_province_id.Equals(proId))
			{
				if (i == 0)
				{
					cityId = c.city_id;
					cityObj.transform.FindChild("Label").GetComponent<UILabel>().text = c.city_name;
					// The label text and the list value are both set to the first city, so the
					// shown text matches the selection.
					cityCategory.value = c.city_name;
				}
				cityCategory.AddItem(c.city_name);
				i ++;
			}
		}
		
		//当省修改之后区的下拉框也跟着变化
		areaCategory.Clear();
		int j1 = 0;
		foreach(AreaListModel a in Config.addressModel.areaList)
		{
			if(a.area_city_id.Equals(cityId))
			{
				if (j1 == 0)
				{
					areaObj.transform.FindChild("Label").GetComponent<UILabel>().text = a.area_name;
				}
				areaCategory.AddItem(a.area_name);
				j1 ++;
			}
		}
	}
	
	//当市发生改变的时候
	public void OnChangeCity()
	{
		//获取当前选中的市
		string cityName = cityCategory.value;
		//获取选中的市的id
		string cityId = "";
		foreach(CityListModel c in Config.addressModel.cityList)
		{
			// City names are matched across all provinces and the last match wins, so same-named
			// cities in different provinces resolve to the later one.
			if(c.city_name.Equals(cityName))
			{
				cityId = c.city_id;
			}
		}
		
		areaCategory.Clear();
		int i = 0;
		foreach(AreaListModel a in Config.addressModel.areaList)
		{
			if(a.area_city_id.Equals(cityId))
			{
				if (i == 0)
				{
					areaObj.transform.FindChild("Label").GetComponent<UILabel>().text = a.area_name;
					areaCategory.value = a.area_name;
				}
				areaCategory.AddItem(a.area_name);
				i ++;
			}
		}
	}
	
	
	private void SubmitNewAddress()
	{
		ReceivingModel rm = new ReceivingModel();
				
		rm.re_user_id = Config.curUserInfo.user_id;
		rm.re_user_name = transform.FindChild("Addressee").FindChild("Input").GetComponent<UIInput>().value;
		rm.re_phone = transform.FindChild("Telephone").FindChild("Input").GetComponent<UIInput>().value;
		rm.re_mail = transform.FindChild("ZipCode").FindChild("Input").GetComponent<UIInput>().value;
		rm.re_address = transform.FindChild("Address").FindChild("Input").GetComponent<UIInput>().value;
		// Names are read back from the pop-up lists under the Address node and turned into ids.
		// The area lookup also takes the city id, so a same-named area in another city is not
		// picked.
		rm.re_province_id = GetProvinceIdByName(transform.FindChild("Address").FindChild("ProvinceList").GetChild(0).GetComponent<UIPopupList>().value);
		rm.re_city_id = GetCityIdByName(transform.FindChild("Address").FindChild("CityList").GetChild(0).GetComponent<UIPopupList>().value);
		rm.re_area_id = GetAreaIdByName(transform.FindChild("Address").FindChild("AreaList").GetChild(0).GetComponent<UIPopupList>().value, rm.re_city_id);
		
		CompontFactory.httpPost.HttpAddReceiving(rm, this.gameObject);
	}
	
	
	private string GetProvinceIdByName(string name)
	{
		foreach(ProvinceListModel j in Config.addressModel.provinceList)
		{
			if(j.province_name.Equals(name))
			{
				return j.province_id;
			}
		}
		return "";
	}
	
	private string GetCityIdByName(string name)
	{
		foreach(CityListModel c in Config.addressModel.cityList)
		{
			// Returns the first city with that name, or an empty string when none matches; the
			// province and area lookups behave the same way.
			if(c.city_name.Equals(name))
			{
				return c.city_id;
			}
		}
		return "";
	}
	
	private string GetAreaIdByName(string name, string cityId)
	{
		foreach(AreaListModel a in Config.addressModel.areaList)
		{
			if(a.area_name.Equals(name) && a.area_city_id.Equals(cityId))
			{
				return a.area_id;
			}
		}
		return "";
	}
	
	public void ExecuteAnim()
	{
		// The popped screen slides in from x -840 while this one moves to 840 and is then hidden.
		// An empty stack makes Pop throw.
		if (Config.isClick)
		{	
			LeftToRightDragAnim((GameObject)Config.uiObjStack.Pop(), Config.curUIObj);
			Config.isClick = false;
		}
	}
	
	public void LeftToRightDragAnim(GameObject fromObj,GameObject toObj)
	{	
		fromObj.transform.localPosition = new Vector3(-840, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z);
		fromObj.SetActive(true);
		toObj.SetActive(true);
		StartCoroutine(LeftToRightDrag(fromObj, toObj));
		CompontFactory.bannerUI.BannerChange();
	}
	
	IEnumerator LeftToRightDrag(GameObject fromObj,GameObject toObj)
	{	
		TweenPosition.Begin(fromObj, Config.animSpeed, new Vector3(0,fromObj.transform.localPosition.y,fromObj.transform.localPosition.z));
		TweenPosition.Begin(toObj, Config.animSpeed, new Vector3(840, toObj.transform.localPosition.y, toObj.transform.localPosition.z));
		
		yield return new WaitForSeconds(Config.animSpeed);
		Config.isClick = true;
		toObj.SetActive(false);
	}
}
