/*
 * Drives the exit portal's effects. When the player enters its trigger, the particle size swells,
 * the particle alpha flickers and a pitch sequence plays, until the portal is full size and has
 * flickered for over a second. Before that, OnBecameVisible slows the camera and halts space rock
 * updates as the portal comes into view. Recycle restores the size, colour and flags captured in
 * Start so the same portal can run again.
 */
using UnityEngine;
using System.Collections;

public class exit_portal_controls : MonoBehaviour {
	player_controls playerControls;
	camera_controls cameraControls;
	space_rocks_controls spaceRocksControls;
	ParticleSystem exitPortalParticles;

	bool exitPortalActivated;

	float cachedDeltaTime = 0.02f;
	float sizeIncreaseRate;
	float increment;
	float maxSize;

	bool maxSizeReached;

	float defaultSizeIncreaseRate;
	float defaultParticlesSize;

	bool flicker;
	bool off;
	bool on;

	Color particleSystemColor;

	float opacity;

	float timeSinceFlickering;
	float maxTimeToFlicker;
	float portalEffectsCompletionTime;

	public bool portalEffectsComplete;

	float zero = 0.0f;

	bool isRecycling;

	bool playerApproaching;

	AudioSource soundEffect;

	float currentPitch;

	int numOfRandomPitches;
	/// <summary>
	/// Thirty pitches are drawn once in Start between -2 and 2.5, so every activation replays this
	/// same sequence.
	/// </summary>
	float[] randomPitches;
	float minPitch;
	float maxPitch;

	bool soundEffectsStarted;
	bool playingSoundEffects;

	float pitchChangeDelay;

	int i;

	void Start () {
		playerControls = GameObject.Find ("player_pivot_point").GetComponent<player_controls>();
		cameraControls = GameObject.Find ("camera").GetComponent<camera_controls> ();
		spaceRocksControls = GameObject.Find ("space_rocks").GetComponent<space_rocks_controls> ();

		exitPortalParticles = GameObject.Find ("portal_emitter").GetComponent<ParticleSystem>();

		// The default size and colour are captured here so Recycle can restore them after Update
		// changes them.
		defaultParticlesSize = exitPortalParticles.startSize;

		sizeIncreaseRate = 50.0f;
		defaultSizeIncreaseRate = sizeIncreaseRate;
		increment = 14.0f;
		maxSize = 850.0f;

		on = true;

		particleSystemColor = exitPortalParticles.startColor;

		opacity = particleSystemColor.a;

		timeSinceFlickering = 0.0f;
		maxTimeToFlicker = 10.0f;

		portalEffectsCompletionTime = 1.0f;

		soundEffect = GetComponent<AudioSource> ();
		soundEffect.Stop ();

		currentPitch = soundEffect.pitch;

		numOfRandomPitches = 30;
		randomPitches = new float[numOfRandomPitches];

		minPitch = -2.0f;
		maxPitch = 2.5f;

		pitchChangeDelay = 0.1f;

		for (i = 0; i < numOfRandomPitches; i++) {
			currentPitch = Random.Range (minPitch, maxPitch);
			randomPitches [i] = currentPitch;
		}
	}

	void Update () {
		if (!isRecycling) {
			if (exitPortalActivated) {
				cachedDeltaTime = Time.deltaTime;
				if (exitPortalParticles.startSize < maxSize) {
					// The growth rate rises by 14 every frame, regardless of frame time, so the
					// swell accelerates: at 0.02 s frames the first steps add 1.0, then 1.28, then
					// 1.56 to the size.
					exitPortalParticles.startSize += sizeIncreaseRate * cachedDeltaTime;
					sizeIncreaseRate += increment;
				} else {
					maxSizeReached = true;
				}

				if (flicker) {
					timeSinceFlickering += cachedDeltaTime;

					if (timeSinceFlickering < maxTimeToFlicker) {
						// The alpha alternates between zero and the stored opacity on every frame
						// for the first 10 s after entry.
						if (on) {
							particleSystemColor.a = zero;
							exitPortalParticles.startColor = particleSystemColor;

							on = false;
							off = true;
						} else if (off) {
							particleSystemColor.a = opacity;
							exitPortalParticles.startColor = particleSystemColor;

							off = false;
							on = true;
						}

						if (maxSizeReached) {
							if (!portalEffectsComplete) {
								// Completion needs both full size and more than 1 s of flickering;
								// it stops the sound and makes the coroutine stop changing the
								// pitch.
								if (timeSinceFlickering > portalEffectsCompletionTime) {
									soundEffect.Stop ();
									playingSoundEffects = false;
								
									portalEffectsComplete = true;
								}
							}
						}
					}
				}
			}
		}
	}

	void OnTriggerEnter2D(Collider2D entrant) {
		if (entrant.CompareTag ("Player")) {
			// Only the first entry of a cycle starts the sound effects; they share the index i.
			if (!soundEffectsStarted) {
				StartCoroutine (PlaySoundEffects ());
			}

			// These two flags are what start the growth and flicker in Update.
			playerControls.enteredExitPortal = true;

			exitPortalActivated = true;
			flicker = true;
		}
	}

    // resets exit portal effects
	public void Recycle () {
		isRecycling = true;

		exitPortalActivated = false;

		// Clearing this lets OnBecameVisible slow the camera again on the next cycle.
		playerApproaching = false;

		exitPortalParticles.startSize = defaultParticlesSize;

		sizeIncreaseRate = defaultSizeIncreaseRate;
		maxSizeReached = false;

		on = true;
		off = false;
		flicker = false;
		timeSinceFlickering = zero;

		// have to reset alpha value back to its original opacity because it's set to zero while flickering
		particleSystemColor.a = opacity;
		exitPortalParticles.startColor = particleSystemColor;
	
		portalEffectsComplete = false;

		soundEffectsStarted = false;

		isRecycling = false;
	}

	void OnBecameVisible () {
		if (!playerApproaching) {
			// Skipped once the player has died; otherwise the camera slows and space rock updates
			// are switched off, once per cycle.
			if (!playerControls.playerDied) {
				cameraControls.slowMove = true;

				spaceRocksControls.spaceRockUpdatesEnabled = false;
				
				playerApproaching = true;
			}
		}
	}

	/// <summary>
	/// Steps through the pitch table every 0.1 s, about 3 s for 30 entries. Play and the index
	/// reset happen once a cycle; Recycle clears soundEffectsStarted.
	/// </summary>
	IEnumerator PlaySoundEffects () {
		if (!soundEffectsStarted) {
			soundEffect.Play ();
			i = 0;
			
			playingSoundEffects = true;
			soundEffectsStarted = true;
		}
		
		// After completion playingSoundEffects is false, so the loop keeps stepping i and waiting
		// but leaves the pitch unchanged.
		while (i < numOfRandomPitches) {
			if (playingSoundEffects) {
				soundEffect.pitch = randomPitches [i];
			}
			
			i++;
			
			yield return new WaitForSeconds (pitchChangeDelay);
		}
	}
}
