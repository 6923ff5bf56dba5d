/*
 * Runs the in-game pause and game-over flow. Awake forces landscape 800x480, loads the stored high
 * score and hides the zoom overlay unless the zoom item is owned. Escape calls gameStop, which
 * freezes time and stops firing, and OnGUI then draws a quit dialog: cancel calls gameResume, OK
 * loads the "start" scene. setIsGameOver freezes time and raises the game-over panel, which reads
 * the score from pc and writes the high and total scores to PlayerPrefs.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	public GUITexture zoomTexture;
	public PlayerControl pc;
	public FireControl fc;
	public bool isGameStop;
	public bool isGameOver;
	public int highScore;

	void Awake(){
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		Screen.SetResolution (800, 480, true);
		highScore = PlayerPrefs.GetInt("HighScore");

		// An absent key reads as an empty string, so the zoom overlay stays visible only when
		// StoreMenu has stored "TRUE".
		if (!PlayerPrefs.GetString ("HasZoom").Equals ("TRUE")) {
			zoomTexture.enabled = false;
		}
	}

	void Start () {
	
	}
	

	void Update () {
	
		if (Input.GetKey (KeyCode.Escape)) {
			gameStop();
		}
	}

	void OnGUI(){
		if (isGameStop) {
			GUI.BeginGroup (new Rect (Screen.width * 0.5f - 150, Screen.height * 0.5f - 150, 300, 200));
			GUI.Box (new Rect (0, 0, 300, 200), "Game Quit");
			GUI.Label (new Rect (10, 30, 300, 50), "Are you sure Game Quit ? ");
			if (GUI.Button (new Rect (65, 100, 80, 50), "CANCLE")) {
				gameResume();
			}
			if (GUI.Button (new Rect (155, 100, 80, 50), "OK")) {
				Application.LoadLevel("start");
			}
			GUI.EndGroup ();
		}
		
		if (isGameOver) {
			GUI.BeginGroup (new Rect (Screen.width * 0.5f - 150, Screen.height * 0.5f - 150, 300, 300));
			GUI.Box (new Rect (0, 0, 300, 300), "GAME OVER");
			GUI.Label (new Rect (10, 30, 300, 50), "Current Score: "+pc.getScore());
			// highScore keeps the value loaded in Awake, so this comparison runs against that
			// value for as long as the panel shows.
			if(pc.getScore() > highScore){
				GUI.Label (new Rect (10, 80, 300, 50), "High Score: "+pc.getScore()+"(NEW RECORD");
				PlayerPrefs.SetInt("HighScore", pc.getScore());
			}else{
				GUI.Label (new Rect (10, 80, 300, 50), "High Score: "+PlayerPrefs.GetInt("HighScore"));
			}

			GUI.Label (new Rect (10, 130, 300, 50), "Total Score: "+(PlayerPrefs.GetInt("TotalScore")+pc.getScore()));

			
			if (GUI.Button (new Rect (120, 230, 60, 50), "CLOSE")) {
				PlayerPrefs.SetInt("TotalScore", PlayerPrefs.GetInt("TotalScore")+pc.getScore());
				Application.LoadLevel("start");
			}
			GUI.EndGroup ();
		}
	}

	public void gameStop(){
		isGameStop = true;
		Time.timeScale = 0;
		fc.setIsFire (false);
	}
	
	public void gameResume(){
		isGameStop = false;
		// Cancelling the quit dialog over the game-over panel keeps time at 0 and firing off.
		Time.timeScale = isGameOver ? 0 : 1;
		fc.setIsFire (!isGameOver);
	}

	public void setIsGameOver(bool gameOver){
		isGameOver = gameOver;
		
		if (isGameOver) {
			Time.timeScale = 0;
			fc.setIsFire (false);
		} else {
			// Only time is restored here; firing is not turned back on.
			Time.timeScale = 1;
		}
	}
}
