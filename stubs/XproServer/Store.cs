// Replacement of the XPRO backend: the in-memory state, seeded from seed.json, and one handler per
// endpoint. Every scalar goes out as a JSON string; lists the client walks without a check are
// arrays.
using System.Text;
using System.Text.Json.Nodes;

namespace XproServer;

public class Store
{
    public static readonly byte[] BlankPng = Convert.FromBase64String(
        "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg==");

    readonly string baseUrl;
    readonly JsonObject settings;
    readonly List<JsonObject> schools, categories, shops, news, slides, provinces, cities, areas,
        happyCategories, offers, users, addresses, orders, happyOrders, redPackets, comments;
    readonly Dictionary<string, string> codes = new Dictionary<string, string>();
    readonly Dictionary<string, JsonObject> pendingSocial = new Dictionary<string, JsonObject>();
    readonly Dictionary<string, byte[]> uploads = new Dictionary<string, byte[]>();
    readonly Dictionary<string, long> grabs = new Dictionary<string, long>();
    readonly Random random = new Random();
    int nextId = 1000;

    /// <summary>Texts the server would send by SMS, in order; each is also printed.</summary>
    public readonly List<string> Sms = new List<string>();

    TimeSpan clockOffset;

    /// <summary>The server's clock: the machine's, or since StartClockAt running on from the time given there.</summary>
    public DateTime Now() { return DateTime.Now + clockOffset; }

    public void StartClockAt(DateTime start) { clockOffset = start - DateTime.Now; }

    public Store(JsonObject seed, string baseUrl)
    {
        this.baseUrl = baseUrl;
        settings = seed["settings"].AsObject();
        List<JsonObject> L(string key) => seed[key]?.AsArray().Select(n => n.AsObject()).ToList() ?? new List<JsonObject>();
        schools = L("schools"); categories = L("categories"); shops = L("shops"); news = L("news");
        slides = L("slides"); provinces = L("provinces"); cities = L("cities"); areas = L("areas");
        happyCategories = L("happyCategories"); offers = L("offers"); users = L("users");
        addresses = L("addresses"); orders = L("orders"); happyOrders = L("happyOrders");
        redPackets = L("redPackets"); comments = L("comments");
    }

    public JsonObject Settings { get { return settings; } }

    static string S(JsonObject o, string key) { return o[key]?.ToString() ?? ""; }
    static int I(string s) { return int.TryParse(s, out int v) ? v : (int)(double.TryParse(s, out double d) ? d : 0); }
    string Id() { return (nextId++).ToString(); }
    string Img(string name) { return baseUrl + "images/" + name + ".png"; }
    string Time(DateTime t) { return t.ToString("yyyy-MM-dd HH:mm"); }

    static JsonObject Result(string result, JsonNode accountInfo = null)
    {
        var o = new JsonObject { ["result"] = result };
        if (accountInfo != null) o["account_info"] = accountInfo;
        return o;
    }

    static JsonObject Success(JsonNode accountInfo) { return Result("success", accountInfo); }
    static JsonArray Array(IEnumerable<JsonNode> items) { return new JsonArray(items.ToArray()); }

    JsonObject Pick(JsonObject source, params string[] keys)
    {
        var o = new JsonObject();
        foreach (string k in keys) o[k] = S(source, k);
        return o;
    }

    void Text(string phone, string text)
    {
        string line = "SMS to " + phone + ": " + text;
        Sms.Add(line);
        Console.WriteLine(line);
    }

    public byte[] Image(string path)
    {
        if (path.StartsWith("images/")) return BlankPng;
        if (path.StartsWith("upload/") && uploads.TryGetValue(path.Substring(7), out byte[] data)) return data;
        return null;
    }

    string Upload(byte[] data)
    {
        string name = Id() + (data.Length > 1 && data[0] == 0x89 ? ".png" : ".jpg");
        uploads[name] = data;
        return baseUrl + "upload/" + name;
    }

    JsonObject Find(List<JsonObject> list, string key, string value)
    {
        return value == null ? null : list.FirstOrDefault(o => S(o, key) == value);
    }

    JsonObject User(Dictionary<string, string> f) { return Find(users, "user_id", f.GetValueOrDefault("user_id")); }
    JsonObject School(string name) { return Find(schools, "name", name); }
    JsonObject SchoolOf(JsonObject shop) { return Find(schools, "id", S(shop, "school_id")); }
    JsonObject Category(string id) { return Find(categories, "category_id", id); }
    JsonObject HappyCategory(string id) { return Find(happyCategories, "category_id", id); }

    /// <summary>The user's order with that trade number.</summary>
    JsonObject ByTrade(List<JsonObject> list, string tradeNum, string userId)
    {
        return list.FirstOrDefault(o => S(o, "trade_num") == tradeNum && S(o, "user_id") == userId);
    }

    /// <summary>A new unused red packet of the user, valid for 30 days.</summary>
    void AddRedPacket(string userId, string kind, string amount)
    {
        DateTime now = Now();
        redPackets.Add(new JsonObject
        {
            ["red_id"] = Id(), ["user_id"] = userId, ["kind"] = kind, ["denomination"] = amount,
            ["start_time"] = now.ToString("yyyy-MM-dd"), ["end_time"] = now.AddDays(30).ToString("yyyy-MM-dd"), ["red_IsUse"] = "1",
        });
    }

    bool CodeMatches(string phone, string code)
    {
        return phone != null && code != null && codes.TryGetValue(phone, out string issued) && issued == code;
    }

    /// <summary>Metres between two points, as Config.CalcDistance computes them.</summary>
    public static string Distance(string lat1, string lng1, string lat2, string lng2)
    {
        double R(string degrees) => double.Parse(degrees, System.Globalization.CultureInfo.InvariantCulture) / 180 * Math.PI;
        double r1 = R(lat1), r2 = R(lng1), r3 = R(lat2), r4 = R(lng2);
        double cos = Math.Sin(r1) * Math.Sin(r3) + Math.Cos(r1) * Math.Cos(r3) * Math.Cos(r4 - r2);
        return ((int)Math.Round(Math.Acos(Math.Max(-1, Math.Min(1, cos))) * 6371000)).ToString();
    }

