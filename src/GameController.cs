using UnityEngine;

// Replay level with the proper key if something goes wrong.

public class GameController : MonoBehaviour
{

	// Update is called once per frame
	void Update()
	{
	
		// GetKey is true every frame the key is held, so holding Tab reloads the level repeatedly.
		if (Input.GetKey(KeyCode.Tab))
		{
			Application.LoadLevel(Application.loadedLevel);
		}
		
		if (Input.GetKey(KeyCode.Escape))
		{
			Application.Quit();
		}
	}
}
