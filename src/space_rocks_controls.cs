using UnityEngine;

/// <summary>
/// The space rocks layer: moves like the background, by a fifth of the camera's movement, while
/// spaceRockUpdatesEnabled is set. The exit portal clears it on the approach; Recycle sets it again.
/// </summary>
public class space_rocks_controls : background_parallax_controls
{
	public bool spaceRockUpdatesEnabled=true;

	public space_rocks_controls()
	{
		parallaxShare=0.2f;
	}

	protected override bool IsMoving()
	{
		return spaceRockUpdatesEnabled;
	}

	public new void Recycle()
	{
		base.Recycle();
		spaceRockUpdatesEnabled=true;
	}
}
