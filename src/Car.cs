/*
 * Drives the player car forward at a constant speed, with A and D steering. Hitting a
 * Dangerous-tagged object stops the car and shows bum. Each CheckPoint-tagged object hit is
 * counted and destroyed, and every one after the first adds 100 cash to the GameMan, which is then
 * saved.
 */
using UnityEngine;

[System.Serializable]
public class Car : MonoBehaviour {

 		public float speedR = 100;
		public float speedM = 15;
		public GameObject bum;
		public int cash = 0;
	public int i = 0;
	public int checkPoint = 0;
	public Transform target;


	public GameMan GM;
		
		public virtual void Awake (){
		bum.SetActive (false);
		speedR = 100;
		speedM = 15;
		GM = (GameObject.FindWithTag("GM").GetComponent(typeof(GameMan))) as GameMan;
		}
		// Update is called once per frame
		public virtual void Update (){
			transform.Translate (Vector3.forward*speedM*Time.deltaTime);
				if(Input.GetKey("a")) transform.Rotate (Vector3.down*speedR*Time.deltaTime);
				if(Input.GetKey("d")) transform.Rotate (-Vector3.down*speedR*Time.deltaTime);

		}
	
		public virtual void OnCollisionEnter ( Collision collision  ){
		
		if(collision.gameObject.tag == "Dangerous"){
			// A zero speed stops forward motion, and UI_Script reads speedM at or below zero as a
			// crash.
			speedM = 0;
			bum.SetActive (true);
		}
		else if(collision.gameObject.tag == "CheckPoint"){
			checkPoint++;
		
		// The first checkpoint pays nothing, so collecting three checkpoints adds 200 cash.
		if(checkPoint != 1){
		GM.cashCount = GM.cashCount + 100;
		cash = GM.cashCount;
		PlayerPrefs.SetFloat("Cash_Count", cash);
		}
		
			Destroy(collision.gameObject);
		
		

		
		}
		
		}
	public virtual void Main (){
	}
}
