/*
 * On quit, writes the StoreManager's ammo counts into the save: loads it, or makes a fresh
 * GameData when none loads, applies the counts through updateAmmo and saves. Nothing is saved when
 * DataPersistence.instance is null.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Manager : MonoBehaviour
{

    private StoreManager _storeMGR;

    // Use this for initialization
    void Start()
    {
        _storeMGR = GameObject.Find("StoreManager").GetComponent<StoreManager>();
    }

    void OnApplicationQuit()
    {
        if (DataPersistence.instance != null)
        {
            GameData gameData = DataPersistence.instance.Load();
            if (gameData == null)
            {
                gameData = new GameData();
            }
            Dictionary<string, AmmoModel> ammoData = _storeMGR.getDefinedAmmo();
            gameData.updateAmmo(ammoData);
            DataPersistence.instance.Save(gameData);
        }
    }
}
