/*
 * Drives the personal-centre screens through scripted Harness runs and checks the text each run
 * prints: toasts, camera and call requests, and widget values such as labels, sprites and
 * textures. Each test makes its own Harness, which using disposes, and most tests build their
 * script with Steps. Some tests first change server state through h.Server.Store (its clock or its
 * settings), or register a photo with h.Photo so that a later send step can pass that file to a
 * screen.
 */
using Xunit;

/// Head photo, nickname, password, phone, red packets, grabbing one, points, about.
public class PersonalTests
{
    /// <summary>
    /// Puts the seeded login and the Buttom/Button1 click ahead of the test's own steps, so those
    /// steps begin on MyselfPanel; Concat builds a new array and leaves Harness.LoginSeeded as it
    /// was.
    /// </summary>
    static string[] Steps(params string[] steps) =>
        Harness.LoginSeeded.Concat(new[] { "click Buttom/Button1" }).Concat(steps).ToArray();

    [Fact]
    public void HeadPhotoFromTheCameraIsUploadedAndShown()
    {
        using var h = new Harness();
        h.Photo("head.png");
        // The send step passes the registered head.png to the panel's album callback; the visit to
        // settings and back comes before the final show, so the asserted texture is the one the
        // panel shows on its return.
        string output = h.Run(Steps("click MyselfPanel/HeadBtn", "send MyselfPanel AlbumHeadCallback head.png",
            "click MyselfPanel/SettingBtn", "click Banner/BackBtn", "show"));
        Assert.Contains("CAMERA: TakeHeadPhoto", output);
        Assert.Contains("TOAST: " + Location.EditHeadSuccess, output);
        Assert.Contains("MyselfPanel/HeadBtn/Head: texture=" + h.Server.BaseUrl + "upload/", output);
    }

    [Fact]
    public void NicknameIsSavedAndAnEmptyOneToasts()
    {
        using var h = new Harness();
        // The first submit has an empty name field and must toast UsernameNull; the second carries
        // the typed name, which must then show on AccountSetting.
        string output = h.Run(Steps("click MyselfPanel/SettingBtn", "click AccountSetting/UserNameChangeBtn", "type ChangeUsername/Username",
            "click ChangeUsername/UsernameSubmitBtn", "type ChangeUsername/Username 小张", "click ChangeUsername/UsernameSubmitBtn", "show"));
        Assert.Contains("TOAST: " + Location.UsernameNull, output);
        Assert.Contains("AccountSetting/UserNameBg/UserName: \"小张\"", output);
        // A second script on the same Harness logs in again and must still find the new name, so
        // the change outlasts the first run.
        Assert.Contains("AccountSetting/UserNameBg/UserName: \"小张\"", h.Run(Harness.LoginSeeded.Concat(new[]
            { "click Buttom/Button1", "click MyselfPanel/SettingBtn", "show" }).ToArray()));
    }

    [Fact]
    public void PasswordChangeChecksTheOldOneAndTheNewOneLogsIn()
    {
        using var h = new Harness();
        // The first submit uses the wrong old password 111111 (OriPasswordError). The second uses
        // 123456 with confirmation abc124 against abc123 (PasswordNo). The third fixes the
        // confirmation (EditSuccess). The new-password field is never typed again, so it must keep
        // abc123 between submits. A logout and a login with abc123 must then succeed.
        string output = h.Run(Steps("click MyselfPanel/SettingBtn", "click AccountSetting/PasswordChangeBtn",
            "type ChangePassword/Password 111111", "type ChangePassword/PasswordNew abc123", "type ChangePassword/PasswordNewQueren abc123",
            "click ChangePassword/PasswordSubmitBtn", "type ChangePassword/Password 123456", "type ChangePassword/PasswordNewQueren abc124",
            "click ChangePassword/PasswordSubmitBtn", "type ChangePassword/PasswordNewQueren abc123", "click ChangePassword/PasswordSubmitBtn",
            "click AccountSetting/QuitBtn", "click Banner/LoginBtn", "type LoginUI/Account 13800000000", "type LoginUI/Password abc123",
            "click LoginUI/LoginBtn"));
        Assert.Contains("TOAST: " + Location.OriPasswordError, output);
        Assert.Contains("TOAST: " + Location.PasswordNo, output);
        Assert.Contains("TOAST: " + Location.EditSuccess, output);
        Assert.Contains("TOAST: " + Location.LoginSuccess, output);
    }

