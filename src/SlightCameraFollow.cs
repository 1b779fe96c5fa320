using UnityEngine;

public class SlightCameraFollow : MonoBehaviour {
	public GameObject Player;
	public float MoveAmount = 2f;
	// Update is called once per frame
	void Update () {
		if(Player)
		{
			// Moves the camera horizontally by a fraction of the player's position.
			Vector3 playerposn = Player.transform.position;
			// The camera follows at a fraction of the player's x; with MoveAmount 2, a player at x
			// 8.74 puts the camera at x 2.
			playerposn.x = playerposn.x * (MoveAmount / 8.74f);
			// Only x follows the player; y and z stay where the camera is.
			playerposn.y = transform.position.y;
			playerposn.z = transform.position.z;

			transform.position = playerposn;
		}
	}
}
