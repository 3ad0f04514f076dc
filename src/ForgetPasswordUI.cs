/*
 * Runs the password reset form. A verification-code request starts a 60-second countdown, which
 * Update drives through isVerification, totalTime and gameTime while it relabels the code button.
 * The reset button checks the phone number, the code against Config.code, the password rules and
 * the confirmation in that order, and then posts the request. The back button and ExecuteAnim
 * slide the previous stacked panel or the homepage in from the left, guarded by Config.isClick.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions; 

//密码找回界面管理器
public class ForgetPasswordUI : MonoBehaviour 
{
    public GameObject homepageUI;                                       //首页UI

    /// <summary>
    /// True while the countdown runs; a second code request is ignored until it ends.
    /// </summary>
    private bool isVerification = false;                                //验证码按钮是否点击
    /// <summary>
    /// Seconds left on the countdown; reset to 60 on every frame when no countdown is running.
    /// </summary>
    private float totalTime = 60;                                       //剩余时间
    /// <summary>
    /// Time.time of the last countdown step. It is stale when a countdown starts, so the first
    /// label update comes on the next frame.
    /// </summary>
    private float gameTime;                                             //增量时间
	
	void Start () 
    {

	}

    void Update()
    {
        if (isVerification)
        {
            // A step happens once more than a second has passed since the last one, so the label
            // goes 60, 59 … 1, and the countdown ends on the step after that.
            if (Time.time - gameTime > 1)
            {
                // When the countdown ends, Config.code is cleared so the old code no longer
                // matches, and the button label is restored.
                if (totalTime == 0)
                {
                    isVerification = false;
                    Config.code = string.Empty;
                    gameObject.transform.FindChild("ForgetVerificationBtn").FindChild("Label").GetComponent<UILabel>().text = Location.VerificationCodeBtn;
                }
                else
                {
                    gameObject.transform.FindChild("ForgetVerificationBtn").FindChild("Label").GetComponent<UILabel>().text = totalTime + Location.EffectiveTime;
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

    void OnEnable()
    {
        Config.curUIMode = UIMode.ForgetPassword;
        Config.curUIObj = this.gameObject;
    }

    void OnClick(GameObject button)
    {
        switch (button.name)
        {
            case "ForgetVerificationBtn":

                if (!isVerification)
                {
                    // An empty or badly formed number shows a toast and breaks out before
                    // isVerification is set, so no countdown starts.
                    string telephone = gameObject.transform.FindChild("Account").GetComponent<UIInput>().value;

                    if (!string.Empty.Equals(telephone))
                    {
                        // Exactly eleven digits, nothing else.
                        Regex tel = new Regex(@"^[0-9]{11}$");

                        if (!tel.IsMatch(telephone))
                        {
                            CompontFactory.httpPost.ToastHint(Location.TelephoneMatch);
                            break;
                        }

                        CompontFactory.httpPost.HttpValidation(telephone, this.gameObject);
                    }
                    else
                    {
                        CompontFactory.httpPost.ToastHint(Location.TelephoneNull);
                        break;
                    }

                    // Set only after the request has been sent, which starts the countdown on the
                    // next frames.
                    isVerification = true;
                }

                break;
            case "AccountCloseBtn":

                gameObject.transform.FindChild("Account").GetComponent<UIInput>().value = string.Empty;

                break;
            case "CodeCloseBtn":

                gameObject.transform.FindChild("VerificationCode").GetComponent<UIInput>().value = string.Empty;

                break;
            case "PasswordCloseBtn":

                gameObject.transform.FindChild("Password").GetComponent<UIInput>().value = string.Empty;

                break;
            case "PasswordCloseQueBtn":

                gameObject.transform.FindChild("PasswordQueRen").GetComponent<UIInput>().value = string.Empty;

                break;
            case "ForgetRegisterBtn":
                string telephoneStr = gameObject.transform.FindChild("Account").GetComponent<UIInput>().value;
                string codeStr = gameObject.transform.FindChild("VerificationCode").GetComponent<UIInput>().value;
                string passwordStr = gameObject.transform.FindChild("Password").GetComponent<UIInput>().value;
                string passwordQueRenStr = gameObject.transform.FindChild("PasswordQueRen").GetComponent<UIInput>().value;

                // The password must be 6 to 20 ASCII letters or digits; the phone must be exactly
                // eleven digits.
                Regex pass = new Regex(@"^[0-9a-zA-Z]{6,20}$");
                Regex tel1 = new Regex(@"^[0-9]{11}$");

                // The checks stop at the first failure with a toast. The code must be non-empty
                // and equal Config.code, which is cleared when the countdown runs out.
                if (!tel1.IsMatch(telephoneStr))
                {
                    CompontFactory.httpPost.ToastHint(Location.TelephoneMatch);
                    break;
                }
                else if (!codeStr.Equals(Config.code) || string.Empty.Equals(codeStr))
                {
                    CompontFactory.httpPost.ToastHint(Location.VerificationCodeText);
                    break;
                }
                else if (!pass.IsMatch(passwordStr))
                {
                    CompontFactory.httpPost.ToastHint(Location.PasswordHint);
                    break;
                }
                else
                {
                    // The request is posted only when both password fields match.
                    if (!passwordQueRenStr.Equals(passwordStr))
                    {
                        CompontFactory.httpPost.ToastHint(Location.PasswordNo);
                    }
                    else
                    {
                        CompontFactory.httpPost.HttpForgetPassword(telephoneStr, codeStr, passwordStr, this.gameObject);
                    }

                    break;
                }
            case "ForgetRegisterLoginBtn":

                if (Config.isClick)
                {
                    // The back button returns to the panel on top of the stack, or to homepageUI
                    // when the stack is empty.
                    if (Config.uiObjStack.Count > 0)
                    {
                        LeftToRightDragAnim((GameObject)Config.uiObjStack.Pop(), Config.curUIObj);
                    }
                    else
                    {
                        LeftToRightDragAnim(homepageUI, Config.curUIObj);
                    }

                    Config.isClick = false;
                }

                break;
        }
    }

    //执行动画
    public void ExecuteAnim()
    {
        // Clears the whole navigation stack and slides the homepage in, so back navigation starts
        // over from there.
        if (Config.isClick)
        {
            Config.uiObjStack.Clear();
            LeftToRightDragAnim(homepageUI, Config.curUIObj);
            Config.isClick = false;
        }
    }

    //从左往右移动动画
    public void LeftToRightDragAnim(GameObject fromObj, GameObject toObj)
    {
        // The incoming panel starts 840 units to the left and both panels are active during the
        // slide.
        fromObj.transform.localPosition = new Vector3(-840, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z);
        fromObj.SetActive(true);
        toObj.SetActive(true);
        StartCoroutine(LeftToRightDrag(fromObj, toObj));
        CompontFactory.bannerUI.BannerChange();
    }

    //从左往右移动动画
    IEnumerator LeftToRightDrag(GameObject fromObj, GameObject toObj)
    {
        // Over Config.animSpeed the incoming panel moves to x 0 and the outgoing one to x 840.
        TweenPosition.Begin(fromObj, Config.animSpeed, new Vector3(0, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z));
        TweenPosition.Begin(toObj, Config.animSpeed, new Vector3(840, toObj.transform.localPosition.y, toObj.transform.localPosition.z));

        yield return new WaitForSeconds(Config.animSpeed);

        // Clicks are allowed again and the outgoing panel is hidden once the tween time has
        // passed.
        Config.isClick = true;
        toObj.SetActive(false);
    }
}
