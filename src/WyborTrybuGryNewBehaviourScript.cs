/*
 * Runs the mode choice screen. The SurvivalMod and CheckPointMod buttons set one of two exclusive
 * flags, and Update copies both into the GameMan every frame. Once a mode is picked, the info text
 * and Play button appear with that mode's description and best result. PlayButton loads the
 * vehicle choice scene only when a mode is set.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class WyborTrybuGryNewBehaviourScript : MonoBehaviour {


	public Text Info;
	public Button Play;
	public bool survivalMod = false;
	public bool checkPointMod = false;
	
	public GameMan GM;
		
	public virtual void Awake (){
		
		Info.enabled = false;
		Play.enabled = false;
		GM = (GameObject.FindWithTag("GM").GetComponent(typeof(GameMan))) as GameMan;
	}
	
	public virtual void Update (){
		// Because the flags are copied every frame, the GameMan mirrors this screen while it is
		// open, and both flags read false until a button is pressed.
		if(survivalMod) GM.survivalMod = true;
		else GM.survivalMod = false;
		
		if(checkPointMod) GM.checkPointMod = true;
		else GM.checkPointMod = false;
		UpdateGui();
	}	

	public virtual void SurvivalMod (){
		// Clearing the other flag keeps at most one mode set, so PresentationObj's Play picks a
		// single scene.
		if(checkPointMod) checkPointMod = false;
		survivalMod = true;
	}
	
	public virtual void CheckPointMod (){
		if(survivalMod) survivalMod = false;
		checkPointMod = true;
	}
	
	public virtual void BackButton (){
		Application.LoadLevel("Menu");
		}

public virtual void UpdateGui (){
		

	
	// With no mode chosen, the text and button keep the disabled state set in Awake.
	if(survivalMod){
		Info.enabled = true;
		Play.enabled = true;
		Info.text = "You have to run away, because you are wanted by police. You can earn money if your time will be larger than 10s. How Long you can run away?\n\n\nBest time: " + GM.bestTime;
			}
	else if(checkPointMod){
		Info.enabled = true;
		Play.enabled = true;
		Info.text = "You have to run away, because you are wanted by police. You have to look for check point on the roads. You can earn money if you collect check point. If you will collect all you can earn money if you survive long enough.\n\n\nThe best number of points collected: " + GM.bestCheckPoint;
			}
		}


public virtual void PlayButton (){
	
	if(survivalMod) Application.LoadLevel("Wybor_Pojazdu");
	else if(checkPointMod) Application.LoadLevel("Wybor_Pojazdu");
	
	}
public virtual void Main (){
}
}
