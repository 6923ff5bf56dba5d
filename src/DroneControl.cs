/*
 * Drives one flying enemy each frame. Leaving a fixed box of world coordinates unregisters it from
 * the GameManager's EnemyCreateControl and destroys it. Beyond attackRange it steers toward the
 * Player-tagged target found in Awake. Within range it hops at random every randomMoveSecond
 * seconds, faces the target and raycasts ahead, and a ray that reaches an object named "player"
 * triggers attack. FireControl reads getHitCount and calls hit, which counts hitCount down and
 * flashes the drone red.
 */
using UnityEngine;

public class DroneControl : MonoBehaviour {

	public Transform target;
	public Transform spawnPoint1;
	public Transform spawnPoint2;
	public Transform firePrefab;
	public int hitCount = 5;
	public float attackRange = 70;
	public float speed = 6;
	public float damageTimer = 0;
	public float coolDownTime = 1;
	public float randomMoveTimer = 0;
	public int randomMoveSecond = 3;

	void Awake(){
		target = GameObject.FindWithTag("Player").transform;
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// The box limits are x outside -600..600, z outside -640..550, or y of 30 or more.
		if(transform.position.x <= -600 || transform.position.x >= 600 || transform.position.z >= 550 || transform.position.z <= -640 || transform.position.y >= 30){
			EnemyCreateControl ecc = GameObject.Find ("GameManager").GetComponent<EnemyCreateControl> ();
			ecc.removeDrone (transform);
			Destroy (transform.gameObject);
		}
		if(Vector3.Distance(transform.position, target.position) > attackRange){

			targetFind();

		}else{
			randomMoveTimer += Time.deltaTime;
			if(randomMoveTimer > randomMoveSecond){
				// Integer Random.Range excludes its maximum, so ranIndex is 0, 1 or 2 and picks
				// the axis, and randSplit is 0 or 1 and picks the direction.
				int ranIndex = Random.Range(0,3);
				int randSplit = Random.Range(0,2);

				if(ranIndex == 0){
					if(randSplit == 0){
						transform.Translate (3.0f, 0, 0);
					}else {
						transform.Translate (-3.0f, 0,0);
					}
				}else if(ranIndex == 1){
					if(randSplit == 0){
						transform.Translate (Vector3.up * 3.0f);
					}else {
						transform.Translate (Vector3.down * 3.0f);
					}
				}else if(ranIndex == 2){
					if(randSplit == 0){
						transform.Translate (Vector3.forward * 3.0f);
					}else {
						transform.Translate (Vector3.back * 30.0f);
					}
				}

				// After a hop, any height outside 5..16 snaps back to 15.
				if(transform.position.y < 5 || transform.position.y > 16){
					transform.position = new Vector3(transform.position.x, 15, transform.position.z);
				}
			

				randomMoveTimer = 0;
			}

			transform.LookAt (target);
			Vector3 forward = transform.TransformDirection(Vector3.forward); 
			RaycastHit hit; 
			
			if(Physics.Raycast (transform.position, forward, out hit)){ 
				if(hit.transform.name.Equals("player")){
					attack ();
				}else{
					// Any other hit turns the drone to world yaw 180 and resets its height to 15;
					// LookAt faces the target again next frame.
					transform.rotation = Quaternion.Euler(0, 180 , 0);
					transform.position = new Vector3(transform.position.x, 15, transform.position.z);
				}
			} 
		}
	}

	void randomFly(){

	}

	public void targetFind(){

		Vector3 direction = transform.InverseTransformPoint(target.position);
		// Atan2 of the target's local x and z gives the yaw still needed: a target straight to the
		// right gives 90 degrees, which is clamped to 1.5 degrees at 60 fps.
		float angle = Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg;
		
		float maxRotation = 90 * Time.deltaTime;
		float clampedAngle = Mathf.Clamp(angle, -maxRotation, maxRotation);
		transform.Rotate(0, clampedAngle, 0);
		
		transform.Translate(Vector3.forward * speed * Time.deltaTime);
	}

	void attack(){
		// Zero marks the first call, so the first volley waits more than coolDownTime: first
		// called at t=10 with coolDownTime 1, it fires only after t=11.
		if(damageTimer == 0){
			damageTimer = Time.time;
		}
		if(damageTimer + coolDownTime < Time.time){
			Instantiate (firePrefab,spawnPoint1.position,spawnPoint1.rotation);
			Instantiate (firePrefab,spawnPoint2.position,spawnPoint2.rotation);
			
			PlayerControl pc = target.GetComponent("PlayerControl") as PlayerControl;
			pc.playerHited();
			damageTimer = Time.time;
		}
		
	}

	public int getHitCount(){
		return hitCount;
	}
	
	public void hit(){
		hitCount -= 1;
		transform.renderer.material.SetColor ("_Color", Color.red);
		Invoke ("setOrigineColor", 0.5f);
	}
	public void setOrigineColor(){
		transform.renderer.material.SetColor ("_Color", new Color(0.58f, 0.58f, 0.58f, 1.0f));
	}
}
