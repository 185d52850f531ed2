/*
 * Loads every Sprite under the Resources path SPRITES_LOCATION in Awake, so callers in Start get a
 * filled array.
 */
using UnityEngine;

public class SpritesLoader : MonoBehaviour {
    public string SPRITES_LOCATION = "Sprites/Bullets";
    private Sprite[] sprites;

    void Awake() {
        sprites = Resources.LoadAll<Sprite>(SPRITES_LOCATION);
    }
    
    public Sprite[] getLoadedSprites() {
        if (sprites == null) {
            Debug.LogError("Sprites Array is null");
        }
        return sprites;
    }
}
