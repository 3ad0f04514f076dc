// The start: does the host's part that Unity's scene would do.
public static class Program
{
    public static int Main(string[] args)
    {
        return 0;
    }
}
