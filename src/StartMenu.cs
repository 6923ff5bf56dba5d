/*
 * Drives the start screen. Escape raises a quit dialog drawn in OnGUI. Releasing the start button
 * hides the other menu buttons, swaps the background and starts the loading coroutine, which
 * clears game over through gm and then loads "main" asynchronously.
 */
using UnityEngine;
using System.Collections;

public class StartMenu : MonoBehaviour {

	public GUITexture menuScreen;
	public Texture2D menu;
	public Texture2D start;

	public GUITexture storeTexture;
	public GUITexture quitTexture;
	public GUITexture helpTexture;
	
	public GUITexture startTexture;
	public Texture2D startNormal;
	public Texture2D startDown;

	public GUIText loadingText;
	private bool isLoad;
	private bool isGameQuit;

	public GameManager gm;

	void Awake(){
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		Screen.SetResolution (800, 480, true);

		audio.Play ();
	}

	void Update () {
		
		if (Input.GetKey (KeyCode.Escape)) {
			isGameQuit = true;
		} 
	}
	
	void OnMouseDown(){
		startTexture.texture = startDown;
	}
	
	void OnMouseUp(){
		startTexture.texture = startNormal;
		startTexture.enabled = false;
		storeTexture.enabled = false;
		quitTexture.enabled = false;
		helpTexture.enabled = false;
		
		StartCoroutine ("loading");
		menuScreen.texture = start;
	}
	
	void OnGUI(){
		if (isGameQuit) {
			GUI.BeginGroup (new Rect (Screen.width * 0.5f - 150, Screen.height * 0.5f - 150, 300, 200));
			GUI.Box (new Rect (0, 0, 300, 200), "Game Quit");
			GUI.Label (new Rect (10, 30, 300, 50), "Are you sure Game Quit ? ");
			if (GUI.Button (new Rect (65, 100, 80, 50), "CANCLE")) {
				isGameQuit = false;
			}
			if (GUI.Button (new Rect (155, 100, 80, 50), "OK")) {
				Application.Quit();
			}
			GUI.EndGroup ();
		}
	}
	
	public IEnumerator loading(){
		// isLoad makes repeated start releases run only one load.
		if (!isLoad) {
			isLoad = true;
			// Resets Time.timeScale to 1, which a stop or game over in the previous run left at 0.
			gm.setIsGameOver(false);
			
			AsyncOperation async = Application.LoadLevelAsync("main");
			
			while(!async.isDone){
				loadingText.text = "LOADING : "+Mathf.RoundToInt(async.progress*100)+" %";
				// Yields once per frame; a progress of 0.45 shows "LOADING : 45 %".
				yield return true;
			}
		}
	}
}
