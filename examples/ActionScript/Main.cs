// Calls each wrapper of the iOS bridge once with sample arguments, as a script would; the iOS
// stand-in (stubs/UnityEngine/iOS.c) prints one line for each.
public static class ActionScriptExample
{
    public static void Main()
    {
        ActionScript.TakePhoto(2, "EvaluatedDetail");
        ActionScript.TakeHeadPhoto();
        ActionScript.DeleteFile();
        ActionScript.OpenMap("阳光托管中心", "咸宁西路28号", "0.4km", "34.2501", "108.9860", "西安交通大学", "34.2469", "108.9837");
        ActionScript.ToastHint("提交订单成功！");
        ActionScript.call("4008001234");
        ActionScript.payAlipay("蓝牙耳机", "蓝牙耳机", "29");
        ActionScript.payWechat("托管服务", "托管服务", "800");
        ActionScript.LoginForQQ();
        ActionScript.LoginForSina();
        ActionScript.LoginForWeiXin();
    }
}