    public JsonObject Handle(string path, Dictionary<string, string> f, Dictionary<string, byte[]> files)
    {
        string F(string k) => f.GetValueOrDefault(k);
        IEnumerable<JsonObject> OfStatus(List<JsonObject> list) =>
            list.Where(o => S(o, "user_id") == F("user_id") && (string.IsNullOrEmpty(F("trade_status")) || S(o, "status") == F("trade_status")));
        switch (path)
        {
            case "appUserCode/saveUserCode.do": return IssueCode(F("phone"));
            case "appUserInfo/saveUserInfo.do": return Register(f);
            case "appUserInfo/getUserInfo.do": return Login(f);
            case "appUserInfo/findpassword.do": return ResetPassword(f);
            case "appUserInfo/getTokenLogin.do":
                return User(f) != null ? Success(new JsonObject { ["token"] = "true" }) : Result("error");
            case "appUserInfo/editUsernameByUid.do": return EditUser(f, u => u["user_name"] = F("user_name"));
            case "appUserInfo/editUserPhoneByUid.do": return EditPhone(f);
            case "appUserInfo/editUserPasswordByUid.do": return EditPassword(f);
            case "appUserInfo/editUserImgByUserId.do": return EditHead(f, files);
            case "appUserInfo/findQQAndWeiboByLogin.do": return SocialLogin(f);
            case "appUserInfo/editPhoneByUid.do": return BindSocialPhone(f);
            case "appSchoolInfo/findSchoolListBySchool.do": return FindSchools(F("search_name") ?? "");
            case "appSchoolInfo/findShopsInfoByCategory.do": return SearchShops(F("school_name") ?? "", F("category_id"), F("pagecount"));
            case "appSchoolInfo/findCategoryByCategoryName.do":
                return Success(Array(categories.Select(c => Pick(c, "category_id", "category_name"))));
            case "appSchoolInfo/findInterestShopsInfo.do": return InterestShops(F("school_name"));
            case "appShopInfo/findShopsInfoByShopsId.do": return ShopDetail(F("school_name"), F("shops_id"));
            case "appShopInfo/findShopTelByShopId.do": return ShopTel(F("shops_id"), F("phone"));
            case "appInformation/findListInformation.do":
                return Success(Array(news.Select(n => new JsonObject
                {
                    ["new_createtime"] = S(n, "new_createtime"), ["new_id"] = S(n, "new_id"), ["new_intro"] = S(n, "new_intro"),
                    ["new_title"] = S(n, "new_title"), ["new_titleImg"] = Img("news" + S(n, "new_id")),
                })));
            case "appInformation/findInformationByNewsId.do": return NewsDetail(F("news_id"));
            case "appInformation/findInformationByUserId.do":
                if (!(User(f) is JsonObject reader)) return Result("error");
                return new JsonObject { ["result"] = "success", ["message_status"] = UnreadNews(reader) ? "1" : "0" };
            case "appInformation/editInformationByUserId.do":
                return EditUser(f, u => u["read_time"] = news.Max(n => S(n, "new_createtime")) ?? "");
            case "appUserReceivingCity/findListCity.do":
                return Success(new JsonObject
                {
                    ["provinceList"] = Array(provinces.Select(p => Pick(p, "province_id", "province_name"))),
                    ["cityList"] = Array(cities.Select(c => Pick(c, "city_id", "city_name", "city_province_id"))),
                    ["areaList"] = Array(areas.Select(a => Pick(a, "area_id", "area_name", "area_city_id"))),
                });
            case "appReceiving/saveReceiving.do": return SaveAddress(f);
            case "appReceiving/findReceivingListByUserId.do":
                return Success(Array(addresses.Where(a => S(a, "user_id") == F("user_id")).Select(AddressJson)));
            case "appReceiving/findReceivingByReId.do":
                return Find(addresses, "re_id", F("re_id")) is JsonObject one ? Success(AddressJson(one)) : Result("error");
            case "appReceiving/editReceiving.do": return EditAddress(f);
            case "appReceiving/deleteReceivingByReId.do": return DeleteAddress(F("re_id"));
            case "appReceiving/editReceivingIsdefault.do": return SetDefaultAddress(F("re_id"), F("user_id"));
            case "appReceiving/findReceivingDefaultByReId.do":
                var def = addresses.FirstOrDefault(a => S(a, "user_id") == F("user_id") && S(a, "is_default") == "1");
                return Success(def == null ? "null" : AddressJson(def));
            case "appOrderInfo/saveOrderInfo.do": return SubmitOrder(f);
            case "appOrderInfo/saveSuccessOrderInfo.do": return PayOrder(f);
            case "appUserShopsCode/saveUserShopsCode.do": return SendUserCode(f);
            case "appOrderInfo/findOrderInfoByTradeStatus.do":
                return Success(Array(OfStatus(orders).Select(OrderListJson)));
            case "appOrderInfo/findOrderInfoByOrderId.do":
                return Find(orders, "order_id", F("order_id")) is JsonObject order ? Success(OrderJson(order)) : Result("error");
            case "appOrderInfo/userRefundAudit.do": return Refund(orders, f);
            case "appOrderInfo/userResetOrder.do": return CancelOrder(f);
            case "appComment/findCommentListByUserId.do": return MyComments(F("user_id"));
            case "appComment/saveCommentInfo.do": return SaveComment(f, files);
            case "appVersionNum/findNewVersionNum.do":
                var version = Pick(settings, "version_number", "version_address", "customer_service");
                version["version_address"] = baseUrl + S(settings, "version_address");
                return Success(version);
            case "appSlides/findSlidesImgs.do":
                return Success(Array(slides.Select(s => new JsonObject
                {
                    ["slide_Isnew"] = S(s, "slide_Isnew"), ["slide_id"] = S(s, "slide_id"), ["slide_img"] = Img("slide" + S(s, "slide_id")),
                })));
            case "appSlides/editSlidesImgsBySlideId.do":
                if (Find(slides, "slide_id", F("slide_id")) is JsonObject slide) slide["slide_Isnew"] = "0";
                return Result("success");
            case "appMyRedInfo/findRedStartTime.do": return RedStartTime();
            case "appMyRedInfo/saveMyRed.do": return GrabRedPacket(f);
            case "appMyRedInfo/findRedBagList.do": return RedPackets(F("user_id"));
            case "appMyIntegralInfo/findMyIntegralList.do": return Points(f);
            case "appHappyCategory/findListHappyCategory.do":
                return Success(Array(happyCategories.Select(c => new JsonObject
                {
                    ["category_icon"] = Img("happycategory" + S(c, "category_id")), ["category_id"] = S(c, "category_id"), ["category_name"] = S(c, "category_name"),
                })));
            case "appHappyShopping/findListHappyShopping.do":
                var list = offers.Where(o => S(o, "category_id") == F("category_id")).Select(o => new JsonObject
                {
                    ["comm_price"] = S(o, "comm_price"), ["comm_Integral"] = S(o, "comm_Integral"), ["comm_title"] = S(o, "comm_title"),
                    ["comm_category_id"] = S(o, "category_id"), ["comm_imgurl"] = Img("offer" + S(o, "comm_id")), ["comm_id"] = S(o, "comm_id"),
                }).ToList();
                return Success(list.Count == 0 ? "null" : Array(list));
            case "appHappyShopping/findShopsInfoByShopsId.do": return OfferDetail(F("comm_id"));
            case "appHappyOrderInfo/saveHappyOrderInfo.do": return SubmitHappyOrder(f);
            case "appHappyOrderInfo/saveSuccessHappyOrderInfo.do": return PayHappyOrder(f);
            case "appHappyOrderInfo/findHappyOrderInfoByUserId.do":
                return Success(Array(OfStatus(happyOrders).Select(HappyOrderListJson)));
            case "appHappyOrderInfo/findOrderInfoByOrderId.do":
                return Find(happyOrders, "order_comm_id", F("order_id")) is JsonObject happy ? Success(HappyOrderJson(happy)) : Result("error");
            case "appHappyOrderInfo/userRefundAudit.do": return Refund(happyOrders, f);
        }
        return null;
    }

