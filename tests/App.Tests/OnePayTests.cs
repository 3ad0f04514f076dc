/*
 * Drives the points shop end to end through Harness: categories, offers, offer detail, buying and
 * the my-orders screens. Seeded puts the seeded user's login before a flow, so most tests start
 * logged in. One test starts logged out to reach the login prompt, and one registers a fresh user
 * with no saved address. Each SubItem row of the offer grid holds two cells, Block1 and Block2.
 */
using Xunit;

/// Points-shop categories and offers, buying, my points-shop orders.
public class OnePayTests
{
    const string Offers = "OnePayPanel/ScrollView/Grid/";
    const string Categories = "OnePayPanel/Category/TweenCategory/";
    const string Page = "OnePayDetailPanel/OnePayDetail(Clone)/";
    const string Rows = "MyOnePayOrderPanel/ScrollView/Grid/";

    /// <summary>
    /// Prepends Harness.LoginSeeded to the given steps.
    /// </summary>
    static string[] Seeded(params string[] steps) => Harness.LoginSeeded.Concat(steps).ToArray();

    [Fact]
    public void ShopShowsCategoriesOffersAndAnOfferDetailWithReviews()
    {
        using var h = new Harness();
        // The shop is left and re-entered through the bottom bar, so the category dump reflects a
        // second opening. The run then goes from an offer to its detail, a review image and the
        // order form.
        string output = h.Run(Seeded("click HomePage/YiyuanBtn", "show", "click " + Categories + "CategoryItem(Clone)#1", "show " + Offers.TrimEnd('/'),
            "click Banner/BackBtn", "click HomePage/YiyuanBtn", "click Buttom/Button1", "click Buttom/Button", "click HomePage/YiyuanBtn",
            "show " + Categories.TrimEnd('/'), "click " + Offers + "SubItem(Clone)/Block2/BuyBtn", "show",
            "click " + Page + "DetailScrollView/Table/Quest0/Tween/EvaluationList/OnePayEvaluationItem(Clone)/Image1", "show OnePayDetailPanel/ImagePanel",
            "click " + Page + "BuyBtn", "show SubmitOnePayOrderPanel/OrderNameBg"));
        Assert.Contains(Categories + "CategoryItem(Clone)#2/CategoryName: \"生活\"", output);
        // The same Block2 cell shows two different offers across the run, so the category click
        // changes the grid.
        Assert.Contains(Offers + "SubItem(Clone)/Block2/Description: \"午餐代金券\"", output);
        Assert.Contains(Offers + "SubItem(Clone)/Block2/Description: \"蓝牙耳机\"", output);
        Assert.Contains(Page + "DetailScrollView/Table/Quest0/Tween/EvaluationList/OnePayEvaluationItem(Clone)/UserContent: \"代金券很划算。\"", output);
        Assert.Contains(Page + "DetailScrollView/Table/Quest1/Tween/Introduction/ImageIntro(Clone): texture=" + h.Server.BaseUrl + "images/offerintro2_1.png", output);
        Assert.Contains("OnePayDetailPanel/ImagePanel/BigImage/BigImage(Clone): texture=" + h.Server.BaseUrl + "images/review404_1.png", output);
        // No fourth category row anywhere in the output means at most three categories.
        Assert.DoesNotContain(Categories + "CategoryItem(Clone)#3", output);
        // The order form carries the category of the offer it came from.
        Assert.Contains("SubmitOnePayOrderPanel/OrderNameBg/CategoryImg/#0: \"美食\"", output);
    }

    [Fact]
    public void ShopAsksForLoginFirst()
    {
        using var h = new Harness();
        // Opening the shop while logged out shows the login form, recognised by its auto-login
        // toggle.
        Assert.Contains("LoginUI/AutoLoginBtn", h.Run("click HomePage/YiyuanBtn", "show"));
    }

    [Fact]
    public void FreeOfferCompletesAndACashOfferReachesBillingUnpaid()
    {
        using var h = new Harness();
        // The free Block1 offer is paid first, after the address is switched from the default to
        // row #1. A cash Block2 offer from another category is then sent to payment.
        string output = h.Run(Seeded("click HomePage/YiyuanBtn", "click " + Offers + "SubItem(Clone)/Block1/BuyBtn",
            "click " + Page + "BuyBtn", "show", "click SubmitOnePayOrderPanel/AddressBtn",
            "click AddressManager/ScrollView/Grid/AddressItem(Clone)#1/Bg2/DefaultAddress", "click Banner/BackBtn", "show",
            "click SubmitOnePayOrderPanel/SubmitOrderBtn", "click PayOrderPanel/PayBtn", "show",
            "click Banner/BackBtn", "click Banner/BackBtn", "click " + Categories + "CategoryItem(Clone)#1",
            "click " + Offers + "SubItem(Clone)/Block2/BuyBtn", "click " + Page + "BuyBtn", "click SubmitOnePayOrderPanel/SubmitOrderBtn",
            "click PayOrderPanel/PayBtn"));
        Assert.Contains("SubmitOnePayOrderPanel/AddressInformation/AddresseeTitle/#0: \"张同学\"", output);
        Assert.Contains("SubmitOnePayOrderPanel/AddressInformation/AddresseeTitle/#0: \"张妈妈\"", output);
        // The paid free offer appears as the seventh row of my orders with the 未消费 status.
        Assert.Contains(Rows + "OnePayOrderItem(Clone)#6/ProductName: \"奶茶兑换券\"", output);
        Assert.Contains(Rows + "OnePayOrderItem(Clone)#6/OrderStatus: \"未消费\"", output);
        // The payment call reaches the native side, and the order is still unpaid.
        Assert.Contains("PAY: payAlipay 蓝牙耳机 蓝牙耳机 29 unpaid", output);
    }

