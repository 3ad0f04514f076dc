// Replacement of the XPRO backend: `dotnet run --project stubs/XproServer -- PORT` serves
// http://127.0.0.1:PORT/XPRO/ until it is stopped.
namespace XproServer;

public static class Program
{
    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
        var server = new Server(port);
        server.Start();
        Console.WriteLine("XPRO replacement serving " + server.BaseUrl);
        Thread.Sleep(Timeout.Infinite);
    }
}
