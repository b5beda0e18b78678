/*
 * Each test opens room_name through Play.Open and acts on it by button and field names through Do
 * or Play.Match. It then checks the saved name and mode, the region list, the connection, the
 * sound volume, the store link and which scene is loaded.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class NameScreenTests : Play
{
	[Fact]
	public void OpenStoresANameOnceAndDropsALiveConnection()
	{
		Open("room_name");
		string name = Find<InputField>().text;
		// A name of player plus digits is saved on the first open. Reopening with a live
		// connection keeps that name and drops the connection.
		Assert.Matches(new Regex("^player[0-9]+$"), name);
		PhotonNetwork.ConnectToRegion(CloudRegionCode.eu, "1.0");
		Engine.Load("room_name");
		Engine.Frame();
		Assert.Equal(name, Find<InputField>().text);
		Assert.False(PhotonNetwork.connected);
	}

	[Theory]
	[InlineData("EU", 0)]
	[InlineData("US", 1)]
	[InlineData("ASIA", 2)]
	public void TheRegionListShowsTheSavedRegion(string region, int shown)
	{
		Open("room_name");
		// The saved region code picks the dropdown entry once the scene loads again.
		Scr_GameData.In.SVPhoton = region;
		Engine.Load("room_name");
		Engine.Frame();
		Assert.Equal(shown, Find<Dropdown>().value);
	}

	[Fact]
	public void TheNameAndRegionSetAreTheOnesTheMatchUses()
	{
		Open("room_name");
		Match("type Bob", "region US", "click Btn_Online");
		Assert.Equal("Bob", Local.player_name);
		Assert.True(PhotonNetwork.inRoom && !PhotonNetwork.offlineMode);
		Assert.Equal(CloudRegionCode.us, PhotonNetwork.CloudRegion);
		Assert.Equal("1.0", PhotonNetwork.gameVersion);
	}

	[Fact]
	public void OnlineWithoutInternetWarnsForTwoSecondsElseGoesToTheShop()
	{
		Open("room_name");
		Do("internet off", "click Btn_Online");
		Assert.True(Shown("not_InterNet"));
		Do("wait 2");
		Assert.False(Shown("not_InterNet"));
		Assert.Equal("room_name", Engine.scene);
		Do("internet on", "click Btn_Online");
		Assert.Equal("online", PlayerPrefs.GetString("mode"));
		Assert.Equal("room_shop", Engine.scene);
	}

	[Fact]
	public void OfflineGoesToTheShop()
	{
		Open("room_name");
		Do("click Btn_Offline");
		Assert.Equal("offline", PlayerPrefs.GetString("mode"));
		Assert.Equal("room_shop", Engine.scene);
	}

	[Fact]
	public void SoundTurnsOffAndOn()
	{
		Open("room_name");
		// Each click toggles the volume between 0 and 1, and the imgPid image shows while the
		// sound is off.
		Do("click btnSound");
		Assert.Equal(0, AudioListener.volume);
		Assert.True(Shown("imgPid"));
		Do("click btnSound");
		Assert.Equal(1, AudioListener.volume);
	}

	[Theory]
	[InlineData("Android", "play.google.com")]
	[InlineData("IPhonePlayer", "itunes.apple.com")]
	public void RateOpensTheStoreOfThePlatform(string platform, string store)
	{
		Open("room_name");
		var screen = new StringWriter();
		// The stub's OpenURL only prints, so the console is swapped for a writer to read the
		// address, then put back before asserting.
		TextWriter console = Console.Out;
		Console.SetOut(screen);
		Do("platform " + platform, "click btnRate");
		Console.SetOut(console);
		Assert.Contains("Open URL: https://" + store, screen.ToString());
	}

	[Fact]
	public void SceneLoaderShowsTheLoadingPanelThenLoads()
	{
		Open("room_name");
		Do("click LoadScene room_shop");
		Assert.True(Shown("panel_loading"));
		Do("wait 0.1");
		Assert.Equal("room_shop", Engine.scene);
	}

	[Fact]
	public void OnlyTheFirstPersistentObjectLivesOn()
	{
		Open("room_name");
		donDes_Rewrad first = Find<donDes_Rewrad>();
		// Going to the shop and loading the name screen again must keep the first donDes_Rewrad
		// and drop the copy the scene brings.
		Do("click Btn_Offline", "wait 0.1");
		Engine.Load("room_name");
		Assert.Same(first, Find<donDes_Rewrad>());
		Assert.Single(Object.FindObjectsOfType<donDes_Rewrad>());
	}
}
