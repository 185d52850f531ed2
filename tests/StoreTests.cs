/*
 * Exercises the in-mission store and the free-coins screen: buying packs against the coin balance,
 * the counters and buttons that follow, and what is saved on closing or quitting. It also covers
 * the like, claim, liked flow for social entries. Each test starts a Cebu mission on a fresh save
 * with 500 coins.
 */
using System.IO;
using System.Linq;
using Stubs;
using UnityEngine;
using Xunit;

public class StoreTests : Play
{
	/// <summary>
	/// Names of the store menu's direct children, to see which rows are built and which are
	/// cleared.
	/// </summary>
	static string[] MenuChildren() { return Find("MenuBG").transform.Cast<Transform>().Select(t => t.name).ToArray(); }

	[Fact]
	public void StoreListsTheAmmoSellsPacksAndSavesOnClose()
	{
		PlayMission("Cebu");
		// With the save gone, closing the store writes a new one.
		File.Delete(Path.Combine(dataPath, "duterte.dat"));
		// Pressing dims the store button to half alpha and releasing restores it; opening the
		// store sets the time scale to 0.
		Do("down StoreDisplay");
		Assert.Equal(0.5f, Find("StoreDisplay").GetComponent<Renderer>().material.color.a);
		Do("up StoreDisplay");
		Assert.Equal(1f, Find("StoreDisplay").GetComponent<Renderer>().material.color.a);
		Assert.Equal(0, Time.timeScale);
		string[] headers = { "Icon", "Name", "Damage", "Total", "Cost", "Buy Now" };
		Assert.Equal(headers, MenuChildren().Where(headers.Contains));
		Assert.True(Find("MenuBG/Icon").transform.position.y > Find("bullet_apple").transform.position.y);
		Assert.Equal("2", Text("bullet_damage_apple"));
		Assert.Equal("0", Text("bullet_count_apple"));
		Assert.Equal("50", Text("bullet_price_apple"));
		Assert.Equal("25", Text("bullet_price_watermelon"));
		Assert.Equal("apple", Find("MenuBG/apple").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Null(Find("bullet_soybean"));

		// An apple pack gives 25 for 50 coins, 500 - 50 = 450; a watermelon pack gives 5 for 25,
		// leaving 425.
		Do("click buynow_cart_apple");
		Assert.Equal("25", Text("bullet_count_apple"));
		Assert.Equal("450", Text("CoinValue"));
		Assert.Equal("x 25", Text("BulletDisplay/Counter"));
		Do("click buynow_cart_watermelon");
		Assert.True(Find("ButtonBomb").activeSelf);
		Assert.Equal("425", Text("CoinValue"));

		Do("click CloseBtn");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Find("MenuBG").activeSelf);
		// Closing removes the built rows, leaving only CloseBtn, and writes coins and ammo to the
		// save.
		Assert.Equal(new[] { "CloseBtn" }, MenuChildren());
		GameData save = Save;
		Assert.Equal(425, save.totalCoins);
		Assert.Equal(25, save.getAmmo()[1].count);
		Assert.Equal(5, save.getAmmo()[3].count);

		Do("click StoreDisplay");
		// Reopening builds a single header row again and shows the count bought earlier.
		Assert.Single(MenuChildren(), "Icon");
		Assert.Equal("25", Text("bullet_count_apple"));
	}

	[Fact]
	public void StoreRefusesWhatTheCoinsDoNotCover()
	{
		PlayMission("Cebu");
		// 49 coins is one short of an apple pack, so the purchase is refused.
		CoinsManager.setTotalCoins(49);
		Do("click StoreDisplay", "click buynow_cart_apple");
		Assert.Equal("0", Text("bullet_count_apple"));
		Assert.Equal(49, Find("CoinsManager").GetComponent<CoinsManager>().getTotalCoins());
		Assert.Equal("x unlimited", Text("BulletDisplay/Counter"));
	}

	[Fact]
	public void FreeCoinsLikeThenClaimThenLiked()
	{
		PlayMission("Cebu");
		Do("click GETFREECOINS");
		Assert.Equal("SocialMedia", Scene);
		// Cebu is recorded as the last level, which changeToPreviousLevel returns to later.
		Assert.Equal("Cebu", LevelManager.getLastLevel());
		Assert.Equal(new Vector3(-14, 6.5f, 1), Find("sprite_1").transform.position);
		Assert.Equal(new Vector3(13, 6.5f, 1), Find("sprite_4").transform.position);
		Assert.Equal(new Vector3(-14, -6.5f, 1), Find("sprite_5").transform.position);
		Assert.Equal("RodyDuterte", Find("sprite_3").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(SocialMediaStatus.Like, Find("button_3").GetComponent<SocialMediaButton>().buttonStatus);
		// Entries form a grid from x -14 to 13 with a second row at y -6.5; button_5 sits at -6.5
		// - 0.65 - 2.5 = -9.65.
		Assert.Equal(-6.5f - 0.65f - 2.5f, Find("button_5").transform.position.y, 3);

		// The first click opens the page and saves claim. The second pays 200, 500 + 200 = 700,
		// and saves liked. A third pays nothing.
		Do("click button_3");
		Assert.True(Logged("[OpenURL] https://www.facebook.com/rodyduterte"));
		Assert.Equal(SocialMediaStatus.Claim, Find("button_3").GetComponent<SocialMediaButton>().buttonStatus);
		Assert.True(Save.getSocialMedia()[2].claim);

		Do("click button_3");
		Assert.Equal(SocialMediaStatus.Liked, Find("button_3").GetComponent<SocialMediaButton>().buttonStatus);
		Assert.Equal("700", Text("CoinValue"));
		Assert.True(Save.getSocialMedia()[2].liked);
		Assert.Equal(700, Save.totalCoins);
		Do("click button_3");
		Assert.Equal(700, Save.totalCoins);

		Do("click Back");
		Assert.Equal("Missions", Scene);
		LevelManager.changeToPreviousLevel();
		Do("wait 0.1");
		Assert.Equal("Cebu", Scene);
	}

	[Fact]
	public void QuittingSavesTheAmmoAndTheSaveRoundTrips()
	{
		PlayMission("Cebu");
		Do("click StoreDisplay", "click buynow_cart_carrot", "click CloseBtn", "click ButtonFire");
		// Quitting saves the ammo: one carrot shot from the pack of 25 leaves 24.
		Do("quit");
		Assert.Equal(24, Save.getAmmo()[2].count);

		GameData data = Save;
		data.totalCoins = 7;
		data.setMissionTotalKills("Makati", 12);
		DataPersistence.instance.Save(data);
		Assert.Equal(7, Save.totalCoins);
		Assert.Equal(12, Save.getMissionData("Makati").totalKills);
		Assert.True(File.Exists(Path.Combine(dataPath, "duterte.dat")));
	}
}
