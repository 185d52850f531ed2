/*
 * Holds the whole saved game: coins, mission progress, social-media reward entries and ammo, and
 * turns it into bytes and back with BinaryFormatter. The default constructor builds a fresh save
 * with fixed starting values. Callers then change it through setters that find an entry by linear
 * search on mission name or social-media id and change only the first match. setNextMission
 * follows a fixed mission order and activates the next mission. FromByteArray accepts only the
 * four save types through a nested binder, and it returns null rather than throwing.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System;

/// <summary>
/// BinaryFormatter needs this attribute on GameData and on each type reachable from it.
/// </summary>
[System.Serializable]
public class GameData {

    public int totalCoins;

    public string currentMissionName;
    /// <summary>
    /// Array order matters: initializeMissions fills slot 0 with the first mission, and lookups
    /// scan from slot 0.
    /// </summary>
    public MissionData[] missions;

    public SocialMediaModel[] socialMedia;

    /// <summary>
    /// Slots are matched by position, not by name, when updateAmmo writes counts.
    /// </summary>
    public AmmoData[] ammo;

    // Create New GameData
    public GameData()
    {
        // A new save starts with 500 coins and fixed-size arrays, which the initialize methods
        // fill slot by slot.
        totalCoins = 500;

        missions = new MissionData[3];
        socialMedia = new SocialMediaModel[7];
        ammo = new AmmoData[4];

        initializeMissions();
        initializeSocialMedia();
        initializeAmmo();
    }

    /// <summary>
    /// When newData is null, every field keeps its default: zero coins and null arrays.
    /// </summary>
    public GameData(GameData newData)
    {
        if (newData != null)
        {
            this.totalCoins = newData.totalCoins;

            // The source's three arrays must be set. Each array here is new, the same length as
            // the source's, and holds the source's elements. currentMissionName is not carried
            // over.
            MissionData[] newMissions = newData.missions;
            this.missions = new MissionData[newMissions.Length];
            for (int i = 0; i < newMissions.Length; i++)
            {
                this.missions[i] = newMissions[i];
            }

            SocialMediaModel[] newSocialMedia = newData.socialMedia;
            this.socialMedia = new SocialMediaModel[newSocialMedia.Length];
            for (int i = 0; i < newSocialMedia.Length; i++)
            {
                this.socialMedia[i] = newSocialMedia[i];
            }

            AmmoData[] newAmmo = newData.ammo;
            this.ammo = new AmmoData[newAmmo.Length];
            for (int i = 0; i < newAmmo.Length; i++)
            {
                this.ammo[i] = newAmmo[i];
            }
        }
    }

    /// <summary>
    /// Only the first mission starts active and unlocked. The other two start locked and inactive
    /// until setNextMission reaches them.
    /// </summary>
    private void initializeMissions()
    {
        MissionData cebu = new MissionData();

        cebu.missionName = "Cebu";
        cebu.isMissionActive = true;
        cebu.isMissionLocked = false;
        cebu.isMissionDone = false;

        missions[0] = cebu;

        MissionData muntinlupa = new MissionData();

        muntinlupa.missionName = "Muntinlupa";
        muntinlupa.isMissionActive = false;
        muntinlupa.isMissionLocked = true;
        muntinlupa.isMissionDone = false;

        missions[1] = muntinlupa;

        MissionData makati = new MissionData();

        makati.missionName = "Makati";
        makati.isMissionActive = false;
        makati.isMissionLocked = true;
        makati.isMissionDone = false;

        missions[2] = makati;
    }

    /// <summary>
    /// Fills all seven reward entries with ids 1 to 7, which the claim and liked setters match on.
    /// The first three give 200 coins and the rest give 100. Every entry starts unclaimed and not
    /// liked.
    /// </summary>
    private void initializeSocialMedia()
    {
        SocialMediaModel m1 = new SocialMediaModel();
        m1.id = 1;
        m1.name = "DuterteCayetano";
        m1.freeCoins = 200;
        m1.url = "https://www.facebook.com/dutertecayetano";
        m1.displayRow = 1;
        m1.claim = false;
        m1.liked = false;

        socialMedia[0] = m1;

        SocialMediaModel m2 = new SocialMediaModel();
        m2.id = 2;
        m2.name = "DuterteCayetano";
        m2.freeCoins = 200;
        m2.url = "https://www.facebook.com/alanpetercayetano";
        m2.displayRow = 1;
        m2.claim = false;
        m2.liked = false;

        socialMedia[1] = m2;

        SocialMediaModel m3 = new SocialMediaModel();
        m3.id = 3;
        m3.name = "RodyDuterte";
        m3.freeCoins = 200;
        m3.url = "https://www.facebook.com/rodyduterte";
        m3.displayRow = 1;
        m3.claim = false;
        m3.liked = false;

        socialMedia[2] = m3;

        SocialMediaModel m4 = new SocialMediaModel();
        m4.id = 4;
        m4.name = "MochaUsonBlog";
        m4.freeCoins = 100;
        m4.url = "https://www.facebook.com/Mochablogger";
        m4.displayRow = 1;
        m4.claim = false;
        m4.liked = false;

        socialMedia[3] = m4;

        SocialMediaModel m5 = new SocialMediaModel();
        m5.id = 5;
        m5.name = "PRIDEVEL";
        m5.freeCoins = 100;
        m5.url = "https://www.facebook.com/pridevel";
        m5.displayRow = 1;
        m5.claim = false;
        m5.liked = false;

        socialMedia[4] = m5;

        SocialMediaModel m6 = new SocialMediaModel();
        m6.id = 6;
        m6.name = "SampleArtist";
        m6.freeCoins = 100;
        m6.url = "https://www.facebook.com/sampleartist";
        m6.displayRow = 1;
        m6.claim = false;
        m6.liked = false;

        socialMedia[5] = m6;

        SocialMediaModel m7 = new SocialMediaModel();
        m7.id = 7;
        m7.name = "SampleCreators";
        m7.freeCoins = 100;
        m7.url = "https://www.facebook.com/samplecreators";
        m7.displayRow = 1;
        m7.claim = false;
        m7.liked = false;

        socialMedia[6] = m7;
    }

    /// <summary>
    /// The four ammo entries start with zero count. Two start selected: the first BULLET entry and
    /// the only BOMB entry.
    /// </summary>
    private void initializeAmmo()
    {
        AmmoData soybean = new AmmoData();

        soybean.name = "soybean";
        soybean.damage = 1;
        soybean.price = 5;
        soybean.count = 0;
        soybean.isSelected = true;
        soybean.type = "BULLET";

        ammo[0] = soybean;

        AmmoData apple = new AmmoData();

        apple.name = "apple";
        apple.damage = 2;
        apple.price = 2;
        apple.count = 0;
        apple.isSelected = false;
        apple.type = "BULLET";

        ammo[1] = apple;

        AmmoData carrot = new AmmoData();

        carrot.name = "carrot";
        carrot.damage = 3;
        carrot.price = 3;
        carrot.count = 0;
        carrot.isSelected = false;
        carrot.type = "BULLET";

        ammo[2] = carrot;

        AmmoData watermelon = new AmmoData();

        watermelon.name = "watermelon";
        watermelon.damage = 1;
        watermelon.price = 5;
        watermelon.count = 0;
        watermelon.isSelected = true;
        watermelon.type = "BOMB";

        ammo[3] = watermelon;
    }

    /// <summary>
    /// Returns null when no mission has that name. Every stored missionName must be non-null,
    /// because Equals is called on it.
    /// </summary>
    public MissionData getMissionData(string missionName)
    {
        MissionData missionData = null;
        for (int i = 0; i < missions.Length; i++)
        {
            if (missions[i].missionName.Equals(missionName))
            {
                missionData = missions[i];
                break;
            }
        }
        return missionData;
    }

    /// <summary>
    /// An unknown name changes nothing. A match becomes done, inactive and unlocked.
    /// </summary>
    public void setMissionDone(string missionName)
    {
        for (int i = 0; i < missions.Length; i++)
        {
            if (missions[i].missionName.Equals(missionName))
            {
                missions[i].isMissionActive = false;
                missions[i].isMissionDone = true;
                missions[i].isMissionLocked = false;
                break;
            }
        }
    }

    public void setMissionTotalKills(string missionName, int kills)
    {
        for(int i = 0; i < missions.Length; i++)
        {
            if (missions[i].missionName.Equals(missionName))
            {
                missions[i].totalKills = kills;
                break;
            }
        }
    }

    /// <summary>
    /// Example: "Cebu" makes "Muntinlupa" current and active, and "Muntinlupa" leads to "Makati".
    /// Any other name, including "Makati" or null, falls to the default and makes "Cebu" current
    /// again.
    /// </summary>
    public void setNextMission(string missionName)
    {

        switch (missionName)
        {
            case "Cebu":
                currentMissionName = "Muntinlupa";
                setMissionActive(currentMissionName);
                break;
            case "Muntinlupa":
                currentMissionName = "Makati";
                setMissionActive(currentMissionName);
                break;
            default:
                currentMissionName = "Cebu";
                setMissionActive(currentMissionName);
                break;

        }
    }
    
    /// <summary>
    /// Only the matched mission is changed, so other missions keep their active flags.
    /// </summary>
    private void setMissionActive(string missionName)
    {
        for (int i = 0; i < missions.Length; i++)
        {
            if (missions[i].missionName.Equals(missionName))
            {
                missions[i].isMissionActive = true;
                missions[i].isMissionDone = false;
                missions[i].isMissionLocked = false;
                break;
            }
        }
    }

    /// <summary>
    /// Marks only the first entry with that id as claimed; an unmatched id does nothing.
    /// </summary>
    public void setSocialMediaClaimStatus(int id)
    {
        for (int i = 0; i < socialMedia.Length; i++)
        {
            if (socialMedia[i].id == id)
            {
                Debug.Log("Social media name: "+ socialMedia[i].name);
                socialMedia[i].claim = true;
                break;
            }
        }
    }

    public void setSocialMediaLikedStatus(int id)
    {
        for (int i = 0; i < socialMedia.Length; i++)
        {
            if (socialMedia[i].id == id)
            {
                socialMedia[i].liked = true;
                break;
            }
        }
    }

    /// <summary>
    /// Counts go into the ammo slots by enumeration position, not by key: the first pair goes into
    /// slot 0, and so on. TryGetValue always finds pair.Key, since the key comes from the same
    /// dictionary.
    /// </summary>
    public void updateAmmo(Dictionary<string, AmmoModel> ammoData)
    {
        int index = 0;
        foreach (KeyValuePair<string, AmmoModel> pair in ammoData)
        {
            AmmoModel data = null;
            ammoData.TryGetValue(pair.Key, out data);
            this.ammo[index].count = data.Count;
            index++;
        }
    }

    /// <summary>
    /// Returns the stored array itself, so changes to its entries change this save.
    /// </summary>
    public SocialMediaModel[] getSocialMedia()
    {
        return socialMedia;
    }

    public AmmoData[] getAmmo()
    {
        return ammo;
    }

    // convert a GameData to a byte array
    public static Byte[] ToByteArray(GameData gameData)
    {
        // A null GameData gives null instead of an empty array.
        if (gameData != null)
        {
            BinaryFormatter bf = new BinaryFormatter();
            MemoryStream ms = new MemoryStream();

            // Convert the object to a byte array
            bf.Serialize(ms, gameData);

            return ms.ToArray();
        }
        return null;
    }
    
    public static GameData FromByteArray(byte[] array)
    {
        // Null and zero-length input are rejected before any stream is made, giving null.
        if (array == null || array.Length == 0)
        {
            Debug.LogWarning("Serialization of zero sized array!");
            return null;
        }

        // Any failure while reading returns null after a warning. This includes a type the binder
        // rejects, damaged data, or a root object that is not GameData.
        try
        {
            // Create a memory stream with the data
            MemoryStream ms = new MemoryStream(array);
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new GameDataBinder();
            GameData newGameData = (GameData)bf.Deserialize(ms);
            return newGameData;
        }
        catch (System.Exception e)
        {
            Debug.LogWarning("Error when reading the stream...");
        }
        return null;

    }

    // Only lets the saved game types be read back from a stream
    private sealed class GameDataBinder : SerializationBinder
    {
        private static readonly string[] allowedTypes = { "GameData", "MissionData", "SocialMediaModel", "AmmoData" };

        public override Type BindToType(string assemblyName, string typeName)
        {
            // Array types are checked by their element name: "MissionData[]" becomes
            // "MissionData".
            string baseName = typeName.EndsWith("[]") ? typeName.Substring(0, typeName.Length - 2) : typeName;
            if (Array.IndexOf(allowedTypes, baseName) < 0)
            {
                throw new SerializationException("Unexpected type in saved game data: " + typeName);
            }
            // An allowed name is resolved in the assembly the stream recorded for it.
            return Type.GetType(typeName + ", " + assemblyName);
        }
    }
}
