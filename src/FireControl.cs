/*
 * Handles the player's shooting on a touch screen. Awake shows the normal crosshair, hides the
 * aiming one and dims the fire button. While isFire is true, Update scans touches. A touch on the
 * fire button shoots through onFire, limited to one shot per half second, and a touch on the move
 * texture plays the walk animation. onFire spends ammo through PlayerControl and casts a ray from
 * the main camera. The tag of the hit object picks which enemy control is damaged; an enemy
 * already below one hit is exploded, scored, leaves a pickup and is unregistered from
 * EnemyCreateControl. aimming and nonAimming swap crosshairs and zoom, and setIsFire lets the
 * pause button stop shooting.
 */
using UnityEngine;

public class FireControl : MonoBehaviour {

	public Transform spawnPoint;
	public Transform firePrefab;
	public GameObject bulletPrefab;
	public GameObject hitPrefab; 
	public GameObject explosionPrefab;
	public GUITexture crossHair;
	public GUITexture aimCrossHair;
	public AudioClip fireSound;
	public AudioClip spiderDestroySound;
	public AudioClip robotDestroySound;
	public Transform hpbox;
	public Transform ammobox;
	public PlayerControl playerControl;
	public EnemyCreateControl ecc;
	public GUITexture fireGUI;
	public Color fireGUIColor;
	
	public GUITexture moveTexture;
	
	/// <summary>
	/// Gates only the touch handling in Update; a direct call to onFire, as FireGUI makes, still
	/// shoots.
	/// </summary>
	public bool isFire = true;
	

	/// <summary>
	/// Overwritten on each enemy hit with the enemy's position at height 2, where the dropped
	/// pickup box appears.
	/// </summary>
	Vector3 oldPos = Vector3.zero;

	private float fireTime = 0.0f;
	/// <summary>
	/// The minimum gap in seconds between touch shots.
	/// </summary>
	private float fireCoolDownTime = 0.5f;

	void Awake(){

		// Needs an object tagged CrossHair that carries a GUITexture.
		crossHair = GameObject.FindWithTag("CrossHair").guiTexture;

		crossHair.enabled = true;
		
		aimCrossHair.transform.gameObject.SetActive (true);

		aimCrossHair.enabled = false;
		
		// Color is a struct, so each alpha change is made on this copy and then written back to
		// fireGUI.color.
		fireGUIColor = fireGUI.color;
		fireGUIColor.a = 0.25f;
		fireGUI.color = fireGUIColor;
	}

	// Update is called once per frame
	void Update (){
		
		if(isFire == true){

			int touchCount = Input.touchCount;
		
			// The button dims again only when no finger is down; while any touch remains, it stays
			// at full alpha.
			if(touchCount == 0){
				fireGUIColor.a = 0.25f;
				fireGUI.color = fireGUIColor;
			}
		
			for(int i=0; i<touchCount; i++){
				Touch touch = Input.GetTouch (i);
			
				if(fireGUI.HitTest(touch.position)){
					// The first press only stamps the time, so the first shot needs more than half
					// a second of holding. fireTime never returns to 0, so a later press after a
					// long gap fires at once.
					if(fireTime == 0){
						fireTime = Time.time;
					}
				
					if(fireTime + fireCoolDownTime < Time.time){
						fireGUIColor.a = 1.0f;
						fireGUI.color = fireGUIColor;
						onFire();
						fireTime = Time.time;
					}
				}
			
				if(moveTexture.HitTest(touch.position)){
					animation.Play("playerWalk");
				}
			}
		}
	}

	void onPlayerWalkSound(){
		
		this.audio.Play();
	}
	
