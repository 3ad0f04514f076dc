/// <summary>
/// Two settable string properties, badge_name and badge_color, both null until assigned.
/// </summary>
public class BadgeModel
{
    public BadgeModel()
    {

    }


 

    public string badge_name { get; set; }
    
    public string badge_color { get; set; }
}
