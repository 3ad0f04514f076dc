/*
 * Runs scripted UI sessions against the app through a Harness and checks its text output for
 * account flows: registration, password login, password reset, social sign-in and logout. Each
 * test builds a command list of click, type, wait, send and show steps, passes it to Harness.Run,
 * and asserts on the returned output and on h.Err. Several tests call Run more than once on the
 * same Harness, so later assertions depend on state left by earlier calls.
 */
using Xunit;

/// Register, log in and stay logged in, reset the password, social login, log out.
public class AccountTests
{
    /// <summary>
    /// Shared prefix that opens the register screen from the banner's login button, prepended by
    /// tests that start from registration.
    /// </summary>
    static readonly string[] OpenRegister = { "click Banner/LoginBtn", "click LoginUI/RegisterBtn" };

    [Fact]
    public void RegisterWithTheIssuedCodeLogsInOnTheHomePage()
    {
        using var h = new Harness();
        // After the stock registration script, the first show should list the home page, and
        // clicking Buttom/Button1 should reach a profile panel whose head image has a texture set.
        string output = h.Run(Harness.RegisterNewUser.Concat(new[] { "show", "click Buttom/Button1", "show" }).ToArray());
        Assert.Contains("HomePage/SearchInput", output);
        Assert.Contains("MyselfPanel/HeadBtn/Head: texture=", output);
        Assert.DoesNotContain("exception", h.Err);
    }

    [Fact]
    public void RegisterMistakesToast()
    {
        using var h = new Harness();
        // The script tries an empty submit, a wrong code, a short password and, after the wait,
        // the phone number the other tests log in with. The asserts check only that each toast
        // appears somewhere in the output, not which step raised it.
        string output = h.Run(OpenRegister.Concat(new[]
        {
            "click RegisterUI/RegisterBtn",
            "type RegisterUI/Account 13811112222", "click RegisterUI/VerificationBtn",
            "type RegisterUI/VerificationCode 000000", "type RegisterUI/Password abc123", "click RegisterUI/RegisterBtn",
            "type RegisterUI/VerificationCode {code}", "type RegisterUI/Password abc", "click RegisterUI/RegisterBtn",
            "wait 61", "type RegisterUI/Account 13800000000", "click RegisterUI/VerificationBtn",
            "type RegisterUI/VerificationCode {code}", "type RegisterUI/Password abc123", "click RegisterUI/RegisterBtn",
        }).ToArray());
        Assert.Contains("TOAST: " + Location.TelephoneMatch, output);
        Assert.Contains("TOAST: " + Location.VerificationCodeText, output);
        Assert.Contains("TOAST: " + Location.PasswordHint, output);
        Assert.Contains("TOAST: " + Location.TelephoneExit, output);
    }

    [Fact]
    public void LoginReturnsToTheAskingScreenAndAutoLoginSurvivesARestart()
    {
        using var h = new Harness();
        string first = h.Run(Harness.AutoLoginSeeded.Append("show").ToArray());
        Assert.Contains("TOAST: " + Location.LoginSuccess, first);
        Assert.Contains("HomePage/SearchInput", first);
        // A second Run on the same Harness, with no login steps, is expected to land on the
        // profile panel because of the session from the first Run.
        string second = h.Run("click Buttom/Button1", "show");
        Assert.Contains("MyselfPanel/HeadBtn/Head", second);
    }

    [Fact]
    public void LoginMistakesToast()
    {
        using var h = new Harness();
        // Clicks login with both fields empty, then with only the account, then with a wrong
        // password, then with an unknown number. The final show confirms the login form is still
        // open.
        string output = h.Run("click Banner/LoginBtn", "click LoginUI/LoginBtn", "type LoginUI/Account 13800000000",
            "click LoginUI/LoginBtn", "type LoginUI/Password wrong12", "click LoginUI/LoginBtn",
            "type LoginUI/Account 13899999999", "click LoginUI/LoginBtn", "show");
        Assert.Contains("TOAST: " + Location.AccountNull, output);
        Assert.Contains("TOAST: " + Location.PasswordNull, output);
        Assert.Contains("TOAST: " + Location.LoginError, output);
        Assert.Contains("TOAST: " + Location.LoginNull, output);
        Assert.Contains("LoginUI/AutoLoginBtn", output);
    }

