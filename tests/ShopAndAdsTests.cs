/*
 * Drives the game end to end through Host, which launches it with given PlayerStats, clicks named
 * UI objects, reads their text and exposes the saved stats, while Engine advances frames or
 * seconds of game time. The tests cover buying and selecting skins with stars and sauces, the
 * hourly ad reward, the coin rewards after a death, interstitial loading and the camera bounds.
 * DieWithCoins is the shared setup for the tests that need a finished run with known coin counts.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopAndAdsTests
{
    /// <summary>
    /// Finds a shop button by the "Skin&lt;index&gt;Button" name pattern; the chained GetComponent
    /// throws if no active object has that name.
    /// </summary>
    static Button SkinButton(int index) => GameObject.Find("Skin" + index + "Button").GetComponent<Button>();

    [Fact]
    public void ShopBuysWithBothCurrenciesAndSelectsAnOwnedSkin()
    {
        Host.Launch(new PlayerStats { stars = 100, sauces = 1, isFirstTime = false });
        Host.Click("OnSkinsPanelButton");
        Assert.Null(GameObject.Find("BordPanel"));
        // With 100 stars and 1 sauce, the owned current skin 0 is disabled, skin 2 is affordable,
        // and skins 3 and 4 are not.
        Assert.Equal(("20", "Buy", "5", "Select"), (Host.Text("Skin1Cost"), Host.Text("Skin1ButtonText"), Host.Text("Skin3Cost"), Host.Text("Skin0ButtonText")));
        Assert.Null(GameObject.Find("Skin0PricePanel"));
        Assert.False(SkinButton(0).interactable);
        Assert.True(SkinButton(2).interactable);
        Assert.False(SkinButton(3).interactable);
        Assert.False(SkinButton(4).interactable);

        Host.Click("Skin2Button");
        // 100 stars drop to 60 while sauces stay at 1, so skin 2 cost 40 stars.
        Assert.Equal((60, 1, true), (Host.Saved.stars, Host.Saved.sauces, Host.Saved.skinsAvailable[2]));
        Assert.Equal("Select", Host.Text("Skin2ButtonText"));
        Assert.Equal("60", Host.Text("ShopStarsText"));
        // A second click on a skin that is already owned selects it rather than buying it again,
        // and the previously selected skin 0 becomes clickable.
        Host.Click("Skin2Button");
        Assert.Equal(2, Host.Saved.currentSkin);
        Assert.False(SkinButton(2).interactable);
        Assert.True(SkinButton(0).interactable);
        // The new player model is expected one frame later, as a single clone of skin 2's prefab.
        Engine.Frame();
        Assert.Equal("Player2(Clone)", Host.Player.gameObject.name);
        Assert.Single(Object.FindObjectsOfType<Player>());

        Host.Click("BackButton");
        Assert.Null(GameObject.Find("SkinsPanel"));
        Assert.Equal("60", Host.Text("StarsText"));
        Host.Click("PlayButton");
        Engine.Run(5);
        Host.Player.invincible = true;
        // Invincibility keeps the run alive, and nine stars plus the touched one reach level 1's
        // goal of 10.
        Host.Player.starCount = 9;
        Host.Touch(Object.FindObjectOfType<Star>(), Host.Player);
        Assert.True(GameManager.isLevelPassed);
        Assert.Equal(6.5f, Host.Player.speed);
    }

    [Fact]
    public void AnAdGivesThirtyStarsAtMostOnceAnHour()
    {
        Host.Launch();
        Host.Click("OnSkinsPanelButton");
        Host.Click("WatchAdButton");
        // Starting from 0 stars, the ad adds 30, which is enough for skin 1 at 20.
        Assert.Equal(30, Host.Saved.stars);
        // Allows one minute either way for the time between the click and the assertion.
        Assert.InRange((System.DateTime.Now - Host.Saved.lastWatchAdDate).TotalMinutes, -1, 1);
        Assert.True(SkinButton(1).interactable);
        // A second ad inside the hour adds nothing and opens the modal instead.
        Host.Click("WatchAdButton");
        Assert.Equal(30, Host.Saved.stars);
        Assert.NotNull(GameObject.Find("AdModalPanel"));
        Host.Click("AdModalBackButton");
        Assert.Null(GameObject.Find("AdModalPanel"));
    }

    /// <summary>
    /// Starts a run holding 3 stars and 2 sauces, then moves the player to y = -11 and waits 1.6 s
    /// so the run ends and the death screen's buttons exist.
    /// </summary>
    static GameManager DieWithCoins()
    {
        Host.Click("PlayButton");
        GameManager game = Object.FindObjectOfType<GameManager>();
        game.currentStars = 3;
        game.currentSauces = 2;
        Engine.Run(0.5f);
        Host.Player.transform.position = new Vector3(0, -11, 0);
        Engine.Run(1.6f);
        return game;
    }

    [Fact]
    public void DoubleTheRunsCoinsForAnAdAndReload()
    {
        Host.Launch(new PlayerStats { stars = 10, sauces = 10, isFirstTime = false });
        DieWithCoins();
        Host.Click("X2Button");
        // 13 = 10 + 3 and 12 = 10 + 2, so the saved totals rise by the run's coins exactly once.
        Assert.Equal((13, 12), (Host.Saved.stars, Host.Saved.sauces));
        Assert.NotNull(GameObject.Find("PlayButton"));
    }

    [Fact]
    public void RewardedVideoGivesTheRunsCoinsAfterADeathElseFiveStarsAndTwoSauces()
    {
        Host.Launch(new PlayerStats { isFirstTime = false });
        Host.Click("MenuRewardedVideoButton");
        Assert.Equal(("5", "2"), (Host.Text("StarsText"), Host.Text("SaucesText")));
        DieWithCoins();
        Host.Click("RetryButton");
        // Gives the reload from RetryButton a frame to finish before the second run starts.
        Engine.Frame();
        DieWithCoins();
        Host.Click("RewardedVideoButton");
        // 8 = 5 + 3 and 4 = 2 + 2: the menu reward plus the coins from one run.
        Assert.Equal((8, 4), (Host.Saved.stars, Host.Saved.sauces));
    }

    [Fact]
    public void InterstitialIsRequestedAtStartAndShownOnlyWhenLoaded()
    {
        Host.Launch();
        GoogleMobileAdsDemoScript ads = Object.FindObjectOfType<GoogleMobileAdsDemoScript>();
        Assert.True(ads.loaded);
        Assert.Contains("interstitial shown", Host.Output(ads.ShowInterstitial));
        // The first show uses up the loaded ad, so a second show fails until RequestInterstitial
        // is called again.
        Assert.Contains("Interstitial is not ready yet.", Host.Output(ads.ShowInterstitial));
        ads.RequestInterstitial();
        Assert.Contains("interstitial shown", Host.Output(ads.ShowInterstitial));
    }

    [Fact]
    public void OrthographicBoundsAreTheCamerasView()
    {
        Host.Run();
        Engine.Run(1);
        Bounds view = EnemyGenerator.OrthographicBounds();
        Assert.Equal(Host.Player.transform.position.x, view.center.x, 3);
        // The view height is 10 and the width is 10 × 1920 / 1080 ≈ 17.78, centred on the player's
        // x.
        Assert.Equal((10f * 1920 / 1080, 10f), (view.size.x, view.size.y));
    }
}
