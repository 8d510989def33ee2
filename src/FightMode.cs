/*
 * Runs a one-on-one boxing minigame between the player and an AI opponent. Each fighter is drawn
 * by enabling one of its four meshes: normal, block, punch or wind-up. StartFight resets health
 * and positions. Each Update then does several things in turn: it pulls both fighters home,
 * applies knockback, reads the mouse, lets the AI choose, and advances wind-ups that land after
 * half a second. The first side to fall below zero health hands control back to GameController.
 */
using UnityEngine;

public class FightMode : MonoBehaviour {

	/// <summary>
	/// A punch lands only after its wind-up timer passes this many seconds, so until then it can be
	/// blocked or cut short.
	/// </summary>
	float punchTime = 0.5f;
	/// <summary>
	/// Persists across frames, so boyfriendAI keeps acting on it until a low random roll, a punch
	/// in progress or a landed punch resets it.
	/// </summary>
	string boyfriendAIDecision = "none";
	Vector3 playerVector = Vector3.zero;
	Vector3 boyfriendVector = Vector3.zero;

	float playerhealth = 100f;
	float boyfriendhealth = 100f;

	GameObject player;
	GameObject boyfriend;
	MeshRenderer playerNorm;
	MeshRenderer playerBlock;
	MeshRenderer playerPunch;
	MeshRenderer playerReadyPunch;
	MeshRenderer boyfriendNorm;
	MeshRenderer boyfriendBlock;
	MeshRenderer boyfriendPunch;
	MeshRenderer boyfriendReadyPunch;
	GameController controller;

	bool playerPunching = false;
	float playerPunchTimer = 0f;
	/// <summary>
	/// Seconds the player's punch pose stays visible after a punch resolves; Update counts it down.
	/// </summary>
	float playerPunchedTime = 0f;
	bool playerBlocking = false;
	bool boyfriendPunching = false;
	float boyfriendPunchTimer = 0f;
	float boyfriendPunchedTime = 0f;
	bool boyfriendBlocking = false;

	void Awake () {
		player = transform.FindChild("Player").gameObject;
		boyfriend = transform.FindChild("Boyfriend").gameObject;
		controller = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
		playerNorm = player.transform.FindChild("Player").GetComponent<MeshRenderer>();
		playerBlock = player.transform.FindChild("PlayerBlock").GetComponent<MeshRenderer>();
		playerPunch = player.transform.FindChild("PlayerPunch").GetComponent<MeshRenderer>();
		playerReadyPunch = player.transform.FindChild("PlayerReadyPunch").GetComponent<MeshRenderer>();
		boyfriendNorm = boyfriend.transform.FindChild("Boyfriend").GetComponent<MeshRenderer>();
		boyfriendBlock = boyfriend.transform.FindChild("BoyfriendBlock").GetComponent<MeshRenderer>();
		boyfriendPunch = boyfriend.transform.FindChild("BoyfriendPunch").GetComponent<MeshRenderer>();
		boyfriendReadyPunch = boyfriend.transform.FindChild("BoyfriendReadyPunch").GetComponent<MeshRenderer>();
		playerhealth = 100f;
		boyfriendhealth = 100f;
	}
	
	public void StartFight () {
		playerhealth = 100f;
		boyfriendhealth = 100f;
		player.transform.localPosition = new Vector3(3f, 1f, -3f);
		boyfriend.transform.localPosition = new Vector3(-3f, 1f, 3f);
		playerNorm.enabled = true;
		playerBlock.enabled = false;
		playerPunch.enabled = false;
		playerReadyPunch.enabled = false;
		boyfriendNorm.enabled = true;
		boyfriendBlock.enabled = false;
		boyfriendPunch.enabled = false;
		boyfriendReadyPunch.enabled = false;
	}
	
