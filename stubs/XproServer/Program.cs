// Replacement of the XPRO backend: `dotnet run --project stubs/XproServer -- PORT` serves
// http://127.0.0.1:PORT/XPRO/ until it is stopped. XPRO_TIME (e.g. "2026-12-13 10:58:00") sets the
// date and time its clock starts from.
namespace XproServer;

public static class Program
{
    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
        var server = new Server(port);
        string time = Environment.GetEnvironmentVariable("XPRO_TIME");
        if (!string.IsNullOrEmpty(time)) server.Store.StartClockAt(DateTime.Parse(time, System.Globalization.CultureInfo.InvariantCulture));
        server.Start();
        Console.WriteLine("XPRO replacement serving " + server.BaseUrl);
        Thread.Sleep(Timeout.Infinite);
    }
}
