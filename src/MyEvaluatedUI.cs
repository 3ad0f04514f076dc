/*
 * Runs the "my evaluations" page. Each order becomes either a finished-review card or a form for
 * writing a review, chosen by its trade status. NGUI button clicks come to OnClick and are handled
 * by button name: opening a full-size picture, setting star scores, adding or deleting photos
 * through an Android activity, and sending a review. itemSubmitObj and imageIndex carry state from
 * a photo request to AlbumCallback/WaitSaveImage. They must be set by the add or delete handlers
 * before a photo arrives. UISpritsInSceneList holds every added photo, and FormImages filters it
 * by form. LeftToRightDragAnim slides the previous page back in and then clears all the cards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MyEvaluatedUI : MonoBehaviour
{
	private List<EvaluationListModel> evaluationListModelList;
	private GameObject showImageObj;
	public GameObject itemSubmit;
	public GameObject itemView;
	public GameObject table;
	public GameObject imagePanel;
	public GameObject bigImage;
	public GameObject imageItem;
	private GameObject itemViewObj;
	private GameObject itemSubmitObj;
	private int imageIndex = 0;
	private List<GameObject> UISpritsInSceneList = new List<GameObject>();
	private SubmitEvaluationModel submitEvaluationModel;
	
	void Start ()
	{
		
	}

	void Update ()
	{

	}

	void OnEnable ()
	{
		// Refresh runs unless the current mode is MessageList. After that, the mode becomes
		// MyEvaluated.
		if (!Config.curUIMode.Equals (UIMode.MessageList)) {
			Refresh ();
		}
		Config.curUIMode = UIMode.MyEvaluated;
		Config.curUIObj = this.gameObject;
	}

	void OnDisable ()
	{
		// The photo slot counter goes back to zero each time the page is hidden.
		imageIndex = 0;
	}

	//commit the event when button been clicked
	void OnClick (GameObject button)
	{
		// Each case is picked by the clicked object's name, so renaming a prefab child changes
		// which branch runs.
		switch (button.name) {
		case "Image1" :
		case "Image2" :
		case "Image3" :
		case "Image4" :
		case "Image5" :
			//设置点击发布评价上的图片后放大效果
			//使用NGUITools所提供的流程专门为UI的预制prefab添加子对像方法 
			showImageObj = NGUITools.AddChild (imagePanel.transform.FindChild ("BigImage").gameObject, bigImage);
			// The background's click is sent back to this script. That lets the ScreenBg case
			// destroy the enlarged copy and hide the panel.
			showImageObj.transform.parent.FindChild("ScreenBg").GetComponent<UIButtonMessage>().target = this.gameObject;
			showImageObj.GetComponent<UITexture>().SetDimensions(button.GetComponent<UITexture>().mainTexture.width, button.GetComponent<UITexture>().mainTexture.height);
			showImageObj.GetComponent<UITexture>().mainTexture = button.GetComponent<UITexture>().mainTexture;
			showImageObj.SetActive(true);
			imagePanel.SetActive(true);
			break;
		case "ScreenBg":
			Destroy(showImageObj);
			imagePanel.SetActive(false);
			break;
		case "Touch1":
			// The star sprite is named "ic_star" plus the touch number; for example, Touch3 gives
			// ic_star3. On submit, the score is read back by removing "ic_star" from that sprite
			// name.
			button.transform.parent.FindChild("Star").GetComponent<UISprite>().spriteName = "ic_star" + button.name.Replace("Touch", string.Empty);
			break;
		case "Touch2":
			button.transform.parent.FindChild("Star").GetComponent<UISprite>().spriteName = "ic_star" + button.name.Replace("Touch", string.Empty);
			break;
		case "Touch3":
			button.transform.parent.FindChild("Star").GetComponent<UISprite>().spriteName = "ic_star" + button.name.Replace("Touch", string.Empty);
			break;
		case "Touch4":
			button.transform.parent.FindChild("Star").GetComponent<UISprite>().spriteName = "ic_star" + button.name.Replace("Touch", string.Empty);
			break;
		case "Touch5":
			button.transform.parent.FindChild("Star").GetComponent<UISprite>().spriteName = "ic_star" + button.name.Replace("Touch", string.Empty);
			break;
		case "AddImageBtn":
			// Three levels up from the add button is the form's root, which holds
			// Tween/DaiPingJia. WaitSaveImage adds the next photo there.
			itemSubmitObj = button.transform.parent.parent.parent.gameObject;
			imageIndex = FormImages(button.transform.parent).Count;
			AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
			// imageIndex is sent with the request, so the returned photo goes into the next free
			// slot.
			jo.Call ("TakePhoto", this.imageIndex, "MyEvaluated");
			break;
		case "DelImageBtn":
			// The delete button sits inside its photo item, so its parent is the photo that gets
			// removed.
			GameObject deleteImage = button.transform.parent.gameObject;
			if(UISpritsInSceneList.Contains(deleteImage)) {
				// The photo is removed from the list before FormImages runs, so it is left out of
				// the new layout even though Destroy only takes effect later.
				UISpritsInSceneList.Remove(deleteImage);
			}
			itemSubmitObj = deleteImage.transform.parent.parent.parent.gameObject;
			List<GameObject> formImages = FormImages(deleteImage.transform.parent);
			//有删除操作就从画面中重新刷新UIImageItem
			for(int i=0;i<formImages.Count;i++) {
				// Lays the form's remaining photos out again from the left in 116-unit steps, e.g.
				// the second photo sits at x = -215.07.
				formImages[i].transform.localPosition = new Vector3(-331.07f + 116 * i, -305.8f, 0);
			}
			//小于5项时重新添加上传按钮
			if(formImages.Count < 5) {
				itemSubmitObj.transform.FindChild("Tween").FindChild("DaiPingJia").FindChild("AddImageBtn").transform.localPosition = new Vector3(-331.07f + 116 * formImages.Count, -305.8f, 0);
				itemSubmitObj.transform.FindChild("Tween").FindChild("DaiPingJia").FindChild("AddImageBtn").gameObject.SetActive(true);
			}
			// imageIndex follows the form's photo count, so the next photo goes into the freed slot.
			imageIndex = formImages.Count;
			Destroy(deleteImage);
			break;
		case "MyEvaluatedSubmitBtn":
			// Before the form is read, the activity is told to delete its file.
			AndroidJavaClass jc1 = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo1 = jc1.GetStatic<AndroidJavaObject> ("currentActivity");
			jo1.Call ("DeleteFile");
			submitEvaluationModel = new SubmitEvaluationModel ();  
			//使用兄弟级对像取值
			string order_id = button.transform.parent.FindChild("OrderId").GetComponent<UILabel>().text;
			// The order id comes from a label next to the button. If no order matches, an empty
			// model is returned instead of null.
			EvaluationListModel currentEvaluationObj = GetEvaluationListModel(order_id);
			submitEvaluationModel.user_id = Config.curUserInfo.user_id;
			submitEvaluationModel.order_id = currentEvaluationObj.order_id;
			submitEvaluationModel.shops_id = currentEvaluationObj.comment_shop_id;
			submitEvaluationModel.user_name = Config.curUserInfo.user_name;
			submitEvaluationModel.trade_num = currentEvaluationObj.order_trade_num;
			submitEvaluationModel.content = button.transform.parent.FindChild("Input").GetComponent<UIInput>().value;
			// Each score is the digit left after "ic_star" is removed from that row's star sprite
			// name.
			submitEvaluationModel.service_mark = button.transform.parent.FindChild("ScoreTitle").FindChild("FuwuTitle").FindChild("Star").GetComponent<UISprite>().spriteName.Replace("ic_star", string.Empty);
			submitEvaluationModel.food_mark = button.transform.parent.FindChild("ScoreTitle").FindChild("HuoshiTitle").FindChild("Star").GetComponent<UISprite>().spriteName.Replace("ic_star", string.Empty);
			submitEvaluationModel.coach_mark = button.transform.parent.FindChild("ScoreTitle").FindChild("FuDaoTitle").FindChild("Star").GetComponent<UISprite>().spriteName.Replace("ic_star", string.Empty);
			// The form's photos go into img1 to img5 in on-screen order. Any more than five are not
			// sent.
			List<GameObject> submitImages = FormImages(button.transform.parent);
			for (int i = 0; i < submitImages.Count; i++) {
				Texture2D texture = (Texture2D)submitImages[i].GetComponent<UITexture>().mainTexture;
				switch(i) {
				case 0:
					submitEvaluationModel.img1 = texture.EncodeToJPG();
					break;
				case 1:
					submitEvaluationModel.img2 = texture.EncodeToJPG();
					break;
				case 2:
					submitEvaluationModel.img3 = texture.EncodeToJPG();
					break;
				case 3:
					submitEvaluationModel.img4 = texture.EncodeToJPG();
					break;
				case 4:
					submitEvaluationModel.img5 = texture.EncodeToJPG();
					break;
				}
			}
			//判断评论文本是否为空
			if(submitEvaluationModel.content != null && !string.Empty.Equals(submitEvaluationModel.content.Trim()))
				CompontFactory.httpPost.HttpSaveCommentInfo(submitEvaluationModel, this.gameObject);
			else
				CompontFactory.httpPost.ToastHint(Location.ContentNull);
			break;
		default:
			break;
		}
	}

	public void ExecuteAnim ()
	{
		// This runs only while Config.isClick is true. It is set to false right away, and
		// LeftToRightDrag sets it back to true when the slide ends, so repeated calls during the
		// animation do nothing.
		if (Config.isClick) {
			// The previous UI is popped from the stack and slides in, while the current one slides
			// out.
			LeftToRightDragAnim ((GameObject)Config.uiObjStack.Pop (), Config.curUIObj);
			Config.isClick = false;
		}
	}
	
	public void SetEvaluationListModelList (List<EvaluationListModel> evaluationListModelList)
	{
		this.evaluationListModelList = evaluationListModelList;
	}

	//相册选择图片回调方法
	public void AlbumCallback (string imageName)
	{
		//不加寄存器可能会上传提交时，没有发出自定义图片，请求是默认配置的图片
		StartCoroutine(WaitSaveImage (imageName));
	}

	//那到回传过来的图片URL
	IEnumerator WaitSaveImage(string imageName) {
		//为了避免上传提交时，不发出自定义的图片，将等待时间设置为1
		yield return new WaitForSeconds(1);
		//添加本地相册图片到界面
		GameObject imageObj = NGUITools.AddChild (itemSubmitObj.transform.FindChild("Tween").FindChild("DaiPingJia").gameObject, imageItem);
		// Slots start at x = -331.07 and step 116 to the right. Slot 2 is at -99.07, and the add
		// button moves to the slot after it.
		imageObj.transform.localPosition = new Vector3(-331.07f + 116 * imageIndex, -305.8f, 0);
		itemSubmitObj.transform.FindChild("Tween").FindChild("DaiPingJia").FindChild("AddImageBtn").localPosition = new Vector3(-331.07f + 116 * (imageIndex+1), -305.8f, 0);
		StartCoroutine (LoadTexture (imageName, imageObj.GetComponent<UITexture>()));
		// The photo is named after its slot number, and the index then moves forward. Once five
		// photos are in, the add button is hidden.
		imageObj.name = "ImageItem" + imageIndex;
		imageObj.SetActive(true);
		UISpritsInSceneList.Add(imageObj);
		imageIndex ++;
		if (imageIndex >= 5) {
			itemSubmitObj.transform.FindChild("Tween").FindChild("DaiPingJia").FindChild("AddImageBtn").gameObject.SetActive(false);
		}
	}

	//通过文件路径取出相应的图片
	IEnumerator LoadTexture(string imageName, UITexture texture) {
		string path = "file://" + Application.persistentDataPath + "/" + imageName;
		print("MyEvaluatedUI path==> " + path);
		WWW www = new WWW (path);
		yield return www;
		if(www.isDone)
			texture.mainTexture = www.texture;
	}
	
	void Refresh ()
	{
		//绘制界面分为两种情况：评论和未评论
		bool isScroll = evaluationListModelList.Count >= 2 ? true : false;
		for (int i = 0; i < evaluationListModelList.Count; i++) {
			//设置初始界面在容器内显示的高度位置
			int posY = -10 - 120 * i;
			EvaluationListModel evaluationListModel = evaluationListModelList [i];
			// An order with trade status "7" gets the finished-review card. Any other status gets
			// the form for writing a review.
			if (evaluationListModel.order_trade_status.Equals ("7")) {
				//添加评价预制体到容器中
				itemViewObj = NGUITools.AddChild (table, itemView);
				//设置评价界面的高度位置
				itemViewObj.transform.localPosition = new Vector3 (218.34f, posY, itemViewObj.transform.localPosition.z);
				//设置评价值
				itemViewObj.transform.FindChild ("Tween").FindChild ("ProcessDetail").FindChild ("ProcessLabel")
					.GetComponent<UILabel> ().text = evaluationListModel.mark + "分";
				//设置星星个数
				itemViewObj.transform.FindChild ("Tween").FindChild ("ProcessDetail").FindChild ("EvaluationRate")
					.GetComponent<UISprite>().spriteName = "ic_star" + evaluationListModel.mark_stars;
				//设置评价时间
				itemViewObj.transform.FindChild ("Tween").FindChild ("ProcessDetail").FindChild ("EvaluationTime")
					.GetComponent<UILabel> ().text = evaluationListModel.datetime;
				//设置评价文本
				itemViewObj.transform.FindChild ("Tween").FindChild ("ProcessDetail").FindChild ("EvaluationItem").FindChild("UserContent")
					.GetComponent<UILabel> ().text = evaluationListModel.content;
				//设置快寄小屋名称
				itemViewObj.transform.FindChild ("Title").GetComponent<UILabel> ().text = evaluationListModel.shops_title;
				//评价后的图片展示
				for(int j=0;j<evaluationListModel.commentImgList.Count;j++) {
					// Comment image j goes into the child named Image(j+1), so the first URL fills
					// Image1.
					StartCoroutine(LoadImage(evaluationListModel.commentImgList[j], itemViewObj.transform.FindChild ("Tween").FindChild ("ProcessDetail").FindChild ("EvaluationItem").FindChild("Image"+(j+1)).GetComponent<UITexture>()));
				}
				if (isScroll) {
					itemViewObj.transform.FindChild ("SlicedSprite (Row Outline)").GetComponent<UIDragScrollView> ().enabled = true;
					itemViewObj.transform.FindChild ("Tween").FindChild ("ProcessDetail").GetComponent<UIDragScrollView> ().enabled = true;
				} else {
					itemViewObj.transform.FindChild ("SlicedSprite (Row Outline)").GetComponent<UIDragScrollView> ().enabled = false;
					itemViewObj.transform.FindChild ("Tween").FindChild ("ProcessDetail").GetComponent<UIDragScrollView> ().enabled = false;
				}
				//最后设置为显示
				itemViewObj.SetActive (true);
			} else {
				//添加未评价预制体到容器中
				itemSubmitObj = NGUITools.AddChild (table, itemSubmit);
				//设置标题
				itemSubmitObj.transform.FindChild ("Title").GetComponent<UILabel> ().text = evaluationListModel.shops_title;
				// itemSubmitObj ends up pointing at the last form built. The add-photo handler
				// sets it again from the clicked button.
				StartCoroutine(LoadImage(evaluationListModel.shops_cover_img, itemSubmitObj.transform.FindChild("Tween").FindChild("DaiPingJia").FindChild("Product").FindChild("Image").GetComponent<UITexture>()));
				//设置快寄小屋详情
				itemSubmitObj.transform.FindChild ("Tween").FindChild ("DaiPingJia").FindChild ("Product").FindChild ("Detail")
					.GetComponent<UILabel> ().text = evaluationListModel.shops_intro;
				//设置价格
				itemSubmitObj.transform.FindChild ("Tween").FindChild ("DaiPingJia").FindChild ("Product").FindChild ("Price")
					.GetComponent<UILabel> ().text = "￥" + evaluationListModel.order_count_price;
				//设置订单ID
				itemSubmitObj.transform.FindChild ("Tween").FindChild ("DaiPingJia").FindChild ("OrderId")
					.GetComponent<UILabel> ().text = evaluationListModel.order_id;
				//设置使用天数
				if(evaluationListModel.category_name.Equals("临时托")) {
					itemSubmitObj.transform.FindChild ("Tween").FindChild ("DaiPingJia").FindChild ("Product").FindChild ("Time")
						.GetComponent<UILabel> ().text = evaluationListModel.order_day + "天";
				} else {
					itemSubmitObj.transform.FindChild ("Tween").FindChild ("DaiPingJia").FindChild ("Product").FindChild ("Time")
						.GetComponent<UILabel> ().text = evaluationListModel.order_day + "个月";
				}
				//设置界面在容器中的高度位置
				itemSubmitObj.transform.localPosition = new Vector3 (218.34f, posY, itemSubmitObj.transform.localPosition.z);
				if (isScroll) {
					itemSubmitObj.transform.FindChild ("SlicedSprite (Row Outline)").GetComponent<UIDragScrollView> ().enabled = true;
					itemSubmitObj.transform.FindChild ("Tween").FindChild ("DaiPingJia").GetComponent<UIDragScrollView> ().enabled = true;
				} else {
					itemSubmitObj.transform.FindChild ("SlicedSprite (Row Outline)").GetComponent<UIDragScrollView> ().enabled = false;
					itemSubmitObj.transform.FindChild ("Tween").FindChild ("DaiPingJia").GetComponent<UIDragScrollView> ().enabled = false;
				}
				//最后设置为显示
				itemSubmitObj.SetActive (true);
			}
		}
	}

	//通过订单ID找到相对应的模型对像
	public EvaluationListModel GetEvaluationListModel(string order_id)
	{
		// A linear scan that returns the first order whose id matches.
		for(int i=0;i<evaluationListModelList.Count;i++)
		{
			if(order_id.Equals(evaluationListModelList[i].order_id))
				return evaluationListModelList[i];
		}
		return new EvaluationListModel();
	}

	/// <summary>
	/// The photos added to the form whose DaiPingJia object is given, in the order they were added.
	/// </summary>
	List<GameObject> FormImages (Transform daiPingJia)
	{
		// Photos are matched by their direct parent, and the list keeps the order in which they
		// were added.
		return UISpritsInSceneList.FindAll (image => image.transform.parent == daiPingJia);
	}

	//图片url转成texture
	IEnumerator LoadImage (string url, UITexture texture)
	{
		WWW www = new WWW (url);
		yield return www;
		if (www.isDone) {
			texture.mainTexture = www.texture;
		}
	}

	public void RemoveEvaluatedList ()
	{
		for (int i = 0; i < table.transform.childCount; i++) {
			GameObject obj = table.transform.GetChild (i).gameObject;
			Destroy (obj);
		}
		// Clearing the list together with the cards keeps FormImages from finding photos that are
		// being destroyed.
		UISpritsInSceneList.Clear ();
		//清除所有没用到的资源
		Resources.UnloadUnusedAssets ();
		//垃圾自动回收
		System.GC.Collect ();
	}
	
	public void LeftToRightDragAnim (GameObject fromObj, GameObject toObj)
	{
		//先将即将到达的界面移至左侧，再隐藏
		fromObj.transform.localPosition = new Vector3 (-840, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z);
		fromObj.SetActive (true);
		toObj.SetActive (true);
		StartCoroutine (LeftToRightDrag (fromObj, toObj));
		CompontFactory.bannerUI.BannerChange();
	}
	
	private IEnumerator LeftToRightDrag (GameObject fromObj, GameObject toObj)
	{
		// Over Config.animSpeed seconds the returning page slides to x = 0 and the current page
		// slides to x = 840.
		TweenPosition.Begin (fromObj, Config.animSpeed, new Vector3 (0, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z));
		TweenPosition.Begin (toObj, Config.animSpeed, new Vector3 (840, toObj.transform.localPosition.y, toObj.transform.localPosition.z));
		yield return new WaitForSeconds (Config.animSpeed);
		// Once the wait is over, clicks are allowed again. The page that left is hidden and its
		// cards are removed.
		Config.isClick = true;
		//切换状态后，上一个UI要隐去
		toObj.SetActive (false);
		//切换时先清除界面所有列表项
		RemoveEvaluatedList ();

	}
	
	
	
	
	
}
