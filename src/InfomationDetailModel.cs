/*
 * Holds five strings and an imageList of strings; imageList starts null rather than empty until
 * assigned.
 */
using System.Collections.Generic;

public class InfomationDetailModel
{
    public InfomationDetailModel()
    {

    }

   

    public string new_createtime { get; set; }

    public string new_content { get; set; }

    public List<string> imageList { get; set; }
    
    public string new_title { get; set; }
    
    public string new_id { get; set; }

    public string new_intro { get; set; }
}
