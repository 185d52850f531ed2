/*
 * Builds a grid of social media entries from saved game data and swaps each entry's button as the
 * player acts on it. Start loads the entries into the list, then displaySocialMedia lays them out
 * in rows and addMedia creates a sprite plus a button below it for each one. like and claim find
 * an entry by id, set a flag on it, destroy the object named "button_<id>" and put a copy of
 * another button prefab in the same place. Sprites come from the SpritesLoader on the same object
 * and are matched by the entry's name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SocialMediaManager : MonoBehaviour {
    /// <summary>
    /// Entries in save-data order. like, claim and the sprite lookup all search it by id from the
    /// start, so the first entry with a given id wins.
    /// </summary>
    private List<SocialMediaModel> DEFINED_SOCIAL_MEDIA = new List<SocialMediaModel>();
    
    private SpritesLoader _spritesLoader;
    private Sprite[] _spritesMedia;

    private GameObject _goCoinValue;
    private CoinsManager _coinsManager;

    public GameObject btnLike;
    public GameObject btnLiked;
    public GameObject btnClaim;
    /// <summary>
    /// Entries per row. displaySocialMedia starts a new row after every col-th entry.
    /// </summary>
    private int col = 4;

    // Use this for initialization
    void Start () {
        DEFINED_SOCIAL_MEDIA = new List<SocialMediaModel>();
        _spritesLoader      = GetComponent<SpritesLoader>();
        // Relies on the SpritesLoader having filled its array in Awake, which Unity runs before
        // any Start.
        _spritesMedia       = _spritesLoader.getLoadedSprites();

        // Without a persistence instance the list stays empty and displaySocialMedia creates
        // nothing.
        if (DataPersistence.instance != null) {
            GameData data = DataPersistence.instance.Load();
            fetchSocialMediaData(data);
        }
        displaySocialMedia();
    }

    private void fetchSocialMediaData(GameData newData) {
        SocialMediaModel[] socMedia  = newData.getSocialMedia();
        foreach (SocialMediaModel media in socMedia) {
            DEFINED_SOCIAL_MEDIA.Add(media);
        }
    }

    /// <summary>
    /// Opens the entry's url, sets its claim flag and replaces its current button with a copy of
    /// btnClaim at the same position. The old button must still have the name that addMedia or an
    /// earlier swap gave it, since GameObject.Find returns null otherwise.
    /// </summary>
    public void like(int id) {
        for (int i = 0; i < DEFINED_SOCIAL_MEDIA.Count; i ++) {
            SocialMediaModel media = DEFINED_SOCIAL_MEDIA[i];
            if(id == media.id) {
                //Open url
                Application.OpenURL(media.url);

                GameObject button = GameObject.Find("button_"+media.id);
                Vector3 position  = button.transform.position;
                Destroy(button);

                DEFINED_SOCIAL_MEDIA[i].claim = true;
                // The values are written onto the btnClaim template itself, so the clone made by
                // Instantiate starts with this entry's id, status, coins and url.
                SocialMediaButton newSocBtn   = btnClaim.GetComponent<SocialMediaButton>();
                newSocBtn.id                  = media.id;
                newSocBtn.buttonStatus        = SocialMediaStatus.Claim;
                newSocBtn.coin                = media.freeCoins;
                newSocBtn.url                 = media.url;

                GameObject clone              = Instantiate(btnClaim, position, this.gameObject.transform.rotation);
                clone.name                    = "button_" + media.id;
                clone.transform.parent        = this.gameObject.transform;
                break;
            }
        }
    }

    /// <summary>
    /// Mirrors like, but sets the liked flag, swaps in a copy of btnLiked and opens no url.
    /// </summary>
    public void claim(int id) {
        for (int i = 0; i < DEFINED_SOCIAL_MEDIA.Count; i ++) {
            SocialMediaModel media = DEFINED_SOCIAL_MEDIA[i];
            if(id == media.id) {
                GameObject button  = GameObject.Find("button_"+media.id);

                Vector3 position   = button.transform.position;
                Destroy(button);

                DEFINED_SOCIAL_MEDIA[i].liked = true;
                SocialMediaButton newSocBtn   = btnLiked.GetComponent<SocialMediaButton>();
                newSocBtn.id                  = media.id;
                newSocBtn.buttonStatus        = SocialMediaStatus.Liked;
                newSocBtn.coin                = media.freeCoins;
                newSocBtn.url                 = media.url;

                GameObject clone              = Instantiate(btnLiked, position, this.gameObject.transform.rotation);
                clone.name                    = "button_" + media.id;
                clone.transform.parent        = this.gameObject.transform;
                break;
            }
        }
    }

    private Sprite getSocialMediaSprite(int id) {
        for (int i = 0; i < DEFINED_SOCIAL_MEDIA.Count; i ++) {
            SocialMediaModel media = DEFINED_SOCIAL_MEDIA[i];
            if(id == media.id){
                return getSprite(media.name);
            }
        }
        return null;
    }

    /// <summary>
    /// Lays the entries out in rows of col. With col 4 and the manager at x, the first row sits at
    /// y+6.5 with x-14, x-5, x+4 and x+13, and the fifth entry goes back to x-14 at y-6.5.
    /// </summary>
    private void displaySocialMedia() {
        float newX  = this.gameObject.transform.position.x - 14f;
        float newY  = this.gameObject.transform.position.y + 6.5f;
        float newZ  = this.gameObject.transform.position.z + 1f;
        
        int count = 1;
        foreach (SocialMediaModel media in DEFINED_SOCIAL_MEDIA) {
            Vector3 v3 = new Vector3(newX, newY, newZ);
            addMedia(v3, media);
            
            if((count % col) == 0) {
                newX  = this.gameObject.transform.position.x - 14f;
                newY  = newY - 13f;
            } else {
                newX  = newX + 9f;
            }
            count++;
        }
    }

    /// <summary>
    /// Creates the entry's sprite object, then places its button below it, with both as children of
    /// this object. The button's y is lowered by half the sprite's rendered height plus 2.5, so a
    /// sprite 4 units tall puts the button 4.5 below the sprite's centre.
    /// </summary>
    private void addMedia(Vector3 v3, SocialMediaModel media) {
        GameObject objClone                     = new GameObject();
        objClone.name                           = "sprite_"+media.id;
        objClone.AddComponent<SpriteRenderer>();
        SpriteRenderer _sr                      = objClone.GetComponent<SpriteRenderer>();
        _sr.sprite                              = getSocialMediaSprite(media.id);
        _sr.sortingOrder                        = 1;
        objClone.transform.position             = v3;
        objClone.transform.localScale           = new Vector3(1.3f, 1.3f, 1.3f);
        objClone.transform.parent               = this.gameObject.transform;


        // Bounds are read after the 1.3 scale is applied, so the offset uses the scaled height.
        Renderer rend       = objClone.GetComponent<Renderer>();
        float btnyVector    = rend.bounds.size.y / 2;
        btnyVector          = btnyVector + 2.5f;
        
        v3.y               -= btnyVector;

        // As in like and claim, the fields are set on the chosen template before Instantiate so
        // that the clone carries them.
        GameObject btn                     = getSocialMediaButton(media);
        SocialMediaButton _scMediaButton   = btn.GetComponent<SocialMediaButton>();
        _scMediaButton.id                  = media.id;
        _scMediaButton.buttonStatus        = getSocialMediaButtonStatus(media);
        _scMediaButton.coin                = media.freeCoins;
        _scMediaButton.url                 = media.url;

        GameObject btnClone                 = Instantiate(btn, v3, this.gameObject.transform.rotation);
        btnClone.name                       = "button_"+media.id;
        btnClone.transform.parent           = this.gameObject.transform;
    }

    private Sprite getSprite(string spriteName) {
        Sprite sprite = null;
        for (int i = 0; i < _spritesMedia.Length; i ++) {
            if (_spritesMedia[i].name.Equals(spriteName)) {
                sprite = _spritesMedia[i];
                break;
            }
        }
        return sprite;
    }

    /// <summary>
    /// liked is checked first, so an entry with both flags set gets btnLiked. Only the like button
    /// gets its text set, to the coin amount.
    /// </summary>
    private GameObject getSocialMediaButton(SocialMediaModel media) {
        if(media.liked) {
            return btnLiked;
        }

        if(media.claim) {
            return btnClaim;
        }

        TextMesh btnTextMesh  = btnLike.GetComponent<TextMesh>();
        btnTextMesh.text      = media.freeCoins + string.Empty;
        return btnLike;
    }

    /// <summary>
    /// Checks the flags in the same order as getSocialMediaButton, so a button's status matches the
    /// template chosen for it.
    /// </summary>
    private SocialMediaStatus getSocialMediaButtonStatus(SocialMediaModel media) {
        if(media.liked) {
            return SocialMediaStatus.Liked;
        }
        if(media.claim) {
            return SocialMediaStatus.Claim;
        }
        return SocialMediaStatus.Like;
    }
}

[Serializable]
public class SocialMediaModel {
    public int id;
    public string name;
    public int freeCoins;       
    public string url;

    public bool liked;   
    public bool claim;

    public int displayRow;
}
