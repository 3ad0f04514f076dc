/*
 * Builds and shows a flash-sale product detail page inside a copy of the onePayDetail template.
 * The data arrives in two parts: SetListParams stores the category and list models for the buy
 * step, and SetParams stores the OnePayInfoModel that Refresh renders. InitPage must create
 * productDetailObj before the page is enabled, because OnEnable calls Refresh, which fills titles,
 * price, stars, evaluations and intro images into it by fixed child names. Evaluation rows and
 * intro images are collected in UISpritsInSceneList so DestoryPage can release them with the page.
 * OnClick handles image zoom, input clearing and the buy transition.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;

public class OnePayDetailUI : MonoBehaviour
{
    //商品详情展示界面
    private OnePayInfoModel onePayInfoModel;
    //用户输入验证码与商家验证码是否匹配
    private bool isVerification;
    //banner界面
    public GameObject bannerUI;
    //订单提交页面
    public GameObject submitOnePayOrderUI;
    //评价item
    public GameObject evaluationItem;
    //介绍图片
    public GameObject imageIntro;
    //大图片显示区域panel
    public GameObject imagePanel;
    //大图片展示栏
    public GameObject bigImage;

    //商品详情页面
    public GameObject onePayDetail;

    //当前生产的image
    private GameObject showImageObj;

    //所有商品列表
    private List<GameObject> UISpritsInSceneList = new List<GameObject>();

    //当前商品对象
    private GameObject productDetailObj;

    /// <summary>
    /// Set by SetListParams and passed unchanged to SubmitOnePayOrderUI when BuyBtn is pressed.
    /// </summary>
    private OnePayCategoryModel onePayCategoryModel;
    private OnePayListModel onePayListModel;

    private int distance;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
        // Rebuilds the content only when coming from the flash-sale list or an order detail
        // (virtual or physical), not on every enable; OnePayDetail is then set as the current mode.
        if (Config.curUIMode == UIMode.OnePay || Config.curUIMode == UIMode.OnePayOrderDetailXuni || Config.curUIMode == UIMode.OnePayOrderDetailShiti)
        {
            Refresh();
        }

        // Written after the check, so the check sees the mode of the page that was current before
        // this one.
        Config.curUIMode = UIMode.OnePayDetail;
        Config.curUIObj = gameObject;
    }
    void OnDisable()
    {

    }

    public void InitPage()
    {
        //销毁子对象
        foreach (GameObject obj in Config.onePayDetailList)
        {
            // Destroys every copy tracked in the shared Config.onePayDetailList, so the list holds
            // exactly one copy once InitPage returns.
            Destroy(obj);
        }
        //清除存储物体的容器
        Config.onePayDetailList.Clear();

        //创建页面
        productDetailObj = NGUITools.AddChild(gameObject, onePayDetail);
        productDetailObj.SetActive(true);
        
        // The new copy is tracked in the shared list so the next InitPage removes it.
        Config.onePayDetailList.Add(productDetailObj);
    }

    public void DestoryPage()
    {
        // Releases the page copy and passes the evaluation rows and intro images collected by
        // Refresh to Config.Dealloc.
        Destroy(productDetailObj);
        productDetailObj = null;

        Config.Dealloc(UISpritsInSceneList);

    }

    /// <summary>
    /// Receives NGUI click messages named by button GameObject. ScreenBg clicks arrive here because
    /// Refresh points its UIButtonMessage at this object.
    /// </summary>
    private void OnClick(GameObject button)
    {
        switch (button.name)
        {
            case "ScreenBg":
                // Closing the zoom view destroys the enlarged copy, so each open creates a fresh
                // one.
                Destroy(showImageObj);
                imagePanel.SetActive(false);
                
                break;
            case "Image1":
            case "Image2":
            case "Image3":
            case "Image4":
            case "Image5":

                // The enlarged copy is a child of imagePanel's BigImage and takes the clicked
                // thumbnail's texture at its pixel size. For example, a 640×480 texture gives a
                // 640×480 widget.
                showImageObj = NGUITools.AddChild(imagePanel.transform.FindChild("BigImage").gameObject, bigImage);
                showImageObj.GetComponent<UITexture>().SetDimensions(button.GetComponent<UITexture>().mainTexture.width, button.GetComponent<UITexture>().mainTexture.height);
                showImageObj.GetComponent<UITexture>().mainTexture = button.GetComponent<UITexture>().mainTexture;
                showImageObj.SetActive(true);
                imagePanel.SetActive(true);

                break;
            case "AccountCloseBtn":
                // Clears the UIInput on the button's parent, so the button must be a direct child
                // of that input.
                button.transform.parent.GetComponent<UIInput>().value = "";
                break;
            case "BuyBtn":
                if (Config.isClick)
                {
                    // Passes the category and list models from SetListParams, not the
                    // OnePayInfoModel.
                    submitOnePayOrderUI.GetComponent<SubmitOnePayOrderUI>().SetParams(onePayCategoryModel, onePayListModel);

                    Config.uiObjStack.Push(Config.curUIObj);
                    RightToLeftDragAnim(submitOnePayOrderUI, Config.curUIObj);

                    Config.isClick = false;
                }
                break;

        }
    }

    public void SetParams(OnePayInfoModel onePayInfoModel)
    {
        this.onePayInfoModel = onePayInfoModel;
    }

    public void SetListParams(OnePayCategoryModel onePayCategoryModel, OnePayListModel onePayListModel)
    {
        this.onePayCategoryModel = onePayCategoryModel;
        this.onePayListModel = onePayListModel;
    }

    public void Refresh()
    {
        // Must be set on every refresh so closing the zoom view reaches this component's OnClick.
        imagePanel.transform.GetChild(0).FindChild("ScreenBg").GetComponent<UIButtonMessage>().target = gameObject;

        //标题
        productDetailObj.transform.FindChild("ProductDetail").FindChild("BannerTitle").GetChild(0).GetComponent<UILabel>().text = onePayInfoModel.activity_name;
        productDetailObj.transform.FindChild("ProductDetail").FindChild("ItemDetail1").GetChild(0).GetComponent<UILabel>().text = onePayInfoModel.comm_title;

        //商品
        StartCoroutine(LoadImage(onePayInfoModel.category_icon, productDetailObj.transform.FindChild("ProductDetail").FindChild("ItemDetail1").GetChild(1).GetComponent<UITexture>()));
        productDetailObj.transform.FindChild("ProductDetail").FindChild("ItemDetail1").GetChild(1).GetChild(0).GetComponent<UILabel>().text = onePayInfoModel.category_name;

        // The price gets the yuan sign; the integral value is shown as given.
        productDetailObj.transform.FindChild("ProductDetail").FindChild("ItemDetail2").GetChild(0).GetChild(0).GetComponent<UILabel>().text = "￥" + onePayInfoModel.comm_price;
        productDetailObj.transform.FindChild("ProductDetail").FindChild("ItemDetail2").GetChild(1).GetChild(0).GetComponent<UILabel>().text = onePayInfoModel.comm_Integral;

        productDetailObj.transform.FindChild("DetailScrollView").FindChild("Table").FindChild("Quest0").FindChild("Tween").FindChild("ProcessDetail").FindChild("EvaluationCount").GetComponent<UILabel>().text = "共有" + onePayInfoModel.count_comment + "人评价";
        productDetailObj.transform.FindChild("DetailScrollView").FindChild("Table").FindChild("Quest0").FindChild("Tween").FindChild("ProcessDetail").FindChild("ProcessLabel").GetComponent<UILabel>().text = onePayInfoModel.count_mark + "分";

        //评价星级修改
        int count=(int)(float.Parse(onePayInfoModel.count_mark)+0.5f);
        // count_mark is rounded half up: "3.6" becomes 4.1, truncated to 4, giving ic_star4. "0.2"
        // becomes 0 and is raised to 1, so at least one star sprite is used. float.Parse throws on
        // a non-numeric mark.
        if (count == 0)
        {
            count = 1;
        }
        productDetailObj.transform.FindChild("DetailScrollView").FindChild("Table").FindChild("Quest0").FindChild("Tween").FindChild("ProcessDetail").FindChild("EvaluationRate").GetComponent<UISprite>().spriteName = "ic_star" + count;

        //评价信息
        foreach (Evaluation evaluation in onePayInfoModel.evaluationList)
        {
            // Each evaluation row is added under EvaluationList and tied to the page's scroll
            // view, so dragging a row scrolls the page.
            GameObject evaluationListObj = productDetailObj.transform.FindChild("DetailScrollView").FindChild("Table").FindChild("Quest0").FindChild("Tween").FindChild("EvaluationList").gameObject;
            GameObject obj = NGUITools.AddChild(evaluationListObj, evaluationItem);

            obj.transform.FindChild("UserRate").GetComponent<UISprite>().spriteName = "ic_star" + evaluation.mark_stars;
            obj.transform.FindChild("UserName").GetComponent<UILabel>().text = evaluation.user_name;
            obj.transform.FindChild("UserContent").GetComponent<UILabel>().text = evaluation.content;
            obj.transform.FindChild("UserDateTime").GetComponent<UILabel>().text = evaluation.datetime;
            obj.GetComponent<UIDragScrollView>().scrollView = productDetailObj.transform.GetChild(0).GetComponent<UIScrollView>();
            // Evaluation images fill Image1, Image2 and so on in order. Only the slots that
            // receive an image are activated.
            for (int i = 0; i < evaluation.imageList.Count; i++)
            {
                obj.transform.FindChild("Image" + (i + 1)).GetComponent<UIDragScrollView>().scrollView = productDetailObj.transform.GetChild(0).GetComponent<UIScrollView>();
                StartCoroutine(LoadImage(evaluation.imageList[i], obj.transform.FindChild("Image" + (i + 1)).GetComponent<UITexture>()));
                obj.transform.FindChild("Image" + (i + 1)).gameObject.SetActive(true);
            }
            // Asks the grid to lay out the new rows on its next update.
            evaluationListObj.GetComponent<UIGrid>().repositionNow = true;
            obj.SetActive(true);

            // Tracked so DestoryPage can release it together with the page.
            UISpritsInSceneList.Add(obj);
        }

        //商品详情
        GameObject introduction = productDetailObj.transform.FindChild("DetailScrollView").FindChild("Table").FindChild("Quest1").FindChild("Tween").FindChild("Introduction").GetChild(0).gameObject;

        int length=1;
        // Label height grows in steps of 25 characters, truncated. A 60-character intro gives 2.4,
        // truncated to 2 rows, so 190 high. Anything under 50 characters gets one row of 95.
        if (onePayInfoModel.comm_intro.Length < 25)
        {
            
            length =1;
        }
        else
        {
            length=(int)((float)onePayInfoModel.comm_intro.Length/25);
        }

        introduction.GetComponent<UILabel>().SetDimensions(800, length*95);
        introduction.GetComponent<UILabel>().text = onePayInfoModel.comm_intro;

        //介绍图片
        int imageIndex = 0;

        // Intro images start 177 below the label's bottom and stack 370 apart. With label y = -100
        // and height 190, the first sits at -467 and the second at -837.
        float y = introduction.transform.localPosition.y - introduction.GetComponent<UILabel>().height-177;
        foreach (string url in onePayInfoModel.introImageList)
        {
            GameObject obj = NGUITools.AddChild(productDetailObj.transform.FindChild("DetailScrollView").FindChild("Table").FindChild("Quest1").FindChild("Tween").FindChild("Introduction").gameObject, imageIntro);
            obj.GetComponent<UIDragScrollView>().scrollView = productDetailObj.transform.GetChild(0).GetComponent<UIScrollView>();
            StartCoroutine(LoadImage(url, obj.GetComponent<UITexture>()));
            obj.transform.localPosition = new Vector3(0, y - 370 * imageIndex, 0);
            obj.SetActive(true);

            UISpritsInSceneList.Add(obj);
            imageIndex++;
        }
    }
    //从右往左拖动动画
    public void RightToLeftDragAnim(GameObject fromObj, GameObject toObj)
    {
        // The incoming page is parked at x = 840 before activation runs its OnEnable.
        fromObj.transform.localPosition = new Vector3(840, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z);
        fromObj.SetActive(true);
        toObj.SetActive(true);

        StartCoroutine(RightToLeftDrag(fromObj, toObj));
        bannerUI.GetComponent<BannerUI>().BannerChange();
    }
    //从右往左拖动图片
    IEnumerator RightToLeftDrag(GameObject fromObj, GameObject toObj)
    {
        // The incoming page moves from 840 to 0 and the outgoing page moves to -840, both over
        // Config.animSpeed seconds.
        TweenPosition.Begin(fromObj, Config.animSpeed, new Vector3(0, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z));
        TweenPosition.Begin(toObj, Config.animSpeed, new Vector3(-840, toObj.transform.localPosition.y, toObj.transform.localPosition.z));

        yield return new WaitForSeconds(Config.animSpeed);

        // The click gate reopens and the old page is hidden only after the tween time.
        Config.isClick = true;
        toObj.SetActive(false);
    }

    IEnumerator LoadImage(string url, UITexture texture)
    {
        // An empty URL starts no download, and a failed download leaves the texture unchanged.
        if (!string.Empty.Equals(url))
        {
            WWW www = new WWW(url);
            yield return www;
            if (www.error == null)
            {
                texture.mainTexture = www.texture;
            }
        }
    }

    /// <summary>
    /// Resizes the widget to the downloaded image's pixel size before showing it.
    /// </summary>
    IEnumerator LoadOriginalImage(string url, UITexture texture)
    {
        WWW www = new WWW(url);
        yield return www;
        if (www.isDone)
        {
            Texture2D image = www.texture;
            texture.SetDimensions(image.width, image.height);
            texture.mainTexture = image;
        }
    }

}
