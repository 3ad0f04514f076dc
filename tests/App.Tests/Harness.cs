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
        foreach (string command in commands)
        {
            process.StandardInput.WriteLine(command.Replace("{code}", command.Contains("{code}") ? NextCode() : ""));
            process.StandardInput.Flush();
        }
        process.StandardInput.Close();
        if (!process.WaitForExit(180000)) process.Kill();
        Err = err.Result;
        return output.Result;
    }

    int codesSeen;

    /// The SMS code the server issued since the last one used, waiting for it to be sent.
    string NextCode()
    {
        for (var deadline = DateTime.Now.AddSeconds(60); DateTime.Now < deadline; Thread.Sleep(50))
        {
            lock (Server.Store)
            {
                var codes = Server.Store.Sms.Where(s => s.Contains("verification code")).ToList();
                if (codes.Count > codesSeen)
                {
                    codesSeen = codes.Count;
                    return codes[^1].Split(' ')[^1];
                }
            }
        }
        throw new TimeoutException("no SMS code was sent");
    }

    /// A photo file in the persistent data folder, as the native camera leaves it.
    public void Photo(string name)
    {
        File.WriteAllBytes(Path.Combine(DataPath, name), Store.BlankPng);
    }

    /// Logs in from the home page's header.
    public static string[] Login(string account) =>
        new[] { "click Banner/LoginBtn", "type LoginUI/Account " + account, "type LoginUI/Password 123456", "click LoginUI/LoginBtn" };

    /// Logs in the seeded user with a history from the home page.
    public static readonly string[] LoginSeeded = Login("13800000000");

    /// Logs the seeded user in from the home page with automatic login on, so later runs start logged in.
    public static readonly string[] AutoLoginSeeded = LoginSeeded.SkipLast(1).Append("toggle LoginUI/AutoLoginBtn true").Append("click LoginUI/LoginBtn").ToArray();

    /// Registers 13811112222 (password abc123) with the SMS code the server sends; ends on the home page.
    public static readonly string[] RegisterNewUser =
    {
        "click Banner/LoginBtn", "click LoginUI/RegisterBtn", "type RegisterUI/Account 13811112222", "click RegisterUI/VerificationBtn",
        "type RegisterUI/VerificationCode {code}", "type RegisterUI/Password abc123", "click RegisterUI/RegisterBtn",
    };

    public void Dispose()
    {
        Server.Stop();
        try { Directory.Delete(DataPath, true); } catch (IOException) { }
    }
}
