/// <summary>
/// Three string properties, a category icon, name and id, each null until set.
/// </summary>
public class OnePayCategoryModel
{
    public OnePayCategoryModel()
    {
        
    }

    public string category_icon { get; set; }
    public string category_name { get; set; }
    public string category_id { get; set; }
}
