/// <summary>
/// One list row as fifteen string properties, all null until assigned. Amounts such as
/// order_count_price, integral and actual_pay are text and need parsing before any arithmetic.
/// </summary>
public class OnePayOrderListModel
{
    public OnePayOrderListModel()
    {

    }

    public string order_trade_status { get; set; }
    public string order_trade_num { get; set; }
    public string comm_Integral { get; set; }
    public string category_name { get; set; }
    public string comm_title { get; set; }
    public string order_count_price { get; set; }
    public string order_re_id { get; set; }
    public string comm_imgurl { get; set; }
    public string order_buy_time { get; set; }
    public string order_comm_id { get; set; }
    public string comm_type { get; set; }
    public string comm_shops_id { get; set; }
    public string category_icon { get; set; }
    public string integral { get; set; }
    public string actual_pay { get; set; }
}
