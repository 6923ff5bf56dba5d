/*
 * Toggles the gun's zoom from one button. A press lights the button fully. The release calls
 * aimming or nonAimming on FireControl, swaps in the texture for the opposite action and dims the
 * button again. isNormal records which mode is active.
 */
using UnityEngine;

public class GunZoomGUI : MonoBehaviour {

	public FireControl fc;
	public GUITexture zoomNormalTexture;
	public Texture2D zoom;
	public Texture2D normal;
	public bool isNormal = true;
	public Color guiColor;

	void Awake(){
		guiColor = zoomNormalTexture.color;
		guiColor.a = 0.25f;
		zoomNormalTexture.color = guiColor;
	}

	void Update () {

	}
	
	void OnMouseDown () {
		guiColor.a = 1f;
		zoomNormalTexture.color = guiColor;
	}

	void OnMouseUp(){

		if(isNormal){
			fc.aimming ();
			zoomNormalTexture.texture = normal;
			guiColor.a = 0.25f;
			zoomNormalTexture.color = guiColor;
			isNormal = false;
		}else{
			fc.nonAimming ();
			zoomNormalTexture.texture = zoom;
			guiColor.a = 0.25f;
			zoomNormalTexture.color = guiColor;
			isNormal = true;
		}
	}
}
