// The start program: does the Unity host's part for the game's scripts and no more. It builds the two
// levels that the scripts load by name, "start" and "main", with the objects, tags, components and
// inspector-set fields that they expect (prefabs as inactive objects kept out of the level, blank
// textures and clips named after their fields), loads "start", then runs the typed commands of
// standard input, one a line (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Main registers both level builders, then loads "start" and runs each typed line through Do,
/// printing what it returns.
/// </summary>
public static class Program {

	/// <summary>
	/// The loop stops when a script calls Application.Quit, at the end of input, or on a line that
	/// is just "quit". A command that throws prints the exception's message, and the loop goes on
	/// to the next line.
	/// </summary>
	public static void Main(){
		// This must come before Load, because Engine.Load calls the builder stored under the
		// level's name and throws for a name that has none.
		Levels();
		Engine.Load("start");
		string line;
		while(!Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit"){
			try {
				Console.Write(Do(line));
			} catch(Exception e){
				Console.WriteLine(e.Message);
			}
		}
	}

	public static void Levels(){
		Engine.levels["start"] = StartLevel;
		Engine.levels["main"] = MainLevel;
	}

	// Runs one typed command and returns what it prints.
	public static string Do(string line){
		// words[0] is the command and rest is everything after it, so names with spaces, such as
		// "Main Camera", stay whole.
		string[] words = line.Trim().Split(' ');
		string rest = string.Join(" ", words.Skip(1));
		switch(words[0]){
		// Frame sends OnMouseDown and OnMouseUp to the named object only when it is active and has
		// an enabled GUITexture; an unknown name is silently dropped.
		case "tap":
			Engine.tap = rest;
			Engine.Frame();
			break;
		case "hold":
			// The last word is the time and the words between it and the command are the name. For
			// example, "hold Fire 0.5" touches Fire's centre at (720, 80) for 30 frames.
			Rect r = Find(string.Join(" ", words.Skip(1).Take(words.Length - 2))).guiTexture.pixelInset;
			Input.touches.Add(new Touch { position = new Vector2(r.x + r.width / 2, r.y + r.height / 2) });
			Wait(words.Last());
			Input.touches.Clear();
			break;
		// GUI.Button returns true for the first button whose text starts with this. Frame clears
		// it after OnGUI, so a press that matches no button lapses.
		case "press":
			Engine.press = rest;
			Engine.Frame();
			break;
		case "key":
			// The key is down for this one frame only. A name that KeyCode does not define makes
			// Enum.Parse throw.
			Input.keys.Add((KeyCode)Enum.Parse(typeof(KeyCode), rest));
			Engine.Frame();
			Input.keys.Clear();
			break;
		case "look":
			// This turns the camera at once, without running a frame. In a level with no object
			// tagged MainCamera, Camera.main is null and this throws.
			Camera.main.transform.LookAt(Find(rest).transform);
			break;
		case "wait":
			Wait(rest);
			break;
		case "show":
			// Show also empties the sound list, so each sound is reported once.
			return Engine.Show();
		default:
			return "unknown command: " + line + "\n";
		}
		return "";
	}

	static GameObject Find(string name){
		GameObject o = GameObject.Find(name);
		if(o == null){
			throw new ArgumentException("no object " + name);
		}
		return o;
	}

	static void Wait(string seconds){
		// Each second becomes 60 frames, rounded: "1.5" runs 90 frames, and zero or less runs
		// none. The invariant culture makes "." the decimal point on any system.
		for(int i = (int)Math.Round(float.Parse(seconds, CultureInfo.InvariantCulture) * 60); i > 0 && !Engine.quit; i--){
			Engine.Frame();
		}
	}

