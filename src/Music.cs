/*
 * Keeps the Music-tagged audio source across scene loads. It mutes the source while Scena_Gra or
 * Scena_Gra2 is loaded and sets full volume in every other scene.
 */
using UnityEngine;

[System.Serializable]
public class Music : MonoBehaviour {

	public AudioSource Audio;

		public virtual void Awake (){
			DontDestroyOnLoad(gameObject);
			Audio = (GameObject.FindWithTag("Music").GetComponent(typeof(AudioSource))) as AudioSource;
		}
	
		public virtual void Update (){
			if(Application.loadedLevelName == "Scena_Gra" || Application.loadedLevelName == "Scena_Gra2") Audio.volume = 0;
			else Audio.volume = 1;
		}
	public virtual void Main (){
	}
}
