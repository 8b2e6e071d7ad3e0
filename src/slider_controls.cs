using UnityEngine;

/// <summary>
/// Ground enemy that waits a short random time, slides toward the player or until it touches a
/// wall, flips its sprite by movement direction, and resets itself to its start state when off
/// screen for long enough.
/// </summary>
public class slider_controls : MonoBehaviour {
  private Transform slider;
  private Vector3 startPosition;

  private PolygonCollider2D enemyCollider;
  private SpriteRenderer enemyRenderer;
  private ParticleSystem enemyParticles;

  private Transform player;
  private Rigidbody2D rbody;
  private player_controls playerControls;
  private Vector3 playerPosition;
  private bool playerDied;

  public bool slideLeft,
              slideRight;
  private bool cachedSlideLeft,
               cachedSlideRight;

  private bool isSliding;
  private float moveSpeed;

  public bool slideComplete;
  private float timeSinceLastSlide;
  private float[] randomSlideTimes;
  private int numOfSlideTimes;
  private float nextSlideTime;
  private int x;

  private Vector3 shortRayLeftOrigin,
                  shortRayRightOrigin;
  private RaycastHit2D shortRayTravLeftHit,
                       shortRayTravRightHit;
  private Collider2D shortRayTravLeftHitColl,
                     shortRayTravRightHitColl;
  private float shortRayDistance,
                shortRayOriginOffset,
                distToOtherObj;

  private float enemyPosX, 
                cachedEnemyPosX;
  private bool isFacingLeft,
               isFacingRight;

  private float closeProximity, 
                veryCloseProximity,
                distanceToPlayer;
  private bool isNearPlayer,
               isAbovePlayer,
               playerApproaching;
  private float playerOffset;
  private bool playerLeft,
               playerRight,
               wallLeft,
               wallRight;

  private bool isTurning;
  private float timeSinceTurning,
                timeToTurn;

  private float zero;

  private int health;
  private bool enemyDied;

  public bool freezeMovement;
  private bool performIntervalUpdates;
  private float intervalUpdateTimer,
                updateInterval = 0.5f;

  private bool isVisible;
  private float activationTimer,
                timeToActivate;
  private bool movementActivated;

  private bool isInvisible;
  private float deactivationTimer,
                timeToDeactivate = 5f;

  private AudioSource soundEffect;
  public bool paused;

  private bool isRecycling;

  private float cachedDeltaTime = 0.02f, // Corresponds to 50fps.
                minSlideTime = 0.01f,
                maxSlideTime = 0.02f,
                one = 1f;

  void Start() {
    // Misc setup.
    slider = transform;
    startPosition = slider.position;

    // Get the collider, renderer, and particle system.
    enemyCollider = GetComponent<PolygonCollider2D>();
    // Collider and physics stay off until the enemy has been visible for timeToActivate seconds,
    // so off-screen enemies neither collide nor fall.
    enemyCollider.enabled = false;
    rbody = GetComponent<Rigidbody2D>();
    // Only horizontal motion is allowed; Y is frozen and rotation locked, so slides stay on the
    // ground line.
    rbody.constraints = RigidbodyConstraints2D.FreezePositionY;
    rbody.freezeRotation = true;
    rbody.isKinematic = true;
    enemyRenderer = GetComponent<Renderer>() as SpriteRenderer;

    // Aquire the player, and the player controls scripts.
    player = GameObject.Find("player_pivot_point").GetComponent<Transform>();
    playerControls = player.GetComponent<player_controls>();

    // Cache our initial slide directions so these values can be restored when
    // the level is reset.
    cachedSlideLeft = slideLeft;
    cachedSlideRight = slideRight;

    // Get our particle system.
    enemyParticles = GetComponent<ParticleSystem>();

    // Set the move speed.
    moveSpeed = 2.8f;

    // Precompute a list of slide times that we will use in the level.
    numOfSlideTimes = 10;
    randomSlideTimes = new float[numOfSlideTimes];
    for (x = 0; x < numOfSlideTimes; x++) {
      // Values lie between 0.01 and 0.02 seconds, so the pause between slides is roughly one frame
      // at 50fps.
      randomSlideTimes[x] = Random.Range(minSlideTime, maxSlideTime);
    }
    // The loop leaves x equal to numOfSlideTimes, so x-1 is the last precomputed time; x is then
    // reset so the first slide reads index 0.
    nextSlideTime = randomSlideTimes[x-1];
    x = 0;

    // Ray casting setup.
    shortRayDistance = 1.1f;
    closeProximity = 6.5f;
    veryCloseProximity = 0.2f;
    // Rays start 0.63 units out from the centre on each side so they begin outside the enemy's own
    // collider instead of hitting it.
    shortRayOriginOffset = 0.63f;

    // Distance in the x direction between this enemy and the player, where the
    // player is to the left or right of the enemy in the x dimension.
    playerOffset = 0.7f;

    // Sometimes we don't want a switch in sliding direction to be immediate:
    // we detect the player, switch sliding direction, detect the player again
    // (which is the new direction we are going), and switch back. Instead, we
    // can introduce a small time delay to the second sliding direction, which
    // we will call turning.
    timeSinceTurning = 0f;
    // A turn locks further direction changes for 1.2 seconds, which stops the enemy flipping back
    // and forth when the player is directly below.
    timeToTurn = 1.2f;

    // Health.
    health = 1;

    // Movement activation and invisible recycling variables.
    timeToActivate = 0.01f;

    // Sound effect.
    soundEffect = GameObject.Find("die_enemy_sound_effect").GetComponent<AudioSource>();
  }

