using UnityEngine;
using UnityEngine.UI;

public class BloomOut : MonoBehaviour {
	public Image overlay;
	public bool Bloom;
	
	void Update () {
		// Lerp clamps t to 0..1, so the overlay is fully white once Time.time passes one second.
		if (Bloom)
			overlay.color = Color.Lerp(Color.clear, Color.white, Time.time);
	}
}
