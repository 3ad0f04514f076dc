/// <summary>
/// Two strings, a version number and an address, null until set.
/// </summary>
public class VersionModel
{
    public VersionModel()
    {
        
    }

    public string version_number { get; set; }
    public string version_address { get; set; }
}