    [Fact]
    public void ConfirmWithoutAnAddressToastsUntilOneIsAddedAndThePhoneCanChange()
    {
        using var h = new Harness();
        // A freshly registered user has no address, so the first submit only toasts. Harness
        // replaces each {code} with the next SMS code the server issued, and registration and the
        // phone change use one each, in order.
        string output = h.Run(Harness.RegisterNewUser.Concat(new[] { "click HomePage/YiyuanBtn", "click " + Offers + "SubItem(Clone)/Block1/BuyBtn",
            "click " + Page + "BuyBtn", "click SubmitOnePayOrderPanel/SubmitOrderBtn", "click SubmitOnePayOrderPanel/AddNewAddressBtn",
            "type AddNewAddress/Addressee/Input 李四", "type AddNewAddress/Telephone/Input 13766667777",
            "type AddNewAddress/Address/Input 长安路1号", "click AddNewAddress/SubmitOrderBtn", "click SubmitOnePayOrderPanel/BindingOrderBtn",
            "type ChangeTelephoneBinding/Account 13855556666", "click ChangeTelephoneBinding/BindingVerificationBtn",
            "type ChangeTelephoneBinding/VerificationCode {code}", "click ChangeTelephoneBinding/BindingSubmitBtn", "show",
            "click SubmitOnePayOrderPanel/SubmitOrderBtn", "click PayOrderPanel/PayBtn", "show" }).ToArray());
        Assert.Contains("TOAST: " + Location.SubmitOrderAddressNull, output);
        Assert.Contains("SubmitOnePayOrderPanel/AddressInformation/AddresseeTitle/#0: \"李四\"", output);
        // The form shows the newly bound phone, not the registration one.
        Assert.Contains("SubmitOnePayOrderPanel/BindingTelephone/Telephone: \"13855556666\"", output);
        Assert.Contains(Rows + "OnePayOrderItem(Clone)/OrderStatus: \"未消费\"", output);
    }

    [Fact]
    public void MyPointsShopOrdersPayAPendingOneAndOpenVirtualAndPhysicalDetails()
    {
        using var h = new Harness();
        // A pending order is paid from the 未付款 tab. Then a virtual order's detail (call, refund)
        // and a physical order's detail and product page are opened from the 未消费 tab.
        string output = h.Run(Seeded("click Buttom/Button1", "click MyselfPanel/OnePayOrderBtn", "click MyOnePayOrderPanel/Tabs/WeiFuKuanBtn",
            "show", "click " + Rows + "OnePayOrderItem(Clone)/MyOrderPayBtn", "click PayOrderPanel/PayBtn", "click Banner/BackBtn",
            "click MyOnePayOrderPanel/Tabs/WeiXiaoFeiBtn", "click " + Rows + "OnePayOrderItem(Clone)", "show",
            "click OnePayDetailOrderXuni/ProductInfo/Bg/CallBtn", "click OnePayDetailOrderXuni/VerificationCode/RefundBtn",
            "click Banner/BackBtn", "click " + Rows + "OnePayOrderItem(Clone)#1", "show", "click OnePayDetailOrderShiti/Product", "show"));
        Assert.Contains(Rows + "OnePayOrderItem(Clone)/OrderStatus: \"未付款\"", output);
        Assert.Contains("PAY: payAlipay 蓝牙耳机 蓝牙耳机 29 unpaid", output);
        // The virtual order's detail shows its verification code.
        Assert.Contains("OnePayDetailOrderXuni/VerificationCode/VerificationCodeTitle/#0: \"86420975\"", output);
        Assert.Contains("CALL: 13900000001", output);
        Assert.Contains("TOAST: " + Location.RefundAuditSuccess, output);
        Assert.Contains("OnePayDetailOrderShiti/Product/Name: \"数据线\"", output);
        Assert.Contains(Page + "ProductDetail/ItemDetail1/Price: \"数据线\"", output);
    }
}
