// Replacement for the camera shaker of the EZ Camera Shake library, which can't be had here: written from
// PlayerControl's one call, not from the library. A shake fades in, then out, and leaves the camera at rest.
using System;
using UnityEngine;

namespace EZCameraShake
{
	public class CameraShaker : MonoBehaviour {
		public CameraShakeState state = CameraShakeState.Inactive;
		float magnitude, roughness, fadeInTime, fadeOutTime, strength;
		Vector3 noise, offset;
		Random random = new Random();

		public void ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
		{
			this.magnitude = magnitude;
			this.roughness = roughness;
			this.fadeInTime = fadeInTime;
			this.fadeOutTime = fadeOutTime;
			state = CameraShakeState.FadingIn;
		}

		void Update()
		{
			if (state == CameraShakeState.FadingIn && (strength += Time.deltaTime / fadeInTime) >= 1)
				state = CameraShakeState.FadingOut;
			else if (state == CameraShakeState.FadingOut && (strength -= Time.deltaTime / fadeOutTime) <= 0)
				state = CameraShakeState.Inactive;
			strength = Math.Clamp(strength, 0, 1);
			// The noise drifts toward a new random point each frame, the faster the rougher the shake.
			noise = Vector3.Lerp(noise, new Vector3(random.NextSingle() * 2 - 1, random.NextSingle() * 2 - 1, 0), roughness * Time.deltaTime);
			transform.position = transform.position - offset;
			offset = noise * (magnitude / 10 * strength);
			transform.position = transform.position + offset;
		}
	}
}
