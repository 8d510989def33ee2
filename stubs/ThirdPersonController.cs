// Stand-in for the engine maker's standard-asset ThirdPersonController, written from its callers:
// it walks its object's CharacterController along the world's x and z by the Horizontal and
// Vertical axes, with gravity. It is no part of the game.
using UnityEngine;

public class ThirdPersonController : MonoBehaviour {

	const float gravity = 9.81f;
	float walkSpeed = 6f;

	void Update () {
		Vector3 motion = new Vector3(Input.GetAxis("Horizontal"), 0f, Input.GetAxis("Vertical")) * walkSpeed;
		motion.y -= gravity;
		GetComponent<CharacterController>().Move(motion * Time.deltaTime);
	}
}
