/*
 * Makes a platform the player can pass up through and then stand on by switching its collider
 * between trigger and solid. It starts as a trigger and turns solid when the player leaves the
 * trigger volume. If the player leaves it from below while it is solid, OpenUnlessTouched reopens
 * it after 3 seconds unless the player touches it again. Other bodies are made kinematic on
 * entering the trigger and dynamic again while colliding.
 */
using UnityEngine;
using System.Collections;

public class Ground : MonoBehaviour
{
	private Collider2D coll;
	public bool isTouching;

	void Start(){
		coll = gameObject.GetComponent<Collider2D>();
		coll.isTrigger = true;
	}

	void OnTriggerEnter2D (Collider2D other){
		if(other.gameObject.CompareTag("Player")){
			StartCoroutine(WaitBriefly());
			if(other.gameObject.transform.position.y < gameObject.transform.position.y){
				coll.isTrigger = true;
			}
		}
		else if(!other.gameObject.CompareTag("Player")){
			other.gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
		}
	}

	void OnTriggerExit2D (Collider2D other){
		if(other.gameObject.CompareTag("Player")){
			if(coll.isTrigger){
				StartCoroutine(Wait());
				coll.isTrigger = false;
			}
			else{
				coll.isTrigger = true;
			}
		}
	}
	
	void OnCollisionExit2D (Collision2D other){
		if(other.gameObject.CompareTag("Player")){
			isTouching = false;
			if(!coll.isTrigger){
				if(other.collider.gameObject.transform.position.y < gameObject.transform.position.y){
					// isTouching was just cleared, so only a later OnCollisionStay with the player
					// keeps the platform solid.
					StartCoroutine(OpenUnlessTouched());
				}
				else{
					coll.isTrigger = false;
				}
			}
		}
	}
	
	void OnCollisionStay2D(Collision2D other){
		if(!other.gameObject.CompareTag("Player")){
			other.gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
		}
		else{
			isTouching = true;
		}
	}

	IEnumerator Wait(){
		yield return new WaitForSeconds(4.4f);
	}

	IEnumerator OpenUnlessTouched(){
		yield return new WaitForSeconds(3f);
		if(!isTouching){
			coll.isTrigger = true;
		}
		else{
			coll.isTrigger = false;
		}
	}

	IEnumerator WaitBriefly(){
		yield return new WaitForSeconds(0.4f);
	}
}
