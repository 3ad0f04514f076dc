/// <summary>
/// Carries the same seven string properties as OrderSuccessModel plus payment fields such as
/// pay_type, trade_no, actual_pay, integral, denomination and derate. Every value is a string and
/// null until assigned, so amounts need parsing before use.
/// </summary>
public class PayModel
{ 
	public PayModel()
	{
		
	}
	
	
	public string count_price { get; set; }
	
	public string shop_id { get; set; }
	
	public string trade_num { get; set; }
	
	public string user_id { get; set; }
	
	public string order_id { get; set; }
	
	public string shops_title { get; set; }

    public string re_id { get; set; }
	
	public string buyer_email { get; set; }
	
	public string trade_no { get; set; }
	
	public string transaction_type { get; set; }
	
	public string out_trade_no { get; set; }
	
	public string school_name { get; set; }
	
	public string pay_type { get; set; }

    public string actual_pay { get; set; }

    public string integral { get; set; }

    public string denomination { get; set; }

    public string derate { get; set; }
}
