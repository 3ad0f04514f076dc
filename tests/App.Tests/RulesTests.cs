using Xunit;

/// Rules the screens rest on that need no server.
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
}
