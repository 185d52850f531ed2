/*
 * Ends a mission run as accomplished or failed. It locks the touch controls, clears enemies, ammo
 * pick-ups and enemy bullets, stops the other managers' invokes, plays the matching sound and
 * fills the pooled results pop-up. Bonus coins are kills times one multiplier plus lives left
 * times another. The text setters compute and store these bonuses, and the total read afterwards
 * feeds both the coin manager and the save. The save merges the run's coins, kills and store ammo
 * into the persisted game data and may advance mission progress, and doubleTheCoins can later
 * grant the bonus once more.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.SocialPlatforms;

public class MissionManager : MonoBehaviour
{
    /// <summary>
    /// The "Sounds" source, stopped before a result sound plays on AudioManager's own source.
    /// </summary>
    AudioSource _audioSource;
    AudioManager _audioMGR;
    PowerUpsManager _powerUpsMGR;
    EnemyManager _enemyMGR;
    CoinsManager _coinsMGR;
    LivesManager _livesMGR;
    ObjectPoolerScript _objectPooler;
    /// <summary>
    /// Stays null until the pooled results pop-up is shown; every text setter does nothing while it
    /// is null.
    /// </summary>
    GameObject _popUp;
    StoreManager _storeMGR;
    TouchControllerButtons _touchController;

    public string missionTitle = string.Empty;
    public int requiredKills = 100;
    /// <summary>
    /// Coins per kill and per remaining life, e.g. 30 kills and 3 lives give 30 × 5 + 3 × 2 = 156
    /// bonus coins.
    /// </summary>
    public int bonusCoinsForKillsMultiplier = 5;
    public int bonusCoinsForLivesMultiplier = 2;

    /// <summary>
    /// Cached by getBonusCoinsForKills and getBonusCoinsForRemainingLives; they stay 0 if those
    /// never ran, which makes getTotalCoins return 0.
    /// </summary>
    private int bonusCoinsForKills;
    private int bonusCoinsForLives;
    /// <summary>
    /// Sum of the two bonuses; doubleTheCoins doubles it in place after granting it again.
    /// </summary>
    private int bonusCoinsTotal;

    /// <summary>
    /// Set only by doubleTheCoins and never cleared in this class.
    /// </summary>
    private bool isRewardCoinsDoubled;

    /// <summary>
    /// Holds "MissionAccomplished" or "MissionFailed" once an ending has run, and null before that.
    /// </summary>
    private string missionStatus;

    // Use this for initialization
    void Start()
    {
        //Get the component 

        //Audio Manager
        _audioMGR = GameObject.Find("AudioManager").GetComponent<AudioManager>();

        //Manages the enemy spawning
        _enemyMGR = GameObject.Find("EnemyManager").GetComponent<EnemyManager>();

        //Manages the abilities
        _powerUpsMGR = GameObject.Find("PowerUpsManager").GetComponent<PowerUpsManager>();

        //Audio Source
        _audioSource = GameObject.Find("Sounds").GetComponent<AudioSource>();

        //Object Pooler
        _objectPooler = GameObject.Find("ObjectPooler").GetComponent<ObjectPoolerScript>();

        //Coins Manager
        _coinsMGR = GameObject.Find("CoinsManager").GetComponent<CoinsManager>();

        //Lives Manager
        _livesMGR = GameObject.Find("LivesManager").GetComponent<LivesManager>();

        //StoreManager
        _storeMGR = GameObject.Find("StoreManager").GetComponent<StoreManager>();

        //TouchControllerButtons
        _touchController = GameObject.Find("Controls").GetComponent<TouchControllerButtons>();

        // Each lookup above throws if its named object is missing from the scene, since
        // GetComponent is then called on null. The saved coin count is loaded into CoinsManager's
        // static total before play, so rewards add onto it.
        updateGoldCoins();
    }

    public int RequiredKills
    {
        get { return requiredKills; }
        set { requiredKills = value; }
    }

    /// <summary>
    /// The order matters here: the pop-up is shown before the text setters because GameObject.Find
    /// only returns active objects, and the bonus setters run before getTotalCoins, which sums the
    /// fields they store.
    /// </summary>
    public void missionIsAccomplished()
    {
        missionStatus = "MissionAccomplished";
        _touchController.setActive(false);
        destroySpawnedEnemies();
        destroySpawnedAmmoUps();
        destroyEnemyBullets();
        cancelInvokes();
        playMissionAccomplishedSoundFX();
        showMissionAccomplishedOrFailedPopUp();
        setMissionAccomplishedText();
        setTotalLivesLeftText();
        setTotalKillsText();
        setBonusCoinsForKillsText();
        setBonusCoinsForRemainingLivesText();
        // getTotalCoins sets bonusCoinsTotal here, and the next line grants that same amount.
        setTotalCoinsText(getTotalCoins());
        setTheOverallCoins(bonusCoinsTotal);
        // Saving comes last so the coin manager's total already includes the bonus when it is
        // written.
        persistsData(true);
    }

    /// <summary>
    /// Same sequence as the accomplished ending, but with the failed text and sound and with no
    /// mission advancement when saving.
    /// </summary>
    public void missionIsFailed()
    {
        missionStatus = "MissionFailed";
        _touchController.setActive(false);
        // Lives are reset before the lives text and bonus are computed, so both read the count
        // after the reset.
        _livesMGR.resetToZero();
        destroySpawnedEnemies();
        destroySpawnedAmmoUps();
        destroyEnemyBullets();
        cancelInvokes();
        playMissionFailedSoundFX();
        showMissionAccomplishedOrFailedPopUp();
        setMissionFailedText();
        setTotalLivesLeftText();
        setTotalKillsText();
        setBonusCoinsForKillsText();
        setBonusCoinsForRemainingLivesText();
        setTotalCoinsText(getTotalCoins());
        setTheOverallCoins(bonusCoinsTotal);
        persistsData(false);
    }

    private void updateGoldCoins()
    {
        // With no persistence instance or no save yet, the coin display is left as it was.
        if (DataPersistence.instance != null)
        {
            GameData data = DataPersistence.instance.Load();
            if (data != null)
            {
                CoinsManager.setTotalCoins(data.totalCoins); //Update coins
                _coinsMGR.refreshCoinDisplay();
            }
        }
    }

    /// <summary>
    /// Runs once on every ending and adds this mission's kills to the saved total.
    /// </summary>
    private void persistsData(bool isMissionAccomplished) //when mission is accomplished or failed
    {

        // Starts from the current save so that only the fields set below change in what gets
        // written.
        GameData data = DataPersistence.instance.Load();
        if (data == null) //if the saved file has no data and it is the first time the user is playing the game
        {
            data = new GameData();
        }

        // The coin manager's total already holds the bonus granted just before this call.
        data.totalCoins = _coinsMGR.getTotalCoins();

        // Adds this run's kills to the stored count, e.g. 40 saved plus 25 now stores 65; the same
        // sum is the reported leaderboard score.
        int totalKills = getTotalMissionKills(data, missionTitle);
        data.setMissionTotalKills(missionTitle, totalKills);

        // Store ammo definitions are saved on every ending, success or not.
        Dictionary<string, AmmoModel> ammoData = _storeMGR.getDefinedAmmo();
        data.updateAmmo(ammoData);

        // Score reporting is skipped unless a platform user is signed in.
        if (Social.localUser.authenticated)
        {
            // Report Score
            Social.ReportScore(totalKills, "YOUR_LEADERBOARD_ID", (bool success) => {
                Debug.Log("Successfully saved the score to YOUR_LEADERBOARD_ID");
            });
        }

        if (isMissionAccomplished)
        {
            MissionData mdata = data.getMissionData(missionTitle);

            // A mission already done and no longer active counts as a replay, so its status and
            // the next mission stay as they are. Otherwise it is marked done and the next mission
            // is set.
            if (mdata.isMissionDone && !mdata.isMissionActive)
            {
                //No Need for the update the status since the mission is already Complete Anyways
            }
            else
            {
                data.setMissionDone(missionTitle);
                data.setNextMission(missionTitle);
            }

        }

        DataPersistence.instance.Save(data); //persist data

    }

    /// <summary>
    /// Returns 0 when data is null; persistsData never passes null because it creates an empty
    /// GameData first.
    /// </summary>
    private int getTotalMissionKills(GameData data, string missionName)
    {
        int missionTotalKills = 0;

        if (data != null)
        {
            MissionData missionData = data.getMissionData(missionName);
            int oldTotalKills = missionData.totalKills;

            missionTotalKills = getTotalKills() + oldTotalKills;
        }

        return missionTotalKills;
    }

    private void setTotalLivesLeftText()
    {
        TextMesh text = null;

        if (_popUp != null)
        {
            string path = "GameResultsPopUp/LivesScore";
            GameObject targetGameObject = GameObject.Find(path);

            if (targetGameObject != null)
            {
                text = targetGameObject.GetComponent<TextMesh>();
                // "Life" is used only for exactly one, so 0 shows "Lives: 0".
                string label = getTotalLivesLeft() != 1 ? "Lives: " : "Life: ";
                text.text = label + getTotalLivesLeft();
            }
        }
    }

    /// <summary>
    /// Computes and stores bonusCoinsForLives as a side effect, so it must run before
    /// getTotalCoins. It skips that too when the pop-up or its text object is missing.
    /// </summary>
    private void setBonusCoinsForRemainingLivesText()
    {
        TextMesh text = null;

        if (_popUp != null)
        {
            string path = "GameResultsPopUp/LivesScoreCoins";
            GameObject targetGameObject = GameObject.Find(path);

            if (targetGameObject != null)
            {
                text = targetGameObject.GetComponent<TextMesh>();
                text.text = "x " + getBonusCoinsForRemainingLives() + " coins";
            }
        }
    }

    /// <summary>
    /// Computes and stores bonusCoinsForKills as a side effect; the same ordering and skip rules
    /// apply as for the lives bonus.
    /// </summary>
    private void setBonusCoinsForKillsText()
    {
        TextMesh text = null;

        if (_popUp != null)
        {
            string path = "GameResultsPopUp/KillsCoinsValue";
            GameObject targetGameObject = GameObject.Find(path);

            if (targetGameObject != null)
            {
                text = targetGameObject.GetComponent<TextMesh>();
                text.text = "x " + getBonusCoinsForKills() + " coins";
            }
        }
    }

    private void setTotalKillsText()
    {
        TextMesh text = null;

        if (_popUp != null)
        {
            string path = "GameResultsPopUp/KillsScore";
            GameObject targetGameObject = GameObject.Find(path);

            if (targetGameObject != null)
            {
                text = targetGameObject.GetComponent<TextMesh>();
                // Same singular rule as for lives: only exactly one kill shows "Kill: ".
                string label = getTotalKills() != 1 ? "Kills: " : "Kill: ";
                text.text = label + getTotalKills();
            }
        }
    }

    /// <summary>
    /// Shows the amount it is given rather than reading bonusCoinsTotal, so doubleTheCoins can pass
    /// the doubled figure.
    /// </summary>
    private void setTotalCoinsText(int totalRewardCoins)
    {
        TextMesh text = null;

        if (_popUp != null)
        {
            string path = "GameResultsPopUp/TotalCoins";
            GameObject targetGameObject = GameObject.Find(path);

            if (targetGameObject != null)
            {
                text = targetGameObject.GetComponent<TextMesh>();
                text.text = totalRewardCoins + " coins";
            }
        }
    }

    private void setMissionAccomplishedText()
    {
        TextMesh text = null;
        if (_popUp != null)
        {
            // Both endings write to this one text object, so only the latest heading shows.
            string path = "GameResultsPopUp/MissionAccomplishedOrFailed";
            GameObject targetGameObject = GameObject.Find(path);

            if (targetGameObject != null)
            {
                //Mission Title;
                text = targetGameObject.GetComponent<TextMesh>();
                text.text = "Mission Accomplished!";
            }
        }
    }

    private void setMissionFailedText()
    {
        TextMesh text = null;
        if (_popUp != null)
        {
            string path = "GameResultsPopUp/MissionAccomplishedOrFailed";
            GameObject targetGameObject = GameObject.Find(path);

            if (targetGameObject != null)
            {
                //Mission Title;
                text = targetGameObject.GetComponent<TextMesh>();
                text.text = "Mission Failed!";
            }
        }
    }

    private int getTotalCoins()
    {
        // Reads the cached bonus fields without recomputing them, e.g. 150 + 6 = 156.
        bonusCoinsTotal = (bonusCoinsForKills + bonusCoinsForLives);
        return bonusCoinsTotal;
    }

    public int getTotalKills()
    {
        return _enemyMGR.getTotalKills();
    }

    private int getTotalLivesLeft()
    {
        return _livesMGR.getLivesLeft();
    }

    private int getBonusCoinsForKills()
    {
        // Reads kills straight from the enemy manager, e.g. 30 kills × 5 = 150.
        bonusCoinsForKills = (_enemyMGR.getTotalKills() * bonusCoinsForKillsMultiplier);
        return bonusCoinsForKills;
    }

    private int getBonusCoinsForRemainingLives()
    {
        // Example: 3 lives × 2 = 6.
        bonusCoinsForLives = (_livesMGR.getLivesLeft() * bonusCoinsForLivesMultiplier);
        return bonusCoinsForLives;
    }

    private void showMissionAccomplishedOrFailedPopUp()
    {

        // Takes an inactive pooled pop-up by name; if none is returned, _popUp is left as it was.
        GameObject missionAccomplishedOrFailedPopUp = _objectPooler.GetPooledObject("GameResultsPopUp");
        Vector3 popUpPos = new Vector3(-0.12389f, 0.1f, -6.3353f);

        if (missionAccomplishedOrFailedPopUp != null)
        {
            missionAccomplishedOrFailedPopUp.SetActive(true);
            missionAccomplishedOrFailedPopUp.transform.position = popUpPos;
            _popUp = missionAccomplishedOrFailedPopUp;
        }

    }

    /// <summary>
    /// Grants the bonus already granted once more, so it is doubled, e.g. a 150 bonus becomes 300
    /// in all, and saves the new coin total; the mission's kills were saved at its end. Nothing
    /// here stops a second call; callers check isRewardCoinsDoubledAlready.
    /// </summary>
    public void doubleTheCoins()
    {
        // Grants the same bonus a second time before the displayed total is doubled.
        setTheOverallCoins(bonusCoinsTotal);

        int newCoinsTotal = (bonusCoinsTotal * 2);
        bonusCoinsTotal = newCoinsTotal;

        setTotalCoinsText(bonusCoinsTotal);

        // Only totalCoins is replaced, so the kills and mission progress written at the ending
        // stay as saved.
        GameData data = DataPersistence.instance.Load();
        data.totalCoins = _coinsMGR.getTotalCoins();
        DataPersistence.instance.Save(data);

        isRewardCoinsDoubled = true;

        Debug.Log("New Coins Total is: " + newCoinsTotal);
    }

    private void setTheOverallCoins(int totalCoins)
    {
        // Adds to the coin manager's running total and then redraws it.
        _coinsMGR.addRewardCoins(totalCoins);
        _coinsMGR.refreshCoinDisplay();
    }

    public bool isRewardCoinsDoubledAlready()
    {
        return isRewardCoinsDoubled;
    }

    /// <summary>
    /// Call only after an ending has shown the pop-up, since _popUp is read directly.
    /// </summary>
    public void hideMissionAccomplishedOrFailedPopUp()
    {

        if (_popUp.activeInHierarchy)
        {
            _popUp.SetActive(false);
        }
    }

    private void destroySpawnedAmmoUps()
    {
        // Pick-ups are destroyed outright, unlike enemy bullets.
        GameObject[] ammoUpList = GameObject.FindGameObjectsWithTag("AmmoUp");
        for (int i = 0; i < ammoUpList.Length; i++)
        {
            Destroy(ammoUpList[i]);
        }
    }

    private void destroySpawnedEnemies()
    {
        // Every object tagged Enemy is destroyed at once, so none keeps acting after the ending.
        GameObject[] enemyList = GameObject.FindGameObjectsWithTag("Enemy");
        for (int i = 0; i < enemyList.Length; i++)
        {
            Destroy(enemyList[i]);
        }
    }

    private void destroyEnemyBullets()
    {
        GameObject[] enemyBulletList = GameObject.FindGameObjectsWithTag("EnemyBullet");
        for (int i = 0; i < enemyBulletList.Length; i++)
        {
           // Bullets are only deactivated, which frees them in the object pool, because
           // GetPooledObject hands out inactive objects.
           enemyBulletList[i].SetActive(false);
        }
    }

    private void cancelInvokes()
    {
        // Asks both managers to cancel their invokes.
        _powerUpsMGR.cancelInvoke();
        _enemyMGR.cancelAllInvokes();
    }

    private void playMissionAccomplishedSoundFX()
    {
        // Stops the "Sounds" source first so the result sound plays alone.
        _audioSource.Stop();
        AudioSource aud = GameObject.Find("AudioManager").GetComponent<AudioSource>();
        _audioMGR.PlaySound(aud, (int)AudioManager.Audios.MissionAccomplished);
    }

    private void playMissionFailedSoundFX()
    {
        _audioSource.Stop();
        AudioSource aud = GameObject.Find("AudioManager").GetComponent<AudioSource>();
        _audioMGR.PlaySound(aud, (int)AudioManager.Audios.MissionFailed);
    }

    /// <summary>
    /// Null until an ending has run.
    /// </summary>
    public string getMissionStatus()
    {
        return missionStatus;
    }
}
