/*
 * Gives the touching player one pellet, then destroys itself; seven pellets become one life.
 */
using UnityEngine;

public class HealthPellet : MonoBehaviour {
	void OnTriggerEnter2D(Collider2D collision){
		if(collision.gameObject.tag == "Player"){
			collision.gameObject.GetComponent<PlayerActions>().pellet += 1;
			Destroy(this.gameObject);
		}
	}
}
