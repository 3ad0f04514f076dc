/*
 * Shows an order awaiting payment and starts payment through methods on the current Android
 * activity: Alipay or WeChat, depending on which toggle is on. When the amount to pay is zero, the
 * native call is skipped and the success handler runs directly with a locally generated trade
 * number. The success handlers write the result onto the shared payModel and post it to a save
 * request chosen by pay_type, passing this gameObject along. SetOrderSuccessModel, SetProductList
 * and EnterOnePayOrder then fill the next panel and slide it in. Config.isClick is the shared
 * gate: a slide clears it, and it is set again once the slide finishes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PayOrderUI : MonoBehaviour
{
	public GameObject bannerUI;

	public GameObject paySuccessPanel;

	public GameObject ZhiFuBaoBtn;

	public GameObject WeixinBtn;

	public GameObject onePayOrder;

	/// <summary>
	/// Set through SetPayModel. It must be non-null before the object is enabled, because OnEnable
	/// calls Refresh, which reads it right away.
	/// </summary>
	private PayModel payModel;

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnEnable()
	{
		// Registers this panel as the current one in the shared Config, so later slides treat it
		// as the panel that moves out.
		Config.curUIMode = UIMode.PayOrder;
		Config.curUIObj = gameObject;
		Refresh();
	}

	private void OnClick(GameObject button)
	{
		switch (button.name)
		{
		case "PayBtn":
		{
			// The dialog is shown on every press and hidden after 5 seconds by dialogFalse,
			// whatever the payment outcome; the Invoke string must match that method name exactly.
			CompontFactory.httpPost.dailogUI.SetActive(true);
			Invoke("dialogFalse", 5f);
			// The Alipay toggle is checked first; if neither toggle is on, only the dialog
			// appears.
			if (ZhiFuBaoBtn.GetComponent<UIToggle>().value)
			{
				// actual_pay must parse as a whole number: "12" goes to the native call, "0" takes
				// the local success path, and text such as "0.5" makes int.Parse throw
				// FormatException.
				if (int.Parse(payModel.actual_pay) > 0)
				{
					AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
					AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
					// Runs only on an Android player; shops_title is passed for both of the first
					// two arguments, followed by the amount string.
					currentActivity.Call("payAlipay", payModel.shops_title, payModel.shops_title, payModel.actual_pay);
				}
				else
				{
					// No native payment happens here; the trade number is the hash of the current
					// time's text.
					PaySuccessAlipay(GetMD5Hash(DateTime.Now.ToString()));
				}
			}
			else if (WeixinBtn.GetComponent<UIToggle>().value)
			{
				if (int.Parse(payModel.actual_pay) > 0)
				{
					AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
					AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
					currentActivity.Call("payWechat", payModel.shops_title, payModel.shops_title, payModel.actual_pay);
				}
				else
				{
					PaySuccessWechat(GetMD5Hash(DateTime.Now.ToString()));
				}
			}
			break;
		}
		}
	}

	/// <summary>
	/// Hashes the input's bytes in the default encoding, then copies each hash byte into a char, so
	/// the result is a string of hash.Length characters with code points 0–255 rather than hex
	/// digits.
	/// </summary>
	private string GetMD5Hash(string input)
	{
		var md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
		byte[] hash = md5.ComputeHash(System.Text.Encoding.Default.GetBytes(input), 0, input.Length);
		char[] chars = new char[hash.Length];
		Array.Copy(hash, chars, hash.Length);
		return new string(chars);
	}

	private void dialogFalse()
	{
		CompontFactory.httpPost.dailogUI.SetActive(false);
	}

	private void Refresh()
	{
		// Labels are found by fixed child names; renaming a child in the scene makes FindChild
		// return null and this line throw.
		transform.FindChild("OrderNameBg").FindChild("OrderName").GetComponent<UILabel>()
			.text = payModel.shops_title;
		transform.FindChild("OrderValueBg").FindChild("Value").GetComponent<UILabel>()
			.text = payModel.count_price + "元";
		// pay_type "1" shows the labelled amount row, the actual pay row and the OrderAdd3 derate
		// row; any other value shows the points row and hides OrderAdd3.
		if (payModel.pay_type.Equals("1"))
		{
			transform.FindChild("OrderAdd1").FindChild("ValueTitle").GetComponent<UILabel>()
				.text = "红包金额：";
			transform.FindChild("OrderAdd1").FindChild("Value").GetComponent<UILabel>()
				.text = payModel.denomination + "元";
			transform.FindChild("OrderAdd2").FindChild("Value").GetComponent<UILabel>()
				.text = payModel.actual_pay + "元";
			transform.FindChild("OrderAdd3").FindChild("Value").GetComponent<UILabel>()
				.text = payModel.derate + "元";
			transform.FindChild("OrderAdd3").gameObject.SetActive(true);
		}
		else
		{
			transform.FindChild("OrderAdd1").FindChild("ValueTitle").GetComponent<UILabel>()
				.text = "消耗积分：";
			transform.FindChild("OrderAdd1").FindChild("Value").GetComponent<UILabel>()
				.text = payModel.integral;
			transform.FindChild("OrderAdd2").FindChild("Value").GetComponent<UILabel>()
				.text = payModel.actual_pay + "元";
			transform.FindChild("OrderAdd3").gameObject.SetActive(false);
		}
	}

	public void SetPayModel(PayModel payModel)
	{
		this.payModel = payModel;
	}

	/// <summary>
	/// Writes onto the same PayModel instance given to SetPayModel, so anyone holding that
	/// reference sees the new values.
	/// </summary>
	public void PaySuccessAlipay(string out_trade_no)
	{
		payModel.out_trade_no = out_trade_no;
		payModel.transaction_type = "alipay";
		// pay_type "1" saves through HttpSaveSuccessOrderInfo; any other value uses
		// HttpSaveSuccessHappyOrderInfo, matching the split in Refresh.
		if (payModel.pay_type.Equals("1"))
		{
			CompontFactory.httpPost.HttpSaveSuccessOrderInfo(payModel.user_id, payModel.trade_num, payModel.buyer_email, payModel.trade_no, payModel.re_id, payModel.transaction_type, payModel.out_trade_no, gameObject);
		}
		else
		{
			CompontFactory.httpPost.HttpSaveSuccessHappyOrderInfo(payModel.user_id, payModel.trade_num, payModel.buyer_email, payModel.trade_no, payModel.re_id, payModel.transaction_type, payModel.out_trade_no, gameObject);
		}
	}

	public void PaySuccessWechat(string out_trade_no)
	{
		payModel.out_trade_no = out_trade_no;
		payModel.transaction_type = "wechat";
		if (payModel.pay_type.Equals("1"))
		{
			CompontFactory.httpPost.HttpSaveSuccessOrderInfo(payModel.user_id, payModel.trade_num, payModel.buyer_email, payModel.trade_no, payModel.re_id, payModel.transaction_type, payModel.out_trade_no, gameObject);
		}
		else
		{
			CompontFactory.httpPost.HttpSaveSuccessHappyOrderInfo(payModel.user_id, payModel.trade_num, payModel.buyer_email, payModel.trade_no, payModel.re_id, payModel.transaction_type, payModel.out_trade_no, gameObject);
		}
	}

	public void SaveOnePayOrder()
	{
		CompontFactory.httpPost.HttpFindHappyOrderInfoByUserId(Config.curUserInfo.user_id, string.Empty, gameObject);
	}

	/// <summary>
	/// The list is handed over even when the gate is closed, but the slide only starts when
	/// Config.isClick is true.
	/// </summary>
	public void EnterOnePayOrder(List<OnePayOrderListModel> onePayOrderListModelList)
	{
		onePayOrder.GetComponent<MyOnePayOrderUI>().SetOnePayListModelList(onePayOrderListModelList);
		if (Config.isClick)
		{
			RightToLeftDragAnim(onePayOrder, Config.curUIObj);
			Config.isClick = false;
		}
	}

	public void SetOrderSuccessModel(OrderSuccessModel orderSuccessModel)
	{
		// Hands payModel and the result to the success panel before the shops query, because that
		// panel's OnEnable Refresh reads both once SetProductList slides it in.
		CompontFactory.httpPost.HttpPaySuccessSms(payModel.user_id, payModel.shop_id, Config.curUserInfo.telephone, orderSuccessModel.trade_num);
		paySuccessPanel.GetComponent<PaySuccessUI>().SetOrderSuccessInfo(payModel, orderSuccessModel);
		CompontFactory.httpPost.HttpFindInterestShopsInfo(payModel.school_name, gameObject);
	}

	public void SetProductList(List<ProductInfoListModel> productInfoList)
	{
		paySuccessPanel.GetComponent<PaySuccessUI>().SetProductList(productInfoList);
		if (Config.isClick)
		{
			RightToLeftDragAnim(paySuccessPanel, Config.curUIObj);
			Config.isClick = false;
		}
	}

	public void RightToLeftDragAnim(GameObject fromObj, GameObject toObj)
	{
		// Places the incoming panel at x = 840, off to the right, before activating it; the tween
		// then moves it to 0 while the current panel moves to -840.
		fromObj.transform.localPosition = new Vector3(840f, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z);
		fromObj.SetActive(true);
		toObj.SetActive(true);
		StartCoroutine(RightToLeftDrag(fromObj, toObj));
		bannerUI.GetComponent<BannerUI>().BannerChange();
	}

	private IEnumerator RightToLeftDrag(GameObject fromObj, GameObject toObj)
	{
		TweenPosition.Begin(fromObj, Config.animSpeed, new Vector3(0f, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z));
		TweenPosition.Begin(toObj, Config.animSpeed, new Vector3(-840f, toObj.transform.localPosition.y, toObj.transform.localPosition.z));
		// Until animSpeed seconds pass, Config.isClick stays false, so further taps cannot start
		// another slide; then the outgoing panel is deactivated.
		yield return new WaitForSeconds(Config.animSpeed);
		Config.isClick = true;
		toObj.SetActive(false);
	}
}
