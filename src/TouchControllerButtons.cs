/*
 * Turns touches on on-screen objects into player and gun actions. Each frame Update casts a
 * zero-length 2D ray at the world position of every touch and acts on the name of the object hit.
 * A touch that begins calls the press action, and a touch that ends calls the matching release.
 * When there are no touches, or input is switched off, mobile builds reset the player's movement
 * every frame.
 */
using UnityEngine;

public class TouchControllerButtons : MonoBehaviour {

    private GameObject _goPlayer;
    private GameObject _goGun;
    private Gun _gun;
    private Player _player;
    private EnemyManager _enemyMGR;

    private string _buttonName;
    private bool _active = true;

    void Start() {
        _goPlayer       = GameObject.Find("Player");
        _goGun           = GameObject.Find("Gun");
        _enemyMGR       = GameObject.Find("EnemyManager").GetComponent<EnemyManager>();
        _buttonName     = gameObject.name;
        
        if (_goPlayer != null && _goGun != null) {
            _player     = _goPlayer.GetComponent<Player>();
            _gun        = _goGun.GetComponent<Gun>();
        } else {
            Debug.LogError("Can't find: Player");
        }
    }

    void Update() {
        if (Input.touchCount > 0 && _active) {
            for (int i = 0; i < Input.touchCount; ++i) {
                Touch touch = Input.GetTouch(i);
                // A zero direction makes the cast test only the point itself, so hit holds the
                // collider under the finger, if there is one.
                RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(touch.position), Vector2.zero);

                //If touched, begin processed the job
                if (touch.phase == TouchPhase.Began) {
                    processEvent(hit);
                }

                //If finished touching the button
                if (touch.phase == TouchPhase.Ended) {
                    processEndedEvent(hit);
                }
            }
        } else {
            // This branch also runs while setActive(false) is in force, so disabling touches keeps
            // resetting movement on mobile.
            if(Application.isMobilePlatform) {
                //When user doesn't touch the button
                noEvent();
            }
        }
    }

    private void processEvent(RaycastHit2D hit) {
        if (hit.transform == null) {
            return;
        }
        
        string buttonName = hit.transform.gameObject.name;
        switch (buttonName) {
            case "MoveLeft":
                _player.MoveLeft();
                break;

            case "MoveRight":
                _player.MoveRight();
                break;

            case "ButtonFire":
                _gun.startFiring();
                break;

            case "ButtonJump":
                _player.Jump();
                break;

            case "ButtonBomb":
                _gun.startBombing();
                break;

            case "ButtonPunch":
                _player.showCayetano();
                _gun.startPunching();
                break;
        }
    }

    /// <summary>
    /// Only movement and jump have release actions. Fire, bomb and any other name do nothing here.
    /// </summary>
    private void processEndedEvent(RaycastHit2D hit) {
        if (hit.transform == null) {
            return;
        }
        
        string buttonName = hit.transform.gameObject.name;
        switch (buttonName) {
            case "MoveLeft":
                _player.SetMoveLeft(false);
                break;

            case "MoveRight":
                _player.SetMoveRight(false);

                break;

            case "ButtonFire":
                break;

            case "ButtonJump":
                _player.SetJump(false);
                break;

            case "ButtonBomb":
                break;

        }
    }

    private void noEvent() {
        Debug.Log("[+]noEvent");
        _player.ResetMovement();

        Debug.Log("[-]noEvent");
    }

    /// <summary>
    /// Setting this to false stops touch handling from the next Update on.
    /// </summary>
    public void setActive(bool active) {
        _active = active;
    }
}
