/*
 * Shows one product's detail page from a ProductInfo. SetParams stores the data, InitPage builds a
 * fresh page from the productDetail prefab, and Refresh fills it: it sets labels, spawns badge,
 * evaluation, intro-image and process-image children, and starts coroutines that download their
 * textures. Refresh therefore needs both InitPage and SetParams to have run first. OnClick handles
 * clicks by object name: it opens the order screen, a full-size image viewer, a phone request with
 * a 60-second countdown that Update redraws, or an Android map. Refresh also fills
 * submitOrderModel, which OnChangeCategory updates and the buy button hands to SubmitOrderUI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ProductDetailUI : MonoBehaviour {

	private ProductInfo productInfo;
	/// <summary>
	/// True while the phone-request countdown runs. A GetTelePhoneBtn click sets it, and Update
	/// clears it when totalTime reaches 0.
	/// </summary>
	private bool isVerification = false;
	/// <summary>
	/// Time.time of the last countdown tick. It starts at 0, so the first tick fires on the frame
	/// after the click.
	/// </summary>
	private float gameTime;
	/// <summary>
	/// Seconds left on the countdown. Update puts it back to 60 on every frame without a countdown.
	/// </summary>
	private float totalTime = 60;

	/// <summary>
	/// Children spawned by Refresh, released together by DestoryPage through Config.Dealloc.
	/// </summary>
	private List<GameObject> UISpritsInSceneList = new List<GameObject>();
	/// <summary>
	/// Found by Refresh. Update writes the countdown into this button's second child label.
	/// </summary>
	private GameObject getTelePhoneBtn;
	/// <summary>
	/// Order data built by Refresh and changed by OnChangeCategory; the buy button passes this same
	/// instance to SubmitOrderUI.
	/// </summary>
	private SubmitOrderModel submitOrderModel = new SubmitOrderModel ();

	public GameObject bannerUI;
	public GameObject submitOrderUI;
	public GameObject featureItem;
	public GameObject evaluationItem;
	public GameObject processTexture;
	public GameObject imageIntro;
	public GameObject imagePanel;
	public GameObject bigImage;
	public GameObject productDetail;
	public GameObject[] tweenObjs;
	private GameObject showImageObj;
	private GameObject productDetailObj;
	/// <summary>
	/// Copied from productInfo in Refresh and passed to the Android OpenMap call.
	/// </summary>
	private string distance;
	void Start () {
	}

	/// <summary>
	/// Advances the countdown once per second. The label shows 60, 59 … 1, followed by the wait
	/// text. On the tick that finds totalTime at 0, it restores the plain label and clears
	/// Config.code.
	/// </summary>
	void Update () {
		if(isVerification) {
			if(Time.time - gameTime > 1) {
				if(totalTime == 0) {
					isVerification = false;
					Config.code = string.Empty;
					getTelePhoneBtn.transform.GetChild(1).GetComponent<UILabel>().text = Location.GetTelephone;
				} else {
					getTelePhoneBtn.transform.GetChild(1).GetComponent<UILabel>().text = totalTime + Location.GetTelephoneWait;
					totalTime --;
					gameTime = Time.time;
				}
			}
		} else {
			totalTime = 60;
		}
	}

	void OnEnable() {
		// The page is refilled only when arriving from these three screens; other arrivals leave
		// it as it was. The mode is overwritten only afterwards, so this test sees the previous
		// screen.
		if(Config.curUIMode == UIMode.ProductList || Config.curUIMode == UIMode.OrderDetail || Config.curUIMode == UIMode.PaySuccess) {
			Refresh();
		}
		Config.curUIMode = UIMode.ProductDetail;
		Config.curUIObj = this.gameObject;
	}

	void OnDisable() {
	}

	/// <summary>
	/// Destroys every page listed in Config.productDetailList, so only one detail page exists at a
	/// time. The loop variable hides the field of the same name; the field is set only to the new
	/// page.
	/// </summary>
	public void InitPage() {
		foreach (GameObject productDetailObj in Config.productDetailList) {
			Destroy(productDetailObj);
		}
		Config.productDetailList.Clear ();
		
		productDetailObj = NGUITools.AddChild (this.gameObject, productDetail);
		productDetailObj.SetActive (true);
		
		Config.productDetailList.Add (productDetailObj);

	}

	/// <summary>
	/// Destroys the page and the badge, evaluation and image children Refresh tracked.
	/// </summary>
	public void DestoryPage() {
		Destroy (productDetailObj);
		productDetailObj = null;
		Config.Dealloc (UISpritsInSceneList);
	}

	/// <summary>
	/// Receives the clicked object and branches on its name.
	/// </summary>
	private void OnClick (GameObject button) {
		switch (button.name) {
		case "DetailBuyBtn":
			// A user counts as logged in when user_id is neither null nor empty; otherwise the
			// login screen opens over this one.
			if (Config.curUserInfo.user_id != null && ! string.Empty.Equals(Config.curUserInfo.user_id)) {
				// A buyer whose account equals the shop's phone gets a toast instead of the order
				// screen.
				if(!productInfo.shops_phone.Equals(Config.curUserInfo.account)) {
					// Config.isClick blocks repeated taps; RightToLeftDrag sets it back to true
					// once the slide ends.
					if (Config.isClick) {
						submitOrderUI.GetComponent<SubmitOrderUI>().SetSubmitOrderModel(submitOrderModel);
						// The current screen is pushed on uiObjStack before it slides away.
						Config.uiObjStack.Push(Config.curUIObj);
						RightToLeftDragAnim(submitOrderUI, Config.curUIObj);
						Config.isClick = false;
					}
				} else {
					CompontFactory.httpPost.ToastHint(Location.MySelfSumbitOrder);
				}
			} else {
				CompontFactory.enterLoginEvent.EnterLoginUI(Config.curUIObj);
			}
			break;
		// Instantiated copies carry the "(Clone)" suffix; this is the process image added in
		// Refresh. The viewer downloads the full image again and sizes itself to it.
		case "ProcessTexture(Clone)":
			showImageObj = NGUITools.AddChild(imagePanel.transform.FindChild("BigImage").gameObject, bigImage);
			StartCoroutine(LoadOriginalImage(productInfo.cooperation_process, showImageObj.GetComponent<UITexture>()));
			showImageObj.SetActive(true);
			imagePanel.SetActive(true);
			break;
		// Closes the viewer. Refresh points this background's UIButtonMessage at this object.
		case "ScreenBg":
			Destroy(showImageObj);
			imagePanel.SetActive(false);
			break;
		// Evaluation thumbnails reuse their downloaded texture, shown at the texture's own pixel
		// size.
		case "Image1":
		case "Image2":
		case "Image3":
		case "Image4":
		case "Image5":
			showImageObj = NGUITools.AddChild(imagePanel.transform.FindChild("BigImage").gameObject, bigImage);
			showImageObj.GetComponent<UITexture>().SetDimensions(button.GetComponent<UITexture>().mainTexture.width, button.GetComponent<UITexture>().mainTexture.height);
			showImageObj.GetComponent<UITexture>().mainTexture = button.GetComponent<UITexture>().mainTexture;
			showImageObj.SetActive(true);
			imagePanel.SetActive(true);
			break;
		case "GetTelePhoneBtn":
			if (Config.curUserInfo.user_id != null && ! string.Empty.Equals(Config.curUserInfo.user_id)) {
				string account = button.transform.parent.FindChild("GetTelephoneInput").GetComponent<UIInput>().value;
				if (! string.Empty.Equals(account)) {
					// Accepts exactly 11 digits: "13800000000" passes, while ten digits, spaces or
					// a leading "+" fail.
					System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex("^[0-9]{11}$");  
					if(re.IsMatch(account)) {
						// While a countdown runs, further clicks send no request.
						if (!isVerification) {
							CompontFactory.httpPost.HttpGetShopTelByShopId(productInfo.shops_id, account);
							isVerification = true;
						}
					} else {
						CompontFactory.httpPost.ToastHint(Location.TelephoneMatch);
					}
				} else {
					CompontFactory.httpPost.ToastHint(Location.TelephoneNull);
				}
			} else {
				CompontFactory.enterLoginEvent.EnterLoginUI(Config.curUIObj);
			}
			break;
		case "AccountCloseBtn":
			// Clears the input field that owns this close button.
			button.transform.parent.GetComponent<UIInput>().value = string.Empty;
			break;
		// Works only on Android: calls OpenMap on the current Unity activity with shop and school
		// name, address, distance and coordinates.
		case "SchoolMapBtn":
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject temp = jc.GetStatic<AndroidJavaObject>("currentActivity");
			temp.Call("OpenMap", productInfo.shops_title, productInfo.shops_address, distance, productInfo.shops_latitude, productInfo.shops_longitude, productInfo.school_name, productInfo.school_latitude, productInfo.school_longitude);
			break;
		}
	}

	public void SetParams(ProductInfo productInfo) {
		this.productInfo = productInfo;
	}
	
	/// <summary>
	/// Expects categroyList to have at least one entry and avgmark and count_mark to parse as
	/// numbers. Each call adds new children and popup entries.
	/// </summary>
	public void Refresh() {
		imagePanel.transform.GetChild (0).FindChild ("ScreenBg").GetComponent<UIButtonMessage>().target = this.gameObject;

		productDetailObj.transform.FindChild ("ProductDetail").FindChild ("BannerTitle").GetChild(0).GetComponent<UILabel>().text = productInfo.shops_title;
		productDetailObj.transform.FindChild ("ProductDetail").FindChild ("ItemDetail1").GetChild(0).GetComponent<UILabel>().text = productInfo.categroyList [0].cp_price;

		getTelePhoneBtn = productDetailObj.transform.FindChild("DetailScrollView").FindChild("Table").FindChild("ItemDetail3").FindChild("GetTelephone").FindChild("Tween").FindChild("GetTelephoneBg").FindChild("GetTelePhoneBtn").gameObject;

		// The category popup gets one entry per category. The first category's price is shown
		// above as the default.
		UIPopupList enlarge = productDetailObj.transform.FindChild ("ProductDetail").FindChild ("ItemDetail1").GetChild(1).GetChild(0).GetComponent<UIPopupList> ();
		
		foreach(CategoryModel categoryModel in productInfo.categroyList) {
			enlarge.AddItem(categoryModel.cp_category);
		}

		distance = productInfo.distance;

		productDetailObj.transform.FindChild ("ProductDetail").FindChild ("ItemDetail2").GetChild(0).GetComponent<UILabel>().text = "[878787]相距[FC8857]" + productInfo.distance + "[-]米";
		productDetailObj.transform.FindChild ("ProductDetail").FindChild ("ItemDetail2").GetChild(1).GetComponent<UILabel>().text = "自购买起" + productInfo.lasts_day + "天内有效";

		// The "%" is stripped before parsing. For example, "12.5%" gives 12.5 and picks the
		// higher-than-peers text, while "0%" or a negative value picks the lower-than-peers text.
		if (float.Parse (productInfo.avgmark.Replace ("%", string.Empty)) > 0) {
			productDetailObj.transform.FindChild ("DetailScrollView").FindChild ("Table").FindChild ("Quest3").FindChild ("Tween").FindChild ("SchoolDetail").FindChild ("RateDetail").GetComponent<UILabel> ().text = "[FF5D5D]" + productInfo.mark + "分[-][878787]高于同行业" + productInfo.avgmark;
		} else {
			productDetailObj.transform.FindChild ("DetailScrollView").FindChild ("Table").FindChild ("Quest3").FindChild ("Tween").FindChild ("SchoolDetail").FindChild ("RateDetail").GetComponent<UILabel> ().text = "[FF5D5D]" + productInfo.mark + "分[-][878787]低于同行业" + productInfo.avgmark;
		}
		
		// Badges are laid out left to right, 40 units apart: x = 0, 40, 80 and so on.
		int featureOffsetX = 0;

		foreach(BadgeModel listModel in productInfo.badgeModelList) {
			GameObject featureItemObj = NGUITools.AddChild(productDetailObj.transform.FindChild("DetailScrollView").FindChild("Table").FindChild("ItemDetail3").FindChild("Feature").gameObject, featureItem);

			// An empty color keeps the prefab's color. Otherwise "#" is removed, writing back into
			// the model, and three two-character pairs are read. Each pair's
			// Config.GetHexadecimalValue result is divided by 255, so the string needs at least
			// six characters.
			if (!string.Empty.Equals(listModel.badge_color)) {
				listModel.badge_color = listModel.badge_color.Replace("#", string.Empty);
				featureItemObj.GetComponent<UISprite>().color = new Color(Config.GetHexadecimalValue(listModel.badge_color.Substring(0, 2)) / 255.0f, Config.GetHexadecimalValue(listModel.badge_color.Substring(2, 2)) / 255.0f, Config.GetHexadecimalValue(listModel.badge_color.Substring(4, 2)) / 255.0f);
			}

			featureItemObj.transform.GetChild(0).GetComponent<UILabel>().text = listModel.badge_name;
			featureItemObj.transform.localPosition = new Vector3 (featureOffsetX * 40, 0.0f, 0.0f);
			featureItemObj.SetActive(true);
			UISpritsInSceneList.Add(featureItemObj);
			
			featureOffsetX ++;
		}

		productDetailObj.transform.FindChild ("DetailScrollView").FindChild ("Table").FindChild ("Quest3").FindChild ("Tween").GetChild(0).FindChild ("SchoolName").GetComponent<UILabel> ().text = productInfo.shops_title;
		productDetailObj.transform.FindChild ("DetailScrollView").FindChild ("Table").FindChild ("Quest3").FindChild ("Tween").GetChild(0).FindChild ("SchoolAddress").GetComponent<UILabel> ().text = productInfo.shops_address;

		// The process image's drag forwards to the page's scroll view, the page's first child, so
		// dragging on the image scrolls the page.
		GameObject processImage = NGUITools.AddChild (productDetailObj.transform.FindChild ("DetailScrollView").FindChild ("Table").FindChild ("Quest2").FindChild ("Tween").GetChild(0).gameObject, processTexture);
		processImage.GetComponent<UIDragScrollView> ().scrollView = productDetailObj.transform.GetChild (0).GetComponent<UIScrollView> ();
		StartCoroutine (LoadProcessImage (productInfo.cooperation_process, processImage.GetComponent<UITexture> ()));
		processImage.SetActive (true);

		productDetailObj.transform.FindChild ("DetailScrollView").FindChild ("Table").FindChild ("Quest0").FindChild ("Tween").FindChild ("ProcessDetail").FindChild ("EvaluationCount").GetComponent<UILabel> ().text = "共有" + productInfo.count_comment + "人评价";
		productDetailObj.transform.FindChild ("DetailScrollView").FindChild ("Table").FindChild ("Quest0").FindChild ("Tween").FindChild ("ProcessDetail").FindChild ("ProcessLabel").GetComponent<UILabel> ().text = productInfo.count_mark + "分";

		// Rounds the score to the nearest whole star: "4.6" gives 5 and "4.4" gives 4. A score
		// that rounds to 0 is raised to 1, so the sprite name is at least ic_star1.
		int evalRate = (int)(float.Parse(productInfo.count_mark) + 0.5f);
		if (evalRate == 0) {
			evalRate = 1;
		}

		productDetailObj.transform.FindChild ("DetailScrollView").FindChild ("Table").FindChild ("Quest0").FindChild ("Tween").FindChild ("ProcessDetail").FindChild ("EvaluationRate").GetComponent<UISprite> ().spriteName = "ic_star" + evalRate;
		
		// Each evaluation gets an item with star sprite, name, content and date. Its i-th image
		// URL goes to child "Image" + (i + 1).
		foreach(Evaluation listModel in productInfo.evaluationList) {
			GameObject evaluationList = productDetailObj.transform.FindChild("DetailScrollView").FindChild("Table").FindChild("Quest0").FindChild("Tween").FindChild("EvaluationList").gameObject;
			GameObject evaluationItemObj = NGUITools.AddChild(evaluationList, evaluationItem);

			evaluationItemObj.transform.FindChild ("UserRate").GetComponent<UISprite>().spriteName = "ic_star" + listModel.mark_stars;
			evaluationItemObj.transform.FindChild ("UserName").GetComponent<UILabel>().text = listModel.user_name;
			evaluationItemObj.transform.FindChild ("UserContent").GetComponent<UILabel>().text = listModel.content;
			evaluationItemObj.transform.FindChild ("UserDateTime").GetComponent<UILabel>().text = listModel.datetime;
			evaluationItemObj.GetComponent<UIDragScrollView>().scrollView = productDetailObj.transform.GetChild(0).GetComponent<UIScrollView>();

			for(int i=0; i<listModel.imageList.Count; i++) {
				evaluationItemObj.transform.FindChild("Image" + (i + 1)).GetComponent<UIDragScrollView>().scrollView = productDetailObj.transform.GetChild(0).GetComponent<UIScrollView>();
				StartCoroutine(LoadImage(listModel.imageList[i], evaluationItemObj.transform.FindChild("Image" + (i + 1)).GetComponent<UITexture>()));
				evaluationItemObj.transform.FindChild("Image" + (i + 1)).gameObject.SetActive(true);
			}

			// Asks the grid to lay its items out again on its next update.
			evaluationList.GetComponent<UIGrid>().repositionNow = true;

			evaluationItemObj.SetActive(true);
			UISpritsInSceneList.Add(evaluationItemObj);
		}

		GameObject introduction = productDetailObj.transform.FindChild("DetailScrollView").FindChild("Table").FindChild("Quest1").FindChild("Tween").FindChild("Introduction").GetChild(0).gameObject;

		float offsetHeight = 1;

		// Label height grows with text length, at 25 characters per 60-unit line. For example, 100
		// characters give 4 × 60 = 240, 26 characters two lines, and anything under 25 characters
		// gets one line.
		if (productInfo.shops_intro.Length < 25) {
			offsetHeight = 1;
		} else {
			offsetHeight = (float)System.Math.Ceiling(productInfo.shops_intro.Length / 25.0f);
		}

		// Fixed width of 800; height is the line count times 60.
		introduction.GetComponent<UILabel> ().SetDimensions (800, (int)(offsetHeight * 60.0f));
		introduction.GetComponent<UILabel> ().text = productInfo.shops_intro;

		int introImageOffsetY = 0;
		// The first intro image sits 177 units below the label's bottom, and each later one 370
		// lower. With the label at y = 0 and height 120, the images land at −297 and −667.
		float offsetY = introduction.transform.localPosition.y - introduction.GetComponent<UILabel> () .height - 177.0f;
		
		foreach(string imageUrl in productInfo.introImageList) {
			GameObject imgIntro = NGUITools.AddChild(productDetailObj.transform.FindChild("DetailScrollView").FindChild("Table").FindChild("Quest1").FindChild("Tween").FindChild("Introduction").gameObject, imageIntro);
			imgIntro.GetComponent<UIDragScrollView>().scrollView = productDetailObj.transform.GetChild(0).GetComponent<UIScrollView>();
			StartCoroutine(LoadImage(imageUrl, imgIntro.GetComponent<UITexture>()));
			imgIntro.transform.localPosition = new Vector3(0.0f, offsetY - 370 * introImageOffsetY, 0.0f);
			imgIntro.SetActive(true);
			UISpritsInSceneList.Add(imgIntro);
			introImageOffsetY ++;
		}

		UISpritsInSceneList.Add (processImage);

		// The order starts with the first category, matching the price shown above, and time "1".
		submitOrderModel.product_id = productInfo.shops_id;
		submitOrderModel.product_name = productInfo.shops_title;
		submitOrderModel.school_name = productInfo.school_name;
		submitOrderModel.category_price = productInfo.categroyList [0].cp_price;
		submitOrderModel.category = productInfo.categroyList [0].cp_category;
		submitOrderModel.category_id = productInfo.categroyList [0].cp_category_id;
		submitOrderModel.categoryModelList = productInfo.categroyList;
		submitOrderModel.time = "1";
	}
	
	/// <summary>
	/// Despite the names, fromObj is the screen sliding in. It starts 840 units to the right, and
	/// both screens stay active during the slide.
	/// </summary>
	public void RightToLeftDragAnim(GameObject fromObj, GameObject toObj) {
		fromObj.transform.localPosition = new Vector3 (840, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z);
		fromObj.SetActive (true);
		toObj.SetActive (true);
		StartCoroutine(RightToLeftDrag(fromObj, toObj));
		bannerUI.GetComponent<BannerUI> ().BannerChange ();
	}
	
	/// <summary>
	/// Over Config.animSpeed, moves the new screen to x = 0 and the old one to −840. It then hides
	/// the old screen and allows clicks again.
	/// </summary>
	private IEnumerator RightToLeftDrag(GameObject fromObj, GameObject toObj) {
		TweenPosition.Begin (fromObj, Config.animSpeed, new Vector3 (0, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z));
		TweenPosition.Begin (toObj, Config.animSpeed, new Vector3 (-840, toObj.transform.localPosition.y, toObj.transform.localPosition.z));
		yield return new WaitForSeconds (Config.animSpeed);
		Config.isClick = true;
		toObj.SetActive (false);
	}

	/// <summary>
	/// Skips empty URLs, leaving the texture unchanged.
	/// </summary>
	private IEnumerator LoadImage(string url, UITexture texture) {
		if(!string.Empty.Equals(url)) {
			WWW www = new WWW (url);
			yield return www;
			if (www.isDone) {
				texture.mainTexture = www.texture;
			}
		}
	}

	/// <summary>
	/// Resizes the widget to the downloaded image's pixel size before showing it.
	/// </summary>
	private IEnumerator LoadOriginalImage(string url, UITexture texture) {
		WWW www = new WWW (url);
		yield return www;
		if (www.isDone) {
			Texture2D image = www.texture;
			texture.SetDimensions(image.width, image.height);
			texture.mainTexture = image;
		}
	}

	/// <summary>
	/// Keeps the widget's prefab size and only swaps the texture.
	/// </summary>
	private IEnumerator LoadProcessImage(string url, UITexture texture) {
		WWW www = new WWW (url);
		yield return www;
		if (www.isDone) {
			Texture2D image = www.texture;
			texture.mainTexture = image;
		}
	}

	/// <summary>
	/// Applies the popup's selected category to the price labels and submitOrderModel. "临时托" gets
	/// its own unit suffix text; every other category gets the other one.
	/// </summary>
	public void OnChangeCategory() {
		string category = productDetailObj.transform.FindChild("ProductDetail").FindChild("ItemDetail1").FindChild("PopupList").GetChild(0).GetComponent<UIPopupList>().value;

		foreach (CategoryModel categoryModel in productInfo.categroyList) {
			if(category.Equals(categoryModel.cp_category)) {
				if(category.Equals("临时托")) {
					productDetailObj.transform.FindChild ("ProductDetail").FindChild ("ItemDetail1").FindChild ("Price").GetChild(0).GetComponent<UILabel> ().text = "￥             /天";
				} else {
					productDetailObj.transform.FindChild ("ProductDetail").FindChild ("ItemDetail1").FindChild ("Price").GetChild(0).GetComponent<UILabel> ().text = "￥             /月";
				}
				productDetailObj.transform.FindChild ("ProductDetail").FindChild ("ItemDetail1").FindChild ("Price").GetComponent<UILabel> ().text = categoryModel.cp_price;
				submitOrderModel.category_price = categoryModel.cp_price;
				submitOrderModel.category = categoryModel.cp_category;
				submitOrderModel.category_id = categoryModel.cp_category_id;
			}
		}
	}
}
