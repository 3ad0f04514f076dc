/*
 * Forwards app requests (camera, deleting a file, map navigation, toasts, phone calls, Alipay and
 * WeChat payments, QQ, Sina and WeChat login) to native functions linked into the player binary
 * through the "__Internal" import. Each public static method guards its private extern with the
 * same platform check and passes its arguments through unchanged. No state is kept, so the calls
 * need no particular order.
 */
using UnityEngine;
using System.Runtime.InteropServices;
public class ActionScript
{
	#region 外部方法
	/// <summary>
	/// 启动相机
	/// </summary>
	[DllImport ("__Internal")]
	private static extern void _TakePhoto (int index, string callbackname);
	/// <summary>
	/// 启动前置摄像头
	/// </summary>
	[DllImport ("__Internal")]
	private static extern void _TakeHeadPhoto ();
	/// <summary>
	/// 删除激活文件
	/// </summary>
	[DllImport ("__Internal")]
	private static extern void _DeleteFile ();
	/// <summary> 
	/// 开启导航
	/// </summary>
	[DllImport ("__Internal")]
	private static extern void _OpenMap (string shop_name, string shop_address, string shop_distance, string shop_lat, string shop_lng, string school_name, string school_lat, string school_lng);
	/// <summary>
	/// 显示提示
	/// </summary>
	[DllImport ("__Internal")]
	private static extern void _ToastHint (string content);
	/// <summary>
	/// 打电话
	/// </summary>
	[DllImport ("__Internal")]
	private static extern void _call (string number);
	/// <summary>
	/// 调起支付宝
	/// </summary>
	[DllImport ("__Internal")]
	private static extern void _payAlipay (string productName, string productIntro, string price);
	/// <summary>
	/// 调起微信支付
	/// </summary>
	[DllImport ("__Internal")]
	private static extern void _payWechat (string productName, string productIntro, string price);
	/// <summary>
	/// These three login imports take no arguments and return void, so no login result comes back
	/// through these calls.
	/// </summary>
	[DllImport ("__Internal")]
	private static extern void _LoginForQQ ();
	[DllImport ("__Internal")]
	private static extern void _LoginForSina ();
	[DllImport ("__Internal")]
	private static extern void _LoginForWeiXin ();
	#endregion
	/// <summary>
	/// The index and callback name are handed to native code as given; nothing here checks them.
	/// </summary>
	public static void TakePhoto (int index, string callbackname)
	{
		// Only the macOS editor skips the native call, and then the method silently does nothing.
		// Every other platform value, including other editors, reaches the extern.
		if (Application.platform != RuntimePlatform.OSXEditor)
			_TakePhoto (index, callbackname);
	}
	public static void TakeHeadPhoto ()
	{
		if (Application.platform != RuntimePlatform.OSXEditor)
			_TakeHeadPhoto ();
	}
	public static void DeleteFile ()
	{
		if (Application.platform != RuntimePlatform.OSXEditor)
			_DeleteFile ();
	}
	/// <summary>
	/// Coordinates and distance are passed as strings in exactly this parameter order, with no
	/// parsing or validation on the managed side.
	/// </summary>
	public static void OpenMap (string shop_name, string shop_address, string shop_distance, string shop_lat, string shop_lng, string school_name, string school_lat, string school_lng)
	{
		if (Application.platform != RuntimePlatform.OSXEditor)
			_OpenMap (shop_name, shop_address, shop_distance, shop_lat, shop_lng, school_name, school_lat, school_lng);
	}
	public static void ToastHint (string content)
	{
		if (Application.platform != RuntimePlatform.OSXEditor)
			_ToastHint (content);
	}
	public static void call (string number)
	{
		if (Application.platform != RuntimePlatform.OSXEditor)
			_call (number);
	}
	/// <summary>
	/// The price stays a string and is neither formatted nor checked before it is passed on.
	/// </summary>
	public static void payAlipay (string productName, string productIntro, string price)
	{
		if (Application.platform != RuntimePlatform.OSXEditor)
			_payAlipay (productName, productIntro, price);
	}
	public static void payWechat (string productName, string productIntro, string price)
	{
		if (Application.platform != RuntimePlatform.OSXEditor)
			_payWechat (productName, productIntro, price);
	}
	public static void LoginForQQ ()
	{
		if (Application.platform != RuntimePlatform.OSXEditor)
			_LoginForQQ ();
	}
	public static void LoginForSina ()
	{
		if (Application.platform != RuntimePlatform.OSXEditor)
			_LoginForSina ();
	}
	/// <summary>
	/// Uses the same macOS-editor guard as every other wrapper in this class.
	/// </summary>
	public static void LoginForWeiXin ()
	{
		if (Application.platform != RuntimePlatform.OSXEditor)
			_LoginForWeiXin ();
	}
}
