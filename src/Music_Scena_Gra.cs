using UnityEngine;

[System.Serializable]
public class Music_Scena_Gra : MonoBehaviour {


	public AudioSource Audio;

	/// <summary>
	/// Persists across loads; requires an object tagged "Music_Scena_Gra".
	/// </summary>
	public virtual void Awake (){
			DontDestroyOnLoad(gameObject);
			Audio = (GameObject.FindWithTag("Music_Scena_Gra").GetComponent(typeof(AudioSource))) as AudioSource;



	}

	
	public virtual void Update (){
			// playOnAwake only affects later activations, so the kept source is also played or stopped here.
			if(Application.loadedLevelName == "Scena_Gra" || Application.loadedLevelName == "Scena_Gra2"){ Audio.playOnAwake = true; if(!Audio.isPlaying) Audio.Play(); }
			else{ Audio.playOnAwake = false; Audio.Stop(); }
		}
	public virtual void Main (){
	}
}
