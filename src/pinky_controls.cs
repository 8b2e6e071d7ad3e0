/*
 * Drives one enemy that, once it has been visible briefly, walks a fixed zigzag of horizontal and
 * vertical legs whose lengths come from the public unitsToMove fields. Update refreshes flags
 * relative to the player, updates the sprite facing and handles activation and the off-screen
 * recycle countdown. It then advances the path state machine by one step. zigZagRightPathMode or
 * zigZagLeftPathMode picks the route. Start and Recycle both arm the first leg from it, and
 * Recycle restores the modes from copies taken in Start. takeDamage marks the enemy dead, which
 * halts all of this until Recycle.
 */
using UnityEngine;

public class pinky_controls : MonoBehaviour
{
    Transform pinky;
    Vector3 startPosition;
    PolygonCollider2D enemyCollider;
    SpriteRenderer enemyRenderer;
    ParticleSystem enemyParticles;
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
    /// Seconds of play before the first player refresh; zeroed after it.
    /// </summary>
    float updateInterval = 0.5f;
    float moveSpeed;
    /// <summary>
    /// Scale used to round leg distances to hundredths.
    /// </summary>
    float hundred = 100f;
    /// <summary>
    /// Distance to the player below which isNearPlayer is set.
    /// </summary>
    float closeProximity;
    float distanceToPlayer;
    bool isNearPlayer;
    bool isAbovePlayer;
    bool playerApproaching;
    /// <summary>
    /// Dead zone on X around the player; inside it playerLeft and playerRight keep their old
    /// values.
    /// </summary>
    float playerOffset;
    bool playerLeft, playerRight;
    float zero;
    int health;
    bool enemyDied;
    public bool freezeMovement;
    bool performIntervalUpdates;
    float intervalUpdateTimer;
    public bool zigZagRightPathMode, zigZagLeftPathMode;
    /// <summary>
    /// Copies of the path modes taken in Start, restored by Recycle.
    /// </summary>
    bool cachedZigZagRightPathMode, cachedZigZagLeftPathMode;
    /// <summary>
    /// One flag per leg. Within a half of the zigzag the legs run in order, and each ends by
    /// clearing itself and setting the next; the B flags mark the second horizontal leg.
    /// </summary>
    bool moveUp, moveDown, moveRight, moveLeft, moveRightB, moveLeftB;
    /// <summary>
    /// Leg lengths in world units. Right mode reads unitsToMoveRight, unitsToMoveDown,
    /// unitsToMoveRightB and unitsToMoveLeft; left mode reads unitsToMoveLeft, unitsToMoveDown,
    /// unitsToMoveLeftB and unitsToMoveRight.
    /// </summary>
    public float unitsToMoveLeft, unitsToMoveLeftB, unitsToMoveRight, unitsToMoveRightB, unitsToMoveDown;
    /// <summary>
    /// Rounded length travelled on the current leg, recomputed on every step.
    /// </summary>
    float unitsTraveledInCurrentDirection;
    /// <summary>
    /// Spawn X and Y are the fixed references for the first leg and for both vertical legs.
    /// enemyStartXPosB is recorded again at the end of each vertical leg as the reference for the
    /// legs after it.
    /// </summary>
    float enemyStartXPos, enemyStartYPos, enemyStartXPosB;
    float enemyCurrentXPos, enemyCurrentYPos;
    /// <summary>
    /// Which half of the zigzag is running: the outbound half or the return.
    /// </summary>
    bool isGoingRight, isGoingLeft;
    bool isVisible;
    bool movementActivated;
    float activationTimer;
    float timeToActivate;
    float enemyPosX;
    float cachedEnemyPosX;
    bool isFacingLeft, isFacingRight;
    bool isInvisible;
    float deactivationTimer;
    float timeToDeactivate = 5f;
    AudioSource soundEffect;
    public bool paused;
    bool isRecycling;

