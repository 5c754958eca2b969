/*
 * Keeps one pool of inactive enemy instances for each of four prefabs, reached by index 0 to 3
 * through a list of lists, so pooledObjects needs at least four entries. Awake fills each pool
 * with pooledAmount copies. GetPooledObject(i) hands out the first inactive copy of kind i, or
 * instantiates another when all copies are active.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyPooler : MonoBehaviour
{
    public GameObject[] pooledObjects;
    private List<GameObject> enemies0;   
    private List<GameObject> enemies1;
    private List<GameObject> enemies2;
    private List<GameObject> enemies3;
    private List<List<GameObject>> list;
    

    public int pooledAmount = 2;

    void Awake()
    {
        enemies0 = new List<GameObject>();       
        enemies1 = new List<GameObject>();
        enemies2 = new List<GameObject>();  
        enemies3 = new List<GameObject>();  
        list = new List<List<GameObject>>();
        list.Add(enemies0);                 
        list.Add(enemies1);
        list.Add(enemies2);  
        list.Add(enemies3);  
        
        for (int i = 0; i < list.Count; i++)
        {
            CreateObjects(i);
        }
        
    }

    /// <summary>
    /// The returned object stays inactive until the caller activates it, so a second call made
    /// before that returns the same object.
    /// </summary>
    public GameObject GetPooledObject(int i)
    {
       
        foreach (GameObject obj in list[i])
        {
            if (!obj.activeInHierarchy)
            {
                return obj;
            }
        }
        return CreateObject(i);
    }

    /// <summary>
    /// Copies grown on demand skip the random scaling that CreateObjects applies to the first
    /// batch.
    /// </summary>
    GameObject CreateObject(int i)
    {
        GameObject go = Instantiate(pooledObjects[i]);
        go.SetActive(false);
        list[i].Add(go);
        return go;
    }

    void CreateObjects(int number)
    {
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject go = Instantiate(pooledObjects[number]);
            go.SetActive(false);
            // Every kind except 1 is scaled once at creation by a random factor from 1 to 1.4, so
            // pooled copies vary in size.
            if(number != 1)
            {
                go.transform.localScale *= Random.Range(1f, 1.4f);
            }
            list[number].Add(go);
        }
    }
}
