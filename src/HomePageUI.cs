/*
 * Runs the home page: a timed image carousel, a search box with live suggestions, entry buttons
 * that open other pages, and a new-message icon. Most actions send a request through
 * CompontFactory.httpPost and pass this object along. Public methods such as HttpQueryCallback,
 * ExecuteAnim, EnterOnePayUI and SliderImageHandler take results in and either fill the page or
 * slide to the next one. Every page change checks Config.isClick, pushes the current page on
 * Config.uiObjStack, slides the new page in, and blocks navigation until the slide ends. Update
 * drives the carousel once the slide textures are ready.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HomePageUI : MonoBehaviour
{
    public GameObject productListUI;
    public GameObject bannerUI;
    public GameObject loginBtn;
    public GameObject queryList;
    public GameObject queryGrid;
    public GameObject queryItem;
    public GameObject productGrid;
    public GameObject productItem;
    public GameObject featureItem;
    public GameObject hongbaoUI;
    public GameObject onepayUI;
    public GameObject guanlianUI;
    public GameObject messageBtn;
    public GameObject sliderImg1;
    public GameObject sliderImg2;
    /// <summary>
    /// Alternation counter for OnChangeQuery. A suggestion request is sent only while it is 0,
    /// which flips it to 1, and the next non-empty change sets it back to 0 without sending.
    /// </summary>
    int count = 0;
    /// <summary>
    /// Pool of suggestion rows under queryGrid, reused from one result to the next; RemoveItem
    /// empties it when the rows are destroyed.
    /// </summary>
    List<GameObject> _gridItemList = new List<GameObject>();
    /// <summary>
    /// Chooses what HttpQueryCallback does: false fills the suggestion list, true (set by
    /// FindNullCallback) opens guanlianUI with the results instead.
    /// </summary>
    bool isSearchBtn = false;
    /// <summary>
    /// One texture per slide, in list order; entries stay null until DownloadImge reaches them.
    /// </summary>
    Texture2D[] sliderImgs;
    public bool isStartSlider = false;
    /// <summary>
    /// Time.time of the last slide change, so AnimSlider can wait five seconds between slides.
    /// </summary>
    float sliderTime = 0;
    /// <summary>
    /// Index of the slide shown next; AnimSlider wraps it to 0 once it passes the end.
    /// </summary>
    int sliderIndex = 0;

    void Start()
    {
        CompontFactory.httpPost.HttpGetAddressList();
        CompontFactory.httpPost.HttpFindSlidesImgs("111", gameObject);
    }
    void Update()
    {
        AnimSlider();
    }
    //定点事件处理
    private void OnClick(GameObject button)
    {
        // Clicks are dispatched by the clicked object's name, so renaming a button in the scene
        // disconnects it without any error.
        switch (button.name)
        {
            case "SeatchBtn":
                // An empty search box only shows a toast. Otherwise products are searched with the
                // box text and the fixed arguments "0" and "1"; ExecuteAnim is the method that
                // shows such a result.
                if (!string.Empty.Equals(transform.FindChild("SearchInput").GetComponent<UIInput>().value))
                {
                    CompontFactory.httpPost.HttpSearchProductByCategoryId(transform.FindChild("SearchInput").GetComponent<UIInput>().value, "0", "1", gameObject);
                }
                else
                {
                    CompontFactory.httpPost.ToastHint(Location.SearchNull);
                }
                break;
            case "HongBaoBtn":
                // The HongBao and Yiyuan entries need a signed-in user, so a null or empty user_id
                // opens the login page instead.
                if (Config.curUserInfo.user_id != null && !string.Empty.Equals(Config.curUserInfo.user_id))
                {
                    CompontFactory.httpPost.HttpFindRedStartTime(Config.curUserInfo.user_id, gameObject);
                }
                else
                {
                    CompontFactory.enterLoginEvent.EnterLoginUI(Config.curUIObj);
                }

                break;
            case "YiyuanBtn":
                if (Config.curUserInfo.user_id != null && !string.Empty.Equals(Config.curUserInfo.user_id))
                {
                    CompontFactory.httpPost.HttpFindListHappyCategory(Config.curUserInfo.user_id, gameObject);
                }
                else
                {
                    CompontFactory.enterLoginEvent.EnterLoginUI(Config.curUIObj);
                }

                break;
            case "ShareBtn":
            // Both buttons fall through to the same placeholder toast.
            case "ChoujiangBtn":
                CompontFactory.httpPost.ToastHint("暂未开放，敬请期待！");
                break;

        }
    }

    void OnEnable()
    {
        // Restarting the timer makes the first slide change wait a full five seconds after the
        // page reappears.
        sliderTime = Time.time;
        // The carousel resumes only when every slide texture is present; before the download has
        // finished, DownloadImge sets the flag itself.
        isStartSlider = sliderImgs != null && Array.IndexOf(sliderImgs, null) < 0;
        Config.curUIMode = UIMode.HomePage;
        Config.curUIObj = gameObject;
        queryList.SetActive(false);
        // Puts the suggestion list back in place, because the page-slide animation moved it to x
        // -840 when the page was left.
        queryList.transform.localPosition = new Vector3(-83.9f, -236.22f, 700);
        // Signed-in users get a new-message check each time the page shows; SetNewMessage is what
        // updates the icon.
        if (Config.curUserInfo.user_id != null && !string.Empty.Equals(Config.curUserInfo.user_id))
        {
            CompontFactory.httpPost.HttpNewMessage(Config.curUserInfo.user_id, gameObject);
        }
    }
    void OnDisable()
    {
        // Stops the carousel while hidden (OnEnable starts it again) and returns the search
        // callback to suggestion mode.
        isStartSlider = false;
        isSearchBtn = false;
    }
    /// <summary>
    /// 设置消息
    /// </summary>
    public void SetNewMessage()
    {
        // "0" means no new messages; any other value shows the new-message icon. The button's
        // normalSprite is set too, so NGUI does not restore the old icon when a hover or press
        // ends.
        if (Config.isNewMessage.Equals("0"))
        {
            messageBtn.transform.GetChild(0).GetComponent<UISprite>().spriteName = "ic_message_nor";
            messageBtn.transform.GetComponent<UIButton>().normalSprite = "ic_message_nor";
        }
        else
        {
            messageBtn.transform.GetChild(0).GetComponent<UISprite>().spriteName = "ic_message_new";
            messageBtn.transform.GetComponent<UIButton>().normalSprite = "ic_message_new";
        }
    }
    /// <summary>
    /// 从右到左滑动
    /// </summary>
    public void RightToLeftDragAnim(GameObject fromObj, GameObject toObj)
    {
        // The incoming page starts one screen width (840 units) to the right. Both pages stay
        // active during the slide, and the outgoing one is hidden when it ends.
        fromObj.transform.localPosition = new Vector3(840, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z);
        fromObj.SetActive(true);
        toObj.SetActive(true);
        StartCoroutine(RightToLeftDrag(fromObj, toObj));
        CompontFactory.bannerUI.BannerChange();
    }
    IEnumerator RightToLeftDrag(GameObject fromObj, GameObject toObj)
    {
        TweenPosition.Begin(fromObj, Config.animSpeed, new Vector3(0, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z));
        TweenPosition.Begin(toObj, Config.animSpeed, new Vector3(-840, toObj.transform.localPosition.y, toObj.transform.localPosition.z));
        // The suggestion list slides off together with the page, which is why OnEnable and
        // OnChangeQuery reset it.
        TweenPosition.Begin(queryList, Config.animSpeed, new Vector3(-840, queryList.transform.localPosition.y, transform.localPosition.z));
        yield return new WaitForSeconds(Config.animSpeed);
        // Navigation is enabled again only after the tween time, so clicks made during a slide
        // cannot start a second transition.
        Config.isClick = true;
        toObj.SetActive(false);
    }

    /// <summary>
    /// 进入红包UI
    /// </summary>
    public void EnterHongBaoUI(string hour, string minute, string second)
    {
        // The timer is set even while a slide is running, so the red-envelope page always shows
        // the latest time.
        hongbaoUI.GetComponent<HongBaoUI>().SetTime(hour, minute, second);
        if (Config.isClick)
        {
            // Pushing the home page first lets a back action pop it again.
            Config.uiObjStack.Push(Config.curUIObj);
            RightToLeftDragAnim(hongbaoUI, Config.curUIObj);
            Config.isClick = false;
        }
    }
    /// <summary>
    /// 一元分类
    /// </summary>
    public void SetOnePayCategoryModelList(List<OnePayCategoryModel> onePayCategoryModelList)
    {
        onepayUI.GetComponent<OnePayUI>().SetOnePayCategoryModelList(onePayCategoryModelList);
        // After the categories are stored, the item list is requested with argument "1";
        // EnterOnePayUI is the method that opens the page.
        CompontFactory.httpPost.HttpFindListHappyShopping("1", gameObject);
    }
    /// <summary>
    /// 进入一元购UI
    /// </summary>
    public void EnterOnePayUI(List<OnePayListModel> onePayListModelList)
    {
        onepayUI.GetComponent<OnePayUI>().SetOnePayList(onePayListModelList);
        if (Config.isClick)
        {
            Config.uiObjStack.Push(Config.curUIObj);
            RightToLeftDragAnim(onepayUI, Config.curUIObj);
            Config.isClick = false;
        }
    }
    /// <summary>
    /// 查询数据改变事件
    /// </summary>
    public void OnChangeQuery()
    {
        // Removes any TweenPosition left on queryList by the page-slide animation before the list
        // is used again.
        if (queryList.GetComponent<TweenPosition>() != null)
        {
            Destroy(queryList.GetComponent<TweenPosition>());
        }
        string searchName = transform.FindChild("SearchInput").GetComponent<UIInput>().value;
        if (string.Empty.Equals(searchName))
        {
            // An empty box clears every suggestion row and hides the list.
            RemoveItem();
        }
        else
        {
            // Only every other non-empty change sends a request. For example, typing "a", "ab",
            // "abc" sends for "a" and "abc" but not for "ab". Emptying the box does not reset
            // count.
            if (count == 0)
            {
                CompontFactory.httpPost.HttpSearchSchool(searchName, gameObject);
                count++;
            }
            else
            {
                count = 0;
            }

        }
    }
    /// <summary>
    /// HTTP QUERY回调
    /// </summary>
    public void HttpQueryCallback()
    {
        if (!isSearchBtn)
        {
            // An empty result leaves the current rows as they are.
            if (Config.findSchoolNameList.Count > 0)
            {
                // Existing rows are reused first, and new rows are created only for results beyond
                // the pool. Surplus rows from a longer earlier result are hidden.
                if (_gridItemList.Count >= Config.findSchoolNameList.Count)
                {
                    for (int i = 0; i < _gridItemList.Count; i++)
                    {
                        if (i < Config.findSchoolNameList.Count)
                        {
                            _gridItemList[i].transform.GetChild(0).GetComponent<UILabel>().text = Config.findSchoolNameList[i];
                            
                            // Tying each row to the list's scroll view lets a drag on the row
                            // scroll the list.
                            _gridItemList[i].GetComponent<UIDragScrollView>().scrollView = queryList.GetComponent<UIScrollView>();
                            _gridItemList[i].SetActive(true);
                        }
                        else
                        {
                            _gridItemList[i].SetActive(false);
                        }
                    }
                }
                else
                {
                    // The pool is smaller than the result, so every pooled row is reused and the
                    // missing rows are created from queryItem.
                    for (int i = 0; i < _gridItemList.Count; i++)
                    {
                        if (i < Config.findSchoolNameList.Count)
                        {
                            _gridItemList[i].transform.GetChild(0).GetComponent<UILabel>().text = Config.findSchoolNameList[i];
                            
                            _gridItemList[i].GetComponent<UIDragScrollView>().scrollView = queryList.GetComponent<UIScrollView>();
                            _gridItemList[i].SetActive(true);
                        }
                    }
                    for (int i = _gridItemList.Count; i < Config.findSchoolNameList.Count; i++)
                    {
                        GameObject item = NGUITools.AddChild(queryGrid, queryItem);
                        item.transform.GetChild(0).GetComponent<UILabel>().text = Config.findSchoolNameList[i];
                        
                        item.GetComponent<UIDragScrollView>().scrollView = queryList.GetComponent<UIScrollView>();
                        item.SetActive(true);
                        _gridItemList.Add(item);

                    }
                }
                // Asks UIGrid to lay out the rows again on its next update, after rows were shown,
                // hidden or added.
                queryGrid.GetComponent<UIGrid>().repositionNow = true;
                queryList.SetActive(true);
            }
        }
        else
        {
            // In search-button mode the results go to guanlianUI together with the box text, and
            // the page slides to it.
            if (Config.isClick)
            {
                guanlianUI.GetComponent<GuanLianUI>().SetSearchName(transform.FindChild("SearchInput").GetComponent<UIInput>().value, Config.findSchoolNameList);
                Config.uiObjStack.Push(Config.curUIObj);
                RightToLeftDragAnim(guanlianUI, Config.curUIObj);
                Config.isClick = false;
            }
        }
    }
    /// <summary>
    /// HTTP查询无结果
    /// </summary>
    public void HttpQueryNull()
    {
        RemoveItem();
    }
    /// <summary>
    /// 查询无结果回调函数
    /// </summary>
    public void FindNullCallback()
    {
        isSearchBtn = true;
        string searchName = transform.FindChild("SearchInput").GetComponent<UIInput>().value;
        CompontFactory.httpPost.HttpSearchSchool(searchName, gameObject);
    }

    /// <summary>
    /// 删除查询条目
    /// </summary>
    public void RemoveItem()
    {
        // Destroy takes effect at the end of the frame, so childCount stays the same during the
        // loop and every child is removed. The pool is emptied so that HttpQueryCallback builds
        // fresh rows next time.
        _gridItemList.Clear();
        for (int i = 0; i < queryGrid.transform.childCount; i++)
        {
            GameObject item = queryGrid.transform.GetChild(i).gameObject;
            Destroy(item);
            queryGrid.GetComponent<UIGrid>().Reposition();
        }
        // The result list is shared, so anything else reading Config.findSchoolNameList also sees
        // it empty.
        Config.findSchoolNameList.Clear();
        queryList.SetActive(false);
    }
    /// <summary>
    /// 执行动画
    /// </summary>
    public void ExecuteAnim(int pagecount, int totalpages, List<ProductInfoListModel> productInfoList)
    {
        // Ignored while a slide is running. The old product rows are cleared first, so the list
        // shows only this result.
        if (Config.isClick)
        {
            RemoveProductItem();
            ShowProductList(productInfoList);
            Config.uiObjStack.Push(Config.curUIObj);
            RightToLeftDragAnim(productListUI, Config.curUIObj);
            // ProductListUI receives the page number, the total page count, 0 and the current
            // search text.
            productListUI.GetComponent<ProductListUI>().SetParams(pagecount, totalpages, 0, transform.FindChild("SearchInput").GetComponent<UIInput>().value);
            Config.isClick = false;
        }
    }
    /// <summary>
    /// 显示商品视图
    /// </summary>
    public void ShowProductList(List<ProductInfoListModel> productInfoList)
    {

        int size = productInfoList.Count;
        foreach (ProductInfoListModel info in productInfoList)
        {
            GameObject item = NGUITools.AddChild(productGrid, productItem);
            item.transform.FindChild("ProductId").GetComponent<UILabel>().text = info.shops_id;
            item.transform.FindChild("ProductName").GetComponent<UILabel>().text = info.shops_title;
            item.transform.FindChild("ProductDetail").GetComponent<UILabel>().text = info.shops_desc;
            // In the distance label, [878787] and [FF5D5D] are NGUI color tags and [-] ends the
            // last one, so the number appears in its own color.
            item.transform.FindChild("RateCount").GetComponent<UILabel>().text = info.count_comment + "人评价";
            item.transform.FindChild("Distance").GetComponent<UILabel>().text = "[878787]相距[FF5D5D]" + info.distance + "[-]米";
            // For example, a mark of "4" selects the sprite "ic_star4".
            item.transform.FindChild("RateSprit").GetComponent<UISprite>().spriteName = "ic_star" + info.mark;
            // Each row starts its own cover-image coroutine on this component, so the images load
            // side by side.
            StartCoroutine(LoadImage(info.shops_cover_img, item.transform.FindChild("Image").GetComponent<UITexture>()));
            GameObject items = item.transform.FindChild("Feature").gameObject;
            int j = 0;
            foreach (BadgeModel badge in info.badgeModelList)
            {

                GameObject subitem = NGUITools.AddChild(items, featureItem);
                // An empty color keeps the prefab's tint. Otherwise the "#" is removed from the
                // model in place, and three two-character pairs are read with
                // Config.GetHexadecimalValue and divided by 255: "#FF5D5D" gives "FF", "5D", "5D".
                // At least six characters must remain after the "#" is removed.
                if (!string.Empty.Equals(badge.badge_color))
                {
                    badge.badge_color = badge.badge_color.Replace("#", string.Empty);
                    subitem.GetComponent<UISprite>().color = new Color(Config.GetHexadecimalValue(badge.badge_color.Substring(0, 2)) / 255f, Config.GetHexadecimalValue(badge.badge_color.Substring(2, 2)) / 255f, Config.GetHexadecimalValue(badge.badge_color.Substring(4, 2)) / 255f);
                }
                subitem.transform.GetChild(0).GetComponent<UILabel>().text = badge.badge_name;
                // Badges sit side by side, 40 units apart: x = 0, 40, 80 for the first three.
                subitem.transform.localPosition = new Vector3(j * 40, 0, 0);
                subitem.SetActive(true);
                j++;
            }
            // With three items or fewer, the rows do not pass drags to the scroll view, so a short
            // list cannot be dragged.
            if (size <= 3)
            {
                item.GetComponent<UIDragScrollView>().enabled = false;
            }
            item.SetActive(true);
        }
        productGrid.GetComponent<UIGrid>().repositionNow = true;

    }
    /// <summary>
    /// 删除商品条目
    /// </summary>
    private void RemoveProductItem()
    {
        for (int i = 0; i < productGrid.transform.childCount; i++)
        {
            GameObject item = productGrid.transform.GetChild(i).gameObject;
            Destroy(item);
            productGrid.GetComponent<UIGrid>().Reposition();
        }
    }

    /// <summary>
    /// 网络图片请求辅助方法
    /// </summary>
    IEnumerator LoadImage(string url, UITexture texture)
    {
        WWW www = new WWW(url);
        yield return www;
        if (www.isDone)
        {
            texture.mainTexture = www.texture;
        }
    }
    /// <summary>
    /// 启动图片处理器
    /// </summary>
    public void SliderImageHandler(List<SliderImgModel> sliderImgList)
    {
        // The array is sized to the slide list so that DownloadImge can fill each slot by its
        // index.
        sliderImgs = new Texture2D[sliderImgList.Count];
        // Runs on HttpPost, which stays active, so leaving the home page does not halt it.
        CompontFactory.httpPost.StartCoroutine(DownloadImge(sliderImgList));
    }
    /// <summary>
    /// 下载图片
    /// </summary>
    IEnumerator DownloadImge(List<SliderImgModel> sliderImgList)
    {
        for (int i = 0; i < sliderImgList.Count; i++)
        {
            // One cache file per slide id; for example, slide_id "7" maps to
            // persistentDataPath/slider7.jpg.
            string filePath = Application.persistentDataPath + "/slider" + sliderImgList[i].slide_id + ".jpg";
            if (!System.IO.Directory.Exists(Application.persistentDataPath))
            {
                System.IO.Directory.CreateDirectory(Application.persistentDataPath);
            }
            // A slide flagged "1" is always downloaded again and overwrites its cached file; the
            // server is then told through HttpEditSlidesImgsBySlideId. A failed download is neither
            // cached nor reported.
            if (sliderImgList[i].slide_Isnew.Equals("1"))
            {
                WWW www = new WWW(sliderImgList[i].slide_img);
                yield return www;
                Texture2D image = www.texture;
                if (www.error == null)
                {
                    byte[] bytes = image.EncodeToPNG();
                    System.IO.File.WriteAllBytes(filePath, bytes);
                    CompontFactory.httpPost.HttpEditSlidesImgsBySlideId(sliderImgList[i].slide_id);
                }
                sliderImgs[i] = image;
            }
            else
            {
                System.IO.FileInfo fi = new System.IO.FileInfo(filePath);
                if (fi.Exists)
                {
                    WWW www = new WWW("file://" + filePath);
                    yield return www;
                    sliderImgs[i] = www.texture;
                }
                else
                {
                    WWW www = new WWW(sliderImgList[i].slide_img);
                    yield return www;
                    Texture2D image = www.texture;
                    if (www.error == null)
                    {
                        byte[] bytes = image.EncodeToPNG();
                        System.IO.File.WriteAllBytes(filePath, bytes);
                        CompontFactory.httpPost.HttpEditSlidesImgsBySlideId(sliderImgList[i].slide_id);
                    }
                    sliderImgs[i] = image;
                }
            }
        }
        // Set once, after every slide has been handled one by one in list order.
        isStartSlider = true;
    }
    private void AnimSlider()
    {
        // Advances at most once every five seconds, and only after the download has finished or
        // OnEnable found every texture present.
        if (isStartSlider && sliderImgs.Length > 0 && Time.time - sliderTime > 5)
        {
            if (sliderIndex >= sliderImgs.Length)
            {
                sliderIndex = 0;
            }
            // Example with three slides: at index 2, slide 2 is shown and slide 0 is queued,
            // because 3 wraps to 0.
            int nextindex = sliderIndex + 1;
            if (nextindex >= sliderImgs.Length)
            {
                nextindex = 0;
            }
            print(sliderIndex + ", " + nextindex);
            sliderImg1.GetComponent<UITexture>().mainTexture = sliderImgs[sliderIndex];
            sliderImg2.GetComponent<UITexture>().mainTexture = sliderImgs[nextindex];
            // After the swap, sliderImg1 is the object holding the next slide and slides in, while
            // sliderImg2, which holds the current slide, slides out. The two objects take turns
            // each cycle.
            GameObject temp = sliderImg1;
            sliderImg1 = sliderImg2;
            sliderImg2 = temp;
            SliderAnim(sliderImg1, sliderImg2);
            // sliderIndex can reach Length here; the check at the top wraps it on the next call.
            sliderIndex++;
            sliderTime = Time.time;
        }
    }
    //滑动动画
    public void SliderAnim(GameObject fromObj, GameObject toObj)
    {
        // Same motion as RightToLeftDragAnim, but it leaves Config.isClick, the banner and the
        // search list alone, so the carousel runs apart from page navigation.
        fromObj.transform.localPosition = new Vector3(840, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z);
        fromObj.SetActive(true);
        toObj.SetActive(true);
        StartCoroutine(SliderDrag(fromObj, toObj));
    }
    IEnumerator SliderDrag(GameObject fromObj, GameObject toObj)
    {
        TweenPosition.Begin(fromObj, Config.animSpeed, new Vector3(0, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z));
        TweenPosition.Begin(toObj, Config.animSpeed, new Vector3(-840, toObj.transform.localPosition.y, toObj.transform.localPosition.z));
        yield return new WaitForSeconds(Config.animSpeed);
        // Hides the outgoing slide object once its tween time has passed.
        toObj.SetActive(false);

    }
}