    [Fact]
    public void ForgottenPasswordIsResetWithTheSmsCode()
    {
        using var h = new Harness();
        // The first reset submit uses a confirmation that differs by one character and is
        // rejected. The second, matching submit succeeds. The script then logs out and tries the
        // old password 123456.
        string output = h.Run("click Banner/LoginBtn", "click LoginUI/ForgetBtn", "type ForgetPasswordUI/Account 13800000000",
            "click ForgetPasswordUI/ForgetVerificationBtn", "type ForgetPasswordUI/VerificationCode {code}",
            "type ForgetPasswordUI/Password newpw123", "type ForgetPasswordUI/PasswordQueRen newpw124", "click ForgetPasswordUI/ForgetRegisterBtn",
            "type ForgetPasswordUI/PasswordQueRen newpw123", "click ForgetPasswordUI/ForgetRegisterBtn", "show",
            "click Buttom/Button1", "show MyselfPanel/HeadBtn", "click MyselfPanel/SettingBtn", "click AccountSetting/QuitBtn",
            "click Banner/LoginBtn", "type LoginUI/Account 13800000000", "type LoginUI/Password 123456", "click LoginUI/LoginBtn");
        Assert.Contains("TOAST: " + Location.PasswordNo, output);
        Assert.Contains("TOAST: " + Location.EditSuccess, output);
        Assert.Contains("HomePage/SearchInput", output);
        Assert.Contains("MyselfPanel/HeadBtn/Head: texture=" + h.Server.BaseUrl + "images/", output);
        Assert.DoesNotContain("Exception", h.Err);
        // The "UMENG: kill" text is removed and the output trimmed, so the last thing left must be
        // the login-error toast from the old password.
        Assert.EndsWith("TOAST: " + Location.LoginError, output.Replace("UMENG: kill", "").Trim());
    }

    [Fact]
    public void SocialLoginBindsANewUidAndLogsAKnownOneIn()
    {
        using var h = new Harness();
        // The callback payload is one '#'-separated string: uid, nickname, avatar URL, gender and
        // platform.
        string signIn = "send LoginUI LoginForQQAndSinaCallBack qq123#小王#" + h.Server.BaseUrl + "images/qqhead.png#男#qq";
        const string panel = "LoginUI/TelephonePanel/DialogTips/DialogBg/";
        // Binding sends the code to one number and then tries to save with a different number
        // before saving with the original one. Later in the script the same signIn payload is sent
        // again to log the now-bound uid straight in.
        string output = h.Run("click Banner/LoginBtn", "click LoginUI/SinaBtn", "click LoginUI/QQBtn", "click LoginUI/Wechat", signIn,
            "type " + panel + "Input 13822223333", "click " + panel + "VerificationBtn", "type " + panel + "YanZhengInput {code}",
            "type " + panel + "Input 13822224444", "click " + panel + "SaveBtn", "type " + panel + "Input 13822223333", "click " + panel + "SaveBtn", "click Buttom/Button1", "click MyselfPanel/SettingBtn", "click AccountSetting/QuitBtn",
            "click Banner/LoginBtn", signIn, "click Buttom/Button1", "show");
        Assert.Contains("SIGN-IN: LoginForSina", output);
        Assert.Contains("SIGN-IN: LoginForQQ", output);
        Assert.Contains("SIGN-IN: LoginForWeixin", output);
        Assert.Contains("TOAST: " + Location.VerificationCodeText, output);
        Assert.Contains("MyselfPanel/HeadBtn/Head: texture=" + h.Server.BaseUrl + "images/qqhead.png", output);
        Assert.DoesNotContain("LoginUI/Account", output);
    }

    [Fact]
    public void LogoutEndsTheSessionAndTheNextRunStartsLoggedOut()
    {
        using var h = new Harness();
        h.Run(Harness.AutoLoginSeeded);
        // Quitting from account settings and then tapping the profile tab should show the login
        // form with its auto-login toggle.
        string output = h.Run("click Buttom/Button1", "click MyselfPanel/SettingBtn", "click AccountSetting/QuitBtn", "click Buttom/Button1", "show");
        Assert.Contains("LoginUI/AutoLoginBtn", output);
        // A further Run still shows the login form, so the session is not brought back after
        // logout.
        Assert.Contains("LoginUI/AutoLoginBtn", h.Run("click Buttom/Button1", "show"));
    }
}