  void Update() {
    if (!paused && !isRecycling) {
      // Get the change in time from this frame to the next.
      cachedDeltaTime = Time.deltaTime;

      // Performance improvements: we will only update every 0.5 seconds, and
      // we will not update outside the camera bounds.
      intervalUpdateTimer += cachedDeltaTime;
      // The timer keeps growing until the end of Update, where it is reset only on frames where
      // the flag was raised.
      if (intervalUpdateTimer > updateInterval) {
        performIntervalUpdates = true;
      }
      if (performIntervalUpdates) {
        // Cache this value. We will use it to improve performance.
        playerDied = playerControls.playerDied;
      }

      if (!enemyDied) {
        // Performance improvements: we will only update movement while this
        // enemy is on-screen.
        if (!freezeMovement) {
          if (isVisible && !movementActivated) {
            activationTimer += cachedDeltaTime;
            // movementActivated is set once and cleared only by Recycle, so activation runs at
            // most once per life.
            if (activationTimer > timeToActivate) {
              enemyCollider.enabled = true;
              rbody.isKinematic = false;
              movementActivated = true;
            }
          }
          // The deactivation timer is reset when the enemy comes back on screen; while
          // isInvisible is set, the enemy recycles 5 seconds later unless the player is dead or
          // the enemy is above the player.
          if (isInvisible && !playerDied && !isAbovePlayer) {
            deactivationTimer += cachedDeltaTime;
            if (deactivationTimer > timeToDeactivate) {
              Recycle();
            }
          }
        }

        // Performance improvements: only update movement while this enemy is on-screen.
        if (!freezeMovement && performIntervalUpdates) {
          // Performance improvements: only update player position if player is not dead.
          if (!playerDied) {
            playerPosition = player.position;
          }

          // Get the distance between the player and this enemy.
          distanceToPlayer = Vector3.Distance(playerPosition, slider.position);

          if (!playerDied && distanceToPlayer < closeProximity) {
            isNearPlayer = true;
          } else {
            isNearPlayer = false;
          }

          // Performance improvements: only track player position if player is
          // not dead.
          if (!playerDied && slider.position.y > playerPosition.y) {
            isAbovePlayer = true;
          } else {
            isAbovePlayer = false;
          }
          if (!playerDied && isAbovePlayer && isNearPlayer) {
            playerApproaching = true;
          } else {
            playerApproaching = false;
          }

          // Inside the 0.7 band on either side of the player neither branch runs, so the previous
          // left/right flags are kept rather than both cleared.
          if (slider.position.x > playerPosition.x + playerOffset) {
            playerLeft = true;
            playerRight = false;
          } else if (slider.position.x < playerPosition.x - playerOffset) {
            playerRight = true;
            playerLeft = false;
          }
        }

        // Cache the horizontal position of the enemy. We will use this when
        // flipping the enemy's sprite.
        enemyPosX = slider.position.x;

        // Flip the sprite depending on which direction it is traveling.
        if (!isFacingLeft && enemyPosX < cachedEnemyPosX) {
          isFacingLeft = true;
          isFacingRight = false;
          enemyRenderer.flipX = true;
        } else if (!isFacingRight && enemyPosX > cachedEnemyPosX) {
          isFacingRight = true;
          isFacingLeft = false;
          enemyRenderer.flipX = false;
        }

        // Performance improvements: only update movement while this enemy is on-screen.
        if (!freezeMovement && movementActivated) {
          // Set up the short left ray cast.
          wallLeft = false;
          shortRayTravLeftHitColl = null;
          shortRayLeftOrigin = slider.position;
          shortRayLeftOrigin.x -= shortRayOriginOffset;
          shortRayTravLeftHit = Physics2D.Raycast(shortRayLeftOrigin, -slider.right, shortRayDistance);
          if (shortRayTravLeftHit.collider) {
            shortRayTravLeftHitColl = shortRayTravLeftHit.collider;
            distToOtherObj = shortRayTravLeftHit.distance;
            // If the closest collider to the enemy is very close and it is a
            // wall then set a flag that there is a wall to the left.
            if (distToOtherObj < veryCloseProximity && shortRayTravLeftHitColl.CompareTag("Wall")) {
              wallLeft = true;
            }
          }
        }

        // Performance improvements: only update movement while this enemy is on-screen.
        if (!freezeMovement && movementActivated) {       
          // Set up the short right ray cast.
          wallRight = false;
          shortRayTravRightHitColl = null;
          shortRayRightOrigin = slider.position;
          shortRayRightOrigin.x += shortRayOriginOffset;
          shortRayTravRightHit = Physics2D.Raycast(shortRayRightOrigin, slider.right, shortRayDistance);
          if (shortRayTravRightHit.collider) {
            shortRayTravRightHitColl = shortRayTravRightHit.collider;
            distToOtherObj = shortRayTravRightHit.distance;
            // If the closest collider to the enemy is very close and it is a
            // wall then set a flag that there is a wall to the right.
            if (distToOtherObj < veryCloseProximity && shortRayTravRightHitColl.CompareTag("Wall")) {
              wallRight = true;
            }
          }
        }

        // Performance improvements: only update movement while this enemy is on-screen.
        if (!freezeMovement && movementActivated && isSliding && playerApproaching) {
          // By looking at the player's position relative to the current
          // sliding direction, we may decide to turn in the opposite
          // direction. But if there is a wall the enemy is going towards, we
          // will not turn or in fact continue sliding in the other direction.
          // Instead, the enemy will finish its current turn and stop at the
          // wall.
          if (!isTurning) {
            // Performance improvements: we check for playerDied twice here to
            // avoid the case that playerDied becomes true while movement is in
            // progress. If this happens, we still want to complete the
            // current turn.
            if (!playerDied && playerLeft && !slideLeft && !wallLeft) {
              slideLeft = true;
              slideRight = false;
              isTurning = true;
            } else if (!playerDied && playerRight && !slideRight && !wallRight) {
              slideRight = true;
              slideLeft = false;
              isTurning = true;
            }
          } else {
            // If a turn has already been started in this frame, continue the
            // turn until a time limit is exceeded.
            timeSinceTurning += cachedDeltaTime;
            if (timeSinceTurning > timeToTurn) {
              timeSinceTurning = 0f;
              isTurning = false;
            }
          }
        }

        // Performance improvements: only update movement while this enemy is on-screen.
        if (!freezeMovement && movementActivated && !isSliding) {
          // If we are close to the player and the player is left or right of
          // the enemy, force the enemy to switch to sliding in the direction
          // of the player. All switches in direction after this is done will
          // be handled by the turning logic above.
          // Performance improvements: we check for playerDied twice here to
          // avoid the case where playerDied becomes true while movement is in
          // progress. If this were to happen, we would lose all of the turning
          // logic above and the enemy would get stuck.
          if (!playerDied && playerApproaching) {
            if (playerLeft && !wallLeft) {
              slideLeft = true;
              slideRight = false;
              // Pushing the timer one second past nextSlideTime makes the check below fire this
              // same frame, so the enemy starts sliding toward the player at once.
              timeSinceLastSlide = nextSlideTime + one;
            } else if (playerRight && !wallRight) {
              slideRight = true;
              slideLeft = false;
              timeSinceLastSlide = nextSlideTime + one;
            }
          }

          // Select how long to wait until the next sliding movement.
          timeSinceLastSlide += cachedDeltaTime;
          if (timeSinceLastSlide > nextSlideTime) {
            timeSinceLastSlide = zero;
            nextSlideTime = randomSlideTimes[x];
            // The index wraps to 0 and is then incremented, so after the first pass index 0 is
            // skipped and only indices 1 to 9 are reused.
            if (x == numOfSlideTimes - 1) {
              x = 0;
            }
            x++;
            slideComplete = false;
            isSliding = true;
          }
        } else if (!freezeMovement && movementActivated && !slideComplete) {
          // Slide in the current direction until a wall is reached, then
          // switch directions.
          if (slideLeft) {
            if (wallLeft) {
              switchDirections();
              isSliding = false;
              slideComplete = true;
            } else {
              // Movement is per-frame translation scaled by deltaTime: at 2.8 units per second and
              // 0.02 s frames that is 0.056 units per frame.
              slider.Translate(-slider.right * moveSpeed * cachedDeltaTime, Space.World);
            }
          } else if (slideRight) {
            if (wallRight) {
              switchDirections();
              isSliding = false;
              slideComplete = true;
            } else {
              slider.Translate(slider.right * moveSpeed * cachedDeltaTime, Space.World);
            }
          }
        }

        // Cache the enemy's current horizontal position. We will use this
        // next frame to determine if the enemy moved left or right, which we
        // will use to flip the enemy's sprite.
        cachedEnemyPosX = enemyPosX;
      }

      if (performIntervalUpdates) {
        // Clearing after all logic means every interval-gated block above sees the same frame's
        // flag.
        intervalUpdateTimer = zero;
        performIntervalUpdates = false;        
      }
    }
  }

