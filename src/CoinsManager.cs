/*
 * Keeps one coin balance, starting at 500, in a static field shared by every instance, and mirrors
 * it in a TextMesh named "CoinValue". Awake spawns the icon and that text when a prefab is
 * assigned. The other methods change or read the balance and refresh the text by finding it by
 * name.
 */
using UnityEngine;

public class CoinsManager : MonoBehaviour {

	/// <summary>
	/// Because the field is static, every CoinsManager sees the same balance and it survives scene
	/// loads within the running process.
	/// </summary>
	static int _coins=500;

	public GameObject coinPrefab;

	// Use this for initialization
	void Awake () {
		if (coinPrefab != null) {
			displayCoin ();
		}
	}

	public void updateCoin(int cost){
		GameObject coinNumber = GameObject.Find ("CoinValue");
		if (coinNumber != null) {
			// updateCoin only deducts when the "CoinValue" text exists; with no display the
			// balance is left unchanged. addCoin always adds.
			_coins = _coins - cost;

			TextMesh displayOfBalance = coinNumber.GetComponent<TextMesh> ();
			displayOfBalance.text = _coins + string.Empty;
		}
	}

	public void addCoin(int coin){
		_coins = _coins + coin;

		GameObject coinNumber = GameObject.Find ("CoinValue");
		if (coinNumber != null) {
			TextMesh displayOfBalance = coinNumber.GetComponent<TextMesh> ();
			displayOfBalance.text = _coins + string.Empty;
		}
	}

	//Check if there is enough gold balance in the account
	public bool checkBalance(int cost){
		bool result = false;
		// An equal balance passes, so 500 coins can pay a cost of 500.
		if (_coins >= cost) {
			result = true;
		}
		return result;
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void displayCoin(){
		float iconPositionX = gameObject.transform.position.x;
		float Y_Position = gameObject.transform.position.y + 1.2f;
		float Z_Position = gameObject.transform.position.z;
		Vector3 vector3 = new Vector3 (iconPositionX, Y_Position, Z_Position);


		var obj = Instantiate(coinPrefab, vector3, gameObject.transform.rotation);
		obj.name = "Icon";
		obj.transform.parent = gameObject.transform; 

		//reusing variable to display coins onto the gui.
		vector3.x = vector3.x + 1.3f;
		GameObject coinNumber = new GameObject ();
		coinNumber.name = "CoinValue";
		coinNumber.AddComponent<TextMesh> ();
		TextMesh textMesh = coinNumber.GetComponent<TextMesh> ();
		textMesh.text = _coins + string.Empty;
		Debug.Log ("Coins: " + _coins);
		textMesh.anchor = TextAnchor.MiddleLeft;
		textMesh.alignment = TextAlignment.Left;
		coinNumber.transform.position = vector3;
		coinNumber.transform.parent = gameObject.transform; 
	}

	public void addRewardCoins(int totalRewardCoins){
		// The text is not refreshed here; refreshCoinDisplay brings it up to date.
		_coins = _coins + totalRewardCoins;
	}

	public void refreshCoinDisplay(){
		GameObject coinNumber = GameObject.Find ("CoinValue");
		if (coinNumber != null) {
			TextMesh displayOfBalance = coinNumber.GetComponent<TextMesh> ();
			displayOfBalance.text = _coins + string.Empty;
		}
	}

	public int getTotalCoins(){
		return _coins;
	}

	public static void setTotalCoins(int coins){
		// Negative values are ignored and the balance stays as it was.
		if (coins >= 0) {
			_coins = coins;
		}
	}
}
