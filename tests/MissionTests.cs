/*
 * Plays missions through the Play helpers and checks movement, scrolling scenery, enemies and
 * their shots, store ammo and bombs, the pool, the punch, pickups, the Makati boss and the results
 * screen. Enemies are made to appear by running back and forth. Hits are made by firing and then
 * colliding each shot with its target by hand, followed by a frame so the game reacts. MobileTests
 * repeats movement with the host in mobile mode.
 */
using System.Linq;
using Stubs;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

public class MissionTests : Play
{
	[Fact]
	public void MovingRunsTurnsJumpsAndScrollsTheScene()
	{
		PlayMission("Cebu");
		GameObject player = Find("Player");
		Vector2 frontOffset = Find("BG/Front").GetComponent<Renderer>().material.mainTextureOffset;
		float building = Find("Building").transform.position.x;

		Do("down MoveRight", "wait 1");
		Assert.True(player.transform.position.x > 4);
		Assert.True(Find("BG/Front").GetComponent<Renderer>().material.mainTextureOffset.x != frontOffset.x);
		Assert.True(Find("Building").transform.position.x < building - 4);
		Assert.True(Find("Camera").transform.position.x > 1);
		Assert.NotEqual(0, Find("Sun").transform.rotation.w - 1, 3);
		Assert.True(Find("Sky").GetComponent<Renderer>().material.mainTextureOffset.x > 0);
		Assert.True(Find("Clouds").GetComponent<Renderer>().sharedMaterial.GetTextureOffset("_MainTex").x > 0);
		Do("up MoveRight");
		Assert.Equal(0, player.GetComponent<Rigidbody2D>().velocity.x);

		Do("touch MoveLeft began", "wait 0.5");
		Assert.True(player.GetComponent<Rigidbody2D>().velocity.x < 0);
		Assert.Equal(180, player.transform.eulerAngles.y, 1);
		Do("touch MoveLeft ended", "wait 0.1");
		Assert.Equal(0, player.GetComponent<Rigidbody2D>().velocity.x);

		Do("click ButtonJump");
		Assert.True(player.GetComponent<Rigidbody2D>().velocity.y > 0);
		player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		// With vertical speed zeroed by hand and no ground contact since the last jump, a second
		// jump is refused; touching Ground allows the next one.
		Do("click ButtonJump");
		Assert.Equal(0, player.GetComponent<Rigidbody2D>().velocity.y);
		Do("collide Player Ground", "click ButtonJump");
		Assert.True(player.GetComponent<Rigidbody2D>().velocity.y > 0);

		// Past its bound the player is not moved again.
		player.transform.position = new Vector3(10, -4, 0);
		player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		Do("down MoveRight", "wait 0.5", "up MoveRight");
		Assert.Equal(10, player.transform.position.x, 3);

		int scenery = GameObject.FindGameObjectsWithTag("Building").Length;
		// Scenery leaving StaticUIManager's trigger adds one more Building within two seconds, and
		// leaving Destroyer's trigger removes it.
		Do("exit StaticUIManager Building", "wait 2");
		Assert.Equal(scenery + 1, GameObject.FindGameObjectsWithTag("Building").Length);
		Do("exit Destroyer Building");
		Assert.Null(GameObject.Find("Building"));
	}

