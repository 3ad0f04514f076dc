/*
 * Holds the string values of one listed evaluation together with its order and shop fields, plus a
 * list of image strings. The constructor sets nothing, so every property starts null.
 */
using System.Collections.Generic;

public class EvaluationListModel
{
    public EvaluationListModel()
    {

    }

    

    public string content { get; set; }

    public string order_trade_status { get; set; }
    
    public string mark_stars { get; set; }
    
    public string user_name { get; set; }
    
    public string comment_shop_id { get; set; }
    
    public string mark { get; set; }
    
    public string user_id { get; set; }
    
    public string co_id { get; set; }
    
    public string datetime { get; set; }
    
    public string order_id { get; set; }

    /// <summary>
    /// commentImgList is null, not an empty list, until assigned, so check it before iterating.
    /// </summary>
    public List<string> commentImgList { get; set; }

    public string shops_title { get; set; }

    public string shops_intro { get; set; }

    public string shops_cover_img { get; set; }

    public string order_day { get; set; }

    public string order_count_price { get; set; }

    public string order_trade_num { get; set; }

    public string category_name { get; set; }
}