    [Fact]
    public void BoundPhoneChangesOnlyWithItsOwnSmsCodeAndOutlastsANicknameChange()
    {
        using var h = new Harness();
        const string bind = "ChangeTelephoneBinding/";
        // Binding 13900000001 must toast TelephoneExit. After the wait, a code is requested for
        // 13866667777 but submitted with 13866668888 (VerificationCodeText). Retyping 13866667777
        // then binds it, and the number must still show after the nickname change.
        string output = h.Run(Harness.AutoLoginSeeded.Concat(new[] { "click Buttom/Button1", "click MyselfPanel/SettingBtn", "click AccountSetting/TelephoneChangeButton",
            "type " + bind + "Account 13900000001", "click " + bind + "BindingVerificationBtn", "type " + bind + "VerificationCode {code}",
            "click " + bind + "BindingSubmitBtn", "wait 61", "type " + bind + "Account 13866667777", "click " + bind + "BindingVerificationBtn",
            "type " + bind + "VerificationCode {code}", "type " + bind + "Account 13866668888", "click " + bind + "BindingSubmitBtn",
            "type " + bind + "Account 13866667777", "click " + bind + "BindingSubmitBtn", "click AccountSetting/UserNameChangeBtn",
            "type ChangeUsername/Username 小张", "click ChangeUsername/UsernameSubmitBtn", "show" }).ToArray());
        Assert.Contains("TOAST: " + Location.TelephoneExit, output);
        Assert.Contains("TOAST: " + Location.VerificationCodeText, output);
        Assert.Contains("AccountSetting/TelephoneBg/Telephone: \"13866667777\"", output);
    }

    [Fact]
    public void MyRedPacketsShowTotalsAndTheList()
    {
        using var h = new Harness();
        // The three ShowBg items must read ￥5, ￥20 and ￥5 from the seeded data, and the first list
        // entry must have the 未使用 status.
        string output = h.Run(Steps("click MyselfPanel/HongBaoBtn", "show"));
        Assert.Contains("MyHongBao/HongbaoShow/ShowBg/Item1/Value: \"￥5\"", output);
        Assert.Contains("MyHongBao/HongbaoShow/ShowBg/Item2/Value: \"￥20\"", output);
        Assert.Contains("MyHongBao/HongbaoShow/ShowBg/Item3/Value: \"￥5\"", output);
        Assert.Contains("MyHongBao/ScrollView/Grid/HongBaoItem(Clone)#1/Status: \"未使用\"", output);
    }

    [Fact]
    public void RedPacketGrabWaitsForTheCountdownThenGivesOnePacketPerPeriod()
    {
        using var h = new Harness();
        // At 10:30 the countdown's minute field must read 29, and pressing grab must give the
        // not-yet toast.
        h.Server.Store.StartClockAt(new DateTime(2026, 12, 13, 10, 30, 0));
        string closed = h.Run(Harness.LoginSeeded.Concat(new[] { "click HomePage/HongBaoBtn", "show", "click HongBaoPanel/HongBaoBtn" }).ToArray());
        Assert.Contains("HongBaoPanel/Time/Minute/Value: \"29\"", closed);
        Assert.Contains("TOAST: 时间未到，请耐心等待！", closed);
        // The clock moves to 11:05 and a fresh logged-in run starts on the same Harness.
        h.Server.Store.StartClockAt(new DateTime(2026, 12, 13, 11, 5, 0));
        // The first grab must show a price. Going back and grabbing again in the same period must
        // toast HongBaoNull. My red packets must then list a second unused entry.
        string open = h.Run(Harness.LoginSeeded.Concat(new[]
        {
            "click HomePage/HongBaoBtn", "click HongBaoPanel/HongBaoBtn", "show", "click Banner/BackBtn", "click HomePage/HongBaoBtn",
            "click HongBaoPanel/HongBaoBtn", "click Banner/BackBtn", "click Buttom/Button1", "click MyselfPanel/HongBaoBtn", "show",
        }).ToArray());
        Assert.Contains("HongBaoPanel/Price: \"￥", open);
        Assert.Contains("TOAST: " + Location.HongBaoNull, open);
        Assert.Contains("MyHongBao/ScrollView/Grid/HongBaoItem(Clone)#2/Status: \"未使用\"", open);
    }

    [Fact]
    public void MyPointsShowPointsCashAndRules()
    {
        using var h = new Harness();
        string output = h.Run(Steps("click MyselfPanel/MyPointBtn", "show"));
        // The seeded 500 points must show as ￥5.00, so 100 points convert to one yuan.
        Assert.Contains("MyIntegral/TopBg/CurIntegral: \"500\"", output);
        Assert.Contains("MyIntegral/TopBg/Price: \"￥5.00\"", output);
        Assert.Contains("MyIntegral/ScrollView/Table/RuleItem(Clone)#1/Title: \"积分如何使用\"", output);
    }

    [Fact]
    public void AboutCallsTheServicePhoneFromTheServer()
    {
        using var h = new Harness();
        // The CALL line must carry whatever number the server holds under customer_service when
        // the script runs.
        h.Server.Store.Settings["customer_service"] = "4001112222";
        Assert.Contains("CALL: 4001112222", h.Run(Steps("click MyselfPanel/AboutAndCustomerBtn", "click AboutUI/CallBtn")));
    }
}
