/*
 * Fills in the red-packet page. It shows totals from a string dictionary and builds a grid row for
 * each red packet. Both inputs are set with SetHongBaoParams before the page is enabled, because
 * OnEnable builds from them unless the current mode is MessageList. RemoveItem clears the rows.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyHongBaoUI : MonoBehaviour
{
	private Dictionary<string, string> redDic;
	private List<HongBaoModel> hongBaoModelList;
	public GameObject itemChild;
	public GameObject uiGrid;

	void Start ()
	{

	}
	
	void Update ()
	{

	}

	void OnEnable ()
	{
		// Refresh runs unless the current mode is MessageList. After that, the mode becomes
		// MyHongBao.
		if (!Config.curUIMode.Equals (UIMode.MessageList)) {
			Refresh ();
		}
		Config.curUIMode = UIMode.MyHongBao;
		Config.curUIObj = gameObject;
	}
	
	public void SetHongBaoParams (Dictionary<string, string> redDic, List<HongBaoModel> hongBaoModelList)
	{
		this.redDic = redDic;
		this.hongBaoModelList = hongBaoModelList;
	}

	void Refresh ()
	{
		//设置新手红包
		transform.FindChild ("HongbaoShow").FindChild ("TitleBg").FindChild ("Value").GetComponent<UILabel> ().text = redDic ["1"];
		//设置邀请奖励
		transform.FindChild ("HongbaoShow").FindChild ("ShowBg").FindChild ("Item1").FindChild ("Value").GetComponent<UILabel> ().text = "￥" + redDic ["2"];
		//设置已使用红包
		transform.FindChild ("HongbaoShow").FindChild ("ShowBg").FindChild ("Item2").FindChild ("Value").GetComponent<UILabel> ().text = "￥" + redDic ["3"];
		//设置可用红包
		transform.FindChild ("HongbaoShow").FindChild ("ShowBg").FindChild ("Item3").FindChild ("Value").GetComponent<UILabel> ().text =  "￥" + (int.Parse(redDic ["1"]) + int.Parse(redDic ["2"]) - int.Parse(redDic ["3"])).ToString();
		int count = hongBaoModelList.Count;
		for (int i = 0; i < hongBaoModelList.Count; i++) {
			//使用NGUITools所提供的流程专门为UI的预制prefab添加子对像方法 
			GameObject go = NGUITools.AddChild (uiGrid, itemChild);
			//设置标题
			go.transform.FindChild ("Title").GetComponent<UILabel> ().text = hongBaoModelList [i].denomination + "元红包";
			//设置有效时间
			go.transform.FindChild ("Date").GetComponent<UILabel> ().text = "有效期：" + hongBaoModelList [i].start_time + "- " + hongBaoModelList [i].end_time;
			// A red_IsUse of "1" shows the packet as not yet used (未使用). Any other value shows it
			// as used (已使用).
			if(hongBaoModelList[i].red_IsUse.Equals("1")) //可使用的优惠红包
				go.transform.FindChild ("Status").GetComponent<UILabel> ().text = "未使用";
			else
				go.transform.FindChild ("Status").GetComponent<UILabel> ().text = "已使用";
			// With fewer than six rows, dragging is off on each row.
			if(count < 6)
				go.GetComponent<UIDragScrollView> ().enabled = false;
			else
				go.GetComponent<UIDragScrollView> ().enabled = true;
			go.SetActive (true);
		}
		uiGrid.GetComponent<UIGrid> ().repositionNow = true;
	}

	public void RemoveItem ()
	{
		// Unity defers Destroy until the end of the frame, so childCount does not shrink while the
		// loop runs.
		for (int i = 0; i < uiGrid.transform.childCount; i++) {
			GameObject obj = uiGrid.transform.GetChild (i).gameObject;
			Destroy (obj);
			uiGrid.GetComponent<UIGrid> ().Reposition ();
		}
	}
	
}
