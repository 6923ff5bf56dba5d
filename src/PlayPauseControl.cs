/*
 * Pauses and resumes the game from one button. A press lights it fully. The release flips isPlay,
 * sets Time.timeScale to 0 or 1, turns FireControl's touch shooting off or on, and shows the
 * texture for the next action, dimmed again.
 */
using UnityEngine;

public class PlayPauseControl : MonoBehaviour {

	public FireControl fireControl;
	public GUITexture playPauseTextrue;
	public Color pptColor;
	public Texture2D playTexture;
	public Texture2D pauseTexture;
	public bool isPlay = true;

	void Start () {
		pptColor = playPauseTextrue.color;
		pptColor.a = 0.25f;
		playPauseTextrue.color = pptColor;
	}

	void Update () {

	}
	
	void OnMouseDown () {
		pptColor.a = 1f;
		playPauseTextrue.color = pptColor;
	}
	
	void OnMouseUp(){
		
		if(isPlay){
			fireControl.setIsFire(false);
			playPauseTextrue.texture = playTexture;
			pptColor.a = 0.25f;
			playPauseTextrue.color = pptColor;
			isPlay = false;
			Time.timeScale = 0;
		}else{
			fireControl.setIsFire(true);
			playPauseTextrue.texture = pauseTexture;
			pptColor.a = 0.25f;
			playPauseTextrue.color = pptColor;
			isPlay = true;
			Time.timeScale = 1;
		}
	}
}
