using UnityEngine;

[System.Serializable]
public class EnemyManager : MonoBehaviour {


	public float Health = 100;
	public GameObject enemy;
	public float spawnTime = 3f;
	public Transform[] spawnPoints;
	public int i = 0;
	public virtual void Start (){
		if(i < 30){
		InvokeRepeating("Spawn", spawnTime, spawnTime);
	}
	}
	public virtual void Spawn (){

		// Spawning pauses while Health is 0 or below and stops after 30 spawns, but the repeat
		// keeps firing.
		if(Health <= 0.0 || i >= 30){
		return;
		}

		// Int Random.Range excludes the max, so every index stays valid; an empty spawnPoints
		// array would throw.
		int spawnPointIndex = Random.Range(0, spawnPoints.Length);

		Instantiate(enemy, spawnPoints[spawnPointIndex].position, spawnPoints[spawnPointIndex].rotation);
	i ++;
	}
	public virtual void Main (){
	}
}
