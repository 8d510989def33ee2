/*
 * Registers each property with the GameController and shows a spinning goal sign while it is the
 * goal. Every frame it compares the direction from the player to the camera with the direction
 * from the player to this property. When the two are within 45 degrees, the house is on the
 * camera's side of the player, so the normal house mesh is swapped for the "HouseInverse"
 * renderer.
 */
using UnityEngine;

public class Property : MonoBehaviour 
{
	private GameController controller;
	private GameObject goalSign;
	private MeshRenderer houseRenderer;
	private MeshRenderer houseInverseRenderer;
	private GameObject player;
	private GameObject camera;

	void Awake() {
		controller = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
		goalSign = transform.FindChild("Goal").gameObject;
		houseRenderer = transform.FindChild("House").gameObject.GetComponent<MeshRenderer>();
		houseInverseRenderer = transform.FindChild("HouseInverse").gameObject.GetComponent<MeshRenderer>();
		// The sign starts hidden, so a property is not a goal until MakeGoal is called.
		goalSign.SetActiveRecursively(false);
		controller.properties.Add(this);
		player = GameObject.FindGameObjectWithTag("Player");
		camera = Camera.mainCamera.gameObject;
	}

	void Start() {
		houseInverseRenderer.enabled = false;
	}

	void Update() {
		if(isGoal) {
			// At 45 degrees per second, the sign makes a full turn every 8 seconds.
			goalSign.transform.Rotate(Vector3.up*45.0f*Time.deltaTime);
		}

		Vector3 cameraPlayerVector = camera.transform.position - player.transform.position;
		Vector3 propertyPlayerVector = transform.position - player.transform.position;
		Quaternion cameraRotation = Quaternion.LookRotation(cameraPlayerVector);
		Quaternion propertyRotation = Quaternion.LookRotation(propertyPlayerVector);
		// With the camera and the house both straight behind the player the angle is near 0 and
		// the swap happens; with the house straight ahead it is near 180.
		float rotDifference = Quaternion.Angle(cameraRotation, propertyRotation);

		// Determine whether this house is behind the player or not
		// If it's behind the player, switch to a transparent shader so the player's visible from the camera.
		if(rotDifference < 45.0f) {
			houseRenderer.enabled = false;
			houseInverseRenderer.enabled = true;
		}
		else {
			houseRenderer.enabled = true;
			houseInverseRenderer.enabled = false;
		}
	}

	public void MakeGoal() {
		goalSign.SetActiveRecursively(true);
		goalSign.active = true;
	}

	public void RemoveGoal() {
		goalSign.SetActiveRecursively(false);
		goalSign.active = false;
	}

	public bool isGoal {
		get {return goalSign.active;}
	}
}
