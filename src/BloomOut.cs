using UnityEngine;
using UnityEngine.UI;

public class BloomOut : MonoBehaviour {
	public Image overlay;
	public bool Bloom;
	float fade;
	
	void Update () {
		// Lerp clamps t to 0..1, so the overlay fades to white over the second after Bloom is set.
		if (Bloom)
			overlay.color = Color.Lerp(Color.clear, Color.white, fade += Time.deltaTime);
	}
}
