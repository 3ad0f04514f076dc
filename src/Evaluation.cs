/*
 * Plain holder of eight string values and one list of image strings, all null until assigned.
 */
using System.Collections.Generic;


public class Evaluation
{
    public Evaluation()
    {

    }

   
    public string comment_shop_id { get; set; }
    public string user_id { get; set; }
    public string user_name { get; set; }
    public string datetime { get; set; }
    public string mark { get; set; }
    public string content { get; set; }
    public string mark_stars { get; set; }
    public string description { get; set; }

    /// <summary>
    /// imageList starts null rather than as an empty list.
    /// </summary>
    public List<string> imageList { get; set; }

}
