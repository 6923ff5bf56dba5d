/*
 * Shows a draggable store window over the start menu. Each of three items (zoom, radar, unlimited
 * ammo) is exchanged for 1,000,000 saved score or bought through an in-app billing call on the
 * current Android activity. Ownership is kept as "TRUE" in the PlayerPrefs keys "HasZoom",
 * "HasRadar" and "HasAmmo"; GameManager reads "HasZoom". The store buttons only set flags and
 * strings, and OnGUI turns each raised flag into a modal dialog whose buttons clear it. The public
 * iab result methods set ownership and the success or error flag.
 */
using UnityEngine;

public class StoreMenu : MonoBehaviour {

	//In-App Billing하에서 발급된 key of app public insert here!!!!!!!!!!
	private static string PUBLIC_KEY = "YOUR_BASE64_ENCODED_PUBLIC_KEY";
	
	public GUITexture startTexture;
	public GUITexture quitTexture;
	public GUITexture storeTexture;
	public GUITexture helpTexture;
	
	public Texture2D storeNormal;
	public Texture2D storeDown;

	public Texture2D bg;
	public Texture2D equip_zoom;
	public Texture2D equip_radar;
	public Texture2D equip_ammo;
	
	public Texture2D buy_ammo;
	public Texture2D buy_zoom;
	public Texture2D buy_radar;


	/// <summary>
	/// Set by releasing the store button and cleared by CLOSE; while true, OnGUI hides the other
	/// menu buttons every pass.
	/// </summary>
	public bool showStore;
	/// <summary>
	/// Copy of "TotalScore" taken in Start; each exchange lowers it along with the preference, so
	/// the displayed value stays in step.
	/// </summary>
	public int totalScore;
	public Rect windowRect;

	/// <summary>
	/// Names the exchange the confirm dialog applies ("EXCHANGE_ZOOM", "EXCHANGE_RADAR" or
	/// "EXCHANGE_AMMO"); it is set before ableChange is raised.
	/// </summary>
	public string command;
	public string equipedScoreItem;
	public bool ableChange;
	public bool disableChange;
	public bool hasScoreItem;
	
	public Rect hasScoreItemWindowRect;
	public Rect ableChangeWindowRect;
	public Rect disableChangeWindowRect;
	
	/// <summary>
	/// Display names for the already-owned and purchase-success dialogs, filled before the flag or
	/// purchase request.
	/// </summary>
	public string iabOwnedInfo;
	public string iabBuyItem;
	public string iabBuyErrorReason;
	public bool hasItem;
	public bool isIABError;
	public bool isIABSuccess;
	
	public Rect hasItemWindowRect;
	public Rect isIABErrorWindowRect;
	public Rect isIABSuccessWindowRect;


	/// <summary>
	/// The current activity obtained in Awake; iabBuyRequest calls into it.
	/// </summary>
	private AndroidJavaObject androidJavaObject;


	void Awake(){
		//In-App Billing 라이브러리 사용을 위한 안드로이드 현재 액티비티 객체 생성
		AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		androidJavaObject = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
	}

	void Start(){
		// The rects are centred on the 800x480 screen: (800-600)/2=100 and (480-400)/2=40 for the
		// store, and (800-400)/2=200 and (480-300)/2=90 for the dialogs.
		windowRect = new Rect(100, 40, 600, 400);
		ableChangeWindowRect = new Rect(200, 90, 400, 300);
		disableChangeWindowRect = new Rect(200, 90, 400, 300);
		hasScoreItemWindowRect = new Rect(200, 90, 400, 300);
		hasItemWindowRect = new Rect(200, 90, 400, 300);
		isIABErrorWindowRect = new Rect(200, 90, 400, 300);
		isIABSuccessWindowRect = new Rect(200, 90, 400, 300);
		
		totalScore = PlayerPrefs.GetInt ("TotalScore");
	}
	
	void Update () {
		
	}
	
	void OnMouseDown(){
		storeTexture.texture = storeDown;
	}
	
	void OnMouseUp(){
		storeTexture.texture = storeNormal;
		
		showStore = true;
	}
	
