using UnityEngine;

public class CoinControl : MonoBehaviour {

	// Use this for initialization
	void  Start(){}
	
	// Update is called once per frame
	void  Update()
	{
		// Play is called every frame; it keeps the one clip running rather than restarting it.
		animation.Play("coinRotation");
	}
}
