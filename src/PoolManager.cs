using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps disabled copies of prefabs ready to be used, a list for each prefab.
/// The GameManager creates it in the game scene when there isn't one.
/// </summary>
public class PoolManager : MonoBehaviour
{
    public static PoolManager singleton { get; private set; }

    private Dictionary<PoolObject, List<PoolObject>> poolDictionary = new Dictionary<PoolObject, List<PoolObject>>();

    private void Awake()
    {
        if (singleton == null)
        {
            singleton = this;
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }

    public void AddObjectToPoolDictionary(PoolObject prefab, int numberOfObjects)
    {
        if (!poolDictionary.ContainsKey(prefab))
        {
            poolDictionary.Add(prefab, new List<PoolObject>());
        }
        for (int i = 0; i < numberOfObjects; i++)
        {
            CreatePoolObject(prefab);
        }
    }

    private PoolObject CreatePoolObject(PoolObject prefab)
    {
        PoolObject newPoolObject = Instantiate(prefab);
        newPoolObject.DisablePoolObject();
        poolDictionary[prefab].Add(newPoolObject);
        return newPoolObject;
    }

    /// <summary>
    /// Returns a disabled copy of the prefab; the caller activates it.
    /// When every copy is in use, a new one is added to the pool.
    /// </summary>
    public PoolObject GetObjectFromPool(PoolObject prefab)
    {
        AddObjectToPoolDictionary(prefab, 0);
        foreach (PoolObject poolObject in poolDictionary[prefab])
        {
            if (!poolObject.gameObject.activeSelf)
            {
                return poolObject;
            }
        }
        Debug.Log("Every " + prefab.name + " is in use. We add one to the pool.");
        return CreatePoolObject(prefab);
    }

    public void DisablePoolObjectList(PoolObject prefab)
    {
        if (poolDictionary.ContainsKey(prefab))
        {
            foreach (PoolObject poolObject in poolDictionary[prefab])
            {
                poolObject.DisablePoolObject();
            }
        }
    }
}
