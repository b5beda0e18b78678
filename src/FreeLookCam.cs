/*
 * Keeps one static instance, set in Awake, whose position jumps onto the target's each LateUpdate
 * once SetTarget has given one.
 */
using UnityEngine;

public class FreeLookCam : MonoBehaviour {
	public static FreeLookCam instance;
	Transform target;

	public static FreeLookCam In {
		get
		{
			return instance;
		}
	}
	void Awake()
	{
		instance = this;
	}
	public void SetTarget(Transform newTransform)
	{
		target = newTransform;
	}
	void LateUpdate()
	{
		if (target) {
			transform.position = target.position;
		}
	}
}