    // Start is called before the first frame update
    void Start()
    {
        pinky = transform;
        startPosition = pinky.position;
        enemyCollider = GetComponent<PolygonCollider2D>();
        enemyCollider.enabled = false;
        rbody = GetComponent<Rigidbody2D>();
        rbody.freezeRotation = true;
        rbody.isKinematic = true;
        enemyRenderer = GetComponent<Renderer>() as SpriteRenderer;
        player = GameObject.Find("player_pivot_point").GetComponent<Transform>();
        playerControls = player.GetComponent<player_controls>();
        enemyParticles = GetComponent<ParticleSystem>();
        moveSpeed = 2.8f;
        closeProximity = 6.5f;
        playerOffset = 0.7f;
        health = 1;
        // Copies kept so Recycle can restore the modes even if the public fields change after
        // Start.
        cachedZigZagRightPathMode = zigZagRightPathMode;
        cachedZigZagLeftPathMode = zigZagLeftPathMode;
        enemyStartXPos = pinky.position.x;
        enemyStartYPos = pinky.position.y;
        enemyCurrentXPos = enemyStartXPos;
        enemyCurrentYPos = enemyStartYPos;
        timeToActivate = 0.01f;        
        // Arms the first leg. Right mode wins if both modes are set; with neither set, no leg is
        // armed and the path code never moves the enemy.
        if (zigZagRightPathMode) {
            moveRight = true;
            moveLeft = false;
            isGoingRight = true;
            isGoingLeft = false;
        } else if (zigZagLeftPathMode) {
            moveLeft = true;
            moveRight = false;
            isGoingLeft = true;
            isGoingRight = false;
        }
        soundEffect = GameObject.Find("die_enemy_sound_effect").GetComponent<AudioSource>();
    }    

