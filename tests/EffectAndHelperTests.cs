/*
 * Scene tests start from Play.Open, which clears saved data, input and the connection before
 * loading a scene, and then step time with Engine.Frame or Do. The other tests build objects
 * directly and read their state, and the gizmo test reads the list that the Gizmos stub records.
 */
using ExitGames.Client.GUI;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class EffectAndHelperTests : Play
{
	[Fact]
	public void TheDeathBurstMakesTenCubesForTwoSecondsThatFaceTheCamera()
	{
		Open("room_game");
		EffDead burst = new GameObject("EffDead").AddComponent<EffDead>();
		Engine.Frame();
		// A destroyed Unity object converts to false, so a single frame is enough for the burst to
		// spawn its ten cubes and remove itself.
		Assert.False(burst);
		Assert.Equal(10, Object.FindObjectsOfType<ScrCube>().Length);
		Engine.Frame();
		Transform cube = Find<ScrCube>().transform;
		// Both vectors have length 1, so a distance below 1e-3 means the cube's forward points
		// straight at the camera once a second frame has run.
		Assert.True(Vector3.Distance((Camera.main.transform.position - cube.position).normalized, cube.forward) < 1e-3f);
		Do("wait 2");
		Assert.Empty(Object.FindObjectsOfType<ScrCube>());
	}

	[Fact]
	public void ThePreviewSpinsOneDegreeAFrame()
	{
		Open("room_shop");
		Transform preview = Find<player_rotation>().transform;
		float y = preview.eulerAngles.y;
		Engine.Frame();
		Assert.Equal(y + 1, preview.eulerAngles.y, 2);
	}

	[Fact]
	public void GetActiveIsFalseUnderAnInactiveParent()
	{
		var parent = new GameObject("parent");
		var child = new GameObject("child");
		child.transform.SetParent(parent.transform);
		Assert.True(child.GetActive());
		parent.SetActive(false);
		Assert.False(child.GetActive());
	}

	class Friend : FriendInfo
	{
		public Friend(bool online, string room) { UserId = "ann"; IsOnline = online; Room = room; }
	}

	[Fact]
	public void AFriendIsPlayingOnlyOnlineInANamedRoom()
	{
		Assert.True(new Friend(true, "r1").IsInRoom);
		Assert.False(new Friend(false, "r1").IsInRoom);
		Assert.Equal("ann\t is: playing", new Friend(true, "r1").ToString());
		Assert.Equal("ann\t is: on master", new Friend(true, "").ToString());
		Assert.Equal("ann\t is: offline", new Friend(false, "r1").ToString());
	}

	[Fact]
	public void GizmosDrawCubesOfTheEdgeAndSpheresOfHalfTheSize()
	{
		Gizmos.drawn.Clear();
		foreach (GizmoType type in new[] { GizmoType.Cube, GizmoType.WireCube, GizmoType.Sphere, GizmoType.WireSphere })
			GizmoTypeDrawer.Draw(Vector3.one, type, Color.red, 2);
		// With a size of 2, each cube gets an edge of 2 on every axis and each sphere a radius of
		// 1, all in the colour passed.
		Assert.Equal(new (string, Vector3, object, Color)[] {
			("Cube", Vector3.one, Vector3.one * 2, Color.red), ("WireCube", Vector3.one, Vector3.one * 2, Color.red),
			("Sphere", Vector3.one, 1f, Color.red), ("WireSphere", Vector3.one, 1f, Color.red) }, Gizmos.drawn);
	}
}
