/*
 * Opens a product's detail page from the product list. OnClick requests shop info with the list's
 * Address label and the item's ProductId label. ExecuteAnim fills the detail panel, pushes the
 * current screen and slides the detail over the list. Update keeps the list's horizontal clip
 * offset at zero every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ProductListEvent : MonoBehaviour {


	public GameObject productListUI;

	public GameObject productDetailUI;
	/// <summary>
	/// 判断拖拽
	/// </summary>
	public GameObject listScrollView;

	public GameObject bannerUI;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		listScrollView.GetComponent<UIPanel> ().clipOffset = new Vector2 (0, listScrollView.GetComponent<UIPanel> ().clipOffset.y);
	}

	void OnClick(){
		// The first argument is the text of ProductList/Address under productListUI, not anything
		// on this item.
		CompontFactory.httpPost.HttpSearchShopInfoByShopId (productListUI.transform.FindChild ("ProductList").FindChild ("Address").GetComponent<UILabel> ().text, 
		                                                    transform.FindChild ("ProductId").GetComponent<UILabel> ().text, gameObject);
	}

	public void ExecuteAnim(ProductInfo productInfo){
		if (Config.isClick) {
			productDetailUI.GetComponent<ProductDetailUI> ().SetParams (productInfo);
			Config.uiObjStack.Push (Config.curUIObj);
			RightToLeftDragAnim (productDetailUI, productListUI);

			// Zeroes the horizontal offset immediately rather than at the next Update, keeping the
			// vertical position.
			Vector2 listClip = listScrollView.GetComponent<UIPanel> ().clipOffset;
			listScrollView.GetComponent<UIPanel> ().clipOffset = new Vector2 (0, listClip.y);
			Config.isClick = false;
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

		// The banner is taken from the bannerUI field rather than CompontFactory.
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
