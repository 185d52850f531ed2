/*
 * Provides on-screen controls for desktop. Each button object uses its name to route a click to a
 * Player or Gun action, and releasing a move or jump button resets the player's movement. On
 * mobile platforms Start skips setup and both mouse handlers do nothing.
 */
using UnityEngine;

public class ControllerButtons : MonoBehaviour {

	private GameObject _goPlayer;
	private GameObject _goGun;
	private Gun _gun;
	private Player _player;
	private EnemyManager _enemyMGR;
	private string _buttonName;

	// Use this for initialization
	void Start () {
		//Apply only the standalone platform...
		if (!Application.isMobilePlatform)
		{
			_goPlayer = GameObject.Find ("Player");
			_goGun = GameObject.Find ("Gun");
			_enemyMGR = GameObject.Find ("EnemyManager").GetComponent<EnemyManager> ();
			_buttonName = gameObject.name;
			if(_goPlayer != null && _goGun != null) {
				_player = _goPlayer.GetComponent<Player> ();
				_gun = _goGun.GetComponent<Gun> ();
			} else {
				Debug.LogError ("Can't find: Player");
			}
		} 
	}

	void OnMouseDown(){
		if (!Application.isMobilePlatform) {
			processEvent (_buttonName);
		}
	}

	void processEvent(string buttonName){
		//Ignore the controls while the game results are shown.
		GameObject resultsPopUp = GameObject.Find ("GameResultsPopUp");
		// Input is dropped while an active "GameResultsPopUp" is found; if none is found, play
		// continues.
		bool isResultsShown = resultsPopUp != null ? resultsPopUp.activeInHierarchy : false;
		if (isResultsShown) {
			return;
		}

		switch (buttonName) {
		case "MoveLeft":
			_player.MoveLeft ();
			break;
		case "MoveRight":
			_player.MoveRight ();
			break;
		case "ButtonFire":
			_gun.startFiring ();
			break;
		case "ButtonJump":
			_player.Jump ();
			break;
		case "ButtonBomb":
			_gun.startBombing ();
			break;
		case "ButtonPunch":
			// A punch both shows the helper on the Player and starts the Gun's punch.
			_player.showCayetano ();
			_gun.startPunching ();
			break;
		}
	}

	void OnMouseUp(){
		if (!Application.isMobilePlatform) {
			// Fire, bomb and punch buttons have no release action.
			if (_buttonName.Equals ("MoveLeft") || _buttonName.Equals ("MoveRight") || _buttonName.Equals ("ButtonJump")) {
				_player.ResetMovement ();
			}
		}
	}
}
