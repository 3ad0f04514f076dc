// The start: the objects Unity would load from the scene. One object per screen script, named so
// that every name test holds, the four tags, the inactive row templates, the inspector fields and
// EventDelegates, and the starting widget values the scripts rely on.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Build recreates in code what the scene would hold. It makes every root inactive, reaches
/// children by name path, adds scripts and fills their public fields by reflection, and switches on
/// the flagged roots only at the very end, so each script's Awake already sees its fields set.
/// </summary>
public static class Startup
{
    /// <summary>
    /// Roots made with startsActive, in creation order. Build switches them on in that order: Main
    /// Camera, IsLogin, Buttom and Banner, then HomePage, UmengManager and Example. Every other
    /// root stays off after Build. Switching a root on calls Awake and then OnEnable on its scripts
    /// in the order they were added, then does the same for each child that is on itself; Start and
    /// Update come later, from the frame loop.
    /// </summary>
    static readonly List<GameObject> active = new List<GameObject>();
    /// <summary>
    /// Root of all row templates. Build never switches it on, so while it stays off nothing under
    /// it is active in the hierarchy, and the template scripts get no Awake, OnEnable, Start or
    /// Update.
    /// </summary>
    static GameObject templates;

    /// <summary>A root object, kept inactive until everything is wired.</summary>
    static GameObject Root(string name, bool startsActive = false)
    {
        var go = new GameObject(name);
        // This program's GameObject starts active. Switching it off before any child or script is
        // added means AddComponent only registers scripts, and Awake and OnEnable wait for the
        // final activation.
        go.SetActive(false);
        // Only recorded here; the object itself is switched on at the end of Build.
        if (startsActive) active.Add(go);
        return go;
    }

    /// <summary>The object at a path of child names, made when missing.</summary>
    static GameObject At(GameObject parent, string path)
    {
        Transform t = parent.transform;
        // One path segment per level. FindChild returns the child of that name or makes a new,
        // active, empty one, so a second call with the same path reaches the same object. Example:
        // At(banner, "QueryList/Grid") yields Banner's QueryList, then its Grid, creating either
        // if absent.
        foreach (string name in path.Split('/')) t = t.FindChild(name);
        return t.gameObject;
    }

    static GameObject Hidden(GameObject go)
    {
        // Only the object's own flag is cleared. It stays off after Build, because the final loop
        // switches on roots alone and activation skips any child that is off itself.
        go.SetActive(false);
        return go;
    }

    static GameObject Template(string name)
    {
        // Each template is a direct child of the Templates root and is also switched off itself.
        // The returned object is what scripts receive as their row or item field.
        return Hidden(At(templates, name));
    }

    /// <summary>Adds a script and fills its inspector fields, given as name, value pairs.</summary>
    static T Script<T>(GameObject go, params object[] fields) where T : Component
    {
        // On these inactive objects AddComponent only registers the script, so the fields can be
        // filled below before any Awake runs.
        T script = go.AddComponent<T>();
        // fields alternates name and value: ("dailogUI", loading) sets the public field dailogUI
        // to the Loading root. GetField without binding flags sees public fields only, so a
        // misspelt or private name yields null and the call throws NullReferenceException. An odd
        // count throws IndexOutOfRangeException on the last name, and a value the field's type
        // can't hold makes SetValue throw ArgumentException.
        for (int i = 0; i < fields.Length; i += 2)
            typeof(T).GetField((string)fields[i]).SetValue(script, fields[i + 1]);
        return script;
    }

    /// <summary>
    /// Both helpers write a widget's starting value through GetComponent. In this program's
    /// GameObject, GetComponent adds the component when it is missing, provided its type comes from
    /// the same assembly as Component.
    /// </summary>
    static void Label(GameObject go, string text) { go.GetComponent<UILabel>().text = text; }
    static void Sprite(GameObject go, string name) { go.GetComponent<UISprite>().spriteName = name; }