  public void Recycle() {
    // Update skips all work while this flag is set, so a reset never interleaves with movement.
    isRecycling = true;

    // First, set the slider back to its original position, and disable the
    // collider.
    slider.position = startPosition;
    enemyCollider.enabled = false;

    // Turn off the particle system.
    enemyParticles.Stop();

    // Reactivate the renderer.
    enemyRenderer.enabled = true;

    // Set the player position to its original position.
    playerPosition = player.position;

    // Turn off physics.
    rbody.isKinematic = true;

    // Reset our player died flag back to its initial value.
    playerDied = false;

    // Reset our slide directions back to their original values.
    slideLeft = cachedSlideLeft;
    slideRight = cachedSlideRight;
    isSliding = false;
    slideComplete = false;
    timeSinceLastSlide = zero;

    // Reset all flags relevent to player state.
    isNearPlayer = false;
    isAbovePlayer = false;
    playerApproaching = false;
    playerLeft = false;
    playerRight = false;
    wallLeft = false;
    wallRight = false;

    // Reset turning logic.
    isTurning = false;
    timeSinceTurning = zero;

    // Reset performance variables.
    health = 1;
    enemyDied = false;
    freezeMovement = false;
    performIntervalUpdates = false;
    intervalUpdateTimer = zero;
    isVisible = false;
    activationTimer = zero;
    movementActivated = false;
    isInvisible = false;
    deactivationTimer = zero;

    // Restore our paused flag.
    paused = false;
    isRecycling = false;
  }

