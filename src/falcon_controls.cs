/*
 * Drives one enemy that stays inert until it has been on screen briefly, then heads sideways
 * toward the player and moves along one of four axis directions at a time. Update runs the cycle
 * on each unpaused frame. It refreshes player data, activates the enemy or counts down to
 * recycling, and detects alignment with the player. It then handles side hits reported through the
 * public trigger flags, commits any pending turn, translates, and every 2.5 seconds may turn
 * toward the player. Turns are requested through the move flags and committed into the isMoving
 * flags in one place. Recycle returns the fields to their spawn state, and takeDamage ends the
 * cycle by setting enemyDied.
 */
using UnityEngine;

public class falcon_controls : MonoBehaviour
{
    Transform falcon;
    Vector3 startPosition;
    PolygonCollider2D enemyCollider;
    SpriteRenderer enemyRenderer;
    ParticleSystem enemyParticles;
    /// <summary>
    /// Cached falcon and player coordinates; the player pair is only refreshed while the player is
    /// alive, so after a death the comparisons use the player's last position.
    /// </summary>
    float falconPositionX, falconPositionY, playerPositionX, playerPositionY;
    Transform player;
    Rigidbody2D rbody;
    player_controls playerControls;
    Vector3 playerPosition;
    bool playerDied;
    /// <summary>
    /// Overwritten with Time.deltaTime at the start of every active frame; 0.02 only seeds it.
    /// </summary>
    float cachedDeltaTime = 0.02f;
    /// <summary>
    /// Seconds of play before playerDied is first copied from the player script.
    /// </summary>
    float updateInterval = 0.01f;
    float moveSpeed;
    bool isAbovePlayer;
    /// <summary>
    /// Set once the falcon passes within playerOffset of the player on one axis while moving along
    /// the other axis; they stay set until Recycle and feed the periodic turn toward the player.
    /// </summary>
    bool verticallyAlignedWithPlayer, horizontallyAlignedWithPlayer;
    float playerOffset;
    /// <summary>
    /// Never assigned, so it holds 0 and serves as the reset value for timers.
    /// </summary>
    float zero;
    int health;
    bool enemyDied;
    public bool freezeMovement;
    bool performIntervalUpdates;
    float intervalUpdateTimer;
    bool isVisible;
    float activationTimer;
    float timeToActivate;
    bool initialDirectionSelected;
    bool movementActivated;
    float enemyPosX;
    float cachedEnemyPosX;
    bool isFacingLeft, isFacingRight;
    bool isInvisible;
    float deactivationTimer;
    float timeToDeactivate = 5f;
    /// <summary>
    /// Requested turns; a request is consumed when it is committed into the isMoving flags.
    /// </summary>
    bool moveUp, moveDown, moveRight, moveLeft;
    /// <summary>
    /// The committed direction; a commit sets exactly one of these, and it decides the translation
    /// each frame.
    /// </summary>
    bool isMovingUp, isMovingDown, isMovingLeft, isMovingRight;
    /// <summary>
    /// Public so they can be set from outside this class to report that a side of the falcon
    /// touched something; Update handles them over two frames.
    /// </summary>
    public bool topSideTriggered, bottomSideTriggered, rightSideTriggered, leftSideTriggered;
    bool directionChangedByCollision;
    bool directionChangedByFalconLogic;
    /// <summary>
    /// Marks that a side flag was latched on the previous frame, so the reversal happens on the
    /// frame after the flag was set.
    /// </summary>
    bool sideTriggered;
    float timeSincePlayerAlignmentChecked;
    float timeToCheckPlayerAlignment = 2.5f;
    AudioSource soundEffect;
    public bool paused;
    bool isRecycling;

