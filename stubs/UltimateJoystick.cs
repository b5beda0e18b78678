// Stand-in for the Ultimate Joystick asset: each on-screen stick, by name, with the position that the
// host sets in place of a touch (-1 to 1 on each axis).
using System.Collections.Generic;
using UnityEngine;

public class UltimateJoystick
{
	public static readonly Dictionary<string, Vector2> sticks = new Dictionary<string, Vector2>();
	static Vector2 Stick(string name)
	{
		Vector2 stick;
		sticks.TryGetValue(name, out stick);
		return stick;
	}
	public static float GetHorizontalAxis(string name) { return Stick(name).x; }
	public static float GetVerticalAxis(string name) { return Stick(name).y; }
	public static float GetDistance(string name) { return Mathf.Clamp01(new Vector3(Stick(name).x, Stick(name).y, 0).magnitude); }
	public static bool GetJoystickState(string name) { return GetDistance(name) > 0; }
}
