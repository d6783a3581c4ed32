using UnityEngine;

public class venom : MonoBehaviour{
	private PlayerActions pA;

	void Start(){
		pA = FindObjectOfType<PlayerActions>();
	}

	void OnTriggerEnter2D(Collider2D othrCldrObj){
		if(othrCldrObj.gameObject.CompareTag("Player")){
			pA.health -= (pA.health)*.0259f;
			Destroy(this.gameObject);
		}
	}
}