	[Fact]
	public void EnemiesWalkInShootAndHurtThePlayerUntilTheMissionFails()
	{
		PlayMission("Cebu");
		GameObject shooter = SpawnEnemy("EnemyShooter(Clone)");
		float x = shooter.transform.position.x;
		// Shooters appear more than 30 units from the centre; after 3.5 s they are closer and have
		// fired a soybeanForEnemy.
		Assert.True(System.Math.Abs(x) > 30);
		Do("wait 3.5");
		Assert.True(System.Math.Abs(shooter.transform.position.x) < System.Math.Abs(x));
		GameObject bullet = GameObject.Find("soybeanForEnemy");
		Assert.NotNull(bullet);

		// One enemy shot costs one of three health points and one life icon, and the shot is
		// deactivated.
		Do("collide Player soybeanForEnemy");
		Assert.Equal(2, Find("Player").GetComponent<Health>().CurrentHealth);
		Assert.False(bullet.activeSelf);
		Assert.Equal(2, Count("Life(Clone)"));

		// Two body contacts take the last two points; the frame lets the results pop-up report the
		// failure.
		Engine.Collide(Find("Player"), shooter);
		Engine.Collide(Find("Player"), shooter);
		Engine.Frame();
		Assert.Equal("Mission Failed!", Text("GameResultsPopUp/MissionAccomplishedOrFailed"));
		Assert.Equal("Lives: 0", Text("GameResultsPopUp/LivesScore"));
		Assert.Equal(0, Count("Life(Clone)"));

		// A life picked up with no icon left puts one back where the first stands.
		Do("collide Player LifeUp");
		Assert.Equal(1, Count("Life(Clone)"));
		Assert.Equal(-19.5f, Find("Life(Clone)").transform.position.x, 3);
		Assert.False(Logged("Exception"));
	}

	[Fact]
	public void ShootingHurtsOrKillsAndCountedAmmoRunsOutToTheNextAndThenSoybean()
	{
		PlayMission("Cebu");
		GameObject enemy = SpawnEnemy();
		Do("click ButtonFire");
		GameObject bullet = GameObject.Find("soybean(Clone)");
		Assert.True(bullet.GetComponent<Rigidbody2D>().velocity.x > 0);
		// One soybean leaves this enemy at 1 health and still alive; the next kill brings the
		// counter to 1.
		Engine.Collide(bullet, enemy);
		Engine.Frame();
		Assert.Equal(1, enemy.GetComponent<Health>().CurrentHealth);
		Assert.False(bullet.activeSelf);
		// Assert.True on a GameObject uses Unity's bool conversion, which turns false once the
		// object is destroyed.
		Assert.True(enemy);
		KillEnemy();
		Assert.False(enemy);
		Assert.Equal("1", Text("NumberOfKills"));

		// A shot flies at the bullet's force wherever it is fired from.
		Find("Player").transform.position = new Vector3(9, -4, 0);
		Do("click MoveLeft", "click ButtonFire");
		// Clicking MoveLeft turns the player, so the shot leaves at -10 along x.
		Assert.Equal(-10, GameObject.Find("soybean(Clone)").GetComponent<Rigidbody2D>().velocity.x, 3);

		// Apple and carrot packs of 25 are bought. The 25th apple shot empties apples and the
		// counter shows the full carrot pack. After 25 carrots it falls back to unlimited
		// soybeans.
		Do("click StoreDisplay", "click buynow_cart_apple", "click buynow_cart_carrot", "click CloseBtn");
		Assert.Equal("x 25", Text("BulletDisplay/Counter"));
		Do("click ButtonFire");
		Assert.NotNull(GameObject.Find("apple(Clone)"));
		Assert.Equal("x 24", Text("BulletDisplay/Counter"));
		for (int i = 0; i < 24; i++) Do("click ButtonFire");
		Assert.Equal("x 25", Text("BulletDisplay/Counter"));
		Do("click ButtonFire");
		Assert.NotNull(GameObject.Find("carrot(Clone)"));
		for (int i = 0; i < 24; i++) Do("click ButtonFire");
		Assert.Equal("x unlimited", Text("BulletDisplay/Counter"));
		StoreManager store = Find("StoreManager").GetComponent<StoreManager>();
		Assert.Equal(0, store.getAmmoCount("apple") + store.getAmmoCount("carrot"));
	}

	[Fact]
	public void PoolHandsBackAFreedCopyWhateverLettersItsNameEndsIn()
	{
		PlayMission("Cebu");
		ObjectPoolerScript pool = ObjectPoolerScript.current;
		// A prefab named Bone is appended so the pool is tried with a name outside the game's
		// ammo. A handed-out copy, once deactivated, is the one returned next.
		pool.definedPooledObject = pool.definedPooledObject.Append(Engine.MakePrefab(new GameObject("Bone"))).ToArray();
		GameObject bone = pool.GetPooledObject("Bone");
		bone.SetActive(false);
		Assert.Same(bone, pool.GetPooledObject("Bone"));
	}

