/*
 * Handles a click on a social media entry according to buttonStatus, using the saved game data or
 * a fresh one when none loads. Like calls the manager's like and saves the claim status for this
 * id. Claim calls claim, adds coin to the coin total and saves it with the liked status. Liked
 * only logs.
 */
using UnityEngine;

public class SocialMediaButton : MonoBehaviour {

	public SocialMediaStatus buttonStatus ;
	public int id;
	public int coin;
	public string url;
	
	private GameObject _goSocialMedia;
	private GameObject _goCoin;
	private SocialMediaManager _socialMediaManager;
	private CoinsManager _coinsManager;

	void Awake()
	{
		_goCoin = GameObject.Find("CoinsManager");
		_goSocialMedia = GameObject.Find("SocialMediaManager");
		if (_goSocialMedia != null) {
			_socialMediaManager = _goSocialMedia.GetComponent<SocialMediaManager>();
			// The coins manager is looked up only when the social media manager object exists.
			_coinsManager = _goCoin.GetComponent<CoinsManager>();
		}
	}

	void OnMouseDown()
	{
		GameData gameData = DataPersistence.instance.Load();
		if (gameData == null) {
			gameData = new GameData();
		}
	
		switch(buttonStatus)
		{
		case SocialMediaStatus.Like:
			_socialMediaManager.like(id);
			gameData.setSocialMediaClaimStatus(id);
			DataPersistence.instance.Save(gameData);
			break;
		case SocialMediaStatus.Claim:
			_socialMediaManager.claim(id);
			_coinsManager.addCoin(coin);
			gameData.totalCoins = _coinsManager.getTotalCoins();
			gameData.setSocialMediaLikedStatus(id);
			DataPersistence.instance.Save(gameData);
			break;
		case SocialMediaStatus.Liked:
			Debug.Log("Liked");
			break;
		}

	}
}
