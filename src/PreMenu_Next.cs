using UnityEngine;

[System.Serializable]
public class PreMenu_Next : MonoBehaviour {


	// Use this for initialization
	public virtual void Start (){
	// Boot scene that jumps straight to the menu.
	Application.LoadLevel("Menu");
	}
	
	// Update is called once per frame
	public virtual void Update (){
		
	}
	public virtual void Main (){
	}
}