    // Start is called before the first frame update
    void Start()
    {
        falcon = transform;
        startPosition = falcon.position;
        falconPositionX = falcon.position.x;
        falconPositionY = falcon.position.y;
        enemyCollider = GetComponent<PolygonCollider2D>();
        // Collider off and body kinematic until the enemy has been visible for timeToActivate, so
        // a falcon that has not yet been seen takes no part in collisions.
        enemyCollider.enabled = false;
        rbody = GetComponent<Rigidbody2D>();
        rbody.freezeRotation = true;
        rbody.isKinematic = true;
        enemyRenderer = GetComponent<Renderer>() as SpriteRenderer;
        // The player pivot and the death sound are looked up by scene object name, so both objects
        // must exist when Start runs.
        player = GameObject.Find("player_pivot_point").GetComponent<Transform>();
        playerControls = player.GetComponent<player_controls>();
        enemyParticles = GetComponent<ParticleSystem>();
        // At 2.8 units per second and a 0.02 second frame, one move step is 0.056 units.
        moveSpeed = 2.8f;
        playerOffset = 0.15f;
        health = 1;
        timeToActivate = 0.01f;
        soundEffect = GameObject.Find("die_enemy_sound_effect").GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // Paused or recycling frames do nothing at all, so no timer advances while paused.
        if (!paused && !isRecycling)
        {
            cachedDeltaTime = Time.deltaTime;

            intervalUpdateTimer += cachedDeltaTime;
            if (intervalUpdateTimer > updateInterval) performIntervalUpdates = true;
            if (performIntervalUpdates) playerDied = playerControls.playerDied;
            if (!enemyDied)
            {
                if (!freezeMovement)
                {
                    // Activation: once visible for more than timeToActivate (0.01 s, usually the
                    // next frame), the collider turns on and the body stops being kinematic.
                    if (isVisible && !movementActivated)
                    {
                        activationTimer += cachedDeltaTime;
                        if (activationTimer > timeToActivate)
                        {
                            enemyCollider.enabled = true;
                            rbody.isKinematic = false;
                            movementActivated = true;
                        }
                    }
                    // Recycle countdown runs only while off screen, with the player alive and the
                    // falcon not above the player; OnBecameVisible resets it.
                    if (isInvisible && !playerDied && !isAbovePlayer)
                    {
                        deactivationTimer += cachedDeltaTime;
                        if (deactivationTimer > timeToDeactivate) Recycle();
                    }
                }
                if (!freezeMovement)
                {
                    falconPositionX = falcon.position.x;
                    falconPositionY = falcon.position.y;
                    if (!playerDied)
                    {
                        playerPosition = player.position;
                        playerPositionX = playerPosition.x;
                        playerPositionY = playerPosition.y;
                    }
                    // Forced false once the player is dead, which also lets the recycle countdown
                    // run.
                    if (!playerDied && falconPositionY > playerPositionY) isAbovePlayer = true;
                    else isAbovePlayer = false; 
                    // First heading, chosen once after activation: toward the player's side
                    // horizontally, or straight down when the X values are exactly equal.
                    if (movementActivated && !initialDirectionSelected)
                    {
                        if (falconPositionX > playerPositionX) moveLeft = true; 
                        else if (falconPositionX < playerPositionX) moveRight = true;
                        else moveDown = true;
                        initialDirectionSelected = true;
                    }
                    // Skipped on the frame in which a logic turn set on the previous frame is
                    // being committed.
                    if (!directionChangedByCollision && !directionChangedByFalconLogic)
                    {
                        bool verticalAlignmentFound = false;
                        // Vertical alignment means the X values differ by less than playerOffset
                        // while moving sideways. With the player at X 3.0, a falcon at 3.1 or 2.9
                        // qualifies, one at 3.2 does not, and exactly 3.0 matches neither strict
                        // comparison.
                        if (!verticallyAlignedWithPlayer && falconPositionX > playerPositionX && falconPositionX < playerPositionX + playerOffset)
                        {
                            if (isMovingLeft || isMovingRight)
                            {
                                verticallyAlignedWithPlayer = true;
                                verticalAlignmentFound = true;
                            }
                        }
                        if (!verticallyAlignedWithPlayer && falconPositionX < playerPositionX && falconPositionX > playerPositionX - playerOffset)
                        {
                            if (isMovingLeft || isMovingRight)
                            {
                                verticallyAlignedWithPlayer = true;
                                verticalAlignmentFound = true;
                            }
                        }
                        // Only one alignment is recorded per frame; the horizontal one is the same
                        // test on Y while moving up or down.
                        if (!verticalAlignmentFound)
                        {
                            if (!horizontallyAlignedWithPlayer && falconPositionY > playerPositionY && falconPositionY < playerPositionY + playerOffset)
                            {
                                if (isMovingUp || isMovingDown) horizontallyAlignedWithPlayer = true;
                            }
                            if (!horizontallyAlignedWithPlayer && falconPositionY < playerPositionY && falconPositionY > playerPositionY - playerOffset)
                            {
                                if (isMovingUp || isMovingDown) horizontallyAlignedWithPlayer = true;
                            }
                        }
                    }
                }         
                // Facing follows the sign of the X change since last frame; an unchanged X keeps
                // the current flip.
                enemyPosX = falcon.position.x;
                if (!isFacingLeft && enemyPosX < cachedEnemyPosX)
                {
                    isFacingLeft = true;
                    isFacingRight = false;
                    enemyRenderer.flipX = true;
                }
                else if (!isFacingRight && enemyPosX > cachedEnemyPosX)
                {
                    isFacingRight = true;
                    isFacingLeft = false;
                    enemyRenderer.flipX = false;
                }
                // Second frame of a side hit: reverse only if moving into that side, then clear
                // every side flag so one hit acts once. The sides are checked in the order top,
                // right, bottom, left, so only one side is handled.
                if (sideTriggered)
                {
                    if (!directionChangedByCollision)
                    {
                        if (topSideTriggered)
                        {
                            if (isMovingUp)
                            {
                                moveDown = true;
                                directionChangedByCollision = true;
                            }
                        }
                        else if (rightSideTriggered)
                        {
                            if (isMovingRight)
                            {
                                moveLeft = true;
                                directionChangedByCollision = true;
                            }
                        }
                        else if (bottomSideTriggered)
                        {
                            if (isMovingDown)
                            {
                                moveUp = true;
                                directionChangedByCollision = true;
                            }
                        }
                        else if (leftSideTriggered)
                        {
                            if (isMovingLeft)
                            {
                                moveRight = true;
                                directionChangedByCollision = true;
                            }
                        }
                    }
                    topSideTriggered = false;
                    rightSideTriggered = false;
                    bottomSideTriggered = false;
                    leftSideTriggered = false;
                    sideTriggered = false;
                }
                else if (!sideTriggered && topSideTriggered)
                {
                    topSideTriggered = true;
                    sideTriggered = true;
                }
                else if (!sideTriggered && rightSideTriggered)
                {
                    rightSideTriggered = true;
                    sideTriggered = true;
                }
                else if (!sideTriggered && bottomSideTriggered)
                {
                    bottomSideTriggered = true;
                    sideTriggered = true;
                }
                else if (!sideTriggered && leftSideTriggered)
                {
                    leftSideTriggered = true;
                    sideTriggered = true;
                }

                // Commits at most one request per frame, in the order up, down, left, right. A
                // request for the direction already in use is not consumed, and the other requests
                // wait for later frames.
                if (moveUp && !isMovingUp)
                {
                    moveUp = false;
                    isMovingUp = true;
                    isMovingDown = false;
                    isMovingLeft = false;
                    isMovingRight = false;
                }
                else if (moveDown && !isMovingDown)
                {
                    moveDown = false;
                    isMovingDown = true;
                    isMovingUp = false;
                    isMovingLeft = false;
                    isMovingRight = false;
                }
                else if (moveLeft && !isMovingLeft)
                {
                    moveLeft = false;
                    isMovingLeft = true;
                    isMovingUp = false;
                    isMovingDown = false;
                    isMovingRight = false;
                }
                else if (moveRight && !isMovingRight)
                {
                    moveRight = false;
                    isMovingRight = true;
                    isMovingUp = false;
                    isMovingDown = false;
                    isMovingLeft = false;
                }

                // Moves moveSpeed times the frame time along one axis; for example 2.8 × 0.02 =
                // 0.056 units.
                if (isMovingUp) falcon.Translate(falcon.up * moveSpeed * cachedDeltaTime);
                else if (isMovingDown) falcon.Translate(-falcon.up * moveSpeed * cachedDeltaTime);
                else if (isMovingLeft) falcon.Translate(-falcon.right * moveSpeed * cachedDeltaTime);
                else if (isMovingRight) falcon.Translate(falcon.right * moveSpeed * cachedDeltaTime);

                // A logic turn set last frame was committed above, so its marker is cleared here.
                if (directionChangedByCollision || directionChangedByFalconLogic)
                {
                    if (directionChangedByCollision) directionChangedByCollision = false;
                    if (directionChangedByFalconLogic) directionChangedByFalconLogic = false;
                }
                // Every timeToCheckPlayerAlignment (2.5 s) an aligned falcon turns onto the other
                // axis toward the player. Moving vertically, it heads to the player's X side.
                // Moving sideways, it heads down if above the player and up otherwise. The timer
                // restarts whether or not a turn is made.
                if (!directionChangedByCollision && !directionChangedByFalconLogic)
                {
                    timeSincePlayerAlignmentChecked += cachedDeltaTime;
                    if (timeSincePlayerAlignmentChecked > timeToCheckPlayerAlignment)
                    {
                        if (isMovingUp || isMovingDown)
                        {
                            if (horizontallyAlignedWithPlayer)
                            {
                                if (falconPositionX > playerPositionX) moveLeft = true;
                                else moveRight = true;
                                directionChangedByFalconLogic = true;
                            }
                        }
                        else if (isMovingLeft || isMovingRight)
                        {
                            if (verticallyAlignedWithPlayer)
                            {
                                if (isAbovePlayer) moveDown = true;
                                else moveUp = true;
                                directionChangedByFalconLogic = true;
                            }
                        }
                        timeSincePlayerAlignmentChecked = zero;
                    }
                }
                // Saved for next frame's facing comparison.
                cachedEnemyPosX = enemyPosX;
            }
			directionChangedByCollision = false;
			// After the first refresh the interval becomes zero while intervalUpdateTimer keeps
			// its value, so playerDied is re-read every frame from then on.
			if (performIntervalUpdates) {
				updateInterval = zero;
                performIntervalUpdates = false;
			}                       
        }
    } 

