/*
 * Moves one pooled player bullet forward along its own facing until it times out, reaches
 * something by ray or contact, or is recycled. Each frame Update advances the bullet and probes a
 * short ray ahead of it. OnCollisionEnter2D reacts to physics contacts, and the two paths share
 * impactMade, impactPos and the name-based enemy damage dispatch. After an impact the bullet stays
 * in place for the hit animation. Then recycleProjectile resets the flight state and deactivates
 * the object.
 */
using UnityEngine;

public class bullet_controls : MonoBehaviour {
	float cachedDeltaTime;
	Transform bullet;
	Animator anim;
	SpriteRenderer bulletRenderer;
	Quaternion moveQuat;
	Vector3 dir = Vector3.up;
	Vector3 targetPosition;
	float smoothRate = 2.0f;

	/// <summary>
	/// Look-ahead distance used for movement: 25 at each shot, shrinking by 1.4 per second and no
	/// longer decreased once it is not above 18.
	/// </summary>
	float defaultTargetDelta;
	float currentTargetDelta;
	float minTargetDelta;
	float deltaDecreaseRate;

	int one = 1;
	public bool isFiring;
	int x;

	Vector3 bulletCachePosition = Vector3.zero;

	BoxCollider2D bulletColl;

	float timeToLive = 4.5f;
	float timeSinceFired;

	bool impactMade;

	GameObject otherObj;

	Vector3 impactPos;
	float timeOfImpactAnimation = 0.25f;
	float timeSinceImpact;

	bool recycled;

	player_projectiles_pool_controls playerProjPoolControls;

	Vector3 mediumRayTravelingUpOrigin;
	RaycastHit2D mediumRayTravelingUpHit;
	float mediumRayDistance;
	Collider2D mediumRayTravUpHitColl;

	Vector3 otherObjPosition;
	Vector3 bulletPosition;
	float distanceToImpact;
	float impactDistance;

	int damage;

	float distanceBetweenPlayerAndEnemy;

	string enemyName = string.Empty;

	public bool paused;

	void Start () {
		bullet = transform; 
		anim = GetComponent <Animator>();
		bulletRenderer = GetComponent <Renderer>() as SpriteRenderer;

		defaultTargetDelta = 25.0f;
		currentTargetDelta = 25.0f;
		minTargetDelta = 18.0f;
		deltaDecreaseRate = 1.4f;

		bulletColl = GetComponent <BoxCollider2D>();

		playerProjPoolControls = GameObject.Find ("player_projectiles_pool").GetComponent<player_projectiles_pool_controls> ();

		mediumRayDistance = 0.05f;

		impactDistance = 0.05f;

		damage = 1;
	}

