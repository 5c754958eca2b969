/*
 * Sets this object's sprite once at start to a background taken from the LevelGenerator's list,
 * chosen by the saved current level.
 */
using UnityEngine;

public class BackgroundGenerator : MonoBehaviour
{
    PlayerStats stats;
    LevelGenerator levelGenerator;
    private void Start()
    {
        levelGenerator = GameObject.Find("LevelGenerator").GetComponent<LevelGenerator>();
        stats = FileManager.GetPlayerStatsFromFile();
        InitBackground();
    }

    private void Update()
    {
        
    }

    public void InitBackground()
    {
        // Level 1 maps to index 0 and level 49 to index 48; level 50 and above all reuse index 49.
        if(stats.currentLevel < 50)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = levelGenerator.backgroundList[stats.currentLevel - 1];
        }
        else
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = levelGenerator.backgroundList[49];
        }
    }
}
