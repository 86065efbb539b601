using UnityEngine;

[System.Serializable]
public class RotationCars : MonoBehaviour {

		public virtual void Start (){

		}
		
		// Update is called once per frame
		public virtual void Update (){
				// Turns at 25 degrees per second around the up axis for the showroom display.
				transform.Rotate (Vector3.up * Time.deltaTime * 25);
		}
	public virtual void Main (){
	}
}
