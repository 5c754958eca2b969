/*
 * Shows the saved star or sauce total, re-reading the stats file every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinsText : MonoBehaviour
{
    PlayerStats stats;
    public bool isStars;

    void Update()
    {
        stats = FileManager.GetPlayerStatsFromFile();
        GetComponent<Text>().text = isStars ? stats.stars.ToString() : stats.sauces.ToString();
    }
}
