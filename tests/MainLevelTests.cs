/*
 * Drives the main level through the shared command runner and checks its rules: enemy groups and
 * their refill, turret respawn, firing, ammo and scoring, zoom, jump, pause, the quit dialog,
 * drones, game over and spinning coins. Each test first calls EnterMain. It then finds components
 * by object name and checks counts, positions, ammo, score, time scale, the sound log and the text
 * of the shown screen.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The jobs of the main level, played with the start program's commands.
public class MainLevelTests : Play {

	[Fact]
	public void EnemiesSpawnAndAGroupDownToOneRefills(){
		EnterMain();
		EnemyCreateControl ecc = Get<EnemyCreateControl>("GameManager");
		// Starting sizes per group, in the order robots, robot1s, robot2s, spiders, spider1s,
		// drones, turrets; the loop then checks that the nine turrets sit exactly on the nine
		// create spots.
		Assert.Equal(new[] { 3, 3, 3, 5, 5, 3, 9 }, new[] { ecc.robots, ecc.robot1s, ecc.robot2s, ecc.spiders, ecc.spider1s, ecc.drones, ecc.turrets }.Select(g => g.Count));
		for(int i = 0; i < 9; i++){
			Assert.Equal(ecc.turretCreateSpots[i].transform.position, ecc.turrets[i].position);
		}
		// Six shots kill one robot, taking the group from 3 to 2. Killing a second leaves one, and
		// a frame later the group is back to 3, so a group down to one is refilled to full.
		Shoot("robot(Clone)", 6);
		Assert.Equal(2, ecc.robots.Count);
		Shoot("robot(Clone)", 6);
		Run("wait 0.02");
		Assert.Equal(3, ecc.robots.Count);
	}

	[Fact]
	public void DestroyedTurretsComeBackAtTheirSpotsAMinuteLater(){
		EnterMain();
		EnemyCreateControl ecc = Get<EnemyCreateControl>("GameManager");
		// Raised hp lets the player outlast the minute-long wait under enemy fire.
		Get<PlayerControl>("player").hp = 100000;
		Shoot("turretSpot3", 6);
		Shoot("turretSpot5", 6);
		// At 59 s the two shot turrets are still gone (9 - 2 = 7 active). By 60.3 s each spot
		// again holds exactly one turret, with no doubles at the untouched spots.
		Run("wait 59");
		Assert.Equal(7, Engine.objects.Count(o => o.activeSelf && o.tag.Contains("TURRET")));
		Run("wait 1.3");
		for(int i = 0; i < 9; i++){
			Vector3 at = ecc.turretCreateSpots[i].transform.position;
			Assert.Single(Engine.objects, o => o.activeSelf && o.transform.position.Equals(at) && o.tag.Contains("TURRET"));
		}
	}

	[Fact]
	public void AHeldFireButtonShootsEveryHalfSecondAndATapAtOnce(){
		EnterMain();
		// Holding for less than half a second fires nothing, so ammo stays 100.
		Run("hold Fire 0.45");
		Assert.Equal(100, Get<PlayerControl>("player").getAmmoCount());
		Run("hold Fire 0.6", "tap Fire");
		// 97 is three shots taken from 100, matching three fire clones, three fire sounds and
		// gunShot as the last animation played.
		Assert.Equal(97, Get<PlayerControl>("player").getAmmoCount());
		Assert.Equal(3, Count("fire(Clone)"));
		Assert.Equal("gunShot", Get<Animation>("player").played);
		Assert.Equal(3, Engine.sounds.Count(clip => clip == "fireSound"));
	}

	[Fact]
	public void ShotsHitWhatTheCameraFacesAndKillsScore(){
		EnterMain();
		PlayerControl pc = Get<PlayerControl>("player");
		RobotControl robot = Get<RobotControl>("robot(Clone)");
		// Five hits leave the robot alive, each leaving a hit clone. The sixth destroys it,
		// removes it from the robots list and drops an hpbox at height 2.
		Shoot("robot(Clone)", 5);
		Assert.Equal(0, robot.getHitCount());
		Assert.Equal(5, Count("hit(Clone)"));
		Run("tap Fire");
		Assert.DoesNotContain(robot.gameObject, Engine.objects);
		Assert.DoesNotContain(robot.transform, Get<EnemyCreateControl>("GameManager").robots);
		Assert.Equal(2, GameObject.Find("hpbox(Clone)").transform.position.y);
		// A destroyed turret drops an ammobox, and each kill leaves one explosion. Score 800 is
		// the robot's 500 (see the game-over test) plus 300 for the turret, and ammo 88 is 100
		// minus the 12 shots fired.
		Shoot("turretSpot0", 6);
		Assert.Equal(1, Count("ammobox(Clone)"));
		Assert.Equal(2, Count("explosion(Clone)"));
		Assert.Equal(800, pc.getScore());
		Assert.Equal(88, pc.getAmmoCount());
		Assert.Contains("robotDestroySound", Engine.sounds);
		// A shot at the wall leaves one bullet clone.
		Shoot("wall", 1);
		Assert.Equal(1, Count("bullet(Clone)"));
		// The sound log is cleared first, so the empty check proves that a tap with zero ammo
		// plays nothing.
		pc.ammoCount = 0;
		Engine.sounds.Clear();
		Run("tap Fire");
		Assert.Empty(Engine.sounds);
	}

	[Fact]
	public void AFingerOnTheMovePadWalks(){
		EnterMain();
		Run("hold Move 0.1");
		Assert.Equal("playerWalk", Get<Animation>("player").played);
	}

	[Fact]
	public void TheZoomButtonShowsWhenOwnedAndTogglesTheScope(){
		EnterMain();
		// Without HasZoom the Zoom button is not drawn and a tap leaves the field of view at 60.
		// After the pref is set and the level reloaded, each tap toggles between 10 with the aim
		// crosshair and 60 with the plain one.
		Run("tap Zoom");
		Assert.DoesNotContain("texture Zoom", Run("show"));
		Assert.Equal(60, Camera.main.fieldOfView);
		PlayerPrefs.SetString("HasZoom", "TRUE");
		Engine.Load("main");
		Run("tap Zoom");
		Assert.Equal(10, Camera.main.fieldOfView);
		Assert.Contains("texture AimCrossHair", Run("show"));
		Assert.DoesNotContain("texture CrossHair", Run("show"));
		Run("tap Zoom");
		Assert.Equal(60, Camera.main.fieldOfView);
		Assert.Contains("texture CrossHair", Run("show"));
	}

	[Fact]
	public void TheJumpButtonLiftsThePlayer(){
		EnterMain();
		Run("tap Jump");
		Assert.Equal(4, GameObject.Find("player").transform.position.y);
	}

	[Fact]
	public void PauseStopsTimeAndFiringUntilPlayedAgain(){
		EnterMain();
		// Ammo stays 100 while paused and the button shows playTexture. The second tap restores
		// time scale 1, and a one-second hold then costs one shot.
		Run("tap PlayPause", "hold Fire 1");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(100, Get<PlayerControl>("player").getAmmoCount());
		Assert.Contains("texture PlayPause: playTexture", Run("show"));
		Run("tap PlayPause", "hold Fire 1");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(99, Get<PlayerControl>("player").getAmmoCount());
	}

	[Fact]
	public void EscapeAsksToQuitTheGame(){
		EnterMain();
		// The quit dialog freezes time. CANCLE closes it and restores time scale 1, and OK returns
		// to the start level.
		Run("key Escape");
		Assert.Contains("gui Game Quit", Run("show"));
		Assert.Equal(0, Time.timeScale);
		Run("press CANCLE");
		Assert.DoesNotContain("Game Quit", Run("show"));
		Assert.Equal(1, Time.timeScale);
		Run("key Escape", "press OK");
		Assert.Equal("start", Application.loadedLevelName);
	}

	[Fact]
	public void DronesHuntAndHitThePlayer(){
		EnterMain();
		Transform drone = GameObject.Find("drone(Clone)").transform;
		// Distance from the origin. After 4 s the drone is nearer, and after 8 more the player has
		// lost some hp but not all of it (70 to 99), with fire clones present.
		float distance = Vector3.Distance(drone.position, Vector3.zero);
		Run("wait 4");
		Assert.True(Vector3.Distance(drone.position, Vector3.zero) < distance);
		Run("wait 8");
		Assert.InRange(Get<PlayerControl>("player").hp, 70, 99);
		Assert.NotEqual(0, Count("fire(Clone)"));
		Run("look drone(Clone)", "tap Fire");
		EnemyCreateControl ecc = Get<EnemyCreateControl>("GameManager");
		// The drone whose hit count reads 4 is taken as the one just shot. It shows red, then
		// returns to grey 0.58 after 0.6 s.
		Renderer shot = ecc.drones.Single(d => d.GetComponent<DroneControl>().getHitCount() == 4).renderer;
		Assert.Equal(Color.red, shot.material.color);
		Run("wait 0.6");
		Assert.Equal(new Color(0.58f, 0.58f, 0.58f, 1), shot.material.color);
		// Moved to x 700, the drone is destroyed within a frame and dropped from the drones list.
		drone.position = new Vector3(700, 15, 0);
		Run("wait 0.02");
		Assert.DoesNotContain(drone.gameObject, Engine.objects);
		Assert.DoesNotContain(drone, ecc.drones);
	}

	[Fact]
	public void GameOverShowsAndBanksTheScore(){
		// Before play the high score is 300 and the total is 1000. One robot kill scores 500, so
		// after 60 s the screen shows high 500 (beating 300) and total 1500 (1000 + 500).
		PlayerPrefs.SetInt("HighScore", 300);
		PlayerPrefs.SetInt("TotalScore", 1000);
		EnterMain();
		Shoot("robot(Clone)", 6);
		Run("wait 60");
		string screen = Run("show");
		Assert.Contains("gui GAME OVER", screen);
		Assert.Contains("gui Current Score: 500", screen);
		Assert.Contains("gui High Score: 500", screen);
		Assert.Contains("gui Total Score: 1500", screen);
		Assert.Equal(500, PlayerPrefs.GetInt("HighScore"));
		// During game over, cancelling the quit dialog keeps time at 0 and firing does nothing: 94
		// is 100 minus the six shots. CLOSE then banks the total and returns to the start level.
		Run("key Escape", "press CANCLE", "hold Fire 1");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(94, Get<PlayerControl>("player").getAmmoCount());
		Run("press CLOSE");
		Assert.Equal(1500, PlayerPrefs.GetInt("TotalScore"));
		Assert.Equal("start", Application.loadedLevelName);
	}

	[Fact]
	public void CoinsSpin(){
		EnterMain();
		Assert.Equal("coinRotation", Get<Animation>("coin").played);
	}
}
