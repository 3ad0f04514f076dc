/*
 * Shows a paid order's summary and builds a list of shop cards under productGrid.
 * SetOrderSuccessInfo and SetProductList must both be called before the panel is enabled, because
 * OnEnable calls Refresh, which reads all three fields. Cards are created on every enable and
 * destroyed on disable, so entering the panel again does not duplicate them. Its buttons request
 * order details or the order list. EnterOrderInfo and EnterMyOrder then push this panel onto
 * Config.uiObjStack and slide the target panel in, gated by Config.isClick.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PaySuccessUI : MonoBehaviour
{
	public GameObject orderDetailUI;

	public GameObject myOrderUI;

	public GameObject bannerUI;

	public GameObject payDetailUI;

	public GameObject myOrder;

	public GameObject productGrid;

	public GameObject productItem;

	private PayModel payModel;

	private OrderSuccessModel orderSuccessModel;

	private List<ProductInfoListModel> productInfoList;

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnEnable()
	{
		Config.curUIMode = UIMode.PaySuccess;
		Config.curUIObj = gameObject;
		Refresh();
	}

	private void OnDisable()
	{
		RemoveItem();
	}

	public void SetOrderSuccessInfo(PayModel payModel, OrderSuccessModel orderSuccessModel)
	{
		this.payModel = payModel;
		this.orderSuccessModel = orderSuccessModel;
	}

	/// <summary>
	/// Returns the same instance passed to SetOrderSuccessInfo, not a copy.
	/// </summary>
	public PayModel GetPayModel()
	{
		return payModel;
	}

	public void SetProductList(List<ProductInfoListModel> productInfoList)
	{
		this.productInfoList = productInfoList;
	}

	public void Refresh()
	{
		transform.FindChild("PaySuccess").FindChild("BannerTitle").GetChild(0)
			.GetComponent<UILabel>()
			.text = orderSuccessModel.shops_title;
        transform.FindChild("PaySuccess").FindChild("ZhifubaoPriceBg").FindChild("ZhifubaoValue")
            .GetComponent<UILabel>().text = payModel.count_price + "元";
        transform.FindChild("PaySuccess").FindChild("ZhifubaoBg").FindChild("ZhifubaoAccount").GetComponent<UILabel>()
			.text = orderSuccessModel.trade_num;
		// With zero or one product, each card's drag scrolling is turned off, so a lone card
		// cannot be dragged.
		int count = productInfoList.Count;
		foreach (var product in productInfoList)
		{
			GameObject productItemObj = NGUITools.AddChild(productGrid, productItem);
			productItemObj.transform.FindChild("ProductId").GetComponent<UILabel>().text = product.shops_id;
			productItemObj.transform.FindChild("ProductName").GetComponent<UILabel>().text = product.shops_title;
			productItemObj.transform.FindChild("ProductDetail").GetComponent<UILabel>().text = product.shops_desc;
			productItemObj.transform.FindChild("RateCount").GetComponent<UILabel>().text = product.count_comment + "人评价";
			// Uses NGUI colour tags: [RRGGBB] switches the colour and [-] returns to the previous
			// one, so only the distance number is highlighted.
			productItemObj.transform.FindChild("Distance").GetComponent<UILabel>().text = "[878787]相距[FF5D5D]" + product.distance + "[-]米";
			// The sprite name is built from mark, for example mark "4" gives "ic_star4"; the atlas
			// must contain that name.
			productItemObj.transform.FindChild("RateSprit").GetComponent<UISprite>().spriteName = "ic_star" + product.mark;
			// Each image downloads in its own coroutine, so a card is shown before its texture
			// arrives.
			StartCoroutine(LoadImage(product.shops_cover_img, productItemObj.transform.FindChild("Image").GetComponent<UITexture>()));
			if (count <= 1)
			{
				productItemObj.GetComponent<UIDragScrollView>().enabled = false;
			}
			productItemObj.SetActive(true);
		}
		// Sets repositionNow so that UIGrid lays out the new cards on its next update.
		productGrid.GetComponent<UIGrid>().repositionNow = true;
	}

	private void OnClick(GameObject button)
	{
		switch (button.name)
		{
		case "SuccessPayDetailBtn":
			CompontFactory.httpPost.HttpGetOrderInfoByOrderId(orderSuccessModel.order_id, gameObject);
			break;
		case "BackMyOrderBtn":
			CompontFactory.httpPost.HttpFindOrderListByStatus(Config.curUserInfo.user_id, string.Empty, gameObject);
			break;
		}
	}

	public void EnterOrderInfo(OrderInfo orderInfo)
	{
		payDetailUI.GetComponent<OrderDetailUI>().SetOrderInfo(orderInfo);
		if (Config.isClick)
		{
			// Records this panel on the shared stack before the slide hides it.
			Config.uiObjStack.Push(Config.curUIObj);
			RightToLeftDragAnim(payDetailUI, Config.curUIObj);
			Config.isClick = false;
		}
	}

	public void EnterMyOrder(List<MyOrderModel> myOrderModelList)
	{
		// Unlike EnterOrderInfo, the list is only handed over when the gate is open.
		if (Config.isClick)
		{
			myOrder.GetComponent<MyOrderUI>().SetMyOrderModelList(myOrderModelList);
			Config.uiObjStack.Push(Config.curUIObj);
			RightToLeftDragAnim(myOrder, Config.curUIObj);
			Config.isClick = false;
		}
	}

	public void RightToLeftDragAnim(GameObject fromObj, GameObject toObj)
	{
		fromObj.transform.localPosition = new Vector3(840f, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z);
		fromObj.SetActive(true);
		toObj.SetActive(true);
		StartCoroutine(RightToLeftDrag(fromObj, toObj));
		bannerUI.GetComponent<BannerUI>().BannerChange();
	}

	private IEnumerator RightToLeftDrag(GameObject fromObj, GameObject toObj)
	{
		TweenPosition.Begin(fromObj, Config.animSpeed, new Vector3(0f, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z));
		TweenPosition.Begin(toObj, Config.animSpeed, new Vector3(-840f, toObj.transform.localPosition.y, toObj.transform.localPosition.z));
		yield return new WaitForSeconds(Config.animSpeed);
		Config.isClick = true;
		toObj.SetActive(false);
	}

	private void RemoveItem()
	{
		// Destroy is deferred to the end of the frame, so childCount does not change during the
		// loop and every child is visited.
		for (int i = 0; i < productGrid.transform.childCount; i++)
		{
			GameObject go = productGrid.transform.GetChild(i).gameObject;
			Destroy(go);
			productGrid.GetComponent<UIGrid>().Reposition();
		}
	}

	private IEnumerator LoadImage(string url, UITexture texture)
	{
		var imageWWW = new WWW(url);
		yield return imageWWW;
		// After the yield the download has finished; the texture is assigned and then the WWW
		// object is disposed.
		if (imageWWW.isDone)
		{
			texture.mainTexture = imageWWW.texture;
		}
		imageWWW.Dispose();
	}
}