	public void onFire(){
		// With no ammo, nothing happens: no animation, sound, muzzle effect or ray.
		if(playerControl.getAmmoCount() > 0){
			animation.Play("gunShot");
			AudioSource.PlayClipAtPoint (fireSound, spawnPoint.position);

			Instantiate (firePrefab,spawnPoint.position,spawnPoint.rotation);

			playerControl.ammoDecrease();

			// The ray starts at the camera and has no length limit, so the first collider straight
			// ahead decides the result, not the muzzle line.
			Vector3 forward = Camera.main.transform.TransformDirection(Vector3.forward); 
			RaycastHit hit; 

			if(Physics.Raycast (Camera.main.transform.position, forward, out hit)){ 

				string hitTag = hit.transform.tag;

				if(hitTag.Equals("Robot")){
					oldPos = hit.transform.position; //hp, ammo box random creat position
					oldPos.y = 2;
					RobotControl rc = hit.transform.GetComponent("RobotControl") as RobotControl;
					// While getHitCount() is at least 1 a shot only counts it down; a shot at 0 or
					// below kills. A drone with hitCount 5 drops to 0 over five shots, and the
					// sixth destroys it.
					if(rc.getHitCount() >= 1){
						// Only this branch also plays a hit animation on the target.
						hit.transform.animation.Play("hit");
						// The tiny offset along the normal lifts the effect off the surface, and
						// LookRotation faces it outward.
						Instantiate(hitPrefab, hit.point + hit.normal * 0.000001f, Quaternion.LookRotation(hit.normal));
						rc.hit ();
					}else{
						Instantiate(explosionPrefab, hit.transform.position, Quaternion.identity);
						AudioSource.PlayClipAtPoint (robotDestroySound, Camera.main.transform.position);
						// Deactivating hides the enemy at once, because Destroy only takes effect
						// at the end of the frame.
						hit.transform.gameObject.SetActive(false);
						// Robots drop a health box and score 500; spiders and turrets drop an ammo
						// box and score 300.
						Instantiate(hpbox, oldPos, Quaternion.identity);
						playerControl.setScore(500);
						// Unregistering lowers the spawner's count, so robots are refilled once
						// this list falls to 1.
						ecc.removeRobot(hit.transform);
						Destroy (hit.transform.gameObject);
					}

				}else if(hitTag.Equals("Robot1")){
					oldPos = hit.transform.position; //hp, ammo box random creat position
					oldPos.y = 2;
					RobotControl1 r1c = hit.transform.GetComponent("RobotControl1") as RobotControl1;
					if(r1c.getHitCount() >= 1){
						Instantiate(hitPrefab, hit.point + hit.normal * 0.000001f, Quaternion.LookRotation(hit.normal));
						r1c.hit ();
					}else{
						Instantiate(explosionPrefab, hit.transform.position, Quaternion.identity);
						AudioSource.PlayClipAtPoint (robotDestroySound, Camera.main.transform.position);
						hit.transform.gameObject.SetActive(false);
						Instantiate(hpbox, oldPos, Quaternion.identity);
						playerControl.setScore(500);
						ecc.removeRobot1(hit.transform);
						Destroy (hit.transform.gameObject);
					}

				}else if(hitTag.Equals("Robot2")){
					oldPos = hit.transform.position; //hp, ammo box random creat position
					oldPos.y = 2;
					RobotControl2 r2c = hit.transform.GetComponent("RobotControl2") as RobotControl2;
					if(r2c.getHitCount() >= 1){
						Instantiate(hitPrefab, hit.point + hit.normal * 0.000001f, Quaternion.LookRotation(hit.normal));
						r2c.hit ();
					}else{
						Instantiate(explosionPrefab, hit.transform.position, Quaternion.identity);
						AudioSource.PlayClipAtPoint (robotDestroySound, Camera.main.transform.position);
						hit.transform.gameObject.SetActive(false);
						Instantiate(hpbox, oldPos, Quaternion.identity);
						playerControl.setScore(500);
						ecc.removeRobot2(hit.transform);
						Destroy (hit.transform.gameObject);
					}

				}else if(hitTag.Equals("Spider")){
					oldPos = hit.transform.position; //hp, ammo box random creat position
					oldPos.y = 2;
					SpiderRobotControl src = hit.transform.GetComponent("SpiderRobotControl") as SpiderRobotControl;
					if(src.getHitCount() >= 1){
						Instantiate(hitPrefab, hit.point + hit.normal * 0.000001f, Quaternion.LookRotation(hit.normal));
						src.hit ();
					}else{
						Instantiate(explosionPrefab, hit.transform.position, Quaternion.identity);
						AudioSource.PlayClipAtPoint (spiderDestroySound, Camera.main.transform.position);
						hit.transform.gameObject.SetActive(false);
						Instantiate(ammobox, oldPos, Quaternion.identity);
						playerControl.setScore(300);
						ecc.removeSpider(hit.transform);
						Destroy (hit.transform.gameObject);
					}

				}else if(hitTag.Equals("Spider1")){
					oldPos = hit.transform.position; //hp, ammo box random creat position
					oldPos.y = 2;
					SpiderRobotControl1 src1 = hit.transform.GetComponent("SpiderRobotControl1") as SpiderRobotControl1;
					if(src1.getHitCount() >= 1){
						Instantiate(hitPrefab, hit.point + hit.normal * 0.000001f, Quaternion.LookRotation(hit.normal));
						src1.hit ();
					}else{
						Instantiate(explosionPrefab, hit.transform.position, Quaternion.identity);
						AudioSource.PlayClipAtPoint (spiderDestroySound, Camera.main.transform.position);
						hit.transform.gameObject.SetActive(false);
						Instantiate(ammobox, oldPos, Quaternion.identity);
						playerControl.setScore(300);
						ecc.removeSpider1(hit.transform);
						Destroy (hit.transform.gameObject);
					}				

				}else if(hitTag.Equals("DRONE")){
					oldPos = hit.transform.position; //hp, ammo box random creat position
					oldPos.y = 2;
					DroneControl dc = hit.transform.GetComponent("DroneControl") as DroneControl;
					if(dc.getHitCount() >= 1){
						Instantiate(hitPrefab, hit.point + hit.normal * 0.000001f, Quaternion.LookRotation(hit.normal));
						dc.hit ();
					}else{
						Instantiate(explosionPrefab, hit.transform.position, Quaternion.identity);
						AudioSource.PlayClipAtPoint (spiderDestroySound, Camera.main.transform.position);
						// Drones score 500 but are neither deactivated nor leave a pickup.
						ecc.removeDrone(hit.transform);
						Destroy (hit.transform.gameObject);
						playerControl.setScore(500);
					}

				}else if(hitTag.Equals("TURRET")){
					oldPos = hit.transform.position; //hp, ammo box random creat position
					oldPos.y = 2;
					TurretControl tc = hit.transform.GetComponent("TurretControl") as TurretControl;
					if(tc.getHitCount() >= 1){
						Instantiate(hitPrefab, hit.point + hit.normal * 0.000001f, Quaternion.LookRotation(hit.normal));
						tc.hit ();
					}else{
						Instantiate(explosionPrefab, hit.transform.position, Quaternion.identity);
						AudioSource.PlayClipAtPoint (spiderDestroySound, Camera.main.transform.position);
						hit.transform.gameObject.SetActive(false);
						Instantiate(ammobox, oldPos, Quaternion.identity);
						playerControl.setScore(300);
						// removeTurret empties the turret's slot and schedules a replacement at
						// the same spot after 60 seconds.
						ecc.removeTurret(hit.transform);
						Destroy (hit.transform.gameObject);
					}

				}else if(hitTag.Equals("SCIFI_TURRET")){
					oldPos = hit.transform.position; //hp, ammo box random creat position
					oldPos.y = 2;
					ScifiTurretControl stc = hit.transform.GetComponent("ScifiTurretControl") as ScifiTurretControl;
					if(stc.getHitCount() >= 1){
						Instantiate(hitPrefab, hit.point + hit.normal * 0.000001f, Quaternion.LookRotation(hit.normal));
						stc.hit ();
					}else{
						Instantiate(explosionPrefab, hit.transform.position, Quaternion.identity);
						AudioSource.PlayClipAtPoint (spiderDestroySound, Camera.main.transform.position);
						hit.transform.gameObject.SetActive(false);
						Instantiate(ammobox, oldPos, Quaternion.identity);
						playerControl.setScore(300);
						ecc.removeTurret(hit.transform);
						Destroy (hit.transform.gameObject);
					}
				}else{
					// Any other tag leaves a bullet mark at the impact point.
					Instantiate (bulletPrefab, hit.point + hit.normal * 0.000001f, Quaternion.LookRotation(hit.normal) );
				}

			}
		}
	}

	public void aimming(){
		crossHair.enabled = false;
		aimCrossHair.enabled = true;
		// Field of view 10 zooms in; nonAimming always returns to 60, whatever the camera started
		// with.
		Camera.main.fieldOfView = 10;
	}

	public void nonAimming(){
		crossHair.enabled = true;
		aimCrossHair.enabled = false;
		Camera.main.fieldOfView = 60;
	}

	public void setIsFire(bool fire){
		isFire = fire;
	}

}
