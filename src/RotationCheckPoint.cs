using UnityEngine;

[System.Serializable]
public class RotationCheckPoint : MonoBehaviour {


		public virtual void Start (){
				
		}
		
		// Update is called once per frame
		public virtual void Update (){
				// Turns at 25 degrees per second around the local forward axis.
				transform.Rotate (Vector3.forward * Time.deltaTime * 25);
		}
	public virtual void Main (){
	}
}
