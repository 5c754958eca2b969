/*
 * Runs a level from start to end. Awake spawns the chosen skin's player prefab and derives the
 * level goal from the level number. Start finds the in-game menu UI and freezes time until
 * MenuManager starts play. While started is set, Update raises the player's speed on a timer.
 * KillPlayer and EndLevel stop audio and controls, then coroutines show the shared menu panel
 * through ShowMenu with a condition string; EndLevel also advances and saves the level. Most
 * methods re-read the stats file before changing and saving it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {
    public static float floorYPos = -3.45f;

    public int currentStars;
    public int currentSauces;

    public bool afterDeathReward;

    /// <summary>
    /// Static, so it keeps its value across scene reloads; Start resets it, EndLevel sets it and
    /// Bonus reads it.
    /// </summary>
    public static bool isLevelPassed;

    List<string> colors;

    float tempTime;
    float tempPlayerSpeed;
    /// <summary>
    /// Set by MenuManager when play begins and cleared on death or level end; it gates the speed-up
    /// timer.
    /// </summary>
    public static bool started;
    /// <summary>
    /// Set by WatchX2 and cleared by MenuManager.UnityAdBuyStars, marking which rewarded ad was
    /// requested.
    /// </summary>
    public bool isX2;

    [SerializeField]
    Transform spawnPoint;
    [SerializeField]
    Text currentStarsText;
    [SerializeField]
    Text currentSaucesText;
    [SerializeField]
    GameObject currentCoinsPanel;

    Player player;
    int adsCounter;

    public GameObject[] players;

    Animator winLevelTextAnim;
    Animator menuPanelAnim;
    Animator menuBtnAnim;

    AudioManager audioManager;
    
    AdManager adManager;
    LevelGenerator levelGenerator;
    PlayerStats stats;

    public GameObject bonusEffect;

    float timeToBonus = 1000f;
    public float speedUpDelay = 15f;
    public float forceWhenContinuePlaying = 500f;

    GameObject menuPanel;
    GameObject resumeBtn;
    GameObject retryBtn;
    GameObject playBtn;
    Text nextLevelConditionsText;
    GameObject nextLevelConditionsPanel;
    Text menuText;
    Button menuBtn;
    GameObject winLevelText;
    GoogleMobileAdsDemoScript adsScript;

    MenuManager menuManager;
    LocalizationParser parser;

    // Use this for initialization
    void Awake () {
        // When no stats file exists, this returns defaults and the save below creates the file.
        stats = FileManager.GetPlayerStatsFromFile();
        FileManager.SavePlayerStats(stats);
        SetPlayer();
        
        // The goal cycles with the level. Level 1 gives (1+2)%3 = 0, so goal 1 (score); level 2
        // gives 1, so goal 2 (time); level 3 gives 2, so goal 3 (obstacles); level 4 starts over.
        if ((stats.currentLevel + 2) % 3 == 0)
        {
            stats.passingLevelCondition = 1;
        }
        else if ((stats.currentLevel + 2) % 3 == 1)
        {
            stats.passingLevelCondition = 2;
        }
        else if ((stats.currentLevel + 2) % 3 == 2)
        {
            stats.passingLevelCondition = 3;
        }
        FileManager.SavePlayerStats(stats);
    }

    private void Start()
    {
        parser = FindObjectOfType<LocalizationParser>();
        isX2 = false;
        winLevelTextAnim = GameObject.Find("WinLevelText").GetComponent<Animator>();
        menuPanelAnim = GameObject.Find("MenuPanel").GetComponent<Animator>();
        menuBtnAnim = GameObject.Find("MenuButton").GetComponent<Animator>();
        adsScript = FindObjectOfType<GoogleMobileAdsDemoScript>();
        tempTime = speedUpDelay;
        menuManager = FindObjectOfType<MenuManager>();
        menuPanel = GameObject.Find("MenuPanel");
        nextLevelConditionsPanel = GameObject.Find("NextLevelConditionsPanel");
        nextLevelConditionsText = GameObject.Find("NextLevelConditionsText").GetComponent<Text>();
        resumeBtn = GameObject.Find("ResumeButton");
        retryBtn = GameObject.Find("RetryButton");
        playBtn = GameObject.Find("NextLevelButton");
        menuText = GameObject.Find("MenuText").GetComponent<Text>();
        winLevelText = GameObject.Find("WinLevelText");

        menuPanel.SetActive(false);
        winLevelText.SetActive(false);
        nextLevelConditionsPanel.SetActive(false);

        menuBtn = GameObject.Find("MenuButton").GetComponent<Button>();
        audioManager = FindObjectOfType<AudioManager>();
        adManager = FindObjectOfType<AdManager>();

        Debug.Log(FileManager.GetFolderPath());

        menuBtn.interactable = true;

        isLevelPassed = false;

        // Time stays frozen until MenuManager starts play.
        Time.timeScale = 0;

        // Set by LoadSceneAndPlay before a reload. The flag is cleared and saved first, then play
        // starts at once without the main menu.
        if (stats.isSceneLoading)
        {
            stats.isSceneLoading = false;
            FileManager.SavePlayerStats(stats);
            menuManager.Play();
        }
    }

    public void SetPlayer()
    {
        if (FindObjectOfType<Player>())
        {
            Destroy(GameObject.FindGameObjectWithTag("Player"));
        }
        stats = FileManager.GetPlayerStatsFromFile();
        // Loads a prefab named after the skin, for example skin 3 loads "Player3" from a Resources
        // folder. Reading asset right away makes the load finish synchronously.
        ResourceRequest rq = Resources.LoadAsync<GameObject>("Player" + stats.currentSkin.ToString());
        player = Instantiate(rq.asset as GameObject, spawnPoint).GetComponent<Player>();
    }
	
	// Update is called once per frame
	void Update () {
		if(started)
        {
            // When the countdown drops below zero, SpeedUp runs. Once speed reaches 18 the timer
            // is no longer refilled, so SpeedUp is then called every frame with no effect.
            if (tempTime < 0)
            {
                SpeedUp();
            }
            else
            {
                tempTime -= Time.deltaTime;
            }
        }

    }


    /// <summary>
    /// Does not load the scene itself; it starts the hide animation and saves isSceneLoading so
    /// that the next Start skips the main menu.
    /// </summary>
    public void LoadSceneAndPlay()
    {
        stats = FileManager.GetPlayerStatsFromFile();
        isLevelPassed = false;

        menuPanelAnim.SetTrigger("hideMenuPanel");
        audioManager.Play("button");

        stats.isSceneLoading = true;
        FileManager.SavePlayerStats(stats);
    }


    public void LoadAd()
    {
        stats = FileManager.GetPlayerStatsFromFile();
        // EndLevel has already saved the next level number. Finishing level 7 saves 8, and 8 % 4
        // is 0, so an interstitial shows before another is requested.
        if (stats.currentLevel % 4 == 0)
        {
            adsScript.ShowInterstitial();
            stats.deathCount = 0;
            FileManager.SavePlayerStats(stats);
            adsScript.RequestInterstitial();
        }
    }

    public void WatchX2()
    {
        isX2 = true;
        AdManager.instance.ShowRewarded();
    }

    /// <summary>
    /// Adds this run's counts to the saved totals again. Sauces were already saved one by one in
    /// Bonus, so the run's sauces end up counted twice.
    /// </summary>
    public void X2()
    {
        stats = FileManager.GetPlayerStatsFromFile();

        stats.stars += currentStars;
        stats.sauces += currentSauces;

        FileManager.SavePlayerStats(stats);
    }

    public void WaitAndPlay()
    {
        // Time.timeScale is global and survives the scene load, so it is restored before
        // reloading.
        Time.timeScale = 1;
        player.gameObject.SetActive(false);
        SceneManager.LoadScene("MainScene");
    }

    public void ShowMenu(string condition)
    {
        // The condition is death, pause, win or win_game. Any other string only pauses play and
        // shows the panel with all buttons hidden.
        Player.controlsEnabled = false;
        audioManager.Pause();
        audioManager.Play("button");
        InitMenuButtons();
        Time.timeScale = 0;
        menuPanel.SetActive(true);

        currentStarsText.text = currentStars.ToString();
        currentSaucesText.text = currentSauces.ToString();
        menuBtnAnim.SetTrigger("hide_button");
        if (condition == "death")
        {
            retryBtn.SetActive(true);
            menuText.text = parser.GetData("levelFail");
            menuText.fontSize = 100;

            if (adsCounter > 0)
            {
            }

            // A death after EndLevel, while the player keeps running past the win, shows the win
            // menu by re-entering ShowMenu, which hides the retry button. The rest of the death
            // branch still runs afterwards.
            if (isLevelPassed)
            {
                retryBtn.SetActive(false);
                ShowMenu("win");
                winLevelText.SetActive(false);
                player.gameObject.SetActive(false);
            }

            afterDeathReward = true;
            if(currentStars > 0 && currentSauces > 0)
            {
                currentCoinsPanel.SetActive(true);
            }
        }
        else if (condition == "pause")
        {
            resumeBtn.SetActive(true);
            menuText.text = "Menu";
            menuText.fontSize = 120;
            currentCoinsPanel.SetActive(false);
        }
        else if (condition == "win")
        {
            // LoadAd reloads stats from disk, so the goal text below uses the level and condition
            // that EndLevel just saved.
            LoadAd();
            playBtn.SetActive(true);
            menuText.text = "Level is passed!!!";
            menuText.fontSize = 100;
            nextLevelConditionsPanel.SetActive(true);

            if(stats.passingLevelCondition == 1)
            {
                // currentLevel is an int, so the division truncates: at level 5 the target is
                // scoreToWin + 5 + 2.
                nextLevelConditionsText.text = parser.GetData("starsNext") + (LevelGenerator.scoreToWin + stats.currentLevel + Mathf.Floor(stats.currentLevel / 2)) + parser.GetData("starsNext1");
            }
            else if(stats.passingLevelCondition == 2)
            {
                // Integer math again: level 5 gives 3*3/2 = 4, so timeToWin + 9; level 1 gives
                // -3/2 = -1, so timeToWin + 4.
                nextLevelConditionsText.text = parser.GetData("timeNext") + (LevelGenerator.timeToWin + Mathf.RoundToInt((stats.currentLevel - 2) * 3 / 2) + 5) + parser.GetData("timeNext1");
            }
            else if (stats.passingLevelCondition == 3)
            {
                // Level 5 gives 5/2 = 2, so 3 obstacles.
                nextLevelConditionsText.text = parser.GetData("obstaclesNext") + (Mathf.RoundToInt(stats.currentLevel / 2) + 1) + parser.GetData("obstaclesNext1");
            }
            currentCoinsPanel.SetActive(false);
        }
        else if (condition == "win_game")
        {
            playBtn.SetActive(true);
            menuText.text = parser.GetData("gamePass");
            menuText.fontSize = 100;
            currentCoinsPanel.SetActive(false);
        }
    }

    void InitMenuButtons()
    {
        retryBtn.SetActive(false);
        resumeBtn.SetActive(false);
        playBtn.SetActive(false);
    }

    public void Resume()
    {
        menuPanel.SetActive(false);
        menuBtnAnim.SetTrigger("show_button");
        audioManager.UnPause();
        audioManager.Play("button");
        Time.timeScale = 1;
        InitMenuButtons();
        Player.controlsEnabled = true;
    }

    public void KillPlayer()
    {
        Analytic.SendEvent(Analytic.EVENT_LEVEL_FAILED, Analytic.EVENT_PARAM_LEVEL, stats.currentLevel);

        menuManager.DisableBackgroundAudio();
        audioManager.Stop();
        audioManager.Play("death");

        menuBtn.interactable = false;
        started = false;
        player.speed = 0;

        // Started by name, so the string must match the coroutine. Its WaitForSeconds uses scaled
        // time, which still runs because time is frozen only later, in ShowMenu.
        StartCoroutine("PauseAfterDeath");
    }

    IEnumerator PauseAfterDeath()
    {
        yield return new WaitForSeconds(1.5f);
        InitMenuButtons();
        ShowMenu("death");
        Time.timeScale = 0;
    }

    void SpeedUp()
    {
        // Speed rises by one every speedUpDelay seconds until it reaches 18.
        if(player.speed < 18)
        {
            player.speed += 1;
            tempTime = speedUpDelay;
        }
    }

    public void EndLevel()
    {
        isLevelPassed = true;
        Player.controlsEnabled = false;

        menuManager.DisableBackgroundAudio();
        audioManager.Stop();
        audioManager.Play("win_round");
        player.HideBonusImage();

        menuBtn.interactable = false;

        winLevelText.SetActive(true);
        // The player runs on slightly faster while the win text shows for two seconds.
        player.speed += 1.5f;

        stats = FileManager.GetPlayerStatsFromFile();

        stats.isSceneLoading = false;
        Debug.Log("endLevel");

        // Advances the goal 1, 2, 3 and back to 1, matching what Awake derives for the next level
        // number.
        stats.passingLevelCondition += 1;
        Analytic.SendEvent(Analytic.EVENT_LEVEL_PASSED, Analytic.EVENT_PARAM_LEVEL, stats.currentLevel);
        if (stats.passingLevelCondition > 3)
        {
            stats.passingLevelCondition = 1;
        }


        // Finishing level 99 wraps progress to level 1 with the score goal and shows the
        // game-complete menu.
        if (stats.currentLevel == 99)
        {
            stats.currentLevel = 1;
            stats.passingLevelCondition = 1;
            FileManager.SavePlayerStats(stats);
            StartCoroutine("PauseAfterWinGame");
        }
        else
        {
            stats.currentLevel += 1;
            FileManager.SavePlayerStats(stats);
            StartCoroutine("PauseAfterPassLevel");
        }
    }
    IEnumerator PauseAfterPassLevel()
    {
        yield return new WaitForSeconds(2);
        Time.timeScale = 0;
        started = false;
        winLevelTextAnim.gameObject.SetActive(false);

        ShowMenu("win");
    }

    IEnumerator PauseAfterWinGame()
    {
        yield return new WaitForSeconds(2);
        started = false;
        winLevelTextAnim.gameObject.SetActive(false);

        ShowMenu("win_game");
        Time.timeScale = 0;
    }


}
