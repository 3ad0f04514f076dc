/*
 * Screen that, when shown, records itself as the current UI. Its call button asks the Android
 * activity to place a call to the configured number.
 */
using UnityEngine;

public class AboutUI : MonoBehaviour {
// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	void OnEnable()
	{
		Config.curUIMode = UIMode.AboutUI;
		Config.curUIObj = this.gameObject;
	}
	
	void OnClick(GameObject button)
	{
		
		switch (button.name)
		{
		case "CallBtn":
			
			// A null number shows the toast instead of placing a call.
			if(Config.customTelephone != null)
			{
				AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
				currentActivity.Call("call", Config.customTelephone);
			}
			else
			{
				CompontFactory.httpPost.ToastHint("网络异常！");
			}
			
			
			break;
		}
	}

}
