/*
 * Each click release on this object shoots through onFire, bypassing isFire and the touch
 * cooldown.
 */
using UnityEngine;

public class FireGUI : MonoBehaviour {

	public FireControl fc;
	


	void OnMouseUp(){
		fc.onFire();
	}

}
