/*
 * Holds a public count of active enemy bullets; Start and Update do nothing.
 */
using UnityEngine;

public class enemy_projectiles_pool_controls : MonoBehaviour {
	public int numOfActiveBullets;

    void Start () {
	
	}
	
	void Update () {
	
	}
}
