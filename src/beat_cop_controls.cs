/*
 * Drives a patrolling enemy that waits until it is seen on screen. It then walks either a
 * rectangular loop or a staircase that it retraces, measured from its spawn point; it dies after
 * one hit and can be reset to its spawn state for reuse. Update does the per-frame work in a fixed
 * order: it refreshes player data, flips the sprite from the x change since last frame, runs the
 * activation and off-screen countdowns, and then advances one leg of the chosen path. Unity's
 * visibility callbacks set the flags those countdowns read, and takeDamage halts all of it by
 * setting enemyDied. Recycle restores the inspector values cached in Start, so Start has to run
 * before Recycle.
 */
using UnityEngine;

public class beat_cop_controls : MonoBehaviour
{
    /// <summary>
    /// Holds 0.02 only until the first unpaused Update copies Time.deltaTime into it; every timer
    /// and every movement step in this class reads this copy.
    /// </summary>
    float cachedDeltaTime = 0.02f;
    Transform beatCop;
    /// <summary>
    /// Spawn position captured in Start; Recycle moves the enemy back here.
    /// </summary>
    Vector3 startPosition;
    PolygonCollider2D enemyCollider;
    SpriteRenderer enemyRenderer;
    ParticleSystem enemyParticles;
    /// <summary>
    /// Start finds this by the object name player_pivot_point and reads player_controls from the
    /// same object.
    /// </summary>
    Transform player;
    Rigidbody2D rbody;
    player_controls playerControls;
    /// <summary>
    /// Updated only while the player is alive, so after a death the distance and side checks keep
    /// using the last living position.
    /// </summary>
    Vector3 playerPosition;
    bool playerDied;
    /// <summary>
    /// Scale for rounding leg distances to two decimals: Mathf.Round(d * 100) / 100.
    /// </summary>
    float hundred = 100.0f;
    float moveSpeed;
    /// <summary>
    /// Radius, set to 6.5 in Start, inside which a living player counts as near.
    /// </summary>
    float closeProximity;
    float distanceToPlayer;
    bool isNearPlayer;
    bool isAbovePlayer;
    bool playerApproaching;

