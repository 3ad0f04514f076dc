/*
 * Handles a tap on a category item. OnClick requests a category search for the first child's label
 * text and passes this object along. ExecuteAnim takes the page counts and products that come
 * back. It clears the product grid and builds one item per product, each with badges and a cover
 * image loaded asynchronously. It then slides the product list panel over Config.curUIObj, and
 * Config.isClick blocks another transition until the slide ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GuanlianListEvent : MonoBehaviour {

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
	/// Unlike the other list events, this one pushes nothing onto Config.uiObjStack. Old grid items
	/// are cleared before the new ones are added.
	/// </summary>
	public void ExecuteAnim(int pagecount, int totalpages, List<ProductInfoListModel> productInfoList){
		if (Config.isClick) {
			// Destroy takes effect at the end of the frame, so childCount does not shrink while
			// this loop runs and every old item is reached.
			for (int i = 0; i < productGrid.transform.childCount; i++) {
				Destroy (productGrid.transform.GetChild (i).gameObject);
			}
			ShowProductList (productInfoList);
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
		yield return new WaitForSeconds (Config.animSpeed);
		Config.isClick = true;
		toObj.SetActive (false);
	}

	public void ShowProductList(List<ProductInfoListModel> productInfoList) {
		int count = productInfoList.Count;
		foreach (ProductInfoListModel item in productInfoList) {
			GameObject productItemObj = NGUITools.AddChild (productGrid, productItem);
			productItemObj.transform.FindChild ("ProductId").GetComponent<UILabel> ().text = item.shops_id;
			productItemObj.transform.FindChild ("ProductName").GetComponent<UILabel> ().text = item.shops_title;
			productItemObj.transform.FindChild ("ProductDetail").GetComponent<UILabel> ().text = item.shops_desc;
			productItemObj.transform.FindChild ("RateCount").GetComponent<UILabel> ().text = item.count_comment + "人评价";
			// NGUI color tags give the prefix and the distance different colors; [-] closes the
			// second tag.
			productItemObj.transform.FindChild ("Distance").GetComponent<UILabel> ().text = "[878787]相距[FF5D5D]" + item.distance + "[-]米";
			// The mark value picks the star sprite, e.g. mark 4 selects "ic_star4".
			productItemObj.transform.FindChild ("RateSprit").GetComponent<UISprite> ().spriteName = "ic_star" + item.mark;
			StartCoroutine (LoadImage (item.shops_cover_img, productItemObj.transform.FindChild ("Image").GetComponent<UITexture> ()));
			GameObject feature = productItemObj.transform.FindChild ("Feature").gameObject;
			int countBadge = 0;
			foreach (BadgeModel badge in item.badgeModelList) {
				GameObject featureItemGo = NGUITools.AddChild (feature, featureItem);
				// An empty color leaves the sprite's prefab color. Otherwise '#' is stripped and
				// characters 0-1, 2-3 and 4-5 go through Config.GetHexadecimalValue and are
				// divided by 255 as red, green and blue, so at least six characters must remain.
				if (!string.Empty.Equals (badge.badge_color)) {
					badge.badge_color = badge.badge_color.Replace ("#", string.Empty);
					featureItemGo.GetComponent<UISprite> ().color = new Color (Config.GetHexadecimalValue (badge.badge_color.Substring (0, 2)) / 255f,
						Config.GetHexadecimalValue (badge.badge_color.Substring (2, 2)) / 255f, Config.GetHexadecimalValue (badge.badge_color.Substring (4, 2)) / 255f);
				}
				featureItemGo.transform.GetChild(0).GetComponent<UILabel> ().text = badge.badge_name;
				// Badges sit in one row 40 units apart: the first at x = 0, the third at x = 80.
				featureItemGo.transform.localPosition = new Vector3 (countBadge * 40, 0, 0);
				featureItemGo.SetActive (true);
				countBadge++;
			}

			// count is the full result size, so with three or fewer products dragging is disabled
			// on every item, and with four or more on none.
			if (count <= 3) {
				productItemObj.GetComponent<UIDragScrollView> ().enabled = false;
			}
			productItemObj.SetActive (true);
		}
		productGrid.GetComponent<UIGrid> ().repositionNow = true;
	}

	/// <summary>
	/// Waits for the download, puts the result on the item's texture, then disposes the request.
	/// </summary>
	IEnumerator LoadImage(string url, UITexture texture){
		WWW www = new WWW (url);
		yield return www;
		if (www.isDone) {
			texture.mainTexture = www.texture;
		}
		www.Dispose();
	}
}
