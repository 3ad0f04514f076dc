/*
 * Opens a product's detail page from a list shown on the payment-success screen. OnClick removes
 * any earlier detail clones, then requests the shop info using the school name from the
 * PaySuccessUI payment model. ExecuteAnim fills the detail panel and slides it over the list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InterestProductListEvent : MonoBehaviour {

	public GameObject productListUI;

	public GameObject productDetailUI;
	public GameObject bannerUI;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnClick(){
		JudgeDetailIsExist ();
		PayModel payModel = productListUI.GetComponent<PaySuccessUI> ().GetPayModel ();
		CompontFactory.httpPost.HttpSearchShopInfoByShopId (payModel.school_name, transform.FindChild ("ProductId").GetComponent<UILabel> ().text, gameObject);
	}

	public void ExecuteAnim(ProductInfo productInfo){
		if (Config.isClick) {
			productDetailUI.GetComponent<ProductDetailUI> ().SetParams (productInfo);
			// Config.uiObjStack must not be empty here, since Peek throws on an empty stack. If
			// the top entry is a detail panel it is popped first, so opening detail from detail
			// does not stack two detail entries.
			GameObject go = (GameObject)Config.uiObjStack.Peek ();
			if (go.name.Contains ("ProductDetailPanel")) {
				Config.uiObjStack.Pop ();
			}
			Config.uiObjStack.Push (Config.curUIObj);
			RightToLeftDragAnim (productDetailUI, productListUI);
			Config.isClick = false;
		}
	}

	void JudgeDetailIsExist(){
		for (int i = 0; i < productDetailUI.transform.childCount; i++) {
			// Only children named exactly "ProductDetail(Clone)", that is instantiated copies, are
			// destroyed; other children of the panel stay.
			if (productDetailUI.transform.GetChild (i).gameObject.name.Equals ("ProductDetail(Clone)")) {
				Destroy (productDetailUI.transform.GetChild (i).gameObject);
			}
		}
	}

	public void InitProductDetailPage(){
		productDetailUI.GetComponent<ProductDetailUI> ().InitPage ();
	}
	
	public void RightToLeftDragAnim(GameObject fromObj, GameObject toObj){
		fromObj.transform.localPosition = new Vector3 (840, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z);
		fromObj.SetActive (true);
		toObj.SetActive (true);
		StartCoroutine (RightToLeftDrag(fromObj, toObj));
		
		// Unlike most handlers, the banner comes from the bannerUI field, not CompontFactory.
		bannerUI.GetComponent<BannerUI> ().BannerChange ();
	}
	
	IEnumerator RightToLeftDrag(GameObject fromObj, GameObject toObj){
		TweenPosition.Begin (fromObj, Config.animSpeed, new Vector3 (0, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z));
		TweenPosition.Begin (toObj, Config.animSpeed, new Vector3 (-840, toObj.transform.localPosition.y, toObj.transform.localPosition.z));
		yield return new WaitForSeconds (Config.animSpeed);
		Config.isClick = true;
		toObj.SetActive (false);
	}
}
