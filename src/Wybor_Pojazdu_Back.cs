/*
 * The Back button on the vehicle choice screen loads the mode choice scene. On wake it fetches the
 * GM-tagged GameMan.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Wybor_Pojazdu_Back : MonoBehaviour {

	public GameMan GM;
	
	public virtual void Awake (){
		GM = (GameObject.FindWithTag("GM").GetComponent(typeof(GameMan))) as GameMan;
		}

	public virtual void BackButton (){
		Application.LoadLevel("Wybor_Trybu_Gry");
		}
public virtual void Main (){
}
}
