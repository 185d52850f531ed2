/*
 * Shop button that buys a batch of ammo when pressed, charging the price times the quantity
 * through CoinsManager and then telling BulletMenuManager to add the ammo. References are resolved
 * by scene object name in Awake, and the renderer is cached in Start. The button fades to half
 * opacity on press and back on release, whether or not the purchase went through.
 */
using UnityEngine;

public class AmmoBuyNow : MonoBehaviour {

	private GameObject _goCoinsManager;
	private CoinsManager _coinsManager;
	private GameObject _goBulletMenuManager;
	private BulletMenuManager _bulletMenuManager;
	private GameObject _gun;
	private Gun _gunScript;

	public int price;
	public int quantity;
	public string ammoName;
	public string type;

	private Renderer objectRenderer;

	// Use this for initialization
	void Start () {
		objectRenderer = gameObject.GetComponent<Renderer>();
	}

	void Awake(){
		_goCoinsManager = GameObject.Find ("CoinsManager");
		_goBulletMenuManager = GameObject.Find ("MenuBG");
		_gun = GameObject.Find ("Player/Gun");

		if (_gun != null) {
			_gunScript = _gun.GetComponent<Gun>();
		}

		if (_goCoinsManager != null) {
			_coinsManager = _goCoinsManager.GetComponent<CoinsManager>();
			_bulletMenuManager = _goBulletMenuManager.GetComponent<BulletMenuManager>();
		}
	}

	void OnMouseDown(){

		// For example price 5 and quantity 10 give a total of 50 coins, which is checked and then
		// deducted as one amount.
		int total = price * quantity;

		if (_coinsManager.checkBalance (total)) {
			_coinsManager.updateCoin(total);
			_bulletMenuManager.updateAmmoDisplay (ammoName, quantity, type);

			// A bought bomb also makes the gun show its bomb button.
			if(type.Equals("BOMB")){
				_gunScript.showBombButton();
			}

		} 

		animateOpacity (true);
	}

	void OnMouseUp(){
		animateOpacity (false);
	}

	/// <summary>
	/// Alpha 0.5 while held, 1 on release; skipped if no Renderer is attached.
	/// </summary>
	private void animateOpacity(bool onMouseDown){
		if (objectRenderer != null) {
			if(onMouseDown){
				objectRenderer.material.color = new Color (1f, 1f, 1f, .5F);
			}else{
				objectRenderer.material.color = new Color (1f, 1f, 1f, 1f);
			}
		}
	}
	
}
