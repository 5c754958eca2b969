using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class AdManager : MonoBehaviour
{
   
    public static AdManager instance = null;
    PlayerStats stats;
    GameManager gameManager;

    public static bool loaded;  // проверка загрузилась ли реклама
    void Awake()
    {          
        if (instance != null)             
            Destroy(gameObject);                
        else            
            instance = this;    
    }

    private void Start()
    {
        // инициализация фалов инро игре с нужными репаметрами 
        stats = FileManager.GetPlayerStatsFromFile();
        gameManager = FindObjectOfType<GameManager>();
        string id = "0000000";

        // инициализация Advertise 
        Advertisement.Initialize(id, true);

        //инициализация видоса для вознадрждения, чтобы проверить загрузилась ли реклама
        StartCoroutine(InitRewardedAds());
    }

    IEnumerator InitRewardedAds()
    {
        while(Advertisement.IsReady("rewardedVideo") == false)
        {
            yield return null;
        }
        Debug.Log("rewarded ready");
        loaded = true;
    }

    // метод выполняемый при нажатии на кнопку для показа рекламы 
    public void ShowRewarded()
    {
        // если рекламный видос готов к показу
        if (Advertisement.IsReady("rewardedVideo"))
        {
            Debug.Log("ad");
            // переменная для события при просмотре видоса и выполнения алгоритма для обработки условия соответствующего результата
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }


    // обработка результата показа рекламы
    void HandleShowResult(ShowResult result)
    {
        switch(result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                if (!gameManager.isX2) // если событие не x2 то дается 30 звезд
                {
                    stats = FileManager.GetPlayerStatsFromFile();
                    stats.stars += 30;
                    FileManager.SavePlayerStats(stats);
                    var shop = FindObjectsOfType<SkinItem>();
                    foreach (SkinItem sh in shop)
                    {
                        sh.SetItem();
                    }
                }
                else // x2 x4 ... даем звезд и открываем сцену с новым количеством звезд 
                {
                    gameManager.X2();
                    SceneManager.LoadScene("MainScene");
                }
                    
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
}
