using UnityEngine;

public class Bride : MonoBehaviour {
	
	const float gravity = 2.81f;

	[SerializeField]
	GameObject bouquet;

	GameObject player;
	GameController gameController;
	CharacterController controller;
	bool manCaught = false;
	float celebrateCountDown = 5f;
	
	Vector3 moveDirection = Vector3.zero;
	
	void Awake () {
		player = GameObject.FindGameObjectWithTag ("Player");
		controller = GetComponent<CharacterController> ();
		gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
	}

	void Start () {
	
	}

	/// <summary>
	/// Once the man is caught she only hops toward him; the countdown and chasing below no longer
	/// run.
	/// </summary>
	public void ManCaught () {
		manCaught = true;
	}
	
	void Update () {
		if(manCaught) {
			/*****
			 * Controller's gotta update to account for
			 * 'isGrounded' property being set to false
			 * when the player is lifted up to her height
			 */
			if(controller.isGrounded) moveDirection += Vector3.up * 0.8f;
			moveDirection.y -= gravity * Time.deltaTime;
			controller.Move(moveDirection);
			transform.LookAt(player.transform);
			// Keeps only the yaw so she turns toward the player without tilting.
			transform.eulerAngles = new Vector3 (0f, transform.eulerAngles.y, 0f);
			return;
		}
		// Bride freezes once the game is over.
		if(gameController.gameOver) return;
		
		// For the first five seconds after spawning she jumps in place facing the player before
		// giving chase.
		if(celebrateCountDown > 0f) {
			/*****
			 * Controller's gotta update to account for
			 * 'isGrounded' property being set to false
			 * when the player is lifted up to her height
			 */
			if(controller.isGrounded) moveDirection += Vector3.up * 0.7f;
			moveDirection.y -= gravity * Time.deltaTime;
			controller.Move(moveDirection);
			celebrateCountDown -= Time.deltaTime;
			transform.LookAt(player.transform);
			transform.eulerAngles = new Vector3 (0f, transform.eulerAngles.y, 0f);
		} else {
			// Chasing starts only after the celebration; the ChasePlayer component is expected to
			// start disabled on the bride.
			if(!GetComponent<ChasePlayer>().enabled) GetComponent<ChasePlayer>().enabled = true;
			if(controller.isGrounded) {
				moveDirection.y -= gravity * Time.deltaTime;
				controller.Move(moveDirection);
			}
		}
	}

	/// <summary>
	/// True once the five-second celebration has run out.
	/// </summary>
	public bool readyToMarry {
		get {
			return celebrateCountDown <= 0f;
		}
	}
}
