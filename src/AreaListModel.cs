/*
 * Data record for one area: its id, name and city id, all strings.
 */
using UnityEngine;

public class AreaListModel {

	public string area_id { get; set; }

	public string area_name { get; set; }

	public string area_city_id { get; set; }
}