	static void StartLevel(){
		GUITexture menuScreen = Picture("Menu");
		GUITexture startTexture = Picture("Start");
		GUITexture storeTexture = Picture("Store");
		GUITexture quitTexture = Picture("Quit");
		GUITexture helpTexture = Picture("Help");

		StartMenu sm = Add<StartMenu>(startTexture.gameObject);
		startTexture.gameObject.AddComponent<AudioSource>().clip = new AudioClip { name = "music" };
		sm.menuScreen = menuScreen;
		sm.storeTexture = storeTexture;
		sm.quitTexture = quitTexture;
		sm.helpTexture = helpTexture;
		sm.startTexture = startTexture;
		sm.loadingText = Obj("Loading").AddComponent<GUIText>();
		// This GameManager is inactive and kept out of the level: Load does not wake it, Frame
		// does not update it, and the menu holds it only as a reference.
		sm.gm = Prefab("GameManager").AddComponent<GameManager>();
		// sm.menu holds the blank texture that Add put there, so Show names this texture "menu".
		menuScreen.texture = sm.menu;
		startTexture.texture = sm.startNormal;

		StoreMenu store = Add<StoreMenu>(storeTexture.gameObject);
		store.startTexture = startTexture;
		store.quitTexture = quitTexture;
		store.storeTexture = storeTexture;
		store.helpTexture = helpTexture;
		storeTexture.texture = store.storeNormal;

		QuitMenu qm = Add<QuitMenu>(quitTexture.gameObject);
		qm.quitTexture = quitTexture;
		quitTexture.texture = qm.quitNormal;
	}

	static void MainLevel(){
		// Distance 0 puts the player and the camera together at (0, 1, 0). The player's 1x2x1 box
		// lets Physics.Raycast hit it.
		GameObject player = Spot("player", "Player", 0, 0);
		player.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
		player.AddComponent<Animation>();
		player.AddComponent<AudioSource>();
		PlayerControl pc = Add<PlayerControl>(player);
		FireControl fc = Add<FireControl>(player);
		GameObject camera = Spot("Main Camera", "MainCamera", 0, 0);
		camera.AddComponent<Camera>();

		// The name lets GameObject.Find("GameManager"), as called in PlayerControl.playerHited,
		// find this object.
		GameObject gameManager = Obj("GameManager");
		GameManager gm = Add<GameManager>(gameManager);
		EnemyCreateControl ecc = Add<EnemyCreateControl>(gameManager);
		ecc.robotPrefab = Enemy<RobotControl>("robot", "Robot");
		ecc.robot1Prefab = Enemy<RobotControl1>("robot1", "Robot1");
		ecc.robot2Prefab = Enemy<RobotControl2>("robot2", "Robot2");
		ecc.spiderPrefab = Enemy<SpiderRobotControl>("spider", "Spider");
		ecc.spider1Prefab = Enemy<SpiderRobotControl1>("spider1", "Spider1");
		ecc.turretPrefab = Enemy<TurretControl>("turret", "TURRET");
		ecc.scifiTurretPrefab = Enemy<ScifiTurretControl>("scifiTurret", "SCIFI_TURRET");
		ecc.dronePrefab = Enemy<DroneControl>("drone", "DRONE");
		ecc.dronePrefab.gameObject.AddComponent<Renderer>();
		DroneControl drone = ecc.dronePrefab.GetComponent<DroneControl>();
		// These fields point at the prefab's own Transform, which Object.Instantiate re-points at
		// each clone's own Transform.
		drone.spawnPoint1 = drone.transform;
		drone.spawnPoint2 = drone.transform;
		drone.firePrefab = Prefab("fire").transform;
		for(int i = 0; i < 10; i++){
			// Ten spots lie 100 units out, 36° apart; spot3, for example, is at 108°.
			ecc.enemyCreateSpots[i] = Spot("spot" + i, "Untagged", 100, i * 36);
		}
		for(int i = 0; i < 9; i++){
			// Nine turret spots lie 150 units out, at 18°, 54° and so on up to 306°, midway
			// between the enemy spots' angles.
			ecc.turretCreateSpots[i] = Spot("turretSpot" + i, "Untagged", 150, 18 + i * 36);
		}

		fc.spawnPoint = camera.transform;
		fc.firePrefab = drone.firePrefab;
		fc.bulletPrefab = Prefab("bullet");
		fc.hitPrefab = Prefab("hit");
		fc.explosionPrefab = Prefab("explosion");
		fc.hpbox = Prefab("hpbox").transform;
		fc.ammobox = Prefab("ammobox").transform;
		fc.playerControl = pc;
		fc.ecc = ecc;
		// On the 800x480 screen, Fire covers x 660–780 and y 20–140. Pictures left at size 0 have
		// an empty rectangle that no touch lands in.
		fc.fireGUI = Picture("Fire", 660, 20, 120);
		fc.moveTexture = Picture("Move", 20, 20, 120);
		fc.aimCrossHair = Picture("AimCrossHair");
		// While inactive, GameObject.Find and Show skip this object.
		fc.aimCrossHair.gameObject.SetActive(false);
		Picture("CrossHair").gameObject.tag = "CrossHair";
		Add<FireGUI>(fc.fireGUI.gameObject).fc = fc;

		GUITexture zoomTexture = Picture("Zoom");
		GunZoomGUI zoom = Add<GunZoomGUI>(zoomTexture.gameObject);
		zoom.fc = fc;
		zoom.zoomNormalTexture = zoomTexture;
		zoomTexture.texture = zoom.zoom;
		gm.zoomTexture = zoomTexture;
		gm.pc = pc;
		gm.fc = fc;

		Add<JumpGUI>(Picture("Jump").gameObject).player = player.transform;
		GUITexture playPauseTexture = Picture("PlayPause");
		PlayPauseControl playPause = Add<PlayPauseControl>(playPauseTexture.gameObject);
		playPause.fireControl = fc;
		playPause.playPauseTextrue = playPauseTexture;
		playPauseTexture.texture = playPause.pauseTexture;

		// At 20 units and 342°, the wall stands at about (-6.2, 1.0, 19.0).
		Spot("wall", "Untagged", 20, 342).AddComponent<BoxCollider>().size = new Vector3(4, 4, 1);
		GameObject coin = Spot("coin", "Untagged", 10, 90);
		coin.AddComponent<Animation>();
		Add<CoinControl>(coin);
	}

