/*
 * Each click release moves the player transform three units up along its own local y axis.
 */
using UnityEngine;

public class JumpGUI : MonoBehaviour {

	public Transform player;

	void Awake(){

	}

	void Update () {
	
	}
	
	void OnMouseUp () {
		player.Translate (0, 3.0f,0);	
	}
}
