/*
 * Pre-creates pools of bullet and missile objects parked below the player and reuses them
 * round-robin when firing. fireNextBullets only arms a burst, and Update then spaces its shots out
 * using bulletTimer and a table of random intervals. fireBullet places each shot alternately at
 * the left and right gunner. fireNextMissiles launches a pair at once, one per launcher, and
 * Update holds off the next pair until a random delay has passed. The active counters cap firing
 * and drive the depleted flags, and the lists are filled in Start, so the firing methods index
 * empty lists if called before it.
 */
using UnityEngine;
using System.Collections.Generic;

public class player_projectiles_pool_controls : MonoBehaviour {
	
	public GameObject bullet;
	public GameObject missile;
	
	private float cachedDeltaTime;
	
	private Transform player;
	private Transform leftMissileLauncher;
	private Transform rightMissileLauncher;
	private Transform leftGunner;
	private Transform rightGunner;
	
	/// <summary>
	/// Pools filled in Start; slots are reactivated and repositioned when fired, and nothing here
	/// destroys them.
	/// </summary>
	private List<Transform> bullets = new List<Transform>();
	private List<Transform> missiles = new List<Transform>();
	
	/// <summary>
	/// Pool sizes, also the caps that the active counters are compared against.
	/// </summary>
	private int numOfBullets = 70;
	private int numOfMissiles = 70;
	
	/// <summary>
	/// Only ever increased in this class; once they reach the cap, firing stops until something
	/// else lowers them.
	/// </summary>
	public int numOfActiveBullets;
	public int numOfActiveMissiles;
	
	/// <summary>
	/// Together with fireRightBullet this alternates consecutive bullets between the left and right
	/// gunner.
	/// </summary>
	private bool fireLeftBullet = true;
	private Vector3 tempVector3;
	private Vector3 bulletCachePos;
	private Vector3 missileCachePos;
	private GameObject nextBullet;
	private GameObject nextMissile;
	private bool fireRightBullet;
	
	private int x;
	
	/// <summary>
	/// Shared cursors: i into bullets, j into missiles, k into the bullet interval table, l into
	/// the missile interval table. Start also uses them as loop counters and zeroes them at the
	/// end.
	/// </summary>
	private int i = 0;
	private int j = 0;
	private int k = 0;
	private int l = 0;
	
	private int bulletFireIndex;
	/// <summary>
	/// A burst is four shots: the first uses the rotation captured by fireNextBullets, the other
	/// three the player's rotation at the moment each fires.
	/// </summary>
	private int numOfBulletsToFire = 4;
	private bool fireBullets;
	public bool isFiringBullets;
	private Vector3 gunnerPos;
	
	private Vector3 missileLauncherPos;
	
	private float bulletTimer;
	/// <summary>
	/// Gap before the second shot of the very first burst; after each timed shot it is replaced by
	/// a table value between 0.05 and 0.07 s.
	/// </summary>
	private float bulletFireInterval = 0.15f;
	private int numOfRandomIntervals = 25;
	private float[] randomBulletFireIntervals = new float[25];
	private float[] randomMissileFireIntervals = new float[25];
	
	public bool isFiringMissiles;
	/// <summary>
	/// Cooldown before the next missile pair; the first is 0.1 s, later ones come from the table
	/// (0.1 to 0.3 s).
	/// </summary>
	private float missileFireDelay = 0.1f;
	private float timeSinceMissileFired;
	public bool bulletsTemporarilyDepleted;
	public bool missilesTemporarilyDepleted;
	
	private Quaternion _playerRotation;
	
	private bool paused;
	
	private int one = 1;
	private int two = 2;
	
