/*
 * Username-change panel. Submit sends a non-empty new name to the server and keeps it in username.
 * ExecuteAnim is the back action, guarded by Config.isClick. When auto-login is on, it writes the
 * kept name into the saved user record; it then pops one back-stack entry and slides the
 * account-settings panel in.
 */
using UnityEngine;
using System;
using System.Collections;
using LitJson;

public class ChangeUsernameUI : MonoBehaviour {

    /// <summary>
    /// The last name submitted, which ExecuteAnim reads again.
    /// </summary>
    private string username;
    public GameObject accountSetting;                    //账户设置UI

	// Use this for initialization
	void Start ()
    {
        
    }
	
	// Update is called once per frame
	void Update ()
    {
        
    }

    void OnEnable()
    {
        Config.curUIMode = UIMode.ChangeUsername;
        Config.curUIObj = gameObject;
    }

    /// <summary>
    /// 该方法用于和NGUI的按钮Click绑定，并根据传入的按钮对象做相应逻辑
    /// </summary>
    /// <param name="button">按钮对象</param>
    void OnClick(GameObject button)
    {
        switch (button.name)
        {
            case "UsernameCloseBtn":
                transform.FindChild("Username").GetComponent<UIInput>().value = string.Empty;
                break;
            case "UsernameSubmitBtn":
                username = transform.FindChild("Username").GetComponent<UIInput>().value;
                // Only the empty string is rejected locally; a name of spaces goes to the server.
                if (string.Empty.Equals(username))
                {
                    CompontFactory.httpPost.ToastHint(Location.UsernameNull);
                }
                else
                {
                    //检测用户名是否重复
                    CompontFactory.httpPost.HttpEditUsernameByUid(username, Config.curUserInfo.user_id, gameObject);
                }
                break;
        }
    }

    /// <summary>
    /// 根据退出键动态执行对应UI动画
    /// </summary>
    public void ExecuteAnim()
    {
        if (Config.isClick)
        {
            // Reads a string pref that defaults to "false". bool.Parse accepts only true or false,
            // in any case, and throws on any other stored text.
            if (bool.Parse(PlayerPrefs.GetString(KeyData.LoginAuto.ToString(), "false")))
            {
                // The current user, with this session's other changes such as a new phone, is
                // stored with the new name.
                Config.curUserInfo.user_name = username;

                // Removes, then rewrites, the whole record under the same key, so the saved copy
                // matches Config.curUserInfo.
                GameData.Remove(KeyData.UserInfo.ToString());
                GameData.Save<UserInfo>(KeyData.UserInfo.ToString(), Config.curUserInfo);
            }

            // The popped entry is discarded and the destination is always accountSetting.
            Config.uiObjStack.Pop();
            LeftToRightDragAnim(accountSetting, Config.curUIObj);       //左到右拖拽
            Config.isClick = false;
        }
    }

    /// <summary>
    /// 界面左到右拖拽动画
    /// </summary>
    /// <param name="fromObj">隐藏对象</param>
    /// <param name="toObj">显示对象</param>
    public void LeftToRightDragAnim(GameObject fromObj, GameObject toObj)
    {
        //位置设定
        fromObj.transform.localPosition = new Vector3(-840, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z);
        // accountSetting slides in from -840, while this panel slides out to 840 and is
        // deactivated afterwards.
        fromObj.SetActive(true);
        toObj.SetActive(true);

        StartCoroutine(LeftToRightDrag(fromObj, toObj));

        CompontFactory.bannerUI.BannerChange();
    }

    /// <summary>
    /// 使用协程来实现进出场动画
    /// </summary>
    /// <param name="fromObj">隐藏对象</param>
    /// <param name="toObj">显示对象</param>
    /// <returns></returns>
    IEnumerator LeftToRightDrag(GameObject fromObj, GameObject toObj)
    {
        TweenPosition.Begin(fromObj, Config.animSpeed, new Vector3(0, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z));
        TweenPosition.Begin(toObj, Config.animSpeed, new Vector3(840, toObj.transform.localPosition.y, toObj.transform.localPosition.z));
        yield return new WaitForSeconds(Config.animSpeed);
        Config.isClick = true;
        toObj.SetActive(false);
    }
}
