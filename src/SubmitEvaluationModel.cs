/*
 * Holds evaluation text fields and three marks as strings, plus up to five images as byte arrays.
 */
using System;

public class SubmitEvaluationModel
{
    public SubmitEvaluationModel()
    {

    }
    public string user_id { get; set; }

    public string shops_id { get; set; }

    public string user_name { get; set; }
    
    public string trade_num { get; set; }
    
    public string content { get; set; }
    
    public string service_mark { get; set; }

    public string food_mark { get; set; }

    public string coach_mark { get; set; }

    public string order_id { get; set; }

    /// <summary>
    /// An unset image slot is null rather than an empty array.
    /// </summary>
    public Byte[] img1 { get; set; }

    public Byte[] img2 { get; set; }

    public Byte[] img3 { get; set; }

    public Byte[] img4 { get; set; }

    public Byte[] img5 { get; set; }

}
