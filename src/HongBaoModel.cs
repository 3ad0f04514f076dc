/// <summary>
/// Four string properties, each null until assigned; times and amounts stay unparsed strings.
/// </summary>
public class HongBaoModel
{
    public HongBaoModel()
    {
        
    }

    public string end_time { get; set; }
    public string start_time { get; set; }
    public string red_IsUse { get; set; }
    public string denomination { get; set; }
}
