/*
 * Shows the pressed texture while held, restores it on release, then quits the application.
 */
using UnityEngine;

public class QuitMenu : MonoBehaviour {

	public GUITexture quitTexture;
	public Texture2D quitNormal;
	public Texture2D quitDown;

	void Start () {
	
	}

	void Update () {
	
	}

	void OnMouseDown(){
		quitTexture.texture = quitDown;
	}

	void OnMouseUp(){
		quitTexture.texture = quitNormal;

		Application.Quit ();
	}
}
