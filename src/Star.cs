/*
 * Collectible star. When touched by the Player it updates the level counter, plays a sound and
 * adds to GameManager.currentStars. It then saves one more star to the stats, plays a hide
 * animation and deactivates. It also deactivates when left behind the DestructionPoint, when the
 * player is dead, or once the level is passed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Star : MonoBehaviour
{
    public Transform destructionPoint;
    private AudioManager audioManager;
    private GameManager gameManager;

    private PlayerStats stats;


    public RuntimeAnimatorController starAnimator;


    // Start is called before the first frame update
    void Start()
    {
        gameManager = FindObjectOfType<GameManager>();

        destructionPoint = GameObject.Find("DestructionPoint").transform;

        audioManager = FindObjectOfType<AudioManager>();
    }

    // Update is called once per frame
    void Update()
    {
         if (transform.position.x < destructionPoint.position.x || !Player.isAlive || GameManager.isLevelPassed)
         {
            gameObject.SetActive(false);

        }
    }


    private void OnTriggerEnter2D(Collider2D col)
    {

        if (col.gameObject.tag == "Player")
        {
            col.gameObject.GetComponent<Player>().AddStar();
            audioManager.Play("star");
            StartCoroutine(Hide());

            gameManager.currentStars++;
            // Reloaded right before the increment so the write starts from the latest saved stats.
            stats = FileManager.GetPlayerStatsFromFile();
            stats.stars++;
            FileManager.SavePlayerStats(stats);

        }

    }


    IEnumerator Hide()
    {
        // Integer Random.Range excludes its upper bound, so the trigger is hide1 or hide2.
        GetComponent<Animator>().SetTrigger("hide" + Random.Range(1, 3).ToString());
        yield return new WaitForSeconds(1f);

        GetComponent<Animator>().SetTrigger("return");
        
        gameObject.SetActive(false);
    }

}
