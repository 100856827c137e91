/*
 * Tests that play a level to its end with OpenLevel, FinishTasks and Run, then check the saved
 * PlayerPrefs, which screens are shown, Time.timeScale, printed output and the count of stars
 * played. Each test seeds PlayerPrefs before opening the level, because saved values decide which
 * screen comes up.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that a level's end rests on: unlocking, the rating screen, the last level, stars.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void Unlock_NeverLowersASavedValueAndStarsGoInTheLevelsOwnSlot()
    {
        // LevelsUnlocked is seeded above level 8, so finishing level 8 must leave 10 in place.
        PlayerPrefs.SetInt("LevelsUnlocked", 10);
        // Stars are a comma list with one slot per level, so level 8's three stars land in the
        // eighth slot.
        PlayerPrefs.SetString("StarsUnlocked", "3,3,0,0,0,0,0,0,0,0");
        OpenLevel(8);
        FinishTasks();
        Assert.Equal(10, PlayerPrefs.GetInt("LevelsUnlocked"));
        Assert.Equal("3,3,0,0,0,0,0,3,0,0", PlayerPrefs.GetString("StarsUnlocked"));
    }

    [Fact]
    public void LastLevel_HasItsOwnScreenAndUnlocksNothingPastTen()
    {
        PlayerPrefs.SetInt("LevelsUnlocked", 10);
        OpenLevel(10);
        FinishTasks();
        Host.Wait(2);
        Assert.True(Shown("LastLevelCompleteScreen"));
        Assert.False(Shown("LevelCompleteScreen"));
        Assert.Equal(10, PlayerPrefs.GetInt("LevelsUnlocked"));
        Assert.Equal(0, StarsPlayed);
    }

    [Fact]
    public void RateUs_HoldsTheCompleteScreenUntilLikedThenSavesTheKey()
    {
        OpenLevel(3);
        FinishTasks();
        Assert.True(Shown("RateUsScreen"));
        Assert.False(Shown("LevelCompleteScreen"));
        // A timeScale of 0 pauses the game while the rating screen is up; clicking like sets it
        // back to 1.
        Assert.Equal(0, Time.timeScale);

        Run("click like", "wait 0.1");
        Assert.Contains(CommonScript.RateUsURL, Printed);
        Assert.True(PlayerPrefs.HasKey("RateUs"));
        Assert.True(Shown("LevelCompleteScreen") && !Shown("RateUsScreen"));
        Assert.Equal(1, Time.timeScale);
    }

    /// <summary>After level 3 the rating screen always comes; after 7 only while no RateUs key is saved.</summary>
    [Theory]
    [InlineData(3, true, true)]
    [InlineData(7, false, true)]
    [InlineData(7, true, false)]
    public void RateUs_AfterLevel3AlwaysAndAfter7OnlyWithoutTheKey(int level, bool rated, bool asks)
    {
        // The rated cases seed the RateUs key with 1.
        if (rated) PlayerPrefs.SetInt("RateUs", 1);
        OpenLevel(level);
        FinishTasks();
        Assert.Equal(asks, Shown("RateUsScreen"));
        Assert.Equal(!asks, Shown("LevelCompleteScreen"));
    }

    /// <summary>
    /// Reads each child of the Stars object as shown or hidden, in child order.
    /// </summary>
    static bool[] StarsShown => Host.Children(Find("Stars")).Select(star => star.activeSelf).ToArray();

    [Fact]
    public void Stars_OneLostForTimeAndOneForTheFirstHit()
    {
        OpenLevel(1);
        // After 41 seconds one star is lost for time, leaving the first two shown.
        Run("wait 41");
        Assert.Equal(new[] { true, true, false }, StarsShown);

        Run("click gear", "press race", "wait 3", "release race");
        Assert.Contains("Crusher collided with Barrier", Printed);
        Assert.Equal(new[] { true, false, false }, StarsShown);

        FinishTasks();
        Host.Wait(2);
        // Level 1 keeps one star, so its slot, the first in the list, holds 1.
        Assert.StartsWith("1,0,", PlayerPrefs.GetString("StarsUnlocked"));
        Assert.Equal(1, StarsPlayed);
    }
}
