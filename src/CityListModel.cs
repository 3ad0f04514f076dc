/*
 * city_province_id links each city to a province; the address form filters cities on it.
 */
using UnityEngine;

public class CityListModel
{
    public CityListModel()
    {

    }
	public string city_id { get; set; }
    public string city_name { get; set; }
	public string city_province_id { get; set; }
}
