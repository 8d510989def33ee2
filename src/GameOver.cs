/*
 * Darkens the whole screen and shows the title, a game-over message and a restart button that
 * reloads the first scene.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {

	Texture2D blackTrans;
	[SerializeField]
	Texture2D title;
	[SerializeField]
	GUISkin skin;

	void Start () {
		// A 1x1 pixel at 80% opacity, stretched over the screen, gives a uniform dark tint.
		blackTrans = new Texture2D(1,1);
		blackTrans.SetPixel(0, 0, new Color(0f,0f,0f,0.8f));
		blackTrans.Apply();
	}
	
	void OnGUI () {
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), blackTrans);
		GUI.DrawTexture(new Rect(Screen.width/2 - 230/2, 20, 230, 57), title);
		Rect labelBox = new Rect(0, Screen.height/2 - 25, Screen.width, 50);
		GUI.Label(labelBox, "GAME OVER\nYou got hitched", skin.label);
		Rect buttonBox = new Rect(0, Screen.height/2 + 25, Screen.width, 50);
		if(GUI.Button(buttonBox, "RESTART", skin.button)) {
			Application.LoadLevel(0);
		}
	}
}
