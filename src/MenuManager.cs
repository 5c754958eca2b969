/*
 * Drives the main menu and the start of a level. Start looks up UI objects by name, sets the sound
 * toggle buttons from the saved stats and shows the goal panel for the current condition. Play
 * leads to StartLevel and then ShowTutorialPanel. On first launch that shows the tutorial with
 * time frozen; otherwise it resumes time and sets Player.controlsEnabled and GameManager.started.
 * The class owns the background music source that AudioManager mutes and resumes.
 */
using UnityEngine;
using UnityStandardAssets._2D;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.Collections;

public class MenuManager : MonoBehaviour
{

    GameObject soundOffBtn;
    GameObject soundOffBtn1;
    GameObject soundOnBtn;
    GameObject mainMenuPanel;
    GameObject timePanel;
    GameObject scorePanel;
    GameObject brokenObstaclesPanel;
    GameObject menuPanel;
    GameObject menuBtn;
    GameObject retryPanel;
    GameObject passLevelPanel;
    GameObject winGamePanel;
    GameObject tutorialPanel;
    GameObject skinsPanel;
    GameObject boardPanel;

    Text scoreText;
    Text timeText;
    Text brokenObstaclesText;

    PlayerStats stats;

    AudioManager audioManager;
    GameObject backgroundAudio;
    GoogleMobileAdsDemoScript adsScript;

    [SerializeField]
    GameObject Tutorial1;
    [SerializeField]
    GameObject Tutorial2;
    [SerializeField]
    GameObject NextTutorialButton;
    [SerializeField]
    GameObject PlayerImageUI;
    [SerializeField]
    Transform PlayerImageUITransform;

    GameObject playerUI;
    [SerializeField]
    GameObject adModalPanel;

    LevelGenerator levelGenerator;
    Player player;

    Text currentLevelText;
    /// <summary>
    /// Background music source; AudioManager.Mute and Resume set its volume.
    /// </summary>
    public AudioSource audioSource;
    LocalizationParser parser;
    bool flag;

    // Use this for initialization
    void Start()
    {
        parser = FindObjectOfType<LocalizationParser>();
        audioManager = FindObjectOfType<AudioManager>();


        tutorialPanel = GameObject.Find("TutorialPanel");
        // These lookups must run before the objects are deactivated below, because GameObject.Find
        // skips inactive objects.
        backgroundAudio = GameObject.Find("BackgroundAudio");
        audioSource = GameObject.Find("BackgroundAudio").GetComponent<AudioSource>();
        adsScript = FindObjectOfType<GoogleMobileAdsDemoScript>();
        levelGenerator = GameObject.Find("LevelGenerator").GetComponent<LevelGenerator>();

        soundOffBtn = GameObject.Find("SoundOffButton");
        soundOffBtn1 = GameObject.Find("SoundOffButton1");
        soundOnBtn = GameObject.Find("SoundOnButton");
        mainMenuPanel = GameObject.Find("MainMenuPanel");
        menuPanel = GameObject.Find("MenuPanel");
        skinsPanel = GameObject.Find("SkinsPanel");
        boardPanel = GameObject.Find("BordPanel");
        scorePanel = GameObject.Find("ScoreToWinPanel");
        timePanel = GameObject.Find("TimeToWinPanel");
        brokenObstaclesPanel = GameObject.Find("ObstaclesToWinPanel");
        menuBtn = GameObject.Find("MenuButton");
        currentLevelText = GameObject.Find("CurrentLevelText").GetComponent<Text>();
        scoreText = GameObject.Find("ScoreToWinText").GetComponent<Text>();
        timeText = GameObject.Find("TimeToWinText").GetComponent<Text>();
        brokenObstaclesText = GameObject.Find("ObstaclesToWinText").GetComponent<Text>();

        stats = FileManager.GetPlayerStatsFromFile();

        // The sound-off buttons show while sound is on, and the sound-on button shows while it is
        // off.
        soundOffBtn.SetActive(stats.soundOn);
        soundOffBtn1.SetActive(stats.soundOn);
        soundOnBtn.SetActive(!stats.soundOn);
        // Music stays off until StartLevel enables it.
        backgroundAudio.SetActive(false);

        scorePanel.SetActive(false);
        timePanel.SetActive(false);
        brokenObstaclesPanel.SetActive(false);
        tutorialPanel.SetActive(false);

        skinsPanel.SetActive(false);

        currentLevelText.text = stats.currentLevel.ToString();

        if (stats.passingLevelCondition == 2)
        {
            timePanel.SetActive(true);
            // Same formulas as GameManager's next-level text; at level 5 this shows timeToWin + 9,
            // followed by the localized suffix.
            timeText.gameObject.GetComponent<Text>().text = (LevelGenerator.timeToWin + Mathf.RoundToInt((stats.currentLevel - 2) * 3 / 2) + 5).ToString() + parser.GetData("s");
        }
        else if (stats.passingLevelCondition == 1)
        {
            scorePanel.SetActive(true);
            // At level 7: scoreToWin + 7 + 3.
            scoreText.gameObject.GetComponent<Text>().text = (LevelGenerator.scoreToWin + stats.currentLevel + Mathf.Floor(stats.currentLevel / 2)).ToString();
        }
        else if (stats.passingLevelCondition == 3)
        {
            brokenObstaclesPanel.SetActive(true);
            // At level 7: 7/2 = 3, so 4 obstacles.
            brokenObstaclesText.gameObject.GetComponent<Text>().text = (Mathf.RoundToInt(stats.currentLevel / 2) + 1).ToString();
        }

        // The skins button animator runs only while isFirstTime is set, and ShowTutorialPanel
        // clears that flag.
        GameObject.Find("OnSkinsPanelButton").GetComponent<Animator>().enabled = stats.isFirstTime;
    }