    /// <summary>
    /// Horizontal dead zone, set to 0.7 in Start: playerLeft and playerRight change only when the
    /// player is more than this far to one side, and they keep their old values inside it.
    /// </summary>
    float playerOffset;
    bool playerLeft;
    bool playerRight;
    /// <summary>
    /// Never assigned, so it stays 0; it is the end threshold for return legs and the reset value
    /// for timers.
    /// </summary>
    float zero;
    int health;
    bool enemyDied;
    /// <summary>
    /// Initial delay before the first player check; the end of Update explains how it drops to
    /// zero.
    /// </summary>
    float updateInterval = 0.5f;
    /// <summary>
    /// Public; when true, tracking, activation, the off-screen countdown and path movement all
    /// stop, while sprite facing still updates.
    /// </summary>
    public bool freezeMovement = false;
    bool performIntervalUpdates = false;
    float intervalUpdateTimer;
    /// <summary>
    /// The path actually followed is the first true flag in the order clockwise, counter-clockwise,
    /// zig-zag right, zig-zag left; with none set the enemy never moves.
    /// </summary>
    public bool clockwisePathMode = false;
    public bool counterClockwisePathMode = false;
    public bool zigZagRightPathMode = false;
    public bool zigZagLeftPathMode = false;
    /// <summary>
    /// Copies of the inspector path choice, taken in Start and written back by Recycle.
    /// </summary>
    bool cachedClockwisePathMode;
    bool cachedCounterClockwisePathMode;
    bool cachedZigZagRightPathMode;
    bool cachedZigZagLeftPathMode;
    /// <summary>
    /// Zig-zag only: whether the outbound descent or the return climb is running. Start and Recycle
    /// set isGoingDown for zig-zag modes.
    /// </summary>
    bool isGoingUp;
    bool isGoingDown;
    /// <summary>
    /// Current leg of the path. Each branch tests these in an if/else chain, so only the first true
    /// flag in that branch's order acts, and with none true nothing moves.
    /// </summary>
    public bool moveLeft = false;
    public bool moveDown = false;
    public bool moveRight = false;
    public bool moveUp = false;
    /// <summary>
    /// Starting leg as set in the inspector; the live flags change at every corner, so these copies
    /// let Recycle start the path over.
    /// </summary>
    bool cachedMoveLeft;
    bool cachedMoveDown;
    bool cachedMoveRight;
    bool cachedMoveUp;
    /// <summary>
    /// Leg lengths in world units, measured from the spawn coordinates. Return legs ignore them and
    /// instead stop on reaching a recorded position.
    /// </summary>
    public float unitsToMoveLeft;
    public float unitsToMoveDown;
    public float unitsToMoveRight;
    public float unitsToMoveUp;
    /// <summary>
    /// Rounded offset from a recorded coordinate on the current leg's axis; its sign convention
    /// differs per leg, as noted at each use.
    /// </summary>
    float unitsTraveledInCurrentDirection;
    /// <summary>
    /// Spawn coordinates from Start; every leg except the zig-zag second descent and the climb
    /// after it measures against these.
    /// </summary>
    float enemyStartXPos;
    float enemyStartYPos;
    float enemyCurrentXPos;
    float enemyCurrentYPos;
    /// <summary>
    /// Height where a zig-zag's second descent begins, recorded when the sideways leg ends; the
    /// second down leg and the following up leg both measure from it.
    /// </summary>
    float enemyStartYPosB;
    /// <summary>
    /// The zig-zag's second down leg and its final climb to the spawn height, kept apart from
    /// moveDown and moveUp.
    /// </summary>
    bool moveDownB;
    bool moveUpB;
    /// <summary>
    /// Set by OnBecameVisible; together with activationTimer it holds back the collider and
    /// movement until the enemy has been on screen for just over 0.01 s.
    /// </summary>
    bool isVisible = false;
    bool movementActivated;
    float activationTimer;
    float timeToActivate;
    /// <summary>
    /// X at the start of this frame and of the previous one; their difference decides which way the
    /// sprite faces. cachedEnemyPosX starts at 0, so the first frame compares against x = 0.
    /// </summary>
    float enemyPosX;
    float cachedEnemyPosX;
    bool isFacingLeft;
    bool isFacingRight;
    /// <summary>
    /// Set once the enemy leaves the screen; it only starts the deactivation countdown and is
    /// cleared when the enemy is seen again or by Recycle.
    /// </summary>
    bool isInvisible = false;
    /// <summary>
    /// Seconds spent off screen while the countdown conditions hold; once it exceeds
    /// timeToDeactivate (5 s), Update calls Recycle. Only OnBecameVisible and Recycle zero it.
    /// </summary>
    float deactivationTimer;
    float timeToDeactivate = 5.0f;
    AudioSource soundEffect;
    /// <summary>
    /// Public; Pause sets it, and Unpause and Recycle clear it. While it is set Update does
    /// nothing, so timers stop rather than catch up later.
    /// </summary>
    public bool paused;
    /// <summary>
    /// Raised while Recycle runs; Update skips its whole body while it is set.
    /// </summary>
    bool isRecycling = false;

    void Start()
    {
        beatCop = this.transform;
        startPosition = beatCop.position;

        enemyCollider = GetComponent<PolygonCollider2D>();
        // The collider stays off until Update's activation step enables it after the enemy becomes
        // visible, so an enemy that has not yet been seen does not collide.
        enemyCollider.enabled = false;
        rbody = GetComponent<Rigidbody2D>();
        // A kinematic body with frozen rotation is not moved by physics forces; all motion comes
        // from Transform.Translate in Update.
        rbody.freezeRotation = true;
        rbody.isKinematic = true;
        // Cast with as, so the result is null unless the Renderer is a SpriteRenderer; flipX and
        // enabled are later set through it.
        enemyRenderer = GetComponent<Renderer>() as SpriteRenderer;


        player = GameObject.Find("player_pivot_point").GetComponent<Transform>();
        playerControls = player.GetComponent<player_controls>();
        enemyParticles = GetComponent<ParticleSystem>();

        moveSpeed = 2.8f;
        closeProximity = 6.5f;

        playerOffset = 0.7f;

        health = 1;

        // Snapshot of the inspector path settings; Recycle copies them back because the path logic
        // rewrites the move flags at each corner.
        cachedClockwisePathMode = clockwisePathMode;
        cachedCounterClockwisePathMode = counterClockwisePathMode;
        cachedZigZagRightPathMode = zigZagRightPathMode;
        cachedZigZagLeftPathMode = zigZagLeftPathMode;

        cachedMoveLeft = moveLeft;
        cachedMoveDown = moveDown;
        cachedMoveRight = moveRight;
        cachedMoveUp = moveUp;

        // Spawn point for all leg measurements. It is taken once here and equals startPosition,
        // where Recycle puts the enemy back.
        enemyStartXPos = beatCop.position.x;
        enemyStartYPos = beatCop.position.y;
        enemyCurrentXPos = enemyStartXPos;
        enemyCurrentYPos = enemyStartYPos;

        timeToActivate = 0.01f;

        // Zig-zag paths begin in their downward half; Recycle repeats this step.
        if (zigZagRightPathMode || zigZagLeftPathMode)
        {
            isGoingDown = true;
            isGoingUp = false;
        }

        soundEffect = GameObject.Find("die_enemy_sound_effect").GetComponent<AudioSource>();
    }



