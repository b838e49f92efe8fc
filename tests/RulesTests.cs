/*
 * Checks the result rows of InGameScoring on an object built by hand rather than in a race.
 * Scoring gives it a text for each row and nine black icons. Each test sets tallies, calls
 * UpdateResultScreen and reads back the texts, StuntsCash and icon colours.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RulesTests : WorldTest
{
    static InGameScoring Scoring()
    {
        var s = Make<InGameScoring>("InGameScoring");
        s.CleanSelectionScoreText = Make<Text>("a"); s.DriftScoreText = Make<Text>("b"); s.DriftTimeText = Make<Text>("c");
        s.InAirScoreText = Make<Text>("d"); s.KnockOutScoreText = Make<Text>("e"); s.NoWreckScoreText = Make<Text>("f");
        s.RampsJumpedScoreText = Make<Text>("g"); s.NitroCollectedText = Make<Text>("h"); s.NitroBoostDurationText = Make<Text>("i");
        s.Icons = Enumerable.Range(0, 9).Select(i => { var im = Make<Image>("icon" + i); im.color = Color.black; return im; }).ToArray();
        return s;
    }

    [Fact]
    public void ResultRowsPayEachStuntAndTruncateFloatTallies()
    {
        InGameScoring s = Scoring();
        // Drift score pays 1 per point and the other rows 10 each, with float tallies truncated to
        // whole cash. A 2.456 s drift shows 2.46 and pays 24, and 0.5 in the air pays 0.
        s.CleanSelectionScore = 3; s.DriftScore = 42; s.DriftTime = 2.456f; s.InAirScore = 0.5f; s.KnockOutScore = 2;
        s.NoWreckScore = 0; s.RampsJumpedScore = 1; s.NitroCollected = 4; s.NitroBoostDuration = 1.5f;
        s.UpdateResultScreen();
        Assert.Equal("3X10      30", s.CleanSelectionScoreText.text);
        Assert.Equal("42X1      42", s.DriftScoreText.text);
        Assert.Equal("2.46X10      24", s.DriftTimeText.text);
        Assert.Equal("0X10      0", s.InAirScoreText.text);
        // A NoWreckScore of 0 means no wreck, which pays a flat 100.
        Assert.Equal("      100", s.NoWreckScoreText.text);
        Assert.Equal("1.50X10      15", s.NitroBoostDurationText.text);
        // The total is 30 + 42 + 24 + 20 knockouts + 100 + 10 ramps + 40 nitro + 15 boost = 281.
        Assert.Equal(30 + 42 + 24 + 20 + 100 + 10 + 40 + 15, s.StuntsCash);
        Assert.Equal(Color.black, s.Icons[3].color);
        Assert.Equal(Color.white, s.Icons[5].color);
    }

    [Fact]
    public void AWreckAndNoStuntsPayNothing()
    {
        InGameScoring s = Scoring();
        // A wreck with every other tally at zero leaves the rows with only padding, no cash and no
        // lit icon.
        s.NoWreckScore = 1;
        s.UpdateResultScreen();
        Assert.Equal("0", s.NoWreckScoreText.text);
        Assert.Equal("      0", s.DriftScoreText.text);
        Assert.Equal(0, s.StuntsCash);
        Assert.All(s.Icons, i => Assert.Equal(Color.black, i.color));
    }
}
