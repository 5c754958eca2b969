/*
 * Checks startup and persistence: the loader opens a paused main menu, each level's goal shows in
 * the menu and the HUD, FileManager saves stats to and reads them from the folder named by
 * PERSISTENT_DATA_PATH, and LocalizationParser picks texts by UI culture or by an explicit
 * language. Every test except the file test launches the game through Host.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void LoaderOpensTheMainMenu()
    {
        Host.Launch();
        Assert.NotNull(GameObject.Find("MainMenuPanel"));
        Assert.NotNull(GameObject.Find("PlayButton"));
        Assert.Null(GameObject.Find("MenuPanel"));
        Assert.Null(GameObject.Find("Loader"));
        Assert.Equal(0, Time.timeScale);
    }

    [Theory]
    [InlineData(1, "ScoreToWinText", "10", "StarText", "0 / 10")]
    [InlineData(2, "TimeToWinText", "25s", "TimeToPassText", "Time: 25s")]
    [InlineData(3, "ObstaclesToWinText", "2", "BrokenObstaclesText", "0 / 2")]
    public void MenuAndHudShowTheLevelsGoal(int level, string menuGoal, string menuText, string hudGoal, string hudText)
    {
        Host.Launch(new PlayerStats { currentLevel = level });
        Assert.Equal(level.ToString(), Host.Text("CurrentLevelText"));
        Assert.Equal(menuText, Host.Text(menuGoal));
        // Exactly one of the three goal labels is expected to be active for any level.
        Assert.Single(new[] { "ScoreToWinText", "TimeToWinText", "ObstaclesToWinText" }, name => GameObject.Find(name) != null);
        Assert.Equal(hudText, Host.Text(hudGoal));
        Assert.Equal(level, Host.Saved.passingLevelCondition);
    }

    [Fact]
    public void StatsAreSavedAndReadBackWithDefaultsWithoutAFile()
    {
        // A new GUID folder holds no stats file, so the read has to return defaults.
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "runner-tests", Guid.NewGuid().ToString()));
        PlayerStats stats = FileManager.GetPlayerStatsFromFile();
        Assert.Equal(1, stats.currentLevel);
        // By default sound is on, it is the first launch, and only skin 0 is owned.
        Assert.True(stats.soundOn && stats.isFirstTime && stats.skinsAvailable[0] && !stats.skinsAvailable[1]);

        stats.stars = 12;
        stats.currentLevel = 7;
        stats.skinsAvailable[3] = true;
        stats.lastWatchAdDate = new DateTime(2026, 1, 2, 3, 4, 5);
        FileManager.SavePlayerStats(stats);

        PlayerStats read = FileManager.GetPlayerStatsFromFile();
        // The name is appended with no separator, so GetFolderPath must return a path that ends in
        // one.
        Assert.True(File.Exists(FileManager.GetFolderPath() + "PlayerStats.json"));
        Assert.Equal((12, 7, true), (read.stars, read.currentLevel, read.skinsAvailable[3]));
        Assert.Equal(stats.lastWatchAdDate, read.lastWatchAdDate);
    }

    [Fact]
    public void TextsFollowTheSystemLanguage()
    {
        CultureInfo culture = CultureInfo.CurrentUICulture;
        // CurrentUICulture is process-wide, so the finally block restores it for later tests.
        try
        {
            CultureInfo.CurrentUICulture = new CultureInfo("ru-RU");
            Host.Launch();
            Assert.Equal("Играть", Host.Text("PlayButton"));
            LocalizationParser parser = UnityEngine.Object.FindObjectOfType<LocalizationParser>();
            Assert.Equal("Меню", parser.GetData("menu"));
            Assert.Equal("Menü", parser.GetData("menu", Language.De));
            // GetData without a language reads the culture when it is called, not the culture at
            // launch.
            CultureInfo.CurrentUICulture = new CultureInfo("en-US");
            Assert.Equal("Menu", parser.GetData("menu"));
        }
        finally
        {
            CultureInfo.CurrentUICulture = culture;
        }
    }

    [Fact]
    public void UnknownKeyLogsAndGivesNullAndTheFileParsesFromTheDataFolder()
    {
        Host.Launch();
        LocalizationParser parser = UnityEngine.Object.FindObjectOfType<LocalizationParser>();
        // Host.Output captures the log written while the lambda runs.
        Assert.Contains("Key not found!", Host.Output(() => Assert.Null(parser.GetData("noSuchKey"))));

        var go = new GameObject("Parser");
        // On an inactive object, Unity delays the component's Awake until activation, so csvFile
        // is assigned first.
        go.SetActive(false);
        var fresh = go.AddComponent<LocalizationParser>();
        fresh.csvFile = new TextAsset("");
        go.SetActive(true);
        fresh.ParseCSVFile();
        // The asset is empty, yet the English text is found, so ParseCSVFile reads the file from
        // the data folder.
        Assert.Equal("Level failed", fresh.GetData("levelFail", Language.En));
    }
}
