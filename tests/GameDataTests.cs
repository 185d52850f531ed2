/*
 * Checks that a save survives GameData's byte round trip with its coins, mission progress, social
 * entries and ammo intact. It also checks that bytes of another serialized type, or an empty
 * array, read back as null.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameDataTests
{
	[Fact]
	public void ByteFormRoundTripsANewSaveAndRefusesOtherTypes()
	{
		GameData saved = new GameData();
		saved.setMissionDone("Cebu");
		saved.setNextMission("Cebu");

		GameData read = GameData.FromByteArray(GameData.ToByteArray(saved));

		Assert.Equal(500, read.totalCoins);
		Assert.Equal("Muntinlupa", read.currentMissionName);
		Assert.True(read.getMissionData("Cebu").isMissionDone);
		Assert.False(read.getMissionData("Muntinlupa").isMissionLocked);
		Assert.Equal(7, read.getSocialMedia().Length);
		Assert.Equal("watermelon", read.getAmmo()[3].name);

		MemoryStream foreign = new MemoryStream();
#pragma warning disable SYSLIB0011
		// A list written by the same formatter gives readable bytes of the wrong type, unlike the
		// empty array checked after it.
		new BinaryFormatter().Serialize(foreign, new List<string> { "not a save" });
#pragma warning restore SYSLIB0011
		Assert.Null(GameData.FromByteArray(foreign.ToArray()));
		Assert.Null(GameData.FromByteArray(new byte[0]));
	}
}
