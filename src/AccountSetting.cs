/*
 * Account settings screen: when enabled it records itself as the current screen, shows the stored
 * user's name and phone, and hides the password row for auto-login users. Each change button
 * pushes this screen onto Config.uiObjStack and slides the chosen sub-screen in from the right.
 * The quit button wipes the stored login and slides the home page in from the left. Config.isClick
 * is lowered on each gated navigation and raised again only when the slide coroutine ends, so taps
 * during a slide are ignored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class AccountSetting:MonoBehaviour
{
	public GameObject changeUsername;
	public GameObject changeTelephoneBinding;
	public GameObject changePassword;
	public GameObject bannerUI;
	public GameObject homepageUI;
	
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update() 
	{
	}
	
	void OnEnable()
	{
		Config.curUIMode = UIMode.AccountSetting;
		Config.curUIObj = this.gameObject;
		
		transform.FindChild("UserNameBg").FindChild("UserName").GetComponent<UILabel>().text = Config.curUserInfo.user_name;
		transform.FindChild("TelephoneBg").FindChild("Telephone").GetComponent<UILabel>().text = Config.curUserInfo.telephone;
		if(Config.isAutoLogin)
		{
			transform.FindChild("PasswordBg").gameObject.SetActive(false);
		}
		else
		{
			transform.FindChild("PasswordBg").gameObject.SetActive(true);
		}
	}
	
	void OnClick(GameObject button)
	{
		switch (button.name)
		{
		case "UserNameChangeBtn":
			
			// Pushing this screen before the slide lets a sub-screen's back action pop it and
			// slide back here.
			if(Config.isClick)
			{	
				Config.uiObjStack.Push(Config.curUIObj);
				RightToLeftDragAnim(changeUsername, Config.curUIObj);
				Config.isClick = false;
			}
			break;
			
		case "TelephoneChangeButton":
			
			if(Config.isClick)
			{	
				Config.uiObjStack.Push(Config.curUIObj);
				RightToLeftDragAnim(changeTelephoneBinding, Config.curUIObj);
				Config.isClick = false;
			}
			break;
			
		case "PasswordChangeBtn":
			
			if(Config.isClick)
			{	
				Config.uiObjStack.Push(Config.curUIObj);
				RightToLeftDragAnim(changePassword, Config.curUIObj);
				Config.isClick = false;
			}
			break;
		case "QuitBtn":
			// Logout removes the saved user record and the auto-login flag, replaces the in-memory
			// user with an empty one, and empties the back stack so no earlier screen can be
			// popped.
			GameData.Remove(KeyData.UserInfo.ToString());
			PlayerPrefs.DeleteKey(KeyData.LoginAuto.ToString());
			Config.curUserInfo = new UserInfo();
			Config.uiObjStack.Clear();
			CompontFactory.buttomUI.SetButton0();
			LeftToRightDragAnim(homepageUI, Config.curUIObj);
			break;
		}
	}
	
	
	
	public void RightToLeftDragAnim(GameObject fromObj,GameObject toObj)
	{
		
		// The incoming screen starts at x 840 and the current one ends at -840, so both move left
		// by 840 over Config.animSpeed seconds.
		fromObj.transform.localPosition = new Vector3(840, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z);
		fromObj.SetActive(true);
		toObj.SetActive(true);
		StartCoroutine(RightToLeftDrag(fromObj, toObj));
		bannerUI.GetComponent<BannerUI>().BannerChange();
	}
	
	IEnumerator RightToLeftDrag(GameObject fromObj,GameObject toObj)
	{	
		TweenPosition.Begin(fromObj, Config.animSpeed, new Vector3(0, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z));
		TweenPosition.Begin(toObj, Config.animSpeed, new Vector3(-840, toObj.transform.localPosition.y, toObj.transform.localPosition.z));
		
		// Waiting as long as the tweens last means the old screen is hidden and taps are
		// re-enabled only after it has fully left the view.
		yield return new WaitForSeconds(Config.animSpeed);
		Config.isClick = true;
		toObj.SetActive(false);
	}
	
	
	public void LeftToRightDragAnim(GameObject fromObj,GameObject toObj)
	{	
		
		fromObj.transform.localPosition = new Vector3(-840, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z);
		fromObj.SetActive(true);
		toObj.SetActive(true);
		StartCoroutine(LeftToRightDrag(fromObj, toObj));
		CompontFactory.bannerUI.BannerChange();
	}
	
	IEnumerator LeftToRightDrag(GameObject fromObj,GameObject toObj)
	{	
		TweenPosition.Begin(fromObj, Config.animSpeed, new Vector3(0,fromObj.transform.localPosition.y,fromObj.transform.localPosition.z));
		TweenPosition.Begin(toObj, Config.animSpeed, new Vector3(840, toObj.transform.localPosition.y, toObj.transform.localPosition.z));
		
		yield return new WaitForSeconds(Config.animSpeed);
		Config.isClick = true;
		toObj.SetActive(false);
	}
}
