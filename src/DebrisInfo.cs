/*
 * Serializable settings naming a pooled debris prefab and the range for how many to spawn.
 */
using UnityEngine;

[System.Serializable]
public class DebrisInfo
{
    public PoolObject debrisPrefab;
    public bool hasFixedNumber = false;
    public int minNumberOfDebrisToSpawn = 2;
    public int maxNumberOfDebrisToSpawn = 4;
}
