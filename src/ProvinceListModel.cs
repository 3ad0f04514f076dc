/// <summary>
/// Province id and name; the address form maps chosen names back to province_id.
/// </summary>
public class ProvinceListModel
{
    public ProvinceListModel()
    {
        
    }
	public string province_id { get; set; }
	public string province_name { get; set; }
}
