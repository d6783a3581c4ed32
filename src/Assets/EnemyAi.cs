/*
 * Drives a patrolling enemy. Each frame Update casts a horizontal line from the first child. A
 * player on the line makes the enemy chase at speed 2, while ground hits, other hits or an empty
 * line count the direction timer down and call EnemyAiMovement. That method turns the enemy around
 * whenever the timer expires, flipping the scale, the line's direction and the patrol velocity
 * together, and restarts the timer at 2 seconds.
 */
using UnityEngine;

public class EnemyAi : MonoBehaviour
{
	private RaycastHit2D[] enemyRay;
	private Vector3 rayStart;
	private Vector3 rayEnd;
	private Vector3 enemyDirection;

	public GameObject enemy;
	public float directionTimer;
	public bool isSwitched;

	private Rigidbody2D rigid;

	private float rayLength = -12;
	private float rayStartPosition = -0.9f;
	private float xDir;

	void Start ()
	{
		xDir = 0;
		rayEnd.x = rayStart.x + rayLength;
		rayEnd.y = rayStart.y;
		enemyRay = new RaycastHit2D[1];
		directionTimer = 0;
		rigid = GetComponent<Rigidbody2D>();
		enemyDirection = gameObject.transform.localScale;
		isSwitched = false;
	}

	void Update ()
	{
		rayStart = gameObject.transform.GetChild(0).transform.position;
		rayEnd.x = rayStart.x + rayLength;
		rayEnd.y = rayStart.y;
		Debug.DrawLine(rayStart, rayEnd, Color.red);

		enemyRay = Physics2D.LinecastAll(rayStart, rayEnd);
		if(enemyRay.Length != 0){
			for(int i = 0; i < enemyRay.Length; i++){
				if(enemyRay[i].collider != null){
					// Player hits leave directionTimer alone and set speed 2 toward the player's
					// side.
					if(enemyRay[i].collider.CompareTag("Player")){
						if(enemyRay[i].transform.position.x < gameObject.transform.position.x){
							rigid.velocity = new Vector2(-2, rigid.velocity.y);
						}
						if(enemyRay[i].transform.position.x > gameObject.transform.position.x){
							rigid.velocity = new Vector2(2, rigid.velocity.y);
						}
					}
					else if(enemyRay[i].collider.gameObject.GetComponent<PickUps>()!= null){
						Physics2D.IgnoreCollision(GetComponent<Collider2D>(), enemyRay[i].collider, false);
					}

					else if(enemyRay[i].collider.CompareTag("ground")){
						Physics2D.IgnoreCollision(GetComponent<Collider2D>(), enemyRay[i].collider, false);
						// Each hit takes an equal share of the frame time, so with three ground
						// hits the timer still drops by about one deltaTime per frame.
						directionTimer -= Time.deltaTime / enemyRay.Length;
						EnemyAiMovement();
					}
					else{
						print(enemyRay[i].collider.name);
						directionTimer -= Time.deltaTime / enemyRay.Length;
						// Colliders that are neither player, pickup nor ground become
						// pass-through, while the pickup and ground branches keep collision on.
						Physics2D.IgnoreCollision(GetComponent<Collider2D>(), enemyRay[i].collider);
						EnemyAiMovement();
					}
				}
			}
		}
		else if(enemyRay.Length == 0){
			directionTimer -= Time.deltaTime;
			EnemyAiMovement();
		}
	}

	/// <summary>
	/// directionTimer starts at 0, so the first call turns at once: for example scale.x 1 becomes
	/// -1, rayLength -12 becomes 12, and velocity becomes 2 * 1 = 2 to the right.
	/// </summary>
	private void EnemyAiMovement(){
		if(directionTimer <= 0){
			if(isSwitched){
				rayLength *= -1;
				enemyDirection.x = -gameObject.transform.localScale.x;
				gameObject.transform.localScale = enemyDirection;
				xDir = transform.localScale.x;
				isSwitched = false;
			}
			else{
				rayLength *= -1;
				enemyDirection.x = -gameObject.transform.localScale.x;
				gameObject.transform.localScale = enemyDirection;
				xDir = transform.localScale.x;
				isSwitched = true;
			}
			directionTimer = 2f;
		}
		rigid.velocity = new Vector2(2 * -xDir, rigid.velocity.y);
	}
}
