using UnityEngine;

namespace MKGlowSystem
{
	/// <summary>
	/// Defines how glow blur texture get blurered in the first step.
	/// Default: Glow blur algorithm is basend on the curve: (standard) 1 / (x * x + 1)
	/// Gauss: Glow blur algorithm is based on gauss 1 / (2 * PI * s * s) * e ^ -((x * x) / (2 * s * s))
	/// </summary>
	public enum GlowBlurCurve {
		/// <summary>
		/// Gauss: Glow blur algorithm is based on gauss 1 / (2 * PI * s * s) * e ^ -((x * x) / (2 * s * s))
		/// </summary>
		Gauss = 1,
		/// <summary>
		/// Default: Glow blur algorithm is basend on the curve: (standard) 1 / (x * x + 1)
		/// </summary>
		Default = 0,
	}
}
