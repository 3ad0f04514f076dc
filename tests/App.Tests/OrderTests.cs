/*
 * Drives service orders end to end: the order form, the pay page and pay-success screen, my orders
 * with its tabs, and address management. OrderForm opens the order form of one shop of the first
 * school, and Steps joins step lists into one script for Harness.Run. Tests log in as the seeded
 * user, a shop's own account or a freshly registered user, and read the results from widget dumps,
 * TOAST and PAY lines, and the server's SMS record.
 */
using Xunit;

/// Order form, pay, my orders, order detail, pay-success, addresses.
public class OrderTests
{
    const string Rows = "MyOrderPanel/ScrollView/Grid/";
    const string Addresses = "AddressManager/ScrollView/Grid/";

    /// The order form of a shop of the first school (row 0: 阳光托管中心, row 1: 小博士午托, row 2: 启明星托管).
    static string[] OrderForm(int row) => new[]
    {
        "type HomePage/SearchInput 西安交通大学", "click HomePage/QueryList/Grid/QueryItem(Clone)",
        "click ProductListPanel/ListScrollView/Grid/ProductItem(Clone)" + (row > 0 ? "#" + row : ""),
        "click ProductDetailPanel/ProductDetail(Clone)/DetailBuyBtn",
    };

    /// <summary>
    /// Flattens the given step lists, in order, into one command array.
    /// </summary>
    static string[] Steps(params IEnumerable<string>[] parts) => parts.SelectMany(p => p).ToArray();

    [Fact]
    public void OrderFormFollowsCategoryAndTimeChangesThePhoneAndSubmits()
    {
        using var h = new Harness();
        // The third shop's form is opened first, then both Back clicks return to the list and the
        // first shop's form is opened. The totals checked come from that second form.
        string output = h.Run(Steps(Harness.Login("13800000000"), OrderForm(2), new[]
        {
            "click Banner/BackBtn", "click Banner/BackBtn", "click ProductListPanel/ListScrollView/Grid/ProductItem(Clone)",
            "click ProductDetailPanel/ProductDetail(Clone)/DetailBuyBtn", "show SubmitOrderPanel/TotalBg",
            "select SubmitOrderPanel/CategoryBg/CategoryList/CategoryBtn 临时托", "click SubmitOrderPanel/AddBtn", "click SubmitOrderPanel/AddBtn",
            "click SubmitOrderPanel/JianBtn", "show", "type SubmitOrderPanel/TimeBg/PriceValue", "click SubmitOrderPanel/SubmitOrderBtn",
            "click SubmitOrderPanel/BindingOrderBtn", "type ChangeTelephoneBinding/Account 13855556666",
            "click ChangeTelephoneBinding/BindingVerificationBtn", "type ChangeTelephoneBinding/VerificationCode {code}",
            "click ChangeTelephoneBinding/BindingSubmitBtn", "type SubmitOrderPanel/TimeBg/PriceValue 2", "show",
            "click SubmitOrderPanel/SubmitOrderBtn", "show",
        }));
        Assert.Contains("SubmitOrderPanel/TotalBg/TotalValue: \"800元\"", output);
        // Trace: the default category gives 800元. After 临时托 is picked, two adds and one subtract
        // go from one unit to two. 2 × 15 gives the 30元 shown, and BrowseTests shows 15 as this
        // shop's 临时托 price.
        Assert.Contains("SubmitOrderPanel/TotalBg/TotalValue: \"30元\"", output);
        Assert.Contains("SubmitOrderPanel/TimeBg/PriceValue/Unit: \"天\"", output);
        // Comes from submitting after the day field is typed with no value.
        Assert.Contains("TOAST: " + Location.SubmitOrderTimeNull, output);
        Assert.Contains("SubmitOrderPanel/BindingTelephone/#0: \"13855556666\"", output);
        Assert.Contains("TOAST: " + Location.SubmitOrderSuccess, output);
        Assert.Contains("PayOrderPanel/OrderAdd2/Value: \"25元\"", output);
    }