	[Fact]
	public void BombsExplodeOnContactAndKillWhileAnyAreHeld()
	{
		PlayMission("Cebu");
		Assert.False(Find("ButtonBomb").activeSelf);
		Do("click StoreDisplay", "click buynow_cart_watermelon", "click CloseBtn");
		Assert.True(Find("ButtonBomb").activeSelf);
		Assert.Equal("x 5", Text("BombDisplay/Counter"));

		GameObject enemy = SpawnEnemy();
		Do("click ButtonBomb");
		GameObject bomb = GameObject.Find("watermelon(Clone)");
		Assert.Equal("x 4", Text("BombDisplay/Counter"));
		// Contact only starts the explosion animation. The enemy dies when the setIsExploding
		// event fires with EXPLODE, and destroyBomb removes the bomb.
		Engine.Collide(bomb, enemy);
		Engine.Frame();
		Assert.True(bomb.GetComponent<Animator>().GetBool("explode"));
		Assert.True(enemy);
		Do("event watermelon(Clone) setIsExploding EXPLODE");
		Assert.False(enemy);
		Assert.Equal("1", Text("NumberOfKills"));
		Do("event watermelon(Clone) destroyBomb");
		Assert.False(bomb);

		for (int i = 0; i < 4; i++) Do("click ButtonBomb");
		Assert.Equal("x 0", Text("BombDisplay/Counter"));
		Assert.False(Find("ButtonBomb").activeSelf);
	}

	[Fact]
	public void PunchComesAfterEnoughKillsAndTheHelperClearsTheWay()
	{
		PlayMission("Cebu");
		for (int i = 0; i < 2; i++) KillEnemy();
		Assert.True(Everyplay.IsRecording());
		Assert.False(Find("ButtonPunch").activeSelf);
		for (int i = 0; i < 3; i++) KillEnemy();
		// Five kills make the punch button appear.
		Assert.True(Find("ButtonPunch").activeSelf);

		GameObject enemy = SpawnEnemy();
		Do("wait 3.5");
		// The wait lets the enemy walk in first; the helper starts beyond x -30 and then moves
		// right, and an enemy in its trigger dies as the sixth kill.
		Do("click ButtonPunch");
		GameObject helper = GameObject.Find("Cayetano(Clone)");
		Assert.True(helper.transform.position.x < -30);
		Assert.True(Find("Player").GetComponent<Player>().IsPunching);
		Do("wait 0.5");
		Assert.True(helper.GetComponent<Rigidbody2D>().velocity.x > 0);
		Do("trigger Cayetano(Clone) " + enemy.name);
		Assert.False(enemy);
		Assert.Equal("6", Text("NumberOfKills"));

		enemy = SpawnEnemy();
		// While punching, body contact with an enemy kills it and costs the player no health.
		Engine.Collide(Find("Player"), enemy);
		Engine.Frame();
		Assert.False(enemy);
		Assert.Equal(3, Find("Player").GetComponent<Health>().CurrentHealth);

		// The disablePunchModeAnimation event ends the punch, hides the button and zeroes the kill
		// count toward the next punch.
		Do("event Player disablePunchModeAnimation");
		Assert.False(Find("Player").GetComponent<Player>().IsPunching);
		Assert.False(Find("ButtonPunch").activeSelf);
		Assert.Equal(0, Find("EnemyManager").GetComponent<EnemyManager>().NumberOfEnemyKillsForPunch);
	}

