/*
 * Handles the in-level store buttons by object name. Opening the store pauses time and disables
 * the touch controls; closing it resumes them, hides the menu, and saves ammo and coins. The
 * free-coins button records the current scene in LevelManager before loading SocialMedia, so that
 * scene can return. The objects named MenuBG, CoinsManager and Controls are looked up once, in
 * Awake and Start.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ManilaButton : MonoBehaviour {

    private GameObject _goMenuBG;
    private BulletMenuManager _bulletMenuManager;
    private CoinsManager _coinManager;

    private TouchControllerButtons _touchController;

    private void Awake()
    {
        _goMenuBG = GameObject.Find("MenuBG");
        _coinManager = GameObject.Find("CoinsManager").GetComponent<CoinsManager>();
    }

    // Use this for initialization
    void Start () {
        _touchController = GameObject.Find("Controls").GetComponent<TouchControllerButtons>();
    }
	
    void OnMouseDown()
    {
        processEvent(gameObject.name);
    }

    private void processEvent(string buttonName)
    {
        switch (buttonName)
        {
            case "StoreDisplay":
                // A timeScale of 0 pauses time-based play while the store is open.
                Time.timeScale = 0;
                openMenuBg();
                break;
            case "CloseBtn":
                // Restores normal time when the store closes.
                Time.timeScale = 1;
                closeMenuBg();
                break;

            case "GETFREECOINS":
                // The current scene name is recorded here so the SocialMedia scene can come back
                // to it through LevelManager.
                LevelManager.setLastLevel(SceneManager.GetActiveScene().name);
                SceneManager.LoadScene("SocialMedia");
                break;
        }
    }

    private void openMenuBg()
    {
        // A missing menu counts as already active, so opening it is skipped.
        bool isMenuActive = _goMenuBG != null ? _goMenuBG.activeInHierarchy : true;
        // Touch controls are turned off even when the menu does not end up opening.
        _touchController.setActive(false);

        GameObject game_results_popup = GameObject.Find("GameResultsPopUp");
        bool isPopupActive = game_results_popup != null ? game_results_popup.activeInHierarchy : false;

        // The menu opens only when it exists, is hidden, and the results popup is not showing.
        if (_goMenuBG != null && !isMenuActive && !isPopupActive)
        {
            _goMenuBG.SetActive(true);
            _bulletMenuManager = _goMenuBG.GetComponent<BulletMenuManager>();
            _bulletMenuManager.openMenu();
        }
        
    }

    private void closeMenuBg()
    {
        // A missing menu counts as active here too, but the null check below still skips hiding
        // it.
        bool isMenuActive = _goMenuBG != null ? _goMenuBG.activeInHierarchy : true;
        _touchController.setActive(true);
        if (_goMenuBG != null && isMenuActive)
        {
            _goMenuBG.SetActive(false);
            _bulletMenuManager = _goMenuBG.GetComponent<BulletMenuManager>();
            _bulletMenuManager.removeBullets();
        }
        // Closing the store saves ammo counts and coins into the loaded save, or a new one when none
        // loads; this needs the menu's BulletMenuManager to have been found.
        if (DataPersistence.instance != null)
        {
            GameData gameData = DataPersistence.instance.Load();
            if (gameData == null)
            {
                gameData = new GameData();
            }
            Dictionary <string, AmmoModel> ammoData = _bulletMenuManager.getStoreManager().getDefinedAmmo();
            gameData.updateAmmo(ammoData);
            gameData.totalCoins = _coinManager.getTotalCoins();
            DataPersistence.instance.Save(gameData);
        }
    }
}