	void Update () {
		//Player and boyfriend both tend toward original positions
		player.transform.localPosition = Vector3.Lerp(player.transform.localPosition, new Vector3(0.5f, 1f, -0.5f), 0.05f);
		boyfriend.transform.localPosition = Vector3.Lerp(boyfriend.transform.localPosition, new Vector3(-0.5f, 1f, 0.5f), 0.05f);

		//The force vectors of when the player gets hit
		player.transform.localPosition += playerVector;
		boyfriend.transform.localPosition += boyfriendVector;
		// A hit vector of 1.2 times (1,0,1) has a length of about 1.7. That is above 0.1, so it is
		// cleared after one frame and knockback becomes a single jump. Only vectors of 0.1 or less
		// decay by 5% a frame.
		if(playerVector.magnitude > 0.1f) playerVector = Vector3.zero;
		else playerVector *= 0.95f;
		if(boyfriendVector.magnitude > 0.1f) boyfriendVector = Vector3.zero;
		else boyfriendVector *= 0.95f;

		// Blocking is worked out again every frame. It holds only while the right button is down
		// and no punch is winding up.
		playerBlocking = false;

		if(Input.GetMouseButtonDown(0) && !playerPunching) {
			playerPunching = true;
			playerPunchTimer = 0f;
		}
		if(Input.GetMouseButton(1) && !playerPunching) playerBlocking = true;

		// The AI runs after the player's input, so it can react to a punch started in this same
		// frame.
		boyfriendAI();
		
		if(playerPunching) {
			playerPunchTimer += Time.deltaTime;
			playerNorm.enabled = false;
			playerBlock.enabled = false;
			playerPunch.enabled = false;
			playerReadyPunch.enabled = false;
			if(playerPunchTimer > punchTime) {
				playerPunching = false;
				PlayerPunch();
				playerPunch.enabled = true;
			} else {
				playerReadyPunch.enabled = true;
			}
		} else if(playerBlocking) {
			playerNorm.enabled = false;
			playerBlock.enabled = true;
			playerPunch.enabled = false;
			playerReadyPunch.enabled = false;
		} else {
			playerNorm.enabled = false;
			playerBlock.enabled = false;
			playerPunch.enabled = false;
			playerReadyPunch.enabled = false;
			if(playerPunchedTime > 0f) playerPunch.enabled = true;
			else playerNorm.enabled = true;
		}
		
		
		if(boyfriendPunching) {
			boyfriendPunchTimer += Time.deltaTime;
			boyfriendAIDecision = "none";
			boyfriendNorm.enabled = false;
			boyfriendBlock.enabled = false;
			boyfriendPunch.enabled = false;
			boyfriendReadyPunch.enabled = false;
			if(boyfriendPunchTimer > punchTime) {
				boyfriendPunching = false;
				BoyfriendPunch();
				boyfriendPunch.enabled = true;
			} else {
				boyfriendReadyPunch.enabled = true;
			}
		} else if(boyfriendBlocking) {
			boyfriendNorm.enabled = false;
			boyfriendBlock.enabled = true;
			boyfriendPunch.enabled = false;
			boyfriendReadyPunch.enabled = false;
		} else {
			boyfriendNorm.enabled = false;
			boyfriendBlock.enabled = false;
			boyfriendPunch.enabled = false;
			boyfriendReadyPunch.enabled = false;
			if(boyfriendPunchedTime > 0f) boyfriendPunch.enabled = true;
			else boyfriendNorm.enabled = true;
		}

		if(playerPunchedTime > 0f) playerPunchedTime -= Time.deltaTime;
		if(boyfriendPunchedTime > 0f) boyfriendPunchedTime -= Time.deltaTime;
		// At one point per second, a fighter at 50 health needs 50 seconds to recover fully.
		if(boyfriendhealth < 100) boyfriendhealth += Time.deltaTime; //Boyfriend heals up over time
		if(playerhealth < 100) playerhealth += Time.deltaTime; //Player heals up over time


		// Health must go below zero, not just reach it, to end the fight.
		if(boyfriendhealth < 0f) controller.EndFight();
		if(playerhealth < 0) controller.PlayerKnockedOut();
	}


	/******
	 * Boyfriend Beats Player Fight AI
	 */
	void boyfriendAI () {
		// One roll each frame. Below 0.01 clears the decision. Below 0.031 blocks while the player
		// winds up. Below 0.012 punches unless already blocking. Later checks override earlier
		// ones, so a roll of 0.011 during a player wind-up picks punch when not yet blocking.
		float rand = Random.Range(0f, 1f);

		if(rand < 0.0100f) boyfriendAIDecision = "none";
		if(playerPunching && rand < 0.0310f && !boyfriendPunching) boyfriendAIDecision = "block";
		if(rand < 0.0120f && !boyfriendBlocking) boyfriendAIDecision = "punch";

		switch(boyfriendAIDecision) {
			case "punch":
			boyfriendPunching = true;
			boyfriendPunchTimer = 0f;
			boyfriendBlocking = false;
			break;
			case "block":
			boyfriendBlocking = true;
			boyfriendPunching = false;
			break;
			// Any other decision, including none, drops the block but leaves a punch wind-up
			// running.
			default:
			boyfriendBlocking = false;
			break;
		}
	}

	void PlayerPunch () {
		boyfriendAIDecision = "none";
		boyfriendPunching = false;
		playerPunchedTime = 0.5f;
		// A blocked punch still cancels the opponent's wind-up, but it does no damage and no
		// knockback.
		if(boyfriendBlocking) return;
		boyfriendVector = new Vector3(-1f, 0f, 1f) * 1.2f;
		// Random.Range with int arguments leaves out the maximum, so each hit costs 5 to 11
		// health.
		boyfriendhealth += -Random.Range(5,12);
	}


	/*****
	 * Boyfriend Punches Player
	 */
	void BoyfriendPunch () {
		playerPunching = false;
		boyfriendPunchedTime = 0.5f;
		// Unlike PlayerPunch, a blocked punch here leaves the AI decision in place.
		if(playerBlocking) return;
		boyfriendAIDecision = "none";
		playerVector = new Vector3(1f, 0f, -1f) * 1.2f;
		playerhealth += -Random.Range(5,12);
	}

	void OnGUI () {
		GUI.Label(new Rect(5, 5, 120, 20), "Player health:" + Mathf.FloorToInt(playerhealth).ToString());
		GUI.Label(new Rect(Screen.width - 125, 5, 120, 20), "Boyfriend health:" + Mathf.FloorToInt(boyfriendhealth).ToString());
	}
}
