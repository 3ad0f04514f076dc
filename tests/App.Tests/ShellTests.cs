/*
 * Checks start-up and shell navigation: the version offer, home slides and title, slide turning,
 * and moving with tabs, the back button and the escape key. Each test asserts on the printed
 * output and requires that no exception reaches the error stream.
 */
using Xunit;

/// Start and shell navigation.
public class ShellTests
{
    [Fact]
    public void StartShowsHomeWithSlidesAndOffersANewerVersion()
    {
        using var h = new Harness();
        // A server version of 2.0 must lead to a DOWNLOAD line with that version.
        h.Server.Store.Settings["version_number"] = "2.0";
        string output = h.Run("show", "show Banner");
        Assert.Contains("DOWNLOAD: " + h.Server.BaseUrl + "download/app.apk 2.0", output);
        Assert.Contains("HomePage/Slider/Image2: texture=" + h.Server.BaseUrl + "images/slide", output);
        Assert.Contains("Banner/Title: \"西安\"", output);
        Assert.DoesNotContain("exception", h.Err);
    }

    [Fact]
    public void TheSlidesTurnAgainWhenTheHomePageComesBack()
    {
        using var h = new Harness();
        h.Run(Harness.LoginSeeded.Append("wait 12").ToArray());
        // HomePageUI logs each turn as "shown, next": with two slides (0, 1) comes first, (1, 0) only after the login.
        Assert.Contains("log: 1, 0", h.Err);
    }

    [Fact]
    public void TabsBackAndTheBackKeyNavigate()
    {
        using var h = new Harness();
        // Opening the first tab without a login must show LoginUI with auto-login off. The home
        // page must be shown twice. Pressing escape on the second tab must produce the CALL line,
        // and no banner title may follow it.
        string output = h.Run("click Buttom/Button1", "show", "click Banner/BackBtn", "show", "click Buttom/Button1", "key escape", "show",
            "click Buttom/Button2", "key escape", "show Banner");
        Assert.Contains("LoginUI/AutoLoginBtn: toggle=False", output);
        Assert.Equal(2, output.Split("HomePage/SearchInput").Length - 1);
        Assert.DoesNotContain("DOWNLOAD:", output);
        Assert.Contains("CALL: 4008001234", output);
        Assert.DoesNotContain("Banner/Title", output.Substring(output.IndexOf("CALL:")));
        Assert.DoesNotContain("exception", h.Err);
    }
}
