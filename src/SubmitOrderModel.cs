/*
 * Ten strings plus categoryModelList of CategoryModel. Prices and time are text, and the list
 * starts null until assigned.
 */
using System.Collections.Generic;

public class SubmitOrderModel {

	public SubmitOrderModel()
	{

	}

	
	public string product_id { get; set; }

	public string product_name { get; set; }

	public string school_name { get; set; }

	public string category_price { get; set; }

	public string category { get; set; }

	public string category_id { get; set; }

	public string time { get; set; }

	public string total_price { get; set; }

	public string phone { get; set; }

    public string re_id { get; set; }
	public List<CategoryModel> categoryModelList { get; set; }
}
