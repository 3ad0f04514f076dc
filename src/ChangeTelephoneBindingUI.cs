/*
 * Phone-rebinding panel. The user enters a new 11-digit number, requests an SMS code, and submits
 * the code. The code is checked against Config.code and Config.codePhone before the change goes to
 * the server. Requesting a code starts a 60-second resend countdown on the request button, driven
 * from Update through isVerification, gameTime and totalTime. It also schedules Config.code to be
 * cleared after ten minutes. ExecuteAnim pops the previous panel from Config.uiObjStack and slides
 * it back in.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;
using System.Collections;
using LitJson;

public class ChangeTelephoneBindingUI : MonoBehaviour {

    public GameObject accountSetting;                    //账户设置UI
    /// <summary>
    /// True while the resend countdown runs; while set, clicks on the request button are ignored.
    /// </summary>
    private bool isVerification;
    /// <summary>
    /// Time.time of the last countdown tick.
    /// </summary>
    private float gameTime;
    /// <summary>
    /// Seconds left on the resend button. Update puts it back to 60 on every frame without a
    /// countdown, and OnDisable sets it to 0.
    /// </summary>
    private float totalTime = 60f;

    // Use this for initialization
    void Start ()
    {
        
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (isVerification)
        {
            // Ticks come one second or more apart. gameTime starts at 0, so the first tick after
            // the first request normally runs on the next frame. Tracing from 60: the label shows
            // 60, 59 and so on down to 1, one value per tick. The tick that finds 0 ends the
            // countdown and restores the button text.
            if ((Time.time - gameTime) > 1.0f)
            {
                // The exact float compare holds because totalTime only moves down from 60 in whole
                // steps or is set to 0.
                if (totalTime == 0)
                {
                    isVerification = false;
                    gameObject.transform.FindChild("BindingVerificationBtn").FindChild("Label").GetComponent<UILabel>().text = Location.VerificationCodeBtn;
                }
                else
                {
                    gameObject.transform.FindChild("BindingVerificationBtn").FindChild("Label").GetComponent<UILabel>().text = totalTime + Location.EffectiveTime;
                    totalTime--;
                    gameTime = Time.time;
                }
            }
        }
        else
        {
            totalTime = 60;
        }
    }

    /// <summary>
    /// This is run by name through Invoke, so renaming it stops the expiry. Clearing Config.code
    /// makes any earlier code fail the submit check.
    /// </summary>
    void VerificationTimer()
    {
        Config.code = string.Empty;
    }

    void OnEnable()
    {
        Config.curUIMode = UIMode.ChangeTelephoneBinding;
        Config.curUIObj = gameObject;
    }

    void OnDisable()
    {
        // If a countdown is running when the panel is hidden, the first tick after it is shown
        // again finds 0, ends the countdown and restores the button text.
        totalTime = 0;
    }

    /// <summary>
    /// 该方法用于和NGUI的按钮Click绑定，并根据传入的按钮对象做相应逻辑
    /// </summary>
    /// <param name="button">按钮对象</param>
    void OnClick(GameObject button)
    {
        switch (button.name)
        {
            case "AccountCloseBtn":
                transform.FindChild("Account").GetComponent<UIInput>().value = string.Empty;
                break;
            case "BindingVerificationBtn":
                if (!isVerification)
                {
                    string username = transform.FindChild("Account").GetComponent<UIInput>().value;
                    if (!string.Empty.Equals(username))
                    {
                        Regex phoneRegex = new Regex("^[0-9]{11}$");
                        if (!phoneRegex.IsMatch(username))
                        {
                            CompontFactory.httpPost.ToastHint(Location.TelephoneMatch);
                        }
                        else
                        {
                            // Cancelling first restarts the ten-minute expiry for the new code
                            // instead of leaving an earlier timer to clear it sooner.
                            CancelInvoke("VerificationTimer");
                            Invoke("VerificationTimer", 60 * 10);   //十分钟后过期验证码
                            CompontFactory.httpPost.HttpValidation(username, gameObject);
                            // Set after the request is sent, which starts the countdown in Update.
                            isVerification = true;
                        }
                    }
                    else
                    {
                        CompontFactory.httpPost.ToastHint(Location.TelephoneNull);
                    }
                }
                break;
            case "BindingSubmitBtn":

                string telephone = transform.FindChild("Account").GetComponent<UIInput>().value;
                string code = transform.FindChild("VerificationCode").GetComponent<UIInput>().value;

                Regex regex = new Regex("^[0-9]{11}$");
                // Checks stop at the first failure: first the 11-digit format, then the code must
                // equal Config.code and the number must equal Config.codePhone. The empty-code
                // check stops an empty entry from matching a Config.code that VerificationTimer
                // has cleared.
                if (!regex.IsMatch(telephone))
                {
                    CompontFactory.httpPost.ToastHint(Location.TelephoneMatch);
                }
                else if (!code.Equals(Config.code) || !telephone.Equals(Config.codePhone) || string.Empty.Equals(code))
                {
                    CompontFactory.httpPost.ToastHint(Location.VerificationCodeText);
                }
                else
                {
                    CompontFactory.httpPost.HttpEditPhoneByUid(telephone, Config.curUserInfo.user_id, gameObject);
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
            // The popped panel is where the back action returns, so the stack top must be the
            // panel that opened this one.
            LeftToRightDragAnim((GameObject)Config.uiObjStack.Pop(), Config.curUIObj);       //左到右拖拽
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
