using UnityEngine;

public class BossScript : MonoBehaviour {
	public bool follow;
	public float speed = 3f;

	void Update()
	{
		if(follow)
		{
			// Closes in on the player at speed units per second.
			Transform player = GameObject.FindGameObjectWithTag("Player").transform;
			transform.position = Vector3.MoveTowards(transform.position, player.position, speed * Time.deltaTime);
		}
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		// Touching the boss kills the player.
		if(col.tag == "Player")
			col.GetComponent<PlayerControl>().alive = false;
	}
}
