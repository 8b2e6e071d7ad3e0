/*
 * Flies one pooled player missile along its facing, with a per-shot speed taken from a small table
 * built in Start. Update moves the missile, holds it in place during the hit animation and
 * enforces a 4.5 s lifetime. OnCollisionEnter2D uses the tag to choose between immediate recycling
 * and the hit animation. recycleProjectile resets the flight state, decrements the pool's missile
 * count and deactivates the object.
 */
using UnityEngine;

public class missile_controls : MonoBehaviour {
	float cachedDeltaTime;
	Animator anim;
	Transform missile;
	Quaternion moveQuat;
	Vector3 dir = Vector3.up;
	Vector3 targetPosition;
	float smoothRate = 2.0f;
	
	float defaultTargetDelta;
	float currentTargetDelta;
	float minTargetDelta;
	float maxTargetDelta;
	float deltaDecreaseRate;
	
	int i;
	
	int numOfRandomTargetDeltas = 20;
	float[] randomTargetDeltas = new float[20];
	
	int one = 1;
	public bool isFiring;
	int x;
	
	Vector3 missileCachePosition = Vector3.zero;
	
	BoxCollider2D missileColl;
	
	float timeToLive = 4.5f;
	float timeSinceFired;
	
	bool impactMade;
	
	GameObject otherObj;

	Vector3 impactPos;
	float timeOfImpactAnimation = 0.25f;
	float timeSinceImpact;
	
	bool recycled;

	player_projectiles_pool_controls playerProjPoolControls;
 
	void Start () {
		anim = GetComponent <Animator> ();
		missile = transform;
		
		defaultTargetDelta = 20.0f;
		currentTargetDelta = 20.0f;
		minTargetDelta = 17.0f;
		maxTargetDelta = 22.0f;
		deltaDecreaseRate = 1.8f;
		
		missileColl = GetComponent <BoxCollider2D> ();

		playerProjPoolControls = GameObject.Find ("player_projectiles_pool").GetComponent<player_projectiles_pool_controls> ();

		for (i = 0; i < numOfRandomTargetDeltas; i++) {
			// Twenty look-ahead distances in [20, 22) are drawn once, and shots cycle through them
			// instead of drawing new ones.
			randomTargetDeltas [i] = Random.Range (defaultTargetDelta, maxTargetDelta);
		}
		i = 0;
	}
	
	void Update () {
		cachedDeltaTime = Time.deltaTime;

		if (isFiring) {
			if (x == 0) {
				// The index advances before use, so the first shot uses entry 1 and entry 0 is
				// reached only after wrapping from 19.
				i++;
				if (i >= numOfRandomTargetDeltas) {
					i = 0;
				}
				currentTargetDelta = randomTargetDeltas[i];
			} else if (x == one) {
				missileColl.enabled = true;
			}
			x++;
			
			// Applies missile's new position
			if (! impactMade) {
				moveQuat = Quaternion.AngleAxis (transform.rotation.eulerAngles.z, Vector3.forward);
				// With Lerp t = 2 * dt, the speed is about 2 * currentTargetDelta units per
				// second: 40 to 44 at launch, decaying by 3.6 per second.
				targetPosition = transform.position + moveQuat * dir * currentTargetDelta;
				
				transform.position = Vector3.Lerp(transform.position, targetPosition, (smoothRate * cachedDeltaTime));
				
				if (currentTargetDelta > minTargetDelta) {
					currentTargetDelta -= deltaDecreaseRate * cachedDeltaTime;
				}
			} else {
				transform.position = impactPos;
				timeSinceImpact += cachedDeltaTime;
				if (timeSinceImpact > timeOfImpactAnimation) {
					recycleProjectile ();
					recycled = true;
				} 
			}
			
			// Recycles missile once its lifetime is over
			timeSinceFired += cachedDeltaTime;
			// This check also runs after an impact recycle in the same frame. recycleProjectile
			// has already zeroed timeSinceFired, so one frame's time cannot pass 4.5 and the count
			// is not decremented twice.
			if (timeSinceFired > timeToLive) {
				recycleProjectile ();
			}
		}
	}
	
	void OnCollisionEnter2D (Collision2D otherColl) {
		// There is no impactMade guard and no damage call here; the tag alone picks recycling or
		// the hit animation.
		otherObj = otherColl.gameObject;

		if (otherObj.CompareTag ("Player") || otherObj.CompareTag ("GridEdge")) {
			recycleProjectile();
		} else if (otherObj.CompareTag ("Enemy") || otherObj.CompareTag ("Wall")) {
			impactPos = missile.position;
			anim.SetBool ("hit", true);
			impactMade = true;
		} else {
			recycleProjectile();
		}
	}

	void recycleProjectile () {
		transform.GetComponent <SpriteRenderer> ().flipX = false;

		playerProjPoolControls.numOfActiveMissiles--;

		anim.SetBool ("hit", false);
		anim.SetTrigger ("reset");
		missileColl.enabled = false;
		otherObj = null;
		transform.position = missileCachePosition;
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
