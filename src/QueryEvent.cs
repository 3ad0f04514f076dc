/*
 * Handles a tap on a category query entry on the home page. OnClick requests a category search for
 * the first child's label text. ExecuteAnim takes the returned page counts and products and
 * empties the product grid. It builds one item per product with badges and a cover loaded
 * asynchronously. It then pushes the current screen onto Config.uiObjStack and slides the product
 * list in. The slide coroutine also moves the home page's query list and re-enables clicks after
 * Config.animSpeed seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class QueryEvent : MonoBehaviour {

	public GameObject productListUI;


	public GameObject productGrid;
	public GameObject productItem;

	public GameObject featureItem;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnClick(){
		CompontFactory.httpPost.HttpSearchProductByCategoryId (transform.GetChild (0).GetComponent<UILabel> ().text, "0", "1", gameObject);
	}

	/// <summary>
	/// Unlike GuanlianListEvent, this pushes the current screen onto the stack. Both clear the grid
	/// before filling it.
	/// </summary>
	public void ExecuteAnim(int pagecount, int totalpages, List<ProductInfoListModel> productInfoList){
		if (Config.isClick) {
			RemoveItem();
			ShowProductList (productInfoList);
			Config.uiObjStack.Push (Config.curUIObj);
			RightToLeftDragAnim (productListUI, Config.curUIObj);
			productListUI.GetComponent<ProductListUI> ().SetParams (pagecount, totalpages, 0, transform.GetChild (0).GetComponent<UILabel> ().text);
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
		// There is no null check here, so the covered screen must carry a HomePageUI component or
		// this line throws.
		TweenPosition.Begin (toObj.GetComponent<HomePageUI> ().queryList, Config.animSpeed, new Vector3 (-840, toObj.GetComponent<HomePageUI> ().queryList.transform.localPosition.y, toObj.GetComponent<HomePageUI> ().queryList.transform.localPosition.z));
		yield return new WaitForSeconds (Config.animSpeed);
		Config.isClick = true;
		toObj.SetActive (false);
	}

	/// <summary>
	/// 添加新产品
	/// </summary>
	/// <param name="productInfoList"></param>
	public void ShowProductList(List<ProductInfoListModel> productInfoList) {
		// ShowProductList only appends to the grid; ExecuteAnim clears it first through
		// RemoveItem.
		int count = productInfoList.Count;
		foreach (ProductInfoListModel item in productInfoList) {
			GameObject productItemObj = NGUITools.AddChild (productGrid, productItem);

			productItemObj.transform.FindChild ("ProductId").GetComponent<UILabel> ().text = item.shops_id;
			productItemObj.transform.FindChild ("ProductName").GetComponent<UILabel> ().text = item.shops_title;
			productItemObj.transform.FindChild ("ProductDetail").GetComponent<UILabel> ().text = item.shops_desc;
			productItemObj.transform.FindChild ("RateCount").GetComponent<UILabel> ().text = item.count_comment + "人评价";
			productItemObj.transform.FindChild ("Distance").GetComponent<UILabel> ().text = "[878787]相距[FF5D5D]" + item.distance + "[-]米";
			productItemObj.transform.FindChild ("RateSprit").GetComponent<UISprite> ().spriteName = "ic_star" + item.mark;
			StartCoroutine (LoadImage (item.shops_cover_img, productItemObj.transform.FindChild ("Image").GetComponent<UITexture> ()));
			GameObject feature = productItemObj.transform.FindChild ("Feature").gameObject;
			int countBadge = 0;
			foreach (BadgeModel badge in item.badgeModelList) {
				GameObject featureItemGo = NGUITools.AddChild (feature, featureItem);
				// An empty color keeps the prefab color. Otherwise '#' is removed and the pairs at
				// offsets 0, 2 and 4 go through Config.GetHexadecimalValue and are divided by 255
				// for red, green and blue.
				if (!string.Empty.Equals (badge.badge_color)) {
					badge.badge_color = badge.badge_color.Replace ("#", string.Empty);
					featureItemGo.GetComponent<UISprite> ().color = new Color (Config.GetHexadecimalValue (badge.badge_color.Substring (0, 2)) / 255f,
					                                                           Config.GetHexadecimalValue (badge.badge_color.Substring (2, 2)) / 255f, Config.GetHexadecimalValue (badge.badge_color.Substring (4, 2)) / 255f);
				}
				featureItemGo.transform.GetChild(0).GetComponent<UILabel> ().text = badge.badge_name;
				// Badges are spaced 40 units apart on x, so the third badge lands at 80.
				featureItemGo.transform.localPosition = new Vector3 (countBadge * 40, 0, 0);
				featureItemGo.SetActive (true);
				countBadge++;
			}
			
			// Three or fewer results turn dragging off on every item, since count is the whole
			// list size.
			if (count <= 3) {
				productItemObj.GetComponent<UIDragScrollView> ().enabled = false;
			}
			productItemObj.SetActive (true);
		}
		// The grid repositions its new children on its next update.
		productGrid.GetComponent<UIGrid> ().repositionNow = true;
	}

	void RemoveItem(){
		// Destroy is deferred to the end of the frame, so childCount stays fixed during the loop
		// and every original child is reached.
		for (int i = 0; i < productGrid.transform.childCount; i++) {
			GameObject go = productGrid.transform.GetChild(i).gameObject;

			Destroy(go);

			productGrid.GetComponent<UIGrid>().Reposition();
		}
	}

	/// <summary>
	/// Assigns the downloaded texture once the request completes.
	/// </summary>
	IEnumerator LoadImage(string url, UITexture texture){
		WWW www = new WWW (url);
		yield return www;
		if (www.isDone) {
			texture.mainTexture = www.texture;
		}
	}
}
