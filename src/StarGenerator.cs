/*
 * After the game starts, spawns a pooled star 3 units past the generation point at a random height
 * from 0.5 to 4, first after 2.5 seconds and then every 0.5 to 2 seconds.
 */
using UnityEngine;

public class StarGenerator : MonoBehaviour
{
    ObjectPooler pool;
    Transform generationPoint;
    Player player;

    float timeToWaitStar = 2.5f;
    
    // Start is called before the first frame update
    void Start()
    {
        player = FindObjectOfType<Player>();
        pool = GetComponent<ObjectPooler>();
        generationPoint = GameObject.Find("GenerationPoint").transform;
    }

    // Update is called once per frame
    void Update()
    {
        if (GameManager.started)
        {
            timeToWaitStar -= Time.deltaTime;
            if (timeToWaitStar < 0)
            {
                CreateStar(generationPoint.position.x + 3);
                timeToWaitStar = Random.Range(0.5f, 2f);
            }
        }
    }

    void CreateStar(float xPos)
    {
        // The generator itself moves to the spawn spot, and the clone copies its position and
        // rotation.
        transform.position = new Vector3(xPos, Random.Range(0.5f, 4f), 0);
        GameObject clone = pool.GetPooledObject();
        clone.transform.position = transform.position;
        clone.transform.rotation = transform.rotation;       
        clone.SetActive(true);
    }
}
