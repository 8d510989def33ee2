/*
 * Moves the player in response to trigger contacts and the end of the game. OnTriggerEnter reports
 * to the shared GameController either a catch, but only when the touched character's component
 * says it is ready, or an entrance reached. Once the controller's gameOver flag is true, Update
 * turns off third-person control and walks the character toward the object given to SetBride.
 */
using UnityEngine;

public class Player : MonoBehaviour 
{
	private GameController controller;
	private GameObject brideToBe;
	private CharacterController charcontroller;

	public void SetBride(GameObject newBride) {
		brideToBe = newBride;
	}

	public void ResetPlayer() {
		charcontroller.Move(Vector3.zero);
	}

	void Awake() {
		controller = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
		charcontroller = GetComponent<CharacterController>();
	}

	void OnTriggerEnter(Collider other) {
		switch(other.gameObject.tag) {
		case "Girlfriend":
			// The tagged collider is on a child object, so the ready flag and the object passed to
			// the controller both come from its parent.
			if(other.transform.parent.gameObject.GetComponent<Girlfriend>().readyToCommit == true) {
				controller.PlayerCaught(other.transform.parent.gameObject);
			}
			break;

		case "Boyfriend":
			if(other.transform.parent.gameObject.GetComponent<Boyfriend>().readyToFight == true) {
				controller.PlayerCaught(other.transform.parent.gameObject);
			}
			break;

		case "Bride":
			if(other.transform.parent.gameObject.GetComponent<Bride>().readyToMarry == true) {
				controller.PlayerCaught(other.transform.parent.gameObject);
			}
			break;

		case "Entrance":
			controller.PropertyReached(other.gameObject.transform.parent.gameObject);
			break;
		}
	}

	void Update() {
		if(controller.gameOver == true) {
			if(GetComponent<ThirdPersonController>().enabled == true) {
				GetComponent<ThirdPersonController>().enabled = false;
			}
			// SetBride must have been called before gameOver becomes true, or brideToBe is null
			// here.
			transform.LookAt(brideToBe.transform);
			transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);

			Vector3 newPosition = Vector3.zero;
			// The bride's position is taken at the player's height, so only horizontal distance
			// counts toward the 2-unit stop.
			Vector3 brideLevelPos = new Vector3(brideToBe.transform.position.x, transform.position.y, brideToBe.transform.position.z);

			if(Vector3.Distance(brideLevelPos, transform.position) > 2.0f) {
				float directionX = brideToBe.transform.position.x - transform.position.x;
				float directionZ = brideToBe.transform.position.z - transform.position.z;

				newPosition = new Vector3(directionX,0,directionZ).normalized * 1.0f * Time.deltaTime;
				// The step is 1 unit per second toward the bride, plus 1 unit per second downward,
				// passed to the CharacterController.
				newPosition.y -= 1.0f * Time.deltaTime;

				charcontroller.Move(newPosition);
			}
		}
	}
}
