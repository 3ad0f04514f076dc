/// <summary>
/// Five string properties for one list entry; the constructor does nothing, so each starts null.
/// </summary>
public class InformationListModel
{
    public InformationListModel()
    {

    }

    

    public string new_createtime { get; set; }

    public string new_title { get; set; }

    public string new_id { get; set; }

    public string new_intro { get; set; }

    public string new_titleImg { get; set; }
}
