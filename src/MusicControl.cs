/*
 * Holds a music clip assigned in the editor; its Start and Update are empty.
 */
using UnityEngine;

public class MusicControl : MonoBehaviour {

	[SerializeField]
	AudioClip music;
	
	void Start () {
	
	}
	
	void Update () {
	
	}
}
