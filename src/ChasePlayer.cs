/*
 * Steers its object toward the player with a CharacterController. A raycast repeated every 0.02
 * seconds decides whether the player is visible and records where the player was last seen. Update
 * turns toward that target by at most 2.5 degrees a frame and walks forward once a hold countdown
 * ends. Everything freezes while the game is not playing.
 */
using UnityEngine;

public class ChasePlayer : MonoBehaviour {

	const float gravity = 9.81f;

	GameObject player;
	GameController gameController;
	CharacterController controller;
	float speed = 9f;
	bool canSee = true;
	Vector3 lastPosition = Vector3.zero;
	float holdCountdown = 3f;

	Vector3 moveDirection = Vector3.zero;
	float maxRotate = 2.5f;

	void Awake () {
		player = GameObject.FindGameObjectWithTag ("Player");
		controller = GetComponent<CharacterController> ();
		gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
	}

	void Start () {
		// The random first delay of up to one second spreads the raycasts of several chasers over
		// different frames.
		InvokeRepeating("CanSeePlayer", Random.Range(0f, 1f), 0.02f);
	}

	void CanSeePlayer () {
		Vector3 vectorToPlayer = player.transform.position - transform.position;
		RaycastHit hit;
		if(Physics.Raycast(transform.position, vectorToPlayer, out hit)) {
			canSee = hit.collider.gameObject.name == "PlayerCollider";
			if(canSee) lastPosition = player.transform.position;
		}
	}
	
	void Update () {
		if(!gameController.gamePlaying) {
			holdCountdown = 5f;
			moveDirection = Vector3.zero;
			return;
		}
		if(gameController.gameOver) Destroy(this);
		
		Quaternion oldRot = transform.rotation;
		if(canSee) transform.LookAt(player.transform);
		else transform.LookAt(lastPosition);
		transform.eulerAngles = new Vector3 (0f, transform.eulerAngles.y, 0f);
		Quaternion newRot = transform.rotation;
		transform.rotation = Quaternion.RotateTowards(oldRot, newRot, maxRotate);
		
		if(holdCountdown > 0f) {
			holdCountdown -= Time.deltaTime;
		} else if(controller.isGrounded) {
			moveDirection = transform.forward * speed * Time.deltaTime;
		}
		moveDirection *= canSee ? 1f : 0.5f; //slow down the chaser if he can't see the player
		moveDirection.y -= gravity * Time.deltaTime;
		controller.Move(moveDirection);
		// Speed grows by 0.0333 per second, so it rises by about 2 units over each minute of play.
		speed += 0.0333f * Time.deltaTime;
	}
}
