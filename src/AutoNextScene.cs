/*
 * Loads nextScene by name as soon as any key is held.
 */
using UnityEngine;

public class AutoNextScene : MonoBehaviour {	
	public string nextScene = "1";
	void Update () {
		if (Input.anyKey)
			Application.LoadLevel (nextScene);
	
	}
}
