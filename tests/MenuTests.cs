/*
 * Drives the menu scenes through Host commands and checks the loaded scene index, which objects
 * are shown, the saved prefs and the printed output. Each test starts from the fresh prefs and
 * statics that the GameTest base sets up. Most tests begin with Host.Start and wait past the
 * splash, while the objective test builds scene 3 directly through ShowObjective.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void Splash_GoesToTheMainMenuAfterThreeSeconds()
    {
        // Checks both sides of the three-second mark: at 2.9 s scene 0 is still loaded, and 0.2 s
        // later, at 3.1 s in all, scene 1 is.
        Host.Start();
        Host.Wait(2.9f);
        Assert.Equal(0, Application.loadedLevel);
        Host.Wait(0.2f);
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(Shown("MainMenu"));
    }

    [Fact]
    public void MainMenu_PanelsLinksAndExit()
    {
        // A non-default mode is set first, so the assertion after the splash shows that the main
        // menu reset it to 0; choosing tilt then sets it to 2.
        GameManager.CurrentSteeringMode = 2;
        Host.Start();
        Run("wait 3.1");
        Assert.Equal(0, GameManager.CurrentSteeringMode);
        Assert.False(Shown("SettingScreen"));

        Run("click settings", "click steering-tilt");
        Assert.True(Shown("SettingScreen"));
        Assert.Equal(2, GameManager.CurrentSteeringMode);
        Run("click settings-close", "click rate-us", "click more-apps", "click game2");
        Assert.False(Shown("SettingScreen"));
        Assert.True(PlayerPrefs.HasKey("RateUs"));
        Assert.Contains("Opened " + ConsoliAds.Instance.MoreFunURL(), Printed);
        Assert.Contains("Opened " + CommonScript.Game2URL, Printed);

        Run("click exit", "click exit-no");
        Assert.False(Shown("ExitScreen"));
        Run("click exit");
        // Once exit is confirmed, Execute is expected to report false and QuitRequested to be set.
        Assert.False(Host.Execute("click exit-yes"));
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void MainMenu_HidesRemoveAdsOnceBought()
    {
        Host.Start();
        Run("wait 3.1");
        Assert.True(Shown("RemoveAdsButton"));
        PlayerPrefs.SetInt("RemoveAds", 1);
        Run("wait 0.1");
        Assert.False(Shown("RemoveAdsButton"));
    }

    static int FilledStars(int level) =>
        Host.Children(Host.Child(Find("Level " + level), "Stars")).Count(slot => Host.Children(slot)[0].activeSelf);

    static bool Locked(int level) => Host.Child(Find("Level " + level), "Lock").activeSelf;

    [Fact]
    public void LevelSelect_LocksStarsPagingAndPlay()
    {
        // Three levels are unlocked and stars are stored as a comma list: level 1 has 3 and level
        // 2 has 2. Level 4 has 1 saved but stays locked, so it is expected to show 0 filled stars.
        PlayerPrefs.SetInt("LevelsUnlocked", 3);
        PlayerPrefs.SetString("StarsUnlocked", "3,2,0,1,0,0,0,0,0,0");
        Host.Start();
        Run("wait 3.1", "click play", "click back");
        Assert.Equal(1, Application.loadedLevel);
        Run("click play");
        Assert.Equal(2, Application.loadedLevel);

        Assert.Equal(new[] { 3, 2, 0, 0 }, new[] { 1, 2, 3, 4 }.Select(FilledStars));
        Assert.Equal(new[] { false, false, false, true }, new[] { 1, 2, 3, 4 }.Select(Locked));
        // A page is expected to hold four levels, so Level 5 appears only after next, and the
        // first page has no previous button.
        Assert.True(Shown("Level 4") && !Shown("Level 5"));
        Assert.Null(Host.Find("previous"));

        // Clicking a locked level is expected to leave no select button to click.
        Run("click level4");
        Assert.Null(Host.Find("select"));
        Run("click next");
        Assert.False(Shown("Level 1"));
        Assert.True(Shown("Level 5"));
        Run("click previous", "click level2");
        Assert.True(Shown("Level 1"));
        Run("click select");
        Assert.Equal(3, Application.loadedLevel);
        Assert.Equal(2, LevelManager.LevelNumber);
    }

    [Fact]
    public void Objective_ShowsTheChosenLevelThenALoadingTipAndTheGame()
    {
        ShowObjective(4);
        Host.Wait(0.1f);
        Assert.Equal(new[] { "Objective 4" }, Host.Children(Find("ObjectiveUI")).Where(o => o.activeSelf).Select(o => o.name));
        Assert.False(Shown("LoadingScreen"));

        Host.Find("ok").Click();
        Assert.True(Shown("LoadingScreen"));
        // Exactly one loading tip child is expected to be active.
        Assert.Single(Host.Children(Find("LoadingScreen")), tip => tip.activeSelf);
        Host.Wait(0.2f);
        Assert.Equal(4, Application.loadedLevel);
        Assert.Equal(Task.CraneOperate, CurrentTask);
    }
}
