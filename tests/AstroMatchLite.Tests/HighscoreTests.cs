// Rule tests of the high-score record: its order and its Encode/Decode line format.
using System;
using AstroMatchLite;
using Xunit;

/// <summary>
/// Each test builds its records through Make, so the only things that differ between them are
/// score, time and gamer.
/// </summary>
public class HighscoreTests
{
    /// <summary>
    /// Sets Message to the fixed text "-1-1", so the round trip below can check that the message
    /// comes back unchanged.
    /// </summary>
    static Highscore Make(long score, long ticks, string gamer)
    {
        Highscore hs = new Highscore();
        hs.Score = score;
        hs.When = new DateTime(ticks);
        hs.Gamer = gamer;
        hs.Message = "-1-1";
        return hs;
    }

    [Fact]
    public void OrderIsHighestScoreFirstThenLatestThenName()
    {
        // After sorting, 30 comes first. Among the three records with score 10, ticks 9 comes
        // before ticks 5. Of the two with score 10 and ticks 5, "b" comes before "a".
        Highscore[] list = { Make(10, 5, "b"), Make(30, 1, "a"), Make(10, 9, "a"), Make(10, 5, "a") };
        Array.Sort(list);
        Assert.Equal(30, list[0].Score);
        Assert.Equal(9, list[1].When.Ticks);
        Assert.Equal("b", list[2].Gamer);
        Assert.Equal("a", list[3].Gamer);
        // A record compares as smaller than null, so it sorts ahead of it.
        Assert.Equal(-1, list[0].CompareTo(null));
    }

    [Fact]
    public void EncodeDecodeRoundTripAndRejectsBadLines()
    {
        Highscore hs = new Highscore();
        Assert.True(hs.Decode(Make(1200, 634000000000000000, "P1").Encode()));
        Assert.Equal(1200, hs.Score);
        Assert.Equal("P1", hs.Gamer);
        Assert.Equal("-1-1", hs.Message);
        Assert.Equal(634000000000000000, hs.When.Ticks);
        // A line with a fifth field is refused, as is one whose third field is not a number, and
        // null.
        Assert.False(new Highscore().Decode("1;P;1;m;extra"));
        Assert.False(new Highscore().Decode("1;P;notanumber;m"));
        Assert.False(new Highscore().Decode(null));
    }
}
