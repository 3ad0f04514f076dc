/*
 * Drives shop browsing end to end. Each test opens a Harness, whose Run pipes a script of typed,
 * clicked, selected and scrolled widget paths into a fresh app process backed by an in-process
 * server. The test then searches the printed widget dumps and the TOAST, MAP and SMS lines. A
 * repeated row is addressed as "(Clone)" for the first and "(Clone)#n" for row n. Every test gets
 * its own server and data folder, so none depends on another.
 */
using Xunit;

/// School suggestions, keyword search, shop list, shop detail, shop phone, map.
public class BrowseTests
{
    const string Grid = "ProductListPanel/ListScrollView/Grid/";
    const string Page = "ProductDetailPanel/ProductDetail(Clone)/";
    /// <summary>
    /// The phone-request widgets sit inside the detail page's scroll table, so this path builds on
    /// Page.
    /// </summary>
    const string Phone = Page + "DetailScrollView/Table/ItemDetail3/GetTelephone/Tween/GetTelephoneBg/";
    /// <summary>
    /// Types a full school name and taps the first suggestion, ending on that school's shop list;
    /// several tests start from here.
    /// </summary>
    static readonly string[] OpenFirstSchool = { "type HomePage/SearchInput 西安交通大学", "click HomePage/QueryList/Grid/QueryItem(Clone)" };

    [Fact]
    public void TypingSuggestsSchoolsAndATappedOneOpensItsShops()
    {
        using var h = new Harness();
        // Three typings, one with a stray letter, make the suggestions refresh on each change. The
        // list is shown only after the last one, 西北.
        string output = h.Run("type HomePage/SearchInput 西", "type HomePage/SearchInput 西x", "type HomePage/SearchInput 西北", "show HomePage/QueryList",
            "click HomePage/QueryList/Grid/QueryItem(Clone)", "show");
        Assert.Contains("HomePage/QueryList/Grid/QueryItem(Clone)/Label: \"西北工业大学\"", output);
        // Only the 西北 typing is followed by a show, so a missing second row means it matched
        // exactly one school.
        Assert.DoesNotContain("QueryItem(Clone)#1", output);
        Assert.Contains("ProductListPanel/ProductList/Address: \"西北工业大学\"", output);
        Assert.Contains(Grid + "ProductItem(Clone)#1/ProductName: \"钟楼午托\"", output);
    }

    [Fact]
    public void KeywordSearchListsShopsOrOffersSchoolsToChooseFrom()
    {
        using var h = new Harness();
        // One run covers an empty search, a shop keyword, a keyword that leads to the school
        // picker (GuanLianPanel), a search from inside the picker and two picks from it. The
        // bottom-bar clicks return to the home page between passes.
        string output = h.Run(Harness.LoginSeeded.Concat(new[]
        {
            "click HomePage/SeatchBtn", "type HomePage/SearchInput 午托", "click HomePage/SeatchBtn", "show",
            "click Banner/BackBtn", "type HomePage/SearchInput 交大", "click HomePage/SeatchBtn", "show",
            "type GuanLianPanel/Top/SearchInput 托管", "click GuanLianPanel/SeatchBtn", "show", "click Banner/BackBtn",
            "click GuanLianPanel/ScrollView/Grid/GuanLianItem(Clone)#2", "show", "click Buttom/Button1", "click Buttom/Button",
            "click HomePage/SeatchBtn", "click GuanLianPanel/ScrollView/Grid/GuanLianItem(Clone)#1", "show " + Grid.TrimEnd('/'),
        }).ToArray());
        // This toast comes from the first search click, made before anything is typed.
        Assert.Contains("TOAST: " + Location.SearchNull, output);
        Assert.Contains(Grid + "ProductItem(Clone)#4/ProductName: \"好学午托\"", output);
        Assert.Contains("TOAST: " + Location.NoData, output);
        Assert.Contains("GuanLianPanel/ScrollView/Grid/GuanLianItem(Clone)#2/Label: \"陕西师范大学\"", output);
        Assert.Contains("ProductListPanel/ProductList/Address: \"托管\"", output);
        Assert.Contains(Grid + "ProductItem(Clone)/ProductName: \"师大附近托管\"", output);
        // The output is cut at the last NoData toast, taken as the start of the second pass
        // through the picker. The two checks below therefore see only the grid of the school
        // picked then.
        string second = output.Substring(output.LastIndexOf("TOAST: " + Location.NoData));
        Assert.Contains(Grid + "ProductItem(Clone)/ProductName: \"西工大学子托管\"", second);
        Assert.DoesNotContain("师大附近托管", second);
    }

    [Fact]
    public void CategoryFilterAndTheNextPageKeepTheChosenCategory()
    {
        using var h = new Harness();
        string output = h.Run(OpenFirstSchool.Concat(new[]
        {
            "select ProductListPanel/ProductList/PopupList/CategoryBtn 午托", "scroll ProductListPanel/ListScrollView -463", "show " + Grid.TrimEnd('/'),
        }).ToArray());
        Assert.Contains(Grid + "ProductItem(Clone)#5/ProductName: \"明德午托\"", output);
        Assert.DoesNotContain("启明星托管", output);
        // With no seventh row and no shop of another category, the filtered list ends at six rows
        // even after the scroll.
        Assert.DoesNotContain("ProductItem(Clone)#6", output);
    }

