/*
 * Menu buttons: Play loads the Wybor_Trybu_Gry scene and Exit quits the application. On wake it
 * looks up the Music-tagged audio source.
 */
using UnityEngine;

[System.Serializable]
public class Menu : MonoBehaviour {


	public AudioSource Audio;
	
		public virtual void Awake (){
		Audio = (GameObject.FindWithTag("Music").GetComponent(typeof(AudioSource))) as AudioSource;
		}
	
		public virtual void Play (){
		Application.LoadLevel("Wybor_Trybu_Gry");
		}
	
		public virtual void Exit (){
		Application.Quit();
		}
		
	public virtual void Main (){
	}
}
