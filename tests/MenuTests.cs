/*
 * Drives the menus through the Play helpers: the boot wait, the start screen's buttons, the
 * mission map built from the save, the mission pop-up and achievement reporting. Each test starts
 * from its own empty save folder. Any progress a test needs is written through DataPersistence
 * before the scene that reads it opens. Results are read from scene names, text meshes, the engine
 * log and the local user's reported progress.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using Stubs;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void BootWaitsSignsInCreatesTheSaveAndGoesToStart()
	{
		// Loading holds for about five seconds, and no save file exists until it ends; 0.2 more
		// crosses the mark, which is why Boot waits 5.1.
		Do("wait 4.9");
		Assert.Equal("Loading", Scene);
		Assert.False(File.Exists(Path.Combine(dataPath, "duterte.dat")));
		Do("wait 0.2");
		Assert.Equal("Start", Scene);
		Assert.True(Social.localUser.authenticated);
		Assert.True(Save.getMissionData("Cebu").isMissionActive);
		Assert.True(Save.getMissionData("Makati").isMissionLocked);
	}

	[Fact]
	public void BootKeepsASaveThatLoads()
	{
		Boot();
		GameData old = Save;
		old.totalCoins = 42;
		DataPersistence.instance.Save(old);
		// A second Host over the same folder acts as a fresh start, so the 42 coins can only come
		// from the file written just above.
		Host again = new Host(dataPath, false, null);
		again.Run("wait 5.1");
		Assert.Equal("Start", Scene);
		Assert.Equal(42, Save.totalCoins);
	}

	[Fact]
	public void MenusOpenScenesGoBackAndQuit()
	{
		Boot();
		Do("click PlayNow");
		Assert.Equal("Missions", Scene);
		Do("click MissionsBack");
		Assert.Equal("Start", Scene);
		// Escape goes back from the scene shown, however it was reached.
		Do("click PlayNow");
		ClickMarker("Cebu");
		// Escape from the Cebu mission, reached through the pop-up's START, lands on Missions with
		// a single BackButton present.
		Do("click ActiveButton", "key Escape");
		Assert.Equal("Missions", Scene);
		Assert.Equal(1, Count("BackButton"));
		// From Start, Escape quits: the log records the quit call and the host stops running.
		Do("click MissionsBack", "key Escape");
		Assert.True(Logged("[Application.Quit]"));
		Assert.False(host.Running);
	}

	[Fact]
	public void QuitButtonQuits()
	{
		Boot();
		Do("click Quit");
		Assert.False(host.Running);
	}

	[Fact]
	public void MissionMapLaysOutTheSixMissionsMergedWithTheSave()
	{
		// Where the decimal separator is a comma, the map's points still read as points.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		Boot();
		GameData data = Save;
		data.setMissionDone("Cebu");
		data.setNextMission("Cebu");
		DataPersistence.instance.Save(data);
		Do("click PlayNow");

		Assert.Equal(6, Find("MissionsList").transform.Cast<Transform>().Count());
		Assert.False(Find("Loading").activeSelf);
		GameObject cebu = Marker("Cebu");
		// Cebu, done, shows its star instead of the dot, Muntinlupa, next, shows the dot, and
		// later missions stay locked.
		Assert.True(cebu.transform.FindChild("Star").gameObject.activeSelf);
		Assert.False(cebu.transform.FindChild("Dot").gameObject.activeSelf);
		Assert.True(Marker("Muntinlupa").transform.FindChild("Dot").gameObject.activeSelf);
		Assert.True(Marker("Makati").transform.FindChild("Locked").gameObject.activeSelf);
		Assert.True(Marker("Coming Soon 1").transform.FindChild("Locked").gameObject.activeSelf);
		Assert.Equal(-4.55f, Marker("Muntinlupa").transform.localPosition.x, 2);
		// The longer label gets a wider background than Cebu's, 3.25 against 1.5, and it sits at
		// half its width along x: 3.25 / 2 = 1.625.
		Transform background = Marker("Coming Soon 1").transform.FindChild("Background");
		Assert.Equal(3.25f, background.localScale.x, 2);
		Assert.Equal(1.625f, background.localPosition.x, 3);
		Assert.Equal(1.5f, cebu.transform.FindChild("Background").localScale.x, 2);
	}

	[Fact]
	public void MissionPopUpShowsTheMissionOnceClosesAndStartsIt()
	{
		Boot();
		Do("click PlayNow");
		ClickMarker("Cebu");
		Assert.Equal("ACTIVE", Text("Header"));
		Assert.Equal("SUPRESS CRIME!\nKill 30 Enemies!", Text("Description").Replace("\r", ""));
		Assert.Equal("Total Kills: 0", Text("HighScore"));
		Assert.Equal("START", Text("ActiveButton"));
		// Clicking a second marker while a pop-up is open neither opens another nor changes the
		// one shown.
		ClickMarker("Makati");
		Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), o => o.name == "MissionPopUp(Clone)");
		Assert.Equal("ACTIVE", Text("Header"));

		Do("click CloseButton");
		Assert.Null(GameObject.Find("MissionPopUp(Clone)"));
		ClickMarker("Makati");
		Assert.Equal("LOCKED", Text("Header"));
		Do("click ActiveButton");
		Assert.Equal("Missions", Scene);
		Do("click CloseButton");
		ClickMarker("Coming Soon 2");
		Assert.Equal("Coming Soon", Text("ActiveButton"));
		Do("click CloseButton");

		ClickMarker("Cebu");
		// OnMouseDown is sent directly so the loading overlay can be checked before the 0.1 s wait
		// lets the scene change.
		Engine.Send(Find("ActiveButton"), "OnMouseDown");
		Assert.True(Find("Loading").activeSelf);
		Do("wait 0.1");
		Assert.Equal("Cebu", Scene);
	}

	[Fact]
	public void RevisitStartsADoneMission()
	{
		Boot();
		GameData data = Save;
		data.setMissionDone("Cebu");
		data.setMissionTotalKills("Cebu", 31);
		DataPersistence.instance.Save(data);
		Do("click PlayNow");
		ClickMarker("Cebu");
		Assert.Equal("ACCOMPLISHED", Text("Header"));
		Assert.Equal("Total Kills: 31", Text("HighScore"));
		Do("click ActiveButton");
		Assert.Equal("Cebu", Scene);
	}

	[Fact]
	public void AchievementsReportExactCountsAndTheScreensShow()
	{
		Boot();
		Do("click Achievements", "click Leaderboard");
		Assert.True(Logged("[Social] achievements shown"));
		Assert.True(Logged("[Social] leaderboard shown"));

		PlayMission("Cebu");
		// Eleven kills report only the ten-punch achievement, once, at full progress; the six
		// counts fed directly afterwards bring the reports to five.
		for (int i = 0; i < 11; i++) KillEnemy();
		Assert.Equal(new[] { "ACHIEVEMENT_ID_PUNCHED_10_DRUG_ADDICTS" }, Local.ReportedProgress.Select(p => p.id));
		Assert.Equal(100.0, Local.ReportedProgress[0].progress);
		AchievementsScript achievements = Find("Achievements").GetComponent<AchievementsScript>();
		foreach (int kills in new[] { 24, 25, 26, 50, 100, 200 }) achievements.checkAchievements(kills);
		Assert.Equal(5, Local.ReportedProgress.Count);
	}
}