    /// <summary>
    /// Returns the falcon to its spawn position in its pre-activation state, with the collider off,
    /// the body kinematic and the renderer back on as in Start. Timers and direction flags are
    /// cleared, so it waits to become visible again before it reactivates.
    /// </summary>
    public void Recycle()
    {
        isRecycling = true;
        falcon.position = startPosition;
        enemyCollider.enabled = false;
        enemyParticles.Stop();
        enemyRenderer.enabled = true;
        // Player coordinates are re-read so comparisons after reuse start from where the player is
        // now.
        playerPosition = player.position;
        rbody.isKinematic = true;
        playerDied = false;
        falconPositionX = falcon.position.x;
        falconPositionY = falcon.position.y;
        playerPositionX = playerPosition.x;
        playerPositionY = playerPosition.y;
        playerDied = false;
        isAbovePlayer = false;
        verticallyAlignedWithPlayer = false;
        horizontallyAlignedWithPlayer = false;
        health = 1;
        enemyDied = false;
        freezeMovement = false;
        performIntervalUpdates = false;
        intervalUpdateTimer = zero;
        isVisible = false;
        activationTimer = zero;
        initialDirectionSelected = false;
        movementActivated = false;
        isInvisible = false;
        deactivationTimer = zero;
        moveUp = false;
        moveDown = false;
        moveRight = false;
        moveLeft = false;
        isMovingUp = false;
        isMovingDown = false;
        isMovingLeft = false;
        isMovingRight = false;
        topSideTriggered = false;
        bottomSideTriggered = false;
        rightSideTriggered = false;
        leftSideTriggered = false;
        directionChangedByCollision = false;
        directionChangedByFalconLogic = false;
        sideTriggered = false;
        timeSincePlayerAlignmentChecked = zero;
        paused = false;
        isRecycling = false;
    }

