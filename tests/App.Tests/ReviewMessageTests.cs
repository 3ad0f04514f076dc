/*
 * Covers reviewing: the review list with its big-image viewer, the submit forms on MyEvaluated,
 * reviews started from the service and points-shop order lists, and messages with the header
 * badge. Scripts run logged in, and photos come from files registered on the Harness and passed in
 * by send steps. Asserts often cut the output at a success toast, so they check only what was
 * printed after that submission.
 */
using Xunit;

/// My reviews, reviewing one order, messages.
public class ReviewMessageTests
{
    /// <summary>
    /// Widget path of the first submit form on MyEvaluated; a second form carries the #1 suffix.
    /// </summary>
    const string Form = "MyEvaluated/ScrollView/Table/EvaluatedSubmitItem(Clone)/Tween/DaiPingJia/";
    const string Detail = "EvaluatedDetail/Detail(Clone)/DaiPingJia/";

    /// <summary>
    /// The caller owns the returned Harness and must dispose of it.
    /// </summary>
    static Harness WithPhoto()
    {
        var h = new Harness();
        h.Photo("photo1.png");
        return h;
    }

    [Fact]
    public void MyReviewsShowWrittenOnesAndSubmitAFormWithStarsTextAndPhoto()
    {
        using var h = WithPhoto();
        string output = h.Run(Harness.LoginSeeded.Concat(new[]
        {
            "click Buttom/Button1", "click MyselfPanel/EvaluatedBtn", "show",
            "click MyEvaluated/ScrollView/Table/EvaluatedViewItem(Clone)/Tween/ProcessDetail/EvaluationItem/Image2", "show MyEvaluated/ImagePanel",
            "click MyEvaluated/ImagePanel/BigImage/ScreenBg", "click " + Form + "MyEvaluatedSubmitBtn",
            "click " + Form + "ScoreTitle/FuwuTitle/Touch3", "type " + Form + "Input 很好的托管班", "click " + Form + "AddImageBtn",
            "send MyEvaluated AlbumCallback photo1.png", "show", "click " + Form + "MyEvaluatedSubmitBtn", "click MyselfPanel/EvaluatedBtn", "show",
        }).ToArray());
        Assert.Contains("MyEvaluated/ScrollView/Table/EvaluatedViewItem(Clone)/Tween/ProcessDetail/EvaluationItem/UserContent: \"老师很负责，饭菜可口。\"", output);
        Assert.Contains("MyEvaluated/ImagePanel/BigImage/BigImage(Clone): texture=" + h.Server.BaseUrl + "images/review401_2.png", output);
        Assert.Contains("TOAST: " + Location.ContentNull, output);
        Assert.Contains(Form + "InputCount: \"已经输入6字\"", output);
        Assert.Contains("CAMERA: TakePhoto 0 MyEvaluated", output);
        Assert.Contains(Form + "ImageItem0: texture=file://", output);
        Assert.Contains("TOAST: " + Location.SaveCommentInfoSuccess, output);
        // LastIndexOf keeps only the output after the last save toast, so the list checks see the
        // list as reloaded after the submission. The Contains assertion above ensures the toast is
        // present, so Substring gets a valid index.
        string after = output.Substring(output.LastIndexOf("TOAST: " + Location.SaveCommentInfoSuccess));
        Assert.Contains("EvaluatedViewItem(Clone)/Tween/ProcessDetail/EvaluationItem/UserContent: \"很好的托管班\"", after);
        Assert.Contains("EvaluatedViewItem(Clone)/Tween/ProcessDetail/EvaluationRate: sprite=ic_star4", after);
        Assert.Contains("EvaluatedViewItem(Clone)/Tween/ProcessDetail/EvaluationItem/Image1: texture=" + h.Server.BaseUrl + "upload/", after);
    }

