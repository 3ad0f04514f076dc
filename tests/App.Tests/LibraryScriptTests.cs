using UnityEngine;
using Xunit;

/// Jobs 33-36 and 38: the Umeng manager and sample, ButtonManager, UIViewport, AnimUtils.
public class LibraryScriptTests
{
    [Fact]
    public void UmengResumesAtStartAlternatesOnPauseAndIsKilledOnQuit()
    {
        using var h = new Harness();
        string output = h.Run("pause true", "pause false", "quit");
        string[] umeng = output.Split('\n').Where(l => l.StartsWith("UMENG: resume") || l == "UMENG: pause" || l == "UMENG: kill").ToArray();
        // The sample's own start, which runs after the manager's, changes the key the later resume uses.
        Assert.Equal(new[] { "UMENG: resume YOUR_UMENG_APP_KEY RenveVik", "UMENG: pause", "UMENG: resume app key App Store", "UMENG: kill" }, umeng);
    }

    [Fact]
    public void UmengSampleButtonsReachLevelAnalytics()
    {
        using var h = new Harness();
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
        Assert.Contains("log: button1....button1....button1....button1....", h.Err);
        Assert.Contains("log: button2...button2...button2...button2...", h.Err);
        Assert.Contains("CALL: 4008001234", output);
    }

    [Fact]
    public void ViewportAndSlideAnimationRunInTheFrameLoop()
    {
        var source = new GameObject("Viewport source");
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
        to.transform.localPosition = new Vector3(0, 5, 0);
        AnimUtils.RightToLeftDragAnim(from, to);
        Assert.Equal(840f, from.transform.position.x);
        Player.RunFor(Config.animSpeed + 0.1f);

        Assert.Equal(new Rect(0f, 0.25f, 0.5f, 0.5f), camera.rect);
        Assert.Equal(1.5f, camera.orthographicSize);
        Assert.Equal(0f, from.transform.localPosition.x);
        Assert.Equal(-840f, to.transform.localPosition.x);
        Assert.Equal(5f, to.transform.localPosition.y);
    }
}
