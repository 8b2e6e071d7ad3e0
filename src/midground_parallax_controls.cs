using UnityEngine;

/// <summary>
/// The midground layer: moves like the background, by half of the camera's movement.
/// </summary>
public class midground_parallax_controls : background_parallax_controls
{
	public midground_parallax_controls()
	{
		parallaxShare=0.5f;
	}
}