    // ---- account ----

    JsonObject IssueCode(string phone)
    {
        if (string.IsNullOrEmpty(phone)) return Result("error");
        string code = random.Next(100000, 1000000).ToString();
        codes[phone] = code;
        Text(phone, "your verification code is " + code);
        return new JsonObject { ["result"] = "success", ["code"] = code };
    }

    static string Decode(string base64)
    {
        try { return Encoding.UTF8.GetString(Convert.FromBase64String(base64 ?? "")); }
        catch (FormatException) { return null; }
    }

    JsonObject UserJson(JsonObject u)
    {
        return new JsonObject
        {
            ["user_id"] = S(u, "user_id"), ["account"] = S(u, "account"),
            ["password"] = Convert.ToBase64String(Encoding.UTF8.GetBytes(S(u, "password"))),
            ["phone"] = S(u, "phone"), ["token"] = "true", ["user_name"] = S(u, "user_name"),
            ["user_imgurl"] = S(u, "user_imgurl") == "" ? Img("head") : S(u, "user_imgurl"),
        };
    }

    JsonObject NewUser(string phone, string password, string name)
    {
        var u = new JsonObject
        {
            ["user_id"] = Id(), ["account"] = phone, ["phone"] = phone, ["password"] = password,
            ["user_name"] = name, ["user_imgurl"] = "", ["uid"] = "", ["integral"] = S(settings, "new_user_points"), ["read_time"] = "",
        };
        users.Add(u);
        AddRedPacket(S(u, "user_id"), "1", S(settings, "new_user_red_packet"));
        return u;
    }

    JsonObject Register(Dictionary<string, string> f)
    {
        string phone = f.GetValueOrDefault("phone"), password = Decode(f.GetValueOrDefault("password"));
        if (Find(users, "phone", phone) != null) return Result("exist");
        if (!CodeMatches(phone, f.GetValueOrDefault("validation_code")) || string.IsNullOrEmpty(password)) return Result("codeerror");
        codes.Remove(phone);
        return Success(UserJson(NewUser(phone, password, f.GetValueOrDefault("user_name") ?? phone)));
    }

    JsonObject Login(Dictionary<string, string> f)
    {
        var u = Find(users, "account", f.GetValueOrDefault("account")) ?? Find(users, "phone", f.GetValueOrDefault("phone"));
        if (u == null) return Success("null");
        if (S(u, "password") != Decode(f.GetValueOrDefault("password"))) return Result("passerror");
        return Success(UserJson(u));
    }

    JsonObject ResetPassword(Dictionary<string, string> f)
    {
        string phone = f.GetValueOrDefault("phone"), password = Decode(f.GetValueOrDefault("new_password"));
        var u = Find(users, "phone", phone);
        if (u == null || !CodeMatches(phone, f.GetValueOrDefault("validation_code")) || string.IsNullOrEmpty(password)) return Result("error");
        codes.Remove(phone);
        u["password"] = password;
        return Success(UserJson(u));
    }

    JsonObject EditUser(Dictionary<string, string> f, Action<JsonObject> change)
    {
        var u = User(f);
        if (u == null) return Result("error");
        change(u);
        return Result("success");
    }

    JsonObject EditPhone(Dictionary<string, string> f)
    {
        string phone = f.GetValueOrDefault("phone");
        var u = User(f);
        if (u == null || !codes.ContainsKey(phone ?? "")) return Result("error");
        if (users.Any(o => o != u && S(o, "phone") == phone)) return Result("exist");
        codes.Remove(phone);
        u["phone"] = phone;
        return Result("success");
    }

    JsonObject EditPassword(Dictionary<string, string> f)
    {
        var u = User(f);
        if (u == null) return Result("error");
        if (S(u, "password") != Decode(f.GetValueOrDefault("old_password"))) return Result("01");
        string password = Decode(f.GetValueOrDefault("new_password"));
        if (string.IsNullOrEmpty(password)) return Result("error");
        u["password"] = password;
        return Result("success");
    }

    JsonObject EditHead(Dictionary<string, string> f, Dictionary<string, byte[]> files)
    {
        var u = User(f);
        if (u == null || !files.TryGetValue("img", out byte[] img) || img.Length < 2) return Result("error");
        u["user_imgurl"] = Upload(img);
        return new JsonObject { ["result"] = "success", ["user_imgurl"] = S(u, "user_imgurl") };
    }

