/*
 * Lays the floor as a row of pooled platform pieces. Awake picks the floor prefab for the saved
 * level. Start places initialNumberOfFloors pieces edge to edge from x = -15, and Update adds one
 * more piece at the end whenever the last spawn spot is behind the generation point. UpdateFloor
 * swaps the prefab used for later pieces, but the spacing stays at the width measured in Start.
 */
using UnityEngine;

public class PlatformGenerator : MonoBehaviour  //класс для генерации платформ
{
    public Transform floorElement;    //префаб платформы

    Transform generationPoint;
    ObjectPooler objectPool;
    GameManager gameManager;
    PlayerStats stats;
    LevelGenerator levelGenerator;

    float floorItemWidth; // ширина платформы
    float lastFloorItemPosition; // предыдущая платформа
    public int initialNumberOfFloors = 30; // кол-во платформ
    private void Awake()
    {
        objectPool = GetComponent<ObjectPooler>();
        stats = FileManager.GetPlayerStatsFromFile();
        levelGenerator = GameObject.Find("LevelGenerator").GetComponent<LevelGenerator>();
        // Levels 1 to 49 use floorList[level - 1]; level 50 and above reuse index 49.
        if (stats.currentLevel < 50)
        {
            objectPool.pooledObject = levelGenerator.floorList[stats.currentLevel - 1]; // задаем спавнящийся объект
        }
        else
        {
            objectPool.pooledObject = levelGenerator.floorList[49];
        }

        gameManager = FindObjectOfType<GameManager>();
    }

    void Start()
    {        
        // Pieces are spaced by the collider width of floorElement; a width of 2 puts 30 pieces at
        // x = -15 through 43.
        floorItemWidth = floorElement.GetComponent<BoxCollider2D>().size.x;
        generationPoint = GameObject.Find("GenerationPoint").transform;
        lastFloorItemPosition = -15;
        for (int i = 0; i < initialNumberOfFloors; i++)
        {
            CreatePlatform(lastFloorItemPosition);
            lastFloorItemPosition += floorItemWidth;
        }
    }
    void Update()
    {
        // спавн объекта
        if (transform.position.x < generationPoint.position.x)
        {
            CreatePlatform(lastFloorItemPosition);
           
            lastFloorItemPosition += floorItemWidth; 
        }
    }

    void CreatePlatform(float xPos)
    {        
        transform.position = new Vector3(xPos, GameManager.floorYPos, 0);
        GameObject clone = objectPool.GetPooledObject();
       
        clone.transform.position = transform.position;
        clone.transform.rotation = transform.rotation; 
        clone.SetActive(true);
       
    }

    public void UpdateFloor(Transform floor)
    {
        floorElement = floor;
        objectPool.pooledObject = floor.gameObject;
    }
}
