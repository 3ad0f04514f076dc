/*
 * Shows the user's current points and cash value, with one expandable table row for each points
 * rule. SetMyIntegralModel must run before the page is enabled, because OnEnable builds the rows
 * from that model unless the current mode is MessageList. RemoveItem destroys the rows.
 */
using UnityEngine;

public class MyIntegralUI : MonoBehaviour
{
	private MyIntegralModel myIntegralModel;
	public GameObject uiTable;
	public GameObject item;
	
	void Start ()
	{

	}
	
	void Update ()
	{

	}

	void OnEnable ()
	{
		// Refresh runs unless the current mode is MessageList. After that, the mode becomes
		// MyIntegral.
		if (!Config.curUIMode.Equals (UIMode.MessageList)) {
			Refresh ();
		}
		Config.curUIMode = UIMode.MyIntegral;
		Config.curUIObj = gameObject;
	}
	
	public void SetMyIntegralModel (MyIntegralModel myIntegralModel)
	{
		this.myIntegralModel = myIntegralModel;
	}

	void Refresh ()
	{
		transform.FindChild ("TopBg").FindChild ("CurIntegral").GetComponent<UILabel> ().text = myIntegralModel.integral;
		transform.FindChild ("TopBg").FindChild ("Price").GetComponent<UILabel> ().text = "￥" + myIntegralModel.cash;
		//检测数据个数是否大于7项，大于则滑动组件可用
		bool ruleNum = myIntegralModel.ruleModelList.Count > 7 ? true : false;
		for (int i = 0; i < myIntegralModel.ruleModelList.Count; i++) {
			GameObject go = NGUITools.AddChild (uiTable, item);
			go.transform.FindChild ("Title").GetComponent<UILabel> ().text = myIntegralModel.ruleModelList [i].rule_title;
			go.transform.FindChild ("Tween").FindChild ("Bg").FindChild ("Label").GetComponent<UILabel> ().text = myIntegralModel.ruleModelList [i].rule_content;
			if(ruleNum) {
				// The drag components are found by child position: the row's first child, and the
				// first child of its second child. Reordering the prefab's children changes which
				// objects get switched.
				go.transform.GetChild(0).GetComponent<UIDragScrollView> ().enabled = true;
				go.transform.GetChild(1).GetChild(0).GetComponent<UIDragScrollView> ().enabled = true;
			} else {
				go.transform.GetChild(0).GetComponent<UIDragScrollView> ().enabled = false;
				go.transform.GetChild(1).GetChild(0).GetComponent<UIDragScrollView> ().enabled = false;
			}
			go.SetActive (true);
		}
		//画面适应
		uiTable.GetComponent<UITable>().repositionNow = true;
		
	}
	
	public void RemoveItem ()
	{
		// Destroy is deferred, so the child count stays the same while the loop runs.
		for (int i = 0; i < uiTable.transform.childCount; i++) {
			GameObject obj = uiTable.transform.GetChild (i).gameObject;
			Destroy (obj);
		}
	}
}
