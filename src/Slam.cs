using UnityEngine;

public class Slam : MonoBehaviour {

	public Transform finalPoint;
	public bool accepted = false;
	public float stepSize = 3f;

	// Use this for initialization
	void Start () {

	}

	void OnTriggerEnter2D(Collider2D col)
	{
		// Hitting the boss starts the bloom on the object tagged Overlay.
		if(col.tag == "Enemy")
		{
			// Starts the boom when the mirror hits the boss
			GameObject.FindGameObjectWithTag("Overlay").GetComponent<BloomOut>().Bloom = true;
		}
	}

	void Update () {

		if(accepted)
		{
			// stepSize is a distance per frame, so the speed depends on frame rate.
			gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, finalPoint.position, stepSize);
		}
	}
}
