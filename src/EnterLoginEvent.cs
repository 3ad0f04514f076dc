/*
 * Slides the login panel in from the right over the screen passed to EnterLoginUI, using NGUI
 * TweenPosition. The call does nothing while Config.curUIMode is already Login or while
 * Config.isClick is false. Otherwise it pushes the covered screen onto Config.uiObjStack, clears
 * isClick and starts the slide. The coroutine sets isClick back only after Config.animSpeed
 * seconds, when it also hides the covered screen.
 */
using UnityEngine;
using System.Collections;

public class EnterLoginEvent : MonoBehaviour {

	public GameObject loginUI;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void EnterLoginUI(GameObject gameObject) {
		if (Config.curUIMode != UIMode.Login && Config.isClick) {
			Config.uiObjStack.Push(gameObject);
			RightToLeftDragAnim(loginUI, gameObject);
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

		// When the covered screen has a HomePageUI, its query list is also slid to x = -840, in
		// step with the page.
		if (toObj.GetComponent<HomePageUI> () != null) {
			TweenPosition.Begin (toObj.GetComponent<HomePageUI> ().queryList, Config.animSpeed, new Vector3 (-840, toObj.GetComponent<HomePageUI> ().queryList.transform.localPosition.y, toObj.GetComponent<HomePageUI> ().queryList.transform.localPosition.z));
		}

		yield return new WaitForSeconds (Config.animSpeed);
		Config.isClick = true;
		toObj.SetActive (false);
	}
}