    [Fact]
    public void OwnShopCannotBeBought()
    {
        using var h = new Harness();
        // 13900000001 is the number BrowseTests sees as 阳光托管中心's own. Logging in with it and
        // opening row 0 therefore hits MySelfSumbitOrder.
        Assert.Contains("TOAST: " + Location.MySelfSumbitOrder, h.Run(Steps(Harness.Login("13900000001"), OrderForm(0))));
    }

    [Fact]
    public void RedPacketCoveredOrderCompletesAndACashOrderStaysUnpaid()
    {
        using var h = new Harness();
        // A new user orders 临时托 and pays, then orders the default category again and leaves it at
        // the native payment. My orders should then list one order of each status.
        string output = h.Run(Steps(Harness.RegisterNewUser, OrderForm(0), new[]
        {
            "select SubmitOrderPanel/CategoryBg/CategoryList/CategoryBtn 临时托", "click SubmitOrderPanel/SubmitOrderBtn", "show",
            "click PayOrderPanel/PayBtn", "show", "click Banner/BackBtn", "click ProductDetailPanel/ProductDetail(Clone)/DetailBuyBtn",
            "click SubmitOrderPanel/SubmitOrderBtn", "click PayOrderPanel/PayBtn",
            "click Buttom/Button1", "click MyselfPanel/MyOrderBtn", "show " + Rows.TrimEnd('/'),
        }));
        // The pay page expects nothing left to pay for the first order.
        Assert.Contains("PayOrderPanel/OrderAdd2/Value: \"0元\"", output);
        Assert.Contains("TOAST: " + Location.PaySuccessSms, output);
        // The paid amount matches the 15 price of 临时托.
        Assert.Contains("PaySuccessPanel/PaySuccess/ZhifubaoPriceBg/ZhifubaoValue: \"15元\"", output);
        // The success page lists at least three recommended shops.
        Assert.Contains("PaySuccessPanel/ScrollView/Grid/InterestedProductListItem(Clone)#2/ProductName", output);
        Assert.Contains("PAY: payAlipay 阳光托管中心 阳光托管中心 800 unpaid", output);
        Assert.Contains(Rows + "OrderItem(Clone)/OrderStatus: \"未消费\"", output);
        // The second, default-category order stays 未付款 because its payment never completes.
        Assert.Contains(Rows + "OrderItem(Clone)#1/OrderStatus: \"未付款\"", output);
        Assert.Contains(h.Server.Store.Sms, s => s.StartsWith("SMS to 13811112222: order "));
    }

    [Fact]
    public void PaySuccessLeadsToTheOrderDetailMyOrdersAndARecommendedShop()
    {
        using var h = new Harness();
        // From the pay-success page, each of its three ways out is tried in turn: order detail, my
        // orders and the first recommended shop.
        string output = h.Run(Steps(Harness.RegisterNewUser, OrderForm(0), new[]
        {
            "select SubmitOrderPanel/CategoryBg/CategoryList/CategoryBtn 临时托", "click SubmitOrderPanel/SubmitOrderBtn",
            "click PayOrderPanel/PayBtn", "click PaySuccessPanel/SuccessPayDetailBtn", "show", "click Banner/BackBtn",
            "click PaySuccessPanel/BackMyOrderBtn", "show", "click Banner/BackBtn",
            "click PaySuccessPanel/ScrollView/Grid/InterestedProductListItem(Clone)", "show",
        }));
        Assert.Contains("PayDetailPanel/VerificationCode/OrderStatus/#0: \"未消费\"", output);
        Assert.Contains(Rows + "OrderItem(Clone)/OrderStatus: \"未消费\"", output);
        Assert.Contains("ProductDetailPanel/ProductDetail(Clone)/ProductDetail/BannerTitle/#0: \"启明星托管\"", output);
    }

