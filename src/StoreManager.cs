/*
 * Keeps the catalogue of ammo read from saved data and the subset the player currently holds,
 * split into bullets and bombs. Awake fills the catalogue from DataPersistence. Start then
 * registers the default bullet, followed by every other ammo with a count above zero, and gives
 * each held entry a prefab found by name in the bullet or bomb list plus a sprite from the
 * SpritesLoader. Other components then add to counts, set them, drop spent entries and ask for a
 * usable bullet or bomb. Type strings are compared exactly against "BULLET" and "BOMB".
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every ammo bought will be stored here
/// </summary>

public class StoreManager : MonoBehaviour {

    public const string DEFAULT_BULLET_NAME     = "soybean";

    private SpritesLoader _spritesLoader;

    public List<GameObject> DEFINED_BULLET_PREFAB = new List<GameObject>();
    public List<GameObject> DEFINED_BOMB_PREFAB = new List<GameObject>();

    /// <summary>
    /// Defined Ammo
    /// </summary>
    private Dictionary<string, AmmoModel> DEFINED_AMMO = new Dictionary<string, AmmoModel>();

    /// <summary>
    /// Players Ammunition Dictionary
    /// </summary>
    private Dictionary<string, AmmoModel> _playersBulletAmmunition = new Dictionary<string, AmmoModel>();
    /// <summary>
    /// Held bombs, keyed by ammo name like the bullets. An entry leaves when updateAmmoCount sets
    /// its count to zero.
    /// </summary>
    private Dictionary<string, AmmoModel> _playersBombAmmunition = new Dictionary<string, AmmoModel>();
    // Use this for initialization
    void Awake() {
        // Loading in Awake fills the catalogue before Start reads it.
        if (DataPersistence.instance != null) {
            GameData data = DataPersistence.instance.Load();
            fetchAmmo(data);
        }
    }

    void Start() {
        _spritesLoader      = GetComponent<SpritesLoader>();
        // Order matters here. The default bullet goes in first, so when the loop reaches it with a
        // positive count, initializeAmmo finds it already held and skips it rather than adding the
        // key a second time.
        initializeDefaultBullet();
        initializeExistingAvailableAmmo();
    }

    private void fetchAmmo(GameData data) {
        AmmoData[] definedAmmo = data.getAmmo();
        foreach (AmmoData ammo in definedAmmo) {
            // Dictionary.Add throws if two saved entries share a name. Prefab and sprite start as
            // null and are filled when the ammo becomes held.
            DEFINED_AMMO.Add(ammo.name, new AmmoModel(null, null, ammo.name, ammo.damage, ammo.price, ammo.count, ammo.isSelected, ammo.type));
        }
    }

    private void initializeDefaultBullet() {
        AddDefaultBullet(DEFAULT_BULLET_NAME, "BULLET");
    }

    private void initializeExistingAvailableAmmo() {
        foreach (KeyValuePair<string, AmmoModel> entry in DEFINED_AMMO) {
            AmmoModel bullet = null;
            DEFINED_AMMO.TryGetValue(entry.Key, out bullet);
            if(bullet.Count > 0) {
                initializeAmmo(bullet.Name, bullet.Count, bullet.Type);
            }
        }
    }

    /// <summary>
    /// Expects the default name to be in the catalogue. The ammo is held as a bullet whatever its
    /// count.
    /// </summary>
    private void AddDefaultBullet(string ammoName, string type) {
        AmmoModel ammo   = null;
        DEFINED_AMMO.TryGetValue(ammoName, out ammo);
        updateAmmoPrefab(ammo, ammoName, type);
        updateAmmoSprite(ammo, ammoName);
        
        _playersBulletAmmunition.Add(ammoName, ammo);
    }

    /// <summary>
    /// Makes catalogue ammo held with exactly count and returns true only when it was newly added.
    /// Ammo already held is left unchanged and gives false, as does an unknown name.
    /// </summary>
    public bool initializeAmmo(string ammoName, int count, string type) {
        AmmoModel ammo = getAmmoModel(ammoName);
        bool      exists   = false;
        if (ammo == null) {
            DEFINED_AMMO.TryGetValue(ammoName, out ammo);
            if(ammo != null) {
                updateAmmoPrefab(ammo, ammoName, type);
                updateAmmoSprite(ammo, ammoName);
                ammo.Count = count;

                if(type.Equals("BULLET")) {
                    _playersBulletAmmunition.Add(ammoName, ammo);
                } else if(type.Equals("BOMB")) {
                    _playersBombAmmunition.Add(ammoName, ammo);
                }
                exists = true;
            }
        }
        
        return exists;
    }

    /// <summary>
    /// Works like initializeAmmo but adds newCount to the model's count. For ammo already held it
    /// only adds, so 5 held plus 10 gives 15, and it returns false.
    /// </summary>
    public bool AddAmmo(string ammoName, int newCount, string type) {
        AmmoModel ammo = getAmmoModel(ammoName);
        bool      exists   = false;
        if (ammo == null) {
            DEFINED_AMMO.TryGetValue(ammoName, out ammo);
            if(ammo != null) {
                updateAmmoPrefab(ammo, ammoName, type);
                updateAmmoSprite(ammo, ammoName);
                ammo.Count += newCount;

                if(type.Equals("BULLET")) {
                    _playersBulletAmmunition.Add(ammoName, ammo);
                } else if(type.Equals("BOMB")) {
                    _playersBombAmmunition.Add(ammoName, ammo);
                }
                exists = true;
            }
        } else {
            int oldCount = ammo.Count;
            ammo.Count   = oldCount + newCount;
        }
        
        return exists;
    }

    /// <summary>
    /// Fills the prefab only when it is empty, and returns whether it did so.
    /// </summary>
    private bool updateAmmoPrefab(AmmoModel ammoObj, string ammoName, string type) {
        bool exists = false;
        if(ammoObj.Prefab == null) {
            GameObject prefab = getAmmoFromThePrefabList(ammoName, type);
            ammoObj.Prefab = prefab;
            exists         = true;
        }
        return exists;    
    }

    private bool updateAmmoSprite(AmmoModel ammoObj, string ammoName) {
        bool exists = false;
        if(ammoObj.Graphic == null) {
            Sprite sprite   = getSprite(ammoName);
            ammoObj.Graphic  = sprite;
            exists           = true;
        }
        return exists;    
    }

    public Dictionary<string, AmmoModel> getDefinedAmmo() {
        return DEFINED_AMMO;
    }

    /// <summary>
    /// A count of zero removes the name from the held dictionary for its type. The model looked up
    /// beforehand still gets the new count. The result is true only when the count changed, so
    /// setting 3 on ammo that holds 3 returns false.
    /// </summary>
    public bool updateAmmoCount(string ammoName, int newCount, string ammoType) {
        
        AmmoModel ammo = getAmmoModel(ammoName);
        bool      exists   = false;

        switch(ammoType) {
            case "BOMB":
                if(newCount == 0) {
                    _playersBombAmmunition.Remove(ammoName);
                    Debug.Log("AMMUNITION: " + ammoName + " is REMOVED!");
                }
            break;
            case "BULLET":
                if(newCount == 0) {
                    _playersBulletAmmunition.Remove(ammoName);
                    Debug.Log("AMMUNITION: " + ammoName + " is REMOVED!");
                }
            break;
        }
        
        if(ammo != null && ammo.Count != newCount) {
            ammo.Count = newCount;
            exists     = true;
        }

        return exists;
    }

    /// <summary>
    /// Works on the catalogue rather than the held dictionaries, and ignores unknown names.
    /// </summary>
    public void addAmmoCount(string ammoName, int count) {
        AmmoModel ammoObj = null;
        DEFINED_AMMO.TryGetValue(ammoName, out ammoObj);
        if(ammoObj != null) {
            ammoObj.Count += count;
        }
    }

    private Sprite getSprite(string spriteName) {
        Sprite[] sprites  = getLoadedSprites();
        Sprite sprite     = null;
        for (int i = 0; i < sprites.Length; i ++) {
            if (sprites[i].name.Equals(spriteName)) {
                sprite = sprites[i];
                break;
            }
        }
        return sprite;
    }

    public Sprite[] getLoadedSprites() {
        return _spritesLoader.getLoadedSprites();
    }

    /// <summary>
    /// Matches names without regard to case and skips null slots. A type other than BULLET or BOMB
    /// leaves list null, so the foreach throws.
    /// </summary>
    public GameObject getAmmoFromThePrefabList(string ammoName, string type) {
        GameObject bullet = null;
        List<GameObject> list = null;
        if(type.Equals("BULLET")) {
            list = DEFINED_BULLET_PREFAB;
        } else if (type.Equals("BOMB")) {
            list = DEFINED_BOMB_PREFAB;
        }

        foreach (GameObject obj in list) {
            if (obj != null) {
                string objName = obj.name.ToLower();
                string ammo    = ammoName.ToLower();
                if (objName.Equals(ammo)) {
                    bullet = obj;
                    break;
                }
            }
        }

        if (bullet == null) {
            Debug.LogError("Can't find the ammo: " + ammoName);
        }
        return bullet;
    }

    /// <summary>
    /// Lower-cases the key before looking in bullets and then bombs, so it matches only entries
    /// stored under lower-case names.
    /// </summary>
    private AmmoModel getAmmoModel (string keyName) {
        AmmoModel ammoModel  = null;
        string ammoName      = keyName.ToLower();
        _playersBulletAmmunition.TryGetValue(ammoName, out ammoModel);
        if(ammoModel == null) {
            _playersBombAmmunition.TryGetValue(ammoName, out ammoModel);
        }
        if (ammoModel == null) {
            Debug.Log("Can't Find " + ammoName + " on the playersAmmunition dictionary...");
        }
        return ammoModel;
    }

    /// <summary>
    /// getAmmoType, getAmmoPrice and getAmmoCount read the catalogue and expect the name to be
    /// defined there.
    /// </summary>
    public string getAmmoType(string ammoName) {
        AmmoModel ammo    = null;
        DEFINED_AMMO.TryGetValue(ammoName, out ammo);

        string type       = string.Empty;
        if(!string.IsNullOrEmpty(ammo.Type)) {
            type = ammo.Type;
        } else {
            Debug.LogError("NULL OR EMPTY");
        }
        return type;
    }

    public int getAmmoPrice(string ammoName) {
        AmmoModel ammo = null;
        DEFINED_AMMO.TryGetValue(ammoName, out ammo);
        return ammo.Price;
    }

    public int getAmmoCount(string ammoName) {
        AmmoModel ammo = null;
        DEFINED_AMMO.TryGetValue(ammoName, out ammo);
        return ammo.Count;
    }

    /// <summary>
    /// Expects the default bullet to be held, which Start arranges.
    /// </summary>
    public GameObject getDefaultBulletPrefab() {
        AmmoModel ammo      = getAmmoModel(DEFAULT_BULLET_NAME);
        return ammo.Prefab;
    }

    /// <summary>
    /// For bullets, returns the first held entry that is not the default and has a model. For
    /// bombs, returns the first held entry. Dictionary enumeration order is not specified, so the
    /// pick is not fixed when several qualify. Returns null when none qualify.
    /// </summary>
    public AmmoModel getAvailableBulletOrBomb(string ammoType) {
        AmmoModel ammo = null;
        Dictionary<string, AmmoModel> dict = null;
        
        if(ammoType.Equals("BOMB")) {
            dict = _playersBombAmmunition;
        } else if (ammoType.Equals("BULLET")) {
            dict = _playersBulletAmmunition;
        }
        
        foreach(KeyValuePair<string, AmmoModel> entry in dict) {
            if (ammoType.Equals("BULLET") ) {
                if(!DEFAULT_BULLET_NAME.Equals(entry.Key) && entry.Value != null) {
                    ammo = entry.Value;
                    break;
                }
            } else if (ammoType.Equals("BOMB")) {
                ammo = entry.Value;
                break;
            }
        }
        return ammo;
    }
}
