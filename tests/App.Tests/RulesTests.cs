using System.Text;
using Xunit;

/// Rules the jobs rest on that need no server.
public class RulesTests
{
    /// The program runs the scripts in the invariant culture (App/Main.cs).
    public RulesTests() { System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture; }

    [Fact]
    public void HexValueReadsLettersAndGivesZeroOnABadCharacterOrEmptyInput()
    {
        Assert.Equal(26, Config.GetHexadecimalValue("1a"));
        Assert.Equal(0xFF8800, Config.GetHexadecimalValue("FF8800"));
        Assert.Equal(0, Config.GetHexadecimalValue("#FF"));
        Assert.Equal(0, Config.GetHexadecimalValue(""));
    }

    [Fact]
    public void DistanceIsInMetresAndZeroForOnePoint()
    {
        Assert.Equal(111195, Config.CalcDistance("34", "108", "35", "108"), 0);
        Assert.Equal(0, Config.CalcDistance("34.25", "108.94", "34.25", "108.94"));
    }

    [Fact]
    public void Base64RoundTripsUtf8()
    {
        string encoded = Base64.Base64Encrypt("密码abc123", Encoding.UTF8);
        Assert.Equal("密码abc123", Base64.Base64Decrypt(encoded, Encoding.UTF8));
        Assert.Throws<FormatException>(() => Base64.Base64Decrypt("not base64!", Encoding.UTF8));
    }

    [Fact]
    public void GameDataKeepsObjectsInPlayerPrefsAndFallsBackForAMissingKey()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "rules-" + Guid.NewGuid()));
        GameData.Save("RulesUser", new UserInfo { user_id = "7", token = "true" });
        Assert.Equal("7", GameData.GetObj<UserInfo>("RulesUser").user_id);
        Assert.Null(GameData.GetObj<UserInfo>("NoSuchKey"));
        var fallback = new UserInfo();
        Assert.Same(fallback, GameData.GetObj("NoSuchKey", fallback));
        GameData.Remove("RulesUser");
        Assert.Null(GameData.GetObj<UserInfo>("RulesUser"));
    }
}