    // Update is called once per frame
    void Update()
    {
        if (!paused && !isRecycling)
        {
            cachedDeltaTime = Time.deltaTime;
            intervalUpdateTimer += cachedDeltaTime;
            if (intervalUpdateTimer > updateInterval) performIntervalUpdates = true;
            if (performIntervalUpdates) playerDied = playerControls.playerDied;
            if (!enemyDied)
            {
                // Flags relative to the player are recomputed only on refresh frames, which after
                // the first refresh means every frame. Once the player is dead, playerPosition
                // stops updating, and the near, above and approaching flags go false.
                if (!freezeMovement && performIntervalUpdates)
                {
                    if (!playerDied) playerPosition = player.position;
                    distanceToPlayer = Vector3.Distance(playerPosition, pinky.position);
                    if (!playerDied && distanceToPlayer < closeProximity) isNearPlayer = true;
                    else isNearPlayer = false;
                    if (!playerDied && pinky.position.y > playerPosition.y) isAbovePlayer = true;
                    else isAbovePlayer = false;
                    if (!playerDied && isAbovePlayer && isNearPlayer) playerApproaching = true;
                    else playerApproaching = false;                    
                    // With the player at X 5, an enemy at 5.8 sets playerLeft, one at 4.2 sets
                    // playerRight, and one at 5.5 changes neither.
                    if (pinky.position.x > (playerPosition.x + playerOffset)) {
                        playerLeft = true;
                        playerRight = false;
                    } else if (pinky.position.x < (playerPosition.x - playerOffset)) {
                        playerRight = true;
                        playerLeft = false;
                    }
                }                                    
                // X is read before this frame's move, so the comparison reflects the previous
                // frame's movement; an unchanged X keeps the current flip.
                enemyPosX = pinky.position.x;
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
                if (!freezeMovement)
                {
                    // After timeToActivate of visibility the collider turns on while the body is
                    // set kinematic, so the path is driven only by Translate.
                    if (isVisible && !movementActivated)
                    {
                        activationTimer += cachedDeltaTime;
                        if (activationTimer > timeToActivate)
                        {
                            enemyCollider.enabled = true;
                            rbody.isKinematic = true;
                            movementActivated = true;
                        }
                    }
                    // Recycle countdown runs only while off screen, with the player alive and the
                    // enemy not above the player.
                    if (isInvisible && !playerDied && !isAbovePlayer)
                    {
                        deactivationTimer += cachedDeltaTime;
                        if (deactivationTimer > timeToDeactivate) Recycle();
                    }
                    // Path steps start only after activation. Each leg measures its distance,
                    // moves one frame step if it is still short, and otherwise hands over to the
                    // next leg.
                    if (movementActivated)
                    {
                        if (zigZagRightPathMode)
                        {
                            if (isGoingRight)
                            {
                                if (moveRight)
                                {
                                    enemyCurrentXPos = pinky.position.x;
                                    // Rounded to hundredths, so 1.996 counts as 2.00. With steps
                                    // of about 0.056 units, a leg can end up to one step past its
                                    // length.
                                    unitsTraveledInCurrentDirection = (Mathf.Round((enemyCurrentXPos - enemyStartXPos) * hundred)) / hundred;
                                    if (unitsTraveledInCurrentDirection < unitsToMoveRight)
                                    {
                                        pinky.Translate(pinky.right * moveSpeed * cachedDeltaTime);
                                    }
                                    else
                                    {
                                        moveRight = false;
                                        moveDown = true;
                                    }
                                }
                                else if (moveDown)
                                {
                                    enemyCurrentYPos = pinky.position.y;
                                    // Down is measured from the spawn Y, not from where this leg
                                    // began.
                                    unitsTraveledInCurrentDirection = (Mathf.Round((enemyStartYPos - enemyCurrentYPos) * hundred)) / hundred;
                                    if (unitsTraveledInCurrentDirection < unitsToMoveDown)
                                    {
                                        pinky.Translate(-pinky.up * moveSpeed * cachedDeltaTime);
                                    }
                                    else
                                    {
                                        // Start of the second horizontal leg; the return leg later
                                        // heads back to this X.
                                        enemyStartXPosB = pinky.position.x;
                                        moveDown = false;
                                        moveRightB = true;
                                    }
                                }
                                else if (moveRightB)
                                {
                                    enemyCurrentXPos = pinky.position.x;
                                    unitsTraveledInCurrentDirection = (Mathf.Round((enemyCurrentXPos - enemyStartXPosB) * hundred)) / hundred;
                                    if (unitsTraveledInCurrentDirection < unitsToMoveRightB)
                                    {
                                        pinky.Translate(pinky.right * moveSpeed * cachedDeltaTime);
                                    }
                                    else
                                    {
                                        moveRightB = false;
                                        moveLeft = true;
                                        // Switches to the return half, beginning with moveLeft.
                                        isGoingRight = false;
                                        isGoingLeft = true;
                                    }
                                }
                            }
                            else if (isGoingLeft)
                            {
                                // Example with spawn X 0, unitsToMoveRight 2, unitsToMoveDown 1
                                // and unitsToMoveRightB 1: the outbound half goes right to X 2,
                                // down to Y -1, then right to X 3, with 2 recorded as
                                // enemyStartXPosB. This leg walks left until X is no longer right
                                // of 2.
                                if (moveLeft)
                                {
                                    enemyCurrentXPos = pinky.position.x;
                                    unitsTraveledInCurrentDirection = (Mathf.Round((enemyCurrentXPos - enemyStartXPosB) * hundred)) / hundred;
                                    if (unitsTraveledInCurrentDirection > zero)
                                    {
                                        pinky.Translate(-pinky.right * moveSpeed * cachedDeltaTime);
                                    }
                                    else
                                    {
                                        moveLeft = false;
                                        moveUp = true;
                                    }
                                }
                                else if (moveUp)
                                {
                                    // Climbs until the measured drop from the spawn Y is no longer
                                    // above zero, that is, back at the spawn height.
                                    enemyCurrentYPos = pinky.position.y;
                                    unitsTraveledInCurrentDirection = (Mathf.Round((enemyStartYPos - enemyCurrentYPos) * hundred)) / hundred;
                                    if (unitsTraveledInCurrentDirection > zero)
                                    {
                                        pinky.Translate(pinky.up * moveSpeed * cachedDeltaTime);
                                    }
                                    else
                                    {
                                        // Recorded again so the next leftward leg is measured from
                                        // the top of the climb.
                                        enemyStartXPosB = pinky.position.x;
                                        moveUp = false;
                                        moveLeftB = true;
                                    }
                                }
                                else if (moveLeftB)
                                {
                                    enemyCurrentXPos = pinky.position.x;
                                    unitsTraveledInCurrentDirection = (Mathf.Round((enemyCurrentXPos - enemyStartXPosB) * hundred)) / hundred;
                                    // Negated so leftward travel counts as positive. In the
                                    // example, with unitsToMoveLeft 2 this leg runs from X 2 to X
                                    // 0, and the following moveRight leg again measures from spawn
                                    // X 0.
                                    unitsTraveledInCurrentDirection = -unitsTraveledInCurrentDirection;
                                    if (unitsTraveledInCurrentDirection < unitsToMoveLeft)
                                    {
                                        pinky.Translate(-pinky.right * moveSpeed * cachedDeltaTime);
                                    }
                                    else
                                    {
                                        moveLeftB = false;
                                        moveRight = true;
                                        isGoingLeft = false;
                                        isGoingRight = true;
                                    }
                                }
                            }
                        }
                        else if (zigZagLeftPathMode)
                        {
                            // Mirror of the right mode: left from spawn by unitsToMoveLeft, down
                            // by unitsToMoveDown, left by unitsToMoveLeftB, then back right, up to
                            // the spawn height, and right from there.
                            if (isGoingLeft)
                            {
                                if (moveLeft)
                                {
                                    enemyCurrentXPos = pinky.position.x;
                                    unitsTraveledInCurrentDirection = (Mathf.Round((enemyStartXPos - enemyCurrentXPos) * hundred)) / hundred;
                                    if (unitsTraveledInCurrentDirection < unitsToMoveLeft)
                                    {
                                        pinky.Translate(-pinky.right * moveSpeed * cachedDeltaTime);
                                    }
                                    else
                                    {
                                        moveLeft = false;
                                        moveDown = true;
                                    }
                                }
                                else if (moveDown)
                                {
                                    enemyCurrentYPos = pinky.position.y;
                                    unitsTraveledInCurrentDirection = (Mathf.Round((enemyStartYPos - enemyCurrentYPos) * hundred)) / hundred;
                                    if (unitsTraveledInCurrentDirection < unitsToMoveDown)
                                    {
                                        pinky.Translate(-pinky.up * moveSpeed * cachedDeltaTime);
                                    }
                                    else
                                    {
                                        enemyStartXPosB = pinky.position.x;
                                        moveDown = false;
                                        moveLeftB = true;
                                    }
                                }
                                else if (moveLeftB)
                                {
                                    enemyCurrentXPos = pinky.position.x;
                                    unitsTraveledInCurrentDirection = (Mathf.Round((enemyStartXPosB - enemyCurrentXPos) * hundred)) / hundred;
                                    if (unitsTraveledInCurrentDirection < unitsToMoveLeftB)
                                    {
                                        pinky.Translate(-pinky.right * moveSpeed * cachedDeltaTime);
                                    }
                                    else
                                    {
                                        moveLeftB = false;
                                        moveRight = true;
                                        isGoingLeft = false;
                                        isGoingRight = true;
                                    }
                                }
                            }
                            else if (isGoingRight)
                            {
                                if (moveRight)
                                {
                                    enemyCurrentXPos = pinky.position.x;
                                    // After negation the value is enemyStartXPosB minus X,
                                    // positive while the enemy is still left of where the second
                                    // leftward leg began.
                                    unitsTraveledInCurrentDirection = (Mathf.Round((enemyCurrentXPos - enemyStartXPosB) * hundred)) / hundred;
                                    unitsTraveledInCurrentDirection = -unitsTraveledInCurrentDirection;
                                    if (unitsTraveledInCurrentDirection > zero)
                                    {
                                        pinky.Translate(pinky.right * moveSpeed * cachedDeltaTime);
                                    }
                                    else
                                    {
                                        moveRight = false;
                                        moveUp = true;
                                    }
                                }
                                else if (moveUp)
                                {
                                    enemyCurrentYPos = pinky.position.y;
                                    unitsTraveledInCurrentDirection = (Mathf.Round((enemyStartYPos - enemyCurrentYPos) * hundred)) / hundred;
                                    if (unitsTraveledInCurrentDirection > zero)
                                    {
                                        pinky.Translate(pinky.up * moveSpeed * cachedDeltaTime);
                                    }
                                    else
                                    {
                                        enemyStartXPosB = pinky.position.x;
                                        moveUp = false;
                                        moveRightB = true;
                                    }
                                }
                                else if (moveRightB)
                                {
                                    enemyCurrentXPos = pinky.position.x;
                                    // After negation this is X minus enemyStartXPosB, the
                                    // rightward distance from the top of the climb, compared with
                                    // unitsToMoveRight.
                                    unitsTraveledInCurrentDirection = (Mathf.Round((enemyStartXPosB - enemyCurrentXPos) * hundred)) / hundred;
                                    unitsTraveledInCurrentDirection = -unitsTraveledInCurrentDirection;
                                    if (unitsTraveledInCurrentDirection < unitsToMoveRight)
                                    {
                                        pinky.Translate(pinky.right * moveSpeed * cachedDeltaTime);
                                    }
                                    else
                                    {
                                        moveRightB = false;
                                        moveLeft = true;
                                        isGoingRight = false;
                                        isGoingLeft = true;
                                    }
                                }
                            }
                        }
                    }
                }
                // Saved for next frame's facing comparison.
                cachedEnemyPosX = enemyPosX;
            }            			
			// After the first refresh the interval is zero while intervalUpdateTimer keeps its
			// value, so refreshes then happen on every frame.
			if (performIntervalUpdates) {
				updateInterval = zero;
                performIntervalUpdates = false;
			}			                  
        }
    }

