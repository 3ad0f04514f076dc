/// <summary>
/// Holds cp_category, cp_category_id and cp_price as strings, each null until set.
/// </summary>
public class CategoryModel

{
    public CategoryModel()
    {
        
    }

    public string cp_category { get; set; }

    public string cp_category_id { get; set; }

    public string cp_price { get; set; }
   
}
