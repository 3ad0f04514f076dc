/*
 * Shows a paged, scrollable list of products for one school and category. Start requests the
 * categories, SetCategoryModelList fills the popup, and SetParams stores the page state.
 * ExecuteAnim receives each page of results, appends items to productGrid and records the new page
 * numbers. onStoppedMoving runs while the list is enabled: at the bottom of the loaded pages it
 * requests the next page, or on the last page shows an end-of-list notice. OnChangeCategory clears
 * the items and requests page 1 of the chosen category. isLoading blocks overlapping requests
 * until a response or a timer clears it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ProductListUI : MonoBehaviour {

	/// <summary>
	/// True from a category change until its results reach ExecuteAnim.
	/// </summary>
	public bool isCategotyEvent = false;
	private int pagecount;
	private int totalpages;
	private int category_id = 0;
	private string school_name;
	private List<CategoryModel> categoryModelList;
	private bool isLoading = false;
	/// <summary>
	/// Height of the latest page's items, 280 each; used for the last-page bottom check.
	/// </summary>
	private float totalLength = 0.0f;
	private bool isFirst = true;
	
	public GameObject productItem;
	public GameObject featureItem;
	public GameObject address;
	public GameObject productGrid;
	public GameObject loading;

	/// <summary>
	/// Asks for the category list, with this object as the receiver of the result.
	/// </summary>
	void Start () {
		CompontFactory.httpPost.HttpGetCategory (this.gameObject);
	}

	void Update () {

	}

	void OnEnable() {
		isFirst = true;
		Config.curUIMode = UIMode.ProductList;
		Config.curUIObj = this.gameObject;
		// The handler is added every time the list is enabled and removed when it is disabled.
		transform.FindChild ("ListScrollView").GetComponent<UIScrollView> ().onStoppedMoving += onStoppedMoving;
	}

	void OnDisable() {
		transform.FindChild ("ListScrollView").GetComponent<UIScrollView> ().onStoppedMoving -= onStoppedMoving;
		HideLoading ();
	}

	public void SetParams(int pagecount, int totalpages, int category_id, string school_name) {
		this.pagecount = pagecount;
		this.totalpages = totalpages;
		this.school_name = school_name;
		this.category_id = category_id;
		this.address.GetComponent<UILabel> ().text = school_name;
	}
	
	public void SetCategoryModelList(List<CategoryModel> categoryList) {
		this.categoryModelList = categoryList;
		UIPopupList enlarge = transform.FindChild ("ProductList").FindChild ("PopupList").FindChild("CategoryBtn").GetComponent<UIPopupList> ();
		foreach(CategoryModel categoryModel in categoryList) {
			enlarge.AddItem(categoryModel.cp_category);
		}
	}

	/// <summary>
	/// clipOffset.y grows more negative as the list scrolls down. With more pages left, the rounded
	/// offset must equal (pagecount − 1) × −1400 − 463 exactly: −463 for page 1, −1863 for page 2.
	/// On the last page the target also subtracts totalLength; for page 2 with 3 items that is
	/// −1303.
	/// </summary>
	public void onStoppedMoving() {
		float offsetY = transform.FindChild ("ListScrollView").GetComponent<UIPanel> ().clipOffset.y;

		if (totalpages > pagecount) {
			if (offsetY < -5.0f) {
				if (System.Math.Round (offsetY) == ((pagecount - 1) * -1400) + -463.0f && !isLoading) {
					// If no response arrives within 5 seconds, the loading bar is hidden and
					// isLoading is cleared, so scrolling can trigger a retry. pagecount moves on
					// only with the response (ExecuteAnim), so the retry asks for the same page.
					Invoke ("TimerTaskHideLoading", 5.0f);
					isLoading = true;
					loading.transform.FindChild ("Label").GetComponent<UILabel> ().text = "下一页加载中...";
					loading.gameObject.SetActive (true);
					CompontFactory.httpPost.HttpSearchProductByCategoryId (school_name.ToString(), category_id.ToString(), (pagecount + 1).ToString(), this.gameObject);
				}
			}
		} else {
			if(totalpages == pagecount) {
				if(offsetY < -5.0f) {
					if (System.Math.Round (offsetY) == ((pagecount - 2) * -1400) - totalLength + -463.0f && !isLoading) {
						HideLoading();
					}
				}
			}
		}

		// Pulled past the top, the scroll view snaps back to its rest position with a zero clip
		// offset.
		if (offsetY > 0.0f) {
			transform.FindChild ("ListScrollView").transform.localPosition = new Vector3(0.0f, -140.6f, 0.0f);
			transform.FindChild ("ListScrollView").GetComponent<UIPanel>().clipOffset = Vector2.zero;
		}
	}

	public void OnChangeCategory() {
		isCategotyEvent = true;
		RemoveProductListItem ();
		// Looks up the selected name's id, stores it in category_id and requests page 1 for the
		// school shown in the address label.
		CompontFactory.httpPost.HttpSearchProductByCategoryId (address.GetComponent<UILabel> ().text, (category_id = int.Parse (GetCategoryIdByCategoryName(transform.FindChild ("ProductList").FindChild ("PopupList").FindChild("CategoryBtn").GetComponent<UIPopupList> ().value))).ToString (), "1", this.gameObject);

		transform.FindChild ("ListScrollView").transform.localPosition = new Vector3(0.0f, -140.6f, 0.0f);
		transform.FindChild ("ListScrollView").GetComponent<UIPanel>().clipOffset = Vector2.zero;
	}

	/// <summary>
	/// Returns "0" when no list is set or no category name matches.
	/// </summary>
	private string GetCategoryIdByCategoryName(string name) {
		if (categoryModelList != null) {
			foreach (CategoryModel categoryModel in categoryModelList) {
				if (categoryModel.cp_category.Equals (name)) {
					return categoryModel.cp_category_id;
				}
			}
		}
		return "0";
	}
	
	/// <summary>
	/// Adopts the response's page numbers before building items, so the next scroll check targets
	/// the new bottom.
	/// </summary>
	public void ExecuteAnim(int pagecount, int totalpages, List<ProductInfoListModel> productInfoList) {		
		isCategotyEvent = false;
		this.pagecount = pagecount;
		this.totalpages = totalpages;

		int count = productInfoList.Count;
		totalLength = 280 * count;

		foreach(ProductInfoListModel productInfo in productInfoList) {
			GameObject productItemObj = NGUITools.AddChild(productGrid, productItem);
			productItemObj.transform.FindChild("ProductId").GetComponent<UILabel>().text = productInfo.shops_id;
			productItemObj.transform.FindChild("ProductName").GetComponent<UILabel>().text = productInfo.shops_title;
			productItemObj.transform.FindChild("ProductDetail").GetComponent<UILabel>().text = productInfo.shops_desc;
			productItemObj.transform.FindChild("RateCount").GetComponent<UILabel>().text = productInfo.count_comment + "人评价";
			productItemObj.transform.FindChild("Distance").GetComponent<UILabel>().text = "[878787]" + "相距[FF5D5D]" + productInfo.distance + "[-]米";
			productItemObj.transform.FindChild("RateSprit").GetComponent<UISprite>().spriteName = "ic_star" + productInfo.mark;
			StartCoroutine(LoadImage(productInfo.shops_cover_img, productItemObj.transform.FindChild("Image").GetComponent<UITexture>()));

			GameObject featureObj = productItemObj.transform.FindChild("Feature").gameObject;
			int featureOffsetX = 0;
			
			foreach(BadgeModel listModel in productInfo.badgeModelList) {
				GameObject featureItemObj = NGUITools.AddChild(featureObj, featureItem);
				
				if (!string.Empty.Equals(listModel.badge_color)) {
					listModel.badge_color = listModel.badge_color.Replace("#", string.Empty);
					featureItemObj.GetComponent<UISprite>().color = new Color(Config.GetHexadecimalValue(listModel.badge_color.Substring(0, 2)) / 255.0f, Config.GetHexadecimalValue(listModel.badge_color.Substring(2, 2)) / 255.0f, Config.GetHexadecimalValue(listModel.badge_color.Substring(4, 2)) / 255.0f);
				}

				featureItemObj.transform.GetChild(0).GetComponent<UILabel>().text = listModel.badge_name;
				featureItemObj.transform.localPosition = new Vector3 (featureOffsetX * 40, 0.0f, 0.0f);
				featureItemObj.SetActive(true);
				
				featureOffsetX ++;
			}

			// A first page of three or fewer items fits on screen, so those items don't drag the
			// list.
			if (count <= 3 && pagecount == 1) {
				productItemObj.GetComponent<UIDragScrollView> ().enabled = false;
			}

			productItemObj.SetActive(true);
		}

		loading.gameObject.SetActive (false);
		productGrid.GetComponent<UIGrid> ().repositionNow = true;
		// Clearing isLoading here lets scrolling request the next page.
		isLoading = false;
	}

	/// <summary>
	/// Shows the end-of-list text and blocks further loads for 3 seconds.
	/// </summary>
	public void HideLoading() {
		loading.transform.FindChild ("Label").GetComponent<UILabel> ().text = "已是最后一页...";
		loading.gameObject.SetActive (true);
		isLoading = true;
		Invoke ("TimerTaskHideLoading", 3.0f);
	}

	private void TimerTaskHideLoading() {
		loading.gameObject.SetActive (false);
		isLoading = false;
	}
	
	private IEnumerator LoadImage(string url, UITexture texture) {
		WWW www = new WWW (url);
		yield return www;
		if (www.isDone) {
			texture.mainTexture = www.texture;
		}
	}

	/// <summary>
	/// Destroy takes effect at the end of the frame. childCount therefore stays the same during the
	/// loop, and every child is visited.
	/// </summary>
	public void RemoveProductListItem() { 
		transform.FindChild ("ListScrollView").localPosition = new Vector3(0.0f, -140.6f, 0.0f);
		transform.FindChild ("ListScrollView").GetComponent<UIPanel>().clipOffset = Vector2.zero;
		for (int i = 0; i < productGrid.transform.childCount; i ++) {
			GameObject go = productGrid.transform.GetChild(i).gameObject;
			Destroy(go);
			productGrid.GetComponent<UIGrid>().Reposition();
		}
	}
}
