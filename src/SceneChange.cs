/*
 * Loads the scene named by nextScene when a Player-tagged collider enters this 2D trigger.
 */
using UnityEngine;

public class SceneChange : MonoBehaviour {

	public string nextScene = "2";

	private void OnTriggerEnter2D(Collider2D col)
	{
		if(col.gameObject.tag == "Player")
			Application.LoadLevel(nextScene);
	}
}
