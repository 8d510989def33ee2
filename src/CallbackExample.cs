using UnityEngine;

// Attach this script as a parent to the game object to be animated
public class CallbackExample : MonoBehaviour 
{
	/// <summary>
	/// The volume arrives as text. Text that is not a number makes float.Parse throw before any
	/// sound plays.
	/// </summary>
	void PlaySound(string volume) {
		Debug.Log("called back");
		GetComponent<AudioSource>().volume = float.Parse(volume);
		GetComponent<AudioSource>().Play();
	}

	void ChangeToYellow() {
		renderer.material.color = Color.yellow;
	}
}
