/*
 * Flies an enemy in a straight line along its own up axis and, once moveTowardPlayer is set, turns
 * it once toward where the player stood at that moment. Start rotates it 180 degrees about z so
 * that it heads toward world -y. Update moves it every frame unless freezeMovement is set, and it
 * eases the turn over several frames until the angle is within completionMargin of the target,
 * after which the heading stays fixed.
 */
using UnityEngine;

public class enemy_controls : MonoBehaviour
{
    float cachedDeltaTime = 0.02f;

    Transform enemy;
    Quaternion moveQuat;

    public bool freezeMovement = false;

    Transform player;
    public bool moveTowardPlayer;
    bool isMovingTowardPlayer;
    float timeSinceMovingTowardPlayer;
    bool turnTowardPlayer;
    float currentAngle;
    float intendedAngle;
    /// <summary>
    /// Degrees on either side of the target z angle that count as finished.
    /// </summary>
    float completionMargin = 0.3f;
    bool turnComplete;
    enemy_projectiles_pool_controls enemyProjPoolControls;
    Quaternion defaultRotation;
    Quaternion lookRotation;
    float rotationSpeed;
    float angleToTravel;
    Vector3 direction;
    Vector3 lookDirection;
    Vector3 targetPosition;
    bool targetPositionSelected;
    float speed = 10.5f;
    float movementSpeed = 12.5f;



    void Start ()
    {
        enemy = this.transform;
        enemyProjPoolControls = GameObject.Find("enemy_projectiles_pool").GetComponent<enemy_projectiles_pool_controls>();

        player = GameObject.Find( "player_pivot_point").GetComponent<Transform>();
        defaultRotation = Quaternion.Euler(0f, 0f, 180f);
        transform.rotation = defaultRotation;
    }


    void Update ()
    {
        cachedDeltaTime = Time.deltaTime;

        if (!freezeMovement)
        {
            // Latches on the first frame moveTowardPlayer is true; clearing moveTowardPlayer later
            // does not stop the turn.
            if (!isMovingTowardPlayer && moveTowardPlayer)
            {
                turnTowardPlayer = true;
                isMovingTowardPlayer = true;
            }

            if (isMovingTowardPlayer)
            {
                timeSinceMovingTowardPlayer += cachedDeltaTime;
            }

            if (!freezeMovement)
            {
                enemy.Translate(enemy.up * movementSpeed * cachedDeltaTime, Space.World);
            }

            //rotate toward the player
            if (turnTowardPlayer && !turnComplete)
            {
                if (!targetPositionSelected)
                {
                    // The target is fixed at the player's position on the first turning frame, so
                    // a player who moves afterwards is not followed.
                    targetPosition = player.position;
                    targetPositionSelected = true;
                }
                lookDirection = targetPosition - enemy.position;
                // Using Vector3.back as the up hint and then zeroing x and y leaves only the turn
                // about the z axis.
                lookRotation = Quaternion.LookRotation(lookDirection, Vector3.back);
                lookRotation.x = 0f;
                lookRotation.y = 0f;

                // Interpolation fraction of 10.5 × deltaTime, about 0.21 at 50 frames per second,
                // so each frame closes roughly a fifth of the remaining angle.
                rotationSpeed = speed * cachedDeltaTime;
                enemy.rotation = Quaternion.Lerp(enemy.rotation, lookRotation, rotationSpeed);

                currentAngle = enemy.rotation.eulerAngles.z;
                intendedAngle = lookRotation.eulerAngles.z;
                if (currentAngle < intendedAngle + completionMargin && currentAngle > intendedAngle - completionMargin)
                {
                    turnComplete = true;
                }
            }
        }//end if not frozen
	}//end Update()
}//end class
