/*
 * Spawns random scenery after this object leaves a collider tagged Building. OnTriggerExit2D sets
 * a flag. Each FixedUpdate then rolls a number, and on a hit it instantiates one prefab picked at
 * random from randomObjects and clears the flag, so at most one spawn follows each exit.
 */
using UnityEngine;

public class StaticUIManager : MonoBehaviour {

    /// <summary>
    /// Sized by the Length member of RandomGraphics, which gives eight slots.
    /// </summary>
    public GameObject[] randomObjects = new GameObject[(int)RandomGraphics.Length];

    private Player _player;
    private GameObject  _playerObj;
    
    private bool isStartMove;
    private bool isInstantiated;
    private bool isLanded;

    public bool isStartMoving() {
        return isStartMove;
    }
    
    // Use this for initialization
    void Start () {
        _playerObj = GameObject.Find("Player");

        if (_playerObj != null) {
            _player = _playerObj.GetComponent<Player>();
        } else {
            Debug.LogError("Player does not exists!");
        }
    }

    void OnTriggerExit2D(Collider2D collision) {
        string tag = collision.gameObject.tag;
        if (tag.Equals("Building")) {
            Debug.Log("IsLanded: true");
            isLanded = true;
        }
    }

    void FixedUpdate() {
        if (isLanded) {
            // The roll runs from 1 to 10, so a result of 2 or less is about a one-in-nine chance
            // on each physics step while the flag is set.
            float ran = Random.Range(1.0f, 10.0f);
            if (ran <= 2.0f) {
                Invoke("generateRandomObjects", 0.0f);
                isLanded = false;
            }
        }
    }

    private void generateRandomObjects() {
        // The int overload excludes the upper bound, so the index stays inside the array.
        int ranIndex        = Random.Range(0, randomObjects.Length);
        Instantiate(randomObjects[ranIndex]);
    }

    public enum RandomGraphics
    {
        Building = 0,
        Building_Medium = 1,
        Building_Small = 2,
        Monument = 3,
        Tree_Big = 4,
        Tree_Medium = 5,
        Tree_Small = 6,
        Tree_Smallest = 7,
        Length = 8
    }
}
