/*
 * Shows a countdown to a red-envelope grab and lets the user claim it once the wait is over.
 * SetTime turns hours, minutes and seconds into one total in seconds, and Update counts it down
 * and refreshes the three labels. A click before zero only shows a toast; a click at zero sends
 * HttpRedBagSave. ShowHongBao switches the view to the amount, and OnDisable restores the grab
 * view for the next visit.
 */
using UnityEngine;

public class HongBaoUI : MonoBehaviour
{
    public GameObject bannerUI;
    public GameObject qiang1;
    public GameObject qiang2;
    public GameObject time;
    public GameObject price;
    public GameObject HongBaoBtn;
    string hour;
    string minute;
    string seconds;
    /// <summary>
    /// Remaining seconds; the three labels are always derived from this value through GetHour,
    /// GetMinute and GetSecond.
    /// </summary>
    int totalTime;
    float gameTime;


    void Start()
    {

    }
    void Update()
    {
        // Counts down at most one second per frame, and only once more than a second has passed
        // since the last tick; it stops at 0.
        if (totalTime > 0 && Time.time - gameTime > 1)
        {
            totalTime--;
            transform.FindChild("Time").FindChild("Hour").FindChild("Value").GetComponent<UILabel>().text = GetHour().ToString();
            transform.FindChild("Time").FindChild("Minute").FindChild("Value").GetComponent<UILabel>().text = GetMinute().ToString();
            transform.FindChild("Time").FindChild("Second").FindChild("Value").GetComponent<UILabel>().text = GetSecond().ToString();
            gameTime = Time.time;
        }
    }

    private void OnClick(GameObject button)
    {
        switch (button.name)
        {
            case "HongBaoBtn":
                if (totalTime > 0)
                {
                    CompontFactory.httpPost.ToastHint("时间未到，请耐心等待！");
                }
                else
                {
                    CompontFactory.httpPost.HttpRedBagSave(Config.curUserInfo.user_id, gameObject);
                }
                break;

        }
    }

    void OnEnable()
    {
        Config.curUIMode = UIMode.HongBao;
        Config.curUIObj = gameObject;
        transform.FindChild("Time").FindChild("Hour").FindChild("Value").GetComponent<UILabel>().text = GetHour().ToString();
        transform.FindChild("Time").FindChild("Minute").FindChild("Value").GetComponent<UILabel>().text = GetMinute().ToString();
        transform.FindChild("Time").FindChild("Second").FindChild("Value").GetComponent<UILabel>().text = GetSecond().ToString();
    }
    void OnDisable()
    {
        // Restores the grab view and re-enables the button that ShowHongBao disabled.
        qiang1.SetActive(true);
        qiang2.SetActive(false);
        time.SetActive(true);
        price.SetActive(false);
        HongBaoBtn.transform.GetChild(0).GetComponent<UILabel>().text = "抢红包";
        HongBaoBtn.transform.GetComponent<UIButtonMessage>().enabled = true;
    }
    /// <summary>
    /// 设置抢红包时间(时分秒)
    /// </summary>
    public void SetTime(string hour, string minute, string second)
    {
        this.hour = hour;
        this.minute = minute;
        this.seconds = second;
        // For example, "1", "2", "5" gives 3600 + 120 + 5 = 3725. Non-numeric text makes int.Parse
        // throw.
        totalTime = int.Parse(hour) * 60 * 60 + int.Parse(minute) * 60 + int.Parse(second);
        transform.FindChild("Time").FindChild("Hour").FindChild("Value").GetComponent<UILabel>().text = GetHour().ToString();
        transform.FindChild("Time").FindChild("Minute").FindChild("Value").GetComponent<UILabel>().text = GetMinute().ToString();
        transform.FindChild("Time").FindChild("Second").FindChild("Value").GetComponent<UILabel>().text = GetSecond().ToString();
    }
    /// <summary>
    /// 展示红包金额
    /// </summary>
    public void ShowHongBao(string rmoney_count, bool isShow)
    {
        if (isShow)
        {
            qiang1.SetActive(false);
            qiang2.SetActive(true);
            time.SetActive(false);
            price.GetComponent<UILabel>().text = "￥" + rmoney_count;
            price.SetActive(true);
            HongBaoBtn.transform.GetChild(0).GetComponent<UILabel>().text = "恭喜您";
            // Disabling UIButtonMessage stops further clicks from reaching OnClick; OnDisable
            // turns it back on.
            HongBaoBtn.transform.GetComponent<UIButtonMessage>().enabled = false;
        }
        else
        {
            CompontFactory.httpPost.ToastHint(Location.HongBaoNull);
        }
    }

    /// <summary>
    /// 获取小时
    /// </summary>
    private int GetHour()
    {
        // Worked example: 3725 / 3600 = 1 hour; 3725 % 3600 = 125, giving 2 minutes and 125 % 60 =
        // 5 seconds.
        int hour = totalTime / (3600);
        return hour;
    }
    /// <summary>
    /// 获取分钟
    /// </summary>
    private int GetMinute()
    {
        int minute = (totalTime % (3600)) / 60;
        return minute;
    }
    /// <summary>
    /// 获取秒
    /// </summary>
    private int GetSecond()
    {
        int seconds = (totalTime % (3600)) % 60;
        return seconds;
    }
}
