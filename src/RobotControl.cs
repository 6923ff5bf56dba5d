using UnityEngine;

public class RobotControl : MonoBehaviour {

	public int hitCount = 5;

	/// <summary>
	/// A shot destroys the enemy once this reaches 0; until then each shot calls hit.
	/// </summary>
	public int getHitCount(){
		return hitCount;
	}

	public void hit(){
		hitCount -= 1;
	}
}