	/// <summary>
	/// Window function that GUI.Window calls on each OnGUI pass; its rects are relative to the
	/// window.
	/// </summary>
	void setWindow(int windowID){
		
		GUI.contentColor = Color.cyan;
		GUI.DrawTexture(new Rect(0, 0, 600, 400), bg);
		
		GUIStyle gs = new GUIStyle ();
		gs.fontSize = 20;
		gs.normal.textColor = Color.cyan;
		GUI.Label(new Rect(270, 10, 60, 30), "STORE", gs);

		GUI.Label(new Rect(10, 40, 580, 40), "If the items are not reflected after purchase, or after reinstalling, please press \n the purchase an item button again");
		
		GUI.Label(new Rect(10, 80, 200, 30), "MY TOTAL SCORE : "+totalScore);
		
		GUI.contentColor = Color.white;
		GUI.Label(new Rect (10, 120, 50, 60), "ZOOM");
		GUI.DrawTexture(new Rect (60, 100, 100, 60), equip_zoom);
		
		GUI.Label(new Rect (10, 180, 50, 60), "RADAR");
		GUI.DrawTexture(new Rect (60, 160, 100, 60), equip_radar);
		
		GUI.Label(new Rect (10, 240, 50, 60), "AMMO");
		GUI.DrawTexture(new Rect (60, 220, 100, 60), equip_ammo);
		
		// Owned items open the info dialog. Otherwise eligibility is read from the saved
		// preference: 1,200,000 opens the confirm dialog, while 999,999 opens the not-enough
		// dialog.
		if (GUI.Button (new Rect (170, 100, 120, 60), "ZOOM exchange \n 1,000,000 SCORE")) {
			if(PlayerPrefs.GetString("HasZoom").Equals("TRUE")){
				equipedScoreItem = "zoom";
				hasScoreItem = true;
			}else{
				command = "EXCHANGE_ZOOM";
				if(PlayerPrefs.GetInt("TotalScore") >= 1000000){
					ableChange = true;
				}else{
					disableChange = true;
				}
			}
		}
		
		if (GUI.Button (new Rect (170, 160, 120, 60), "RADAR exchange \n 1,000,000 SCORE")) {
			if(PlayerPrefs.GetString("HasRadar").Equals("TRUE")){
				equipedScoreItem = "radar";
				hasScoreItem = true;
			}else{
				command = "EXCHANGE_RADAR";
				if(PlayerPrefs.GetInt("TotalScore") >= 1000000){
					ableChange = true;
				}else{
					disableChange = true;
				}
			}
		}
		
		if (GUI.Button (new Rect (170, 220, 120, 60), "AMMO exchange \n 1,000,000 SCORE")) {
			if(PlayerPrefs.GetString("HasAmmo").Equals("TRUE")){
				equipedScoreItem = "unlimited ammo";
				hasScoreItem = true;
			}else{
				command = "EXCHANGE_AMMO";
				if(PlayerPrefs.GetInt("TotalScore") >= 1000000){
					ableChange = true;
				}else{
					disableChange = true;
				}
			}
		}

		// Owned items open the info dialog. Otherwise the display name is recorded and the
		// lowercase id is sent to the activity; the outcome comes back through the iab result
		// methods.
		if (GUI.Button (new Rect (300, 100, 230, 60), buy_zoom)) {
			// inapp purchase!!!!!!!!!!!!!!!!
			if(PlayerPrefs.GetString("HasZoom").Equals("TRUE")){
				//있는 경우
				iabOwnedInfo = "ZOOM";
				hasItem = true;
			}else{
				//구입 요청
				iabBuyItem = "ZOOM";
				iabBuyRequest("zoom");
			}
		}
		
		if (GUI.Button (new Rect (300, 160, 230, 60), buy_radar)) {
			// inapp purchase!!!!!!!!!!!!!!!!
			if(PlayerPrefs.GetString("HasRadar").Equals("TRUE")){
				iabOwnedInfo = "RADAR";
				hasItem = true;
			}else{
				iabBuyItem = "RADAR";
				iabBuyRequest("radar");
			}
		}
		
		if (GUI.Button (new Rect (300, 220, 230, 60), buy_ammo)) {
			// inapp purchase!!!!!!!!!!!!!!!!
			if(PlayerPrefs.GetString("HasAmmo").Equals("TRUE")){
				iabOwnedInfo = "AMMO";
				hasItem = true;
			}else{
				iabBuyItem = "AMMO";
				iabBuyRequest("ammo");
			}
		}

		GUI.Label (new Rect (10, 290, 300, 30), "MY HIGH SCORE : "+PlayerPrefs.GetInt("HighScore"));
		// Rebuilt from the preferences on each pass, so exchanges and purchases show at once.
		string equiped = string.Empty;
		
		if(PlayerPrefs.GetString("HasZoom").Equals("TRUE")){
			equiped += "ZOOM";
		}
		
		if(PlayerPrefs.GetString("HasRadar").Equals("TRUE")){
			equiped += ", RADAR";
		}

		if(PlayerPrefs.GetString("HasAmmo").Equals("TRUE")){
			equiped += ", UNLIMITED AMMO";
		}
		
		GUI.Label (new Rect (10, 320, 500, 30), "MY EQUIPMENT ITEM : "+equiped);
		
		GUI.contentColor = Color.cyan;
		// Brings back the four menu buttons that OnGUI hid while the store showed.
		if(GUI.Button(new Rect(220, 360, 120, 40), "CLOSE")){
			showStore = false;
			startTexture.enabled = true;
			quitTexture.enabled = true;
			storeTexture.enabled = true;
			helpTexture.enabled = true;
		}
		
		// Called last, so the buttons drawn above take their clicks before the whole-window drag
		// area.
		GUI.DragWindow();
	}
	
