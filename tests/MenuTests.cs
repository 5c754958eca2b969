/*
 * Checks the menu buttons. Pausing stops time and sound until Resume. Retry and Home both reload
 * to the main menu at the same level. The sound setting is saved and kept across a launch, and
 * Quit and Rate reach the application.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void PauseStopsTimeAndSoundAndResumeGoesOn()
    {
        Host.Run();
        Engine.Run(0.5f);
        Host.Click("MenuButton");
        Assert.Equal(("Menu", 0f, true), (Host.Text("MenuText"), Time.timeScale, AudioListener.pause));
        Assert.Null(GameObject.Find("RetryButton"));
        float x = Host.Player.transform.position.x;
        Engine.Run(1);
        // With timeScale at 0 the player does not move at all while the engine runs.
        Assert.Equal(x, Host.Player.transform.position.x);
        Host.Click("ResumeButton");
        Engine.Run(1);
        Assert.Null(GameObject.Find("MenuPanel"));
        Assert.Equal((1f, false), (Time.timeScale, AudioListener.pause));
        Assert.True(Host.Player.transform.position.x > x + 4);
    }

    [Theory]
    [InlineData("RetryButton")]
    [InlineData("HomeButton")]
    public void RetryAndHomeReloadToTheMainMenu(string button)
    {
        Host.Run(4);
        Engine.Run(0.5f);
        // Retry is reached from the death menu after a fall and Home from the pause menu; both
        // menus are up within 1.6 s.
        if (button == "RetryButton") Host.Player.transform.position = new Vector3(0, -11, 0);
        else Host.Click("MenuButton");
        Engine.Run(1.6f);
        Host.Click(button);
        Engine.Frame();
        Assert.NotNull(GameObject.Find("PlayButton"));
        Assert.Null(GameObject.Find("MenuPanel"));
        Assert.Equal("4", Host.Text("CurrentLevelText"));
        // Only the fall counts a death, so the Home path leaves the saved count at 0.
        Assert.Equal(button == "RetryButton" ? 1 : 0, Host.Saved.deathCount);
    }

    [Fact]
    public void SoundOffMutesAndHoldsAfterAReloadAndSoundOnRestores()
    {
        Host.Launch();
        AudioSource sounds = Object.FindObjectOfType<AudioManager>().GetComponent<AudioSource>();
        Host.Click("SoundOffButton");
        Assert.False(Host.Saved.soundOn);
        Assert.Equal(0, sounds.volume);
        Assert.Equal(0, GameObject.Find("MenuManager").GetComponent<MenuManager>().audioSource.volume);
        int played = sounds.played.Count;
        Host.Click("RateButton");
        // With sound off, a button click adds no one-shot clip.
        Assert.Equal(played, sounds.played.Count);

        // Relaunching with the saved stats shows that the setting survives a new start.
        Host.Launch(Host.Saved);
        Assert.Null(GameObject.Find("SoundOffButton"));
        Host.Click("SoundOnButton");
        Assert.True(Host.Saved.soundOn);
        sounds = Object.FindObjectOfType<AudioManager>().GetComponent<AudioSource>();
        Assert.Equal((1f, 0.15f), (sounds.volume, GameObject.Find("MenuManager").GetComponent<MenuManager>().audioSource.volume));
        Assert.NotNull(GameObject.Find("SoundOffButton"));
    }

    [Fact]
    public void QuitEndsTheProgramAndRateOpensTheStorePage()
    {
        Host.Launch();
        bool quit = false;
        Application.quitting += () => quit = true;
        Host.Click("QuitButton");
        Assert.True(quit);
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=", Host.Output(() => Host.Click("RateButton")));
    }
}
