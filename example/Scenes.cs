/*
 * Builds each of the game's scenes in code when the engine asks for it. Register gives the engine
 * one build action per build index, and Host then loads index 0. Each build action runs while the
 * engine collects new objects, so every object, child and inspector value is in place before any
 * script gets Awake. Objects meant to be instantiated are made through Prefab, which takes them
 * out of the scene straight away, so the scene's scripts reach them only through the fields they
 * are handed. Obj and the two Add helpers do all the creating, and Mission serves three build
 * indexes, each with its own title and kill target.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Stubs;
using UnityEngine;

/// <summary>
/// The game's scenes in build order, each built in code with the objects, prefabs and inspector
/// values that its scripts look up, as the editor's scene files would hold them.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The index is the key Engine.RequestScene and Engine.LoadScene look up, and the name is what
	/// Engine.SceneIndex matches. Scenes 3 to 5 share Mission, and each lambda fixes its title and
	/// required kills of 30, 60 or 90.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene(0, "Loading", Loading);
		Engine.RegisterScene(1, "Start", StartMenu);
		Engine.RegisterScene(2, "Missions", Missions);
		Engine.RegisterScene(3, "Cebu", () => Mission("Cebu", 30));
		Engine.RegisterScene(4, "Muntinlupa", () => Mission("Muntinlupa", 60));
		Engine.RegisterScene(5, "Makati", () => Mission("Makati", 90));
		Engine.RegisterScene(6, "SocialMedia", SocialMedia);
	}

	/// <summary>
	/// Three objects with one script each; they wake in this order, because EndOfFrame wakes built
	/// objects in the order they were made.
	/// </summary>
	static void Loading()
	{
		Add<DataPersistence>(Obj("DataPersistence"));
		Add<GooglePlayGamesScript>(Obj("GooglePlayGames"));
		Add<Loader>(Obj("Loader"));
	}

	static void StartMenu()
	{
		// Each scene with a camera makes it first, tagged MainCamera, so that Camera.main finds
		// it.
		MainCamera();
		// Clickable gives each button a Collider2D, so the stub's Physics2D.Raycast, which only
		// picks objects that have one, can hit it.
		Clickable<Button>("PlayNow", 0, 0);
		Clickable<Button>("Quit", 0, -3);
		Clickable<AchievementsScript>("Achievements", 5, 3);
		Clickable<LeaderBoardScript>("Leaderboard", 8, 3);
	}

	static void Missions()
	{
		MainCamera();
		Add<SpriteRenderer>(Obj("Loading"));

		GameObject marker = Prefab("Mission", Add<MissionListener>, Add<Collider2D>);
		foreach (string part in new[] { "Name", "Star", "Dot", "Background", "Locked" })
		{
			GameObject child = Obj(part, 0, 0, marker);
			if (part == "Name") Add<TextMesh>(child); else Add<SpriteRenderer>(child);
		}

		GameObject popUp = Prefab("MissionPopUp", Add<SpriteRenderer>);
		foreach (string part in new[] { "Header", "Description", "HighScore" }) Add<TextMesh>(Obj(part, 0, 0, popUp));
		Add<SpriteRenderer>(Obj("ImageHolder", 0, 0, popUp));
		GameObject start = Obj("ActiveButton", 0, -2, popUp);
		Add<TextMesh>(start);
		Add<Collider2D>(start);
		// PopUpManagerContainer and PopUpManagerName hold the name of the MissionsList object made
		// below, so both pop-up buttons reach the list by name.
		Add<PopUpButton>(start, b => b.PopUpManagerContainer = "MissionsList");
		GameObject close = Obj("CloseButton", 3, 3, popUp);
		Add<Collider2D>(close);
		Add<ClosePopUp>(close, c => c.PopUpManagerName = "MissionsList");

		GameObject list = Obj("MissionsList");
		// Add runs its setter before the scene's scripts wake, so MissionsManager already holds
		// both prefabs in its Awake.
		Add<MissionsManager>(list, m => { m.missionPrefab = marker; m.missionPopUpPrefab = popUp; });
		Add<PopUp>(list);
		Clickable<Button>("MissionsBack", -8, 4);
		Add<BackButton>(Obj("BackButton"));
	}

	static void SocialMedia()
	{
		MainCamera();
		// This scene's CoinsManager gets its own Coin prefab, separate from the one Mission makes.
		Add<CoinsManager>(Obj("CoinsManager", 12, 8), c => c.coinPrefab = Prefab("Coin", Add<SpriteRenderer>));
		// The three button prefabs differ only in name, text and buttonStatus; SocialMediaManager
		// receives them through btnLike, btnClaim and btnLiked.
		GameObject like = SocialButton("Like", SocialMediaStatus.Like);
		GameObject claim = SocialButton("Claim", SocialMediaStatus.Claim);
		GameObject liked = SocialButton("Liked", SocialMediaStatus.Liked);
		GameObject manager = Obj("SocialMediaManager");
		// SpritesLoader is added before SocialMediaManager on the same object, so it gets Awake
		// and OnEnable first: Wake goes through an object's scripts in the order they were added.
		Add<SpritesLoader>(manager, s => s.SPRITES_LOCATION = "Sprites/SocialMedia");
		Add<SocialMediaManager>(manager, m => { m.btnLike = like; m.btnClaim = claim; m.btnLiked = liked; });
		Clickable<Button>("Back", -12, 8);
	}

	static GameObject SocialButton(string name, SocialMediaStatus status)
	{
		// Each part runs in order on the new object before Prefab takes it out of the scene; the
		// TextMesh shows the prefab's own name.
		return Prefab(name, Add<SpriteRenderer>, Add<Collider2D>, g => Add<TextMesh>(g, t => t.text = name),
			g => Add<SocialMediaButton>(g, b => b.buttonStatus = status));
	}

	static void Mission(string title, int requiredKills)
	{
		// Only Makati gets the boss and the centre screen wall.
		bool makati = title == "Makati";

		GameObject audio = Obj("AudioManager");
		Add<AudioSource>(audio);
		Add<AudioManager>(audio, a =>
		{
			// One clip per enum name, in declaration order, so each clip carries the name of the
			// enum member at its position.
			a.audioClips = Enum.GetNames(typeof(AudioManager.Audios)).Select(Clip).ToArray();
			// The member named Size gets no clip.
			a.cayetanoAudioClips = Enum.GetNames(typeof(AudioManager.CayetanoAudios)).Where(n => n != "Size").Select(Clip).ToArray();
		});
		Add<AudioSource>(Obj("Sounds"));
		Add<AudioSource>(Obj("CayetanoAudioSource"));
		Add<FacebookSharing>(Obj("FacebookSharing"));
		// Follower goes on the camera itself, with a dampTime of 0.15.
		Add<Follower>(MainCamera(), f => f.dampTime = 0.15f);

		GameObject bg = Obj("BG");
		foreach (string layer in new[] { "Front", "Mid", "Back" })
		{
			GameObject go = Obj(layer, 0, 0, bg);
			Add<Renderer>(go);
			Add<BackgroundScroller>(go);
		}
		Add<BGScrollManager>(Obj("BGScrollManager"));
		GameObject sky = Obj("Sky", 0, 5);
		Add<Renderer>(sky);
		Add<BackgroundInfiniteScroll>(sky);
		GameObject clouds = Obj("Clouds", 0, 8);
		Add<Renderer>(clouds);
		Add<OffsetScroller>(clouds);
		Add<Spin>(Obj("Sun", 10, 10));

		// Ammo prefabs, named as the save names them.
		GameObject soybean = BulletPrefab("soybean", 1);
		GameObject apple = BulletPrefab("apple", 2);
		GameObject carrot = BulletPrefab("carrot", 3);
		// The only bomb prefab; it is tagged Bomb and deals 3, where the bullets above deal 1, 2
		// and 3, and its Bouncer force is 5 against their 10.
		GameObject watermelon = Prefab("watermelon", Add<SpriteRenderer>, Add<Collider2D>, Add<Rigidbody2D>, Add<Animator>,
			g => Add<Bouncer>(g, b => b.forceValue = 5), g => Add<Bomb>(g, b => b.name = "watermelon"), g => Add<Damage>(g, d => d.damage = 3));
		watermelon.tag = "Bomb";
		// The enemy bullet is tagged EnemyBullet and has a secBeforeToDestroy of 3.
		GameObject enemyBullet = Prefab("soybeanForEnemy", Add<SpriteRenderer>, Add<Collider2D>, Add<EnemyBullet>, Add<Damage>,
			g => Add<BulletDestroyScript>(g, d => d.secBeforeToDestroy = 3));
		enemyBullet.tag = "EnemyBullet";

		GameObject store = Obj("StoreManager");
		Add<SpritesLoader>(store);
		Add<StoreManager>(store, s =>
		{
			// The bullet list runs soybean, apple, carrot, so list positions 0, 1 and 2 carry
			// damages 1, 2 and 3.
			s.DEFINED_BULLET_PREFAB = new List<GameObject> { soybean, apple, carrot };
			s.DEFINED_BOMB_PREFAB = new List<GameObject> { watermelon };
		});
		Add<AmmoManager>(Obj("AmmoManager"));
		// Two HUD displays at y 12, bullets at x -20 and bombs at x -14, each holding a Counter
		// text one unit right of an Image.
		foreach ((string display, float x) in new[] { ("BulletDisplay", -20f), ("BombDisplay", -14f) })
		{
			GameObject go = Obj(display, x, 12);
			Add<TextMesh>(Obj("Counter", 1, 0, go));
			Add<SpriteRenderer>(Obj("Image", 0, 0, go));
		}

		// The pooler gets five prefabs, the results pop-up among them, with a pooledAmount of 5.
		Add<ObjectPoolerScript>(Obj("ObjectPooler"), p =>
		{
			p.definedPooledObject = new[] { soybean, apple, carrot, enemyBullet, ResultsPopUp() };
			p.pooledAmount = 5;
		});

		Obj("Ground", 0, -5, null, "Ground", typeof(Collider2D));
		GameObject helper = Prefab("Cayetano", Add<SpriteRenderer>, Add<Collider2D>, Add<Rigidbody2D>, g => Add<Damage>(g, d => d.damage = 3),
			g => Add<Cayetano>(g, c => c.SPEED = 20));
		helper.tag = "BackUp";
		Obj("Fist", 2, 0, helper);
		// The listed types are added first, in that order, then Health, Damage, Movement and
		// Player; Player's _cayetano holds the helper prefab, whose Fist child sits 2 units to its
		// right.
		GameObject player = Obj("Player", 0, -4, null, "Player", typeof(SpriteRenderer), typeof(Collider2D), typeof(Rigidbody2D), typeof(Animator),
			typeof(AddOnManager), typeof(Bouncer));
		Add<Health>(player, h => h.health = 3);
		Add<Damage>(player, d => d.damage = 2);
		Add<Movement>(player, m => { m.maxRightMovement = 10; m.maxLeftMovement = -10; });
		Add<Player>(player, p => p._cayetano = helper);
		Add<Gun>(Obj("Gun", 1, 0.5f, player));

		// Both enemy kinds come from EnemyPrefab; the shooter differs by its EnemyGun child and
		// the EnemyShoot added next.
		GameObject enemy = EnemyPrefab("Enemy", false);
		GameObject shooter = EnemyPrefab("EnemyShooter", false);
		// Adding a script to a prefab after Prefab has run is fine: Attach never wakes an object
		// marked as a prefab.
		Add<EnemyShoot>(shooter, s => { s.bulletPrefab = enemyBullet; s.ShootInterval = 3; });
		Add<EnemyManager>(Obj("EnemyManager", 0, -4), m =>
		{
			m.enemiesList = new List<GameObject> { enemy, shooter };
			m.leftEnemiesList = new List<GameObject> { enemy, shooter };
			m.killsToEnablePunch = 5;
			if (makati)
			{
				m.BOSS_ITOM = EnemyPrefab("Boss", true);
				Add<EnemyShoot>(m.BOSS_ITOM, s => { s.bulletPrefab = enemyBullet; s.ShootInterval = 3; });
			}
		});
		// title and requiredKills come from the lambda in Register.
		Add<MissionManager>(Obj("MissionManager"), m => { m.missionTitle = title; m.requiredKills = requiredKills; });
		GameObject ammoUp = Prefab("AmmoUp", Add<SpriteRenderer>, Add<Collider2D>, Add<AmmoUp>, g => Add<DestroyMeLater>(g, d => d.delay = 1));
		ammoUp.tag = "AmmoUp";
		Add<PowerUpsManager>(Obj("PowerUpsManager"), p => { p.ammoUpToGive = ammoUp; p.ammoUpGenerationInterval = 10; });
		Add<CoinsManager>(Obj("CoinsManager", 12, 12), c => c.coinPrefab = Prefab("Coin", Add<SpriteRenderer>));
		Add<LivesManager>(Obj("LivesManager", -20, 10), l => l.lifePrefab = Prefab("Life", Add<SpriteRenderer>));

		Add<TouchControllerButtons>(Obj("Controls"));
		string[] buttons = { "MoveLeft", "MoveRight", "ButtonJump", "ButtonFire", "ButtonBomb", "ButtonPunch" };
		// Six touch buttons along y -12, 8 units apart from x -20: MoveLeft -20, MoveRight -12,
		// ButtonJump -4, ButtonFire 4, ButtonBomb 12, ButtonPunch 20.
		for (int i = 0; i < buttons.Length; i++)
		{
			Obj(buttons[i], -20 + 8 * i, -12, null, null, typeof(SpriteRenderer), typeof(Collider2D), typeof(ControllerButtons));
		}

		// One scenery prefab per RandomGraphics name, the member named Length excepted.
		Add<StaticUIManager>(Obj("StaticUIManager", -30, 0, null, null, typeof(Collider2D)), s =>
			s.randomObjects = Enum.GetNames(typeof(StaticUIManager.RandomGraphics)).Where(n => n != "Length").Select(Scenery).ToArray());
		Obj("Building", 20, -2, null, "Building", typeof(SpriteRenderer), typeof(Collider2D), typeof(Rigidbody2D), typeof(ObjectMover));
		Obj("Destroyer", -40, 0, null, null, typeof(Collider2D), typeof(Destroy));
		Add<EveryPlayManager>(Obj("EveryPlayManager"));
		Add<AchievementsScript>(Obj("Achievements"));
		Add<TextMesh>(Obj("NumberOfKills", 0, 12), t => t.text = "0");
		Add<Manager>(Obj("Manager"));
		Obj("LifeUp", 6, -4, null, "AddOnLife", typeof(SpriteRenderer), typeof(Collider2D), typeof(AddOn));
		if (makati) Obj("ScreenWallCenter", 10, -4, null, null, typeof(Collider2D), typeof(Walls));

		GameObject menu = Obj("MenuBG", 0, 0, null, null, typeof(SpriteRenderer));
		// Set after Obj, which places every object at z 0, so the menu sits at z -5, between the
		// other objects and the camera at z -10.
		menu.transform.position = new Vector3(0, 0, -5);
		Add<BulletMenuManager>(menu, m =>
		{
			m.bulletBuyNowPrefab = Prefab("BuyNowBullet", Add<SpriteRenderer>, Add<Collider2D>, Add<AmmoBuyNow>);
			m.bombBuyNowPrefab = Prefab("BuyNowBomb", Add<SpriteRenderer>, Add<Collider2D>, Add<AmmoBuyNow>);
			// CloseBtn is the child made next, under this menu.
			m.excludeObjects = new List<string> { "CloseBtn" };
		});
		Obj("CloseBtn", 14, 10, menu, null, typeof(SpriteRenderer), typeof(Collider2D), typeof(ManilaButton), typeof(Opacity));
		Add<Opacity>(Clickable<ManilaButton>("StoreDisplay", 20, 12));
		Add<Opacity>(Clickable<ManilaButton>("GETFREECOINS", 16, 12));
	}

	static GameObject ResultsPopUp()
	{
		GameObject popUp = Prefab("GameResultsPopUp", Add<SpriteRenderer>);
		foreach (string text in new[] { "MissionAccomplishedOrFailed", "LivesScore", "LivesScoreCoins", "KillsScore", "KillsCoinsValue", "TotalCoins" })
		{
			Add<TextMesh>(Obj(text, 0, 0, popUp));
		}
		string[] buttons = { "button_replay", "button_missions", "button_playVideoAd", "button_facebook" };
		// The four buttons sit at y -4, 4 units apart: replay at x -6, missions at -2, playVideoAd
		// at 2, facebook at 6.
		for (int i = 0; i < buttons.Length; i++)
		{
			Obj(buttons[i], -6 + 4 * i, -4, popUp, null, typeof(Collider2D), typeof(GameResultsButtons));
		}
		Obj("button_close", 6, 4, popUp, null, typeof(Collider2D), typeof(ClosePopUp));
		return popUp;
	}

	static GameObject BulletPrefab(string name, int damage)
	{
		// The Bullet's name field carries the same name as the prefab, and its Damage is the value
		// passed in.
		GameObject bullet = Prefab(name, Add<SpriteRenderer>, Add<Collider2D>, Add<Rigidbody2D>, g => Add<Bouncer>(g, b => b.forceValue = 10),
			g => Add<Bullet>(g, b => b.name = name), g => Add<Damage>(g, d => d.damage = damage), Add<BulletDestroyScript>);
		bullet.tag = "Bullet";
		return bullet;
	}

	/// <summary>
	/// The first child is the health bar, or the boss's name; shooters and the boss have an
	/// EnemyGun after it.
	/// </summary>
	static GameObject EnemyPrefab(string name, bool boss)
	{
		// The boss gets a health of 20 and every other enemy 2; all move with a SPEED of 3.
		GameObject enemy = Prefab(name, Add<SpriteRenderer>, Add<Collider2D>, Add<Rigidbody2D>, Add<Animator>,
			g => Add<Health>(g, h => h.health = boss ? 20 : 2), Add<Damage>, g => Add<EnemyMovement>(g, m => m.SPEED = 3), Add<Enemy>);
		enemy.tag = "Enemy";
		// Set on the prefab itself; Engine.Clone places a copy here when no position is given.
		enemy.transform.position = new Vector3(0, -4, 0);
		if (boss) Add<TextMesh>(Obj("Name", 0, 2, enemy), t => t.text = "Boss");
		else Add<SpriteRenderer>(Obj("HealthBar", 0, 1.5f, enemy));
		if (boss || name == "EnemyShooter") Obj("EnemyGun", -1, 0, enemy);
		return enemy;
	}

	static GameObject Scenery(string name)
	{
		// Each scenery prefab is tagged Building and starts at x 30, y -2.
		GameObject go = Prefab(name, Add<SpriteRenderer>, Add<Rigidbody2D>, Add<ObjectMover>);
		go.tag = "Building";
		go.transform.position = new Vector3(30, -2, 0);
		return go;
	}

	/// <summary>
	/// The stub's AudioClip.Create keeps only the name, which is all the clips are told apart by
	/// here.
	/// </summary>
	static AudioClip Clip(string name) { return AudioClip.Create(name, 1, 1, 44100, false); }

	static GameObject MainCamera()
	{
		GameObject camera = Obj("Camera", 0, 0, null, "MainCamera", typeof(Camera));
		// z -10 keeps the camera in front of the scene's objects, which Obj places at z 0.
		camera.transform.position = new Vector3(0, 0, -10);
		return camera;
	}

	static GameObject Clickable<T>(string name, float x, float y) where T : Component, new()
	{
		// Components go on in the order SpriteRenderer, Collider2D, then T, which is also the
		// order in which their scripts wake.
		return Obj(name, x, y, null, null, typeof(SpriteRenderer), typeof(Collider2D), typeof(T));
	}

	/// <summary>An object of the scene, with components of the given types in that order.</summary>
	static GameObject Obj(string name, float x = 0, float y = 0, GameObject parent = null, string tag = null, params Type[] components)
	{
		GameObject go = new GameObject(name);
		// The parent is set first, so the x and y given are relative to the parent.
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		if (tag != null) go.tag = tag;
		foreach (Type type in components)
		{
			// AddComponent is generic, so a type known only at run time goes through reflection.
			typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);
		}
		return go;
	}

	static GameObject Prefab(string name, params Action<GameObject>[] parts)
	{
		// The parts run in order while the root is still a scene object; MakePrefab then takes its
		// whole tree out of the scene's lists, so no scene script wakes, finds or messages it.
		GameObject go = Obj(name);
		foreach (Action<GameObject> part in parts) part(go);
		return Engine.MakePrefab(go);
	}

	static void Add<T>(GameObject go) where T : Component, new() { go.AddComponent<T>(); }

	/// <summary>
	/// The setter runs right after AddComponent; during a scene build that is before Awake, since
	/// the engine wakes built objects only when the build ends.
	/// </summary>
	static T Add<T>(GameObject go, Action<T> set) where T : Component, new()
	{
		T component = go.AddComponent<T>();
		set(component);
		return component;
	}
}
