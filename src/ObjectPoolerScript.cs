/*
 * Keeps inactive copies of a few prefabs for reuse. At Start each entry of definedPooledObject
 * gets pooledAmount copies, except GameResultsPopUp, which gets one copy renamed without
 * "(Clone)". GetPooledObject returns the first inactive copy whose name matches. Bullet-carrying
 * objects are matched by their own name and others after stripping the suffix. On a miss with
 * willGrow set, another copy of the matching prefab is made. An object counts as free only while
 * inactive, so deactivating it returns it to the pool.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class ObjectPoolerScript : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last instance to wake is the one reachable through this field.
    /// </summary>
    public static ObjectPoolerScript current;
    public List<GameObject> pooledObjectList;

    /// <summary>
    /// Every entry must be assigned before Start, which reads each one's name.
    /// </summary>
    public GameObject[] definedPooledObject = new GameObject[4];

    public int pooledAmount = 10;
    public bool willGrow = true;

    public string currentBulletToGet = string.Empty;

    void Awake()
    {
        current = this;
    }

    void Start()
    {
        pooledObjectList = new List<GameObject>();

        for (int j = 0; j < definedPooledObject.Length; j++)
        {
            GameObject toBePooled = definedPooledObject[j];
            // Only one results pop-up is made, renamed so that lookups by "GameResultsPopUp" match
            // it.
            if (toBePooled.name.Equals("GameResultsPopUp"))
            {
                GameObject missionPopUpPooled = Instantiate(toBePooled);
                missionPopUpPooled.name = removeCloneString(missionPopUpPooled.name);
                missionPopUpPooled.SetActive(false);
                pooledObjectList.Add(missionPopUpPooled);
            }
            else
            {
                for (int i = 0; i < pooledAmount; i++)
                {
                    GameObject pooled = Instantiate(toBePooled);
                    pooled.SetActive(false);
                    pooledObjectList.Add(pooled);
                }
            }
        }
    }

    private string removeCloneString(string oldName)
    {
        string toBeRemoved = "(Clone)";
        // Only the exact suffix goes, so a name ending in one of its letters keeps them.
        string newName = oldName.EndsWith(toBeRemoved) ? oldName.Substring(0, oldName.Length - toBeRemoved.Length) : oldName;
        // Example: "GameResultsPopUp(Clone)" gives "GameResultsPopUp".
        return newName;
    }

    public GameObject GetPooledObject(string name)
    {
        for (int i = 0; i < pooledObjectList.Count; i++)
        {
            GameObject pooled = pooledObjectList[i];
            if (pooled.activeInHierarchy == false)
            {
                Bullet bullet = pooled.GetComponent<Bullet>();
                if (bullet != null)
                {
                    if (bullet.name.Equals(name))
                    {
                        Debug.Log("Returning Bullet: " + bullet.name);
                        return pooled; //if the object is available, return it
                    }
                }
                else
                {
                    // Other objects lose the suffix when first scanned while free, so they compare
                    // by their prefab name.
                    pooled.name = removeCloneString(pooled.name);
                    if (pooled.name.Equals(name))
                    {
                        return pooled; //if the object is available, return it
                    }
                }
            }
        }

        // On a miss, a copy of the prefab with that name is added to the list. It is returned as
        // Instantiate made it, with its name still suffixed until a later scan. With willGrow off
        // or no such prefab, null is returned.
        if (willGrow) //If Cannot find the Pooled Object in the List
            //Instantiate a new one
        {
            GameObject toBePooled = getObjectByName(name);
            if (toBePooled == null)
            {
                return null;
            }
            toBePooled = Instantiate(toBePooled);
            pooledObjectList.Add(toBePooled);
            return toBePooled;
        }

        return null;
    }

    private GameObject getObjectByName(string name)
    {
        for (int i = 0; i < definedPooledObject.Length; i++)
        {
            if (definedPooledObject[i] != null && name.Equals(definedPooledObject[i].name))
            {
                return definedPooledObject[i];
            }
        }
        return null;
    }
}
