using UnityEngine;

/// <summary>
/// Moves a background layer each frame by a share of the camera's movement since the last frame,
/// so it drifts behind the play field. Pause stops it and Recycle puts it back at its start.
/// </summary>
public class background_parallax_controls : MonoBehaviour
{
	//share of the camera's movement this layer follows
	protected float parallaxShare=0.8f;

	private Transform cameraTransform;
	private Vector3 startPosition;
	private Vector3 cachedCameraPosition;
	private Vector3 cameraMovement;
	private bool paused;

	void Start()
	{
		cameraTransform=GameObject.Find("camera").transform;
		cachedCameraPosition=cameraTransform.position;
		startPosition=transform.position;
	}

	void Update()
	{
		cameraMovement=cameraTransform.position-cachedCameraPosition;
		cachedCameraPosition=cameraTransform.position;

		if (!paused && IsMoving())
		{
			transform.position=transform.position+(cameraMovement*parallaxShare);
		}
	}

	//layers that can be held still by another flag override this
	protected virtual bool IsMoving()
	{
		return true;
	}

	public void Pause()
	{
		paused=true;
	}

	public void Unpause()
	{
		paused=false;
	}

	public void Recycle()
	{
		transform.position=startPosition;
		cachedCameraPosition=cameraTransform.position;
	}
}
