/*
 * Runs a registration screen: one button requests a code and starts a sixty-step countdown on its
 * label, and another validates phone, code and password before calling HttpRegister. Update drives
 * the countdown while isVerification is set, and a delayed VerificationTimer call empties the
 * shared Config.code ten minutes after the latest request. Screen changes slide panels sideways,
 * with Config.isClick as a lock that each slide takes and its coroutine releases, and
 * Config.uiObjStack as the back stack.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;

public class RegisterUI : MonoBehaviour
{
    /// <summary>
    /// Seconds shown on the countdown label; it drops by one per tick, and Update sets it back to
    /// 60 whenever no countdown runs.
    /// </summary>
    float totalTime = 60; // 总时间
    private bool isVerification = false;
    private float gameTime;

    public GameObject homepageUI;
    public GameObject loginUI;

    void Start()
    {

    }

    void Update()
    {
        // 验证码倒计时
        if (isVerification)
        {
            // Ticks about once a second: the label shows 60 plus Location.EffectiveTime, the
            // counter falls to 59 and the stamp moves to now. After the tick that shows 1 the
            // counter is 0, so the next tick restores the button text and clears the flag.
            if (Time.time - gameTime > 1)
            {
                if (totalTime == 0)
                {
                    isVerification = false;
                    transform.FindChild("VerificationBtn").FindChild("Label").GetComponent<UILabel>().text = Location.VerificationCodeBtn;
                }
                else
                {
                    transform.FindChild("VerificationBtn").FindChild("Label").GetComponent<UILabel>().text = totalTime + Location.EffectiveTime;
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
        Config.curUIMode = UIMode.Register;
        Config.curUIObj = gameObject;
    }

    void OnClick(GameObject button)
    {
        switch (button.name)
        {
            case "VerificationBtn":
                // Ignores taps while a countdown runs; isVerification is set only when a
                // well-formed number was sent, because both failure paths break out first.
                if (!isVerification)
                {
                    string name = transform.FindChild("Account").GetComponent<UIInput>().value;
                    if (!name.Equals(string.Empty))
                    {
                        // Exactly eleven digits: 12345678901 passes, while 1234567890 fails.
                        Regex regex = new Regex(@"^[0-9]{11}$");
                        if (!regex.IsMatch(name))
                        {
                            CompontFactory.httpPost.ToastHint(Location.TelephoneMatch);
                            break;
                        }
                        else
                        {
                            // Cancelling first keeps only the latest request's ten-minute timer,
                            // so an older timer cannot empty a code issued later.
                            CancelInvoke("VerificationTimer");
                            Invoke("VerificationTimer", 600.0f);
                            CompontFactory.httpPost.HttpValidation(name, gameObject);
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
            case "RegisterBtn":
                string account = transform.FindChild("Account").GetComponent<UIInput>().value;
                string code = transform.FindChild("VerificationCode").GetComponent<UIInput>().value;
                string password = transform.FindChild("Password").GetComponent<UIInput>().value;

                // The checks stop at the first failure, so only one toast shows: phone, then code,
                // then a password of 6 to 20 ASCII letters or digits. The empty-code test matters
                // because VerificationTimer empties Config.code, which an empty input would
                // otherwise match.
                Regex regexPassword = new Regex(@"^[0-9a-zA-Z]{6,20}$");
                Regex regexPhone = new Regex(@"^[0-9]{11}$");
                if (!regexPhone.IsMatch(account))
                {
                    CompontFactory.httpPost.ToastHint(Location.TelephoneMatch);
                    break;
                }
                else if (!code.Equals(Config.code) || code.Equals(string.Empty))
                {
                    CompontFactory.httpPost.ToastHint(Location.VerificationCodeText);
                    break;
                }
                else if (!regexPassword.IsMatch(password))
                {
                    CompontFactory.httpPost.ToastHint(Location.PasswordHint);
                    break;
                }
                else
                {
                    // The last argument joins Location.Customer with the final four digits of the
                    // account: for 12345678901, Substring(7) gives 8901. The phone check above
                    // guarantees eleven characters.
                    CompontFactory.httpPost.HttpRegister(account, code, password, account, Location.Customer + account.Substring(7), gameObject);
                    break;
                }

            case "RegisterLoginBtn":
                // Relies on Config.uiObjStack holding the previous screen; the popped panel slides
                // in from the left while this one leaves.
                if (Config.isClick)
                {
                    LeftToRightDragAnim((GameObject)Config.uiObjStack.Pop(), Config.curUIObj);
                    Config.isClick = false;
                }

                break;
            case "AccountCloseBtn":
                transform.FindChild("Account").GetComponent<UIInput>().value = string.Empty;
                break;
            case "CodeCloseBtn":
                transform.FindChild("VerificationCode").GetComponent<UIInput>().value = string.Empty;
                break;
            case "PasswordCloseBtn":
                transform.FindChild("Password").GetComponent<UIInput>().value = string.Empty;
                break;
        }
    }


    void VerificationTimer()
    {
        // Emptying Config.code makes any typed code fail the RegisterBtn comparison until a new
        // code is requested.
        Config.code = string.Empty;
    }

    /// <summary>
    /// 启动动画效果
    /// </summary>
    public void ExecuteAnim()
    {
        if (Config.isClick)
        {
            Config.uiObjStack.Clear();
            RightToLeftDragAnim(homepageUI, Config.curUIObj);
            Config.isClick = false;
        }
    }

    #region
    /// <summary>
    /// 从右往左推动UI
    /// </summary>
    /// <param name="fromObj">From object.</param>
    /// <param name="toObj">To object.</param>
    public void RightToLeftDragAnim(GameObject fromObj, GameObject toObj)
    {
        // fromObj is the incoming panel, parked at x 840 just off the right before it is
        // activated. Its OnEnable may replace Config.curUIObj, but callers pass Config.curUIObj as
        // toObj, and that argument is read before the activation.
        fromObj.transform.localPosition = new Vector3(840.0f, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z);
        fromObj.SetActive(true);
        toObj.SetActive(true);
        StartCoroutine(RightToLeftDrag(fromObj, toObj));
        CompontFactory.bannerUI.BannerChange();
    }


    /// <summary>
    /// Ls the drag UI.
    /// </summary>
    /// <returns>The drag UI.</returns>
    /// <param name="fromObj">From object.</param>
    /// <param name="toObj">To object.</param>
    IEnumerator RightToLeftDrag(GameObject fromObj, GameObject toObj)
    {
        // Both panels move over Config.animSpeed seconds, incoming to 0 and outgoing to -840, each
        // keeping its y and z.
        TweenPosition.Begin(fromObj, Config.animSpeed, new Vector3(0f, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z));
        TweenPosition.Begin(toObj, Config.animSpeed, new Vector3(-840.0f, toObj.transform.localPosition.y, toObj.transform.localPosition.z));
        yield return new WaitForSeconds(Config.animSpeed);
        // The lock is released and the outgoing panel hidden only after the tween time, so taps
        // during the slide do nothing.
        Config.isClick = true;
        toObj.SetActive(false);
    }

    /// <summary>
    /// 从左往右推动UI
    /// </summary>
    /// <param name="fromObj">From object.</param>
    /// <param name="toObj">To object.</param>
    public void LeftToRightDragAnim(GameObject fromObj, GameObject toObj)
    {
        // Mirror of the right-to-left slide: the incoming panel starts at x -840 and the outgoing
        // one leaves toward 840.
        fromObj.transform.localPosition = new Vector3(-840.0f, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z);
        fromObj.SetActive(true);
        toObj.SetActive(true);
        StartCoroutine(LeftToRightDrag(fromObj, toObj));
        CompontFactory.bannerUI.BannerChange();
    }

    /// <summary>
    /// Ls the drag UI.
    /// </summary>
    /// <returns>The drag UI.</returns>
    /// <param name="fromObj">From object.</param>
    /// <param name="toObj">To object.</param>
    IEnumerator LeftToRightDrag(GameObject fromObj, GameObject toObj)
    {
        TweenPosition.Begin(fromObj, Config.animSpeed, new Vector3(0f, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z));
        TweenPosition.Begin(toObj, Config.animSpeed, new Vector3(840.0f, toObj.transform.localPosition.y, toObj.transform.localPosition.z));
        yield return new WaitForSeconds(Config.animSpeed);
        Config.isClick = true;
        toObj.SetActive(false);
    }
    #endregion
}