    /// <summary>
    /// Puts the enemy back at its spawn in its pre-activation state: collider off, body kinematic,
    /// renderer on and timers cleared. The path modes are restored from the Start copies, so the
    /// first leg is armed the same way Start armed it.
    /// </summary>
    public void Recycle()
    {
        isRecycling = true;
        pinky.position = startPosition;
        enemyCollider.enabled = false;
        enemyParticles.Stop();
        enemyRenderer.enabled = true;
        // Re-read so comparisons after reuse start from the current player position.
        playerPosition = player.position;
        rbody.isKinematic = true;
        playerDied = false;
        isNearPlayer = false;
        isAbovePlayer = false;
        playerApproaching = false;        
        playerLeft = false;
        playerRight = false;
        health = 1;
        enemyDied = false;
        freezeMovement = false;
        performIntervalUpdates = false;
        intervalUpdateTimer = zero;
        zigZagRightPathMode = cachedZigZagRightPathMode;
        zigZagLeftPathMode = cachedZigZagLeftPathMode;
        moveUp = false;
        moveDown = false;
        moveRight = false;
        moveLeft = false;
        moveRightB = false;
        moveLeftB = false;
        // The leg flags were all cleared just above, so only the first leg of the restored mode is
        // armed.
        if (zigZagRightPathMode) {
            moveRight = true;
            moveLeft = false;
            isGoingRight = true;
            isGoingLeft = false;
        } else if (zigZagLeftPathMode) {
            moveLeft = true;
            moveRight = false;
            isGoingLeft = true;
            isGoingRight = false;
        }
        isVisible = false;
        movementActivated = false;
        activationTimer = zero;
        isInvisible = false;
        deactivationTimer = zero;
        enemyCurrentXPos = enemyStartXPos;
        enemyCurrentYPos = enemyStartYPos;
        paused = false;
        isRecycling = false;
    }

    /// <summary>
    /// Pausing stops Update entirely, timers included; Recycle also clears paused.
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
        // Only leaving the screen while not above the player and still alive starts the recycle
        // countdown. Coming back into view clears it.
        if (!enemyDied && !isAbovePlayer && !isInvisible) isInvisible = true;
    }

    /// <summary>
    /// One hit of damage 1 kills. Effects fire once health reaches 0 or below, and later hits
    /// are ignored once health is no longer above 0.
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