	[Fact]
	public void PickupsAddAmmoAndLifeAndStopWithTheMission()
	{
		PlayMission("Cebu");
		AmmoUp pickup = null;
		// Pickups spawn over time, so the loop waits in ten-second steps, up to 200 s, for one
		// carrying watermelon.
		for (int i = 0; i < 20 && pickup == null; i++)
		{
			Do("wait 10");
			pickup = GameObject.FindGameObjectsWithTag("AmmoUp").Select(g => g.GetComponent<AmmoUp>()).FirstOrDefault(a => a.AmmoName == "watermelon");
		}
		StoreManager store = Find("StoreManager").GetComponent<StoreManager>();
		// A watermelon pickup is a BOMB worth 2, so collecting it shows the bomb button with x 2.
		Assert.Equal("BOMB", pickup.Type);
		Assert.Equal(2, pickup.Count);
		Assert.False(Find("ButtonBomb").activeSelf);

		Engine.Collide(Find("Player"), pickup.gameObject);
		Engine.Frame();
		Assert.Equal(2, store.getAmmoCount("watermelon"));
		Assert.Equal("x 2", Text("BombDisplay/Counter"));
		Assert.False(pickup);
		Do("click ButtonBomb");
		Assert.NotNull(GameObject.Find("watermelon(Clone)"));
		Assert.Equal("x 1", Text("BombDisplay/Counter"));

		// A LifeUp raises health from 3 to 4, adds a fourth icon and is removed.
		Do("collide Player LifeUp");
		Assert.Equal(4, Find("Player").GetComponent<Health>().CurrentHealth);
		Assert.Equal(4, Count("Life(Clone)"));
		Assert.Null(GameObject.Find("LifeUp"));

		Do("wait 10");
		// Once the mission fails, the pickups present are gone and none spawn in the next 20 s.
		Fail();
		Assert.Null(GameObject.Find("AmmoUp(Clone)"));
		Do("wait 20");
		Assert.Null(GameObject.Find("AmmoUp(Clone)"));
	}

	[Fact]
	public void MakatiBringsTheBossWhoPatrolsTeleportsAndEndsTheMission()
	{
		PlayMission("Makati");
		// Ninety kills clear the centre wall and widen the right bound to 22; the boss arrives
		// between 4.9 and 5.1 s later, with no regular enemies left.
		for (int i = 0; i < 90; i++) KillEnemy();
		Assert.Null(GameObject.Find("ScreenWallCenter"));
		Assert.Equal(22, Find("Player").GetComponent<Movement>().maxRightMovement);
		Do("wait 4.9");
		Assert.Null(GameObject.Find("Boss(Clone)"));
		Do("wait 0.2");
		GameObject boss = GameObject.Find("Boss(Clone)");
		Assert.Equal("Boss (Life: 20)", Text("Boss(Clone)/Name"));
		Assert.Null(GameObject.Find("Enemy(Clone)") ?? GameObject.Find("EnemyShooter(Clone)"));

		float last = boss.transform.position.x;
		bool teleported = false;
		// The boss is sampled every half second for up to 60 s; a jump of more than 20 along x
		// between samples counts as a teleport.
		for (int i = 0; i < 120 && !teleported; i++)
		{
			Do("wait 0.5");
			teleported = System.Math.Abs(boss.transform.position.x - last) > 20;
			last = boss.transform.position.x;
		}
		Assert.True(teleported);

		// The boss starts at 20 life and each soybean takes one, so 19 hits leave 1 and the 20th
		// accomplishes the mission.
		for (int i = 0; i < 19; i++)
		{
			Do("click ButtonFire");
			Engine.Collide(GameObject.Find("soybean(Clone)"), boss);
			Engine.Frame();
		}
		Assert.Equal("Boss (Life: 1)", Text("Boss(Clone)/Name"));
		Assert.False(Find("GameResultsPopUp").activeInHierarchy);
		Do("click ButtonFire");
		Engine.Collide(GameObject.Find("soybean(Clone)"), boss);
		Engine.Frame();
		Assert.Equal("Mission Accomplished!", Text("GameResultsPopUp/MissionAccomplishedOrFailed"));
		Assert.True(Save.getMissionData("Makati").isMissionDone);
	}

