using UnityEngine;

public class PlayVideo : MonoBehaviour
{

	private MovieTexture ourMovie;

	// Use this for initialization
	private void Start()
	{
		ourMovie = (MovieTexture)GetComponent<Renderer>().material.mainTexture;
		// Assumes the renderer's main texture is a MovieTexture; any other texture makes the cast
		// fail.
		ourMovie.Play();
	}

	// Update is called once per frame
	private void Update()
	{
		// Once playback stops, whether finished or never started, the Intro scene loads.
		if (!ourMovie.isPlaying)
		{
			Application.LoadLevel("Intro");
		}
	}
}
