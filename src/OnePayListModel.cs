/// <summary>
/// Unlike most of these models, it uses six public string fields rather than properties.
/// </summary>
public class OnePayListModel
{
    public OnePayListModel()
    {


    }



    public string comm_price;
    public string comm_Integral;
    public string comm_title;
    public string comm_category_id;
    public string comm_imgurl;
    public string comm_id;

}
