/*
 * Obstacle that kills the player on contact unless the player is invincible. An invincible player
 * breaks it instead: the player's broken-obstacle count rises, an explosion spawns at its
 * position, and it deactivates. It also deactivates once it scrolls left of the DestructionPoint
 * object, when no Player exists, or once the level is passed.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    private Transform destructionPoint;
    private GameManager gameManager;
    private Animator anim;

    private int deathHash = Animator.StringToHash("death");
    private AudioManager audioManager;
    public GameObject explosion;
    
    private Player player;
    private PlayerStats stats;


    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        stats = FileManager.GetPlayerStatsFromFile();

        destructionPoint = GameObject.Find("DestructionPoint").transform;
        gameManager = FindObjectOfType<GameManager>();
        audioManager = FindObjectOfType<AudioManager>();
        player = FindObjectOfType<Player>();
    }

    // Update is called once per frame
    void Update()
    {
        // Looked up again every frame, so a destroyed Player shows up here as null and hides the
        // enemy.
        player = FindObjectOfType<Player>();

        if (transform.position.x < destructionPoint.position.x || player == null || GameManager.isLevelPassed)
        {
            gameObject.SetActive(false);
        }

    }




    private void OnCollisionEnter2D(Collision2D col)
    {

        // The static isAlive check stops a second death from being triggered while the death
        // sequence runs.
        if (col.gameObject.tag == "Player" && Player.isAlive)
        {
            Player player = col.gameObject.GetComponent<Player>();

            if (!player.invincible)
            {
                audioManager.Play("death");
                 player.Die();
            }
            else
            {
                player.AddBrokenObstacles();

                Instantiate(explosion, new Vector3(transform.position.x, transform.position.y, transform.position.z), transform.rotation);
                gameObject.SetActive(false);
            }

        }
        
    }

    

}