    void Update()
    {
        // Pausing, or a Recycle in progress, freezes the whole frame, timers included.
        if (!paused && !isRecycling)
        {
            cachedDeltaTime = Time.deltaTime;

            // Once this total passes updateInterval, the player checks below run; the end of
            // Update clears the flag.
            intervalUpdateTimer += cachedDeltaTime;
            if (intervalUpdateTimer > updateInterval)
            {
                performIntervalUpdates = true;
            }
            if (performIntervalUpdates)
            {
                playerDied = playerControls.playerDied;
            }

            //locate player
            if (!enemyDied)
            {
                if (!freezeMovement)
                {
                    if (performIntervalUpdates)
                    {
                        if (!playerDied)
                        {
                            playerPosition = player.position;
                        }

                        // The distance uses the stored position even after the player dies, but
                        // the proximity, above and approaching flags also require a living player;
                        // the left and right flags do not.
                        distanceToPlayer = Vector3.Distance(playerPosition, beatCop.position);
                        if (!playerDied && distanceToPlayer < closeProximity)
                        {
                            isNearPlayer = true;
                        }
                        else
                        {
                            isNearPlayer = false;
                        }

                        // isAbovePlayer also gates the off-screen countdown and OnBecameInvisible,
                        // so the countdown does not advance while the enemy stays above a living
                        // player.
                        if (!playerDied && beatCop.position.y > playerPosition.y)
                        {
                            isAbovePlayer = true;
                        }
                        else
                        {
                            isAbovePlayer = false;
                        }

                        if (!playerDied && isAbovePlayer && isNearPlayer)
                        {
                            playerApproaching = true;
                        }
                        else
                        {
                            playerApproaching = false;
                        }

                        // Example: enemy x 5.0 and player x 4.5 give 5.0 > 5.2 false and 5.0 < 3.8
                        // false, so neither flag changes; with player x 4.0, 5.0 > 4.7 sets
                        // playerLeft.
                        if (beatCop.position.x > playerPosition.x + playerOffset)
                        {
                            playerLeft = true;
                            playerRight = false;
                        }
                        else if (beatCop.position.x < playerPosition.x - playerOffset)
                        {
                            playerRight = true;
                            playerLeft = false;
                        }
                    }
                }
            }


            if (!enemyDied)
            {
                // Facing changes only when x moves past last frame's value and stays as it is when
                // x is unchanged; flipX is set while x decreases.
                enemyPosX = beatCop.position.x;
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
                    //beginning to move when on screen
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

                    //deactivate
                    if (isInvisible && !playerDied && !isAbovePlayer)
                    {
                        deactivationTimer += cachedDeltaTime;
                        if (deactivationTimer > timeToDeactivate)
                        {
                            // Recycle resets the state mid-frame; the rest of this Update then
                            // sees movementActivated false, so the enemy does not move on this
                            // frame.
                            Recycle();
                        }
                    }

                    // Each leg moves moveSpeed × deltaTime per frame (2.8 × 0.02 = 0.056 units at
                    // 50 frames per second) and checks its limit before moving, so a leg can end
                    // past its target by up to one step.
                    if (movementActivated)
                    {
                        //move clockwise
                        if (clockwisePathMode)
                        {
                            if (moveRight)
                            {
                                enemyCurrentXPos = beatCop.position.x;
                                // Example: start x 3.0 and current x 4.237 give round(-123.7) /
                                // 100 = -1.24, and the negation below turns distance to the right
                                // into a positive 1.24.
                                unitsTraveledInCurrentDirection = Mathf.Round((enemyStartXPos - enemyCurrentXPos) * hundred) / hundred;
                                unitsTraveledInCurrentDirection = -unitsTraveledInCurrentDirection;
                                if (unitsTraveledInCurrentDirection < unitsToMoveRight)
                                {
                                    beatCop.Translate(beatCop.right * moveSpeed * cachedDeltaTime);
                                }
                                else
                                {
                                    moveRight = false;
                                    moveDown = true;
                                }
                            }
                            else if (moveDown)
                            {
                                enemyCurrentYPos = beatCop.position.y;
                                unitsTraveledInCurrentDirection = Mathf.Round((enemyStartYPos - enemyCurrentYPos) * hundred) / hundred;
                                // Positive when below the start; for example, start y 2.0 and
                                // current y -1.5 give 3.5, which ends this leg when
                                // unitsToMoveDown is 3.5.
                                if (unitsTraveledInCurrentDirection < unitsToMoveDown)
                                {
                                    beatCop.Translate(-beatCop.up * moveSpeed * cachedDeltaTime);
                                }
                                else
                                {
                                    moveDown = false;
                                    moveLeft = true;
                                }
                            }
                            else if (moveLeft)
                            {
                                enemyCurrentXPos = beatCop.position.x;
                                unitsTraveledInCurrentDirection = Mathf.Round((enemyStartXPos - enemyCurrentXPos) * hundred) / hundred;
                                unitsTraveledInCurrentDirection = -unitsTraveledInCurrentDirection;
                                // Return leg: it continues while the enemy is right of the spawn x
                                // and ends once the rounded offset is 0 or less.
                                if (unitsTraveledInCurrentDirection > zero)
                                {
                                    beatCop.Translate(-beatCop.right * moveSpeed * cachedDeltaTime);
                                }
                                else
                                {
                                    moveLeft = false;
                                    moveUp = true;
                                }
                            }
                            else if (moveUp)
                            {
                                enemyCurrentYPos = beatCop.position.y;
                                unitsTraveledInCurrentDirection = Mathf.Round((enemyStartYPos - enemyCurrentYPos) * hundred) / hundred;
                                // Ends once the rounded y offset is 0 or less, meaning back at or
                                // above the spawn height, and then the loop restarts with the
                                // right leg.
                                if (unitsTraveledInCurrentDirection > zero)
                                {
                                    beatCop.Translate(beatCop.up * moveSpeed * cachedDeltaTime);
                                }
                                else
                                {
                                    moveUp = false;
                                    moveRight = true;
                                }
                            }
                        }

                        //if counterclockwise path mode is on
                        else if (counterClockwisePathMode)
                        {
                            if (moveLeft)
                            {
                                enemyCurrentXPos = beatCop.position.x;
                                // Not negated here, so a positive value means left of the spawn x.
                                unitsTraveledInCurrentDirection = Mathf.Round((enemyStartXPos - enemyCurrentXPos) * hundred) / hundred;
                                if (unitsTraveledInCurrentDirection < unitsToMoveLeft)
                                {
                                    beatCop.Translate(-beatCop.right * moveSpeed * cachedDeltaTime);
                                }
                                else
                                {
                                    moveLeft = false;
                                    moveDown = true;
                                }
                            }
                            else if (moveDown)
                            {
                                enemyCurrentYPos = beatCop.position.y;
                                unitsTraveledInCurrentDirection = Mathf.Round((enemyStartYPos - enemyCurrentYPos) * hundred) / hundred;
                                if (unitsTraveledInCurrentDirection < unitsToMoveDown)
                                {
                                    beatCop.Translate(-beatCop.up * moveSpeed * cachedDeltaTime);
                                }
                                else
                                {
                                    moveDown = false;
                                    moveRight = true;
                                }
                            }
                            else if (moveRight)
                            {
                                enemyCurrentXPos = beatCop.position.x;
                                unitsTraveledInCurrentDirection = Mathf.Round((enemyStartXPos - enemyCurrentXPos) * hundred) / hundred;
                                unitsTraveledInCurrentDirection = -unitsTraveledInCurrentDirection;
                                // The negated offset is negative while the enemy is still left of
                                // the spawn x; the leg ends when it reaches 0.
                                if (unitsTraveledInCurrentDirection < zero)
                                {
                                    beatCop.Translate(beatCop.right * moveSpeed * cachedDeltaTime);
                                }
                                else
                                {
                                    moveRight = false;
                                    moveUp = true;
                                }
                            }
                            else if (moveUp)
                            {
                                enemyCurrentYPos = beatCop.position.y;
                                unitsTraveledInCurrentDirection = Mathf.Round((enemyStartYPos - enemyCurrentYPos) * hundred) / hundred;
                                if (unitsTraveledInCurrentDirection > zero)
                                {
                                    beatCop.Translate(beatCop.up * moveSpeed * cachedDeltaTime);
                                }
                                else
                                {
                                    moveUp = false;
                                    moveLeft = true;
                                }
                            }
                        }

                        //if zigzag path mode is on
                        else if (zigZagRightPathMode)
                        {
                            if (isGoingDown)
                            {
                                if (moveDown)
                                {
                                    enemyCurrentYPos = beatCop.position.y;
                                    unitsTraveledInCurrentDirection = Mathf.Round((enemyStartYPos - enemyCurrentYPos) * hundred) / hundred;
                                    if (unitsTraveledInCurrentDirection < unitsToMoveDown)
                                    {
                                        beatCop.Translate(-beatCop.up * moveSpeed * cachedDeltaTime);
                                    }
                                    else
                                    {
                                        moveDown = false;
                                        moveRight = true;
                                    }
                                }
                                else if (moveRight)
                                {
                                    enemyCurrentXPos = beatCop.position.x;
                                    unitsTraveledInCurrentDirection = Mathf.Round((enemyStartXPos - enemyCurrentXPos) * hundred) / hundred;
                                    unitsTraveledInCurrentDirection = -unitsTraveledInCurrentDirection;
                                    if (unitsTraveledInCurrentDirection < unitsToMoveRight)
                                    {
                                        beatCop.Translate(beatCop.right * moveSpeed * cachedDeltaTime);
                                    }
                                    else
                                    {
                                        // Records the top of the second descent so that the second
                                        // down leg and the later up leg both measure from this
                                        // height.
                                        enemyStartYPosB = beatCop.position.y;
                                        moveRight = false;
                                        moveDownB = true;
                                    }
                                }
                                else if (moveDownB)
                                {
                                    enemyCurrentYPos = beatCop.position.y;
                                    // Measured from enemyStartYPosB, so this second descent also
                                    // covers unitsToMoveDown.
                                    unitsTraveledInCurrentDirection = Mathf.Round((enemyStartYPosB - enemyCurrentYPos) * hundred) / hundred;
                                    if (unitsTraveledInCurrentDirection < unitsToMoveDown)
                                    {
                                        beatCop.Translate(-beatCop.up * moveSpeed * cachedDeltaTime);
                                    }
                                    else
                                    {
                                        moveDownB = false;
                                        moveUp = true;
                                        isGoingDown = false;
                                        isGoingUp = true;
                                    }
                                }
                            }

                            else if (isGoingUp)
                            {
                                if (moveUp)
                                {
                                    enemyCurrentYPos = beatCop.position.y;
                                    unitsTraveledInCurrentDirection = Mathf.Round((enemyStartYPosB - enemyCurrentYPos) * hundred) / hundred;
                                    if (unitsTraveledInCurrentDirection > zero)
                                    {
                                        beatCop.Translate(beatCop.up * moveSpeed * cachedDeltaTime);
                                    }
                                    else
                                    {
                                        moveUp = false;
                                        moveLeft = true;
                                    }
                                }
                                else if (moveLeft)
                                {
                                    enemyCurrentXPos = beatCop.position.x;
                                    unitsTraveledInCurrentDirection = Mathf.Round((enemyStartXPos - enemyCurrentXPos) * hundred) / hundred;
                                    // The raw offset is negative while the enemy is right of the
                                    // spawn x, so this leg ends back at it.
                                    if (unitsTraveledInCurrentDirection < zero)
                                    {
                                        beatCop.Translate(-beatCop.right * moveSpeed * cachedDeltaTime);
                                    }
                                    else
                                    {
                                        moveLeft = false;
                                        moveUpB = true;
                                    }
                                }
                                else if (moveUpB)
                                {
                                    enemyCurrentYPos = beatCop.position.y;
                                    // Measured from the spawn y, so this climbs the rest of the
                                    // way to the spawn height; the next frame then begins a new
                                    // descent.
                                    unitsTraveledInCurrentDirection = Mathf.Round((enemyStartYPos - enemyCurrentYPos) * hundred) / hundred;
                                    if (unitsTraveledInCurrentDirection > zero)
                                    {
                                        beatCop.Translate(beatCop.up * moveSpeed * cachedDeltaTime);
                                    }
                                    else
                                    {
                                        moveUpB = false;
                                        moveDown = true;
                                        isGoingUp = false;
                                        isGoingDown = true;
                                    }
                                }
                            }
                        }

                        //if zigzag left path mode is on
                        else if (zigZagLeftPathMode)
                        {
                            if (isGoingDown)
                            {
                                if (moveDown)
                                {
                                    enemyCurrentYPos = beatCop.position.y;
                                    unitsTraveledInCurrentDirection = Mathf.Round((enemyStartYPos - enemyCurrentYPos) * hundred) / hundred;
                                    if (unitsTraveledInCurrentDirection < unitsToMoveDown)
                                    {
                                        beatCop.Translate(-beatCop.up * moveSpeed * cachedDeltaTime);
                                    }
                                    else
                                    {
                                        moveDown = false;
                                        moveLeft = true;
                                    }
                                }
                                else if (moveLeft)
                                {
                                    enemyCurrentXPos = beatCop.position.x;
                                    unitsTraveledInCurrentDirection = Mathf.Round((enemyStartXPos - enemyCurrentXPos) * hundred) / hundred;
                                    if (unitsTraveledInCurrentDirection < unitsToMoveLeft)
                                    {
                                        beatCop.Translate(-beatCop.right * moveSpeed * cachedDeltaTime);
                                    }
                                    else
                                    {
                                        enemyStartYPosB = beatCop.position.y;
                                        moveLeft = false;
                                        moveDownB = true;
                                    }
                                }
                                else if (moveDownB)
                                {
                                    enemyCurrentYPos = beatCop.position.y;
                                    unitsTraveledInCurrentDirection = Mathf.Round((enemyStartYPosB - enemyCurrentYPos) * hundred) / hundred;
                                    if (unitsTraveledInCurrentDirection < unitsToMoveDown)
                                    {
                                        beatCop.Translate(-beatCop.up * moveSpeed * cachedDeltaTime);
                                    }
                                    else
                                    {
                                        moveDownB = false;
                                        moveUp = true;
                                        isGoingDown = false;
                                        isGoingUp = true;
                                    }
                                }
                            }

                            else if (isGoingUp)
                            {
                                if (moveUp)
                                {
                                    enemyCurrentYPos = beatCop.position.y;
                                    unitsTraveledInCurrentDirection = Mathf.Round((enemyStartYPosB - enemyCurrentYPos) * hundred) / hundred;
                                    if (unitsTraveledInCurrentDirection > zero)
                                    {
                                        beatCop.Translate(beatCop.up * moveSpeed * cachedDeltaTime);
                                    }
                                    else
                                    {
                                        moveUp = false;
                                        moveRight = true;
                                    }
                                }
                                else if (moveRight)
                                {
                                    enemyCurrentXPos = beatCop.position.x;
                                    unitsTraveledInCurrentDirection = Mathf.Round((enemyStartXPos - enemyCurrentXPos) * hundred) / hundred;
                                    // Positive while the enemy is left of the spawn x; the leg
                                    // ends when it is back there.
                                    if (unitsTraveledInCurrentDirection > zero)
                                    {
                                        beatCop.Translate(beatCop.right * moveSpeed * cachedDeltaTime);
                                    }
                                    else
                                    {
                                        moveRight = false;
                                        moveUpB = true;
                                    }
                                }
                                else if (moveUpB)
                                {
                                    enemyCurrentYPos = beatCop.position.y;
                                    unitsTraveledInCurrentDirection = Mathf.Round((enemyStartYPos - enemyCurrentYPos) * hundred) / hundred;
                                    if (unitsTraveledInCurrentDirection > zero)
                                    {
                                        beatCop.Translate(beatCop.up * moveSpeed * cachedDeltaTime);
                                    }
                                    else
                                    {
                                        moveUpB = false;
                                        moveDown = true;
                                        isGoingUp = false;
                                        isGoingDown = true;
                                    }
                                }
                            }
                        }
                    }
                }

                // Keeps the x read before this frame's movement; the next frame compares against
                // it, so the sprite flips one frame after a change of direction.
                cachedEnemyPosX = enemyPosX;
            }

            if (performIntervalUpdates)
            {
                // intervalUpdateTimer is never reset in Update, so with updateInterval at zero the
                // player checks run on every later frame; only the first check waits for 0.5 s.
                updateInterval = zero;
                performIntervalUpdates = false;
            }
        }
    }


    /// <summary>
    /// Returns the enemy to its spawn point in its Start-time state, ready to be seen and activated
    /// again. It restores the inspector copies rather than the current values, so any runtime
    /// changes to the public path and move flags are discarded.
    /// </summary>
    public void Recycle()
    {
        isRecycling = true;
        beatCop.position = startPosition;
        enemyCollider.enabled = false;
        enemyParticles.Stop();
        // The renderer comes back on (takeDamage hides it), and the collider stays off until the
        // next activation after becoming visible.
        enemyRenderer.enabled = true;
        // Refreshed from the live player so the distance checks start from a current position.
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
        // updateInterval is not restored, so once it has dropped to zero the player checks resume
        // on the first frame after a reset.
        performIntervalUpdates = false;
        intervalUpdateTimer = zero;

        clockwisePathMode = cachedClockwisePathMode;
        counterClockwisePathMode = cachedCounterClockwisePathMode;
        zigZagRightPathMode = cachedZigZagRightPathMode;
        zigZagLeftPathMode = cachedZigZagLeftPathMode;
        isGoingUp = false;
        isGoingDown = false;

        if (zigZagRightPathMode || zigZagLeftPathMode)
        {
            isGoingDown = true;
            isGoingUp = false;
        }

        enemyCurrentXPos = enemyStartXPos;
        enemyCurrentYPos = enemyStartYPos;

        moveLeft = cachedMoveLeft;
        moveDown = cachedMoveDown;
        moveRight = cachedMoveRight;
        moveUp = cachedMoveUp;

        unitsTraveledInCurrentDirection = zero;
        // Clears the zig-zag second-descent state; enemyStartYPosB is set again before it is next
        // read.
        enemyStartYPosB = zero;
        moveDownB = false;
        moveUpB = false;

        // With isVisible cleared, movement waits until OnBecameVisible sets it again.
        isVisible = false;
        movementActivated = false;
        activationTimer = zero;

        isInvisible = false;
        deactivationTimer = zero;

        paused = false;

        isRecycling = false;
    }


    public void Pause()
    {
        paused = true;
    }


    public void Unpause()
    {
        paused = false;
    }


    /// <summary>
    /// Contact with an object tagged Player kills the player through player_controls; the enemy
    /// itself takes no damage.
    /// </summary>
    void OnCollisionEnter2D(Collision2D otherColl)
    {
        if (otherColl.gameObject.CompareTag("Player"))
        {
            playerControls.PlayerDieFromCollision();
        }
    }

    /// <summary>
    /// Unity calls this when the renderer becomes visible to any camera; it also cancels any
    /// off-screen countdown in progress.
    /// </summary>
    void OnBecameVisible()
    {
        isVisible = true;
        isInvisible = false;
        deactivationTimer = zero;
    }

    void OnBecameInvisible()
    {
        // Ignored when the enemy is dead, is above the player, or is already flagged; an enemy
        // that leaves the screen while above a living player does not start the countdown.
        if (!enemyDied && !isAbovePlayer && !isInvisible)
        {
            isInvisible = true;
        }
    }


    /// <summary>
    /// Counts a kill once health reaches zero or below, and later hits are ignored because health
    /// is no longer above zero.
    /// </summary>
    public void takeDamage(int damage)
    {
        // With health at 1, any damage of 1 or more kills on the first hit, while damage of 0 or
        // less leaves health above zero.
        if (health > 0)
        {
            health -= damage;
            if (health <= 0)
            {
                playerControls.rapidKillCount += 1;
                enemyParticles.Play();
                enemyCollider.enabled = false;
                enemyRenderer.enabled = false;
                soundEffect.Play();
                // enemyDied stops tracking, facing, movement and the off-screen countdown in
                // Update; the hidden object stays in place until Recycle clears the flag.
                enemyDied = true;
            }
        }
    }
}