	// Use this for initialization
	void Start () {
	
		player = GameObject.Find("player_pivot_point").GetComponent<Transform>();
		leftMissileLauncher = GameObject.Find("left_missile_launcher").GetComponent<Transform>();
		rightMissileLauncher = GameObject.Find("right_missile_launcher").GetComponent<Transform>();
		leftGunner  = GameObject.Find("left_gunner").GetComponent<Transform>();
		rightGunner  = GameObject.Find("right_gunner").GetComponent<Transform>();
		
		// Both pools park out of view below the player: bullets 50 units down, missiles 100 units
		// down, because the second subtraction builds on the first.
		tempVector3 = player.position;
		tempVector3.y -= 50.0f;
		
		bulletCachePos = tempVector3;
		
		tempVector3.y -= 50.0f;
		
		missileCachePos = tempVector3;
		
		i = 0;
		
		while(i<numOfBullets){
			
			nextBullet = Instantiate(bullet, bulletCachePos, Quaternion.identity) as GameObject;
			// Collider off and object inactive, so a pooled copy stays inert until fired.
			nextBullet.GetComponent<BoxCollider2D>().enabled = false;
			bullets.Add(nextBullet.GetComponent<Transform>());
			bullets[i].position = bulletCachePos;
			bullets[i].parent = transform;
			nextBullet.SetActive(false);
			i++;
		}	
		
		// Missiles are pooled only if the player has missile fire enabled at Start; otherwise the
		// list stays empty.
		if(player.GetComponent<player_controls>().missileFireEnabled){
			
			j = 0;
			
			while(j<numOfMissiles){
				
				nextMissile = Instantiate(missile, missileCachePos, Quaternion.identity) as GameObject;
				nextMissile.GetComponent<BoxCollider2D>().enabled = false;
				missiles.Add(nextMissile.GetComponent<Transform>());
				missiles[j].position = missileCachePos;
				missiles[j].parent = transform;
				nextMissile.SetActive(false);
				j++;
			}
		}
		
		k = 0;
		
		// Random intervals are drawn once here so Update only steps through the table.
		while(k<numOfRandomIntervals){
			
			randomBulletFireIntervals[k] = Random.Range(0.05f, 0.07f);
			k++;
		}
		
		l = 0;
		
		while(l<numOfRandomIntervals){
			
			randomMissileFireIntervals[l] = Random.Range(0.1f, 0.3f);
			l++;
		}
		
		// k and l are incremented before they are read, so the first random interval used is entry
		// 1, and entry 0 comes round after 24 steps.
		x = 0;
		i = 0;
		j = 0;
		k = 0;
		l = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
		cachedDeltaTime = Time.deltaTime;
		
		if(!paused){
		
			if(isFiringMissiles){
				
				// isFiringMissiles is the missile cooldown: fireNextMissiles sets it, and it is
				// cleared only once more than missileFireDelay seconds have passed, after the next
				// delay is picked.
				timeSinceMissileFired += cachedDeltaTime;
				
				if(timeSinceMissileFired > missileFireDelay){
					
					l++;
					
					if(l >= numOfRandomIntervals){
						l = 0;
					}
					
					missileFireDelay = randomMissileFireIntervals[l];
					
					timeSinceMissileFired = 0.0f;
					
					isFiringMissiles = false;
				}
			}
			
			if(fireBullets){
				
				// The first shot of a burst goes out on the frame the burst is armed, before any
				// timing.
				if(bulletFireIndex == 0){
					
					fireBullet(_playerRotation);
					
					bulletFireIndex++;
				}
				
				// Trace with four shots: index 0 fires at once, indices 1 to 3 each fire when
				// bulletTimer reaches the interval, and on the next such check the else branch
				// ends the burst and clears isFiringBullets so a new one can be armed.
				if(bulletTimer < bulletFireInterval){
					
					bulletTimer += cachedDeltaTime;
					
				}else if(bulletFireIndex < numOfBulletsToFire){
					
					fireBullet(player.rotation);
					
					k++;
					
					if(k >= numOfRandomIntervals){
						k = 0;
					}
					
					bulletFireInterval = randomBulletFireIntervals[k];
					
					bulletTimer = 0.0f;
					
					bulletFireIndex++;
					
				}else{
					
					bulletTimer = 0.0f;
					
					bulletFireIndex = 0;
						
					fireBullets = false;
					
					isFiringBullets = false;
				}
			}
			
			// Depletion flags clear as soon as capacity frees up, without waiting for another
			// firing call.
			if(bulletsTemporarilyDepleted){
			
				if(numOfActiveBullets < numOfBullets){
					bulletsTemporarilyDepleted = false;
				}
			}
		
			if(missilesTemporarilyDepleted){
				
				// A missile volley needs two slots, so the limit is cap minus one: with 70,
				// launching is allowed while fewer than 69 are active.
				if(numOfActiveMissiles < (numOfMissiles - one)){
					missilesTemporarilyDepleted = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Deactivates every bullet in the pool but leaves missiles and the active counters as they
	/// are; Update skips all timing until Unpause.
	/// </summary>
	public void Pause(){
		
		x = 0;
		
		while(x < numOfBullets){
			
			if(bullets[x].gameObject.activeSelf){
				bullets[x].gameObject.SetActive(false);
			}
			
			x++;
		}
		
		paused = true;
	}
	
	public void Unpause(){
		paused = false;
	}
	
	/// <summary>
	/// Ignored while a burst is running, so repeated calls do not restart it.
	/// </summary>
	public void fireNextBullets(Quaternion playerRotation){
		
		if(!isFiringBullets){
			
			_playerRotation = playerRotation;
		
			fireBullets = true;
			
			isFiringBullets = true;
		}
	}
	
	/// <summary>
	/// Takes the next slot round-robin, wrapping i at the pool size, and sets it at the current
	/// gunner with z flattened to 0.
	/// </summary>
	public void fireBullet(Quaternion playerRotation){
		
		if(numOfActiveBullets < numOfBullets){
			
			numOfActiveBullets++;
			
			if(i >= numOfBullets){
				i = 0;
			}
			
			bullets[i].gameObject.SetActive(true);
			
			if(fireLeftBullet){
				
				gunnerPos = leftGunner.position;
				gunnerPos.z = 0.0f;
				
				bullets[i].position = gunnerPos;
				bullets[i].rotation = playerRotation;
				bullets[i].GetComponent<bullet_controls>().isFiring = true;
				
				i++;
			
				fireLeftBullet = false;
				fireRightBullet = true;
				
			}else if(fireRightBullet){
					
				gunnerPos = rightGunner.position;
				gunnerPos.z = 0.0f;
				
				bullets[i].position = gunnerPos;
				bullets[i].rotation = playerRotation;
				bullets[i].GetComponent<bullet_controls>().isFiring = true;
				
				i++;
			
				fireLeftBullet = true;
				fireRightBullet = false;
				
			}else{
				
				fireLeftBullet = true;
			}
			
			// Checked after the increment, so the shot that fills the last slot already reports
			// depletion.
			if(numOfActiveBullets < numOfBullets){
				bulletsTemporarilyDepleted = false;
			}else{
				bulletsTemporarilyDepleted = true;
			}
			
		}else{
			bulletsTemporarilyDepleted = true;
		}
	}
	
	/// <summary>
	/// Fires a left/right pair from two consecutive pool slots, wrapping j between them; the
	/// right-hand missile's sprite is mirrored.
	/// </summary>
	public void fireNextMissiles(Quaternion playerRotation){
		
		if(numOfActiveMissiles < (numOfMissiles - one)){
			
			if(!isFiringMissiles){
				
				numOfActiveMissiles += two;
				
				if(j >= numOfMissiles){
					j = 0;
				}
				
				missiles[j].gameObject.SetActive(true);
				
				missileLauncherPos = leftMissileLauncher.position;
				missileLauncherPos.z = 0.0f;
				
				missiles[j].position = missileLauncherPos;
				missiles[j].rotation = playerRotation;
				missiles[j].GetComponent<missile_controls>().isFiring = true;
				
				j++;
				
				if(j >= numOfMissiles){
					j = 0;
				}
				
				missiles[j].gameObject.SetActive(true);
				
				missileLauncherPos = rightMissileLauncher.position;
				missileLauncherPos.z = 0.0f;
				
				missiles[j].position = missileLauncherPos;
				missiles[j].rotation = playerRotation;
				missiles[j].GetComponent<missile_controls>().isFiring = true;
				missiles[j].GetComponent<SpriteRenderer>().flipX = true;
				
				j++;
				
				isFiringMissiles = true;
				
			}
			
			// Refreshed even when the cooldown blocked the launch.
			if(numOfActiveMissiles < (numOfMissiles - one)){
				missilesTemporarilyDepleted = false;
			}else{
				missilesTemporarilyDepleted = true;
			}
			
		}else{
			missilesTemporarilyDepleted = true;
		}
	}
}
