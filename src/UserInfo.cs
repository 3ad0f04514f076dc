/// <summary>
/// Held as Config.curUserInfo: the settings screen shows user_name and telephone, and logout
/// replaces it with a fresh empty instance.
/// </summary>
public class UserInfo {

	public UserInfo()
	{
	}

	
	
	public string uid { get; set; }
	
	public string user_id { get; set; }
	
	public string user_name { get; set; }
	
	public string account { get; set; }
	
	public string password { get; set; }
	
	public string telephone { get; set; }
	
	public string token { get; set; }

    public string user_imgurl { get; set; }
}
