/*
 * Password-change panel. On enable it registers itself as the current UI for back-key handling.
 * Its clear buttons empty their input fields, and its submit button checks the three fields
 * locally before asking the server to change the password. ExecuteAnim is the back action: it pops
 * one entry from Config.uiObjStack and slides the account-settings panel back in, guarded by the
 * Config.isClick lock that the slide coroutine releases.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Text.RegularExpressions;

public class ChangePasswordUI : MonoBehaviour {

    public GameObject accountSetting;                    //账户设置UI

    void Start ()
    {
        
    }

    void Update ()
    {
        
    }

    void OnEnable()
    {
        // ExecuteAnim slides out whatever Config.curUIObj names, so it must point here while this
        // panel is shown.
        Config.curUIMode = UIMode.ChangePassword;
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
            case "PasswordCloseBtn":
                transform.FindChild("Password").GetComponent<UIInput>().value = string.Empty;
                break;
            case "PasswordNewCloseBtn":
                transform.FindChild("PasswordNew").GetComponent<UIInput>().value = string.Empty;
                break;
            case "PasswordNewQuerenCloseBtn":
                transform.FindChild("PasswordNewQueren").GetComponent<UIInput>().value = string.Empty;
                break;
            case "PasswordSubmitBtn":
                //^[a-zA-Z0-9]{6, 20}$ 6到20位数字和字母的组合
                Regex regex = new Regex("^[0-9a-zA-Z]{6,20}$");
                string psw = transform.FindChild("PasswordNew").GetComponent<UIInput>().value;
                string confirmPsw = transform.FindChild("PasswordNewQueren").GetComponent<UIInput>().value;
                string oldPsw = transform.FindChild("Password").GetComponent<UIInput>().value;

                // Checks stop at the first failure, in this order: any field empty, then new and
                // confirm differing, then the format rule. The old password is never
                // format-checked, only sent.
                if(string.Empty.Equals(oldPsw)||string.Empty.Equals(psw) || string.Empty.Equals(confirmPsw))
                {
                    CompontFactory.httpPost.ToastHint(Location.PasswordNull);
                }
                else if (!psw.Equals(confirmPsw))
                {
                    CompontFactory.httpPost.ToastHint(Location.PasswordNo);
                }
                else if (!regex.IsMatch(psw) || !regex.IsMatch(confirmPsw))
                {
                    CompontFactory.httpPost.ToastHint(Location.PasswordHint);
                }
                else
                {
                    //检验原密码
                    CompontFactory.httpPost.HttpEditPasswordByUid(Config.curUserInfo.user_id, oldPsw, psw, gameObject);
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
            // The popped entry is discarded and the destination is always accountSetting; the pop
            // keeps the stack depth in step with the panel being left.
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
        // accountSetting starts at -840 and slides to 0, while this panel slides to 840 and is
        // deactivated when the coroutine ends.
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
        // Clicks stay locked for Config.animSpeed seconds, the length of both tweens.
        yield return new WaitForSeconds(Config.animSpeed);
        Config.isClick = true;
        toObj.SetActive(false);
    }
}
