/*
 * Sets up and checks the level's win condition from saved player stats. Start shows the panel for
 * the saved condition (1 collect stars, 2 survive a time, 3 break obstacles) and, for the time
 * condition, writes the target time. CollectStars and CollectBrokenObstacles compare the player's
 * counters with a target that grows with the level, and PassageOfTime waits out the time target;
 * each then calls EndLevel on the game manager. While the time condition runs, Update fills the
 * time bar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelGenerator : MonoBehaviour
{
    public bool isLevelPassed = false;// проверка пройден ли уровень
    public List<GameObject> floorList; // список с полом
    public List<Sprite> backgroundList;    // список с бг

    PlayerStats stats;
    Player player;
    GameManager gameManager;
    
    Image timeToPassLevelImage;
    public static int scoreToWin = 9; // число для расчета выигрыша 
    public static float timeToWin = 20; // время для выигрыша 

    /// <summary>
    /// Seconds elapsed under the time condition; only InitTimeBar advances it.
    /// </summary>
    public float degreeOfPassLevel = 0;

    Text scoreToWinText;
    Text brokenObstaclesToWinText;
    Text timeToPassText;

    GameObject timePanel;
    GameObject scoreToWinPanel;
    GameObject brokenObstaclesToWinPanel;

    GameObject scorePanel;
    GameObject brokenObstaclesPanel;

    LocalizationParser parser;
    private void Start()
    {
        parser = FindObjectOfType<LocalizationParser>();

        stats = FileManager.GetPlayerStatsFromFile();
        player = FindObjectOfType<Player>();
        gameManager = FindObjectOfType<GameManager>();

        timeToPassLevelImage = GameObject.Find("TimeToPassLevel").GetComponent<Image>();

        timePanel = GameObject.Find("TimePanel");
        scorePanel = GameObject.Find("ScorePanel");
        brokenObstaclesPanel = GameObject.Find("BrokenObstaclesPanel");

        scorePanel.SetActive(false);
        brokenObstaclesPanel.SetActive(false);       
        timePanel.SetActive(false);
       
        
        // расчет условий выигрыша
        if (stats.passingLevelCondition == 1)// собрать х звезд
        {
            scorePanel.SetActive(true);      
        }
        else if (stats.passingLevelCondition == 2)// продержаться х секунд
        {

            timePanel.SetActive(true);
            timeToPassText = GameObject.Find("TimeToPassText").GetComponent<Text>();
            // The time target is timeToWin plus (level - 2) * 3 / 2 in integer division plus 5.
            // Level 4 gives 20 + 3 + 5 = 28 s, and level 1 gives 20 - 1 + 5 = 24 s. PassageOfTime
            // and InitTimeBar use the same formula.
            timeToPassText.text = parser.GetData("time") + (timeToWin + (Mathf.RoundToInt((stats.currentLevel - 2) * 3 / 2)) + 5).ToString() + parser.GetData("s");
        }
        else if (stats.passingLevelCondition == 3)// разбить х объектов
        {
            brokenObstaclesPanel.SetActive(true);
        }
    }
    void Update()
    {
        if(stats.passingLevelCondition == 2 && GameManager.started)
        {
            InitTimeBar();// идет таймер
        }
    }

    // методы расчета условий выигрыша
    public void CollectStars()
    {
        stats = FileManager.GetPlayerStatsFromFile();// не убирать 
        if (!player) player = FindObjectOfType<Player>(); // a skin change replaces the player
        // The target is 9 + level + level / 2 in integer division, so level 5 needs 9 + 5 + 2 = 16
        // stars. The check is equality, so EndLevel is called when the count reaches that value,
        // not again for counts above it.
        if (player.starCount == scoreToWin + stats.currentLevel + Mathf.Floor(stats.currentLevel/2))
        {
            gameManager.EndLevel();
        }
    }
    public IEnumerator PassageOfTime()
    {
        stats = FileManager.GetPlayerStatsFromFile();// не убирать
        // Waits the same time shown in the panel text, for example 28 s at level 4, measured in
        // scaled game time.
        yield return new WaitForSeconds(timeToWin + (Mathf.RoundToInt((stats.currentLevel - 2) * 3 / 2)) + 5);
        timePanel.SetActive(false);
        gameManager.EndLevel();
    }
    public void CollectBrokenObstacles()
    {
        stats = FileManager.GetPlayerStatsFromFile();// не убирать
        if (!player) player = FindObjectOfType<Player>(); // a skin change replaces the player
        // Needs level / 2 + 1 broken obstacles in integer division; level 5 needs 3, and again
        // equality makes it fire only at that exact count.
        if (player.brokenObstaclesCount == Mathf.RoundToInt(stats.currentLevel / 2) + 1)
        {
            gameManager.EndLevel();
        }
    }

    // расчет прогресса - текущее время / общее время
    public void InitTimeBar()
    {
        stats = FileManager.GetPlayerStatsFromFile();
        // fillAmount rises from 0 toward 1 as elapsed time accumulates; 14 s into a 28 s target
        // shows a half-filled bar. The stats file is read again on every frame this runs, and the
        // value is set before this frame's delta is added.
        timeToPassLevelImage.fillAmount = degreeOfPassLevel/(timeToWin + (Mathf.RoundToInt((stats.currentLevel - 2) * 3 / 2)) + 5);
        degreeOfPassLevel += Time.deltaTime;       
    }
   

}
