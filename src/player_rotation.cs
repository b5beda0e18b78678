using UnityEngine;

public class player_rotation : MonoBehaviour
{
    // Use this for initialization
    void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		// Spins one degree per frame, so turn speed depends on frame rate.
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y+1, transform.eulerAngles.z);
	}
}