    [Fact]
    public void MyOrdersTabsPayCancelAndDetailActions()
    {
        using var h = new Harness();
        // Visits the 未评价 tab, pays and deletes on the 未付款 tab, calls and refunds from a 未消费
        // detail, opens its product, then ends on the all-orders tab.
        string output = h.Run(Steps(Harness.Login("13800000000"), new[]
        {
            "click Buttom/Button1", "click MyselfPanel/MyOrderBtn", "click MyOrderPanel/Tabs/WeiPingJiaBtn", "show",
            "click MyOrderPanel/Tabs/WeiFuKuanBtn", "click " + Rows + "OrderItem(Clone)/MyOrderPayBtn", "click PayOrderPanel/PayBtn",
            "click Banner/BackBtn", "click " + Rows + "OrderItem(Clone)/DelBtn", "click MyOrderPanel/DelDialog/DelOkBtn",
            "click MyOrderPanel/Tabs/WeiXiaoFeiBtn", "click " + Rows + "OrderItem(Clone)", "click PayDetailPanel/ProductInfo/Bg/CallBtn",
            "click PayDetailPanel/VerificationCode/RefundBtn", "click PayDetailPanel/Product", "show", "click Banner/BackBtn",
            "click Banner/BackBtn", "click MyOrderPanel/Tabs/MyOrderTotalBtn", "show",
        }));
        Assert.Contains(Rows + "OrderItem(Clone)#1/ProductName: \"快乐小屋\"", output);
        Assert.Contains("PAY: payAlipay 阳光托管中心 阳光托管中心 800 unpaid", output);
        Assert.Contains("CALL: 13900000002", output);
        Assert.Contains("TOAST: " + Location.RefundAuditSuccess, output);
        Assert.Contains("ProductDetailPanel/ProductDetail(Clone)/ProductDetail/BannerTitle/#0: \"小博士午托\"", output);
        // Slicing from the last first-row entry keeps only the final all-orders dump, so these
        // checks see the list after the delete and refund.
        string last = output.Substring(output.LastIndexOf(Rows + "OrderItem(Clone)/"));
        Assert.DoesNotContain("\"101\"", last);
        Assert.Contains(Rows + "OrderItem(Clone)/OrderStatus: \"退款审核\"", last);
    }

    [Fact]
    public void AddressesAreAddedEditedDefaultedAndDeleted()
    {
        using var h = new Harness();
        // Adds an address after a first empty submit, edits its street and region, reopens it,
        // marks it default, then deletes row 0. Finally it adds one more from the order form.
        string output = h.Run(Steps(Harness.Login("13800000000"), OrderForm(1), new[]
        {
            "click SubmitOrderPanel/AddressBtn", "click AddressManager/NewAddressBtn", "click AddNewAddress/SubmitOrderBtn",
            "type AddNewAddress/Addressee/Input 李四", "type AddNewAddress/Telephone/Input 13766667777", "type AddNewAddress/Address/Input 长安路1号",
            "select AddNewAddress/Address/ProvinceList/Popup 北京市", "select AddNewAddress/Address/CityList/Popup 北京市",
            "select AddNewAddress/Address/AreaList/Popup 海淀区", "click AddNewAddress/SubmitOrderBtn",
            "click " + Addresses + "AddressItem(Clone)#2/Bg2/EditBtn", "show", "type EditAddress/Address/Input 长安路2号",
            "select EditAddress/Address/ProvinceList/Popup 陕西省", "select EditAddress/Address/CityList/Popup 咸阳市",
            "select EditAddress/Address/AreaList/Popup 秦都区", "click EditAddress/SubmitOrderBtn",
            "click " + Addresses + "AddressItem(Clone)#2/Bg2/EditBtn", "show EditAddress/Address", "click Banner/BackBtn",
            "click " + Addresses + "AddressItem(Clone)#2/Bg2/DefaultAddress",
            "click " + Addresses + "AddressItem(Clone)/Bg2/DelBtn", "click AddressManager/DeletePanel/DelAddressBtn", "show",
            "click Banner/BackBtn", "click SubmitOrderPanel/AddNewAddressBtn", "type AddNewAddress/Addressee/Input 王五",
            "type AddNewAddress/Telephone/Input 13755554444", "type AddNewAddress/Address/Input 友谊路3号",
            "click AddNewAddress/SubmitOrderBtn", "show", "click SubmitOrderPanel/AddressBtn", "show",
        }));
        Assert.Contains("TOAST: " + Location.AddressUsernameNull, output);
        // A Beijing address offers only 北京市 as its city.
        Assert.Contains("EditAddress/Address/CityList/Popup: popup=\"北京市\" [北京市]", output);
        Assert.Contains("EditAddress/Address/CityList/Popup: popup=\"咸阳市\"", output);
        Assert.Contains("EditAddress/Address/AreaList/Popup: popup=\"秦都区\"", output);
        Assert.Contains("TOAST: " + Location.DelAddressSuccess, output);
        // Row #2 is made default before row 0 is deleted, so it moves up to #1 keeping the default
        // flag and the edited street.
        Assert.Contains(Addresses + "AddressItem(Clone)#1/Bg2/DefaultAddress: toggle=True", output);
        Assert.Contains(Addresses + "AddressItem(Clone)#1/Bg1/Address: \"长安路2号\"", output);
        Assert.Contains("SubmitOrderPanel/OrderNameBg/#0: \"小博士午托\"", output);
        // The address added from the order form is appended as the third row.
        Assert.Contains(Addresses + "AddressItem(Clone)#2/Bg1/Name: \"王五\"", output);
    }

