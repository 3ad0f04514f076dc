/*
 * Eleven string properties and badgeModelList, all also found on ProductInfo; every value is null
 * until assigned.
 */
using System.Collections.Generic;

public class ProductInfoListModel {
	public ProductInfoListModel()
	{
		
	}
	
	
	
	public string count_comment { get; set; }

	public string shops_latitude { get; set; }

	public string shops_longitude { get; set; }

	public string shops_desc { get; set; }

	public string school_longitude { get; set; }

	public string school_latitude { get; set; }

	public string mark { get; set; }

	public string shops_cover_img { get; set; }

	/// <summary>
	/// The badge list starts null rather than as an empty list.
	/// </summary>
	public List<BadgeModel> badgeModelList { get; set; }

	public string shops_id { get; set; }

	public string shops_title { get; set; }

	public string distance { get; set; }

}
