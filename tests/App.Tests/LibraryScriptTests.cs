/*
 * Checks library-side scripts in three ways. The first three tests run the whole app through
 * Harness and read UMENG and CALL lines from standard output, or "log:" lines from Harness.Err,
 * which Run fills from standard error. The viewport test builds GameObjects in the test process
 * and advances frames with Player.RunFor. The last test runs ActionScript.dll on its own and
 * compares its whole output.
 */
using System.Diagnostics;
using UnityEngine;
using Xunit;

/// The Umeng manager and sample, ButtonManager, UIViewport, the iOS bridge, AnimUtils.
public class LibraryScriptTests
{
    [Fact]
    public void UmengResumesAtStartFollowsThePauseStatusAndIsKilledOnQuit()
    {
        using var h = new Harness();
        // The pause commands toggle the app's pause status, and quit produces the kill line.
        string output = h.Run("pause false", "pause true", "pause false", "quit");
        // Only resume-prefixed lines and exact pause or kill lines are kept, so any other output
        // does not affect the sequence.
        string[] umeng = output.Split('\n').Where(l => l.StartsWith("UMENG: resume") || l == "UMENG: pause" || l == "UMENG: kill").ToArray();
        // The sample's own start, which runs after the manager's, changes the key the later resume uses.
        Assert.Equal(new[] { "UMENG: resume YOUR_UMENG_APP_KEY RenveVik", "UMENG: resume app key App Store", "UMENG: pause", "UMENG: resume app key App Store", "UMENG: kill" }, umeng);
    }

    [Fact]
    public void UmengSampleButtonsReachLevelAnalytics()
    {
        using var h = new Harness();
        // The gui commands press the sample's StartLevel and FinishLevel buttons.
        string output = h.Run("gui StartLevel", "gui FinishLevel");
        Assert.Contains("UMENG: start app key App Store", output);
        Assert.Contains("UMENG: start level your level name", output);
        Assert.Contains("UMENG: finish level your level name", output);
    }

    [Fact]
    public void ButtonManagerPrintsBesideTheBottomBar()
    {
        using var h = new Harness();
        string output = h.Run("click Buttom/Button1", "click Banner/BackBtn", "click Buttom/Button2");
        // Debug logging reaches standard error, so these checks read Err rather than the returned
        // output.
        Assert.Contains("log: button1....button1....button1....button1....", h.Err);
        Assert.Contains("log: button2...button2...button2...button2...", h.Err);
        // The CALL line shows the bottom bar's own action still runs next to the ButtonManager
        // logging.
        Assert.Contains("CALL: 4008001234", output);
    }

    [Fact]
    public void ViewportAndSlideAnimationRunInTheFrameLoop()
    {
        var source = new GameObject("Viewport source");
        // Tagging the object MainCamera makes its camera the one Unity's Camera.main returns.
        source.tag = "MainCamera";
        source.AddComponent<Camera>();
        var topLeft = new GameObject("TopLeft").transform;
        var bottomRight = new GameObject("BottomRight").transform;
        topLeft.position = new Vector3(-360, 320, 0);
        bottomRight.position = new Vector3(0, -320, 0);
        var viewport = new GameObject("Viewport");
        var camera = viewport.AddComponent<Camera>();
        var script = viewport.AddComponent<UIViewport>();
        script.topLeft = topLeft;
        script.bottomRight = bottomRight;
        script.fullSize = 3f;

        var from = new GameObject("From");
        var to = new GameObject("To");
        // The y of 5 lets the test confirm that the slide moves only x.
        to.transform.localPosition = new Vector3(0, 5, 0);
        AnimUtils.RightToLeftDragAnim(from, to);
        // RightToLeftDragAnim places the incoming object at x 840 at once, before any frame runs.
        Assert.Equal(840f, from.transform.position.x);
        // Running a tenth of a second past Config.animSpeed lets the slide finish.
        Player.RunFor(Config.animSpeed + 0.1f);

        Assert.Equal(new Rect(0f, 0.25f, 0.5f, 0.5f), camera.rect);
        // The expected 1.5 equals fullSize 3 times the 0.5 height of the expected rect.
        Assert.Equal(1.5f, camera.orthographicSize);
        Assert.Equal(0f, from.transform.localPosition.x);
        Assert.Equal(-840f, to.transform.localPosition.x);
        Assert.Equal(5f, to.transform.localPosition.y);
    }

    [Fact]
    public void IosBridgeReachesTheNativeSideFromTheExample()
    {
        var info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "ActionScript.dll") + "\"")
        {
            RedirectStandardOutput = true, StandardOutputEncoding = System.Text.Encoding.UTF8,
        };
        using var process = Process.Start(info);
        // Empty entries are dropped, so a trailing newline adds no line.
        string[] lines = process.StandardOutput.ReadToEnd().Split('\n', StringSplitOptions.RemoveEmptyEntries);
        process.WaitForExit();
        // The whole list is compared in order, so an extra, missing or reordered native call fails
        // the test.
        Assert.Equal(new[]
        {
            "CAMERA: TakePhoto 2 EvaluatedDetail", "CAMERA: TakeHeadPhoto", "DELETE-PHOTOS",
            "MAP: 阳光托管中心 咸宁西路28号 0.4km 34.2501 108.9860 西安交通大学 34.2469 108.9837",
            "TOAST: 提交订单成功！", "CALL: 4008001234", "PAY: payAlipay 蓝牙耳机 蓝牙耳机 29 unpaid",
            "PAY: payWechat 托管服务 托管服务 800 unpaid", "SIGN-IN: LoginForQQ", "SIGN-IN: LoginForSina",
            "SIGN-IN: LoginForWeiXin",
        }, lines);
        Assert.Equal(0, process.ExitCode);
    }
}
