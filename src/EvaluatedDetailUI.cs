/*
 * Shows a review form for one completed order and sends the review to the server. SetOrderInfo
 * (type 1) or SetOnePayOrderInfo (type 2) must run before the panel is enabled, because OnEnable
 * calls Refresh, which builds the form from the chosen model. Photos come from the Android
 * activity's TakePhoto call; AlbumCallback then waits and adds up to five thumbnails, which
 * DelImageBtn can remove. On submit, star sprite names and thumbnail textures are read back into a
 * SubmitEvaluationModel. ExecuteAnim pops the previous panel and requests its order list, and
 * EnterMyOrder or EnterOnePayOrder slide that panel back in once Config.isClick allows it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//已完成评价详情界面管理器
public class EvaluatedDetailUI : MonoBehaviour {

    /// <summary>
    /// Number of thumbnails currently added, which is also the slot index for the next one.
    /// WaitSaveImage raises it, DelImageBtn lowers it and OnDisable resets it to 0.
    /// </summary>
    private int imageIndex;                                                                     //当前图片索引
    private MyOrderModel myOrderModel;                                                          //订单信息
    private OnePayOrderListModel onePayOrderListModel;                                          //特惠课程订单信息
    private SubmitEvaluationModel submitEvaluationModel;                                        //评论信息
    private GameObject detailObj;                                                               //已完成列表container
    /// <summary>
    /// Thumbnails in display order; a thumbnail's position in this list decides both its x slot and
    /// which of img1..img5 it fills on submit.
    /// </summary>
    private List<GameObject> UISpritsInSceneList = new List<GameObject>();                      //图片管理
    /// <summary>
    /// 1 selects myOrderModel and 2 selects onePayOrderListModel in Refresh and on submit; any
    /// other value fills neither product block nor any order ids.
    /// </summary>
    private int type;                                                                           //判断类型
    /// <summary>
    /// Panel popped from Config.uiObjStack in ExecuteAnim; EnterMyOrder and EnterOnePayOrder later
    /// slide it back in.
    /// </summary>
    private GameObject myOrder;                                                                 //订单Panel

    public GameObject imageItem;                                                                //图片预制体
    public GameObject detail;                                                                   //已完成列表预制体

    void Start () 
    {   
	
	}

    void Update() 
    {

    }

    void OnEnable()
    {
        Config.curUIMode = UIMode.SaveCommentInfo;
        Config.curUIObj = this.gameObject;

        // Refresh reads type and the matching model, so a setter must have run before the panel
        // becomes active.
        Refresh();
    }

    void OnDisable()
    {
        // Clearing the index, the thumbnail list and the form instance means the next OnEnable
        // starts from an empty form with photos placed from slot 0 again.
        imageIndex = 0;
        Config.Dealloc(UISpritsInSceneList);
        Destroy(detailObj);
    }

    void OnClick(GameObject button)
    {
        switch (button.name)
        {
            case "AddImageBtn":

                // Works only on Android: it calls TakePhoto on the current Unity activity with the
                // slot index and the literal "EvaluatedDetail". AlbumCallback later receives the
                // saved file name.
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("TakePhoto", imageIndex, "EvaluatedDetail");

                break;
            case "Touch1":
                // The touch target's number picks the star sprite, e.g. "Touch3" gives "ic_star3";
                // on submit the "ic_star" prefix is stripped again to give the mark "3". The five
                // Touch cases do the same thing.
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
            case "DelImageBtn": 

                // The delete button is a child of its thumbnail, so its parent is the thumbnail to
                // remove.
                GameObject parentObj = button.transform.parent.gameObject;

                if (UISpritsInSceneList.Contains(parentObj))
                {
                    UISpritsInSceneList.Remove(parentObj);
                }

                // Moves the remaining thumbnails left to close the gap: slot x is -331.07 + 116 *
                // i, so after deleting the middle of three photos the other two sit at -331.07 and
                // -215.07.
                for (int i = 0; i < UISpritsInSceneList.Count; i++)
                {
                    UISpritsInSceneList[i].transform.localPosition = new Vector3(-331.07f + 116 * (i), -454, 0);
                }

                // There is now at least one free slot, so the add button moves to the first free
                // slot and is shown again even if five photos had hidden it.
                if (UISpritsInSceneList.Count < 5)
                {
                    detailObj.transform.FindChild("DaiPingJia").FindChild("AddImageBtn").transform.localPosition = new Vector3(-331.07f + 116 * (UISpritsInSceneList.Count), -454, 0);
                    detailObj.transform.FindChild("DaiPingJia").FindChild("AddImageBtn").gameObject.SetActive(true);
                }

                // Keeps imageIndex equal to the thumbnail count so the next photo lands in the
                // first free slot.
                imageIndex--;
                Destroy(parentObj);

                break;
            case "MyEvaluatedSubmitBtn":

                submitEvaluationModel = new SubmitEvaluationModel();
                submitEvaluationModel.user_id = Config.curUserInfo.user_id;
                submitEvaluationModel.user_name = Config.curUserInfo.user_name;

                // Order id, shop id and trade number come from different fields depending on which
                // kind of order was set.
                switch (type)
                {
                    case 1:
                        submitEvaluationModel.order_id = myOrderModel.order_id;
                        submitEvaluationModel.shops_id = myOrderModel.shops_id;
                        submitEvaluationModel.trade_num = myOrderModel.trade_num;
                        break;
                    case 2:
                        submitEvaluationModel.order_id = onePayOrderListModel.order_comm_id;
                        submitEvaluationModel.shops_id = onePayOrderListModel.comm_shops_id;
                        submitEvaluationModel.trade_num = onePayOrderListModel.order_trade_num;
                        break;
                }

                submitEvaluationModel.content = button.transform.parent.FindChild("Input").GetComponent<UIInput>().value;
                // Each mark is the star sprite name without its prefix, e.g. "ic_star4" gives "4".
                // These lookups expect the submit button to share a parent with Input and
                // ScoreTitle.
                submitEvaluationModel.service_mark = button.transform.parent.FindChild("ScoreTitle").FindChild("FuwuTitle").FindChild("Star").GetComponent<UISprite>().spriteName.Replace("ic_star", string.Empty);
                submitEvaluationModel.food_mark = button.transform.parent.FindChild("ScoreTitle").FindChild("HuoshiTitle").FindChild("Star").GetComponent<UISprite>().spriteName.Replace("ic_star", string.Empty);
                submitEvaluationModel.coach_mark = button.transform.parent.FindChild("ScoreTitle").FindChild("FuDaoTitle").FindChild("Star").GetComponent<UISprite>().spriteName.Replace("ic_star", string.Empty);

                // List order decides the field: the first thumbnail becomes img1 and so on. Adding
                // photos stops at five, so index 4 is the highest reached.
                for (int i = 0; i < UISpritsInSceneList.Count; i++)
                {
                    Texture2D texture = (Texture2D)UISpritsInSceneList[i].GetComponent<UITexture>().mainTexture;

                    switch (i)
                    {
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

                // The review text must be non-null and not empty or whitespace only. Otherwise a
                // toast is shown and nothing is posted; the images are already encoded by this
                // point either way.
                if (submitEvaluationModel.content != null && !string.Empty.Equals(submitEvaluationModel.content.Trim()))
                {
                    CompontFactory.httpPost.HttpSaveCommentInfo(submitEvaluationModel, this.gameObject);
                }
                else
                {
                    CompontFactory.httpPost.ToastHint(Location.ContentNull);
                }

                break;
        }
    }

    //执行动画
    public void ExecuteAnim()
    {
        // The name of the panel under this one decides which list is fetched: regular orders for
        // MyOrderPanel, and the other order list for anything else.
        myOrder = (GameObject)Config.uiObjStack.Pop();

        if (myOrder.name.Contains("MyOrderPanel"))
        {
            CompontFactory.httpPost.HttpFindOrderListByStatus(Config.curUserInfo.user_id, string.Empty, this.gameObject);
        }
        else
        {
            CompontFactory.httpPost.HttpFindHappyOrderInfoByUserId(Config.curUserInfo.user_id, string.Empty, this.gameObject);
        }
    }

    //进入我的订单界面
    public void EnterMyOrder(List<MyOrderModel> myOrderModelList)
    {
        // Config.isClick blocks overlapping transitions: it is cleared here and set again when
        // LeftToRightDrag finishes.
        if (Config.isClick)
        {
            myOrder.GetComponent<MyOrderUI>().SetMyOrderModelList(myOrderModelList);
            // This panel is pushed so a later back action can return to it.
            Config.uiObjStack.Push(Config.curUIObj);
            LeftToRightDragAnim(myOrder, Config.curUIObj);
            Config.isClick = false;
        }
    }

    //进入我的订单界面
    public void EnterOnePayOrder(List<OnePayOrderListModel> onePayOrderListModelList)
    {
        // The list is handed over before the isClick check, so the panel gets the new data even
        // when the slide is skipped.
        myOrder.GetComponent<MyOnePayOrderUI>().SetOnePayListModelList(onePayOrderListModelList);

        if (Config.isClick)
        {
            Config.uiObjStack.Push(Config.curUIObj);
            LeftToRightDragAnim(myOrder, Config.curUIObj);
            Config.isClick = false;
        }
    }

    //相机保存图片完成回调
    public void AlbumCallback(string imageName)
    {
        // The delay runs in a coroutine so that the callback returns immediately.
        StartCoroutine(WaitSaveImage(imageName));
    }
    //设置订单信息
    public void SetOrderInfo(MyOrderModel myOrderModel) 
    {
        this.type = 1;
        this.myOrderModel = myOrderModel;
    }
    //设置特惠课程订单信息
    public void SetOnePayOrderInfo(OnePayOrderListModel onePayOrderListModel) 
    {
        this.type = 2;
        this.onePayOrderListModel = onePayOrderListModel;
    }

    //刷新
    public void Refresh()
    {
        // A new form instance is made on every enable and destroyed in OnDisable.
        detailObj = NGUITools.AddChild(this.gameObject, detail);

        // The default score labels are set first because a type 2 order with comm_type "2"
        // replaces them below.
        detailObj.transform.FindChild("DaiPingJia").FindChild("ScoreTitle").FindChild("FuwuTitle").GetComponent<UILabel>().text = "服务";
        detailObj.transform.FindChild("DaiPingJia").FindChild("ScoreTitle").FindChild("HuoshiTitle").GetComponent<UILabel>().text = "伙食";
        detailObj.transform.FindChild("DaiPingJia").FindChild("ScoreTitle").FindChild("FuDaoTitle").GetComponent<UILabel>().text = "辅导";

        switch (type)
        {
            case 1:

                detailObj.transform.FindChild("DaiPingJia").FindChild("Product").gameObject.SetActive(true);
                detailObj.transform.FindChild("DaiPingJia").FindChild("Product2").gameObject.SetActive(false);
                detailObj.transform.FindChild("Title").GetComponent<UILabel>().text = myOrderModel.shops_title;
                detailObj.transform.FindChild("DaiPingJia").FindChild("Product").FindChild("Detail").GetComponent<UILabel>().text = myOrderModel.shops_intro;

                // The category name decides the duration unit: the shown category counts in days,
                // any other in months.
                if (myOrderModel.category_name.Equals("临时托"))
                {
                    detailObj.transform.FindChild("DaiPingJia").FindChild("Product").FindChild("Time").GetComponent<UILabel>().text = myOrderModel.order_day + "天";
                }
                else
                {
                    detailObj.transform.FindChild("DaiPingJia").FindChild("Product").FindChild("Time").GetComponent<UILabel>().text = myOrderModel.order_day + "个月";
                }

                detailObj.transform.FindChild("DaiPingJia").FindChild("Product").FindChild("Price").GetComponent<UILabel>().text = "￥" + myOrderModel.order_count_price;

                StartCoroutine(LoadImage(myOrderModel.shops_cover_img, detailObj.transform.FindChild("DaiPingJia").FindChild("Product").FindChild("Image").GetComponent<UITexture>()));
               
                break;
            case 2:

                detailObj.transform.FindChild("DaiPingJia").FindChild("Product").gameObject.SetActive(false);
                detailObj.transform.FindChild("DaiPingJia").FindChild("Product2").gameObject.SetActive(true);
                detailObj.transform.FindChild("Title").GetComponent<UILabel>().text = onePayOrderListModel.comm_title;
                detailObj.transform.FindChild("DaiPingJia").FindChild("Product2").FindChild("Detail").GetComponent<UILabel>().text = onePayOrderListModel.comm_title;
                detailObj.transform.FindChild("DaiPingJia").FindChild("Product2").FindChild("CategoryName").GetComponent<UILabel>().text = onePayOrderListModel.category_name;
                StartCoroutine(LoadImage(onePayOrderListModel.category_icon, detailObj.transform.FindChild("DaiPingJia").FindChild("Product2").FindChild("CategoryImg").GetComponent<UITexture>()));
                // The price line shows the money amount plus the points cost.
                detailObj.transform.FindChild("DaiPingJia").FindChild("Product2").FindChild("Price").GetComponent<UILabel>().text = "￥" + onePayOrderListModel.order_count_price + " + " + onePayOrderListModel.comm_Integral + "积分";
                StartCoroutine(LoadImage(onePayOrderListModel.comm_imgurl, detailObj.transform.FindChild("DaiPingJia").FindChild("Product2").FindChild("Image").GetComponent<UITexture>()));

                // Only the three row labels change; on submit those rows are still read into
                // service_mark, food_mark and coach_mark.
                if (onePayOrderListModel.comm_type.Equals("2"))
                {
                    detailObj.transform.FindChild("DaiPingJia").FindChild("ScoreTitle").FindChild("FuwuTitle").GetComponent<UILabel>().text = "产品";
                    detailObj.transform.FindChild("DaiPingJia").FindChild("ScoreTitle").FindChild("HuoshiTitle").GetComponent<UILabel>().text = "售后";
                    detailObj.transform.FindChild("DaiPingJia").FindChild("ScoreTitle").FindChild("FuDaoTitle").GetComponent<UILabel>().text = "物流";
                }

                break;
        }

        detailObj.SetActive(true);
    }

    //等待相机保存图片
    IEnumerator WaitSaveImage(string imageName)
    {
        // A fixed one-second wait comes before the file is read from persistent storage.
        yield return new WaitForSeconds(1.0f);

        GameObject imageObj = NGUITools.AddChild(detailObj.transform.FindChild("DaiPingJia").gameObject, imageItem);
        // The new photo takes slot imageIndex and the add button moves one slot right; with
        // imageIndex 0 the photo is at x -331.07 and the button at -215.07.
        imageObj.transform.localPosition = new Vector3(-331.07f + 116 * imageIndex, -454, 0);
        detailObj.transform.FindChild("DaiPingJia").FindChild("AddImageBtn").localPosition = new Vector3(-331.07f + 116 * (imageIndex + 1), -454, 0);

        StartCoroutine(LoadTexture(imageName, imageObj.GetComponent<UITexture>()));

        imageObj.name = "ImageItem" + imageIndex;
        imageObj.SetActive(true);

        // The photo is registered before the count check, so the fifth photo makes imageIndex 5
        // and hides the add button.
        UISpritsInSceneList.Add(imageObj);
        imageIndex++;

        if (imageIndex >= 5)
        {
            detailObj.transform.FindChild("DaiPingJia").FindChild("AddImageBtn").gameObject.SetActive(false);
        }
    }

    //加载手机SDCard图片
    IEnumerator LoadTexture(string imageName, UITexture texture)
    {
        string path = "file://" + Application.persistentDataPath + "/" + imageName;
        print("EvaluatedDetailUI path==> " + path);
        WWW www = new WWW(path);
        yield return www;

        if (www.error == null)
        {
            texture.mainTexture = www.texture;
        }
    }

    //加载网络图片
    IEnumerator LoadImage(string url, UITexture texture)
    {
        WWW www = new WWW(url);
        yield return www;

        if (www.isDone)
        {
            texture.mainTexture = www.texture;
        }
    }

    //从左往右移动动画
    public void LeftToRightDragAnim(GameObject fromObj, GameObject toObj)
    {
        // The incoming panel starts 840 units to the left and both panels are active while they
        // move together.
        fromObj.transform.localPosition = new Vector3(-840, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z);
        fromObj.SetActive(true);
        toObj.SetActive(true);
        StartCoroutine(LeftToRightDrag(fromObj, toObj));
        CompontFactory.bannerUI.BannerChange();
    }

    //从左往右移动动画
    IEnumerator LeftToRightDrag(GameObject fromObj, GameObject toObj)
    {
        // Both tweens run for Config.animSpeed: the incoming panel goes to x 0 and the outgoing
        // one to x 840.
        TweenPosition.Begin(fromObj, Config.animSpeed, new Vector3(0, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z));
        TweenPosition.Begin(toObj, Config.animSpeed, new Vector3(840, toObj.transform.localPosition.y, toObj.transform.localPosition.z));

        yield return new WaitForSeconds(Config.animSpeed);

        // After the tween time, clicks are allowed again and the outgoing panel is hidden.
        Config.isClick = true;
        toObj.SetActive(false);
    }
}