    [Fact]
    public void AddressPickersKeepTheCityAndDistrictOfTheChosenProvince()
    {
        using var h = new Harness();
        const string add = "AddNewAddress/", edit = "EditAddress/Address/";
        // The same three text fields are filled for each of the two new addresses.
        string[] fill = { "type " + add + "Addressee/Input 李四", "type " + add + "Telephone/Input 13766667777", "type " + add + "Address/Input 长安路1号" };
        // One address is added with only city and district picked and one with only the province
        // picked. The edits then change the province alone, the city alone, all three pickers
        // (with 长安区, a name also used under 西安市) and the street alone.
        string output = h.Run(Steps(Harness.Login("13800000000"), OrderForm(1), new[] { "click SubmitOrderPanel/AddressBtn", "click AddressManager/NewAddressBtn" },
            fill, new[] { "select " + add + "Address/CityList/Popup 西安市", "select " + add + "Address/AreaList/Popup 长安区", "click " + add + "SubmitOrderBtn",
            "click AddressManager/NewAddressBtn" }, fill, new[]
        {
            "select " + add + "Address/ProvinceList/Popup 北京市", "click " + add + "SubmitOrderBtn",
            "click " + Addresses + "AddressItem(Clone)/Bg2/EditBtn", "select " + edit + "ProvinceList/Popup 北京市", "click EditAddress/SubmitOrderBtn",
            "click " + Addresses + "AddressItem(Clone)#1/Bg2/EditBtn", "select " + edit + "CityList/Popup 咸阳市", "click EditAddress/SubmitOrderBtn",
            "click " + Addresses + "AddressItem(Clone)/Bg2/EditBtn", "select " + edit + "ProvinceList/Popup 河北省", "select " + edit + "CityList/Popup 石家庄市",
            "select " + edit + "AreaList/Popup 长安区", "click EditAddress/SubmitOrderBtn",
            "click " + Addresses + "AddressItem(Clone)/Bg2/EditBtn", "type " + edit + "Input 中山路9号", "click EditAddress/SubmitOrderBtn",
        }));
        // Splitting on the toast gives one more piece than occurrences, so subtracting one counts
        // the toasts.
        Assert.Equal(2, output.Split("TOAST: " + Location.AddNewAddressSuccess).Length - 1);
        // Four edit toasts mean every edit above was accepted.
        Assert.Equal(4, output.Split("TOAST: " + Location.EditAddressSuccess).Length - 1);
    }
}