	[Fact]
	public void MissionEndsAccomplishedAtTheKillTargetAndIsSaved()
	{
		PlayMission("Cebu");
		// Thirty kills reach Cebu's target: 30 × 5 = 150 plus 3 lives × 2 = 6 gives 156, and 500 +
		// 156 = 656.
		for (int i = 0; i < 30; i++) KillEnemy();

		Assert.True(Find("GameResultsPopUp").activeInHierarchy);
		Assert.Equal("Mission Accomplished!", Text("GameResultsPopUp/MissionAccomplishedOrFailed"));
		Assert.Equal("Kills: 30", Text("GameResultsPopUp/KillsScore"));
		Assert.Equal("Lives: 3", Text("GameResultsPopUp/LivesScore"));
		Assert.Equal("x 150 coins", Text("GameResultsPopUp/KillsCoinsValue"));
		Assert.Equal("x 6 coins", Text("GameResultsPopUp/LivesScoreCoins"));
		Assert.Equal("156 coins", Text("GameResultsPopUp/TotalCoins"));
		Assert.Equal("656", Text("CoinValue"));
		Assert.Null(FirstEnemy());
		Do("down MoveRight", "wait 5");
		Assert.Null(FirstEnemy());

		GameData save = Save;
		Assert.Equal(656, save.totalCoins);
		Assert.True(save.getMissionData("Cebu").isMissionDone);
		Assert.Equal(30, save.getMissionData("Cebu").totalKills);
		Assert.False(save.getMissionData("Muntinlupa").isMissionLocked);
		Assert.Equal("Muntinlupa", save.currentMissionName);
		Assert.Contains(Local.ReportedScores, s => s.score == 30);
	}

	[Fact]
	public void ResultsButtonsDoubleOnceShareReplayAndGoToMissions()
	{
		PlayMission("Cebu");
		KillEnemy();
		// A failure with one kill pays 5 coins. The ad button doubles that to 10 only once, even
		// when clicked twice, and the save holds 500 + 10 = 510.
		Fail();
		Assert.Equal("5 coins", Text("GameResultsPopUp/TotalCoins"));
		Do("click button_playVideoAd", "click button_playVideoAd");
		Assert.Equal("10 coins", Text("GameResultsPopUp/TotalCoins"));
		Assert.Equal("510", Text("CoinValue"));
		Assert.Equal(510, Save.totalCoins);
		Assert.Equal(1, Save.getMissionData("Cebu").totalKills);
		Do("click button_facebook");
		Assert.True(Logged("[OpenURL] https://www.facebook.com/dialog/feed?link=https%3A%2F%2Fplay.google.com"));
		Assert.True(Logged("caption=Mission%20Failed%21"));

		// Replay reloads Cebu with kills reset; going to Missions after a second failure also logs
		// a skippable video ad.
		Do("click button_replay");
		Assert.Equal("Cebu", Scene);
		Assert.Equal("0", Text("NumberOfKills"));
		Fail();
		Do("click button_missions");
		Assert.True(Logged("[ad] skippableVideo shown"));
		Assert.Equal("Missions", Scene);
	}

	[Fact]
	public void CloseButtonHidesTheResults()
	{
		PlayMission("Cebu");
		Fail();
		Do("click button_close");
		Assert.False(Find("GameResultsPopUp").activeSelf);
	}

}

public class MobileTests : Play
{
	public MobileTests() : base(true) { }

	[Fact]
	public void OnAMobileOnlyTouchesMoveThePlayerWhileTheyLast()
	{
		PlayMission("Cebu");
		GameObject player = Find("Player");
		// In mobile mode a held key leaves x at 0, while a touch moves the player until it ends.
		Do("down MoveRight", "wait 0.5", "up MoveRight");
		Assert.Equal(0, player.transform.position.x, 3);
		Do("touch MoveRight began", "wait 1");
		Assert.True(player.transform.position.x > 4);
		Assert.True(player.GetComponent<Player>().isMoving());
		Do("touch MoveRight ended", "wait 0.1");
		Assert.Equal(0, player.GetComponent<Rigidbody2D>().velocity.x);
		Assert.False(player.GetComponent<Player>().isMoving());
	}
}
