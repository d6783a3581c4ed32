/*
 * Controls the player, which persists across scene loads. Update turns pellets into health and
 * runs PlayerMovement and the damage flicker. When the player falls to y -4 or lower, it loses one
 * health and respawns, and at 0 health scene 0 is loaded, where the object destroys itself.
 * PlayerMovement handles the ground check, A/D movement and facing, and a ground jump plus one air
 * jump; enemy collisions cost one health and start the flicker.
 */
using UnityEngine;

public class PlayerActions : MonoBehaviour {

	public Rigidbody2D rigid;
	public Transform center;
	public Transform end;
	public float moveForce;
	public float jumpForce;
	public float maxForce;
	public float switchTimer;
	public float flickerTimer;
	public float health;
	public Collider2D platform;
	public Collider2D player;
	public bool isGrounded;
	public bool inAir;
	public bool turnedaround;
	public float slowTimer = 1.2f;
	public bool directionRight = true;
	public SpriteRenderer sr;
	public int pellet;
	public GameObject respawn;
	 
	private Vector3 playerdir;
	private Vector3 playerpos;
	private RaycastHit2D ray;
	private bool spriteVisible = true;
	private bool activateFlicker;
	private MouseHole mH;

	void Awake(){

		// Keeping the object alive lets health and pellets carry between levels; MouseHole updates
		// respawn in each new scene.
		DontDestroyOnLoad(transform.gameObject);
		respawn = GameObject.FindGameObjectWithTag("Respawn");
		gameObject.transform.position = respawn.transform.position;
		playerpos = gameObject.transform.position;
		playerdir = gameObject.transform.localScale;
		rigid = GetComponent<Rigidbody2D>();
		moveForce = 9;
		jumpForce = 6;
		maxForce = 10;
		isGrounded = true;
		inAir = true;
		health = 2;
		pellet = 0;
		mH = GetComponent<MouseHole>();
	}

	void Update () {
		// Pellets rise one at a time from HealthPellet, so every seven of them become one extra
		// health.
		if(pellet == 7){
			health += 1;
			pellet = 0;
		}

		PlayerMovement();
		if(activateFlicker){
			Flickerer();
		}
		if(gameObject.transform.position.y <= -4){
			health -= 1;
			gameObject.transform.position = respawn.transform.position;
		}
		if(health <= 0){
			Application.LoadLevel(0);
		}
		if(Application.loadedLevel == 0){
			Destroy(gameObject);
		}
		if(slowTimer <= 0){
			slowTimer += Time.deltaTime;
			slowTimer = 1.2f;
		}
		else if(slowTimer >=1.2f){
			moveForce = 9f;
		}
	}

	void PlayerMovement(){
		ray = Physics2D.Linecast(center.position, end.position);
		Debug.DrawLine(center.position, end.position, Color.red);
		// Only a first hit tagged ground sets grounded; a hit on anything else leaves isGrounded
		// unchanged.
		if(ray.collider != null){ // groundcheck
			if(ray.collider.gameObject.CompareTag("ground")){
				isGrounded = true;
			}
		}

		else{ 
			isGrounded = false;
		}

		if(Input.GetKey(KeyCode.D)){
			if(!directionRight){
				// Facing is the sign of localScale.x; Abs keeps the size while setting the sign.
				playerdir.x = Mathf.Abs(gameObject.transform.localScale.x);
				gameObject.transform.localScale = playerdir;
				turnedaround = true;
			}

			rigid.velocity = new Vector2(moveForce, rigid.velocity.y);
			directionRight = true;
			turnedaround = false;
		}

		if(Input.GetKeyUp(KeyCode.D)){
			rigid.velocity = new Vector2(0, rigid.velocity.y);
		}

		if(Input.GetKey(KeyCode.A)){
			if(directionRight){
				playerdir.x = -Mathf.Abs(gameObject.transform.localScale.x);
				gameObject.transform.localScale = playerdir;
				turnedaround = true;
			}
			rigid.velocity = new Vector2(moveForce * -1, rigid.velocity.y);
			directionRight = false;
			turnedaround = false;
		}
		
		if(Input.GetKeyUp(KeyCode.A)){
			rigid.velocity = new Vector2(0, rigid.velocity.y);
		}

		if(Input.GetKeyDown(KeyCode.Space) && isGrounded)
		{
			rigid.AddForce(new Vector2(rigid.velocity.x, jumpForce * 0.8f), ForceMode2D.Impulse);
			inAir = true;
			
		}

		// An air jump gives 6 * 1.8 = 10.8 upward versus 4.8 on the ground; only a ground jump
		// sets inAir true again, so one is allowed per ground jump.
		if(Input.GetKeyDown(KeyCode.Space) && !isGrounded && inAir){
			inAir = false;
			rigid.AddForce(new Vector2(rigid.velocity.x, jumpForce * 1.8f), ForceMode2D.Impulse);
			}
		}

		public void Flickerer(){

		if(flickerTimer > 0){
			flickerTimer -= Time.deltaTime;
			// Toggles the sprite each time switchTimer runs out, about every 0.09 seconds, until
			// the one second set on enemy contact ends.
			if(switchTimer <= 0){
				switchTimer = 0.09f;
				if(spriteVisible){
					sr.enabled = false;
					spriteVisible = false;
				}
				else{
					sr.enabled = true;
					spriteVisible = true;
				 }
				}
				else{
					switchTimer -= Time.deltaTime;
				}
		}
			else{
				sr.enabled = true;
				activateFlicker = false;
			}
		}

	void OnCollisionEnter2D(Collision2D other){
		if(other.gameObject.CompareTag("enemy")){
			flickerTimer = 1;
			activateFlicker = true;
			health -= 1;
		}
	}
	}
