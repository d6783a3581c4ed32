/*
 * Drives an enemy that patrols like EnemyAi but faster, and spits venom. Update casts a horizontal
 * line from the first child. While the player is on it, the snake moves toward the player at speed
 * 2 and, whenever its shot timer runs out, spawns a venom copy at the first child pushed toward
 * the player. Other hits and an empty line count down the direction timer, and EnemyAiMovement
 * turns the snake every 1.2 seconds and patrols at speed 4.2.
 */
using UnityEngine;

public class Snake : MonoBehaviour
{
	private RaycastHit2D[] enemyRay;
	private Vector3 rayStart;
	private Vector3 rayEnd;
	private Vector3 enemyDirection;

	public GameObject enemy;
	public float directionTimer;
	public bool isSwitched;
	public float xDir;
	/// <summary>
	/// This shot cooldown only counts down while the player is on the line, so from 0 the first
	/// sighting shoots at once.
	/// </summary>
	public float timer;
	public GameObject venom;
	public GameObject clone;

	private Rigidbody2D rigid;

	private float rayLength = -12;
	private float rayStartPosition = -0.9f;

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
					if(enemyRay[i].collider.CompareTag("Player")){
						timer -= Time.deltaTime;
						if(enemyRay[i].transform.position.x < gameObject.transform.position.x){
							rigid.velocity = new Vector2(-2, rigid.velocity.y);
							if(timer <= 0){
								timer = 0.887f;
								clone =  Instantiate (venom, gameObject.transform.GetChild(0).transform.position, Quaternion.identity) as GameObject;
								clone.GetComponent<Rigidbody2D>().AddForce(Vector2.left * 19, ForceMode2D.Impulse);
								// Resetting to 0.887 and then subtracting this frame's time puts
								// the next shot about 0.887 seconds of sighting later.
								timer -= Time.deltaTime;
							}
						}
						if(enemyRay[i].transform.position.x > gameObject.transform.position.x){
							rigid.velocity = new Vector2(2, rigid.velocity.y);
							if(timer <= 0){
								timer = 0.887f;
								clone =  Instantiate (venom, gameObject.transform.GetChild(0).transform.position, Quaternion.identity) as GameObject;
								clone.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 19, ForceMode2D.Impulse);
								timer -= Time.deltaTime;
							}
						}
					}
					else if(enemyRay[i].collider.gameObject.GetComponent<PickUps>() != null){
						Physics2D.IgnoreCollision(GetComponent<Collider2D>(), enemyRay[i].collider, false);
					}

					else if(enemyRay[i].collider.CompareTag("ground")){
						Physics2D.IgnoreCollision(GetComponent<Collider2D>(), enemyRay[i].collider, false);
						// Split by hit count so the timer falls about one deltaTime per frame when
						// every hit lands in these branches.
						directionTimer -= Time.deltaTime / enemyRay.Length;
						EnemyAiMovement();
					}
					else{
						directionTimer -= Time.deltaTime / enemyRay.Length;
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
			directionTimer = 1.2f;
		}
		// Example: after a turn to scale.x -1, xDir is -1 and the velocity is 4.2 to the right,
		// with the line also pointing right.
		rigid.velocity = new Vector2(4.2f * -xDir, rigid.velocity.y);
	}
}
