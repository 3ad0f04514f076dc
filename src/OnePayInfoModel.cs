/*
 * Holds one item's details as string properties plus two lists: introImageList of strings and
 * evaluationList of Evaluation objects.
 */
using System.Collections.Generic;

public class OnePayInfoModel
{
    public OnePayInfoModel()
    {

    }

    
    public string count_comment { get; set; }

    public string comm_price { get; set; }
    
    public string category_icon { get; set; }
    
    public string comm_Integral { get; set; }
    
    public string comm_intro { get; set; }
    
    public string category_name { get; set; }
    
    public string comm_title { get; set; }

    public List<string> introImageList { get; set; }

    public string comm_address { get; set; }
    
    public string comm_id { get; set; }
    
    public string comm_desc { get; set; }
    
    public string activity_name { get; set; }

    /// <summary>
    /// Both lists start null rather than empty, so check them before iterating.
    /// </summary>
    public List<Evaluation> evaluationList { get; set; }

    public string count_mark { get; set; }
}
