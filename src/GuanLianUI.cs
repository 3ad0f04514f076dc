/*
 * Shows school suggestions for a search term that found no match, and can run a new product search
 * from the same page. SetSearchName or QueryGuanLianUICallback supplies the term and the list, and
 * Refresh rebuilds the suggestion grid from them. FindNullCallback starts a new school lookup from
 * the current input. ExecuteAnim fills the product list panel, passes it the paging values and the
 * search text, pushes this panel onto the stack and slides the product panel in from the right.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//管联界面管理器
public class GuanLianUI : MonoBehaviour 
{
    private string searchName;                                                      //搜索关键字
    /// <summary>
    /// Must be set before the panel is enabled, because Refresh iterates it without a null check.
    /// </summary>
    private List<string> findSchoolNameList;                                        //学校列表
    public GameObject uiGrid;                                                       //建议列表
    public GameObject item;                                                         //建议列表item
    public GameObject productListUI;                                                //产品列表界面
    public GameObject productGrid;                                                  //产品列表
    public GameObject productItem;                                                  //产品列表item
    public GameObject featureItem;                                                  //特色列表预制体item
	
    void Start () 
    {
	
	}

    void Update() 
    {

    }

    void OnClick(GameObject button)
    {
        switch (button.name)
        {
            case "SeatchBtn":

                string searchName = gameObject.transform.FindChild("Top").FindChild("SearchInput").GetComponent<UIInput>().value;

                // An empty search box shows a toast instead of sending a request.
                if (!string.Empty.Equals(searchName))
                {
                    CompontFactory.httpPost.HttpSearchProductByCategoryId(searchName, "0", "1", this.gameObject);
                }
                else
                {
                    CompontFactory.httpPost.ToastHint(Location.SearchNull);
                }
                                
                break;
        }
    }

    void OnEnable()
    {
        // The grid is kept as it was when coming back from the message list and rebuilt from the
        // stored data in every other case.
        if (Config.curUIMode != UIMode.MessageList)
        {
            RemoveListItem();
            Refresh();
        }

        Config.curUIMode = UIMode.GuanLian;
        Config.curUIObj = this.gameObject;
    }

    //设置搜索关键字
    public void SetSearchName(string searchName, List<string> findSchoolNameList) 
    {
        this.searchName = searchName;
        this.findSchoolNameList = findSchoolNameList;
    }

    //没有找到相应结果，则重新查询管联回调
    public void FindNullCallback()
    {
        // Stores the current input as the term shown in the tips and asks for matching school
        // names.
        string searchName = gameObject.transform.FindChild("Top").FindChild("SearchInput").GetComponent<UIInput>().value;
        this.searchName = searchName;
        CompontFactory.httpPost.HttpSearchSchool(searchName, this.gameObject);
    }

    //查询管联回调
    public void QueryGuanLianUICallback(List<string> findSchoolNameList)
    {
        this.findSchoolNameList = findSchoolNameList;
        RemoveListItem();
        Refresh();
    }

    //刷新演示
    private void Refresh()
    {
        // NGUI colour markup shows the search term in a different colour inside the apology text.
        gameObject.transform.FindChild("Tips").GetComponent<UILabel>().text = "[505050]抱歉~~ 没有找到[5BC1E3FF]" + searchName + "[-]，您是否是要搜索以下学校或者托管班？";

        bool isTrue = false;

        // Dragging is enabled only when there are more than 13 suggestions, e.g. 14 scroll and 13
        // stay fixed.
        if (findSchoolNameList.Count > 13)
        {
            isTrue = true;
        }

        foreach (string schoolName in findSchoolNameList)
        {
            GameObject guanLianItem = NGUITools.AddChild(uiGrid, item);
            guanLianItem.transform.GetChild(0).GetComponent<UILabel>().text = schoolName;
            guanLianItem.GetComponent<UIDragScrollView>().enabled = isTrue;
            guanLianItem.SetActive(true);
        }

        // repositionNow has UIGrid lay out the new children on its next update.
        uiGrid.GetComponent<UIGrid>().repositionNow = true;
    }

    //移除之前的建议列表
    public void RemoveListItem()
    {
        // Destroy takes effect at the end of the frame, so childCount stays the same during the
        // loop and every index stays valid.
        for (int j = 0; j < uiGrid.transform.childCount; j++)
        {
            GameObject tempItem = uiGrid.transform.GetChild(j).gameObject;
            Destroy(tempItem);
            uiGrid.GetComponent<UIGrid>().Reposition();
        }
    }

    //执行动画
    public void ExecuteAnim(int pagecount, int totalpages, List<ProductInfoListModel> productInfoList)
    {
        if (Config.isClick)
        {
            // Old product rows are removed before the new ones are added, so the list shows only
            // this result page.
            RemoveProductItem();
            ShowProductList(productInfoList);

            // This panel is pushed so the product list can return to it.
            Config.uiObjStack.Push(Config.curUIObj);
            RightToLeftDragAnim(productListUI, Config.curUIObj);

            // The product panel receives the page count, total pages, 0 and the current search
            // text.
            productListUI.GetComponent<ProductListUI>().SetParams(pagecount, totalpages, 0, gameObject.transform.FindChild("Top").FindChild("SearchInput").GetComponent<UIInput>().value);

            Config.isClick = false;
        }
    }

    //显示产品列表
    public void ShowProductList(List<ProductInfoListModel> productInfoList)
    {
        // i is the total number of results; with 3 or fewer, every row has dragging turned off.
        int i = productInfoList.Count;

        foreach (ProductInfoListModel productInfo in productInfoList)
        {
            GameObject productListItem = NGUITools.AddChild(productGrid, productItem);
            productListItem.transform.FindChild("ProductId").GetComponent<UILabel>().text = productInfo.shops_id;
            productListItem.transform.FindChild("ProductName").GetComponent<UILabel>().text = productInfo.shops_title;
            productListItem.transform.FindChild("ProductDetail").GetComponent<UILabel>().text = productInfo.shops_desc;
            productListItem.transform.FindChild("RateCount").GetComponent<UILabel>().text = productInfo.count_comment + "人评价";
            productListItem.transform.FindChild("Distance").GetComponent<UILabel>().text = "[878787]相距[FF5D5D]" + productInfo.distance + "[-]米";
            // The mark picks the star sprite, e.g. a mark of 4 gives "ic_star4".
            productListItem.transform.FindChild("RateSprit").GetComponent<UISprite>().spriteName = "ic_star" + productInfo.mark;
            StartCoroutine(LoadImage(productInfo.shops_cover_img, productListItem.transform.FindChild("Image").GetComponent<UITexture>()));
            GameObject grid = productListItem.transform.FindChild("Feature").gameObject;
            int itemCount = 0;

            foreach (BadgeModel badge in productInfo.badgeModelList)
            {
                GameObject featureObj = NGUITools.AddChild(grid, featureItem);

                // A colour such as "#FF8800" becomes "FF8800", and the pairs FF, 88 and 00 each go
                // through Config.GetHexadecimalValue and are divided by 255. After removing '#',
                // the string needs at least six characters or Substring throws.
                if (!string.Empty.Equals(badge.badge_color))
                {
                    badge.badge_color = badge.badge_color.Replace("#", string.Empty);
                    featureObj.GetComponent<UISprite>().color = new Color(Config.GetHexadecimalValue(badge.badge_color.Substring(0, 2)) / 255f, Config.GetHexadecimalValue(badge.badge_color.Substring(2, 2)) / 255f, Config.GetHexadecimalValue(badge.badge_color.Substring(4, 2)) / 255f);
                }

                featureObj.transform.GetChild(0).GetComponent<UILabel>().text = badge.badge_name;
                // Badges sit 40 units apart on one row: the third badge is at x 80.
                featureObj.transform.localPosition = new Vector3(itemCount * 40, 0, 0);
                featureObj.SetActive(true);
                itemCount++;
            }

            if (i <= 3)
            {
                productListItem.GetComponent<UIDragScrollView>().enabled = false;
            }

            productListItem.SetActive(true);
        }

        productGrid.GetComponent<UIGrid>().repositionNow = true;
    }

    //移除产品列表
    private void RemoveProductItem()
    {
        for (int j = 0; j < productGrid.transform.childCount; j++)
        {
            GameObject tempItem = productGrid.transform.GetChild(j).gameObject;
            Destroy(tempItem);
            productGrid.GetComponent<UIGrid>().Reposition();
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
        // The request is disposed once its texture has been assigned.
        www.Dispose();
    }

    //从右往左移动动画
    public void RightToLeftDragAnim(GameObject fromObj, GameObject toObj)
    {
        // The incoming panel starts 840 units to the right and both panels are active during the
        // slide.
        fromObj.transform.localPosition = new Vector3(840, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z);
        fromObj.SetActive(true);
        toObj.SetActive(true);
        StartCoroutine(RightToLeftDrag(fromObj, toObj));
        CompontFactory.bannerUI.BannerChange();
    }

    //从右往左移动动画
    IEnumerator RightToLeftDrag(GameObject fromObj, GameObject toObj)
    {
        // Over Config.animSpeed the incoming panel moves to x 0 and the outgoing one to x -840.
        TweenPosition.Begin(fromObj, Config.animSpeed, new Vector3(0, fromObj.transform.localPosition.y, fromObj.transform.localPosition.z));
        TweenPosition.Begin(toObj, Config.animSpeed, new Vector3(-840, toObj.transform.localPosition.y, toObj.transform.localPosition.z));

        yield return new WaitForSeconds(Config.animSpeed);

        // Clicks are allowed again and the outgoing panel is hidden once the tween time has
        // passed.
        Config.isClick = true;
        toObj.SetActive(false);
    }
}
