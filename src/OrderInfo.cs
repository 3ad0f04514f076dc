/*
 * Holds one order's details: string properties for order, shop and school values plus
 * badgeModelList of BadgeModel. Coordinates and distance are strings here, so any distance math
 * needs them parsed first.
 */
using System.Collections.Generic;


public class OrderInfo {
 
    public OrderInfo()
    {

    }


	public string order_trade_status { get; set; }
	public string school_name { get; set; }
	public string order_day { get; set; }
	public string user_code { get; set; }
	public string school_latitude { get; set; }
	public string shops_address { get; set; }
	public string shops_cover_img { get; set; }
	public string order_id { get; set; }
	/// <summary>
	/// The badge list stays null until assigned, so check it before iterating.
	/// </summary>
	public List<BadgeModel> badgeModelList { get; set; }

	public string shops_intro { get; set; }

	public string shops_latitude { get; set; }

	public string shops_longitude { get; set; }

	public string category_name { get; set; }

	public string trade_num { get; set; }

	public string category_price { get; set; }

	public string school_longitude { get; set; }

	public string order_phone { get; set; }

	public string order_count_price { get; set; }

	public string shops_phone { get; set; }

	public string shops_title { get; set; }

	public string shops_id { get; set; }

	public string order_buy_time { get; set; }

	public string order_validity_time { get; set; }

    public string distance { get; set; }
}
