/*
 * Opens a message's detail view from the message list. OnClick requests the detail for the item's
 * Id label. ExecuteAnim fills the detail panel, pushes the current screen and slides the detail
 * over the list. Update pins the list panel's horizontal clip offset to zero every frame.
 */
using UnityEngine;
using System.Collections;

public class MessageListEvent : MonoBehaviour {

	/// <summary>
	/// 消息详情界面
	/// </summary>
	public GameObject messageDetailUI;
	public GameObject bannerUI;

	/// <summary>
	/// 消息列表界面
	/// </summary>
	public GameObject messageListUI;


	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		messageListUI.GetComponent<UIPanel> ().clipOffset = new Vector2 (0, messageListUI.GetComponent<UIPanel> ().clipOffset.y);
	}

	void OnClick(){

		CompontFactory.httpPost.HttpGetInfoDetailByNewId (transform.FindChild ("Id").GetComponent<UILabel> ().text, gameObject);
	}

	public void ExecuteAnim(InfomationDetailModel detailModel){
		if (Config.isClick) {
			messageDetailUI.GetComponent<MessageDetailUI>().SetInformationDetailModel(detailModel);
			Config.uiObjStack.Push (Config.curUIObj);
			RightToLeftDragAnim (messageDetailUI, messageListUI);
			// Zeroes the horizontal clip offset right away as well, keeping the vertical scroll
			// position.
			Vector2 listClip = messageListUI.GetComponent<UIPanel> ().clipOffset;
			messageListUI.GetComponent<UIPanel> ().clipOffset = new Vector2 (0, listClip.y);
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
		// After the slide, both clip offset axes are reset to zero and the list is moved to a
		// fixed position before being hidden, discarding its scroll position.
		messageListUI.GetComponent<UIPanel> ().clipOffset = Vector2.zero;
		toObj.transform.localPosition = new Vector3 (-840, -17.9f, 700);
		toObj.SetActive (false);
	}
}