	/// <summary>
	/// Turns command into the item label; an unmatched command leaves the label empty and makes OK
	/// change nothing.
	/// </summary>
	void setAbleChangeWindow(int windowID){
		GUI.DrawTexture(new Rect(0, 0, 400, 300), bg);
		
		string scoreItem = string.Empty;
		if (command.Equals ("EXCHANGE_ZOOM")) {
			scoreItem = "ZOOM";
		} else if (command.Equals ("EXCHANGE_RADAR")) {
			scoreItem = "RADAR";
		} else if (command.Equals ("EXCHANGE_AMMO")) {
			scoreItem = "AMMO";
		}

		GUI.Label (new Rect(100, 50, 200, 30), "Exchange Score to "+scoreItem+" ? ");
		
		// Eligibility was checked when the exchange button was pressed. OK marks the item owned
		// and deducts 1,000,000 from both the preference and the cached field, for example
		// 1,500,000 to 500,000.
		if (GUI.Button (new Rect (125, 200, 60, 30), "OK")) {
			if (command.Equals ("EXCHANGE_ZOOM")) {
				PlayerPrefs.SetString ("HasZoom", "TRUE");
				PlayerPrefs.SetInt("TotalScore", (PlayerPrefs.GetInt("TotalScore")-1000000));
				totalScore -= 1000000;
				
			} else if (command.Equals ("EXCHANGE_RADAR")) {
				PlayerPrefs.SetString ("HasRadar", "TRUE");
				PlayerPrefs.SetInt("TotalScore", (PlayerPrefs.GetInt("TotalScore")-1000000));
				totalScore -= 1000000;
			} else if (command.Equals ("EXCHANGE_AMMO")) {
				PlayerPrefs.SetString ("HasAmmo", "TRUE");
				PlayerPrefs.SetInt("TotalScore", (PlayerPrefs.GetInt("TotalScore")-1000000));
				totalScore -= 1000000;
			}
			
			ableChange = false;
		}
		
		if (GUI.Button (new Rect (195, 200, 60, 30), "CANCEL")) {
			ableChange = false;
		}
	}
	
	/// <summary>
	/// This and each dialog below close only by clearing the flag that OnGUI tests.
	/// </summary>
	void setDisableChangeWindow(int windowID){
		GUI.DrawTexture(new Rect(0, 0, 400, 300), bg);
		
		GUI.Label (new Rect(50, 50, 300, 60), "Sorry, Your Score is not Enought to Exchange");
		
		if (GUI.Button (new Rect (170, 200, 60, 30), "OK")) {
			disableChange = false;
		}
	}
	
	void setScoreHasItemInfoWindow(int windowID){
		GUI.DrawTexture(new Rect(0, 0, 400, 300), bg);
		
		GUI.Label (new Rect(50, 50, 300, 60), "You have already "+equipedScoreItem+" Item.");
		
		if (GUI.Button (new Rect (170, 200, 60, 30), "OK")) {
			hasScoreItem = false;
		}
	}
	
	void setHasItemInfoWindow(int windowID){
		GUI.DrawTexture(new Rect(0, 0, 400, 300), bg);
		
		GUI.Label (new Rect(50, 50, 300, 60), "You have already "+iabOwnedInfo+" Item.");
		
		if (GUI.Button (new Rect (170, 200, 60, 30), "OK")) {
			hasItem = false;
		}
	}
	
