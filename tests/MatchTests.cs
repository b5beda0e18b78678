/*
 * Play.Match goes from the name screen through the shop into room_game and returns the object
 * tagged Player. Game time then passes through Do or Engine.Frame, while held inputs, sticks, RPCs
 * or direct field writes steer what happens. Results are read back from Player_Status fields, the
 * ControlMapTeam and UI_GameTeam singletons, saved PlayerPrefs and the names of live objects.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MatchTests : Play
{
	[Fact]
	public void TheLocalPlayerSpawnsForItsTeamWithItsNameGunAndHat()
	{
		Open("room_name");
		PlayerPrefs.SetInt("gun_sel", 2);
		PlayerPrefs.SetInt("hat_sel", 1);
		Player_Status me = Match("type Ann", "click Btn_Offline");
		Assert.True(PhotonNetwork.offlineMode && PhotonNetwork.inRoom);
		Assert.Equal(Color.red, me.color_team);
		Assert.Equal(-15, me.transform.position.x);
		Assert.Equal("red", me.GetComponentInChildren<SkinnedMeshRenderer>().sharedMaterial.name);
		Assert.Equal(("Ann", Color.red), (me.txt_name.text, me.txt_name.color));
		Assert.Equal(("Gun2", "Hat1"), (Model(me.Gun), Model(me.Hat)));
		Assert.Equal(110, me.player_hpmax);
		Assert.Same(me.gameObject, UI_GameTeam.In.player);
	}

	[Fact]
	public void OnAComputerTheKeysMoveTheMouseAimsTheCameraFollowsAndTheMapHolds()
	{
		Open("room_name");
		Player_Status me = Match("click Btn_Offline");
		float z = me.transform.position.z;
		// Holding for half a second moves the player 7 to 9 units, about 14 to 18 units per
		// second, and the camera rig ends up at the player's position.
		Do("hold Vertical", "wait 0.5");
		Assert.InRange(me.transform.position.z, z + 7, z + 9);
		Assert.Equal(me.transform.position, FreeLookCam.In.transform.position);
		// At that speed three seconds covers over 40 units, yet z ends at exactly 20, where the
		// map edge holds the player. Mouse 800 300 is the right edge at mid-height of the stub's
		// 800x600 screen: across, 800/400 - 1 = 1, and up, 300/400 - 0.75 = 0. The aim ray
		// therefore bends right of the camera's view.
		Do("wait 3", "release Vertical", "mouse 800 300", "wait 0.1");
		Assert.Equal(20, me.transform.position.z);
		Assert.InRange(me.transform.eulerAngles.y, 85, 95);
		Assert.False(Shown("UIControlPlayer"));
	}

	[Fact]
	public void OnAPhoneTheSticksMoveAimAndShoot()
	{
		Open("room_name");
		Player_Status me = Match("platform Android", "click Btn_Offline");
		float x = me.transform.position.x;
		Do("stick Move 1 0", "wait 0.5");
		Assert.InRange(me.transform.position.x, x + 7, x + 9);
		Assert.True(me.GetComponent<Animator>().GetBool("a_Move"));
		Do("stick Move 0 0", "stick Atk 0 -1", "wait 1");
		Assert.InRange(me.transform.eulerAngles.y, 178, 182);
		Assert.True(me.player_amm < 20);
		Assert.True(Shown("UIControlPlayer"));
	}

	[Fact]
	public void EachShotSpendsOneAndAnEmptyGunReloadsAfterTwoSecondsToTheFirstGun()
	{
		Open("room_name");
		Player_Status me = Match("click Btn_Offline");
		// Gun 2 is equipped through the same RPC the game uses, and ammo is cut to 2 so that two
		// shots empty it.
		me.photonView.RPC("UseGun", PhotonTargets.All, 2);
		Do("wait 0.1");
		me.player_amm = 2;
		// One shot goes off within the first 0.1 seconds of holding Fire1, and the second within
		// the next 1.5, which leaves the gun empty with the reload notice up.
		Do("hold Fire1", "wait 0.1");
		Assert.Equal(1, me.player_amm);
		Do("wait 1.5");
		Assert.Equal(0, me.player_amm);
		Assert.True(Shown("Amm_reload"));
		Do("release Fire1", "wait 2");
		Assert.Equal((20, "Gun0"), (me.player_amm, Model(me.Gun)));
	}

	[Fact]
	public void OnlyABulletOfTheOtherTeamOrOnATeamlessPlayerHurtsAndMarksItsShooter()
	{
		Open("room_name");
		Player_Status me = Match("click Btn_Offline");
		Do("wait 1.5");
		Player_Status bot = Bots[0];
		// Hit gives the bullet 8000 × 0.02 = 160 units per second, or 3.2 units per physics step.
		// From 2 units back it therefore reaches the target in its first step. Neither the
		// player's own bullet nor that of a red teammate does damage.
		Hit(me, me, 30);
		bot.color_team = Color.red;
		Hit(bot, me, 30);
		Assert.Equal(100, me.player_hp);
		Assert.Null(me.player_kill);
		// a max of 70 keeps the regeneration from adding to what is left
		me.player_hpmax = 70;
		bot.color_team = Color.blue;
		Hit(bot, me, 30);
		Assert.Equal(70, me.player_hp);
		Assert.Same(bot.gameObject, me.player_kill);
		me.color_team = bot.color_team = Color.white;
		Hit(bot, me, 30);
		Assert.Equal(40, me.player_hp);
	}

	[Fact]
	public void ADeathCountsForTheTeamAndTheShooterAndRespawnsWithFullHp()
	{
		Open("room_name");
		Player_Status me = Match("click Btn_Offline");
		Do("wait 1.5");
		Player_Status bot = Bots[0];
		me.transform.position = Vector3.zero;
		bot.transform.position = new Vector3(4, 0, 0);
		bot.transform.LookAt(me.transform);
		bot.GetComponent<Animator>().SetBool("a_Shoot", true);
		for (int i = 0; i < 1000 && ControlMapTeam.In.team_red == 10; i++) Engine.Frame();
		bot.GetComponent<Animator>().SetBool("a_Shoot", false);
		// Both teams start at 10. The red player's death takes one from red only, credits the bot
		// with a point, and respawns the player on the red side with full hp.
		Assert.Equal((9, 10), (ControlMapTeam.In.team_red, ControlMapTeam.In.team_blue));
		Assert.Equal((1, 0), (bot.player_score, me.player_score));
		Assert.Equal(-15, me.transform.position.x);
		Assert.Equal(me.player_hpmax, me.player_hp);
	}

	[Fact]
	public void HpRegeneratesByFiveUpToTheMax()
	{
		Open("room_name");
		Player_Status me = Match("click Btn_Offline");
		me.player_hp = 50;
		for (int i = 0; i < 51 && me.player_hp == 50; i++) Engine.Frame();
		Assert.Equal(55, me.player_hp);
		Do("wait 10");
		Assert.Equal(100, me.player_hp);
	}

	[Theory]
	[InlineData("click Btn_Offline", 7)]
	[InlineData("click Btn_Online", 2)]
	public void BotsJoinTurnAboutForEachTeamUntilThePlayersAndBotsNumberEightOfflineOrThreeOnline(string mode, int bots)
	{
		Open("room_name");
		Match(mode);
		Do("wait 1.5");
		Assert.InRange(Bots.Length, 1, 2);
		Do("wait 9");
		Assert.Equal(bots, Bots.Length);
		// For example, offline gives 1 player + 7 bots = 8, so 7 / 2 = 3 bots are red and 4 blue,
		// making 4 against 4 with the red player. Online gives 1 + 2 = 3, with 1 red bot and 1
		// blue.
		Assert.Equal(bots / 2, Bots.Count(b => b.color_team == Color.red));
		Assert.All(Bots, b => Assert.Equal(b.color_team == Color.red ? -15f : 15f, b.transform.position.x));
		Assert.All(Bots, b => Assert.Equal(1, b.Gun.transform.GetChildCount()));
	}

	[Fact]
	public void FiveDropsAppearAndWalkingIntoOneSwapsToItsGunWithFullAmmo()
	{
		Open("room_name");
		Player_Status me = Match("click Btn_Offline");
		Do("wait 7");
		Assert.Equal(5, GameObject.FindGameObjectsWithTag("ItemDrop").Length);
		// The drop with the largest x is chosen, and the player is placed 3 units to its
		// negative-x side so that holding Horizontal walks into it.
		ItemDrop drop = Object.FindObjectsOfType<ItemDrop>().OrderBy(d => d.transform.position.x).Last();
		Assert.Equal("Gun" + drop.itemNum, Model(drop.model));
		me.player_amm = 1;
		me.transform.position = drop.transform.position - new Vector3(3, 0, 0);
		Do("hold Horizontal", "wait 0.3", "release Horizontal");
		Assert.Equal("Gun" + drop.itemNum, Model(me.Gun));
		Assert.Equal(me.Gun.GetComponentInChildren<Player_Gun>().AmmMax, me.player_amm);
		Assert.False(drop);
		me.photonView.RPC("UseGun", PhotonTargets.All, 3);
		me.photonView.RPC("UseGun", PhotonTargets.All, -1);
		Assert.Equal("Gun" + drop.itemNum, Model(me.Gun));
	}

	[Fact]
	public void TheHudShowsAmmoKillsTeamsAndTimeAndTwoMinutesLeftHidesTheRoom()
	{
		Open("room_name");
		Match("click Btn_Offline");
		ControlMapTeam.In.team_blue = 5;
		// time_game counts seconds left, as 120 later reads 02:00. At 121 the match is one second
		// over two minutes, so the room is still visible.
		ControlMapTeam.In.time_game = 121;
		Do("wait 0.1");
		Assert.Equal(("AMM 20", "Kill 0", "10", "5"), (TextOf("TxtAmm"), TextOf("TxtKill"), TextOf("TextRedNum"), TextOf("TextBlueNum")));
		Assert.Equal(0.5f, Find<UI_GameTeam>().sliederBlue.value);
		Assert.True(PhotonNetwork.room.visible);
		while (ControlMapTeam.In.time_game > 120) Engine.Frame();
		Engine.Frame();
		Assert.Equal("02:00", TextOf("TimeGame"));
		Assert.False(PhotonNetwork.room.visible);
	}

	[Fact]
	public void TheScoreboardListsTheTopPlayersInTheirTeamColourAndOutOfARoomTheConnection()
	{
		Open("room_name");
		Match("type Ann", "click Btn_Offline");
		Do("wait 1.5");
		Player_Status bot = Bots[0];
		// Tagged Player, the bot joins Ann on the scoreboard. With only two entries Top3 stays
		// empty, and the bot's score of 2 puts it first, coloured blue for its team.
		bot.gameObject.tag = "Player";
		bot.player_score = 2;
		Do("wait 0.1");
		Assert.Equal(("2 : " + bot.player_name, "0 : Ann", ""), (TextOf("Top1"), TextOf("Top2"), TextOf("Top3")));
		Text top = Find<Table>().info_player_text[0];
		Assert.Equal(Color.blue, top.color);
		PhotonNetwork.LeaveRoom();
		Engine.Frame();
		Assert.Equal("ConnectedToMaster", top.text);
	}

	[Theory]
	[InlineData("team_blue", false, 53)]
	[InlineData("team_red", true, 53)]
	[InlineData("team_red", false, 3)]
	[InlineData("time_game", false, 3)]
	public void TheEndAddsTheKillsToTheGoldAndFiftyOnAWin(string emptied, bool blue, int gold)
	{
		Open("room_name");
		Player_Status me = Match("click Btn_Offline");
		// The cases work out as follows. Emptying blue while the player is red, or red while the
		// player is blue, is a win worth 3 kills + 50 = 53. Emptying the player's own team gives
		// 3, and running out the clock with both teams at 10 also gives 3.
		me.player_score = 3;
		if (blue) me.color_team = Color.blue;
		typeof(ControlMapTeam).GetField(emptied).SetValue(ControlMapTeam.In, 0);
		Do("wait 0.1");
		Assert.Equal(gold, PlayerPrefs.GetInt("gold"));
		Assert.Equal("Kill #3", TextOf("txt_kill"));
		Assert.Equal(gold > 3 ? "Win +50G \nKill +3G" : "Kill +3G", TextOf("txt_gold"));
	}

	[Fact]
	public void SyncWritesTeamsTimeHpAndScoreAndReadsThemBackInOrder()
	{
		Open("room_name");
		Player_Status me = Match("click Btn_Offline");
		ControlMapTeam map = ControlMapTeam.In;
		var stream = new PhotonStream(true, null);
		(map.team_red, map.team_blue, map.time_game, me.player_hp, me.player_score) = (7, 4, 99, 42, 3);
		// Map and player write into one stream and must read back in the same order, or each would
		// take the other's values.
		map.OnPhotonSerializeView(stream, new PhotonMessageInfo());
		me.OnPhotonSerializeView(stream, new PhotonMessageInfo());
		(map.team_red, map.team_blue, map.time_game, me.player_hp, me.player_score) = (0, 0, 0, 0, 0);
		stream = new PhotonStream(false, stream.ToArray());
		map.OnPhotonSerializeView(stream, new PhotonMessageInfo());
		me.OnPhotonSerializeView(stream, new PhotonMessageInfo());
		Assert.Equal((7, 4, 99, 42f, 3), (map.team_red, map.team_blue, map.time_game, me.player_hp, me.player_score));
	}
}
