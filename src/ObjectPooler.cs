/*
 * Keeps a list of inactive copies of one prefab, prefilled in Awake with pooledAmount copies.
 * GetPooledObject returns the first inactive copy or instantiates a new one. If the prefab field
 * is empty, growing the pool returns null instead.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPooler : MonoBehaviour
{
    public GameObject pooledObject;
    public int pooledAmount;
    
    List<GameObject> pooledObjects;

    void Awake()
    {        
        pooledObjects = new List<GameObject>();

        for (int i = 0; i < pooledAmount; i++)
        {
            CreateObject();
        }
    }

    void Start()
    {
        
    }
    public GameObject GetPooledObject()
    {
        // Changing pooledObject later leaves the copies of the old prefab in the list, and they
        // are still handed out first while they are inactive.
        foreach(GameObject obj in pooledObjects)
        {
            if (!obj.activeInHierarchy)
                return obj;
        }
        return CreateObject();
    }

    GameObject CreateObject()
    {
        if (pooledObject != null)
        {
            var go = Instantiate(pooledObject);
            go.SetActive(false);
            pooledObjects.Add(go);
            return go;
        }
        else
        {
            return null;
        }
    }

    GameObject CreateStarObject()
    {
        var go = Instantiate(pooledObject);
        go.SetActive(false);
        pooledObjects.Add(go);
        return go;
    }
}
