/*
 * Declares the Language choices, the PlayerStats record that FileManager loads and saves, and
 * constants for leaderboard and achievement identifiers.
 */
using UnityEngine;

public enum Language
{
    En,
    Ru,
    De
}

public class PlayerStats
{
    public bool soundOn = true;
    public int stars;
    public int sauces;
    public int deathCount;

    public int currentSkin;
    /// <summary>
    /// One flag per skin, with only skin 0 owned at the start; SkinItem indexes must stay within
    /// these ten entries.
    /// </summary>
    public bool[] skinsAvailable = new bool[] { true, false, false, false, false, false, false, false, false, false };

    public int currentLevel = 1;
    public int passingLevelCondition = 1;
    public bool isSceneLoading;
    public bool isFirstTime = true;

    /// <summary>
    /// Defaults to one hour before the stats object is created.
    /// </summary>
    public System.DateTime lastWatchAdDate = System.DateTime.Now.AddHours(-1);
}


public static class SocialManager
{
    public const string leaderboard_leaderboard = "YOUR_LEADERBOARD_ID";

    public const string achievement_200_stars = "YOUR_ACHIEVEMENT_200_STARS_ID";
    public const string achievement_150_stars = "YOUR_ACHIEVEMENT_150_STARS_ID";
    public const string achievement_100_stars = "YOUR_ACHIEVEMENT_100_STARS_ID";
    public const string achievement_50_stars = "YOUR_ACHIEVEMENT_50_STARS_ID";
    public const string achievement_20_stars = "YOUR_ACHIEVEMENT_20_STARS_ID";
}