  public void Pause() {
    paused = true;
  }

  public void Unpause() {
    paused = false;
  }

  void OnCollisionEnter2D(Collision2D otherColl) {
    // Detect collisions with our player. Collisions with other objects are
    // not considered.
    if (otherColl.gameObject.CompareTag("Player")) {
      playerControls.PlayerDieFromCollision();
    }
  }

  void switchDirections() {
    if (slideLeft) {
      slideLeft = false;
      slideRight = true;
    } else if (slideRight) {
      slideRight = false;
      slideLeft = true;
    }
  }

  void OnBecameVisible() {
    isVisible = true;
    isInvisible = false;
    deactivationTimer = zero;
  }

  void OnBecameInvisible() {
    // Dead enemies and enemies above the player are never marked for recycling from here.
    if (!enemyDied && !isAbovePlayer && !isInvisible) {
      isInvisible = true;
    }
  }

  /// <summary>
  /// Death effects run once health reaches zero or below; with health 1, damage of 1 kills.
  /// </summary>
  public void takeDamage(int damage) {
    // First make sure this enemy is not already dead.
    if (health > 0) {
      // Decrease health.
      health -= damage;
      if (health <= 0) {
        // Increase rapid kill count.
        playerControls.rapidKillCount++;

        // Turn on particle effects.
        enemyParticles.Play();

        // Turn off the enemy object.
        enemyCollider.enabled = false;
        enemyRenderer.enabled = false;

        // Play the sound effect.
        soundEffect.Play();

        // Mark this enemy as dead.
        enemyDied = true;
      }
    }
  }
}
