/*
 * While it exists, keeps the player invincible by reasserting the flag every frame, overriding
 * anything that clears it. When its countdown reaches zero, it disables invincibility and destroys
 * itself.
 */
using UnityEngine;

public class Shield : MonoBehaviour
{
    private Player player;

    public float timeToLive = Player.invinsiblePeriod;
    // Start is called before the first frame update
    void Start()
    {
        player = FindObjectOfType<Player>();
    }

    // Update is called once per frame
    void Update()
    {

        timeToLive -= Time.deltaTime;

        player.invincible = true;

        if (timeToLive <= 0f)
        {
            player.DisableInvincible();
            Destroy(gameObject);
        }


    }
}
