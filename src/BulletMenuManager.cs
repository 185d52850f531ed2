/*
 * Builds and tears down an in-world ammo shop. Awake finds the StoreManager. Start caches the ammo
 * definitions and the Gun, then hides its own GameObject. openMenu fetches the loaded sprites and
 * lays out, as child objects, a header row and then one row per ammo entry: sprite, name, damage,
 * count, pack price and buy button. removeBullets destroys those children except the names in
 * excludeObjects. updateAmmoDisplay adds bought ammo through the StoreManager, tells the Gun, and
 * rewrites the matching count text, which it finds by its "bullet_count_" name.
 */
using System.Collections.Generic;
using UnityEngine;

public class BulletMenuManager : MonoBehaviour {

	private StoreManager _storeMGR;
	private Gun _gun;

	//Bullet Menu
	Dictionary<string, AmmoModel> _bulletItems;
	Sprite[] _sprites;

	/// <summary>
	/// Pack sizes. A "BULLET" row's shown price and its buy button's quantity use 25; every other
	/// type uses 5.
	/// </summary>
	private int defaultBuyBulletQuantity = 25;
	private int defaultBuyBombQuantity = 5;
	public GameObject bulletBuyNowPrefab;
	public GameObject bombBuyNowPrefab;
	/// <summary>
	/// Child names that removeBullets keeps; any child of this object with another name is
	/// destroyed.
	/// </summary>
	public List<string> excludeObjects;

	void Awake(){
		_storeMGR = GameObject.Find ("StoreManager").GetComponent<StoreManager>();
		// Setting Time.timeScale to 1 undoes any earlier pause that scaled time to zero.
		Time.timeScale = 1;
	}

	// Use this for initialization
	void Start () {
		_bulletItems = _storeMGR.getDefinedAmmo ();
		_gun = GameObject.Find ("Gun").GetComponent<Gun> ();
		// The menu starts hidden. The dictionary and Gun are cached first because Start does not
		// run again for this object.
		gameObject.SetActive (false);
	}

	private void displayHeaders(){
		List<string> headers = new List<string> (){"Icon", "Name", "Damage", "Total", "Cost", "Buy Now"};
		// Each header steps 5 units right before it is placed, so the six headers land at offsets
		// -15, -10, -5, 0, +5 and +10 from the menu's x. The first five line up with the row
		// columns in displayBullets; the buy buttons sit at +12.
		float headers_startingX = gameObject.transform.position.x - 20f;
		// Headers and rows share the base y+9. Each row moves down 3 before drawing, so the first
		// row sits at y+6 and the second at y+3.
		float Y_Position = gameObject.transform.position.y + 9f;
		// z-1 places the text one unit toward negative Z from the menu object.
		float Z_Position = gameObject.transform.position.z - 1f;

		string lastHeader = headers [headers.Count - 1];
		foreach(string header in headers) {
			headers_startingX = headers_startingX + 5f;
			Vector3 pos = new Vector3 (headers_startingX, Y_Position, Z_Position);
			addHeaderText (header, header, pos);
		} 
	}

	private void displayBullets(){
		float startingX = gameObject.transform.position.x - 15f;
		float Y_Position = gameObject.transform.position.y + 9f;
		float Z_Position = gameObject.transform.position.z - 1f;
		Debug.Log ("Default Z-axis: " + Z_Position);

		foreach(KeyValuePair<string, AmmoModel> item in _bulletItems){
			AmmoModel modelItem = null;
			_bulletItems.TryGetValue (item.Key, out modelItem);
			// Entries with an empty Type, and the "soybean" entry, get no row and do not move Y
			// down.
			if (string.IsNullOrEmpty (modelItem.Type) || modelItem.Name.Equals("soybean")) {
				//Skip it!
			} else {
				Y_Position = Y_Position - 3f;
				Vector3 v3 = new Vector3 (startingX, Y_Position, Z_Position);
				// The icon is looked up by the lower-cased ammo name.
				addSprite (modelItem.Name, v3);

				v3.x = startingX + 5f;
				// Child names embed the ammo name. updateAmmoDisplay later finds the count text
				// through the "bullet_count_" prefix.
				addText ("bullet_" + modelItem.Name, modelItem.Name, v3);

				v3.x = startingX + 10f;
				addText ("bullet_damage_" + modelItem.Name, modelItem.Damage + string.Empty, v3);

				v3.x = startingX + 15f;
				addText ("bullet_count_" + modelItem.Name, modelItem.Count + string.Empty, v3);

				v3.x = startingX + 20f;
				int price = modelItem.Price;
				// The shown price is unit price times pack size. For example, Price 2 shows 50 for
				// a "BULLET" and 10 for any other type.
				if (modelItem.Type.Equals ("BULLET")) {
					price = price * defaultBuyBulletQuantity;
				} else {
					price = price * defaultBuyBombQuantity;
				}
				addText ("bullet_price_" + modelItem.Name, price + string.Empty, v3);

				v3.x = startingX + 27f;
				// The buy button sits at startingX+27, which is the menu's x+12.
				addBuyCart (modelItem, v3);
			} //End of Else
		} // End of foreach
	}

