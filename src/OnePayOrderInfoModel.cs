/// <summary>
/// Holds one order's details as nineteen string properties, with an empty constructor, so every
/// value is null until assigned. Times, prices and codes are all kept as text, and nothing here
/// validates or parses them, so any conversion falls to the code that reads them.
/// </summary>
public class OnePayOrderInfoModel
{
    public OnePayOrderInfoModel()
    {
        
    }

    public string order_trade_status { get; set; }
    public string comm_Integral { get; set; }
    public string happy_invalidtime { get; set; }
    public string comm_title { get; set; }
    public string shops_address { get; set; }
    public string happy_code { get; set; }
    public string order_id { get; set; }
    public string trade_num { get; set; }
    public string category_name { get; set; }
    public string order_phone { get; set; }
    public string order_count_price { get; set; }
    public string comm_imgurl { get; set; }
    public string shops_phone { get; set; }
    public string order_buy_time { get; set; }
    public string comm_type { get; set; }
    public string shops_title { get; set; }
    public string category_id { get; set; }
    public string comm_id { get; set; }
    public string category_icon { get; set; }
}
