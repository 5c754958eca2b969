/*
 * Places clouds from a pool. Start puts three of them 5 units apart, beginning 4 units behind the
 * generation point; Update then adds one 3 units ahead of it each time the player has moved a
 * random 8 to 13 units since the last spawn. Each cloud gets a random height from 2 to 5.
 */
using UnityEngine;

public class CloudGenerator : MonoBehaviour
{
    ObjectPooler pool;
    Transform generationPoint;
    Player player;

    /// <summary>
    /// Starting at 1 with a distance of 10, the first cloud from Update needs the player past x =
    /// 11.
    /// </summary>
    float previousPlayerPosX = 1;
    float cloudDistance = 10;
    // Start is called before the first frame update
    void Start()
    {
        pool = GetComponent<ObjectPooler>();
        player = FindObjectOfType<Player>();
        generationPoint = GameObject.Find("GenerationPoint").transform;
        int offsetX = -4;
        for(int i = 0; i < 3; i++)
        {
            CreateCloud(generationPoint.position.x + offsetX);
            offsetX += 5;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!player) player = FindObjectOfType<Player>(); // a skin change replaces the player
        if (player.transform.position.x - previousPlayerPosX > cloudDistance)
        {
            CreateCloud(generationPoint.position.x + 3);
            previousPlayerPosX = player.transform.position.x;
           
            cloudDistance = Random.Range(8f, 13f);
        }
    }

    void CreateCloud(float xPos)
    {
        transform.position = new Vector3(xPos, Random.Range(2f, 5f), 0);
        GameObject clone = pool.GetPooledObject();
        clone.transform.position = transform.position;
        clone.transform.rotation = transform.rotation;
        // Only a clone still at unit scale is enlarged, so a reused cloud keeps the size it
        // already had instead of growing again; integer Random.Range gives 2, 3 or 4.
        if(clone.transform.localScale.x == 1)
        {
            clone.transform.localScale *= Random.Range(2, 5);
        }
        clone.SetActive(true);
    }

}
