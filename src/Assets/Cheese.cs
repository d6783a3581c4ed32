/*
 * Acts as a hazard that, when the player enters it, stops the player and disables its controls for
 * two seconds while jittering the camera's field of view, then restores control and destroys
 * itself.
 */
using UnityEngine;
using System.Collections;

public class Cheese : MonoBehaviour {

	private PlayerActions pA;
	private float wobbleTimer;

	void Start () {
		pA = FindObjectOfType<PlayerActions>();
	}

	void OnTriggerEnter2D (Collider2D other){
		if(other.gameObject.CompareTag("Player")){
			pA.GetComponentInChildren<Camera>().fieldOfView = Random.Range(2.2f, 4.6f);
			wobbleTimer = 3.0f;
			pA.rigid.velocity = Vector2.zero;
			// Turning off PlayerActions halts its Update, so no input or fall checks run until
			// CrowdCon turns it back on.
			other.gameObject.GetComponent<PlayerActions>().enabled = false;
			StartCoroutine(CrowdCon());
			
		}
	}

	IEnumerator CrowdCon(){
		yield return new WaitForSeconds(2);
		GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerActions>().enabled = true;
		Destroy(this.gameObject);
	}
	
	void Update () {
		if(wobbleTimer > 0){
			wobbleTimer -= Time.deltaTime;
			pA.GetComponentInChildren<Camera>().fieldOfView = Random.Range(2.2f, 6.6f);
		}
	}
}
