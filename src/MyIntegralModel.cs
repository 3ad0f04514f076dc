/*
 * Three strings plus ruleModelList, a list of RuleModel that stays null until assigned.
 */
using System.Collections.Generic;

public class MyIntegralModel
{
    public MyIntegralModel()
    {
        
    }
    public string user_id { get; set; }
    public string integral { get; set; }
    public string cash { get; set; }

    public List<RuleModel> ruleModelList { get; set; }

}
