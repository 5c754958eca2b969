/*
 * Spawns a pooled bonus 50 units past the generation point and 6.5 above the floor line, first
 * after one second and then every 20 to 30 seconds, without waiting for the game to start.
 */
using UnityEngine;

public class BonusGenerator : MonoBehaviour
{
    ObjectPooler pool;
    Transform generationPoint;
    float timeToWaitBonus = 1;

    void Start()
    {
        pool = GetComponent<ObjectPooler>();
        generationPoint = GameObject.Find("GenerationPoint").transform;
    }

    void Update()
    {
        timeToWaitBonus -= Time.deltaTime;
        if (timeToWaitBonus < 0)
        {
            CreateBonus(generationPoint.position.x + 50);
            timeToWaitBonus = Random.Range(20f, 30f);
        }
    }

    void CreateBonus(float xPos)
    {
        // The generator moves itself to the spawn spot so the clone can copy its position and
        // rotation.
        transform.position = new Vector3(xPos, GameManager.floorYPos + 6.5f, 0);
        GameObject clone = pool.GetPooledObject();
        clone.transform.position = transform.position;
        clone.transform.rotation = transform.rotation;
        clone.SetActive(true);
    }
}
