/*
 * Stops time when it starts, then draws one page per OnGUI call, chosen by the mode string. The
 * any-key check and the buttons move the mode forward. Quit restores normal time and removes the
 * component, so the overlay stops drawing.
 */
using UnityEngine;

/// <summary>
/// Title and instruction pages shown over a paused game. The pages go in order: title, controls,
/// house, girlfriend, bride, boyfriend. Skip or Start resumes play.
/// </summary>
public class Instructions : MonoBehaviour {

	/// <summary>
	/// Current page. Values must match the switch cases exactly; an unknown value draws only the
	/// dark background and the small title.
	/// </summary>
	string mode = "title";
	Texture2D blackTrans;
	[SerializeField]
	Texture2D title;
	[SerializeField]
	Texture2D instructions;
	[SerializeField]
	Texture2D house;
	[SerializeField]
	Texture2D girlfriend;
	[SerializeField]
	Texture2D bride;
	[SerializeField]
	Texture2D boyfriend;
	[SerializeField]
	GUISkin skin;

	void Start () {
		// A zero time scale makes Time.deltaTime zero and halts physics, so gameplay timers and
		// movement wait until Quit restores it.
		Time.timeScale = 0f;
		blackTrans = new Texture2D(1,1);
		blackTrans.SetPixel(0, 0, new Color(0f,0f,0f,0.8f));
		blackTrans.Apply();
	}
	
	void OnGUI () {
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), blackTrans);
		// The title page draws the logo large in the middle, so the small header is skipped there.
		if(mode != "title") GUI.DrawTexture(new Rect(Screen.width/2 - 230/2, 13, 230, 57), title);
		Rect imageBox = new Rect(0,0,0,0);
		Rect leftButton = new Rect(0,0,150,40);
		Rect rightButton = new Rect(0,0,150,40);
		// Labels span the full screen width and sit just above each image, because their y is set
		// to the image's top minus 50.
		Rect labelBox = new Rect(0,0,Screen.width,50);
		switch(mode) {
			case "title":
			imageBox = new Rect(Screen.width/2 - 459/2, Screen.height/2 - 114/2, 459, 114);
			GUI.DrawTexture(imageBox, title);
			GUI.Label(new Rect(Screen.width/2 - 400/2, imageBox.yMax + 50, 400, 20), "PRESS ANYTHING TO START", skin.label);
			// Input.anyKey also counts mouse buttons, so a click leaves the title page as well.
			if(Input.anyKey) mode = "controls";
			break;
			
			case "controls":
			imageBox = new Rect(Screen.width/2 - 300/2, Screen.height/2 - 120,300,300);
			GUI.DrawTexture(imageBox, instructions);
			// The right button lines up with the image's right edge. With a 300-wide image on a
			// 1024-wide screen, xMax is 662, so x becomes 512.
			rightButton.x = imageBox.xMax - rightButton.width;
			rightButton.y = imageBox.yMax + 20;
			if(GUI.Button(rightButton, "NEXT", skin.button)) mode = "house";
			leftButton.x = imageBox.xMin;
			leftButton.y = imageBox.yMax + 20;
			if(GUI.Button(leftButton, "SKIP", skin.button)) Quit();
			labelBox.y = imageBox.yMin - labelBox.height;
			GUI.Label(labelBox, "WASD and ARROWS control the player.\nMouse moves the camera.", skin.label);
			break;
			
			case "house":
			imageBox = new Rect(Screen.width/2 - 267/2, Screen.height/2 - 270/2,267,300);
			GUI.DrawTexture(imageBox, house);
			rightButton.x = imageBox.xMax - rightButton.width;
			rightButton.y = imageBox.yMax + 20;
			// The width shrinks after x was set from the 150 width, so this button's right edge
			// sits 25 pixels inside the image.
			rightButton.width = 125;
			if(GUI.Button(rightButton, "NEXT", skin.button)) mode = "girlfriend";
			leftButton.x = imageBox.xMin;
			leftButton.y = imageBox.yMax + 20;
			leftButton.width = 125;
			if(GUI.Button(leftButton, "SKIP", skin.button)) Quit();
			labelBox.y = imageBox.yMin - labelBox.height;
			GUI.Label(labelBox, "The arror marks your\nnext plumbing job.", skin.label);
			break;
			
			case "girlfriend":
			imageBox = new Rect(Screen.width/2 - 280/2, Screen.height/2 - 320/2,281,400);
			GUI.DrawTexture(imageBox, girlfriend);
			rightButton.x = imageBox.xMax - rightButton.width;
			rightButton.y = imageBox.yMax + 20;
			if(GUI.Button(rightButton, "NEXT", skin.button)) mode = "bride";
			leftButton.x = imageBox.xMin;
			leftButton.y = imageBox.yMax + 20;
			if(GUI.Button(leftButton, "SKIP", skin.button)) Quit();
			labelBox.y = imageBox.yMin - labelBox.height;
			GUI.Label(labelBox, "You might pickup an unwanted admirer\nif she catches you, you're engaged", skin.label);
			break;
			
			case "bride":
			imageBox = new Rect(Screen.width/2 - 320/2, Screen.height/2 - 320/2,320,400);
			GUI.DrawTexture(imageBox, bride);
			rightButton.x = imageBox.xMax - rightButton.width;
			rightButton.y = imageBox.yMax + 20;
			if(GUI.Button(rightButton, "NEXT", skin.button)) mode = "boyfriend";
			leftButton.x = imageBox.xMin;
			leftButton.y = imageBox.yMax + 20;
			if(GUI.Button(leftButton, "SKIP", skin.button)) Quit();
			labelBox.y = imageBox.yMin - labelBox.height;
			GUI.Label(labelBox, "Once engaged, she'll try to drag you\nto the nearest church - GAME OVER", skin.label);
			break;
			
			case "boyfriend":
			imageBox = new Rect(Screen.width/2 - 333/2, Screen.height/2 - 320/2,333,400);
			GUI.DrawTexture(imageBox, boyfriend);
			// The last page has a single centered button as wide as its image.
			rightButton.width = 333;
			rightButton.x = Screen.width/2 - rightButton.width/2;
			rightButton.y = imageBox.yMax + 20;
			// Starting the game takes the same path as skipping.
			if(GUI.Button(rightButton, "START GAME", skin.button)) Quit();
			labelBox.y = imageBox.yMin - labelBox.height;
			GUI.Label(labelBox, "You might agitate a boyfriend though\ntry to not get into a fight", skin.label);
			break;
		}
	}
	
	void Quit () {
		// Time must be restored before Destroy, because once the component is gone nothing here
		// can resume it.
		Time.timeScale = 1f;
		Destroy(this);
	}
}
