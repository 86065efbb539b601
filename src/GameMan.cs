/*
 * Holds progress shared by the other scenes, which find it by the GM tag. It survives scene loads
 * and restores cash, best time, best checkpoint count and the second-car unlock from PlayerPrefs
 * before opening Menu.
 */
using UnityEngine;

[System.Serializable]
public class GameMan : MonoBehaviour {

		public int cashCount = 0;
		public float bestTime = 0;
		public int bestCheckPoint = 0;
		public bool survivalMod = false;
		public bool checkPointMod = false;
		public bool secondLocked = true;
		public GameObject playerPrefab;
		public GameObject player1;
		public GameObject player2;
	
	public virtual void Awake (){
		
		DontDestroyOnLoad(gameObject);
		
		bestTime = PlayerPrefs.GetFloat("Best_Time");
		// Cash is written as a float elsewhere, so it is read as a float and truncated to an int.
		cashCount = (int)PlayerPrefs.GetFloat("Cash_Count");
		bestCheckPoint = PlayerPrefs.GetInt("Best_CheckPoint");

		Application.LoadLevel("Menu");
		
		int secondUnlocked = PlayerPrefs.GetInt("Second_Unlocked");
		// Only a stored 1 unlocks the second car, and a missing key reads as 0, so the car stays
		// locked.
		if(secondUnlocked == 1) secondLocked = false;
		else{
			secondLocked = true;
		}
		
		}
	
	public virtual void Main (){
	}
}