    JsonObject SocialLogin(Dictionary<string, string> f)
    {
        string uid = f.GetValueOrDefault("uid");
        if (string.IsNullOrEmpty(uid)) return Result("error");
        if (Find(users, "uid", uid) is JsonObject u)
            return new JsonObject { ["result"] = "success", ["user_id"] = S(u, "user_id"), ["phone"] = S(u, "phone") };
        pendingSocial[uid] = new JsonObject { ["nickname"] = f.GetValueOrDefault("nickname") ?? "", ["imgurl"] = f.GetValueOrDefault("imgurl") ?? "" };
        return Result("nullphone");
    }

    JsonObject BindSocialPhone(Dictionary<string, string> f)
    {
        string uid = f.GetValueOrDefault("uid"), phone = f.GetValueOrDefault("phone");
        if (string.IsNullOrEmpty(uid) || !pendingSocial.TryGetValue(uid, out JsonObject profile) || !codes.ContainsKey(phone ?? "")) return Result("error");
        codes.Remove(phone);
        var u = Find(users, "phone", phone) ?? NewUser(phone, "", S(profile, "nickname"));
        u["uid"] = uid;
        if (S(u, "user_imgurl") == "") u["user_imgurl"] = S(profile, "imgurl");
        pendingSocial.Remove(uid);
        return new JsonObject { ["result"] = "success", ["user_id"] = S(u, "user_id") };
    }

    // ---- schools and shops ----

    JsonObject FindSchools(string search)
    {
        var found = schools.Where(s => S(s, "name").Contains(search)).ToList();
        if (found.Count == 0) found = schools.Where(s => search.Any(ch => S(s, "name").Contains(ch))).ToList();
        return Success(Array(found.Select(s => new JsonObject { ["s_school_name"] = S(s, "name") })));
    }

    JsonArray Badges(JsonObject shop)
    {
        return Array((shop["badges"]?.AsArray() ?? new JsonArray()).Select(b => Pick(b.AsObject(), "badge_name", "badge_color")));
    }

    IEnumerable<JsonObject> Prices(JsonObject shop)
    {
        return (shop["prices"]?.AsArray() ?? new JsonArray()).Select(p => p.AsObject());
    }

    List<JsonObject> ShopComments(string kind, string id)
    {
        return comments.Where(c => S(c, "kind") == kind && S(c, "target_id") == id).ToList();
    }

    string Stars(JsonObject shop)
    {
        return Math.Max(1, (int)Math.Round(AverageMark(shop))).ToString();
    }

    JsonObject ShopRow(JsonObject shop, JsonObject school, string descKey)
    {
        return new JsonObject
        {
            ["count_comment"] = ShopComments("shop", S(shop, "shops_id")).Count.ToString(),
            ["shops_latitude"] = S(shop, "shops_latitude"), ["shops_longitude"] = S(shop, "shops_longitude"),
            [descKey] = S(shop, "shops_desc"),
            ["school_longitude"] = S(school, "longitude"), ["school_latitude"] = S(school, "latitude"),
            ["mark_stars"] = Stars(shop), ["shops_cover_img"] = Img("shop" + S(shop, "shops_id")),
            ["distance"] = Distance(S(school, "latitude"), S(school, "longitude"), S(shop, "shops_latitude"), S(shop, "shops_longitude")),
            ["shops_id"] = S(shop, "shops_id"), ["shops_title"] = S(shop, "shops_title"),
        };
    }

    JsonObject SearchShops(string text, string categoryId, string pagecount)
    {
        var school = School(text);
        IEnumerable<JsonObject> found = school != null
            ? shops.Where(s => S(s, "school_id") == S(school, "id"))
            : text == "" ? Enumerable.Empty<JsonObject>()
            : shops.Where(s => S(s, "shops_title").Contains(text) || S(s, "shops_desc").Contains(text) || S(SchoolOf(s), "name").Contains(text));
        if (!string.IsNullOrEmpty(categoryId) && categoryId != "0")
            found = found.Where(s => Prices(s).Any(p => S(p, "category_id") == categoryId));
        var all = found.ToList();
        int page = Math.Max(1, I(pagecount)), size = 5, total = (all.Count + size - 1) / size;
        var rows = all.Skip((page - 1) * size).Take(size).Select(s =>
        {
            var row = ShopRow(s, school ?? SchoolOf(s), "shops_desc");
            row["featureList"] = Badges(s);
            return row;
        }).ToList();
        var answer = Success(rows.Count == 0 ? "null" : Array(rows));
        answer["pagecount"] = page.ToString();
        answer["totalpages"] = total.ToString();
        return answer;
    }

    JsonObject InterestShops(string schoolName)
    {
        var school = School(schoolName);
        if (school == null) return Success("null");
        var rows = shops.Where(s => S(s, "school_id") == S(school, "id")).OrderByDescending(s => I(Stars(s))).Take(3)
            .Select(s => ShopRow(s, school, "shops_intro")).ToList();
        return Success(rows.Count == 0 ? "null" : Array(rows));
    }

    JsonArray CommentsJson(List<JsonObject> list, bool withShop)
    {
        return Array(list.Select(c =>
        {
            var imgs = (c["imgs"]?.AsArray() ?? new JsonArray()).Select(i => i.ToString()).ToList();
            var o = new JsonObject
            {
                ["content"] = S(c, "content"), ["user_name"] = S(c, "user_name"),
                ["commentImgs"] = Array(imgs.Select(i => new JsonObject { ["img_imgurl"] = i.StartsWith("http") ? i : Img(i) })),
                ["mark_stars"] = S(c, "mark"), ["mark"] = S(c, "mark"), ["user_id"] = S(c, "user_id"), ["datetime"] = S(c, "datetime"),
            };
            if (withShop) o["comment_shop_id"] = S(c, "target_id");
            return o;
        }));
    }

    /// <summary>The mean mark of a shop's reviews, or its seeded mark while it has none.</summary>
    double AverageMark(JsonObject shop)
    {
        var list = ShopComments("shop", S(shop, "shops_id"));
        return list.Count == 0 ? I(S(shop, "mark")) : list.Average(c => I(S(c, "mark")));
    }

