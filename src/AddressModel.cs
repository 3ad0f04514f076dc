/*
 * Container grouping three lists of province, city and area records.
 */
using UnityEngine;
using System.Collections.Generic;

public class AddressModel {

	public List<ProvinceListModel> provinceList { get; set; }
	
	public List<CityListModel> cityList { get; set; }
	
	public List<AreaListModel> areaList { get; set; }
}