    /// <summary>A UIInput whose value shows in its child Label.</summary>
    static UIInput Input(GameObject go)
    {
        var input = go.GetComponent<UIInput>();
        // Ties the input to the UILabel of its child named Label. MirroredInput hands this same
        // label to InputEvent, so the link must be made first.
        input.label = At(go, "Label").GetComponent<UILabel>();
        return input;
    }

    /// <summary>A form's text field mirrored by InputEvent with the count of characters.</summary>
    static void MirroredInput(GameObject form)
    {
        var input = Input(At(form, "Input"));
        // The form must hold children Input, InputText and InputCount. InputEvent goes on
        // InputText and gets the input's own label as inputLabel and the InputCount label as
        // labelCount.
        var mirror = Script<InputEvent>(At(form, "InputText"), "inputLabel", input.label, "labelCount", At(form, "InputCount").GetComponent<UILabel>());
        // Registered on the input's onChange list, so each text change calls the mirror's
        // OnChange.
        EventDelegate.Add(input.onChange, mirror.OnChange);
    }

    /// <summary>A review form's three star rows, each with its Star sprite and Touch1..5.</summary>
    static void StarRows(GameObject form)
    {
        // Each row is reached as ScoreTitle/<row>/Star under the form, e.g.
        // ScoreTitle/FuwuTitle/Star, and starts with the ic_star5 sprite.
        foreach (string row in new[] { "FuwuTitle", "HuoshiTitle", "FuDaoTitle" })
            Sprite(At(form, "ScoreTitle/" + row + "/Star"), "ic_star5");
    }

    /// <summary>An address picker: child 0 the popup, child 1 its Label.</summary>
    static UIPopupList Picker(GameObject list)
    {
        var popup = At(list, "Popup").GetComponent<UIPopupList>();
        // Called for its effect alone: afterwards the Label child and its UILabel exist, while
        // only the popup is returned for the script's field.
        At(list, "Label").GetComponent<UILabel>();
        return popup;
    }