	static GameObject Obj(string name, string tag = "Untagged"){
		GameObject o = new GameObject(name);
		o.tag = tag;
		return o;
	}

	// An object on the ground, this far from the player's start at this compass angle.
	static GameObject Spot(string name, string tag, float distance, float angle){
		GameObject o = Obj(name, tag);
		o.transform.position = Quaternion.Euler(0, angle, 0) * new Vector3(0, 1, distance);
		return o;
	}

	/// <summary>
	/// Being inactive and out of Engine.objects, a prefab is never woken, updated or found.
	/// Object.Instantiate makes active copies that join the level.
	/// </summary>
	static GameObject Prefab(string name, string tag = "Untagged"){
		GameObject o = Obj(name, tag);
		o.SetActive(false);
		Engine.objects.Remove(o);
		return o;
	}

	static Transform Enemy<T>(string name, string tag) where T : Component, new(){
		GameObject o = Prefab(name, tag);
		Add<T>(o);
		o.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
		o.AddComponent<Animation>();
		return o.transform;
	}

	// A GUITexture with a blank texture named after it, on this square of the 800x480 screen.
	static GUITexture Picture(string name, float x = 0, float y = 0, float size = 0){
		GUITexture t = Obj(name).AddComponent<GUITexture>();
		t.texture = new Texture2D { name = name };
		t.pixelInset = new Rect(x, y, size, size);
		return t;
	}

	// Adds the component with a blank texture or clip, named after the field, in each such field.
	static T Add<T>(GameObject o) where T : Component, new(){
		T c = o.AddComponent<T>();
		foreach(FieldInfo f in typeof(T).GetFields()){
			if(f.FieldType == typeof(Texture2D)){
				f.SetValue(c, new Texture2D { name = f.Name });
			} else if(f.FieldType == typeof(AudioClip)){
				f.SetValue(c, new AudioClip { name = f.Name });
			}
		}
		return c;
	}
}
