/*
 * Checks a run from the start: the first play's tutorial, speed rising over time, and jumping and
 * sliding by key and by swipe. It also covers the shadow under the player, the world made ahead
 * and recycled behind, and the three kinds of level goal with the bonus that helps meet them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests
{
    [Fact]
    public void FirstPlayShowsTheTutorialThenTheRunStartsWithTheCameraAndMusic()
    {
        Host.Launch();
        Host.Click("PlayButton");
        Assert.NotNull(GameObject.Find("Tutorial1"));
        // Time stands still while the first tutorial card is shown.
        Assert.Equal(0, Time.timeScale);
        Host.Click("NextTutorialButton");
        Engine.Run(1);
        Assert.Null(GameObject.Find("Tutorial1"));
        Assert.NotNull(GameObject.Find("Tutorial2"));
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
        Host.Click("SkipTutorialButton");
        Engine.Run(1);
        Assert.Null(GameObject.Find("TutorialPanel"));
        Assert.True(Host.Player.transform.position.x > 4);
        Assert.Equal(Host.Player.transform.position.x, Camera.main.transform.position.x);
        Assert.Equal(0.15f, GameObject.Find("BackgroundAudio").GetComponent<AudioSource>().volume, 3);
        Assert.False(AudioListener.pause);
        Assert.False(Host.Saved.isFirstTime);
    }

    [Fact]
    public void LaterPlayStartsAtOnceAndSpeedRisesEveryFifteenSecondsUpToEighteen()
    {
        Player player = Host.Run();
        Assert.Null(GameObject.Find("TutorialPanel"));
        Assert.True(GameManager.started && Player.controlsEnabled && Time.timeScale == 1);
        player.invincible = true;
        // After 15.2 s the speed has gone up one step to 6; once set to 18, it stays at 18 through
        // the next rise.
        Engine.Run(15.2f);
        Assert.Equal(6, player.speed);
        player.speed = 18;
        Engine.Run(15.2f);
        Assert.Equal(18, player.speed);
    }

    [Fact]
    public void SpaceJumpsOnceFromTheGroundAndControlSlidesAndPullsDown()
    {
        Player player = Host.Run();
        Engine.Run(0.2f);
        Input.PressKey(KeyCode.Space);
        Engine.Frame();
        // A second Space one frame later, while already rising, must not add to the jump, which
        // the upper bound below checks.
        Input.PressKey(KeyCode.Space);
        Engine.Run(0.2f);
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        // The velocity lies between 1 and one impulse of jumpSpeed / mass, which gravity has
        // already begun to reduce.
        Assert.InRange(body.velocity.y, 1, player.jumpSpeed / body.mass);
        Assert.True(player.transform.position.y > GameManager.floorYPos + 1);
        float rising = body.velocity.y;
        Input.PressKey(KeyCode.LeftControl);
        Engine.Run(0.05f);
        // Control during a jump pulls the player down by more than 10 units per second within 0.05
        // s.
        Assert.True(body.velocity.y < rising - 10);
    }

    [Fact]
    public void SwipesJumpAndSlideButNotFromTheTopRightCorner()
    {
        Player player = Host.Run();
        Engine.Run(0.2f);
        // A swipe starting at (1800, 900) on the 1920 by 1080 screen is in the top-right corner,
        // where it does not jump.
        Engine.Swipe(new Vector2(1800, 900), new Vector2(1800, 1000));
        Engine.Run(0.2f);
        Assert.Equal(GameManager.floorYPos, player.transform.position.y, 2);
        Engine.Swipe(new Vector2(500, 500), new Vector2(500, 700));
        Engine.Run(0.2f);
        Assert.True(player.transform.position.y > GameManager.floorYPos + 1);
        float rising = player.GetComponent<Rigidbody2D>().velocity.y;
        Engine.Swipe(new Vector2(500, 700), new Vector2(500, 500));
        // The downward pull shows as soon as Swipe returns, with no Engine.Run in between.
        Assert.True(player.GetComponent<Rigidbody2D>().velocity.y < rising - 10);
    }

    [Fact]
    public void ShadowWidthFollowsRunJumpSlideAndSpeedRun()
    {
        Player player = Host.Run();
        Transform shadow = GameObject.Find("PlayerShadow").transform;
        Engine.Run(0.2f);
        // Expected shadow widths are about 3 while running, 4 in a jump, 6 while sliding and 4 in
        // the speed run after a bonus, each to one decimal.
        Assert.Equal(3, shadow.localScale.x, 1);
        Input.PressKey(KeyCode.Space);
        Engine.Run(0.2f);
        Assert.Equal(4, shadow.localScale.x, 1);
        Engine.Run(1.5f);
        Assert.Equal(3, shadow.localScale.x, 1);
        Input.PressKey(KeyCode.LeftControl);
        Engine.Run(0.2f);
        Assert.Equal(6, shadow.localScale.x, 1);
        Engine.Run(1);
        Host.Touch(Object.FindObjectOfType<Bonus>(), player);
        Engine.Run(0.1f);
        Assert.Equal(4, shadow.localScale.x, 1);
        // The shadow also keeps the player's x.
        Assert.Equal(player.transform.position.x, shadow.position.x, 1);
    }

    [Fact]
    public void WorldAppearsAheadAndIsRecycledBehind()
    {
        Player player = Host.Run(5);
        player.invincible = true;
        Assert.Equal("Background5", GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite.name);
        Engine.Run(12);
        // After 12 s, a floor near the generation point shows the world is still being made ahead,
        // and nothing lies more than 1 unit behind the destruction point.
        float ahead = GameObject.Find("GenerationPoint").transform.position.x, behind = GameObject.Find("DestructionPoint").transform.position.x;
        Assert.Contains(Object.FindObjectsOfType<Platform>(), p => p.gameObject.name == "Floor5(Clone)" && p.transform.position.x > ahead - 2);
        Assert.All(Object.FindObjectsOfType<Platform>(), p => Assert.Equal("Floor5(Clone)", p.gameObject.name));
        Component[] world = Object.FindObjectsOfType<Platform>().Concat<Component>(Object.FindObjectsOfType<Star>())
            .Concat(Object.FindObjectsOfType<Enemy>()).Concat(Object.FindObjectsOfType<Bonus>()).Concat(Object.FindObjectsOfType<Cloud>()).ToArray();
        Assert.All(world, thing => Assert.True(thing.transform.position.x >= behind - 1));
        Assert.Contains(Object.FindObjectsOfType<Star>(), s => s.transform.position.x > player.transform.position.x);
        Assert.Contains(Object.FindObjectsOfType<Enemy>(), e => e.transform.position.x > player.transform.position.x);
        Assert.Contains(Object.FindObjectsOfType<Bonus>(), b => b.transform.position.x > player.transform.position.x);
        Assert.Contains(Object.FindObjectsOfType<Cloud>(), c => c.transform.position.x > player.transform.position.x);

        PlatformGenerator platforms = Object.FindObjectOfType<PlatformGenerator>();
        LevelGenerator level = Object.FindObjectOfType<LevelGenerator>();
        // UpdateFloor makes the given floor the object the platform pool hands out.
        platforms.UpdateFloor(level.floorList[9].transform);
        Assert.Equal(level.floorList[9], platforms.GetComponent<ObjectPooler>().pooledObject);
    }

    [Fact]
    public void StarsCountTowardTheGoalAndTheGoalPassesTheLevel()
    {
        Player player = Host.Run();
        player.invincible = true;
        Engine.Run(5);
        Star[] stars = Object.FindObjectsOfType<Star>();
        Host.Touch(stars[0], player);
        // Level 1's goal is 10 stars; each star is shown, saved and added to the run's count.
        Assert.Equal("1 / 10", Host.Text("StarText"));
        Assert.Equal(1, Host.Saved.stars);
        Assert.Equal(1, Object.FindObjectOfType<GameManager>().currentStars);
        // With the count at 9, the next star reaches 10 and passes level 1.
        player.starCount = 9;
        Host.Touch(stars[1], player);
        Assert.True(GameManager.isLevelPassed);
        Assert.Equal(2, Host.Saved.currentLevel);
    }

    [Fact]
    public void TimeBarFillsAndTheLevelPassesAfterTheGoalsSeconds()
    {
        Player player = Host.Run(2);
        player.invincible = true;
        Engine.Run(12.5f);
        // Half filled at 12.5 s puts level 2's goal at 25 s: not passed at 24.5 s, passed at 25.1
        // s.
        Assert.Equal(0.5f, GameObject.Find("TimeToPassLevel").GetComponent<UnityEngine.UI.Image>().fillAmount, 1);
        Engine.Run(12);
        Assert.False(GameManager.isLevelPassed);
        Engine.Run(0.6f);
        Assert.True(GameManager.isLevelPassed);
        Assert.Equal(3, Host.Saved.currentLevel);
    }

    [Fact]
    public void BonusSpeedsUpAndProtectsUntilItEndsAndBrokenObstaclesCount()
    {
        Player player = Host.Run(3);
        Engine.Run(2.5f);
        Host.Touch(Object.FindObjectOfType<Bonus>(), player);
        // The bonus raises speed to 8, makes the player invincible and counts one sauce, both
        // saved and for the run.
        Assert.Equal((8f, true, 1, 1), (player.speed, player.invincible, Host.Saved.sauces, Object.FindObjectOfType<GameManager>().currentSauces));
        Enemy enemy = Object.FindObjectOfType<Enemy>();
        Host.Touch(enemy, player);
        // An invincible player breaks the obstacle, hiding it, instead of dying; level 3's goal is
        // 2 broken obstacles.
        Assert.False(enemy.gameObject.activeSelf);
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
        Assert.Equal("1 / 2", Host.Text("BrokenObstaclesText"));
        Assert.True(Player.isAlive);
        Engine.Run(6.2f);
        // Within 6.4 s of the bonus, speed is back to 5 and protection is off.
        Assert.Equal((5f, false), (player.speed, player.invincible));
    }
}