    [Fact]
    public void PhotosStayWithTheirFormAndAreDroppedWithThePage()
    {
        using var h = WithPhoto();
        h.Photo("photo2.png");
        const string second = "MyEvaluated/ScrollView/Table/EvaluatedSubmitItem(Clone)#1/Tween/DaiPingJia/";
        // Photo1 goes to the first form and photo2 to the second. Only the second form is
        // submitted, then the list reopens and the first form is submitted too.
        string output = h.Run(Harness.LoginSeeded.Concat(new[]
        {
            "click Buttom/Button1", "click MyselfPanel/EvaluatedBtn", "click " + Form + "AddImageBtn", "send MyEvaluated AlbumCallback photo1.png",
            "click " + second + "AddImageBtn", "send MyEvaluated AlbumCallback photo2.png", "show", "type " + second + "Input 接送准时",
            "click " + second + "MyEvaluatedSubmitBtn", "click MyselfPanel/EvaluatedBtn", "show", "type " + Form + "Input 很好的托管班",
            "click " + Form + "MyEvaluatedSubmitBtn",
        }).ToArray());
        Assert.Contains(second + "ImageItem0: texture=file://", output);
        // From the first save onward the list may show one uploaded image and no second one, so
        // the second review carried only its own photo.
        string after = output.Substring(output.IndexOf("TOAST: " + Location.SaveCommentInfoSuccess));
        Assert.Contains("EvaluationItem/Image1: texture=" + h.Server.BaseUrl + "upload/", after);
        Assert.DoesNotContain("EvaluationItem/Image2: texture=" + h.Server.BaseUrl + "upload/", after);
        // Splitting on the toast and subtracting one counts its occurrences, so each submission
        // must succeed exactly once.
        Assert.Equal(2, output.Split("TOAST: " + Location.SaveCommentInfoSuccess).Length - 1);
    }

    [Fact]
    public void ServiceAndPointsShopOrdersAreReviewedFromTheirLists()
    {
        using var h = WithPhoto();
        // A service order is reviewed with a photo and its status must change to 已评价. Backing out
        // twice leads to the points-shop order list, where the review form must show the item
        // title before that order is reviewed too.
        string output = h.Run(Harness.LoginSeeded.Concat(new[]
        {
            "click Buttom/Button1", "click MyselfPanel/MyOrderBtn", "click MyOrderPanel/Tabs/WeiPingJiaBtn",
            "click MyOrderPanel/ScrollView/Grid/OrderItem(Clone)/MyOrderNotEvaluatedBtn", "click " + Detail + "AddImageBtn",
            "send EvaluatedDetail AlbumCallback photo1.png", "type " + Detail + "Input 作业辅导很认真", "click " + Detail + "MyEvaluatedSubmitBtn",
            "show", "click Banner/BackBtn", "click Banner/BackBtn", "click MyselfPanel/OnePayOrderBtn",
            "click MyOnePayOrderPanel/Tabs/WeiPingJiaBtn", "click MyOnePayOrderPanel/ScrollView/Grid/OnePayOrderItem(Clone)/MyOrderNotEvaluatedBtn",
            "show", "type " + Detail + "Input 雨伞质量不错", "click " + Detail + "MyEvaluatedSubmitBtn", "show",
        }).ToArray());
        Assert.Contains("CAMERA: TakePhoto 0 EvaluatedDetail", output);
        Assert.Contains("MyOrderPanel/ScrollView/Grid/OrderItem(Clone)#2/OrderStatus: \"已评价\"", output);
        Assert.Contains("EvaluatedDetail/Detail(Clone)/Title: \"雨伞\"", output);
        Assert.Contains("MyOnePayOrderPanel/ScrollView/Grid/OnePayOrderItem(Clone)#3/OrderStatus: \"已评价\"", output);
        Assert.Equal(2, output.Split("TOAST: " + Location.SaveCommentInfoSuccess).Length - 1);
    }

    [Fact]
    public void MessagesOpenFromHeaderAndPersonalCentreAndTheBadgeFollowsThePoll()
    {
        using var h = new Harness();
        // The first run does the seeded auto-login; the second script has no login steps of its
        // own.
        h.Run(Harness.AutoLoginSeeded);
        string output = h.Run("show Banner", "wait 20", "show Banner", "click Banner/MessageBtn",
            "click MessageList/ScrollView/Grid/MessageItem(Clone)#1", "show", "click Banner/BackBtn", "click Banner/BackBtn", "show Banner",
            "click Buttom/Button1", "click MyselfPanel/MessageBtn", "show");
        // Of the output lines, only the header badge readings are kept. They must come in order:
        // plain, then new after 20 seconds of waiting, then plain again after a message has been
        // opened.
        string[] badges = output.Split('\n').Where(l => l.StartsWith("Banner/MessageBtn/Icon")).ToArray();
        Assert.Equal(new[] { "Banner/MessageBtn/Icon: sprite=ic_message_nor", "Banner/MessageBtn/Icon: sprite=ic_message_new", "Banner/MessageBtn/Icon: sprite=ic_message_nor" }, badges);
        Assert.Contains("MessageDetail/MessageDetailScrollView/Message/Content: \"欢乐购新增奶茶兑换券、数据线等商品，积分即可兑换。\"", output);
        Assert.Contains("MessageDetail/MessageDetailScrollView/Message/MessageImage(Clone): texture=" + h.Server.BaseUrl + "images/news2_1.png", output);
        Assert.Contains("MessageList/ScrollView/Grid/MessageItem(Clone)/MessageName: \"开学季托管优惠\"", output);
    }
}
