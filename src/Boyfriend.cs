/*
 * Turns its object from a chaser into a free physics body when knocked out, and reports it is
 * ready to fight once a three-second countdown runs out.
 */
using UnityEngine;

public class Boyfriend : MonoBehaviour {

	float countdown = 3f;

	public void Knockout () {
		Destroy(transform.FindChild("NPC Collider").gameObject);
		Destroy(GetComponent<ChasePlayer>());
		Destroy(GetComponent<CharacterController>());
		gameObject.AddComponent<CapsuleCollider>();
		gameObject.AddComponent<Rigidbody>();
		rigidbody.AddForce(Vector3.forward * 125f);
	}

	void Update () {
		if(countdown > 0f) {
			countdown -= Time.deltaTime;
		}
	}

	public bool readyToFight {
		get {
			return countdown <= 0f;
		}
	}
}
