using UnityEngine;

namespace EZCameraShake
{
	/// <summary>
	/// Represents the state of a camera shake instance.
	/// </summary>
	public enum CameraShakeState {
		/// <summary>
		/// The camera shake instance is fading in.
		/// </summary>
		FadingIn,
		/// <summary>
		/// The camera shake instance is fading out.
		/// </summary>
		FadingOut,
		/// <summary>
		/// The camera shake instance is sustained (neither fading in nor out).
		/// </summary>
		Sustained,
		/// <summary>
		/// The camera shake instance is inactive.
		/// </summary>
		Inactive
	}
}