    [Fact]
    public void ShopDetailShowsPricesReviewsAndImagesAndEnlargesThem()
    {
        using var h = new Harness();
        const string reviews = Page + "DetailScrollView/Table/Quest0/Tween/EvaluationList/";
        // A review image and then a process image open in the shared ImagePanel, and the ScreenBg
        // click closes it between them. The fourth shop (#3) is opened last only to read its
        // rating.
        string output = h.Run(OpenFirstSchool.Concat(new[]
        {
            "click " + Grid + "ProductItem(Clone)", "show", "select " + Page + "ProductDetail/ItemDetail1/PopupList/CategoryBtn 临时托",
            "show " + Page + "ProductDetail/ItemDetail1", "click " + reviews + "EvaluationItem(Clone)/Image1", "show ProductDetailPanel/ImagePanel",
            "click ProductDetailPanel/ImagePanel/BigImage/ScreenBg", "click " + Page + "DetailScrollView/Table/Quest2/Tween/#0/ProcessTexture(Clone)",
            "show ProductDetailPanel/ImagePanel", "click Banner/BackBtn", "click " + Grid + "ProductItem(Clone)#3",
            "show " + Page + "DetailScrollView/Table/Quest3",
        }).ToArray());
        Assert.Contains(Page + "ProductDetail/BannerTitle/#0: \"阳光托管中心\"", output);
        Assert.Contains(Page + "ProductDetail/ItemDetail1/PopupList/CategoryBtn: popup=\"全托\" [全托|午托|临时托]", output);
        Assert.Contains(Page + "DetailScrollView/Table/ItemDetail3/Feature/FeatureItem(Clone)#1/Label: \"优选\"", output);
        Assert.Contains(reviews + "EvaluationItem(Clone)/UserContent: \"环境干净，作业辅导认真。\"", output);
        Assert.Contains(Page + "DetailScrollView/Table/Quest1/Tween/Introduction/ImageIntro(Clone)#1: texture=", output);
        // After 临时托 is picked the price reads 15, so the price follows the category popup.
        Assert.Contains(Page + "ProductDetail/ItemDetail1/Price: \"15\"", output);
        Assert.Contains("ProductDetailPanel/ImagePanel/BigImage/BigImage(Clone): texture=" + h.Server.BaseUrl + "images/review402_1.png", output);
        Assert.Contains("ProductDetailPanel/ImagePanel/BigImage/BigImage(Clone): texture=" + h.Server.BaseUrl + "images/process1.png", output);
        // Only the start is asserted: the score wrapped in bracketed colour codes.
        Assert.Contains(Page + "DetailScrollView/Table/Quest3/Tween/SchoolDetail/RateDetail: \"[FF5D5D]3分[-][878787]低于同行业-", output);
    }

    [Fact]
    public void ShopPhoneIsSentBySmsAfterLoginToAnElevenDigitPhone()
    {
        using var h = new Harness();
        // The phone button is first tapped while logged out, which brings up the login form. After
        // login, a four-digit number is refused and the eleven-digit one is accepted.
        string output = h.Run(OpenFirstSchool.Concat(new[]
        {
            "click " + Grid + "ProductItem(Clone)", "click " + Phone + "GetTelePhoneBtn", "show",
            "type LoginUI/Account 13800000000", "type LoginUI/Password 123456", "click LoginUI/LoginBtn",
            "type " + Phone + "GetTelephoneInput 1381", "click " + Phone + "GetTelePhoneBtn",
            "type " + Phone + "GetTelephoneInput 13811112222", "click " + Phone + "GetTelePhoneBtn",
        }).ToArray());
        Assert.Contains("LoginUI/AutoLoginBtn", output);
        Assert.Contains("TOAST: " + Location.TelephoneMatch, output);
        Assert.Contains("TOAST: " + Location.SendSMSSuccess, output);
        // Sms is the server's record of sent messages; the entry carries the shop name and its own
        // number.
        Assert.Contains("SMS to 13811112222: 阳光托管中心 phone 13900000001", h.Server.Store.Sms);
    }

    [Fact]
    public void MapButtonOpensNavigationWithShopAndSchool()
    {
        using var h = new Harness();
        string output = h.Run(OpenFirstSchool.Concat(new[] { "click " + Grid + "ProductItem(Clone)", "click " + Page + "SchoolMapBtn" }).ToArray());
        // After MAP come the shop name, its address, 414, a coordinate pair, the school name and
        // the school's pair. The bridge example prints 0.4km in the slot holding 414.
        Assert.Contains("MAP: 阳光托管中心 咸宁西路28号 414 34.2501 108.9860 西安交通大学 34.2469 108.9837", output);
    }
}
