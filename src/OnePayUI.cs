/*
 * Drives the one-pay product list: a drop-down of category rows and a grid showing two products
 * per row, both built from model lists handed in through setter methods. Entering from most
 * screens clears the page, resets the hidden category id label to "1" and rebuilds both parts;
 * returning from the message list, order submission or product detail keeps what was built.
 * Tapping a buy button looks up the tapped product and the current category, hands them to the
 * detail page and requests the product's info. SetOnePayInfoModel then slides the detail page in,
 * guarded by the shared Config.isClick flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OnePayUI : MonoBehaviour
{

    public GameObject tweenCategory;
    public GameObject categoryItem;
    public GameObject uiGrid;
    public GameObject subItem;
    public GameObject onePayDetailUI;

    /// <summary>
    /// Holds the category rows made by RefreshCategory so DestoryPage can pass them to
    /// Config.Dealloc; grid rows are reached through the grid's children instead.
    /// </summary>
    private List<GameObject> UISpritsInSceneList = new List<GameObject>();
    /// <summary>
    /// Both lists are read without null checks by RefreshCategory, Refresh and the two lookups, so
    /// they must be set before the rebuild in OnEnable runs.
    /// </summary>
    private List<OnePayCategoryModel> onePayCategoryModelList;
    private List<OnePayListModel> onePayListModelList;
    private OnePayInfoModel onePayInfoModel;

    void Start()
    {

    }

    void Update()
    {

    }

    void OnEnable()
    {
        // Coming back from these screens keeps the existing grid and category items; any other
        // entry clears the page and rebuilds it on category 1, the one the home page loads.
        if (Config.curUIMode != UIMode.MessageList
            && Config.curUIMode != UIMode.SubmitOnePayOrder
            && Config.curUIMode != UIMode.OnePayDetail)
        {
            DestoryPage();
            transform.FindChild("OnePay").FindChild("CategoryId").GetComponent<UILabel>().text = "1";
            RefreshCategory();
            Refresh();
        }
        // Set after the check above, so the check sees the mode of the screen being left, not this
        // one.
        Config.curUIMode = UIMode.OnePay;
        Config.curUIObj = this.gameObject;
    }

    void OnDisable()
    {
        // The scale must equal exactly 1, so the close tween plays only when the menu is fully
        // open, not while it is still tweening.
        if (tweenCategory.transform.localScale.y == 1f)
        {
            tweenCategory.transform.parent.transform.FindChild("SlicedSprite (Row Outline)").GetComponent<UIPlayTween>().Play(true);//关闭已起菜单栏
        }
    }

    void OnClick(GameObject button)
    {
        switch (button.name)
        {
            case "BuyBtn":
                // The category comes from the hidden CategoryId label and the product id from the
                // Id label beside the tapped button in Block1 or Block2; either lookup returns
                // null when no model matches.
                string categoryId = transform.FindChild("OnePay").FindChild("CategoryId").GetComponent<UILabel>().text;
                string id = button.transform.parent.FindChild("Id").GetComponent<UILabel>().text;
                onePayDetailUI.GetComponent<OnePayDetailUI>().SetListParams(GetOnePayCategoryModel(categoryId), GetOnePayListModel(id));
                CompontFactory.httpPost.HttpOnePayInfoByCommId(id, this.gameObject);
                break;
        }
    }

    //----------产品-----------
    public void SetOnePayInfoModel(OnePayInfoModel onePayInfoModel)
    {
        onePayDetailUI.GetComponent<OnePayDetailUI>().SetParams(onePayInfoModel);
        // The list is pushed and the detail page slid in only while Config.isClick is true; the
        // flag is cleared here and restored when RightToLeftDrag finishes.
        if (Config.isClick)
        {
            Config.uiObjStack.Push(Config.curUIObj);
            RightToLeftDragAnim(onePayDetailUI, Config.curUIObj);
            Config.isClick = false;
        }
    }

    public void InitProductDetailPage()
    {
        onePayDetailUI.GetComponent<OnePayDetailUI>().InitPage();
    }
    //-------------------------

    public void SetOnePayCategoryModelList(List<OnePayCategoryModel> onePayCategoryModelList)
    {
        this.onePayCategoryModelList = onePayCategoryModelList;
    }

    public void SetOnePayList(List<OnePayListModel> onePayListModelList)
    {
        this.onePayListModelList = onePayListModelList;
    }

    public void SetOnePayListByCategoryId(List<OnePayListModel> onePayListModelList)
    {
        // Unlike SetOnePayList this draws rows at once; Refresh only appends, so any rows from the
        // previous category have to be removed beforehand.
        this.onePayListModelList = onePayListModelList;
        Refresh();
    }

    private void RefreshCategory()
    {
        for (int i = 0; i < onePayCategoryModelList.Count; i++)
        {
            GameObject uiSprite = NGUITools.AddChild(tweenCategory, categoryItem);
            // Rows stack downward 82 units apart starting at y -92: row 0 at -92, row 1 at -174,
            // row 2 at -256.
            uiSprite.transform.localPosition = new Vector3(199.76f, -92 - i * 82, 0);
            uiSprite.transform.FindChild("CategoryName").GetComponent<UILabel>().text = onePayCategoryModelList[i].category_name;
            uiSprite.transform.FindChild("Id").GetComponent<UILabel>().text = onePayCategoryModelList[i].category_id;
            StartCoroutine(LoadImage(onePayCategoryModelList[i].category_icon, uiSprite.transform.FindChild("Icon").GetComponent<UITexture>()));
            UISpritsInSceneList.Add(uiSprite);
            uiSprite.SetActive(true);
        }
    }

    private void Refresh()
    {
        GameObject uiSprite = null;
        for (int i = 0; i < onePayListModelList.Count; i ++)
        {
            // Products pair up per row: an even index creates a row, fills Block1 and hides
            // Block2, and the next odd index fills and shows Block2 of that row. With three
            // products the second row shows only Block1.
            if (i % 2 == 0)
            {
                uiSprite = NGUITools.AddChild(uiGrid, subItem);
                uiSprite.transform.FindChild("Block1").FindChild("Description").GetComponent<UILabel>().text = onePayListModelList[i].comm_title;
                uiSprite.transform.FindChild("Block1").FindChild("Id").GetComponent<UILabel>().text = onePayListModelList[i].comm_id;
                uiSprite.transform.FindChild("Block1").FindChild("Price").GetComponent<UILabel>().text = onePayListModelList[i].comm_price;
                uiSprite.transform.FindChild("Block1").FindChild("Integral").GetComponent<UILabel>().text = onePayListModelList[i].comm_Integral;
                StartCoroutine(LoadImage(onePayListModelList[i].comm_imgurl, uiSprite.transform.FindChild("Block1").FindChild("Image").GetComponent<UITexture>()));
                uiSprite.transform.FindChild("Block2").gameObject.SetActive(false);
            }
            else
            {
                uiSprite.transform.FindChild("Block2").FindChild("Description").GetComponent<UILabel>().text = onePayListModelList[i].comm_title;
                uiSprite.transform.FindChild("Block2").FindChild("Id").GetComponent<UILabel>().text = onePayListModelList[i].comm_id;
                uiSprite.transform.FindChild("Block2").FindChild("Price").GetComponent<UILabel>().text = onePayListModelList[i].comm_price;
                uiSprite.transform.FindChild("Block2").FindChild("Integral").GetComponent<UILabel>().text = onePayListModelList[i].comm_Integral;
                StartCoroutine(LoadImage(onePayListModelList[i].comm_imgurl, uiSprite.transform.FindChild("Block2").FindChild("Image").GetComponent<UITexture>()));
                uiSprite.transform.FindChild("Block2").gameObject.SetActive(true);
            }
            uiSprite.SetActive(true);
        }
        // Asks UIGrid to lay the new rows out on its next update instead of right away.
        uiGrid.GetComponent<UIGrid>().repositionNow = true;
    }

    IEnumerator LoadImage(string url, UITexture texture)
    {
        WWW www = new WWW(url);
        yield return www;
        // A failed download leaves the texture as it was; the request is disposed either way.
        if (www.error == null)
        {
            texture.mainTexture = www.texture;
        }
        www.Dispose();
    }

    public void RemoveListItem()
    {
        // Destroy is deferred to the end of the frame, so childCount does not change during the
        // loop and every child is visited.
        for (int i = 0; i < uiGrid.transform.childCount; i++)
        {
            GameObject item = uiGrid.transform.GetChild(i).gameObject;
            Destroy(item);
            uiGrid.GetComponent<UIGrid>().Reposition();
        }
    }

    public void DestoryPage()
    {
        RemoveListItem();
        Config.Dealloc(UISpritsInSceneList);
    }

    private OnePayListModel GetOnePayListModel(string id)
    {
        // Linear search by comm_id: the first match wins and null is returned when none matches.
        foreach (OnePayListModel item in onePayListModelList)
        {
            if (item.comm_id.Equals(id))
            {
                return item;
            }
        }
        return null;
    }

    private OnePayCategoryModel GetOnePayCategoryModel(string id)
    {
        foreach (OnePayCategoryModel item in onePayCategoryModelList)
        {
            if (item.category_id.Equals(id))
            {
                return item;
            }
        }
        return null;
    }

    public void RightToLeftDragAnim(GameObject fromObj, GameObject toObj)
    {
        fromObj.transform.localPosition = new Vector3(840, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z);
        fromObj.SetActive(true);
        toObj.SetActive(true);
        StartCoroutine(RightToLeftDrag(fromObj, toObj));
        CompontFactory.bannerUI.BannerChange();
    }

    IEnumerator RightToLeftDrag(GameObject fromObj, GameObject toObj)
    {
        // The incoming page moves from x 840 to 0 and the outgoing one to -840 over
        // Config.animSpeed seconds; after that wait taps are reopened and the outgoing page is
        // hidden.
        TweenPosition.Begin(fromObj, Config.animSpeed, new Vector3(0, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z));
        TweenPosition.Begin(toObj, Config.animSpeed, new Vector3(-840, toObj.transform.localPosition.y, toObj.transform.localPosition.z));
        yield return new WaitForSeconds(Config.animSpeed);
        Config.isClick = true;
        toObj.SetActive(false);
    }
}