	void Update () {
		cachedDeltaTime = Time.deltaTime;
		
		if (isFiring) {
			// x is 0 on the first firing frame and 1 on the second, so the collider turns on one
			// frame after launch, and recycleProjectile zeroes x for the next shot.
			if (x == one) {
				bulletColl.enabled = true;
			}
			x++;
			
			// Recycles bullet once its lifetime is over
			timeSinceFired += cachedDeltaTime;
			// The timeout applies only in flight; after an impact, the branch below does the
			// recycling.
			if (!impactMade) {
				if (timeSinceFired > timeToLive) {
					recycleProjectile ();
					return;
				}
			}
			
			// Applies bullet's new position
			if (!impactMade) {
				moveQuat = Quaternion.AngleAxis (bullet.rotation.eulerAngles.z, Vector3.forward);
				targetPosition = bullet.position + moveQuat * dir * currentTargetDelta;
				
				// Lerp with t = 2 * dt gives a speed of about 2 * currentTargetDelta units per
				// second: 50 at launch, and about 37 at the 4.5 s timeout, by which time the delta
				// has dropped by 6.3 to 18.7.
				bullet.position = Vector3.Lerp (bullet.position, targetPosition, (smoothRate * cachedDeltaTime));
				
				if (currentTargetDelta > minTargetDelta) {
					currentTargetDelta -= deltaDecreaseRate * cachedDeltaTime;
				}
			} else {
				// Pins the bullet at the hit point for the 0.25 s hit animation; returning right
				// after the recycle skips the ray probe below.
				bullet.position = impactPos;
				timeSinceImpact += cachedDeltaTime;
				if (timeSinceImpact > timeOfImpactAnimation) {
					recycleProjectile ();
					recycled = true;
					return;
				}
			}

			mediumRayTravUpHitColl = null;
			mediumRayTravelingUpOrigin = bullet.position;
			// The 0.05-unit probe along the bullet's up axis also runs during the impact hold, but
			// the impactMade check below ignores its result then.
			mediumRayTravelingUpHit = Physics2D.Raycast (mediumRayTravelingUpOrigin, bullet.up, mediumRayDistance);
			if (mediumRayTravelingUpHit.collider) {
				mediumRayTravUpHitColl = mediumRayTravelingUpHit.collider;
				if (!mediumRayTravUpHitColl.CompareTag ("Projectile")) {
					otherObjPosition = mediumRayTravUpHitColl.transform.position;
					bulletPosition = bullet.position;
					// The distance is measured to the hit object's transform origin, not to the
					// ray's contact point, so only a hit within 0.05 of that origin counts. A ray
					// hit on a large collider far from its origin is ignored.
					distanceToImpact = Vector3.Distance (otherObjPosition, bulletPosition);
					if (!impactMade) {
						if (distanceToImpact < impactDistance) {
							impactPos = bulletPosition;
							anim.SetBool ("hit", true);
							if (mediumRayTravUpHitColl.CompareTag ("Enemy")) {
								enemyName = mediumRayTravUpHitColl.gameObject.name;
								bulletRenderer.enabled = false;
								// The player is informed before the damage switch, so an
								// Enemy-tagged object whose name matches no case still counts but
								// takes no damage.
								distanceBetweenPlayerAndEnemy = Vector3.Distance (GameObject.Find ("player_pivot_point").GetComponent<player_controls>().transform.position, mediumRayTravUpHitColl.transform.position);
								GameObject.Find ("player_pivot_point").GetComponent<player_controls>().InformOfKilledEnemy (distanceBetweenPlayerAndEnemy);
								switch (enemyName) {
								case "enemy_slider":
									mediumRayTravUpHitColl.GetComponent<slider_controls>().takeDamage (damage);
									break;
								case "enemy_beat_cop":
									mediumRayTravUpHitColl.GetComponent<beat_cop_controls>().takeDamage (damage);
									break;
								case "enemy_pinky":
									mediumRayTravUpHitColl.GetComponent<pinky_controls>().takeDamage (damage);
									break;
								case "enemy_falcon":
									mediumRayTravUpHitColl.GetComponent<falcon_controls>().takeDamage (damage);
									break;
								}
							}
							impactMade = true;
						}
					}
				}
			}
		}
	}

	void OnCollisionEnter2D (Collision2D otherColl) {
		// Contacts are ignored once either this method or the ray probe has set impactMade, so
		// each flight deals damage at most once.
		if (!impactMade) {
			otherObj = otherColl.gameObject;

			if (otherObj.CompareTag ("Enemy")) {
				enemyName = otherObj.name;
				bulletRenderer.enabled = false;
				distanceBetweenPlayerAndEnemy = Vector3.Distance (GameObject.Find ("player_pivot_point").GetComponent<player_controls>().transform.position, otherObj.transform.position);
				GameObject.Find ("player_pivot_point").GetComponent<player_controls>().InformOfKilledEnemy (distanceBetweenPlayerAndEnemy);
				switch (enemyName) {
				case "enemy_slider":
					otherObj.GetComponent<slider_controls>().takeDamage (damage);
					break;
				case "enemy_beat_cop":
					otherObj.GetComponent<beat_cop_controls>().takeDamage (damage);
					break;
				case "enemy_pinky":
					otherObj.GetComponent<pinky_controls>().takeDamage (damage);
					break;
				case "enemy_falcon":
					otherObj.GetComponent<falcon_controls>().takeDamage (damage);
					break;
				}
			}
			// Outcome by tag: Player and GridEdge recycle at once, Enemy and Wall start the hit
			// animation at the current position, and anything else also recycles.
			if (otherObj.CompareTag ("Player") || otherObj.CompareTag ("GridEdge")) {
				recycleProjectile();
			} else if (otherObj.CompareTag ("Enemy") || otherObj.CompareTag ("Wall")) {
				impactPos = bullet.position;
				anim.SetBool ("hit", true);
				impactMade = true;
			} else {
				recycleProjectile();
			}
		}
	}

	/// <summary>
	/// Decrements the pool's active count. Every path that deactivates a bullet must come through
	/// here once, or the count drifts. The bullet is parked at the origin, inactive, with its
	/// collider off and its sprite shown again for its next shot.
	/// </summary>
	void recycleProjectile () {
		playerProjPoolControls.numOfActiveBullets--;

		bulletRenderer.enabled = true;

		anim.SetBool ("hit", false);
		anim.SetTrigger ("reset");
		bulletColl.enabled = false;
		otherObj = null;
		bullet.position = bulletCachePosition;
		currentTargetDelta = defaultTargetDelta;
		isFiring = false;
		x = 0;
		timeSinceFired = 0.0f;
		impactMade = false;
		impactPos = Vector3.zero;
		timeSinceImpact = 0.0f;
		recycled = false;
		gameObject.SetActive (false);
	}
}