    JsonObject ShopDetail(string schoolName, string shopId)
    {
        var shop = Find(shops, "shops_id", shopId);
        if (shop == null) return Success("null");
        var school = School(schoolName) ?? SchoolOf(shop);
        double avg = AverageMark(shop), mean = shops.Average(AverageMark);
        var o = ShopRow(shop, school, "shops_intro");
        o["school_name"] = S(school, "name");
        o["shops_address"] = S(shop, "shops_address");
        o["featureList"] = Badges(shop);
        o["cooperation_process"] = Img("process" + shopId);
        o["lasts_day"] = S(shop, "lasts_day");
        o["mark"] = Stars(shop);
        o["avgmark"] = ((int)Math.Round((avg - mean) / mean * 100)) + "%";
        o["count_mark"] = avg.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture);
        o["categoryList"] = Array(Prices(shop).Select(p => new JsonObject
        {
            ["cp_category"] = S(Category(S(p, "category_id")), "category_name"), ["cp_category_id"] = S(p, "category_id"), ["cp_price"] = S(p, "price"),
        }));
        o["shops_phone"] = S(shop, "shops_phone");
        o["commentList"] = CommentsJson(ShopComments("shop", shopId), true);
        o["introImgs"] = Array(Enumerable.Range(1, I(S(shop, "intro_images"))).Select(i => new JsonObject { ["in_imgurl"] = Img("intro" + shopId + "_" + i) }));
        return Success(o);
    }

    JsonObject ShopTel(string shopId, string phone)
    {
        var shop = Find(shops, "shops_id", shopId);
        if (shop == null || string.IsNullOrEmpty(phone)) return Result("error");
        Text(phone, S(shop, "shops_title") + " phone " + S(shop, "shops_phone"));
        return Result("success");
    }

    // ---- news ----

    bool UnreadNews(JsonObject user)
    {
        return news.Any(n => string.CompareOrdinal(S(n, "new_createtime"), S(user, "read_time")) > 0);
    }

    JsonObject NewsDetail(string id)
    {
        var n = Find(news, "new_id", id);
        if (n == null) return Success("null");
        var o = Pick(n, "new_createtime", "new_content", "new_title", "new_id", "new_intro");
        o["newImgsList"] = Array(Enumerable.Range(1, I(S(n, "images"))).Select(i => new JsonObject { ["ing_imgurl"] = Img("news" + id + "_" + i) }));
        return Success(o);
    }

    // ---- addresses ----

    string Name(List<JsonObject> list, string idKey, string id, string nameKey) { return S(Find(list, idKey, id) ?? new JsonObject(), nameKey); }

    JsonObject AddressJson(JsonObject a)
    {
        var o = Pick(a, "re_id", "re_area_id", "re_mail", "re_city_id", "re_address", "is_default", "re_phone", "re_province_id", "re_user_name");
        o["area"] = Name(areas, "area_id", S(a, "re_area_id"), "area_name");
        o["city"] = Name(cities, "city_id", S(a, "re_city_id"), "city_name");
        o["province"] = Name(provinces, "province_id", S(a, "re_province_id"), "province_name");
        return o;
    }

    void CopyAddress(JsonObject a, Dictionary<string, string> f)
    {
        a["re_user_name"] = f.GetValueOrDefault("user_name") ?? ""; a["re_phone"] = f.GetValueOrDefault("phone") ?? "";
        a["re_mail"] = f.GetValueOrDefault("mail") ?? ""; a["re_address"] = f.GetValueOrDefault("address") ?? "";
        a["re_province_id"] = f.GetValueOrDefault("province_id") ?? ""; a["re_city_id"] = f.GetValueOrDefault("city_id") ?? "";
        a["re_area_id"] = f.GetValueOrDefault("area_id") ?? "";
    }

    /// <summary>The fields are filled and the area lies in the city, the city in the province.</summary>
    bool AddressComplete(Dictionary<string, string> f)
    {
        var area = Find(areas, "area_id", f.GetValueOrDefault("area_id"));
        var city = Find(cities, "city_id", f.GetValueOrDefault("city_id"));
        return new[] { "user_name", "phone", "address" }.All(k => !string.IsNullOrEmpty(f.GetValueOrDefault(k)))
            && area != null && city != null && S(area, "area_city_id") == S(city, "city_id")
            && Find(provinces, "province_id", f.GetValueOrDefault("province_id")) != null && S(city, "city_province_id") == f["province_id"];
    }

    JsonObject SaveAddress(Dictionary<string, string> f)
    {
        string userId = f.GetValueOrDefault("user_id");
        if (User(f) == null || !AddressComplete(f)) return Result("error");
        var a = new JsonObject { ["re_id"] = Id(), ["user_id"] = userId };
        CopyAddress(a, f);
        a["is_default"] = addresses.Any(o => S(o, "user_id") == userId && S(o, "is_default") == "1") ? "0" : "1";
        addresses.Add(a);
        return Result("success");
    }

    JsonObject EditAddress(Dictionary<string, string> f)
    {
        var a = Find(addresses, "re_id", f.GetValueOrDefault("re_id"));
        if (a == null || !AddressComplete(f)) return Result("error");
        CopyAddress(a, f);
        return Result("success");
    }

    JsonObject DeleteAddress(string id)
    {
        var a = Find(addresses, "re_id", id);
        if (a == null) return Result("error");
        addresses.Remove(a);
        var rest = addresses.Where(o => S(o, "user_id") == S(a, "user_id")).ToList();
        if (S(a, "is_default") == "1" && rest.Count > 0) rest[0]["is_default"] = "1";
        return Result("success");
    }

    JsonObject SetDefaultAddress(string id, string userId)
    {
        var a = Find(addresses, "re_id", id);
        if (a == null || S(a, "user_id") != userId) return Result("error");
        foreach (var o in addresses.Where(o => S(o, "user_id") == userId)) o["is_default"] = o == a ? "1" : "0";
        return Result("success");
    }

    // ---- service orders ----

    string TradeNum() { return Now().ToString("yyyyMMddHHmmss") + Id(); }

    JsonObject FreeRedPacket(string userId)
    {
        return redPackets.FirstOrDefault(r => S(r, "user_id") == userId && S(r, "red_IsUse") == "1"
            && !orders.Any(o => S(o, "status") == "1" && S(o, "red_id") == S(r, "red_id")));
    }

    JsonObject SubmitOrder(Dictionary<string, string> f)
    {
        var user = User(f);
        var shop = Find(shops, "shops_id", f.GetValueOrDefault("shops_id"));
        var price = shop == null ? null : Prices(shop).FirstOrDefault(p => S(p, "category_id") == f.GetValueOrDefault("category_id"));
        int days = I(f.GetValueOrDefault("num_day"));
        if (user == null || price == null || days <= 0 || S(shop, "shops_phone") == S(user, "phone")) return Result("error");
        int total = I(S(price, "price")) * days;
        var packet = FreeRedPacket(S(user, "user_id"));
        int discount = packet == null ? 0 : Math.Min(total, I(S(packet, "denomination")));
        var o = new JsonObject
        {
            ["order_id"] = Id(), ["trade_num"] = TradeNum(), ["user_id"] = S(user, "user_id"), ["shops_id"] = S(shop, "shops_id"),
            ["school_name"] = S(SchoolOf(shop), "name"), ["phone"] = f.GetValueOrDefault("phone") ?? S(user, "phone"),
            ["category_id"] = S(price, "category_id"), ["num_day"] = days.ToString(), ["count_price"] = total.ToString(),
            ["actual_pay"] = (total - discount).ToString(), ["denomination"] = packet == null ? "0" : S(packet, "denomination"),
            ["derate"] = discount.ToString(), ["red_id"] = packet == null ? "" : S(packet, "red_id"),
            ["re_id"] = f.GetValueOrDefault("re_id") ?? "0", ["status"] = "1", ["buy_time"] = "", ["validity_time"] = "", ["user_code"] = "",
        };
        orders.Add(o);
        return Success(PaidJson(o));
    }

    JsonObject PaidJson(JsonObject o)
    {
        var shop = Find(shops, "shops_id", S(o, "shops_id"));
        return new JsonObject
        {
            ["count_price"] = S(o, "count_price"), ["shop_id"] = S(o, "shops_id"), ["trade_num"] = S(o, "trade_num"), ["user_id"] = S(o, "user_id"),
            ["order_id"] = S(o, "order_id"), ["shops_title"] = S(shop, "shops_title"), ["re_id"] = S(o, "re_id"),
            ["actual_pay"] = S(o, "actual_pay"), ["denomination"] = S(o, "denomination"), ["derate"] = S(o, "derate"),
        };
    }

    JsonObject PayOrder(Dictionary<string, string> f)
    {
        var o = ByTrade(orders, f.GetValueOrDefault("trade_num"), f.GetValueOrDefault("user_id"));
        if (o == null || S(o, "status") != "1") return Result("error");
        DateTime now = Now();
        var shop = Find(shops, "shops_id", S(o, "shops_id"));
        o["status"] = "2";
        o["buy_time"] = Time(now);
        o["validity_time"] = Time(now.AddDays(I(S(shop, "lasts_day"))));
        o["transaction_type"] = f.GetValueOrDefault("transaction_type") ?? "";
        if (Find(redPackets, "red_id", S(o, "red_id")) is JsonObject packet) packet["red_IsUse"] = "0";
        return Success(PaidJson(o));
    }

    JsonObject SendUserCode(Dictionary<string, string> f)
    {
        var o = Find(orders, "trade_num", f.GetValueOrDefault("trade_num"));
        if (o == null || S(o, "status") == "1") return Result("error");
        if (S(o, "user_code") == "") o["user_code"] = random.Next(10000000, 100000000).ToString();
        Text(f.GetValueOrDefault("phone") ?? S(o, "phone"), "order " + S(o, "trade_num") + " code " + S(o, "user_code"));
        return Result("success");
    }

    JsonObject OrderListJson(JsonObject o)
    {
        var shop = Find(shops, "shops_id", S(o, "shops_id"));
        return new JsonObject
        {
            ["order_trade_status"] = S(o, "status"), ["category_name"] = S(Category(S(o, "category_id")), "category_name"),
            ["order_count_price"] = S(o, "count_price"), ["order_day"] = S(o, "num_day"), ["shops_cover_img"] = Img("shop" + S(o, "shops_id")),
            ["order_id"] = S(o, "order_id"), ["shops_title"] = S(shop, "shops_title"), ["shops_intro"] = S(shop, "shops_desc"),
            ["order_trade_num"] = S(o, "trade_num"), ["order_shop_id"] = S(o, "shops_id"), ["order_school_name"] = S(o, "school_name"),
            ["re_id"] = S(o, "re_id"), ["actual_pay"] = S(o, "actual_pay"), ["denomination"] = S(o, "denomination"), ["derate"] = S(o, "derate"),
        };
    }

    JsonObject OrderJson(JsonObject o)
    {
        var shop = Find(shops, "shops_id", S(o, "shops_id"));
        var school = School(S(o, "school_name")) ?? SchoolOf(shop);
        var price = Prices(shop).FirstOrDefault(p => S(p, "category_id") == S(o, "category_id")) ?? new JsonObject();
        var j = new JsonObject
        {
            ["order_trade_status"] = S(o, "status"), ["school_name"] = S(school, "name"), ["order_day"] = S(o, "num_day"),
            ["school_latitude"] = S(school, "latitude"), ["school_longitude"] = S(school, "longitude"),
            ["shops_address"] = S(shop, "shops_address"), ["shops_cover_img"] = Img("shop" + S(o, "shops_id")), ["order_id"] = S(o, "order_id"),
            ["distance"] = Distance(S(school, "latitude"), S(school, "longitude"), S(shop, "shops_latitude"), S(shop, "shops_longitude")),
            ["featureList"] = Badges(shop), ["shops_intro"] = S(shop, "shops_desc"),
            ["shops_latitude"] = S(shop, "shops_latitude"), ["shops_longitude"] = S(shop, "shops_longitude"),
            ["category_name"] = S(Category(S(o, "category_id")), "category_name"), ["trade_num"] = S(o, "trade_num"),
            ["category_price"] = S(price, "price"), ["order_phone"] = S(o, "phone"), ["order_count_price"] = S(o, "count_price"),
            ["shops_phone"] = S(shop, "shops_phone"), ["shops_title"] = S(shop, "shops_title"), ["shops_id"] = S(o, "shops_id"),
            ["order_buy_time"] = S(o, "buy_time"), ["order_validity_time"] = S(o, "validity_time"),
        };
        if (S(o, "user_code") != "") j["user_code"] = S(o, "user_code");
        return j;
    }

    JsonObject Refund(List<JsonObject> list, Dictionary<string, string> f)
    {
        var o = ByTrade(list, f.GetValueOrDefault("trade_num"), f.GetValueOrDefault("user_id"));
        if (o == null || S(o, "status") != "2") return Result("error");
        o["status"] = "4";
        return Result("success");
    }

    JsonObject CancelOrder(Dictionary<string, string> f)
    {
        var o = ByTrade(orders, f.GetValueOrDefault("trade_num"), f.GetValueOrDefault("user_id"));
        if (o == null || S(o, "status") != "1") return Result("error");
        orders.Remove(o);
        return Result("success");
    }

    // ---- reviews ----

    JsonObject MyComments(string userId)
    {
        var rows = orders.Where(o => S(o, "user_id") == userId && (S(o, "status") == "3" || S(o, "status") == "7")).Select(o =>
        {
            var shop = Find(shops, "shops_id", S(o, "shops_id"));
            var c = comments.FirstOrDefault(x => S(x, "trade_num") == S(o, "trade_num")) ?? new JsonObject();
            var row = CommentsJson(new List<JsonObject> { c }, false)[0].DeepClone().AsObject();
            row["comment_shop_id"] = S(o, "shops_id");
            row["co_id"] = S(c, "co_id");
            row["user_name"] = S(Find(users, "user_id", userId), "user_name");
            row["order_trade_status"] = S(o, "status");
            row["order_id"] = S(o, "order_id");
            row["shops_title"] = S(shop, "shops_title");
            row["shops_intro"] = S(shop, "shops_desc");
            row["shops_cover_img"] = Img("shop" + S(o, "shops_id"));
            row["order_day"] = S(o, "num_day");
            row["order_count_price"] = S(o, "count_price");
            row["order_trade_num"] = S(o, "trade_num");
            row["category_name"] = S(Category(S(o, "category_id")), "category_name");
            if (S(row, "mark") == "") { row["mark"] = "5"; row["mark_stars"] = "5"; }
            return (JsonNode)row;
        }).ToList();
        return Success(rows.Count == 0 ? "null" : Array(rows));
    }

    JsonObject SaveComment(Dictionary<string, string> f, Dictionary<string, byte[]> files)
    {
        string trade = f.GetValueOrDefault("trade_num"), userId = f.GetValueOrDefault("user_id");
        var order = ByTrade(orders, trade, userId);
        var happy = ByTrade(happyOrders, trade, userId);
        var target = order ?? happy;
        if (target == null || S(target, "status") != "3" || string.IsNullOrWhiteSpace(f.GetValueOrDefault("content"))) return Result("error");
        var marks = new[] { "service_mark", "food_mark", "coach_mark" }.Select(k => I(f.GetValueOrDefault(k))).Where(m => m > 0).ToList();
        var imgs = Enumerable.Range(1, 5).Select(i => files.GetValueOrDefault("img" + i)).Where(b => b != null && b.Length > 1).Select(Upload);
        comments.Add(new JsonObject
        {
            ["co_id"] = Id(), ["kind"] = order != null ? "shop" : "offer", ["target_id"] = order != null ? S(order, "shops_id") : S(happy, "comm_id"),
            ["trade_num"] = trade, ["user_id"] = userId, ["user_name"] = f.GetValueOrDefault("user_name") ?? "",
            ["content"] = f.GetValueOrDefault("content"), ["mark"] = (marks.Count == 0 ? 5 : (int)Math.Round(marks.Average())).ToString(),
            ["datetime"] = Time(Now()), ["imgs"] = Array(imgs.Select(i => (JsonNode)i)),
        });
        target["status"] = "7";
        return Result("success");
    }

    // ---- red packets and points ----

    long Period(DateTime t) { return (long)(t - DateTime.UnixEpoch).TotalSeconds / I(S(settings, "red_period_seconds")); }

    /// <summary>Seconds until grabbing opens; 0 while it is open (the first red_open_seconds of each period).</summary>
    long SecondsToOpen(DateTime now)
    {
        long period = I(S(settings, "red_period_seconds")), open = I(S(settings, "red_open_seconds"));
        long into = (long)(now - DateTime.UnixEpoch).TotalSeconds % period;
        return into < open ? 0 : period - into;
    }

    JsonObject RedStartTime()
    {
        long left = SecondsToOpen(Now());
        return Success(new JsonObject { ["hour"] = (left / 3600).ToString(), ["minute"] = (left / 60 % 60).ToString(), ["seconds"] = (left % 60).ToString() });
    }

    JsonObject GrabRedPacket(Dictionary<string, string> f)
    {
        var user = User(f);
        if (user == null) return Result("error");
        DateTime now = Now();
        long period = Period(now);
        int taken = grabs.Count(g => g.Value == period);
        if (SecondsToOpen(now) > 0 || grabs.GetValueOrDefault(S(user, "user_id"), -1) == period || taken >= I(S(settings, "red_count_per_period")))
            return Result("rednull");
        grabs[S(user, "user_id")] = period;
        string amount = random.Next(I(S(settings, "red_min")), I(S(settings, "red_max")) + 1).ToString();
        AddRedPacket(S(user, "user_id"), "2", amount);
        return new JsonObject { ["result"] = "success", ["denomination"] = amount };
    }

    JsonObject RedPackets(string userId)
    {
        var mine = redPackets.Where(r => S(r, "user_id") == userId).ToList();
        if (mine.Count == 0) return Success("null");
        // "1" new-user and "2" invitation packets received, used or not; "3" the used ones.
        bool InState(JsonObject r, string state) => state == "3" ? S(r, "red_IsUse") != "1" : S(r, "kind") == state;
        var answer = Success(Array(mine.Select(r => Pick(r, "start_time", "end_time", "red_IsUse", "denomination"))));
        answer["redList"] = Array(new[] { "1", "2", "3" }.Select(state => new JsonObject
        {
            ["red_state"] = state, ["denomination"] = mine.Where(r => InState(r, state)).Sum(r => I(S(r, "denomination"))).ToString(),
        }));
        return answer;
    }

    JsonObject Points(Dictionary<string, string> f)
    {
        var user = User(f);
        if (user == null) return Result("error");
        int points = I(S(user, "integral"));
        return Success(new JsonObject
        {
            ["cash"] = (points / (double)I(S(settings, "points_per_yuan"))).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture),
            ["user_id"] = S(user, "user_id"), ["integral"] = points.ToString(),
            ["integralList"] = Array((settings["rules"]?.AsArray() ?? new JsonArray()).Select(r => Pick(r.AsObject(), "rule_id", "rule_title", "rule_content"))),
        });
    }

    // ---- points shop ----

    JsonObject OfferDetail(string id)
    {
        var offer = Find(offers, "comm_id", id);
        if (offer == null) return Success("null");
        var list = ShopComments("offer", id);
        double avg = list.Count == 0 ? 5 : list.Average(c => I(S(c, "mark")));
        var o = Pick(offer, "comm_price", "comm_Integral", "comm_intro", "comm_title", "comm_address", "comm_id", "comm_desc", "activity_name");
        o["count_comment"] = list.Count.ToString();
        o["category_icon"] = Img("happycategory" + S(offer, "category_id"));
        o["category_name"] = S(HappyCategory(S(offer, "category_id")), "category_name");
        o["count_mark"] = avg.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture);
        o["commentList"] = CommentsJson(list, false);
        o["introImgs"] = Array(Enumerable.Range(1, I(S(offer, "intro_images"))).Select(i => new JsonObject { ["in_imgurl"] = Img("offerintro" + id + "_" + i) }));
        return Success(o);
    }

    JsonObject SubmitHappyOrder(Dictionary<string, string> f)
    {
        var user = User(f);
        var offer = Find(offers, "comm_id", f.GetValueOrDefault("comm_id"));
        if (user == null || offer == null) return Result("error");
        if (S(offer, "comm_type") != "2" && Find(addresses, "re_id", f.GetValueOrDefault("re_id")) == null) return Result("error");
        var o = new JsonObject
        {
            ["order_comm_id"] = Id(), ["trade_num"] = TradeNum(), ["user_id"] = S(user, "user_id"), ["comm_id"] = S(offer, "comm_id"),
            ["phone"] = f.GetValueOrDefault("phone") ?? S(user, "phone"), ["count_price"] = S(offer, "comm_price"),
            ["actual_pay"] = I(S(offer, "comm_price")).ToString(), ["integral"] = S(offer, "comm_Integral"),
            ["re_id"] = f.GetValueOrDefault("re_id") ?? "", ["status"] = "1", ["buy_time"] = Time(Now()), ["happy_code"] = "",
        };
        happyOrders.Add(o);
        return Success(HappyPayJson(o));
    }

    JsonObject HappyPayJson(JsonObject o)
    {
        var offer = Find(offers, "comm_id", S(o, "comm_id"));
        return new JsonObject
        {
            ["comm_id"] = S(o, "comm_id"), ["count_price"] = S(o, "count_price"), ["trade_num"] = S(o, "trade_num"),
            ["comm_title"] = S(offer, "comm_title"), ["user_id"] = S(o, "user_id"), ["order_id"] = S(o, "order_comm_id"),
            ["re_id"] = S(o, "re_id"), ["actual_pay"] = S(o, "actual_pay"), ["integral"] = S(o, "integral"),
        };
    }

    JsonObject PayHappyOrder(Dictionary<string, string> f)
    {
        var o = ByTrade(happyOrders, f.GetValueOrDefault("trade_num"), f.GetValueOrDefault("user_id"));
        var user = User(f);
        if (o == null || user == null || S(o, "status") != "1" || I(S(user, "integral")) < I(S(o, "integral"))) return Result("error");
        user["integral"] = (I(S(user, "integral")) - I(S(o, "integral"))).ToString();
        var offer = Find(offers, "comm_id", S(o, "comm_id"));
        o["status"] = "2";
        o["buy_time"] = Time(Now());
        if (S(offer, "comm_type") == "2") o["happy_code"] = random.Next(10000000, 100000000).ToString();
        return Result("success");
    }

    JsonObject HappyOrderListJson(JsonObject o)
    {
        var offer = Find(offers, "comm_id", S(o, "comm_id"));
        return new JsonObject
        {
            ["order_trade_status"] = S(o, "status"), ["order_trade_num"] = S(o, "trade_num"), ["comm_Integral"] = S(offer, "comm_Integral"),
            ["category_name"] = S(HappyCategory(S(offer, "category_id")), "category_name"), ["comm_title"] = S(offer, "comm_title"),
            ["order_count_price"] = S(o, "count_price"), ["order_re_id"] = S(o, "re_id"), ["comm_imgurl"] = Img("offer" + S(o, "comm_id")),
            ["order_buy_time"] = S(o, "buy_time"), ["order_comm_id"] = S(o, "order_comm_id"), ["comm_type"] = S(offer, "comm_type"),
            ["comm_shops_id"] = S(offer, "comm_shops_id"), ["category_icon"] = Img("happycategory" + S(offer, "category_id")),
            ["integral"] = S(o, "integral"), ["actual_pay"] = S(o, "actual_pay"),
        };
    }

    JsonObject HappyOrderJson(JsonObject o)
    {
        var offer = Find(offers, "comm_id", S(o, "comm_id"));
        var shop = Find(shops, "shops_id", S(offer, "comm_shops_id"));
        var j = new JsonObject
        {
            ["order_trade_status"] = S(o, "status"), ["comm_Integral"] = S(offer, "comm_Integral"), ["order_id"] = S(o, "order_comm_id"),
            ["trade_num"] = S(o, "trade_num"), ["category_name"] = S(HappyCategory(S(offer, "category_id")), "category_name"),
            ["order_phone"] = S(o, "phone"), ["order_count_price"] = S(o, "count_price"), ["comm_imgurl"] = Img("offer" + S(o, "comm_id")),
            ["order_buy_time"] = S(o, "buy_time"), ["comm_type"] = S(offer, "comm_type"), ["category_id"] = S(offer, "category_id"),
            ["comm_id"] = S(o, "comm_id"), ["category_icon"] = Img("happycategory" + S(offer, "category_id")), ["comm_title"] = S(offer, "comm_title"),
        };
        if (shop != null)
        {
            j["shops_address"] = S(shop, "shops_address");
            j["shops_phone"] = S(shop, "shops_phone");
            j["shops_title"] = S(shop, "shops_title");
        }
        if (S(o, "happy_code") != "")
        {
            j["happy_code"] = S(o, "happy_code");
            j["happy_invalidtime"] = DateTime.Parse(S(o, "buy_time")).AddDays(I(S(offer, "validity_days"))).ToString("yyyy-MM-dd");
        }
        return j;
    }
}
