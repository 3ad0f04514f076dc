/*
 * Opens an order's detail page from the order list. OnClick requests order info by the item's Id
 * label. EnterOrderInfo fills the detail panel and slides it over the current screen.
 */
using UnityEngine;
using System.Collections;

public class OrderListEvent : MonoBehaviour {

	public GameObject payDetailUI;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnClick(){
		CompontFactory.httpPost.HttpGetOrderInfoByOrderId (transform.FindChild ("Id").GetComponent<UILabel> ().text, gameObject);
	}

	public void EnterOrderInfo(OrderInfo orderInfo){
		// The order info is set before the isClick check, so the panel is updated even when a
		// transition is already running and no slide starts.
		payDetailUI.GetComponent<OrderDetailUI> ().SetOrderInfo (orderInfo);
		if (Config.isClick) {
			Config.uiObjStack.Push (Config.curUIObj);
			// Config.curUIObj is pushed and then slid out, to be hidden when the coroutine ends.
			RightToLeftDragAnim (payDetailUI, Config.curUIObj);
			Config.isClick = false;
		}
	}

	public void RightToLeftDragAnim(GameObject fromObj, GameObject toObj){
		fromObj.transform.localPosition = new Vector3 (840, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z);
		fromObj.SetActive (true);
		toObj.SetActive (true);
		StartCoroutine (RightToLeftDrag(fromObj, toObj));

		CompontFactory.bannerUI.BannerChange ();
	}

	IEnumerator RightToLeftDrag(GameObject fromObj, GameObject toObj){
		TweenPosition.Begin (fromObj, Config.animSpeed, new Vector3 (0, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z));
		TweenPosition.Begin (toObj, Config.animSpeed, new Vector3 (-840, toObj.transform.localPosition.y, toObj.transform.localPosition.z));
		yield return new WaitForSeconds (Config.animSpeed);
		Config.isClick = true;
		toObj.SetActive (false);
	}
}
