/*
 * On touching the player, removes 2.59% of current health (2 becomes 1.9482), then destroys
 * itself.
 */
using UnityEngine;

public class venom : MonoBehaviour{
	private PlayerActions pA;

	void Start(){
		pA = FindObjectOfType<PlayerActions>();
	}

	void OnTriggerEnter2D(Collider2D other){
		if(other.gameObject.CompareTag("Player")){
			pA.health -= pA.health * .0259f;
			Destroy(this.gameObject);
		}
	}
}
