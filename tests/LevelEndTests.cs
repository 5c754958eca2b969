/*
 * Checks how a run ends. An obstacle or a fall kills the player, and the death menu then shows the
 * run's coins. The fourth death shows an interstitial. A passed level saves the next level and its
 * goal, and the next run starts with them.
 */
using UnityEngine;
using Xunit;

public class LevelEndTests
{
    [Fact]
    public void ObstacleKillsOnceThenTheDeathMenuShowsTheRunsCoins()
    {
        Player player = Host.Run(1);
        GameManager game = Object.FindObjectOfType<GameManager>();
        game.currentStars = 3;
        game.currentSauces = 1;
        Engine.Run(2.5f);
        string log = Host.Output(() => Host.Touch(Object.FindObjectOfType<Enemy>(), player));
        Assert.Contains("[Analytics stand-in] level_failed level=1", log);
        Assert.False(Player.isAlive);
        Assert.NotNull(GameObject.Find("knife1(Clone)"));
        // The death is saved the moment it happens; the same count after the menu appears shows it
        // is not counted twice.
        Assert.Equal(1, Host.Saved.deathCount);
        // The death menu is still hidden 1.3 s after the death and is up by 1.5 s.
        Engine.Run(1.3f);
        Assert.Null(GameObject.Find("MenuPanel"));
        Engine.Run(0.2f);
        Assert.Equal("Level failed", Host.Text("MenuText"));
        Assert.NotNull(GameObject.Find("RetryButton"));
        Assert.Null(GameObject.Find("ResumeButton"));
        Assert.Equal(("3", "1"), (Host.Text("CurrentStarsText"), Host.Text("CurrentSaucesText")));
        Assert.Equal(1, Host.Saved.deathCount);
    }

    [Fact]
    public void FallOnTheFourthDeathShowsAnInterstitialAndResetsTheCount()
    {
        // Three saved deaths make this fall the fourth, which brings the interstitial and sets the
        // count back to zero.
        Player player = Host.Run(1, deathCount: 3);
        Engine.Run(0.5f);
        // Dropping the player to y -11 counts as falling off the level.
        player.transform.position = new Vector3(player.transform.position.x, -11, 0);
        string log = Host.Output(() => Engine.Run(0.1f));
        Assert.Contains("interstitial shown", log);
        Assert.Contains("HandleInterstitialLoaded", log);
        Assert.Equal(1, log.Split("level_failed").Length - 1);
        Assert.Equal(0, Host.Saved.deathCount);
        Engine.Run(1.5f);
        Assert.Null(GameObject.Find("CurrentCoinsPanel"));
        Assert.Equal("Level failed", Host.Text("MenuText"));
    }

    [Fact]
    public void PassedLevelShowsTheNextGoalAndNextLevelStartsItAtOnce()
    {
        Player player = Host.Run(7);
        player.invincible = true;
        Engine.Run(5);
        // With the count raised, touching one more star reaches level 7's goal.
        player.starCount = 18;
        string log = Host.Output(() => Host.Touch(Object.FindObjectOfType<Star>(), player));
        Assert.Contains("[Analytics stand-in] level_passed level=7", log);
        Assert.NotNull(GameObject.Find("WinLevelText"));
        Assert.Equal((8, 2), (Host.Saved.currentLevel, Host.Saved.passingLevelCondition));
        log = Host.Output(() => Engine.Run(2));
        Assert.Contains("interstitial shown", log);
        Assert.Equal("Next level: hold out for 34 seconds", Host.Text("NextLevelConditionsText"));
        Host.Click("NextLevelButton");
        Engine.Run(0.6f);
        Assert.Null(GameObject.Find("MainMenuPanel"));
        Assert.True(GameManager.started && Time.timeScale == 1);
        Assert.Equal("Time: 34s", Host.Text("TimeToPassText"));
        Engine.Run(1);
        Assert.True(Host.Player.transform.position.x > 4);
    }

    [Theory]
    [InlineData(2, "Next level: break 2 obstacles", 3)]
    [InlineData(3, "Next level: collect 15 stars", 4)]
    [InlineData(99, "You have passed the whole game!", 1)]
    public void EachGoalLeadsToTheNextAndLevelNinetyNineWraps(int level, string menu, int next)
    {
        Host.Run(level);
        Object.FindObjectOfType<GameManager>().EndLevel();
        Engine.Run(2.1f);
        Assert.Equal(menu, Host.Text(level == 99 ? "MenuText" : "NextLevelConditionsText"));
        // The goal kind cycles with the level as (n + 2) % 3 + 1: level 3 gives 5 % 3 + 1 = 3,
        // level 4 gives 6 % 3 + 1 = 1, and level 1, reached after 99 wraps, gives 3 % 3 + 1 = 1.
        Assert.Equal((next, (next + 2) % 3 + 1), (Host.Saved.currentLevel, Host.Saved.passingLevelCondition));
        Assert.NotNull(GameObject.Find("NextLevelButton"));
    }
}