    public void Play()
    {
        stats = FileManager.GetPlayerStatsFromFile();

        mainMenuPanel.SetActive(false);

        // Cleared and saved so that a later scene load does not start play automatically.
        stats.isSceneLoading = false;
        FileManager.SavePlayerStats(stats);

        StartLevel();
    }

    public void StartLevel()
    {
        audioManager.Play("button");
        // Bonus objects hide themselves while isAlive is false.
        Player.isAlive = true;

        mainMenuPanel.SetActive(false);

        ShowTutorialPanel();

        menuBtn.SetActive(true);

        player = FindObjectOfType<Player>();
        player.HideBonusImage();

        FileManager.SavePlayerStats(stats);

        if (stats.passingLevelCondition == 2)
        {
            // The time-goal coroutine runs on this MenuManager, and the pass counter restarts at
            // zero.
            StartCoroutine(levelGenerator.PassageOfTime());
            levelGenerator.degreeOfPassLevel = 0;

        }

        audioManager.Play("start_round");
        backgroundAudio.SetActive(true);
        if (stats.soundOn)
        {
            // Clamped to 1, then scaled to 0.15, the same level that AudioManager.Resume sets.
            audioSource.volume = 100;
            audioSource.volume *= 0.15f; 
        }
        else
        {
            audioSource.volume = 0;
        }

        Camera.main.GetComponent<Camera2DFollow>().target = FindObjectOfType<Player>().transform;
    }

    public void Quit()
    {
        audioManager.Play("button");
        Application.Quit();
    }

    public void UnityAdBuyStars()
    {
        // The ad time is stamped when the ad is requested, not when it ends, and it starts
        // OnWatchAd's one-hour wait.
        FindObjectOfType<GameManager>().isX2 = false;
        adModalPanel.SetActive(false);
        AdManager.instance.ShowRewarded();
        stats = FileManager.GetPlayerStatsFromFile();
        stats.lastWatchAdDate = DateTime.Now;
        FileManager.SavePlayerStats(stats);
    }

    public void ShowTutorialPanel()
    {
        Time.timeScale = 0;
        // On first launch, time stays frozen until OnSkipTutorialPanel. isFirstTime is saved as
        // false at once, so the tutorial shows only once.
        if (stats.isFirstTime)
        {
            tutorialPanel.SetActive(true);
            Tutorial1.SetActive(true);

            // Copies the template image. Setting transform.parent keeps the world scale, so
            // localScale is reset to one.
            GameObject go = Instantiate(PlayerImageUI, new Vector3(PlayerImageUI.transform.position.x, PlayerImageUI.transform.position.y, PlayerImageUI.transform.position.z), PlayerImageUI.transform.rotation);
            playerUI = go;
            go.transform.parent = PlayerImageUITransform;
            go.transform.localScale = Vector3.one;
            go.SetActive(true);
            go.GetComponent<Animator>().SetTrigger("tutorial1");

            stats.isFirstTime = false;
            FileManager.SavePlayerStats(stats);
        }
        else
        {
            Time.timeScale = 1;
            Player.controlsEnabled = true;
            GameManager.started = true;
        }
    }

