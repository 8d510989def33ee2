/*
 * Reports that it is ready to commit once three seconds have passed since it started updating.
 */
using UnityEngine;

public class Girlfriend : MonoBehaviour {

	float countdown = 3f;

	void Update () {
		if(countdown > 0f) {
			countdown -= Time.deltaTime;
		}
	}

	public bool readyToCommit {
		get {
			return countdown <= 0f;
		}
	}
}
