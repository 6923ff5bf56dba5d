/*
 * Spawns and tracks the enemy population. Start fills one list per enemy type with fixed counts
 * placed at random among the ten enemy spots, and puts one turret, of one of two prefabs chosen at
 * random, on each of the nine turret spots. Update tops up any type list that has fallen to one
 * entry or fewer. Dying enemies call the matching remove method (from FireControl or
 * DroneControl), which lowers the counts. Turrets are instead emptied in place and refilled at
 * their own spot after a delay.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyCreateControl : MonoBehaviour {

	public Transform robotPrefab;
	public Transform robot1Prefab;
	public Transform robot2Prefab;
	public Transform spiderPrefab;
	public Transform spider1Prefab;
	public Transform dronePrefab;
	public Transform turretPrefab;
	public Transform scifiTurretPrefab;
	/// <summary>
	/// Shared by removeTurret and turretCreate; turretCreate recomputes it, so it does not rely on
	/// the value removeTurret left.
	/// </summary>
	public int removeIndex;
	
	/// <summary>
	/// Spawning indexes these with fixed bounds (Random.Range(0,10) and turret indices 0..8), so
	/// both arrays need every entry assigned.
	/// </summary>
	public GameObject[] enemyCreateSpots = new GameObject[10];
	public GameObject[] turretCreateSpots = new GameObject[9];
	
	public List<Transform> robots = new List<Transform>();
	public List<Transform> robot1s = new List<Transform>();
	public List<Transform> robot2s = new List<Transform>();
	public List<Transform> spiders = new List<Transform>();
	public List<Transform> spider1s = new List<Transform>();
	public List<Transform> drones = new List<Transform>();
	public List<Transform> turrets = new List<Transform>();
	
	// Use this for initialization
	void Start(){ 
		
		// Starting counts: 3 robots, 5 spiders, 3 robot1s, 3 robot2s, 5 spider1s and 3 drones.
		for(int i=0; i<3; i++){
			robots.Add(Instantiate(robotPrefab, enemyCreateSpots[Random.Range(0,10)].transform.position,Quaternion.identity) as Transform);
		}
		for(int i=0; i<5; i++){
			spiders.Add(Instantiate(spiderPrefab,enemyCreateSpots[Random.Range(0,10)].transform.position,Quaternion.identity) as Transform);
		}
		for(int i=0; i<3; i++){
			robot1s.Add(Instantiate(robot1Prefab,enemyCreateSpots[Random.Range(0,10)].transform.position,Quaternion.identity) as Transform);
		}
		for(int i=0; i<3; i++){
			robot2s.Add(Instantiate(robot2Prefab,enemyCreateSpots[Random.Range(0,10)].transform.position,Quaternion.identity) as Transform);
		}
		for(int i=0; i<5; i++){
			spider1s.Add(Instantiate(spider1Prefab,enemyCreateSpots[Random.Range(0,10)].transform.position,Quaternion.identity) as Transform);
		}
		
		for(int i=0; i<3; i++){
			// Drones spawn at height 15 above the spot; the shared spot itself stays where it is.
			Vector3 spawnPos = enemyCreateSpots[Random.Range(0,10)].transform.position;
			spawnPos.y = 15f;
			drones.Add(Instantiate(dronePrefab,spawnPos,Quaternion.identity) as Transform);
		}

		for(int i=0; i<9; i++){
			// Gives 0 or 1, splitting evenly between the plain and the scifi turret.
			int ran = Random.Range(0,2);
			if(ran == 0){
				turrets.Add(Instantiate (turretPrefab, turretCreateSpots[i].transform.position, Quaternion.identity) as Transform);
			}else{
				turrets.Add (Instantiate (scifiTurretPrefab, turretCreateSpots[i].transform.position, Quaternion.identity) as Transform);
			}
		}
	}
	
	void Update(){
		// Refill rule: a robot list down to 1 gets 2 more, giving 3 again; the spider lists get 4,
		// giving 5. Only entries removed through the remove methods lower these counts.
		if(robots.Count <=1){
			for(int i=0; i<2; i++){
				robots.Add(Instantiate(robotPrefab, enemyCreateSpots[Random.Range(0,10)].transform.position,Quaternion.identity) as Transform);
			}
		}

		if(robot1s.Count <=1){
			for(int i=0; i<2; i++){
				robot1s.Add(Instantiate(robot1Prefab,enemyCreateSpots[Random.Range(0,10)].transform.position,Quaternion.identity) as Transform);
			}
		}

		if(robot2s.Count <= 1){
			for(int i=0; i<2; i++){
				robot2s.Add(Instantiate(robot2Prefab,enemyCreateSpots[Random.Range(0,10)].transform.position,Quaternion.identity) as Transform);
			}
		}

		if(spiders.Count <=1){
			for(int i=0; i<4; i++){
				spiders.Add(Instantiate(spiderPrefab,enemyCreateSpots[Random.Range(0,10)].transform.position,Quaternion.identity) as Transform);
			}
		}

		if(spider1s.Count <=1){
			for(int i=0; i<4; i++){
				spider1s.Add(Instantiate(spider1Prefab,enemyCreateSpots[Random.Range(0,10)].transform.position,Quaternion.identity) as Transform);
			}
		}

		if(drones.Count <= 1){
			for(int i=0; i<2; i++){
				Vector3 spawnPos = enemyCreateSpots[Random.Range(0,10)].transform.position;
				spawnPos.y = 15f;
				drones.Add(Instantiate(dronePrefab,spawnPos,Quaternion.identity) as Transform);
			}
		}

	}
	
	/// <summary>
	/// Returns the array itself, so a caller that changes its entries changes where enemies spawn.
	/// </summary>
	public GameObject[] getEnemyCreateSpots(){
		return this.enemyCreateSpots;
	}	
	
	/// <summary>
	/// List.Remove ignores a transform that is not in the list.
	/// </summary>
	public void removeRobot(Transform robot){
		robots.Remove (robot);
	}
	
	public void removeRobot1(Transform robot1){
		robot1s.Remove (robot1);
	}
	
	public void removeRobot2(Transform robot2){
		robot2s.Remove (robot2);
	}
	
	public void removeSpider(Transform spider){
		spiders.Remove (spider);
	}
	
	public void removeSpider1(Transform spider1){
		spider1s.Remove (spider1);
	}
	
	public void removeDrone(Transform drone){
		drones.Remove (drone);
	}
	
	/// <summary>
	/// t must be in turrets; otherwise IndexOf gives -1 and the assignment throws.
	/// </summary>
	public void removeTurret(Transform t){
		// The slot is emptied, not removed, so each turret's index in the list stays its spot's index.
		removeIndex = turrets.IndexOf(t);
		turrets[removeIndex] = null;
		// The delay is 60 seconds of scaled time, so a pause that sets Time.timeScale to 0 also
		// holds back the respawn.
		Invoke ("turretCreate", 3.0f * 20);
	}
	
	public void turretCreate(){
		// Each call refills one empty slot, so two kills within the delay both come back at their spots.
		removeIndex = turrets.IndexOf(null);
		int ran = Random.Range(0,2);
		if(ran == 0){
			turrets[removeIndex] = Instantiate (turretPrefab, turretCreateSpots[removeIndex].transform.position,Quaternion.identity) as Transform;
		}else{
			turrets[removeIndex] = Instantiate (scifiTurretPrefab, turretCreateSpots[removeIndex].transform.position,Quaternion.identity) as Transform;
		}
	}
	
}
