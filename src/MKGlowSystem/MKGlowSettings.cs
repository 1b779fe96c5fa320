using UnityEngine;

namespace MKGlowSystem
{
	/// <summary>
	/// Specifies how glow should get rendered.
	/// </summary>
	public enum MKGlowType{
		/// <summary>
		/// Selective glow.
		/// </summary> 
		/// <remarks>
		/// Glows selected objects by using the renderers material texture.
		/// </remarks>
		Selective = 0,
		/// <summary>
		/// Fullscreen glow.
		/// </summary> 
		/// <remarks>
		/// Glows the complete screen dependet on the upper tresholds.
		/// </remarks>
		Fullscreen = 1
	}
	
	/// <summary>
	/// Specifies the rendering quality.
	/// </summary>
	/// <remarks>
	/// Currently - only for selective glow - exists a impossible (promise) version,
	/// those algorithm renderes a nice glow effect in screen space.
	/// </remarks>
	public enum MKGlowQuality{
		/// <summary>
		/// High quality.
		/// </summary> 
		/// <remarks>
		/// Using a promise algorithm to render the high quality
		/// (screen space)
		/// </remarks>
		High = 1,
		/// <summary>
		/// Low quality.
		/// </summary> 
		/// <remarks>
		/// Renderes a dual blur effect.
		/// </remarks>
		Low = 0
	}
	
	/// <summary>
	/// Specifies the render mode.
	/// </summary>
	public enum MKGlowMode{
		/// <summary>
		/// Renders the glow in high mode.
		/// </summary>
		High = 0,
		/// <summary>
		/// Renders the glow in normal mode;
		/// </summary>
		Normal = 1,
		/// <summary>
		/// Renders the glow in mobile mode.
		/// </summary>
		Mobile = 2
	}
}
