/// <summary>
/// Holds one order's values as fifteen string properties, all null until assigned. Prices, counts,
/// dates and ids are kept as text, so callers must parse them before doing arithmetic or
/// comparisons.
/// </summary>
public class MyOrderModel
{
    public MyOrderModel()
    {
        
    }


    public string order_trade_status { get; set; }
    public string category_name { get; set; }
    public string order_count_price { get; set; }
    public string order_day { get; set; }
    public string shops_cover_img { get; set; }
    public string order_id { get; set; }
    public string shops_title { get; set; }
    public string shops_intro { get; set; }
    public string shops_id { get; set; }
    public string trade_num { get; set; }
    public string order_school_name { get; set; }

    public string re_id { get; set; }
    public string actual_pay { get; set; }
    public string denomination { get; set; }
    public string derate { get; set; }
}