    /// <summary>
    /// All roots are made first because scripts on one screen hold references to others; for
    /// example, BannerUI gets the LoginUI and PayOrderPanel roots. A variable must exist before any
    /// Script call names it.
    /// </summary>
    public static void Build()
    {
        // Made before the first Template call, which looks templates up under it.
        templates = Root("Templates");

        // The screens, built inactive; their scripts are wired below.
        var camera = Root("Main Camera", true);
        // Loading is not flagged active. The scripts get it only as HttpPost's dailogUI, and it
        // stays off after Build.
        var loading = Root("Loading");
        var isLogin = Root("IsLogin", true);
        var buttom = Root("Buttom", true);
        var banner = Root("Banner", true);
        var home = Root("HomePage", true);
        var login = Root("LoginUI");
        var register = Root("RegisterUI");
        var forget = Root("ForgetPasswordUI");
        var productList = Root("ProductListPanel");
        var productDetail = Root("ProductDetailPanel");
        var guanlian = Root("GuanLianPanel");
        var submitOrder = Root("SubmitOrderPanel");
        var payOrder = Root("PayOrderPanel");
        var paySuccess = Root("PaySuccessPanel");
        var orderDetail = Root("PayDetailPanel");
        var myself = Root("MyselfPanel");
        var myOrder = Root("MyOrderPanel");
        var myEvaluated = Root("MyEvaluated");
        var evaluatedDetail = Root("EvaluatedDetail");
        var accountSetting = Root("AccountSetting");
        var changeUsername = Root("ChangeUsername");
        var changePassword = Root("ChangePassword");
        var changeBinding = Root("ChangeTelephoneBinding");
        var about = Root("AboutUI");
        var addressManager = Root("AddressManager");
        var addAddress = Root("AddNewAddress");
        var editAddress = Root("EditAddress");
        var messageList = Root("MessageList");
        var messageDetail = Root("MessageDetail");
        var hongBao = Root("HongBaoPanel");
        var myHongBao = Root("MyHongBao");
        var myIntegral = Root("MyIntegral");
        var onePay = Root("OnePayPanel");
        var onePayDetail = Root("OnePayDetailPanel");
        var submitOnePay = Root("SubmitOnePayOrderPanel");
        var myOnePayOrder = Root("MyOnePayOrderPanel");
        var xuni = Root("OnePayDetailOrderXuni");
        var shiti = Root("OnePayDetailOrderShiti");
        var umeng = Root("UmengManager", true);
        var example = Root("Example", true);

        // Tags are set before activation. FindGameObjectWithTag in this program matches only
        // objects active in the hierarchy, so these four become findable once the final loop
        // switches their roots on.
        camera.tag = "MainCamera";
        isLogin.tag = "IsLogin";
        buttom.tag = "Buttom";
        banner.tag = "Banner";
        camera.AddComponent<Camera>();
        Script<HttpPost>(camera, "dailogUI", loading);
        Script<EnterLoginEvent>(isLogin, "loginUI", login);

        // Shared row templates.
        var featureItem = Template("FeatureItem");
        // The result is dropped; the call is made so that the Label child, and through
        // GetComponent its UILabel, exist on the template.
        At(featureItem, "Label").GetComponent<UILabel>();
        var productListScroll = At(productList, "ListScrollView");
        var productGrid = At(productListScroll, "Grid");
        var productItem = Template("ProductItem");
        Script<ProductListEvent>(productItem, "productListUI", productList, "productDetailUI", productDetail, "listScrollView", productListScroll, "bannerUI", banner);
        var queryItem = Template("QueryItem");
        Script<QueryEvent>(queryItem, "productListUI", productList, "productGrid", productGrid, "productItem", productItem, "featureItem", featureItem);
        At(queryItem, "Label").GetComponent<UILabel>();

        // Bottom bar and header.
        Script<ButtomUI>(buttom, "homepageUI", home, "myselftUI", myself, "bannerUI", banner,
            "button0", At(buttom, "Button"), "button1", At(buttom, "Button1"), "button2", At(buttom, "Button2"));
        // Starting sprite of each bar icon. These are the same Button, Button1 and Button2 objects
        // given to ButtomUI above, since At finds existing children by name.
        Sprite(At(buttom, "Button/Icon"), "btn_home_sel");
        Sprite(At(buttom, "Button1/Icon"), "btn_user_nor");
        Sprite(At(buttom, "Button2/Icon"), "btn_phone_nor");
        // A second script on the Buttom root, added after ButtomUI, so it wakes after ButtomUI
        // when Buttom is switched on.
        Script<ButtonManager>(buttom);

        // BannerUI also holds objects inside other screens: QQBtn and Wechat under LoginUI, and
        // WeixinBg under PayOrderPanel, all reached by path here.
        var bannerUI = Script<BannerUI>(banner, "loginBtn", At(banner, "LoginBtn"), "backBtn", Hidden(At(banner, "BackBtn")),
            "title", At(banner, "Title"), "loginUI", login, "homepageUI", home, "messageListUI", messageList,
            "messageBtn", At(banner, "MessageBtn"), "searchInput", Hidden(At(banner, "SearchInput")),
            "queryList", Hidden(At(banner, "QueryList")), "queryGrid", At(banner, "QueryList/Grid"), "queryItem", queryItem,
            "QQBtn", At(login, "QQBtn"), "WeiXinBtn", At(login, "Wechat"), "WeiXinBg", At(payOrder, "WeixinBg"));
        Label(At(banner, "Title"), "西安");
        Sprite(At(banner, "MessageBtn/Icon"), "ic_message_nor");
        // This search field is fetched without Input(), so its label link is not set here; only
        // BannerUI.OnChangeQuery is registered on its onChange.
        EventDelegate.Add(At(banner, "SearchInput").GetComponent<UIInput>().onChange, bannerUI.OnChangeQuery);

        // Home.
        var homeUI = Script<HomePageUI>(home, "productListUI", productList, "queryList", Hidden(At(home, "QueryList")),
            "queryGrid", At(home, "QueryList/Grid"), "queryItem", queryItem, "productGrid", productGrid, "productItem", productItem,
            "featureItem", featureItem, "hongbaoUI", hongBao, "onepayUI", onePay, "guanlianUI", guanlian,
            "messageBtn", At(banner, "MessageBtn"), "sliderImg1", At(home, "Slider/Image1"), "sliderImg2", At(home, "Slider/Image2"));
        // Gives both slider images a UITexture; the same objects were passed as sliderImg1 and
        // sliderImg2.
        At(home, "Slider/Image1").GetComponent<UITexture>();
        At(home, "Slider/Image2").GetComponent<UITexture>();
        // Unlike the banner's field, the home search field gets its label link before
        // HomePageUI.OnChangeQuery is registered.
        EventDelegate.Add(Input(At(home, "SearchInput")).onChange, homeUI.OnChangeQuery);

        // Account.
        var loginUI = Script<LoginUI>(login, "registerUI", register, "forgetUI", forget, "bannerUI", banner,
            "telephonePanel", Hidden(At(login, "TelephonePanel")));
        Script<TelephonePanelUI>(At(login, "TelephonePanel"), "loginUI", login);
        Input(At(login, "Account"));
        Input(At(login, "Password"));
        // The telephone panel's two fields sit deeper, under DialogTips/DialogBg.
        foreach (string field in new[] { "Input", "YanZhengInput" }) Input(At(login, "TelephonePanel/DialogTips/DialogBg/" + field));
        foreach (string field in new[] { "Account", "VerificationCode", "Password" }) Input(At(register, field));
        foreach (string field in new[] { "Account", "VerificationCode", "Password", "PasswordQueRen" }) Input(At(forget, field));
        EventDelegate.Add(At(login, "AutoLoginBtn").GetComponent<UIToggle>().onChange, loginUI.AutoLoginChange);
        Script<RegisterUI>(register, "homepageUI", home);
        Script<ForgetPasswordUI>(forget, "homepageUI", home);

        // Shops: list, did-you-mean, detail.
        var productListUI = Script<ProductListUI>(productList, "productItem", productItem, "featureItem", featureItem,
            "address", At(productList, "ProductList/Address"), "productGrid", productGrid, "loading", Hidden(At(productList, "Loading")));
        EventDelegate.Add(At(productList, "ProductList/PopupList/CategoryBtn").GetComponent<UIPopupList>().onChange, productListUI.OnChangeCategory);

        var guanlianItem = Template("GuanLianItem");
        Script<GuanlianListEvent>(guanlianItem, "productListUI", productList, "productGrid", productGrid, "productItem", productItem, "featureItem", featureItem);
        At(guanlianItem, "Label").GetComponent<UILabel>();
        // GuanLianUI gets the same product grid and templates as the list screen, plus its own row
        // template as item.
        Script<GuanLianUI>(guanlian, "uiGrid", At(guanlian, "ScrollView/Grid"), "item", guanlianItem, "productListUI", productList,
            "productGrid", productGrid, "productItem", productItem, "featureItem", featureItem);
        Input(At(guanlian, "Top/SearchInput"));

        // ProductDetail is a template, not a screen. ProductDetailUI receives it as its
        // productDetail field, and the widgets below are created on it ahead of time.
        var page = Template("ProductDetail");
        At(page, "DetailScrollView").GetComponent<UIScrollView>();
        At(page, "ProductDetail/ItemDetail1/Price").GetComponent<UILabel>();
        At(page, "ProductDetail/ItemDetail1/Price/Unit").GetComponent<UILabel>();
        var categoryPopup = At(page, "ProductDetail/ItemDetail1/PopupList/CategoryBtn").GetComponent<UIPopupList>();
        // Result unused: this only creates the Icon object at the end of that path.
        At(page, "DetailScrollView/Table/ItemDetail3/GetTelephone/Tween/GetTelephoneBg/GetTelePhoneBtn/Icon");
        At(page, "DetailScrollView/Table/ItemDetail3/GetTelephone/Tween/GetTelephoneBg/GetTelePhoneBtn/Label").GetComponent<UILabel>();
        Input(At(page, "DetailScrollView/Table/ItemDetail3/GetTelephone/Tween/GetTelephoneBg/GetTelephoneInput"));
        var processTexture = Template("ProcessTexture");
        var evaluationItem = Template("EvaluationItem");
        var imageIntro = Template("ImageIntro");
        var bigImage = Template("BigImage");
        var productDetailUI = Script<ProductDetailUI>(productDetail, "bannerUI", banner, "submitOrderUI", submitOrder,
            "featureItem", featureItem, "evaluationItem", evaluationItem, "processTexture", processTexture, "imageIntro", imageIntro,
            "imagePanel", At(productDetail, "ImagePanel"), "bigImage", bigImage, "productDetail", page);
        // Creates ScreenBg under the screen's own ImagePanel/BigImage path; the BigImage template
        // is a separate object under Templates.
        At(productDetail, "ImagePanel/BigImage/ScreenBg");
        // The category popup lives on the page template, yet its change handler is on the
        // ProductDetailUI screen script.
        EventDelegate.Add(categoryPopup.onChange, productDetailUI.OnChangeCategory);

        // Service orders and payment.
        var submitOrderUI = Script<SubmitOrderUI>(submitOrder, "bannerUI", banner, "payOrderUI", payOrder, "addressManagerUI", addressManager,
            "ChangeBinding", changeBinding, "AddressInformation", At(submitOrder, "AddressInformation"),
            "AddNewAddressBtn", At(submitOrder, "AddNewAddressBtn"), "AddNewAddressUI", addAddress);
        At(submitOrder, "PriceBg/PriceTitle");
        At(submitOrder, "PriceBg/PriceValue").GetComponent<UILabel>();
        // The input at TimeBg/PriceValue drives SubmitOrderUI.ChangePrice; the price shown is the
        // separate label at PriceBg/PriceValue.
        EventDelegate.Add(Input(At(submitOrder, "TimeBg/PriceValue")).onChange, submitOrderUI.ChangePrice);
        EventDelegate.Add(At(submitOrder, "CategoryBg/CategoryList/CategoryBtn").GetComponent<UIPopupList>().onChange, submitOrderUI.OnChangeCategory);

        Script<PayOrderUI>(payOrder, "bannerUI", banner, "paySuccessPanel", paySuccess, "ZhiFuBaoBtn", At(payOrder, "ZhiFuBaoBg/ZhiFuBaoBtn"),
            "WeixinBtn", At(payOrder, "WeixinBg/WeixinBtn"), "onePayOrder", myOnePayOrder);
        // The ZhiFuBaoBtn toggle starts active; the WeixinBtn toggle is left at its default.
        At(payOrder, "ZhiFuBaoBg/ZhiFuBaoBtn").GetComponent<UIToggle>().startsActive = true;

        var interestItem = Template("InterestedProductListItem");
        // Here productListUI holds the PaySuccessPanel root, while productDetailUI and bannerUI
        // are the same screens the product rows use.
        Script<InterestProductListEvent>(interestItem, "productListUI", paySuccess, "productDetailUI", productDetail, "bannerUI", banner);
        Script<PaySuccessUI>(paySuccess, "bannerUI", banner, "payDetailUI", orderDetail, "myOrder", myOrder,
            "productGrid", At(paySuccess, "ScrollView/Grid"), "productItem", interestItem);
        Script<OrderDetailUI>(orderDetail, "featureItem", featureItem, "productDetailUI", productDetail);

        // Personal centre and its screens.
        Script<MySelfUI>(myself, "bannerUI", banner, "myOrder", myOrder, "setting", accountSetting, "messageList", messageList,
            "myEvaluatedUI", myEvaluated, "headBtn", At(myself, "HeadBtn"), "myHongBaoPanel", myHongBao, "myOnePayOrder", myOnePayOrder,
            "myIntegralUI", myIntegral, "aboutUI", about);
        // The head image's UITexture, under the HeadBtn passed to MySelfUI.
        At(myself, "HeadBtn/Head").GetComponent<UITexture>();

        var orderItem = Template("OrderItem");
        Script<OrderListEvent>(orderItem, "payDetailUI", orderDetail);
        Script<MyOrderUI>(myOrder, "bannerUI", banner, "orderItem", orderItem, "orderGrid", At(myOrder, "ScrollView/Grid"), "payUI", payOrder,
            "payDetailUI", orderDetail, "evaluatedDetailUI", evaluatedDetail, "delDialogUI", Hidden(At(myOrder, "DelDialog")),
            "MyOrderTotalBtn", At(myOrder, "Tabs/MyOrderTotalBtn"), "WeiFuKuanBtn", At(myOrder, "Tabs/WeiFuKuanBtn"),
            "WeiXiaoFeiBtn", At(myOrder, "Tabs/WeiXiaoFeiBtn"), "WeiPingJiaBtn", At(myOrder, "Tabs/WeiPingJiaBtn"));
        // Runs after MyOrderUI's fields are filled with the same tab objects, and sets which
        // Selected highlight starts visible.
        Tabs(At(myOrder, "Tabs"));

        var submitItem = Template("EvaluatedSubmitItem");
        // Both review forms, this submit row template and the Detail template below, get the same
        // star rows and mirrored text field under their DaiPingJia child.
        StarRows(At(submitItem, "Tween/DaiPingJia"));
        MirroredInput(At(submitItem, "Tween/DaiPingJia"));
        var evaluatedImage = Template("EvaluatedImageItem");
        // Only creates the DelImageBtn child on the image row template.
        At(evaluatedImage, "DelImageBtn");
        Script<MyEvaluatedUI>(myEvaluated, "itemSubmit", submitItem, "itemView", Template("EvaluatedViewItem"),
            "table", At(myEvaluated, "ScrollView/Table"), "imagePanel", Hidden(At(myEvaluated, "ImagePanel")), "bigImage", bigImage,
            "imageItem", evaluatedImage);
        At(myEvaluated, "ImagePanel/BigImage/ScreenBg");

        var detailForm = Template("Detail");
        StarRows(At(detailForm, "DaiPingJia"));
        MirroredInput(At(detailForm, "DaiPingJia"));
        Script<EvaluatedDetailUI>(evaluatedDetail, "imageItem", evaluatedImage, "detail", detailForm);

        Script<AccountSetting>(accountSetting, "changeUsername", changeUsername, "changeTelephoneBinding", changeBinding,
            "changePassword", changePassword, "bannerUI", banner, "homepageUI", home);
        Script<ChangeUsernameUI>(changeUsername, "accountSetting", accountSetting);
        Input(At(changeUsername, "Username"));
        Script<ChangePasswordUI>(changePassword, "accountSetting", accountSetting);
        foreach (string field in new[] { "Password", "PasswordNew", "PasswordNewQueren" }) Input(At(changePassword, field));
        Script<ChangeTelephoneBindingUI>(changeBinding);
        Input(At(changeBinding, "Account"));
        Input(At(changeBinding, "VerificationCode"));
        Script<AboutUI>(about);

        // Addresses.
        var addressItem = Template("AddressItem");
        Script<AddressManagerUI>(addressManager, "addNewAddressUI", addAddress, "editAddressUI", editAddress, "addressItem", addressItem,
            "addressGrid", At(addressManager, "ScrollView/Grid"), "deletePanel", Hidden(At(addressManager, "DeletePanel")));
        // Picker returns each list's popup for the *Category fields, while cityObj and areaObj get
        // the list objects themselves. AddNewAddressUI gets no provinceObj; EditAddressUI below
        // does.
        Script<AddNewAddressUI>(addAddress, "provinceCategory", Picker(At(addAddress, "Address/ProvinceList")),
            "cityCategory", Picker(At(addAddress, "Address/CityList")), "areaCategory", Picker(At(addAddress, "Address/AreaList")),
            "cityObj", At(addAddress, "Address/CityList"), "areaObj", At(addAddress, "Address/AreaList"));
        // Each field's input is its Input child, e.g. Addressee/Input. Address/Input sits under
        // the same Address object that holds the three lists.
        foreach (string field in new[] { "Addressee", "Telephone", "ZipCode", "Address" }) Input(At(addAddress, field + "/Input"));
        var editAddressUI = Script<EditAddressUI>(editAddress, "provinceCategory", Picker(At(editAddress, "Address/ProvinceList")),
            "cityCategory", Picker(At(editAddress, "Address/CityList")), "areaCategory", Picker(At(editAddress, "Address/AreaList")),
            "provinceObj", At(editAddress, "Address/ProvinceList"), "cityObj", At(editAddress, "Address/CityList"),
            "areaObj", At(editAddress, "Address/AreaList"));
        // Each of the four edit fields reports changes to its own EditAddressUI handler; the add
        // form's fields are given no handlers here.
        EventDelegate.Add(Input(At(editAddress, "Addressee/Input")).onChange, editAddressUI.OnChangeAddressee);
        EventDelegate.Add(Input(At(editAddress, "Telephone/Input")).onChange, editAddressUI.OnChangeTelephone);
        EventDelegate.Add(Input(At(editAddress, "ZipCode/Input")).onChange, editAddressUI.OnChangeZipCode);
        EventDelegate.Add(Input(At(editAddress, "Address/Input")).onChange, editAddressUI.OnChangeAddress);

        // Messages.
        var messageItem = Template("MessageItem");
        Script<MessageListEvent>(messageItem, "messageDetailUI", messageDetail, "bannerUI", banner, "messageListUI", messageList);
        Script<MessageListUI>(messageList, "messageItem", messageItem, "messageGrid", At(messageList, "ScrollView/Grid"));
        var messageImage = Template("MessageImage");
        Script<MessageDetailUI>(messageDetail, "imageItem", messageImage);

        // Red packets and points.
        Script<HongBaoUI>(hongBao, "qiang1", At(hongBao, "Qiang1"), "qiang2", Hidden(At(hongBao, "Qiang2")),
            "time", At(hongBao, "Time"), "price", Hidden(At(hongBao, "Price")), "HongBaoBtn", At(hongBao, "HongBaoBtn"));
        Script<MyHongBaoUI>(myHongBao, "itemChild", Template("HongBaoItem"), "uiGrid", At(myHongBao, "ScrollView/Grid"));
        var ruleItem = Template("RuleItem");
        At(ruleItem, "Background");
        At(ruleItem, "Tween/Bg/Label");
        Script<MyIntegralUI>(myIntegral, "uiTable", At(myIntegral, "ScrollView/Table"), "item", ruleItem);

        // Points shop.
        var tweenCategory = At(onePay, "Category/TweenCategory");
        var categoryItem = Template("CategoryItem");
        // The category row template and OnePayUI share one TweenCategory object.
        Script<OnePayCategoryEvent>(categoryItem, "tweenCategory", tweenCategory, "onePayUI", onePay);
        Script<OnePayUI>(onePay, "tweenCategory", tweenCategory, "categoryItem", categoryItem, "uiGrid", At(onePay, "ScrollView/Grid"),
            "subItem", Template("SubItem"), "onePayDetailUI", onePayDetail);
        Label(At(onePay, "OnePay/CategoryId"), "1");

        // OnePayDetail is a page template like ProductDetail, prepared with its own label paths
        // below.
        var onePayPage = Template("OnePayDetail");
        At(onePayPage, "DetailScrollView").GetComponent<UIScrollView>();
        At(onePayPage, "ProductDetail/ItemDetail1/Price").GetComponent<UILabel>();
        At(onePayPage, "ProductDetail/ItemDetail1/Category/Label").GetComponent<UILabel>();
        At(onePayPage, "ProductDetail/ItemDetail2/Price/Label").GetComponent<UILabel>();
        At(onePayPage, "ProductDetail/ItemDetail2/Integral/Label").GetComponent<UILabel>();
        Script<OnePayDetailUI>(onePayDetail, "bannerUI", banner, "submitOnePayOrderUI", submitOnePay, "evaluationItem", Template("OnePayEvaluationItem"),
            "imageIntro", imageIntro, "imagePanel", At(onePayDetail, "ImagePanel"), "bigImage", bigImage, "onePayDetail", onePayPage);
        At(onePayDetail, "ImagePanel/BigImage/ScreenBg");
        // The points order form shares ChangeBinding, AddNewAddress, AddressManager and
        // PayOrderPanel with the service order form.
        Script<SubmitOnePayOrderUI>(submitOnePay, "AddressInformation", At(submitOnePay, "AddressInformation"),
            "AddNewAddressBtn", At(submitOnePay, "AddNewAddressBtn"), "ChangeBinding", changeBinding, "AddNewAddressUI", addAddress,
            "addressManagerUI", addressManager, "payOrderUI", payOrder);

        var onePayOrderItem = Template("OnePayOrderItem");
        // Each points order row holds both the OnePayDetailOrderXuni and OnePayDetailOrderShiti
        // screens.
        Script<OrderOnePayListEvent>(onePayOrderItem, "onePayDetailOrderXuni", xuni, "onePayDetailOrderShiti", shiti);
        Script<MyOnePayOrderUI>(myOnePayOrder, "orderGrid", At(myOnePayOrder, "ScrollView/Grid"), "orderItem", onePayOrderItem,
            "evaluatedDetailUI", evaluatedDetail, "payUI", payOrder,
            "MyOrderTotalBtn", At(myOnePayOrder, "Tabs/MyOrderTotalBtn"), "WeiFuKuanBtn", At(myOnePayOrder, "Tabs/WeiFuKuanBtn"),
            "WeiXiaoFeiBtn", At(myOnePayOrder, "Tabs/WeiXiaoFeiBtn"), "WeiPingJiaBtn", At(myOnePayOrder, "Tabs/WeiPingJiaBtn"));
        // Same tab setup as MyOrderPanel, on this screen's own Tabs child.
        Tabs(At(myOnePayOrder, "Tabs"));
        Script<OnePayOrderDetailXuni>(xuni, "onePayDetailUI", onePayDetail);
        Script<OnePayOrderDetailShiti>(shiti, "onePayDetailUI", onePayDetail);

        // The Umeng SDK adds its manager once analytics start; the sample sits on its own object.
        Script<UmengManager>(umeng);
        Script<Example>(example);

        // The tagged objects first, so that BannerUI.Awake finds them; then the rest.
        foreach (var go in active) go.SetActive(true);
    }

    /// <summary>Order tabs: child 0 of each is its highlight; the first tab starts selected.</summary>
    static void Tabs(GameObject tabs)
    {
        // At creates the Selected children active, so only the three non-first ones actually
        // change. This happens while the roots are off, so no OnDisable runs.
        foreach (string tab in new[] { "MyOrderTotalBtn", "WeiFuKuanBtn", "WeiXiaoFeiBtn", "WeiPingJiaBtn" })
            At(tabs, tab + "/Selected").SetActive(tab == "MyOrderTotalBtn");
    }
}