    /// <summary>
    /// Pausing stops Update entirely; Recycle also clears paused.
    /// </summary>
    public void Pause() {	
		paused = true;
	}

	public void Unpause() {
		paused = false;	
	}

    /// <summary>
    /// Touching any object tagged Player tells the player script to die.
    /// </summary>
    void OnCollisionEnter2D(Collision2D otherColl) {
        if (otherColl.gameObject.CompareTag("Player")) playerControls.PlayerDieFromCollision();
	} 

    /// <summary>
    /// Becoming visible starts activation and cancels any recycle countdown.
    /// </summary>
    void OnBecameVisible () {
        isVisible = true;
        isInvisible = false;
        deactivationTimer = zero;
    }

    void OnBecameInvisible () {
        // Ignored while the enemy is above the player or already dead, so only leaving the lower
        // part of the screen starts the recycle countdown. Coming back into view clears it.
        if (!enemyDied && !isAbovePlayer && !isInvisible) isInvisible = true;
    }

    /// <summary>
    /// Health starts at 1, so a damage of 1 kills. Death effects run once health reaches 0 or
    /// below. A dead enemy ignores further hits because health is no longer above 0.
    /// </summary>
    public void takeDamage(int damage) {
        if (health > 0) {
            health = health - damage;
            if (health <= 0) {
				// Counts the kill on the player script before the death effects start.
				playerControls.rapidKillCount += 1;                
                enemyParticles.Play();
                enemyCollider.enabled = false;
                enemyRenderer.enabled = false;
                soundEffect.Play();
                enemyDied = true;
            }            
        }
    }
}
