/*
 * Address record whose user id, name, phone, re_mail, address and three region ids are filled by
 * the add-address form before posting; the province, city and area name properties are left unset
 * there.
 */
using System;


public class ReceivingModel
{
    public ReceivingModel()
    {

    }

    

    public String re_id { get; set; }

    public String re_user_id { get; set; }

    public String re_user_name { get; set; }

    public String re_address { get; set; }

    public String re_mail { get; set; }

    public String is_default { get; set; }

    public String re_phone { get; set; }

    public String province { get; set; }

    public String re_province_id { get; set; }

    public String city { get; set; }

    public String re_city_id { get; set; }

    public String area { get; set; }

    public String re_area_id { get; set; }
}
