using UnityEngine;

public class PlayerControl : MonoBehaviour {

	public int hp = 100;
	public int ammoCount = 100;
	public int score = 0;

	public int getAmmoCount(){
		return ammoCount;
	}

	public void ammoDecrease(){
		// The store's unlimited ammo keeps the count where it is.
		if(!PlayerPrefs.GetString("HasAmmo").Equals("TRUE")){
			ammoCount -= 1;
		}
	}

	/// <summary>
	/// Each kill adds its points to the score.
	/// </summary>
	public void setScore(int addScore){
		score += addScore;
	}

	public int getScore(){
		return score;
	}

	public void playerHited(){
		if(hp > 0){
			hp -= 1;
			// Only the hit that empties hp ends the game, so game over comes once.
			if(hp == 0){
				GameManager gm = GameObject.Find ("GameManager").GetComponent<GameManager> ();
				gm.setIsGameOver (true);
			}
		}
	}
}