	public void openMenu(){
		// Sprites are fetched on every open so that getSprite searches the current array.
		_sprites = _storeMGR.getLoadedSprites ();

		// Rows are added on top of any already present; removeBullets is what clears them.
		displayHeaders ();
		displayBullets ();
	}

	//To revert to the past textures
	public void removeBullets(){
		foreach (Transform item in gameObject.transform ) {
			if(excludeObjects.Contains(item.name)){
				//Skip it!
			} else {
				//Sprite or Text objects
				Destroy (item.gameObject);
			}
		}
	}

	public void updateAmmoDisplay(string ammoName, int quantity, string type){
		// The store is updated first so that getAmmoCount returns the new total.
		_storeMGR.AddAmmo (ammoName, quantity, type);
		_gun.updateCurrentBulletOrBomb (type);
		int count = _storeMGR.getAmmoCount (ammoName);

		//Update the display too.
		string countObjectName = "bullet_count_" + ammoName;
		// GameObject.Find only sees active objects. While the menu is hidden the text is skipped,
		// and only the store and the Gun change.
		GameObject go = GameObject.Find (countObjectName);
		if (go != null) {
			TextMesh countDisplay = go.GetComponent<TextMesh> ();
			countDisplay.text = count + string.Empty;
		}
	}

	/// <summary>
	/// Linear search by exact name. With no match it returns null, which leaves the SpriteRenderer
	/// blank. _sprites must already be set by openMenu.
	/// </summary>
	private Sprite getSprite(string spriteName){
		Sprite returnResult = null;
		for (int i = 0; i < _sprites.Length; ++i) {
			if (_sprites [i].name.Equals (spriteName)) {
				returnResult = _sprites [i];
				break;
			}
		}
		return returnResult;
	}
	private void addSprite(string bulletName, Vector3 v3){
		if (!string.IsNullOrEmpty (bulletName)) {
			bulletName = bulletName.ToLower ();
		}

		Sprite sprite = getSprite (bulletName);
	
		GameObject obj = new GameObject ();
		obj.name = bulletName;
		obj.AddComponent<SpriteRenderer> ();
		SpriteRenderer rend = obj.GetComponent<SpriteRenderer> ();
		rend.sprite = sprite;

		obj.transform.position = v3;
		// Icons are drawn at half scale.
		obj.transform.localScale = new Vector3 (.5f, .5f, .5f);
		obj.transform.parent = gameObject.transform; 
		// Sorting order 1 draws the icon above order-0 renderers in the same sorting layer.
		rend.sortingOrder = 1;

	}
	private void addHeaderText(string objName, string text, Vector3 v3){
		GameObject obj = new GameObject ();
		obj.name = objName;
		obj.AddComponent<TextMesh> ();
		TextMesh textMesh = obj.GetComponent<TextMesh> ();
		textMesh.text = text;
		textMesh.anchor = TextAnchor.MiddleCenter;
		textMesh.alignment = TextAlignment.Center;
		textMesh.color = Color.red;

		obj.transform.position = v3;
		obj.transform.parent = gameObject.transform; 
	}

	private void addText(string objName, string text, Vector3 v3){
		GameObject obj = new GameObject ();
		obj.name = objName;
		obj.AddComponent<TextMesh> ();
		TextMesh textMesh = obj.GetComponent<TextMesh> ();
		textMesh.text = text;
		textMesh.anchor = TextAnchor.MiddleCenter;
		textMesh.alignment = TextAlignment.Center;

		obj.transform.position = v3;
		obj.transform.parent = gameObject.transform; 
	}

	private void addBuyCart(AmmoModel model, Vector3 v3){
		string objectName = "buynow_cart_" + model.Name;
		string type = model.Type;
		GameObject buyNowSprite = getBuyNowSprite (type);
		// The values are written onto the referenced prefab object before Instantiate clones it.
		// The clone therefore carries this row's values, and the prefab keeps those of the last
		// row. The price passed on is the unit Price, not the pack total shown in the text.
		AmmoBuyNow ammoBuyNow = buyNowSprite.GetComponent<AmmoBuyNow> ();
		ammoBuyNow.ammoName = model.Name;
		ammoBuyNow.price = model.Price;
		ammoBuyNow.quantity = getDefaultQuantity (type);
		ammoBuyNow.type = model.Type;

		var obj = Instantiate(buyNowSprite, v3, gameObject.transform.rotation);
		obj.name = objectName;
		obj.transform.parent = gameObject.transform; 
	}

	private GameObject getBuyNowSprite(string ammoType){
		GameObject obj;
		// Any type other than "BULLET" gets the bomb prefab.
		if (ammoType.Equals ("BULLET")) {
			obj = bulletBuyNowPrefab;
		} else {
			obj = bombBuyNowPrefab;
		}
		return obj;
	}

	private int getDefaultQuantity(string ammoType){
		int i = 0;
		if (ammoType.Equals ("BULLET")) {
			i = defaultBuyBulletQuantity;
		} else {
			i = defaultBuyBombQuantity;
		}
		return i;
	}

	public StoreManager getStoreManager(){
		return _storeMGR;
	}
}
