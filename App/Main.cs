// The start: does the host's part. Reads the server setting, builds the objects the scene would
// hold (Startup.cs) and runs them under the text-driven player.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Console.OutputEncoding = new UTF8Encoding(false);
        Console.InputEncoding = new UTF8Encoding(false);
        string url = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("XPRO_URL");
        // With neither, the replacement server's own default address (stubs/XproServer).
        Config.serverUrl = string.IsNullOrEmpty(url) ? "http://127.0.0.1:5080/XPRO/" : url.EndsWith("/") ? url : url + "/";
        Startup.Build();
        Player.Run(Console.In, () => Config.curUIObj);
        return 0;
    }
}