    public void NextTutorial()
    {
        // Uses real time because timeScale is 0 here, and scaled WaitForSeconds would never
        // finish.
        StartCoroutine(WaitAndHideTutorial1());
        NextTutorialButton.SetActive(false);
        Tutorial2.SetActive(true);
        tutorialPanel.GetComponent<Animator>().SetTrigger("tutorial2");

        Destroy(playerUI);
        
        GameObject go = Instantiate(PlayerImageUI, new Vector3(PlayerImageUI.transform.position.x, PlayerImageUI.transform.position.y, PlayerImageUI.transform.position.z), PlayerImageUI.transform.rotation);
        go.transform.parent = PlayerImageUITransform;
        go.transform.localScale = Vector3.one;
        go.SetActive(true);
        go.GetComponent<Animator>().SetTrigger("tutorial2");
    }

    IEnumerator WaitAndHideTutorial1()
    {
        yield return new WaitForSecondsRealtime(0.9f);
        Tutorial1.SetActive(false);
    }

    /// <summary>
    /// Resumes play exactly as ShowTutorialPanel does when the tutorial is skipped.
    /// </summary>
    public void OnSkipTutorialPanel()
    {
        audioManager.Play("button");
        tutorialPanel.SetActive(false);
        Time.timeScale = 1;
        Player.controlsEnabled = true;
        GameManager.started = true;
    }
    
    public void DisableBackgroundAudio()
    {
        backgroundAudio.SetActive(false);
    }

    public void EnableBackgroundAudio()
    {
        backgroundAudio.SetActive(true);
    }
    
    public void OnSettingsRate()
    {
        string url = "https://play.google.com/store/apps/details?id=com.example.game";
        audioManager.Play("button");
        Application.OpenURL(url);
    }

    public void OnMainMenuPanel(string close)
    {
        audioManager.Play("button");
        // Each of the four recognized values reloads MainScene; any other value only plays the
        // click.
        if (close == "menu")
        {
            SceneManager.LoadScene("MainScene");
        }
        else if (close == "retry")
        {
            SceneManager.LoadScene("MainScene");
        }
        else if (close == "next_level")
        {

            SceneManager.LoadScene("MainScene");
        }
        else if (close == "win")
        {
            SceneManager.LoadScene("MainScene");
        }
    }

    public void OnSkinsPanel()
    {
        // Each skin item refreshes before the panel appears, and OnBack reverses the panel swap.
        foreach (SkinItem item in FindObjectsOfType<SkinItem>())
        {
            item.SetItem();
        }
        skinsPanel.SetActive(true);
        boardPanel.SetActive(false);

    }

    public void OnBack()
    {
        skinsPanel.SetActive(false);
        boardPanel.SetActive(true);
    }

    public void OnBackAdModal()
    {
        adModalPanel.SetActive(false);
    }

    public void SoundTrigger(bool enable)
    {
        stats = FileManager.GetPlayerStatsFromFile();
        stats.soundOn = enable;
        soundOffBtn.SetActive(enable);
        soundOffBtn1.SetActive(enable);
        soundOnBtn.SetActive(!enable);
        if (!stats.soundOn)
        {
            soundOffBtn1.SetActive(false);
        }
        if (!enable)
        {
            audioManager.Mute();
        }
        else
        {
            audioManager.Resume();
        }

        // The click is requested before the new setting is saved, so AudioManager.Play still sees
        // the old soundOn value.
        audioManager.Play("button");
        FileManager.SavePlayerStats(stats);
    }

    public void OnWatchAd()
    {
        audioManager.Play("button");
        DateTime start = stats.lastWatchAdDate;
        // Allows one rewarded ad per hour: an ad watched 40 minutes ago opens the modal, while one
        // watched 61 minutes ago starts another.
        if (start.AddHours(1) < DateTime.Now)
        {
            UnityAdBuyStars();
        }
        else
        {
            adModalPanel.SetActive(true);
        }
    }
}
