/// <summary>
/// Rule id, title and content as strings, held in MyIntegralModel.ruleModelList.
/// </summary>
public class RuleModel
{
    public RuleModel()
    {
        
    }

    public string rule_id { get; set; }
    public string rule_title { get; set; }
    public string rule_content { get; set; }
}
