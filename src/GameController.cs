/*
 * Coordinates the game's modes. It picks a random goal property and spawns a girlfriend or
 * boyfriend when the player reaches it. It also reacts to NPCs catching the player: a caught
 * girlfriend becomes a bride, a caught bride ends the game, and a caught boyfriend starts the
 * fight minigame, which later calls back EndFight or PlayerKnockedOut. The chasers read
 * gamePlaying and gameOver to freeze or stop.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameController : MonoBehaviour {

	public List<Property> properties = new List<Property>();

	[SerializeField]
	GameObject cameraGame;
	[SerializeField]
	GameObject cameraFight;
	[SerializeField]
	GameObject playerPrefab;
	GameObject player;
	[SerializeField]
	GameObject playerSpawn;

	[SerializeField]
	GameObject girlfriend;
	[SerializeField]
	GameObject bride;
	[SerializeField]
	GameObject boyfriend;

	[SerializeField]
	Texture2D logo;

	[SerializeField]
	GameObject gameoverPrefab;
	FightMode fightMode;
	Boyfriend fightingBoyfriend;

	int lastProperty;
	
	public bool gamePlaying = true;
	public bool gameOver = false;

	bool intro = false;
	float alpha = 0;
	
	void Awake () {
		fightMode = GameObject.FindGameObjectWithTag("Fightmode").GetComponent<FightMode>();
		player = GameObject.FindGameObjectWithTag("Player");
	}
	
	void Start () {
		SwitchCameras(true);
		fightMode.enabled = false;
		NewGoal();
	}
	
	void Update () {
	}

	void NewGoal () {
		// Rerolls until the index differs from the previous goal, so the list needs at least two
		// properties. Because lastProperty starts at 0, index 0 is never the first goal.
		int newGoalIndex = lastProperty;
		while(newGoalIndex == lastProperty) {
			newGoalIndex = Random.Range(0, properties.Count);
		}
		properties[newGoalIndex].MakeGoal();
		lastProperty = newGoalIndex;
	}
	
	public void PropertyReached (GameObject property) {
		Property p = property.GetComponent<Property>();
		// Reaching a property that is not the goal does nothing.
		if(p.isGoal) {
			player.GetComponent<Player>().ResetPlayer();
			player.transform.position = property.transform.FindChild("PlayerSpawnPoint").position;
			player.transform.rotation = property.transform.FindChild("PlayerSpawnPoint").rotation;
			GameObject npc = Random.Range(0f, 1f) > 0.3f ? girlfriend : boyfriend; //30% chance of a boyfriend instead of a girlfriend
			Instantiate(npc, property.transform.FindChild("NPCSpawnPoint").position, property.transform.FindChild("NPCSpawnPoint").rotation);
			p.RemoveGoal();
			NewGoal();
		}
	}
	
	public void PlayerCaught (GameObject npc) {
		switch(npc.tag) {
			case "Girlfriend":
			// The bride takes over the girlfriend's position and facing.
			Instantiate(bride, npc.transform.position, npc.transform.rotation);
			Destroy(npc);
			break;
			case "Bride":
			// The flag turns any later bride contact into a no-op, so only one game-over screen
			// appears.
			if(!gameOver) {
				gameOver = true;
				npc.GetComponent<Bride>().ManCaught();
				player.GetComponent<Player>().SetBride(npc);
				Instantiate(gameoverPrefab);
			}
			break;
			case "Boyfriend":
			StartFight();
			// Kept so that EndFight can knock out this boyfriend when the fight is won.
			fightingBoyfriend = npc.GetComponent<Boyfriend>();
			break;
		}
	}
	
	void StartFight () {
		SwitchCameras(false);
		fightMode.enabled = true;
		fightMode.StartFight();
		gamePlaying = false;
	}

	public void EndFight () {
		SwitchCameras(true);
		fightMode.enabled = false;
		gamePlaying = true;
		fightingBoyfriend.Knockout();
	}
	
	public void PlayerKnockedOut () {
		fightMode.enabled = false;
		// Unlike EndFight, this leaves the fight camera active behind the game-over screen and
		// keeps the chasers frozen.
		gamePlaying = false;
		Instantiate(gameoverPrefab);
	}
	
	void SwitchCameras (bool game) {
		if(game) {
			cameraFight.GetComponent<Camera>().enabled = false;
			cameraFight.GetComponent<AudioListener>().enabled = false;
			cameraGame.GetComponent<Camera>().enabled = true;
			cameraGame.GetComponent<AudioListener>().enabled = true;
		} else {
			cameraFight.GetComponent<Camera>().enabled = true;
			cameraFight.GetComponent<AudioListener>().enabled = true;
			cameraGame.GetComponent<Camera>().enabled = false;
			cameraGame.GetComponent<AudioListener>().enabled = false;
		}
	}

	void OnGUI () {
		if(alpha > 0f) {
			GUI.color = new Color(1f, 1f, 1f, alpha);
			GUI.DrawTexture(new Rect(25, 25, 459, 114), logo);
		}
	}
}