	void setIABErrorWindow(int windowID){
		GUI.DrawTexture(new Rect(0, 0, 400, 300), bg);
		
		GUI.Label (new Rect(50, 50, 300, 60), "Item Purchase Error Reason\n"+iabBuyErrorReason);
		
		if (GUI.Button (new Rect (170, 200, 60, 30), "OK")) {
			isIABError = false;
		}
	}
	
	void setIABSuccessWindow(int windowID){
		GUI.DrawTexture(new Rect(0, 0, 400, 300), bg);
		
		GUI.Label (new Rect(50, 50, 300, 60), iabBuyItem+"Item Purchase Success!");
		
		if (GUI.Button (new Rect (170, 200, 60, 30), "OK")) {
			isIABSuccess = false;
		}
	}
	
	
	void OnGUI(){
		
		// Rehides the menu buttons on each pass, because CLOSE re-enables them and OnGUI runs many
		// times per frame.
		if (showStore) {
			startTexture.enabled = false;
			quitTexture.enabled = false;
			storeTexture.enabled = false;
			helpTexture.enabled = false;
			
			// Storing the returned rect keeps the position where the window was dragged.
			windowRect = GUI.Window(0, windowRect, setWindow, "STORE");
			
			if(ableChange){
				GUI.color = new Color(0, 1, 0, 1);
				// Modal windows take input away from the store window until their flag is cleared.
				ableChangeWindowRect = GUI.ModalWindow(1, ableChangeWindowRect, setAbleChangeWindow, "EXCHANGE EQUIPMENT");
			}
			
			if(disableChange){
				GUI.color = new Color(0, 1, 0, 1);
				disableChangeWindowRect = GUI.ModalWindow(1, disableChangeWindowRect, setDisableChangeWindow, "DISABLE EXCHANGE EQUIPMENT");
			}
			
			if(hasScoreItem){
				GUI.color = new Color(0, 1, 0, 1);
				hasScoreItemWindowRect = GUI.ModalWindow(1, hasScoreItemWindowRect, setScoreHasItemInfoWindow, "ITEM EQUIPMENT INFOMATION");
			}
			
			if(hasItem){
				GUI.color = new Color(0, 1, 0, 1);
				hasItemWindowRect = GUI.ModalWindow(1, hasItemWindowRect, setHasItemInfoWindow, "ITEM EQUIPMENT INFOMATION");
			}
			
			if(isIABError){
				GUI.color = new Color(0, 1, 0, 1);
				isIABErrorWindowRect = GUI.ModalWindow(1, isIABErrorWindowRect, setIABErrorWindow, "ITEM PURCHASE ERROR");
			}
			
			if(isIABSuccess){
				GUI.color = new Color(0, 1, 0, 1);
				isIABSuccessWindowRect = GUI.ModalWindow(1, isIABSuccessWindowRect, setIABSuccessWindow, "ITEM PURCHASE SUCCESS");
			}
		}
	}


	//android plugin method
	public void iabBuyRequest(string itemID){
		//in-app purchase!!!!!!!
		androidJavaObject.Call("inAppInitCallByUnity", PUBLIC_KEY, itemID, false);
	}

	//buy success
	public void iabBuySuccessResult(string itemID){
		// Maps the product id to its ownership preference; an unknown id sets nothing but still
		// raises the success dialog.
		Debug.Log("success InApp Purchase!!!");
		if (itemID.Equals("zoom")) {
			PlayerPrefs.SetString ("HasZoom", "TRUE");
		} else if (itemID.Equals("radar")) {
			PlayerPrefs.SetString ("HasRadar", "TRUE");
		} else if (itemID.Equals("ammo")) {
			PlayerPrefs.SetString ("HasAmmo", "TRUE");
		}

		isIABSuccess = true;
	}

	//buy already owned
	public void iabAlreadyOwned(string itemID){
		// Marks the item owned without raising any dialog, so only the equipment line changes.
		if (itemID.Equals("zoom")) {
			PlayerPrefs.SetString ("HasZoom", "TRUE");
		} else if (itemID.Equals("radar")) {
			PlayerPrefs.SetString ("HasRadar", "TRUE");
		} else if (itemID.Equals("ammo")) {
			PlayerPrefs.SetString ("HasAmmo", "TRUE");
		}
	}

	//error
	public void iabBuyFailedResult(string errorReason){

		//실패에 따른 결과
		iabBuyErrorReason = errorReason;
		// Keeps the reason text for the error dialog that the flag raises on the next OnGUI pass.
		isIABError = true;
	}
}
