/*
 * Runs a game scene. It spawns the car prefab chosen in the GameMan, times the run with timer1,
 * and after a crash (car speedM at or below zero) counts timer down from 1.5 s before reloading
 * the scene. On a crash it saves a new best time or best checkpoint count. Once timer1 reaches 10
 * s, it also pays 25 cash per second survived. LeftIn, LeftOut, RightIn and RightOut set hold
 * flags that steer the car each frame.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class UI_Script : MonoBehaviour {

public float timer = 1.5f;
public float timer1;
public Text TimerText;
public Text BestTimeText;
public Text CashText;
public Text CheckPointT;
public int cash;
public int i = 0;
public int checkPoint = 0;


public Transform spawnPoint;
public virtual void Awake (){

	GM = (GameObject.FindWithTag("GM").GetComponent(typeof(GameMan))) as GameMan;
	
	player = GM.playerPrefab;
	Instantiate(player, spawnPoint.position, spawnPoint.rotation);

	CheckPointT.enabled = false;
	timer = 1.5f;
	timer1 = 0;
	
	 // The car is found by the Player tag right after spawning, so the spawned prefab needs that
	 // tag and a Car component.
	 car = (GameObject.FindWithTag("Player").GetComponent(typeof(Car))) as Car;
	if(Application.loadedLevelName == "Scena_Gra2") CheckPointT.enabled = true;

}

public bool leftClick = false;
public bool rightClick = false;

public GameObject slot;

public GameMan GM;
public GameObject player;
public Car car;

public virtual void Update (){
	
	
	if(Application.loadedLevelName == "Scena_Gra"){
		
		if(car.speedM <= 0){
			timer -= Time.deltaTime;
	
		if(timer1 > GM.bestTime){
		GM.bestTime = timer1;
		PlayerPrefs.SetFloat("Best_Time", timer1);
		}

			// i works as a paid-once latch and is reset to 0 only while driving. For example,
			// crashing at 12.5 s sets i = 312 and adds 312 cash once.
			if(i <= 0 && car.speedM <= 0 && timer1 >= 10){
			i = (int)(timer1 * 25);
			GM.cashCount = GM.cashCount + i;
			cash = GM.cashCount;			
			PlayerPrefs.SetFloat("Cash_Count", cash);
			}
	}
		
		else{
			timer1 += Time.deltaTime;
			i = 0;
			}
	}
	
	
	else if(Application.loadedLevelName == "Scena_Gra2"){
			if(car.speedM > 0){
				// Time counts only after all 15 checkpoints.
				if(car.checkPoint >= 15){
				
				timer1 += Time.deltaTime;
				i = 0;
				
				}
			}
	
			else{
			timer -= Time.deltaTime;
			
			// After a crash this runs every frame, but the best count is saved only when it grows.
			if(car.checkPoint > GM.bestCheckPoint){
			GM.bestCheckPoint = car.checkPoint;
			PlayerPrefs.SetInt("Best_CheckPoint", car.checkPoint);
			}
			
					// Pays once per crash, as in survival mode.
					if(i <= 0 && car.speedM <= 0 && timer1 >= 10){
						i = (int)(timer1 * 25);
			
						GM.cashCount = GM.cashCount + i;
						cash = GM.cashCount;			
						PlayerPrefs.SetFloat("Cash_Count", cash);
					}
			
			}
	

			
			}
	
	
	
	// Reloading the current scene runs Awake again, which resets timer to 1.5 and timer1 to 0.
	if (timer <= 0){ 
	 Application.LoadLevel(Application.loadedLevel);
	}

		// Left wins if both flags are held, and steering uses the car's own turn speed.
		if(leftClick){
			car.transform.Rotate (Vector3.down * car.speedR * Time.deltaTime);
			}
			else if(rightClick){
			car.transform.Rotate (-Vector3.down * car.speedR * Time.deltaTime);
			}
		
		
		UpdateGui();
	}
	
public virtual void UpdateGui (){
	TimerText.text = "Time: " + timer1;
	BestTimeText.text = "Best Time: " + GM.bestTime;																																																							
	CashText.text = "Cash: " + GM.cashCount;
	CheckPointT.text = car.checkPoint + " /15";
	}
	
	public virtual void Menu (){
	Application.LoadLevel("Menu");
	}
	
public virtual void LeftIn (){
	leftClick = true;
	}
	
public virtual void LeftOut (){
	leftClick = false;
	}



public virtual void RightIn (){
	rightClick = true;
	}
	
public virtual void RightOut (){
	rightClick = false;
	}
public virtual void Main (){
}
}
