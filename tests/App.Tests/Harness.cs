using System.Diagnostics;
using XproServer;

/// A fresh replacement server in this process and the App program run against it with a fresh
/// persistent data folder: player commands in, what it prints out.
public sealed class Harness : IDisposable
{
    public readonly Server Server = new Server(Server.FreePort());
    public readonly string DataPath = Path.Combine(Path.GetTempPath(), "app-test-" + Guid.NewGuid());
    public string Err = "";

    public Harness()
    {
        Server.Start();
        Directory.CreateDirectory(DataPath);
    }

    /// Runs the program once with these commands; returns its standard output.
    public string Run(params string[] commands)
    {
        var info = new ProcessStartInfo("dotnet", "\"" + typeof(Config).Assembly.Location + "\" " + Server.BaseUrl)
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
            StandardOutputEncoding = System.Text.Encoding.UTF8, StandardErrorEncoding = System.Text.Encoding.UTF8,
        };
        info.Environment["PERSISTENT_DATA_PATH"] = DataPath;
        using var process = Process.Start(info);
        var err = process.StandardError.ReadToEndAsync();
        var output = process.StandardOutput.ReadToEndAsync();
        process.StandardInput.Write(string.Join("\n", commands) + "\n");
        process.StandardInput.Close();
        if (!process.WaitForExit(180000)) process.Kill();
        Err = err.Result;
        return output.Result;
    }

    /// Logs in the seeded user with a history from the home page.
    public static readonly string[] LoginSeeded =
    {
        "click Banner/LoginBtn", "type LoginUI/Account 13800000000", "type LoginUI/Password 123456", "click LoginUI/LoginBtn",
    };

    public void Dispose()
    {
        Server.Stop();
        try { Directory.Delete(DataPath, true); } catch (IOException) { }
    }
}
