/*
 * A launched projectile that speeds up along its facing until its first collision, then drops
 * under gravity, and destroys itself after thirty seconds.
 */
using UnityEngine;

public class Bouquet : MonoBehaviour {

	bool collided = false;
	float speed = 5f;
	float lifespan = 30f;
	
	void Start () {
		rigidbody.velocity = transform.forward * speed;
	}
	
	void Update () {
		if(!collided) rigidbody.AddForce(transform.forward * speed);
		lifespan -= Time.deltaTime;
		if(lifespan<0) Destroy(gameObject);
	}
	
	void OnCollisionEnter () {
		rigidbody.useGravity = true;
		collided = true;
	}
}
