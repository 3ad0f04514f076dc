/*
 * Runs a dialog that binds a phone number to the current user. A code request starts the same
 * sixty-step countdown and ten-minute code timer as the registration screen. Saving checks the
 * number, the typed code and that the number equals the one the code was sent to. SaveSuccess
 * writes the number and the given user id into Config.curUserInfo, clears the input, starts
 * LoginUI's animation and closes the dialog.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class TelephonePanelUI : MonoBehaviour
{
    public GameObject loginUI;
    float totalTime = 60; // 总时间
    private bool isVerification = false;
    private float gameTime;

    void Start()
    {

    }

    void Update()
    {
        // 验证码倒计时
        if (isVerification)
        {
            // About once a second the label shows the remaining count and the counter drops by
            // one; at 0 the button text returns and new requests are accepted.
            if (Time.time - gameTime > 1)
            {
                if (totalTime == 0)
                {
                    isVerification = false;
                    transform.FindChild("DialogTips").FindChild("DialogBg").FindChild("VerificationBtn").FindChild("Label").GetComponent<UILabel>().text = Location.VerificationCodeBtn;
                }
                else
                {
                    transform.FindChild("DialogTips").FindChild("DialogBg").FindChild("VerificationBtn").FindChild("Label").GetComponent<UILabel>().text = totalTime + Location.EffectiveTime;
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

    void OnClick(GameObject button)
    {
        switch (button.name)
        {
            // Unlike the code button, saving also requires the number to equal Config.codePhone,
            // so a code sent to one number cannot bind another.
            case "SaveBtn":
                string name = transform.FindChild("DialogTips").FindChild("DialogBg").FindChild("Input").GetComponent<UIInput>().value;
                Regex regexPhone = new Regex(@"^[0-9]{11}$");
                if (!string.Empty.Equals(name))
                {
                    if (!regexPhone.IsMatch(name))
                    {
                        CompontFactory.httpPost.ToastHint(Location.TelephoneMatch);
                        break;
                    }
                    else
                    {
                        string verificationInput = transform.FindChild("DialogTips").FindChild("DialogBg").FindChild("YanZhengInput").GetComponent<UIInput>().value;
                        // All three must hold: the code equals Config.code, the number equals
                        // Config.codePhone, and the trimmed code is not empty, which rejects the
                        // empty Config.code left by VerificationTimer.
                        if (!verificationInput.Equals(Config.code) || !name.Equals(Config.codePhone) || string.Empty.Equals(verificationInput.Trim()))
                        {
                            CompontFactory.httpPost.ToastHint(Location.VerificationCodeText);
                        }
                        else
                        {
                            CompontFactory.httpPost.HttpAddTelephone(Config.curUserInfo.uid, name, gameObject);
                        }
                    }
                }
                else
                {
                    CompontFactory.httpPost.ToastHint(Location.TelephoneNull);
                    break;
                }

                break;
            case "VerificationBtn":
                if (!isVerification)
                {
                    string telephone = transform.FindChild("DialogTips").FindChild("DialogBg").FindChild("Input").GetComponent<UIInput>().value;
                    if (!string.Empty.Equals(telephone))
                    {
                        Regex regex = new Regex(@"^[0-9]{11}$");
                        if (!regex.IsMatch(telephone))
                        {
                            CompontFactory.httpPost.ToastHint(Location.TelephoneMatch);
                            break;
                        }
                        else
                        {
                            // Restarting the timer means only the latest request's code is emptied
                            // ten minutes later.
                            CancelInvoke("VerificationTimer");
                            Invoke("VerificationTimer", 600.0f);
                            CompontFactory.httpPost.HttpValidation(telephone, gameObject);
                        }
                    }
                    else
                    {
                        CompontFactory.httpPost.ToastHint(Location.TelephoneNull);
                        break;
                    }
                    isVerification = true;
                }
                break;
            case "CancelBtn":
                // Hiding the dialog leaves the countdown fields as they are; Update does not run
                // while the object is inactive, so the count carries on when it reopens.
                gameObject.SetActive(false);
                break;
        }
    }

    void VerificationTimer()
    {
        // Emptying Config.code makes the SaveBtn check fail until a new code is requested.
        Config.code = string.Empty;
    }

    /// <summary>
    /// Saves the success.
    /// </summary>
    public void SaveSuccess(string user_id)
    {
        // Takes the number still in the input rather than one from the request, and clears the
        // input only after copying it.
        string telephoneStr = transform.FindChild("DialogTips").FindChild("DialogBg").FindChild("Input").GetComponent<UIInput>().value;
        Config.curUserInfo.telephone = telephoneStr;
        Config.curUserInfo.user_id = user_id;
        transform.FindChild("DialogTips").FindChild("DialogBg").FindChild("Input").GetComponent<UIInput>().value = string.Empty;
        // Starts LoginUI's animation before this dialog hides itself.
        loginUI.GetComponent<LoginUI>().ExecuteAnim();
        gameObject.SetActive(false);
    }
}
