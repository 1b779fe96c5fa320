/*
 * Makes this object trail a follow point, found once in Awake.
 */
using UnityEngine;

public class DemonFriendControl : MonoBehaviour {
	public bool facingRight = true;
	public Transform PlayerFollow;
	public float speed = 1;
	float journeyLength;
	
	void Awake()
	{
		PlayerFollow = transform.Find("/player_placeholder/PlayerFollow");
	}
	
	void Update()
	{
		journeyLength = Vector3.Distance (transform.position, PlayerFollow.position);
		// The step is a fraction of the remaining distance, so it slows when close: speed 1 at 60
		// fps covers about one sixtieth.
		transform.position = Vector3.MoveTowards (transform.position, PlayerFollow.position, speed * journeyLength * Time.deltaTime);
	}
}
