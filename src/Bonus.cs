/*
 * Collectible that boosts the player. On contact with an object tagged Player it plays two sounds,
 * hides itself, starts the player's speed run and invincibility, and counts one sauce both in the
 * run total and in the saved stats, so the pickup stays on disk even if the run fails. It also
 * hides itself once the player dies, the level is passed or it falls behind the destruction point.
 */
using UnityEngine;

public class Bonus : MonoBehaviour
{
    public Transform destructionPoint;

    AudioManager audioManager;
    Player player;
    GameManager gameManager;
    PlayerStats stats;
    // Use this for initialization
    void Start()
    {
        gameManager = FindObjectOfType<GameManager>();
        audioManager = FindObjectOfType<AudioManager>();

        destructionPoint = GameObject.Find("DestructionPoint").transform;
    }

    // Update is called once per frame
    void Update()
    {
        if (!Player.isAlive || transform.position.x < destructionPoint.position.x || GameManager.isLevelPassed)
        {
            gameObject.SetActive(false);
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            player = FindObjectOfType<Player>();
            audioManager.Play("bonus");
            audioManager.Play("bonusBG");

            gameObject.SetActive(false);
            player.SpeedRun();
            player.EnableInvincible();
            gameManager.currentSauces += 1;

            stats = FileManager.GetPlayerStatsFromFile();
            stats.sauces += 1;
            FileManager.SavePlayerStats(stats);
        }
    }
}
