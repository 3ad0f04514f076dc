/// <summary>
/// Seven string properties, each null until assigned; PayModel repeats all seven and adds more.
/// </summary>
public class OrderSuccessModel {

	public OrderSuccessModel()
	{

	}

	
	public string count_price { get; set; }

	public string shop_id { get; set; }

	public string trade_num { get; set; }

	public string user_id { get; set; }

	public string order_id { get; set; }

	public string shops_title { get; set; }

    public string re_id { get; set; }
}
