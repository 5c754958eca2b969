/*
 * Once the game has started, spawns one of four enemy kinds from an EnemyPooler 3 units past the
 * generation point, first after two seconds and then every 2 to 5 seconds. It also offers a static
 * helper that returns the main camera's visible world rectangle.
 */
using System;
using UnityEngine;

public class EnemyGenerator : MonoBehaviour
{
    EnemyPooler pool;
    Transform generationPoint;
    Player player;
    
    float timeToWaitEnemy = 2;
    // Start is called before the first frame update
    void Start()
    {
        player = FindObjectOfType<Player>();
        pool = GetComponent<EnemyPooler>();
        generationPoint = GameObject.Find("GenerationPoint").transform;
    }
 
    // Update is called once per frame
    void Update()
    {
        if (GameManager.started)
        {
            timeToWaitEnemy -= Time.deltaTime;
            if (timeToWaitEnemy < 0)
            {
                CreateEnemy(generationPoint.position.x + 3);
                timeToWaitEnemy = UnityEngine.Random.Range(2f, 5f);
            }
        }
    }

    void CreateEnemy(float xPos)
    {
        // Integer Random.Range excludes its upper bound, so i is 0 to 3, one value for each
        // EnemyPooler list.
        int i = UnityEngine.Random.Range(0, 4);
        transform.position = new Vector3(xPos, GameManager.floorYPos, 0);
        GameObject clone = pool.GetPooledObject(i);
        clone.transform.position = transform.position;
        // Kind 1 sits 7.85 above the floor line; every other kind sits 4 above it.
        if (i == 1)
        {
            clone.transform.position = new Vector3(clone.transform.position.x, clone.transform.position.y + 7.85f, clone.transform.position.z);
        }
        else
        {
            clone.transform.position = new Vector3(clone.transform.position.x, clone.transform.position.y + 4, clone.transform.position.z);
        }

        clone.SetActive(true);
    }

    public static Bounds OrthographicBounds() {
       Transform mCamera = Camera.main.transform;
         // Width is height times aspect; for example, orthographic size 5 on a 1920x1080 screen
         // gives a box about 17.78 by 10, centred on the camera, with zero depth.
         float screenAspect = (float)Screen.width / Screen.height;
         float cameraHeight = Camera.main.orthographicSize * 2;
         Bounds bounds = new Bounds(
         new Vector3(mCamera.position.x, mCamera.position.y, 0), new Vector3(cameraHeight * screenAspect, cameraHeight, 0));
         return bounds;}
}
