/*
 * Holds one shop's details as string properties plus four lists: badgeModelList, categroyList of
 * CategoryModel, evaluationList of Evaluation, and introImageList of strings.
 */
using System.Collections.Generic;

public class ProductInfo {


    public ProductInfo()
    {

    }
	
	public string count_comment { get; set; }
	
	public string shops_title { get; set; }
	
	public string school_name { get; set; }
	
	public string shops_desc { get; set; }
	
	public string school_longitude { get; set; }
	
	public string school_latitude { get; set; }
	
	public string shops_address { get; set; }
	
	public string shops_cover_img { get; set; }
	
	public string mark { get; set; }
	
	/// <summary>
	/// mark and avgmark are separate strings; nothing here derives one from the other.
	/// </summary>
	public string avgmark { get; set; }
	
	public List<BadgeModel> badgeModelList { get; set; }
	
	public string shops_id { get; set; }
	
	public string shops_intro { get; set; }
	
	public string shops_latitude { get; set; }
	
	public string shops_longitude { get; set; }
	
	public List<CategoryModel> categroyList { get; set; }
	
	public string shops_phone { get; set; }
	
	public string lasts_day { get; set; }
	
	public string cooperation_process { get; set; }
	
	public List<Evaluation> evaluationList { get; set; }
	
	/// <summary>
	/// All four lists start null rather than empty until assigned.
	/// </summary>
	public List<string> introImageList { get; set; }
	
	public string distance { get; set; }
	
	public string count_mark { get; set; }

}
