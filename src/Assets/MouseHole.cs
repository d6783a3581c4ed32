/*
 * Moves the persistent player to the scene's Respawn marker when the scene starts, and changes
 * scene when anything enters its trigger. Scene indices 3 to 9 load the next index, 10 and 11 load
 * scene 0, and other indices do nothing. Cases 3 to 10 then hand the player a Respawn object and
 * move it there; PlayerActions also uses that object when the player falls.
 */
using UnityEngine;

public class MouseHole : MonoBehaviour {
	private PlayerActions pA;
	public int currentLevel;
	private GameObject respawn;
	
	void Start () {
		currentLevel = Application.loadedLevel;
		pA = FindObjectOfType<PlayerActions>();
		respawn = GameObject.FindGameObjectWithTag("Respawn");
		// PlayerActions survives scene loads, so each scene's hole re-points its respawn to this
		// scene's marker.
		pA.respawn = respawn;
		pA.gameObject.transform.position = respawn.transform.position;
	}
	
	void OnTriggerEnter2D(Collider2D other){
		// Any collider triggers this, not only the player; for example, an entry while in scene 5
		// loads scene 6.
		switch(currentLevel){
		case 3:
			Application.LoadLevel(4);
			respawn = GameObject.FindGameObjectWithTag("Respawn");
			pA.respawn = respawn;
			pA.gameObject.transform.position = respawn.transform.position;
			break;
		case 4:
			Application.LoadLevel(5);
			respawn = GameObject.FindGameObjectWithTag("Respawn");
			pA.respawn = respawn;
			pA.gameObject.transform.position = respawn.transform.position;
			break;
		case 5:
			Application.LoadLevel(6);
			respawn = GameObject.FindGameObjectWithTag("Respawn");
			pA.respawn = respawn;
			pA.gameObject.transform.position = respawn.transform.position;
			break;
		case 6:
			Application.LoadLevel(7);
			respawn = GameObject.FindGameObjectWithTag("Respawn");
			pA.respawn = respawn;
			pA.gameObject.transform.position = respawn.transform.position;
			break;
		case 7:
			Application.LoadLevel(8);
			respawn = GameObject.FindGameObjectWithTag("Respawn");
			pA.respawn = respawn;
			pA.gameObject.transform.position = respawn.transform.position;
			break;
		case 8:
			Application.LoadLevel(9);
			respawn = GameObject.FindGameObjectWithTag("Respawn");
			pA.respawn = respawn;
			pA.gameObject.transform.position = respawn.transform.position;
			break;
		case 9:
			Application.LoadLevel(10);
			respawn = GameObject.FindGameObjectWithTag("Respawn");
			pA.respawn = respawn;
			pA.gameObject.transform.position = respawn.transform.position;
			break;
		case 10:
			Application.LoadLevel(0);
			respawn = GameObject.FindGameObjectWithTag("Respawn");
			pA.respawn = respawn;
			pA.gameObject.transform.position = respawn.transform.position;
			break;
		case 11:
			Application.LoadLevel(0);
			break;
		}
	}
}
