/// <summary>
/// Nine string properties, including comm_Integral and count_price kept as text; all stay null
/// until assigned.
/// </summary>
public class SubmitOnePayOrderModel {

    public SubmitOnePayOrderModel()
	{
	}



    public string comm_Integral { get; set; }

    public string count_price { get; set; }

    public string trade_num { get; set; }

    public string comm_title { get; set; }

    public string category_id { get; set; }

    public string user_id { get; set; }

    public string comm_id { get; set; }

    public string order_id { get; set; }

    public string re_id { get; set; }
}
