using System;
using System.IO;
using System.Linq;
using Stubs;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts the game as the example does, with the example's scenes and commands; each test gets its
/// own save folder.
/// </summary>
public abstract class Play : IDisposable
{
	protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "play-" + Guid.NewGuid().ToString("N"));
	protected readonly Host host;

	protected Play(bool mobile = false)
	{
		Directory.CreateDirectory(dataPath);
		// The coin balance is a static of the game's, which a new run of the program starts at 500.
		CoinsManager.setTotalCoins(500);
		host = new Host(dataPath, mobile, null);
	}

	public void Dispose() { Directory.Delete(dataPath, true); }

	protected void Do(params string[] commands)
	{
		foreach (string command in commands) host.Run(command);
	}

	protected static GameObject Find(string name) { return Engine.FindAny(name); }

	protected static string Text(string name) { return Find(name).GetComponent<TextMesh>().text; }

	protected static bool Logged(string text) { return Engine.Log.Any(line => line.Contains(text)); }

	protected static string Scene { get { return SceneManager.GetActiveScene().name; } }

	protected static GameData Save { get { return DataPersistence.instance.Load(); } }

	protected static int Count(string name) { return Enumerable.Count(GameObject.FindGameObjectsWithTag(Find(name)?.tag ?? "-"), o => o.name == name); }

	protected void Boot() { Do("wait 5.1"); }

	protected static GameObject Marker(string mission)
	{
		return Find("MissionsList").transform.Cast<Transform>().Select(t => t.gameObject)
			.First(g => g.GetComponentInChildren<TextMesh>().text == mission);
	}

	/// <summary>A click on the mission's marker, found by the name that it shows.</summary>
	protected static void ClickMarker(string mission)
	{
		Host.Click(Marker(mission));
		Engine.Frame();
	}

	/// <summary>Boots and starts the mission from the map, after unlocking it in the save.</summary>
	protected void PlayMission(string mission)
	{
		Boot();
		GameData data = Save;
		foreach (string before in new[] { "Cebu", "Muntinlupa" }.TakeWhile(m => m != mission))
		{
			data.setMissionDone(before);
			data.setNextMission(before);
		}
		DataPersistence.instance.Save(data);
		Do("click PlayNow");
		ClickMarker(mission);
		Do("click ActiveButton");
	}

	protected static GameObject FirstEnemy() { return GameObject.FindGameObjectsWithTag("Enemy").FirstOrDefault(); }

	/// <summary>
	/// Runs left and right until an enemy (of that name) has spawned, ending where it began and facing
	/// right.
	/// </summary>
	protected GameObject SpawnEnemy(string name = null)
	{
		for (int i = 0; i < 100 && !GameObject.FindGameObjectsWithTag("Enemy").Any(e => name == null || e.name == name); i++)
		{
			Do("down MoveLeft", "wait 0.5", "up MoveLeft", "down MoveRight", "wait 0.5", "up MoveRight");
		}
		return GameObject.FindGameObjectsWithTag("Enemy").First(e => name == null || e.name == name);
	}

	/// <summary>Lets the first enemy run into the player until no health is left.</summary>
	protected void Fail()
	{
		GameObject enemy = FirstEnemy() ?? SpawnEnemy();
		while (Find("Player").GetComponent<Health>().CurrentHealth > 0) Engine.Collide(Find("Player"), enemy);
		Engine.Frame();
	}

	/// <summary>Shoots soybeans at the first enemy until it dies.</summary>
	protected void KillEnemy()
	{
		GameObject enemy = FirstEnemy() ?? SpawnEnemy();
		while (enemy)
		{
			Do("click ButtonFire");
			Engine.Collide(Find("soybean(Clone)"), enemy);
			Engine.Frame();
		}
	}
}
