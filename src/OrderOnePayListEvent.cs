/*
 * Opens a one-pay order's detail from a list item. OnClick requests the order by its Id and Type
 * labels. EnterOrderInfo picks one of two detail panels by the order's comm_type, fills it and
 * slides it over the current screen.
 */
using UnityEngine;
using System.Collections;

public class OrderOnePayListEvent : MonoBehaviour {

	public GameObject onePayDetailOrderXuni;
	public GameObject onePayDetailOrderShiti;

	/// <summary>
	/// Stored by EnterOrderInfo so InitProductDetailPage can route to the same panel later; it
	/// stays null until the first EnterOrderInfo call.
	/// </summary>
	private OnePayOrderInfoModel onePayOrderInfoModel;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnClick(){

		CompontFactory.httpPost.HttpFindOrderInfoByOrderId (transform.FindChild ("Id").GetComponent<UILabel> ().text, 
		                                                    transform.FindChild ("Type").GetComponent<UILabel>().text, gameObject);
	}

	public void EnterOrderInfo(OnePayOrderInfoModel onePayOrderInfoModel){
		this.onePayOrderInfoModel = onePayOrderInfoModel;

		// comm_type "2" selects the Xuni panel; any other value selects the Shiti panel.
		if (onePayOrderInfoModel.comm_type.Equals ("2")) {
			onePayDetailOrderXuni.GetComponent<OnePayOrderDetailXuni> ().SetOnePayOrderInfoModel (onePayOrderInfoModel);
			
			// The panel is filled even while a transition is running; only the push and slide wait
			// for Config.isClick.
			if (Config.isClick) {
				Config.uiObjStack.Push (Config.curUIObj);
				RightToLeftDragAnim (onePayDetailOrderXuni, Config.curUIObj);
				Config.isClick = false;
			}
		} else {
			onePayDetailOrderShiti.GetComponent<OnePayOrderDetailShiti> ().SetOnePayOrderInfoModel (onePayOrderInfoModel);
			
			if (Config.isClick) {
				Config.uiObjStack.Push (Config.curUIObj);
				RightToLeftDragAnim (onePayDetailOrderShiti, Config.curUIObj);
				Config.isClick = false;
			}
		}
	}

	/// <summary>
	/// Must follow EnterOrderInfo, since it reads the stored model's comm_type.
	/// </summary>
	public void InitProductDetailPage(){
		if (onePayOrderInfoModel.comm_type.Equals ("2")) {
			onePayDetailOrderXuni.GetComponent<OnePayOrderDetailXuni> ().InitProductDetailPage ();
		} else {
			onePayDetailOrderShiti.GetComponent<OnePayOrderDetailShiti> ().InitProductDetailPage ();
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
