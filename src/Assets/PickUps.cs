/*
 * Lets the player carry and throw this object. Pressing W while it touches the player parents it
 * above the player, makes it kinematic and ignores collision between them. Further W presses in
 * Update raise holdingObj, and at 3 the object is released and thrown with an impulse of 28 the
 * way the player faces. A thrown object that hits an enemy at speed 7.5 or more stops, and the
 * enemy is destroyed 0.1 seconds later.
 */
using UnityEngine;

public class PickUps : MonoBehaviour
{
	public float objectheight;
	public Vector3 tmp;
	public bool hasObj;
	public bool beingthrown;
	public LayerMask playerLayer;

	private int layerNumber;
	private int holdingObj;
	private Vector2 direction;
	private PlayerActions pA;

	void Awake(){
		objectheight = 1.2f;
		layerNumber = 9;
	}

	void Start(){
		playerLayer = layerNumber;
		pA = FindObjectOfType<PlayerActions>();
	}

	void OnCollisionStay2D(Collision2D coll){
		if(Input.GetKeyDown(KeyCode.W)){
			if(coll.gameObject.CompareTag("Player")){
				if(transform.parent == null){
					gameObject.transform.SetParent(coll.transform);
					Physics2D.IgnoreCollision(GetComponent<Collider2D>(), coll.collider, true);
					GetComponent<Rigidbody2D>().isKinematic = true;
					gameObject.transform.position = new Vector3(coll.gameObject.transform.position.x + 0.6f
						, coll.gameObject.transform.position.y + objectheight, 0);
					// The pickup press counts as one of the three W presses needed before a throw.
					holdingObj += 1;
				}
			}
		}
	}

	void Update(){
		if(gameObject.transform.parent != null && Input.GetKeyDown (KeyCode.W)){
			holdingObj += 1;
			if(holdingObj >= 3){
				Physics2D.IgnoreCollision(GetComponent<Collider2D>(), 
				                          transform.parent.GetComponent<Collider2D>(), false);
				transform.parent = null;
				GetComponent<Rigidbody2D>().isKinematic = false;
				if(pA.directionRight){
					GetComponent<Rigidbody2D>().AddForce(Vector2.right * 28, ForceMode2D.Impulse);
				}
				else{
					GetComponent<Rigidbody2D>().AddForce(Vector2.left * 28, ForceMode2D.Impulse);
				}
				holdingObj = 0;
			}
		}
	}

	void OnCollisionEnter2D(Collision2D coll){
		if(coll.gameObject.CompareTag("enemy")){
			if(GetComponent<Rigidbody2D>().velocity.magnitude >= 7.5){
				GetComponent<Rigidbody2D>().velocity = Vector2.zero;
				Destroy(coll.gameObject, 0.1f);
			}
		}
	}
}
